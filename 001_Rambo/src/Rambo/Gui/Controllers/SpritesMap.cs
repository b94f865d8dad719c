/*
 * Looks up sprites by id in a serialized list; the indexer is a shortcut to GetSprite.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    [System.Serializable]
	public class SpritesMap
	{
        [SerializeField]
        private SpriteData[] _spritesMap = null;
        [HideInInspector][SerializeField]
        private bool _foldout = false;

	    /// <summary>
	    /// A linear scan returns the first match; an unknown id logs a warning and returns null.
	    /// </summary>
	    public Sprite GetSprite(string id)
	    {
			foreach (var item in _spritesMap)
			{
				if (item.Id == id)
					return item.Sprite;
			}

		    Debug.LogWarning("No sprite with key: " + id);
		    return null;
	    }

		public Sprite this[string key]{
			get{ return GetSprite(key); }
		}
	}
}
