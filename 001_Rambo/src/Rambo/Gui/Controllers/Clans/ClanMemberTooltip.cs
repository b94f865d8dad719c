/*
 * Fills a tooltip panel with a header, a description and one button per entry, each created from a
 * prefab. Each Init first destroys the buttons of the previous call, so the same panel can be
 * reused.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanMemberTooltip : MonoBehaviour
    {
    #region Fields

        [SerializeField]
        private GameObject _buttonPrefab;
        [SerializeField]
        private Text _header;
        [SerializeField]
        private Text _description;

        /// <summary>
        /// Tracks the created button instances so the next Init can destroy them.
        /// </summary>
        private List<GameObject> _buttons = new List<GameObject>();

    #endregion

    #region Init

        public void Init(string header, string description, List<ButtonCallbackEntry> datas)
        {
            foreach (var button in _buttons)
            {
                // Unity's Destroy is deferred to the end of the frame, so old buttons may still
                // exist briefly.
                Destroy(button);
            }
            _buttons.Clear();

            // Header and description are shown only when given. An empty value hides the field
            // and clears the earlier text.
            _header.gameObject.SetActive(!string.IsNullOrEmpty(header));
            _header.text = header;
            _description.gameObject.SetActive(!string.IsNullOrEmpty(description));
            _description.text = description;

            foreach (var data in datas)
            {
                // Each entry gets its own prefab instance under this object.
                var pos = _buttonPrefab.InstantiateInParent(transform, false);
                _buttons.Add(pos);
                // The first Button and Text found among the instance's children get the colour,
                // click action and label.
                var button = pos.GetComponentInChildren<Button>();
                var text = pos.GetComponentInChildren<Text>();

                button.image.color = data.BackColor;
                button.onClick.AddListener(data.Action);
                text.text = data.Text;
            }
        }

    #endregion
    }
}
