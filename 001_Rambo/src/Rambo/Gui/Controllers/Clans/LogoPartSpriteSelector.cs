/*
 * Logo part selector for sprites: each element it creates gets a sprite lookup from a lazily
 * created, hidden SpritesContainer together with a configured scale, and the left and right
 * buttons move the frame by one item width at a time.
 */
using Rambo.Gui;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans
{
    class LogoPartSpriteSelector : LogoPartSelector<string>
    {
        [SerializeField]
        private SpritesContainer _spritesMapPrefab;

        [SerializeField]
        private float _itemsScale;

        private SpritesContainer _spritesMap;

        private SpritesContainer SpritesMap
        {
            get
            {
                // The container is instantiated on first access under this selector and
                // deactivated, so it acts only as a source of sprites and is never drawn.
                if (_spritesMap == null)
                {
                    _spritesMap = _spritesMapPrefab.gameObject.InstantiateInParent<SpritesContainer>(transform);
                    _spritesMap.gameObject.SetActive(false);
                }

                return _spritesMap;
            }
        }

        public override ICarouselItem<string> Create()
        {
            var item = (LogoSpriteElement)base.Create();
            // The environment is set before the item is returned and added to the group, so the
            // item can resolve sprites when it is initialized.
            item.SetEnvironment(SpritesMap.GetSprite, _itemsScale);
            _group.Add(item);
            return item;
        }

        public void OnLeftClicked()
        {
            DescreteScroll(1);
        }

        public void OnRightClicked()
        {
            DescreteScroll(-1);
        }

        private void DescreteScroll(int direction)
        {
            var point = _frame.transform.AsRect().anchoredPosition;
            // The new position snaps to a multiple of the item width. For example, with width 100,
            // x = -230 and direction -1: (-230 - 100) / 100 = -3.3, which rounds to -3, giving
            // -300.
            var offset = _itemWidth * Mathf.RoundToInt((point.x + Mathf.Sign(direction) * _itemWidth) / _itemWidth);
            _frame.transform.AsRect().anchoredPosition = new Vector2(offset, point.y);
        }
    }
}
