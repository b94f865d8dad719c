/*
 * Shows a squad preview made of a hero icon, a unit icon with either a count or an empty-units
 * label, and a cooldown marker, and raises Clicked when OnClicked is invoked. Init first decides
 * whether any units are chosen, then lets the overridable SetUnitsCount update the count labels,
 * then loads the icons from the shared resource storage. Subclasses reuse the protected helpers
 * and the _noChoosenUnits flag they read.
 */
using UnityEngine;
using UnityEngine.UI;

using Elravan.Common.Resources;
using Elravan.Resources;


namespace Rambo.Gui.Controllers.Elements
{
    public class PreviewSquadElement : MonoBehaviour
    {
        [SerializeField]
        Image _heroIcon;

        [SerializeField]
        Image _unitIcon;

        [SerializeField]
        protected Text _coundField;

        [SerializeField]
        protected Text _emptyUnitsText;

        [SerializeField]
        GameObject _heroCooldownObject;

        bool _noChoosenUnits;

        public event System.Action Clicked;

        public void Init(string heroIconId, string unitIconId, int count, bool heroOnCooldown)
        {
            // No units count as chosen when the unit icon id is null or empty; in carrier state a
            // zero count also counts as none.
            _noChoosenUnits = unitIconId == null || unitIconId == string.Empty;
            if (Rambo.GameStateManager.GameState.IsCarrier)
                _noChoosenUnits |= count == 0;

            // SetUnitsCount must run after the flag is set because both helpers read it; an
            // override may skip the empty-units label.
            SetUnitsCount(count);

            if (!_noChoosenUnits)
            {
                // The unit icon is loaded only when units are chosen, so in the empty case the
                // image keeps whatever sprite it had.
                var unitIconResource = ResourceStorage.Instance.Get<Sprite>(unitIconId);
                if (unitIconResource != null)
                    OnSpriteLoaded(unitIconResource.Asset, _unitIcon);
            }
            
            var heroIconResource = ResourceStorage.Instance.Get<Sprite>(heroIconId);
            if ( heroIconResource != null)
                OnSpriteLoaded(heroIconResource.Asset, _heroIcon);

            if (_heroCooldownObject != null)
                _heroCooldownObject.SetActive(heroOnCooldown);

            // Desaturation follows the cooldown state, so a reused element shows the current hero correctly.
            Rambo.Utils.GuiEffect.GuiEffect.DesaturateEnable(_heroIcon.gameObject, heroOnCooldown);
        }

        /// <summary>
        /// A null sprite leaves the image unchanged; otherwise the image is resized to the sprite's
        /// native size.
        /// </summary>
        private void OnSpriteLoaded(Sprite sprite, Image image)
        {
            if (sprite != null)
            {
                image.sprite = sprite;
                image.SetNativeSize();
            }
        }
        
        protected virtual void SetUnitsCount(int count)
        {
            SetEmptyField();
            SetCountField(count);
        }

        protected void SetEmptyField()
        {
            _emptyUnitsText.gameObject.SetActive(_noChoosenUnits);
        }

        protected void SetCountField(int count)
        {
            _coundField.gameObject.SetActive(!_noChoosenUnits);
            // The count is written even when the field is hidden, e.g. 12 becomes "×12".
            _coundField.text = "×" + count.ToString();
        }

        public void OnClicked()
        {
            if (Clicked != null)
                Clicked();
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
