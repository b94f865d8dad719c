/*
 * Drives a collapsible form for sending or cancelling a clan join request. Init picks the state
 * from whether the clan is open, whether a request was already sent, and an optional unavailable
 * message. That message, shown only when no request is sent, collapses the form, hides the arrow
 * and locks the foldout. OnRequestsFoldoutClicked toggles the form. Collapsing shrinks it to
 * minHeight and raises Collapse at once, while expanding waits until the end of the frame before
 * sizing and raising Expand. InitButton configures the action button, and OnButtonClicked passes
 * it the input text.
 */
using System;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
  public class ClanRequestFormElement : MonoBehaviour
  {
    public event Action Expand;
    public event Action Collapse;

    /// <summary>
    /// Both paddings are added around the form's preferred height when expanded; with the defaults,
    /// a 200-unit form gives a 220-unit element.
    /// </summary>
    [SerializeField] private float _topPadding = 10;
    [SerializeField] private float _bottomPadding = 10;
    [SerializeField] private RectTransform _arrow;
    [SerializeField] private LayoutElement _requestForm;
    [SerializeField] private LayoutElement _layoutElement;
    [SerializeField] private Button _button;
    [SerializeField] private Text _buttonLabel;

    [SerializeField] private Text _header;
    [SerializeField] private CustomInputField _inputField;
    [SerializeField] private Text _description;
    [SerializeField] private Image _back;
    [SerializeField] private Image _textBack;
    [SerializeField] private Image _cancelTextBack;

    [SerializeField] private Color _normalColor;
    [SerializeField] private Color _cancelColor;

    [SerializeField] private SpritesMap _spritesMap;

    private bool _opened;
    private bool _enable = true;

    private bool _isClanOpen;
    private Action<string> _buttonCallback;

    public Vector2 GetSize()
    {
      return new Vector2(_layoutElement.preferredWidth, _layoutElement.preferredHeight);
    }

    public void Init(bool isClanOpen, bool isRequestSent, string unavailableMessage = null)
    {
      // The background shows the cancel colour once a request has been sent.
      _back.color = !isRequestSent? _normalColor : _cancelColor;

      // The unavailable message applies only when no request is pending; with a request sent, it
      // is ignored.
      if (!isRequestSent && !string.IsNullOrEmpty(unavailableMessage))
      {
        // Closes an open form, which raises Collapse, before _enable turns false, because after
        // that the foldout ignores clicks.
        if (_opened) 
          OnRequestsFoldoutClicked();
        
        _header.text = Elravan.Locale.Locale.TryGet(unavailableMessage);
        _arrow.gameObject.SetActive(false);
        _enable = false;
        return;
      }
      _enable = true;
      _arrow.gameObject.SetActive(true);
      _header.text = Elravan.Locale.Locale.TryGet(!isRequestSent? "clan_send_request_header" : "clan_cancel_request_header");
      _inputField.Text = string.Empty;
      // Exactly one of three views shows: the input field for a closed clan with no request, the
      // text background for an open clan with no request, and the cancel background once a request
      // is sent.
      _inputField.gameObject.SetActive(!isClanOpen && !isRequestSent);
      _textBack.gameObject.SetActive(!isRequestSent && isClanOpen);
      _cancelTextBack.gameObject.SetActive(isRequestSent);
    }

    public void OnRequestsFoldoutClicked()
    {
      // Stays locked after an unavailable Init until a normal Init sets it back to true.
      if (!_enable) return;
      
      _opened = !_opened;

      _requestForm.gameObject.SetActive(_opened);
      // Flips the arrow vertically while the form is open.
      _arrow.localScale = new Vector3(1, _opened ? -1 : 1, 1);

      if (!_opened)
      {
        _layoutElement.preferredHeight = _layoutElement.minHeight;
        if (Collapse != null)
        {
          Collapse();
        }
      }
      else
      {
        // The form's preferred height is read only after the frame ends, once the newly activated
        // form has been laid out.
        StartCoroutine(OnFrameEnded(true));
      }
    }

    /// <summary>
    /// With afterExpand false it only resizes; Expand is raised only for the expand path.
    /// </summary>
    private System.Collections.IEnumerator OnFrameEnded(bool afterExpand = false)
    {
      yield return new WaitForEndOfFrame();

      _layoutElement.preferredHeight = _requestForm.preferredHeight + _topPadding + _bottomPadding;
      
      if (afterExpand && Expand != null)
      {
        Expand();
      }
    }

    public void InitButton(Action<string> callback, string label, string buttonBack)
    {
      _button.gameObject.SetActive(true);
      _button.image.sprite = _spritesMap.GetSprite(buttonBack);
      _buttonCallback = callback;
      _buttonLabel.text = Elravan.Locale.Locale.TryGet(label);
      // A null callback leaves the button shown but desaturated and non-interactive.
      if (callback == null)
      {
        GuiEffect.Desaturate(_button.gameObject, false);
        _button.interactable = false;
      }
    }

    public void OnButtonClicked()
    {
      // Null input text is passed as an empty string.
      if (_buttonCallback != null)
        _buttonCallback(_inputField.Text == null? string.Empty : _inputField.Text);
    }

    void OnDestroy()
    {
      Expand = null;
      Collapse = null;
    }
  }
}
