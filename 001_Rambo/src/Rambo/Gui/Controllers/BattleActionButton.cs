using System;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// One action button of the battle screen (artillery, medkit…): its icon and current energy
    /// cost. A click selects it (raising Select). Enable only greys it out when the energy is short:
    /// the button stays selectable, and a cast without energy is refused by the battle tool.
    /// </summary>
    public class BattleActionButton : MonoBehaviour, ISelectable
    {
        [SerializeField] private SpecialButton _button;

        [SerializeField] private Image _icon;

        [SerializeField] private Text _costText;

        [SerializeField] private GameObject _selectedView;

        private bool _selected;

        private bool _enable = true;

        public event Action<ISelectable> Select;

        public SpecialButton Button
        {
            get { return _button; }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                _selectedView.SetActive(value);
            }
        }

        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                _icon.gameObject.DesaturateEnable(!value);
            }
        }

        public void Init(int cost, Sprite icon)
        {
            _icon.sprite = icon;
            SetCost(cost);
            Selected = false;
            _button.onClick.AddListener(OnClicked);
        }

        public void SetCost(int cost)
        {
            _costText.text = cost.ToString();
        }

        private void OnClicked()
        {
            if (Select != null)
                Select(this);
        }
    }
}
