/*
 * Sets the color tints of a Unity UI Button, either from one of four built-in presets or from an
 * inspector-filled ColorBlock array. Awake falls back to the Button on the same object when none
 * is assigned, then applies the default preset unless it is None. ExecuteInEditMode makes this
 * also run in the editor. Every preset uses its base color for the normal, highlighted and
 * disabled states and a darker shade only when pressed, with a 0.1 fade duration.
 */
using System.Collections.Generic;
using Elravan.Gui;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
  [ExecuteInEditMode]
  public class ColoredButton : MonoBehaviour
  {
    [SerializeField]
    private Button _button;
    [SerializeField]
    private ColorPreset _defaultPreset;
    [SerializeField]
    private ColorBlock[] _colors = new ColorBlock[0];

    /// <summary>
    /// None has no entry in _presets, so Awake skips it. Passing None to SetColor would throw
    /// KeyNotFoundException.
    /// </summary>
    public enum ColorPreset
    {
      None,
      Gray,
      Green,
      Blue,
      Red,
    }

    /// <summary>
    /// Each dark shade is roughly 0.8 of its base channels. For example, red 255, 90, 69 becomes
    /// 204, 72, 55.
    /// </summary>
    private static readonly Color _gray    = new Color32( 208, 208, 208, 255 );
    private static readonly Color _darkGray= new Color32( 165, 165, 165, 255 );

    private static readonly Color _green    = new Color32( 188, 220,  20, 255 );
    private static readonly Color _darkGreen= new Color32( 146, 172,  16, 255 );

    private static readonly Color _blue    = new Color32( 100, 148, 255, 255 );
    private static readonly Color _darkBlue= new Color32(  78, 116, 200, 255 );

    private static readonly Color _red    = new Color32( 255,  90,  69, 255 );
    private static readonly Color _darkRed= new Color32( 204,  72,  55, 255 );

    private static readonly Dictionary<ColorPreset, ColorBlock> _presets = new Dictionary<ColorPreset, ColorBlock> {
      { ColorPreset.Gray,  new ColorBlock {
        colorMultiplier    = 1.0f,
        fadeDuration       = 0.1f,
        normalColor        = _gray,
        highlightedColor   = _gray,
        pressedColor       = _darkGray,
        disabledColor      = _gray } },
      { ColorPreset.Green, new ColorBlock {
        colorMultiplier    = 1.0f,
        fadeDuration       = 0.1f,
        normalColor        = _green,
        highlightedColor   = _green,
        pressedColor       = _darkGreen,
        disabledColor      = _green } },
      { ColorPreset.Blue,  new ColorBlock {
        colorMultiplier    = 1.0f,
        fadeDuration       = 0.1f,
        normalColor        = _blue,
        highlightedColor   = _blue,
        pressedColor       = _darkBlue,
        disabledColor      = _blue } },
      { ColorPreset.Red,   new ColorBlock {
        colorMultiplier    = 1.0f,
        fadeDuration       = 0.1f,
        normalColor        = _red,
        highlightedColor   = _red,
        pressedColor       = _darkRed,
        disabledColor      = _red } }
    };

    private void Awake()
    {
      if (_button == null) { _button = GetComponent<Button>(); }
      if (_defaultPreset != ColorPreset.None) {
        SetColor(_defaultPreset);
      }
    }

    /// <summary>
    /// The index selects from the serialized _colors array, which starts empty. An index outside it
    /// throws IndexOutOfRangeException.
    /// </summary>
    public void SetColor(int colorIdx)
    {
      _button.colors = _colors[colorIdx];
    }

    public void SetColor(ColorPreset presetColor)
    {
      _button.colors = _presets[presetColor];
    }
  }
}
