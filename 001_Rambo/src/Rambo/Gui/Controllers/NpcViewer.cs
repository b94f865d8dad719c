/*
 * Shows tutorial characters in one of two modes chosen by _is2d. In 3D mode LoadNpc loads a prefab
 * through ResourceStorage, and LoadNpcFromPrefab places the instance in the left or right
 * container based on its location. In 2D mode ShowNpcSprite puts a sprite on the preset image
 * mapped to the requested location. The background is enabled and its "Show" animation played when
 * a character appears, and UnloadNpc disables it again. Every later call also follows _is2d, so
 * Init or LoadNpc must set the mode first. OnClick raises Clicked for listeners.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Resources;

namespace Rambo.Gui.Controllers
{
    public class NpcViewer : MonoBehaviour
    {
        [SerializeField] private GameObject _containerForLeft;
        [SerializeField] private GameObject _containerForRight;
        /// <summary>
        /// Inspector table that maps each screen location to the image used for 2D characters.
        /// </summary>
        [SerializeField] private LocationToImage[] npcImages;

        [SerializeField] private GameObject _canvas;

        [SerializeField] private Image _background;
        [SerializeField] private Animator _backgroundAnimator;

        public event Action Clicked;

        /// <summary>
        /// Holds the loaded prefab resource until UnloadNpc disposes it.
        /// </summary>
        private Elravan.Common.Resources.IResource<GameObject> _resourceNpc;
        private TutorialNpc _npc;

        private bool _is2d;

        public void Init(bool is2d = false)
        {
            _is2d = is2d;
        }

        void OnDestroy()
        {
            UnloadNpc();
        }

        public void LoadNpc(string name, bool is2d = false)
        {
            _is2d = is2d;
            // In 2D mode nothing is loaded here; sprites are shown later through ShowNpcSprite.
            if (_is2d)
            {
                return;
            }
            UnloadNpc();
            _resourceNpc = ResourceStorage.Instance.Get<GameObject>(name);
            // The instance is created in LoadNpcFromPrefab when the asset arrives, which may be
            // after this call returns.
            _resourceNpc.GetAsset(LoadNpcFromPrefab);
        }

        public void UnloadNpc(bool animated = false)
        {
            // In 2D mode every location image and the background are hidden, and the resource
            // fields are left untouched.
            if (_is2d)
            {
                foreach (var npc in npcImages)
                {
                    if (npc.Image != null)
                    {
                        npc.Image.gameObject.SetActive(false);
                    }
                }
                _background.enabled = false;
                return;
            }
            if (_npc != null)
            {
                // With animation, the hide animation plays and the object is destroyed once the
                // hide time has passed. _npc is cleared at once either way.
                if (animated)
                {
                    _npc.PlayHideAnimation();
                    Destroy(_npc.gameObject, _npc.GetHideAnimationTime());
                }
                else
                {
                    Destroy(_npc.gameObject);
                }
                _npc = null;
                _background.enabled = false;
            }

            if (_resourceNpc != null)
            {
                _resourceNpc.Dispose();
                _resourceNpc = null;
            }
        }

        public void ShowNpcSprite(string npcSprite, TutorialNpc.NpcLocation npcLocation)
        {
            // The background and its Show animation start only when it is off, so a second sprite
            // does not replay the animation.
            if (!_background.enabled)
            {
                _background.enabled = true;
                _backgroundAnimator.Play("Show", 0, 0.0f);
            }

            var image = npcImages.FirstOrDefault(p => p.NpcLocation == npcLocation).Image;
            // In 2D mode _npc points at the TutorialNpc on the image, so the animation-time
            // getters also work for sprites.
            _npc = image.GetComponent<TutorialNpc>();
            _npc.PlayShowAnimation();
            // Reads the sprite's Asset right away, without a callback.
            image.sprite = ResourceStorage.Instance.Get<Sprite>(npcSprite).Asset;
            image.SetNativeSize();
            image.gameObject.SetActive(true);
        }

        public void LoadNpcFromPrefab(GameObject prefab)
        {
            // Sets the just-loaded resource aside so UnloadNpc destroys any previous instance
            // without disposing this resource, then restores it.
            var resource = _resourceNpc;
            _resourceNpc = null;
            UnloadNpc();
            _resourceNpc = resource;

            var instance = Instantiate(prefab) as GameObject;
            _npc = instance.GetComponent<TutorialNpc>();

            Transform parent = null;
            // For any location other than Left or Right, parent stays null and the instance is
            // placed at the scene root.
            switch (_npc.GetNpcLocation())
            {
                case TutorialNpc.NpcLocation.Left:
                    parent = _containerForLeft.transform;
                    break;
                case TutorialNpc.NpcLocation.Right:
                    parent = _containerForRight.transform;
                    break;
                default:
                    break;
            }

            instance.transform.SetParent(parent);
            // Resets the local transform after reparenting so the NPC sits at the container's
            // origin at unit scale.
            instance.transform.localRotation = Quaternion.identity;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;

            _background.enabled = true;
            _backgroundAnimator.Play("Show", 0, 0.0f);
        }

        public void PlayAnimation(string name, float duration, float fadeLength)
        {
            if (!_is2d)
            {
                _npc.PlayAnimation(name, duration, fadeLength);
            }
        }

        public void PlayHideAnimation()
        {
            if (!_is2d)
            {
                _npc.PlayHideAnimation();
            }
        }

        public GameObject GetCanvas()
        {
            return _canvas;
        }

        public float GetShowAnimationTime()
        {
            // Returns 0 when no character is shown.
            if (_npc != null)
            {
                return _npc.GetShowAnimationTime();
            }
            return 0.0f;
        }

        public float GetHideAnimationTime()
        {
            if (_npc != null)
            {
                return _npc.GetHideAnimationTime();
            }
            return 0.0f;
        }

        public TutorialNpc.NpcLocation GetNpcLocation()
        {
            // Requires a character to be shown; _npc is null after UnloadNpc.
            return _npc.GetNpcLocation();
        }

        public void OnClick()
        {
            if (Clicked != null)
            {
                Clicked();
            }
        }

        [Serializable]
        public class LocationToImage
        {
            public TutorialNpc.NpcLocation NpcLocation;
            public Image Image;
        }
    }
}
