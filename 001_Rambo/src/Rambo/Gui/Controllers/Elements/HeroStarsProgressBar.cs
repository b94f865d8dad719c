/*
 * Draws a row of identical star images whose sprite and count come from an inspector table indexed
 * by value. Init ensures a horizontal layout and reuses stars from earlier calls, creating more as
 * needed. Each star is sized either to its sprite or to the given size. Clear destroys every
 * created star.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{

    public class HeroStarsProgressBar : HeroStarsBase
    {
        /// <summary>
        /// One table row: a sprite and how many copies of it to draw.
        /// </summary>
        [System.Serializable]
        public class StarsSpritesData
        {
            public Sprite StarSprite;
            public int StarCount;
        }

        [SerializeField]
        private StarsSpritesData[] _starSprites;

        private List<Image> _stars = new List<Image>();

        public override void Init(int value, TextAnchor alignment, Vector2? starImageSize = null)
        {
            var layout = gameObject.GetComponent<HorizontalLayoutGroup>();
            if (layout == null)
                layout = gameObject.AddComponent<HorizontalLayoutGroup>();

            layout.childForceExpandWidth = false;
			layout.childForceExpandHeight = false;
            layout.childAlignment = alignment;

            // value indexes the table directly, so it must be between 0 and length minus one. For
            // example, value 2 with StarCount 3 draws three copies of row 2's sprite.
            int starCount = _starSprites[value].StarCount;
            for (int i = 0; i < starCount; ++i)
            {
                Image star;
                LayoutElement layoutElement;
                // Stars from an earlier Init are reused in order before new ones are created.
                if (i < _stars.Count)
                {
                    star = _stars[i];
                    layoutElement = star.gameObject.GetComponent<LayoutElement>();
                }
                else
                {
                    GameObject obj = new GameObject("Star");
                    star = obj.AddComponent<Image>();
                    layoutElement = obj.AddComponent<LayoutElement>();
                    obj.transform.SetParent(transform, false);
                    _stars.Add(star);
                }
                star.sprite = _starSprites[value].StarSprite;
                if (!starImageSize.HasValue)
                {
                    star.SetNativeSize();
                    // Min and preferred sizes are pinned to the sprite rect, because the layout
                    // does not force-expand children and would otherwise size them from these
                    // values.
                    layoutElement.minWidth = layoutElement.preferredWidth = star.sprite.rect.width;
                    layoutElement.minHeight = layoutElement.preferredHeight = star.sprite.rect.height;
                }
                else
                {
                    layoutElement.minWidth = layoutElement.preferredWidth = starImageSize.Value.x;
                    layoutElement.minHeight = layoutElement.preferredHeight = starImageSize.Value.y;
                }
            }
        }

        public override void Clear()
        {
            foreach (Image star in _stars)
            {
                Destroy(star.gameObject);
            }
            _stars.Clear();
        }

        private void OnDestroy()
        {
            _stars = null;
        }
    }
}
