/*
 * Shows a popup tooltip with either localized text or a copy of a prefab, plus a tail on the side
 * that faces the point it belongs to. One of the two public Init methods must run first: it picks
 * the tail and stores the canvas that CorrectPosition later uses. Start begins a fade-in through
 * the CanvasGroup alpha, and listens for pointer presses outside the tooltip. On the first render
 * callback the tooltip is pushed back inside the canvas, and its tail moves the opposite way.
 * Close fades out and then destroys the object, or destroys it at once when the quality level is
 * 0.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.Views.Behaviours;
using Rambo.Gui.Canvases;

namespace Rambo.Gui.Controllers
{
    using AnimationState = Rambo.Gui.Controllers.Elements.Tooltips.AnimationState;

    /// <summary>
    /// Высплывающая подсказка со стандартным уголком
    /// </summary>
    public class HelpTooltip : MonoBehaviour
    {
        [SerializeField]
        private GameObject _tailTop;
        [SerializeField]
        private GameObject _tailBottom;
        [SerializeField]
        private GameObject _tailLeft;
        [SerializeField]
        private GameObject _tailRight;
        [SerializeField]
        private Text _text;
        [SerializeField]
        private VerticalLayoutGroup _verticalLayoutGroup;
        [SerializeField]
        private CanvasGroup _canvasGroup;
        [SerializeField]
        private float _fadeSpeed = 10f;

        public event System.Action OnOutsideClick;

        /// <summary>
        /// Added to this object in Start. A pointer press outside the tooltip runs
        /// OnPointerOutside, which closes the tooltip.
        /// </summary>
        private TouchOutsideHandler _touchOutsideHandler;
        /// <summary>
        /// Set after the first CorrectPosition call, so the clamping runs only once.
        /// </summary>
        private bool _positionCorrected;
        private ButtonHelpTooltip.Place _place;
        /// <summary>
        /// The tail on the side that faces the anchor. For example, Bottom puts the tooltip below
        /// its target, so the top tail is shown.
        /// </summary>
        private GameObject _tailCurrent;
        private TopCanvas _container;
        private GameObject _prefabObject;
        /// <summary>
        /// Drives Update: FadeIn raises the alpha, FadeOut lowers it and then destroys the tooltip,
        /// and None does nothing.
        /// </summary>
        private AnimationState _fading;

        /// <summary>
        /// Each Center placement uses the same tail as its plain counterpart. A place outside the
        /// eight cases leaves _tailCurrent unset, so the SetActive call below fails.
        /// </summary>
        private void Init (ButtonHelpTooltip.Place place, TopCanvas container)
        {
            _place = place;
            _container = container;
            switch (_place)
            {
                case ButtonHelpTooltip.Place.Bottom:
                case ButtonHelpTooltip.Place.CenterBelow:
                    _tailCurrent = _tailTop;
                    break;
                case ButtonHelpTooltip.Place.Top:
                case ButtonHelpTooltip.Place.CenterAbove:
                    _tailCurrent = _tailBottom;
                    break;
                case ButtonHelpTooltip.Place.Left:
                case ButtonHelpTooltip.Place.CenterLeft:
                    _tailCurrent = _tailRight;
                    break;
                case ButtonHelpTooltip.Place.Right:
                case ButtonHelpTooltip.Place.CenterRight:
                    _tailCurrent = _tailLeft;
                    break;
            }
            _tailCurrent.SetActive(true);
        }

        public void InitWithText(string text, float textWidth, TextAnchor textAnchor, ButtonHelpTooltip.Place place, TopCanvas container)
        {
            _text.alignment = textAnchor;
            // The text argument is a locale key, resolved through Locale.TryGet.
            _text.text = Locale.TryGet(text);
            Init(place, container);

            RectTransform rect = (RectTransform)gameObject.transform;
            // Only the width is fixed here. CorrectPosition reads sizeDelta again at the first
            // render, after layout has run.
            rect.sizeDelta = new Vector2(textWidth, 0);
        }

        public void InitWithPrefab(GameObject prefab, ButtonHelpTooltip.Place place, TopCanvas container)
        {
            _text.gameObject.SetActive(false);
            Init(place, container);

            _prefabObject = prefab.InstantiateInParent(transform);
            RectTransform prefabRect = (RectTransform)prefab.transform;
            // The minimum sizes stop the vertical layout group from shrinking the copy below the
            // prefab's own size.
            LayoutElement layout = _prefabObject.AddComponent<LayoutElement>();
            layout.minWidth = prefabRect.sizeDelta.x;
            layout.minHeight = prefabRect.sizeDelta.y;

            RectTransform rect = (RectTransform)gameObject.transform;
            // The width is the prefab width plus the horizontal padding. For example, a prefab 200
            // wide with padding 10 and 10 gives 220.
            rect.sizeDelta = new Vector2(prefabRect.sizeDelta.x + _verticalLayoutGroup.padding.left + _verticalLayoutGroup.padding.right, 0);
        }

        private void Start()
        {
            // At quality level 0 nothing fades: the tooltip keeps the alpha set in the prefab, and
            // Close destroys it at once.
            if (QualitySettings.GetQualityLevel() == 0)
            {
                _fading = AnimationState.None;
            }
            else
            {
                _canvasGroup.alpha = 0f;
                _fading = AnimationState.FadeIn;
            }

            // The handler is created per tooltip, with this object registered as its host.
            _touchOutsideHandler = gameObject.AddComponent<TouchOutsideHandler>();
            _touchOutsideHandler.OnPointerDown += OnPointerOutside;
            _touchOutsideHandler.AddHost(gameObject);
        }

        private void OnDestroy()
        {
            _touchOutsideHandler.RemoveHost(gameObject);
            _touchOutsideHandler.OnPointerOutsideClick -= OnPointerOutside;
            _container = null;
        }

        private void Update()
        {
            // The alpha moves by _fadeSpeed × deltaTime each frame. At the default 10 per second,
            // a full fade takes about 0.1 s. Once the fade-in reaches 1 the state stays FadeIn,
            // and nothing more happens.
            if (_fading == AnimationState.FadeIn)
            {
                if (_canvasGroup != null && _canvasGroup.alpha < 1f)
                {
                    _canvasGroup.alpha += _fadeSpeed * Time.deltaTime;
                    return;
                }
            }
            else if (_fading == AnimationState.FadeOut)
            {
                if (_canvasGroup != null && _canvasGroup.alpha > 0f)
                {
                    _canvasGroup.alpha -= _fadeSpeed * Time.deltaTime;
                    return;
                }

                // Reached once the alpha is at or below 0, or when there is no CanvasGroup. In
                // that case the object is destroyed with no fade.
                Destroy(gameObject);
            }
        }

        public void Close()
        {
            // Close starts the fade-out; Update finishes it with the Destroy call.
            if(QualitySettings.GetQualityLevel() == 0)
            {
                _fading = AnimationState.None;
                Destroy(gameObject);
            }
            else
            {
                _fading = AnimationState.FadeOut;
            }
        }

        private void OnPointerOutside(GameObject a)
        {
            // Subscribers are told before Close, so the tooltip still exists while they run.
            if (OnOutsideClick != null)
            {
                OnOutsideClick();
            }

            Close();
        }

        private void OnRenderObject()
        {
            // The correction waits for the first render callback rather than Start, so that
            // sizeDelta holds the laid-out size.
            if (!_positionCorrected)
            {
                CorrectPosition();
                _positionCorrected = true;
            }
        }

        /// <summary>
        /// Treats anchoredPosition as measured from the canvas's lower-left corner. Each edge that
        /// sticks out moves the body back in by the overflow, and the tail moves the other way so
        /// it still points at the same spot. The tail only moves along the axis across it: vertical
        /// overflow for Left/Right, horizontal for Top/Bottom.
        /// </summary>
        private void CorrectPosition()
        {
            RectTransform thisRect = (RectTransform)transform;

            Vector2 canvasSize = _container.CanvasRect.size;
            Vector2 sizeFromContents = thisRect.sizeDelta;

            // Bottom edge = y − height × pivot.y. Example: y = 30, height 100, pivot 0.5 gives
            // −20, so the body moves up 20 to y = 50, and a side tail moves down 20.
            float distance = thisRect.anchoredPosition.y - sizeFromContents.y * thisRect.pivot.y;
            if (distance < 0)
            {
                thisRect.anchoredPosition -= new Vector2(0, distance);

                if (_place == ButtonHelpTooltip.Place.Left || _place == ButtonHelpTooltip.Place.Right)
                {
                    ((RectTransform)_tailCurrent.transform).anchoredPosition += new Vector2(0, distance);
                }
            }
            // The gap between the top edge and the canvas height. A negative value means overflow,
            // and the body moves down by it.
            distance = canvasSize.y - (thisRect.anchoredPosition.y + sizeFromContents.y * (1f - thisRect.pivot.y));
            if (distance < 0)
            {
                thisRect.anchoredPosition += new Vector2(0, distance);

                if (_place == ButtonHelpTooltip.Place.Left || _place == ButtonHelpTooltip.Place.Right)
                {
                    ((RectTransform)_tailCurrent.transform).anchoredPosition -= new Vector2(0, distance);
                }
            }

            // Left edge = x − width × pivot.x. A negative value pushes the body right by the
            // overflow.
            distance = thisRect.anchoredPosition.x - sizeFromContents.x * thisRect.pivot.x;
            if (distance < 0)
            {
                thisRect.anchoredPosition -= new Vector2(distance, 0);

                if (_place == ButtonHelpTooltip.Place.Top || _place == ButtonHelpTooltip.Place.Bottom)
                {
                    ((RectTransform)_tailCurrent.transform).anchoredPosition += new Vector2(distance, 0);
                }
            }
            // The gap between the right edge and the canvas width. A negative value moves the body
            // left.
            distance = canvasSize.x - (thisRect.anchoredPosition.x + sizeFromContents.x * (1f - thisRect.pivot.x));
            if (distance < 0)
            {
                thisRect.anchoredPosition += new Vector2(distance, 0);

                if (_place == ButtonHelpTooltip.Place.Top || _place == ButtonHelpTooltip.Place.Bottom)
                {
                    ((RectTransform)_tailCurrent.transform).anchoredPosition -= new Vector2(distance, 0);
                }
            }

            // After clamping, the body moves away from the anchor by the tail's own length on the
            // placement axis. The Center placements get no such offset.
            switch (_place)
            {
                case ButtonHelpTooltip.Place.Top:
                    thisRect.anchoredPosition += new Vector2(0, ((RectTransform)_tailCurrent.transform).sizeDelta.y);
                    break;

                case ButtonHelpTooltip.Place.Right:
                    thisRect.anchoredPosition += new Vector2(((RectTransform)_tailCurrent.transform).sizeDelta.x, 0);
                    break;

                case ButtonHelpTooltip.Place.Left:
                    thisRect.anchoredPosition -= new Vector2(((RectTransform)_tailCurrent.transform).sizeDelta.x, 0);
                    break;

                case ButtonHelpTooltip.Place.Bottom:
                    thisRect.anchoredPosition -= new Vector2(0, ((RectTransform)_tailCurrent.transform).sizeDelta.y);
                    break;
            }
        }

        public T GetTooltipBehaviour<T>() where T : MonoBehaviour
        {
            // Only valid after InitWithPrefab. After InitWithText, _prefabObject is null.
            return _prefabObject.GetComponent<T>();
        }
    }
}
