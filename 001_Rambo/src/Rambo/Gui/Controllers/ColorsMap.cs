/*
 * Looks up serializable colors by string id. An unknown id logs a warning and falls back to white
 * or a caller-supplied color.
 */
using System;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    [Serializable]
    public class ColorData
    {
        public string Id;
        public Color Color;
    }

    [Serializable]
    public class ColorsMap 
    {
        [SerializeField] ColorData[] _colorsMap;
        [SerializeField, HideInInspector] bool _foldout;

        public Color this[string key]
        {
            get { return GetColor(key); }
        }

        public Color GetColor(string id, Color? defaultColor = null)
        {
            // The search is linear and the first entry with a matching id wins, so later
            // duplicates are never returned.
            foreach (var entry in _colorsMap)
            {
                if (entry.Id == id)
                {
                    return entry.Color;
                }
            }

            Debug.LogWarning("No color with key: " + id);
            // The indexer always falls back to white, because it passes no default color.
            return defaultColor == null ? Color.white : defaultColor.Value;
        }
    }
}
