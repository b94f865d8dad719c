using UnityEngine;

namespace Rambo.Gui.Controllers
{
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
}
