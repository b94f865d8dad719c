using UnityEngine;

namespace Rambo.Gui.Controllers
{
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
}
