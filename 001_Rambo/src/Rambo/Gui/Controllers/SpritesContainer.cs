using UnityEngine;

namespace Rambo.Gui.Controllers
{
<<<<<<< HEAD
    /// <summary>
    /// A prefab holding a SpritesMap, instantiated by the elements that look their sprites up by name (the clan
    /// logo parts).
    /// </summary>
    public class SpritesContainer : MonoBehaviour
    {
        [SerializeField] private SpritesMap _spritesMap;

        public Sprite GetSprite(string id)
        {
            return _spritesMap.GetSprite(id);
        }
    }
=======
	/// <summary>
	/// A prefab that holds a sprites map, so that several views can share one set of sprites (the
	/// clan logo parts).
	/// </summary>
	public class SpritesContainer : MonoBehaviour
	{
		[SerializeField]
		private SpritesMap _sprites = new SpritesMap();

		public Sprite GetSprite(string id)
		{
			return _sprites.GetSprite(id);
		}
	}
>>>>>>> gui
}
