/*
 * Holds the prefabs, material and per-button sprites for the location map item UI and exposes them
 * read-only. Awake indexes the sprites by button type, and a menu prefab is picked by how many
 * buttons the menu has.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rambo.Common;

namespace Rambo.Views.Behaviours
{
  public class LocationMapItemSettings : CommonMapItemSettings
  {
    [SerializeField]
    private GameObject _progressBarPrefab;
    
    [SerializeField]
    private GameObject _healthBarPrefab;
    
    [SerializeField]
    private GameObject _labelsPrefab;
    
    [SerializeField]
    private GameObject _tooltipPrefab;

    [SerializeField]
    private GameObject _userNamePrefab;
    
    [SerializeField]
    private Material _boostedMaterial;
    
    [SerializeField]
    private GameObject [] _menuPrefabs;
    
    [SerializeField]
    private CanvasSpriteEntry [] _sprites;
    /// <summary>
    /// Built in Awake; before that it is null and GetSprite returns null.
    /// </summary>
    Dictionary<CanvasButtonType, Sprite> _spritesDictionary;
    
    public GameObject ProgressBarPrefab { get { return _progressBarPrefab; } }
    public GameObject HealthBarPrefab { get { return _healthBarPrefab; } }
    public GameObject UserNamePrefab { get { return _userNamePrefab; } }
    public GameObject LabelsPrefab { get { return _labelsPrefab; } }
    public GameObject TooltipPrefab { get { return _tooltipPrefab; } }
    public Material BoostedMaterial { get { return _boostedMaterial; } }
    
    private void Awake()
    {
      _spritesDictionary = new Dictionary<CanvasButtonType, Sprite>();
      foreach (var entry in _sprites)
      {
        // When two entries share a type, the first one is kept.
        if (!_spritesDictionary.ContainsKey(entry.Type))
          _spritesDictionary.Add(entry.Type, entry.Sprite);
      }
    }

    public Sprite GetSprite(CanvasButtonType buttonType)
    {
      if (_spritesDictionary != null && _spritesDictionary.ContainsKey(buttonType))
        return _spritesDictionary[buttonType];
      return null;
    }

    /// <summary>
    /// Prefabs are ordered by button count with index 0 for one button, so with four prefabs a
    /// five-button menu gets null.
    /// </summary>
    public GameObject GetMenuPrefab(int buttonsNumber)
    {
      if (_menuPrefabs.Length < buttonsNumber)
        return null;
      return _menuPrefabs[buttonsNumber - 1];
    }
  }
}
