/*
 * Keeps one shared registry of tutorial-aware buttons and applies effects to them by name: enabled
 * state, click and before-click handlers, pointing arrows and a highlight material. Buttons join
 * through RegisterButton and leave through UnregisterButton, and those with a non-empty
 * TutorialName are also indexed by GameObject instance ID. Each public Add or Set request is
 * stored as a SetupButton and applied at once to the button
 * Helpers.GuiHelper.FindLastButtonWithName picks. A consumable request is dropped once a button
 * was found; the others wait and are retried whenever a matching named button registers. Arrows
 * and materials are tracked per button so they can be undone on unregister, ClearCurrentSetups or
 * Disable.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Canvases;

namespace Rambo.Tutorial
{
    public class ButtonsController
    {
        /// <summary>
        /// Created once by the static constructor and never reassigned, so every caller shares the
        /// same lists and dictionaries.
        /// </summary>
        private static volatile ButtonsController _instance; 

        /// <summary>
        /// Every registered button, named or not; SetAllButtonsEnabled walks this list.
        /// </summary>
        private List<SpecialButton> _buttons;
        /// <summary>
        /// Registered buttons with a non-empty TutorialName, keyed by GameObject instance ID, so
        /// registering the same object again replaces its entry instead of duplicating it.
        /// </summary>
        private Dictionary<int, SpecialButton> _namedButtons;
        /// <summary>
        /// When set, RegisterButton forces each newly registered button's enabled flag to this
        /// value; null leaves new buttons as they are.
        /// </summary>
        private bool? _newButtonEnableStatus;
        /// <summary>
        /// Requests still pending: non-consumable ones, plus consumable ones whose name has found
        /// no button yet.
        /// </summary>
        private List<SetupButton> _setupButtons;

        private GameObject _arrowPrefab;
        /// <summary>
        /// At most one arrow object per button, keyed by the button's GameObject instance ID so it
        /// can be destroyed later.
        /// </summary>
        private Dictionary<int, GameObject> _arrows;
        /// <summary>
        /// Degrees added to every direction's angle; with 0, a Top arrow keeps the prefab's drawn
        /// orientation.
        /// </summary>
        private float _arrowStartRotation;
        private TopCanvas _arrowsContainer;

        /// <summary>
        /// Images whose material was replaced, keyed by button instance ID, so the override can be
        /// cleared later.
        /// </summary>
        private Dictionary<int, UnityEngine.UI.Image> _imagesWithMaterials;
        private Material _selectedButtonMaterial;

        /// <summary>
        /// Checked by RegisterButton and UnregisterButton; while false, buttons are neither added
        /// nor removed.
        /// </summary>
        private bool _enabled = true;

        /// <summary>
        /// The static constructor runs once before the type is first used, so Instance never
        /// returns null.
        /// </summary>
        static ButtonsController()
        {
            _instance = new ButtonsController();
        }

        private ButtonsController()
        {
            _buttons = new List<SpecialButton>();
            _namedButtons = new Dictionary<int, SpecialButton>();
            _setupButtons = new List<SetupButton>();

            _arrows = new Dictionary<int, GameObject>();

            _imagesWithMaterials = new Dictionary<int, UnityEngine.UI.Image>();

            // The field initializer runs before this body, so _enabled is already true and the
            // singleton starts out accepting registrations.
            if (_enabled)
            {
                Enable();
            }
        }

        public static ButtonsController Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Setup saving

        /// <summary>
        /// One stored request: type picks the Apply method that handles it, only the fields for
        /// that type are filled, name is matched against TutorialName values, and consumable says
        /// whether it is dropped after its first successful application.
        /// </summary>
        private class SetupButton
        {
            public enum Type
            {
                Enable,
                AddArrow,
                AddMaterial,
                AddListner,
                AddBeforeClickListner
            };

            public string name;
            public bool consumable;

            public Type type;

            public bool enabled;

            public bool hasArrow;
            public ArrowTarget arrowTarget;
            public bool placeArrowInButton;
            public float arrowScale = 1;

            public bool hasMaterial;

            public UnityEngine.Events.UnityAction onClick;

            public System.Action beforeClick;

            public SetupButton(Type typeValue, string nameValue, bool consumableValue)
            {
                type = typeValue;
                name = nameValue;
                consumable = consumableValue;
            }
        }

        /// <summary>
        /// Retries pending requests whose name is a substring of the new button's TutorialName,
        /// e.g. a request for "Shop" matches "ShopBuy"; each then goes through its usual Apply
        /// method, which picks its own target via FindLastButtonWithName.
        /// </summary>
        private void TryApplySetupToButton(SpecialButton button)
        {
            if (_setupButtons.Count == 0)
            {
                return;
            }

            // Works on a copy because the Apply methods remove consumed requests from
            // _setupButtons, which would break a foreach over the live list.
            List<SetupButton> setupButtons = _setupButtons.GetRange(0, _setupButtons.Count);

            foreach (SetupButton setupButton in setupButtons)
            {
                if (button.TutorialName.Contains(setupButton.name))
                {
                    ApplySetupToButton(setupButton);
                }
            }
        }

        private void ApplySetupToButton(SetupButton setup)
        {
            // The type is a single value, so at most one of these branches runs.
            if (setup.type == SetupButton.Type.Enable)
            {
                ApplySetButtonEnabled(setup);
            }
            if (setup.type == SetupButton.Type.AddArrow)
            {
                ApplyAddButtonArrow(setup);
            }
            if (setup.type == SetupButton.Type.AddMaterial)
            {
                ApplyAddButtonMaterial(setup);
            }

            if (setup.type == SetupButton.Type.AddListner)
            {
                ApplyButtonListener(setup);
            }
            if (setup.type == SetupButton.Type.AddBeforeClickListner)
            {
                ApplyBeforeClickButtonListener(setup);
            }

        }

        #endregion

        #region Buttons

        /// <summary>
        /// Ignored while disabled; only a non-empty TutorialName makes the button a target for
        /// named requests, and only then are pending requests retried.
        /// </summary>
        public void RegisterButton(SpecialButton button)
        {
            if (!_enabled)
            {
                return;
            }

            _buttons.Add(button);
            // Applied before pending requests run, so a pending Enable request that reaches this
            // button has the last word.
            if (_newButtonEnableStatus != null)
            {
                button.enabled = _newButtonEnableStatus.Value;
            }

            if (!string.IsNullOrEmpty(button.TutorialName))
            {
                // Indexed before TryApplySetupToButton because the Apply methods search
                // _namedButtons, and the new button must be there to be found.
                _namedButtons[button.gameObject.GetInstanceID()] = button;
                TryApplySetupToButton(button);
            }
        }

        public void UnregisterButton(SpecialButton button)
        {
            if (!_enabled)
            {
                return;
            }

            _buttons.Remove(button);

            if (!string.IsNullOrEmpty(button.TutorialName))
            {
                // The arrow is destroyed and the material override cleared before the index entry
                // goes; pending requests for the name stay and can hit a later registration.
                RemoveButtonArrow(button.gameObject.GetInstanceID());
                RemoveButtonMaterial(button.gameObject.GetInstanceID());

                _namedButtons.Remove(button.gameObject.GetInstanceID());
            }
        }

        /// <summary>
        /// Null returns to leaving new buttons untouched; buttons already registered are not
        /// changed.
        /// </summary>
        public void SetNewButtonEnableStatus(bool? enableStatus)
        {
            _newButtonEnableStatus = enableStatus;
        }

        /// <summary>
        /// Sets both enabled and interactable on the target, unlike SetAllButtonsEnabled, which
        /// sets only enabled; with consumable false the request stays pending and reaches later
        /// matching registrations too.
        /// </summary>
        public void SetButtonEnabled(string name, bool enabled, bool consumable = true)
        {
            SetupButton setup = new SetupButton(SetupButton.Type.Enable, name, consumable);
            setup.enabled = enabled;

            _setupButtons.Add(setup);
            ApplySetButtonEnabled(setup);
        }

        private void ApplySetButtonEnabled(SetupButton setup)
        {
            // allow records whether a target was found; as in every Apply method, only then may a
            // consumable request leave the pending list, so a request for a button not yet
            // registered waits for it.
            bool allow = false;

            SpecialButton button = Helpers.GuiHelper.FindLastButtonWithName(setup.name, _namedButtons.Values.ToList());
            if (button != null)
            {
                button.enabled = setup.enabled;
                button.interactable = setup.enabled;
                allow = true;
            }

            if (allow && setup.consumable)
            {
                _setupButtons.Remove(setup);
            }
        }

        /// <summary>
        /// Sets only enabled, not interactable, and leaves pending requests and
        /// _newButtonEnableStatus alone; named buttons are also in _buttons, so they get the same
        /// value twice.
        /// </summary>
        public void SetAllButtonsEnabled(bool enabled)
        {
            foreach (SpecialButton button in _buttons)
            {
                button.enabled = enabled;
            }

            foreach (SpecialButton button in _namedButtons.Values)
            {
                button.enabled = enabled;
            }
        }

        public void AddButtonListener(string name, UnityEngine.Events.UnityAction onClick, bool consumable = true)
        {
            SetupButton setup = new SetupButton(SetupButton.Type.AddListner, name, consumable);
            setup.onClick = onClick;

            _setupButtons.Add(setup);
            ApplyButtonListener(setup);
        }

        private void ApplyButtonListener(SetupButton setup)
        {
            bool allow = false;

            SpecialButton button = Helpers.GuiHelper.FindLastButtonWithName(setup.name, _namedButtons.Values.ToList());
            if (button != null)
            {
                // The handler is removed before it is added, so a non-consumable setup that
                // matches several registrations hooks it on the button only once.
                button.onClick.RemoveListener(setup.onClick);
                button.onClick.AddListener(setup.onClick);
                allow = true;
            }

            if (allow && setup.consumable)
            {
                _setupButtons.Remove(setup);
            }
        }

        /// <summary>
        /// Removes the handler from every named button whose TutorialName contains name, not only
        /// the one an Add call picked; pending requests stay, so a non-consumable one can attach
        /// the handler again on a later registration.
        /// </summary>
        public void RemoveButtonListener(string name, UnityEngine.Events.UnityAction onClick)
        {
            foreach (SpecialButton button in _namedButtons.Values)
            {
                if (button.TutorialName.Contains(name))
                {
                    button.onClick.RemoveListener(onClick);
                }
            }
        }

        public void AddBeforeClickButtonListener(string name, System.Action onClick, bool consumable = true)
        {
            SetupButton setup = new SetupButton(SetupButton.Type.AddBeforeClickListner, name, consumable);
            setup.beforeClick = onClick;

            _setupButtons.Add(setup);
            ApplyBeforeClickButtonListener(setup);
        }

        private void ApplyBeforeClickButtonListener(SetupButton setup)
        {
            bool allow = false;

            SpecialButton button = Helpers.GuiHelper.FindLastButtonWithName(setup.name, _namedButtons.Values.ToList());
            if (button != null)
            {
                button.AddBeforeClickListner(setup.beforeClick);
                allow = true;
            }

            if (allow && setup.consumable)
            {
                _setupButtons.Remove(setup);
            }
        }

        /// <summary>
        /// Same matching as RemoveButtonListener, applied to before-click handlers.
        /// </summary>
        public void RemoveBeforeClickButtonListener(string name, System.Action onClick)
        {
            foreach (SpecialButton button in _namedButtons.Values)
            {
                if (button.TutorialName.Contains(name))
                {
                    button.RemoveBeforeClickListner(onClick);
                }
            }
        }

        #endregion

        #region Enable/disable

        public void Enable()
        {
            _enabled = true;
        }

        /// <summary>
        /// Drops every arrow, material override and pending request, then forgets all buttons,
        /// whose enabled states stay as last set; registration calls do nothing until Enable, so
        /// buttons must register again to be tracked.
        /// </summary>
        public void Disable()
        {
            _enabled = false;
            ClearCurrentSetups();

            _buttons.Clear();
            _namedButtons.Clear();
        }

        #endregion

        #region Clear

        /// <summary>
        /// Undoes arrows and materials and drops all pending requests, but keeps registered
        /// buttons, their handlers and enabled states.
        /// </summary>
        public void ClearCurrentSetups()
        {
            RemoveAllArrows();
            RemoveAllMaterials();

            _setupButtons.Clear();
        }

        #endregion

        #region Arrows

        /// <summary>
        /// Must be called before any arrow is added, since AddButtonArrow instantiates this prefab.
        /// </summary>
        public void SetArrowPrefab(GameObject arrowPrefab, float arrowStartRotation = 0)
        {
            _arrowPrefab = arrowPrefab;
            _arrowStartRotation = arrowStartRotation;
        }

        public void SetArrowContainer(TopCanvas arrowsContainer)
        {
            _arrowsContainer = arrowsContainer;
        }

        public void AddButtonArrow(string name, ArrowTarget target, bool placeInButton = false)
        {
            AddButtonArrow(name, target, placeInButton, 1);
        }

        public void AddButtonArrow(string name, ArrowTarget target, bool placeInButton, float scale, bool consumable = true)
        {
            SetupButton setup = new SetupButton(SetupButton.Type.AddArrow, name, consumable);

            setup.hasArrow = true;
            setup.arrowTarget = target;
            setup.placeArrowInButton = placeInButton;
            setup.arrowScale = scale;

            _setupButtons.Add(setup);
            ApplyAddButtonArrow(setup);
        }

        private void ApplyAddButtonArrow(SetupButton setup)
        {
            bool allow = false;

            SpecialButton button = Helpers.GuiHelper.FindLastButtonWithName(setup.name, _namedButtons.Values.ToList());
            if (button != null)
            {
                AddButtonArrow(button, setup.arrowTarget, setup.placeArrowInButton, setup.arrowScale);
                allow = true;
            }

            if (allow && setup.consumable)
            {
                _setupButtons.Remove(setup);
            }
        }

        private void AddButtonArrow(SpecialButton button, ArrowTarget target, bool placeInButton, float scale)
        {
            // The conditional reads _arrowsContainer only when placeInButton is false, so
            // in-button arrows work without a container.
            Transform arrowParent = placeInButton ? button.transform : _arrowsContainer.transform;

            RemoveButtonArrow(button.gameObject.GetInstanceID());
            GameObject arrow = _arrowPrefab.InstantiateInParent(arrowParent,false);
            RectTransform arrowRect = (RectTransform)arrow.transform;

            arrowRect.localScale = new Vector3(scale, scale, scale);

            Vector2 arrowAnchorOffset = new Vector2();
            float arrowAngleMod = _arrowStartRotation;

            // Each target picks where on the button the arrow attaches and an angle: going
            // clockwise from Top, each 45-degree step subtracts 45, so Right gives -90 and TopLeft
            // -315, added to _arrowStartRotation; an unknown target keeps offset (0, 0) and only
            // the start rotation.
            switch (target)
            {
                case ArrowTarget.Top:
                    arrowAnchorOffset = new Vector2(0.5f, 0);
                    arrowAngleMod += 0;
                    break;

                case ArrowTarget.TopRight:
                    arrowAnchorOffset = new Vector2(0, 0);
                    arrowAngleMod += -45;
                    break;

                case ArrowTarget.Right:
                    arrowAnchorOffset = new Vector2(0, 0.5f);
                    arrowAngleMod += -90;
                    break;

                case ArrowTarget.BottomRight:
                    arrowAnchorOffset = new Vector2(0, 1);
                    arrowAngleMod += -135;
                    break;

                case ArrowTarget.Bottom:
                    arrowAnchorOffset = new Vector2(0.5f, 1);
                    arrowAngleMod += -180;
                    break;

                case ArrowTarget.BottomLeft:
                    arrowAnchorOffset = new Vector2(1, 1);
                    arrowAngleMod += -225;
                    break;

                case ArrowTarget.Left:
                    arrowAnchorOffset = new Vector2(1, 0.5f);
                    arrowAngleMod += -270;
                    break;

                case ArrowTarget.TopLeft:
                    arrowAnchorOffset = new Vector2(1, 0);
                    arrowAngleMod += -315;
                    break;

                default:
                    break;
            }

            // Mirrors the anchor offset into the attach point in normalized button space: Top's
            // (0.5, 0) becomes (0.5, 1), the top centre, and Right's (0, 0.5) becomes (1, 0.5),
            // the right middle.
            Vector2 arrowPivotOffset = new Vector2(
                Mathf.Abs(1 - arrowAnchorOffset.x),
                Mathf.Abs(1 - arrowAnchorOffset.y));

            arrowRect.Rotate(0, 0, arrowAngleMod);      //we should do this before  setting anchors and pivots

            Vector2 pos = new Vector2();

            // Inside the button the anchors are pinned to that normalized point, so the position
            // starts at zero relative to it.
            if (placeInButton)
            {
                arrowRect.anchorMin = arrowPivotOffset;
                arrowRect.anchorMax = arrowPivotOffset;
            }
            else
            {
                // Outside, GetWorldCorners lists bottom-left first, the UI camera maps it to
                // viewport 0..1, and the canvas size turns that into container units: viewport
                // (0.25, 0.5) on 1920x1080 gives (480, 540), and a 200x100 button with Top's (0.5,
                // 1) adds (100, 100), giving (580, 640); anchors keep the prefab's values here.
                RectTransform buttonRect = (RectTransform)button.gameObject.transform;

                Vector3[] buttonC = new Vector3[4];
                buttonRect.GetWorldCorners(buttonC);

                pos = Common.CameraManager.Instance.UiCamera.WorldToViewportPoint(buttonC[0]);
                pos.Scale(_arrowsContainer.CanvasRect.size);

                Vector2 posOffset = buttonRect.sizeDelta;
                posOffset.Scale(arrowPivotOffset);

                pos += posOffset;
            }

            // Shifts by the gap between the prefab's pivot and the anchor offset, times scale: a
            // 50x80 arrow with pivot (0.5, 0.5) targeting Top moves 0 in x and 80 × 0.5 = 40 in y
            // at scale 1.
            pos.x += arrowRect.sizeDelta.x * (arrowRect.pivot.x - arrowAnchorOffset.x) * scale;        //hack to center by arrow
            pos.y += arrowRect.sizeDelta.y * (arrowRect.pivot.y - arrowAnchorOffset.y) * scale;        //hack to center by arrow

            arrowRect.anchoredPosition = pos;  

            // Only one arrow is tracked per button. A second AddButtonArrow on the same button
            // destroys the earlier arrow object before its entry is replaced.
            _arrows[button.gameObject.GetInstanceID()] = arrow;
        }

        /// <summary>
        /// Acts only on the button FindLastButtonWithName picks; pending arrow requests for the
        /// name remain.
        /// </summary>
        public void RemoveButtonArrow(string name)
        {
            SpecialButton button = Helpers.GuiHelper.FindLastButtonWithName(name, _namedButtons.Values.ToList());
            if (button != null)
            {
                RemoveButtonArrow(button.gameObject.GetInstanceID());
            }
        }

        /// <summary>
        /// Returns true only when a tracked arrow was found and destroyed.
        /// </summary>
        private bool RemoveButtonArrow(int gameObjectId)
        {
            if (_arrows.ContainsKey(gameObjectId))
            {
                GameObject arrow = _arrows[gameObjectId];
                _arrows.Remove(gameObjectId);

                GameObject.Destroy(arrow);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Also drops pending requests with hasArrow, which only arrow requests set, so no arrow is
        /// re-created on later registrations.
        /// </summary>
        public void RemoveAllArrows()
        {
            foreach (GameObject arrow in _arrows.Values)
            {
                GameObject.Destroy(arrow);
            }

            _arrows.Clear();

            for (int i = 0; i < _setupButtons.Count; i++)
            {
                SetupButton setup = _setupButtons[i];
                if (setup.hasArrow)
                {
                    _setupButtons.RemoveAt(i);
                    // Stepping back keeps the index on the element that moved into slot i after
                    // RemoveAt, so adjacent arrow requests are all removed.
                    i--;
                }
            }
        }
        #endregion

        #region Materials
        
        public void SetSelectedButtonMaterial(Material material)
        {
            _selectedButtonMaterial = material;
        }

        /// <summary>
        /// Needs SetSelectedButtonMaterial first; otherwise the image gets a null material.
        /// </summary>
        public void AddButtonMaterial(string name, bool consumable = true)
        {
            SetupButton setup = new SetupButton(SetupButton.Type.AddMaterial, name, consumable);

            setup.hasMaterial = true;

            _setupButtons.Add(setup);
            ApplyAddButtonMaterial(setup);
        }

        private void ApplyAddButtonMaterial(SetupButton setup)
        {
            bool allow = false;

            SpecialButton button = Helpers.GuiHelper.FindLastButtonWithName(setup.name, _namedButtons.Values.ToList());
            if (button != null)
            {
                // Prefers the button's assigned image and falls back to an Image on the same
                // GameObject.
                UnityEngine.UI.Image image = button.image ?? button.gameObject.GetComponent<UnityEngine.UI.Image>();
                if(image != null)
                {
                    image.material = _selectedButtonMaterial;
                    _imagesWithMaterials[button.gameObject.GetInstanceID()] = image;
                }
                else
                {
                    Debug.LogWarning("image component not found for button: " + setup.name);
                }                
                // Even with no Image the request counts as applied, so a consumable one is dropped
                // after the warning.
                allow = true;
            }

            if (allow && setup.consumable)
            {
                _setupButtons.Remove(setup);
            }
        }

        public void RemoveButtonMaterial(string name)
        {
            SpecialButton button = Helpers.GuiHelper.FindLastButtonWithName(name, _namedButtons.Values.ToList());
            if (button != null)
            {
                RemoveButtonMaterial(button.gameObject.GetInstanceID());
            }
        }

        /// <summary>
        /// Setting the material to null clears the override; returns whether an entry existed.
        /// </summary>
        private bool RemoveButtonMaterial(int gameObjectId)
        {
            if (_imagesWithMaterials.ContainsKey(gameObjectId))
            {
                UnityEngine.UI.Image image = _imagesWithMaterials[gameObjectId];
                _imagesWithMaterials.Remove(gameObjectId);

                image.material = null;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears every override, then drops pending requests marked hasMaterial so they are not
        /// reapplied on later registrations.
        /// </summary>
        public void RemoveAllMaterials()
        {
            foreach (UnityEngine.UI.Image image in _imagesWithMaterials.Values)
            {
                image.material = null;
            }

            _imagesWithMaterials.Clear();

            for (int i = 0; i < _setupButtons.Count; i++)
            {
                SetupButton setup = _setupButtons[i];
                if (setup.hasMaterial)
                {
                    _setupButtons.RemoveAt(i);
                    i--;
                }
            }
        }

        #endregion        
        
    }
}
