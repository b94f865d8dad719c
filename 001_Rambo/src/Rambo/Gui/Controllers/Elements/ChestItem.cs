using System;
using Elravan.Locale;
using Elravan.Resources;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A chest the player holds, as a card in the hero picker: its art, name, description and how
    /// many there are. Its open button raises OpenClicked; the picker opens the chest.
    /// </summary>
    public class ChestItem : MarketElementBase
    {
        [SerializeField] private Image _chestImage;
        [SerializeField] private Text _countText;
        [SerializeField] private Text _nameText;
        [SerializeField] private Text _descriptionText;
        [SerializeField] private Button _openButton;

        public event Action OpenClicked;

        /// <summary>
        /// screen is the picker that lists the card.
        /// </summary>
        public void Init(ChestDef def, int count, ScreenHeroSelect screen)
        {
            _chestImage.sprite = ResourceStorage.Instance.Get<Sprite>(def.icon).Asset;
            _chestImage.SetNativeSize();
            _countText.text = count.ToString();
            _nameText.text = Locale.TryGet(def.name);
            _descriptionText.text = Locale.TryGet(def.desc);
            _openButton.onClick.AddListener(OnOpenClicked);
        }

        private void OnOpenClicked()
        {
            if (OpenClicked != null)
            {
                OpenClicked();
            }
        }
    }
}
