/*
 * Shows a removed hero's localized name, its level and an icon that loads asynchronously. The
 * sprite resource is disposed when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;

namespace Rambo.Gui.Controllers
{
    public class RemovedHeroItem: MonoBehaviour {
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Text _name;
        [SerializeField]
        private Text _level;

        private IResource<Sprite> _resource;

        public void Init(string name, string icon, int level) {
            _name.text = Locale.TryGet(name);
            // The level is displayed one higher than passed in, so 0 shows as level 1.
            _level.text = Locale.TryGet("formated_level", (level + 1));

            _resource = ResourceStorage.Instance.Get<Sprite>(icon);
            if (_resource != null) {
                // The sprite is set in a callback, so the icon may appear after Init returns.
                _resource.GetAsset((sprite) => {
                    _icon.sprite = sprite;
                });
            }
        }

        private void OnDestroy() {
            if (_resource != null) {
                _resource.Dispose();
                _resource = null;
            }
        }
    }
}
