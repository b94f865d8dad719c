/*
 * Fills one control block of a SimpleDialog: a label, either an OK button or a yes/no pair, an
 * optional button and a resources layout. Each SetBaseData overload shows its own buttons and
 * hides the others, so the last call decides the layout. SetResData and SetOptionalButton then
 * switch on the extras. Prefab references may be left unassigned, which is why most steps go
 * through the null-checked ActivateComponent.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Gui.Controllers.Elements;
using System;

namespace Rambo.Gui.Controllers
{
    public class SimpleDialogControlsBlock : MonoBehaviour
    {
        [SerializeField]
        private Text _label = null;
        [SerializeField]
        private Button _okButton = null;
        [SerializeField]
        private Button _optionalButton = null;
        [SerializeField]
        private Text _optionalText = null;
        [SerializeField]
        private Image _okButtonIcon = null;
        [SerializeField]
        private Image _optionalButtonIcon = null;
        [SerializeField]
        private Button _yesButton = null;
        [SerializeField]
        private Button _noButton = null;
        [SerializeField]
        private ResourcesLayout _resourcesContainer = null;
        [SerializeField]
		private SpritesMap _spritesMap = null;

        public void SetBaseData(string text, string okText)
        {
            _label.text = text;
            if (_okButton != null)
            {
                _okButton.gameObject.SetActive(true);
                int value;
                // A numeric okText, such as a price passed as a string, is shown as a formatted
                // number instead of being looked up as a locale key.
                if (Int32.TryParse(okText, out value))
                    _okButton.GetComponentInChildren<Text>().text = Formatter.SplitNumber(value);
                else
                    _okButton.GetComponentInChildren<Text>().text = Elravan.Locale.Locale.TryGet(okText);
            }

            ActivateComponent(_resourcesContainer, false);
            ActivateComponent(_yesButton, false);
            ActivateComponent(_noButton, false);
            ActivateComponent(_optionalButton, false);

        }

        /// <summary>
        /// Unlike the OK overload, the yes and no labels are always localised.
        /// </summary>
        public void SetBaseData(string text, string yesText, string noText)
        {
            _label.text = text;
            if (_yesButton != null)
            {
                _yesButton.gameObject.SetActive(true);
                _yesButton.GetComponentInChildren<Text>().text = Elravan.Locale.Locale.TryGet(yesText);
            }
            if (_noButton != null)
            {
                _noButton.gameObject.SetActive(true);
                _noButton.GetComponentInChildren<Text>().text = Elravan.Locale.Locale.TryGet(noText);
            }

            ActivateComponent(_resourcesContainer, false);
            ActivateComponent(_okButton, false);
            ActivateComponent(_optionalButton, false);
        }

        /// <summary>
        /// With null data the layout and sprites keep their previous state.
        /// </summary>
        public void SetResData(PlayerResources resData, string okButtonResource)
        {
            if (resData == null)
            {
                Debug.LogWarning("SetRes Data should not be called with null argument");
                return;
            }

            ActivateComponent(_resourcesContainer, true);
            _resourcesContainer.Init(resData);

            // The button sprite id is the resource name plus "_button": "real" uses "real_button"
            // for the background and "real" for the icon. Both lookups go through SpritesMap,
            // which returns null for a missing id.
            var i = _okButton.GetComponent<Image>();
            i.sprite = _spritesMap.GetSprite(okButtonResource + "_button");

            _okButtonIcon.sprite = _spritesMap.GetSprite(okButtonResource);
        }

        /// <summary>
        /// The text is used as given, so callers pass strings that are already localised.
        /// </summary>
        public void SetOptionalButton(string text, string spriteMapId)
        {
            ActivateComponent(_optionalButton, true);
            if (_optionalButtonIcon != null)
                _optionalButtonIcon.sprite = _spritesMap.GetSprite(spriteMapId);
            if (_optionalText != null)
                _optionalText.text = text;
        }

        public void SetMiddleText(string text)
        {
            _label.text = text;
        }

        /// <summary>
        /// Skips unassigned references, so a prefab may omit any optional control.
        /// </summary>
        private void ActivateComponent(Component button, bool activate)
        {
            if (button != null)
                button.gameObject.SetActive(activate);
        }
    }
}
