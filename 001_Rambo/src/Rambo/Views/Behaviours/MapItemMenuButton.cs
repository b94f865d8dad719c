/*
 * Drives one button in a map item menu. Setup supplies the icon and tutorial name, and a
 * ButtonInfo supplies the extra text label, interactable state, gray effect and click action. The
 * value label and plus icon are shown separately, and nothing here hides them again.
 */
using System;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Rambo.Views.Behaviours
{
  public class MapItemMenuButton : MonoBehaviour
  {
    [SerializeField]
    private SpecialButton _button;
    
    [SerializeField]
    private Image _icon;
    
    [SerializeField]
    private Image _textBack;
    
    [SerializeField]
    private Text _text;

    [SerializeField]
    private Image _extraIcon;

    [SerializeField]
    private Image _plusIcon;

    [SerializeField]
    private Image _valueTextBack;

    [SerializeField]
    private Text _valueText;
    
    const float _margin = 43;
    bool _desturate;
    
    private SpecialButton Button
    {
      // Uses the serialized button, or on first access falls back to the SpecialButton on this
      // object.
      get { return _button ?? (_button = GetComponent<SpecialButton>()); }
    }
    
    public void Setup(Sprite sprite, string tutorialName)
    {
      if (_icon != null && sprite != null)
        _icon.sprite = sprite;
      Button.TutorialName = tutorialName;
    }
    
    internal void SetInfo(ButtonInfo info)
    {
      SetExtraButtonInfo(info.ExtraText);
      Button.interactable = info.Enable;
      SetGrayOut(info.GrayOut);
      
      if (info.Action != null)
      {
        // A fresh event replaces onClick and drops earlier listeners, so only the current action
        // fires; with no action the old handler stays.
        var clickedEvent = new UnityEngine.UI.Button.ButtonClickedEvent();
        clickedEvent.AddListener(info.Action);
        Button.onClick = clickedEvent;
      }
    }

    public void SetValue(string value)
    {
      _valueTextBack.gameObject.SetActive(true);
      _valueText.text = value;
    }

    internal void ShowPlusIcon()
    {
      if (_plusIcon != null)
        _plusIcon.gameObject.SetActive(true);
    }

    private void SetExtraButtonInfo(string text)
    {
      // Null or empty text hides the background; otherwise the background is widened to the text's
      // preferred width plus 43.
      var isText = !string.IsNullOrEmpty(text);
      
      _textBack.gameObject.SetActive(isText);
      if (isText)
      {
        _text.text = text;
        _textBack.rectTransform.sizeDelta = new Vector2(_text.preferredWidth + _margin, _textBack.rectTransform.sizeDelta.y);
      }
    }

    private void SetGrayOut(bool value)
    {
      // The gray effect is applied or reset only when the state actually changes.
      if (_desturate != value)
      {
        if (value)
          GuiEffect.GrayEffect(gameObject);
        else
          GuiEffect.Reset(gameObject);
      }
      _desturate = value;
    }
    
    /// <summary>
    /// A class, so the menu manager's stored entries are edited in place; Enable defaults to true
    /// and the other fields to false or null.
    /// </summary>
    internal class ButtonInfo
    {
      public string ExtraText;
      public bool GrayOut;
      public UnityAction Action;
      public bool Enable = true;
    }
  }
}
