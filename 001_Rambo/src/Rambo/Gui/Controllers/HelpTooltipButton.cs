/*
 * Builds a column of buttons from callback entries. Each entry creates a copy of the prefab under
 * this object, with the entry's text as the label and its Action as the click listener. The
 * overload with a title also shows the title and turns the separator on or off.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class HelpTooltipButton : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private GameObject _separator;
        [SerializeField] private GameObject _buttonPrefab;

        private List<GameObject> _buttons = new List<GameObject>();

        public void Init(string title, List<ButtonCallbackEntry> datas, bool withSeparator = false)
        {
            _title.text = title;
            // The title is shown only through this overload. The list-only overload leaves it as
            // it was.
            _title.gameObject.SetActive(true);
            _separator.SetActive(withSeparator);
            Init(datas);
        }

        public void Init(List<ButtonCallbackEntry> datas)
        {
            // Earlier buttons are destroyed first, so a repeated Init replaces the list instead of
            // adding to it.
            foreach (GameObject button in _buttons)
            {
                Destroy(button);
            }

            _buttons.Clear();

            foreach (ButtonCallbackEntry cbController in datas)
            {
                GameObject buttonObject = _buttonPrefab.InstantiateInParent(transform);
                _buttons.Add(buttonObject);

                // The Button and the Text are searched for anywhere in the copy, so each prefab
                // must contain one of each.
                var btn = buttonObject.GetComponentInChildren<Button>();
                var text = buttonObject.GetComponentInChildren<Text>();
                btn.onClick.AddListener(cbController.Action);
                text.text = cbController.Text;
            }
        }
    }
}
