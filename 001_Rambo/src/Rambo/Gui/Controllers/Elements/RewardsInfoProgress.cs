/*
 * Builds a horizontal invite-progress track from a list of reward thresholds and fills it up to a
 * count. For each threshold, Init places a background point, a hidden front point, a counter label
 * and minor step markers between it and the previous point, and records the markers and front
 * points in order in _data, one entry per invited user. SetValue walks _data up to the count,
 * filling segments and showing points, then sizes the fill image to the last reached entry's x
 * position. SetValue relies on the _data built by Init, and calling Init again appends further
 * entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class RewardsInfoProgress : MonoBehaviour
    {
        [SerializeField] HorizontalLayoutGroup _layout;
        [SerializeField] Image _backImage;
        [SerializeField] Image _fillImage;
        [SerializeField] GameObject _backContainer;
        [SerializeField] GameObject _frontContainer;
        [SerializeField] GameObject _counterContainer;
        [SerializeField] RewardsProgressPoint _backPointPrefab;
        [SerializeField] RewardsProgressPoint _frontPointPrefab;
        [SerializeField] GameObject _minorPointPrefab;
        [SerializeField] Text _counterPrefab;

        [SerializeField] Sprite _segmentFilled;
        
        /// <summary>
        /// Each threshold adds userCount minus previous userCount, less one, segment entries
        /// followed by one point entry, so the list length equals the last threshold's userCount;
        /// e.g. thresholds 3 and 5 give 2 segments, a point, 1 segment and a point, 5 entries in
        /// all.
        /// </summary>
        private List<PointData> _data = new List<PointData>();

        public void Init(lanvetor.rambo.defData.InviteCountDef[] inviteRewards, float rewardItemWidth)
        {
            var pointCount = inviteRewards.Length;
            // The background spans one item width plus spacing per threshold, e.g. width 100,
            // spacing 20 and 3 thresholds give 360.
            _backImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (rewardItemWidth + _layout.spacing) * pointCount);

            var offsetX = 0f;

            for (var i = 0; i < pointCount; i++)
            {
                var x = GetOffsetX(i, rewardItemWidth, _backPointPrefab.gameObject);
                
                var backPoint = _backPointPrefab.gameObject.InstantiateInParent<RewardsProgressPoint>(_backContainer, false);
                backPoint.RectTransform().anchoredPosition = new Vector2(x, 0);
                // Every background point except the last is set open; the last one is closed.
                backPoint.SetOpen(i < pointCount - 1);
                
                var frontPoint = _frontPointPrefab.gameObject.InstantiateInParent<RewardsProgressPoint>(_frontContainer, false);
                frontPoint.RectTransform().anchoredPosition = new Vector2(GetOffsetX(i, rewardItemWidth, _frontPointPrefab.gameObject), 0);
                frontPoint.gameObject.SetActive(false);

                var prev = (i == 0) ? 0 : inviteRewards[i - 1].userCount;
                var stepCount = inviteRewards[i].userCount - prev;
                // Thresholds must strictly increase: a step below 1, e.g. 5 after 5, throws, and
                // the objects already created stay in place.
                if(stepCount < 1)
                    throw new Exception("userCount diff < 1, check defs");
                var backPointRT = _backPointPrefab.RectTransform();
                // Minor markers split the gap between the previous point's right edge (offsetX)
                // and this point's left edge into stepCount equal parts; e.g. a 90-unit gap with 3
                // steps puts markers 30 and 60 units in.
                var stepWidth = (x - backPointRT.rect.width * backPointRT.pivot.x - offsetX) / stepCount;
                for (var j = 1; j < stepCount; j++)
                {
                    var obj = _minorPointPrefab.InstantiateInParent(_frontContainer, false);
                    obj.RectTransform().anchoredPosition = new Vector2(offsetX + stepWidth * j, 0);
                    _data.Add(new PointData{ Segment = obj.GetComponentInChildren<Image>()});
                }
                _data.Add(new PointData{ Point = frontPoint });

                var counter = _counterPrefab.gameObject.InstantiateInParent<Text>(_counterContainer, false);
                counter.rectTransform.anchoredPosition = new Vector2(x - 1, 0);
                counter.text = inviteRewards[i].userCount.ToString();

                // The next gap starts at this point's right edge.
                offsetX = x + backPointRT.rect.width * (1.0f - backPointRT.pivot.x);
            }
        }

        /// <summary>
        /// The x of point idx is one item width plus spacing, minus the layout's left padding, plus
        /// the prefab's pivot offset, plus one more item width and spacing per index. For example,
        /// width 100, spacing 20, padding 10 and a 40-wide prefab pivoted at 0.5 give 130 for index
        /// 0 and 250 for index 1; negative indexes get the index-0 value.
        /// </summary>
        float GetOffsetX(int idx, float rewardItemWidth, GameObject prefab)
        {
            var rt = prefab.RectTransform();
            var res = rewardItemWidth + _layout.spacing - _layout.padding.left + rt.rect.width * rt.pivot.x;
            if (idx <= 0)
                return res;
            return res + (rewardItemWidth + _layout.spacing) * idx;
        }

        public void SetValue(int count)
        {
            // The count ranges from 0 to _data.Count, that is up to the last threshold's
            // userCount; anything else throws.
            if (count < 0 || count > _data.Count)
                throw new Exception("Count could not be negative or more than " + _data.Count);

            if (count == 0)
            {
                _fillImage.gameObject.SetActive(false);
                return;
            }
            _fillImage.gameObject.SetActive(true);

            var last = count - 1;
            // Entries up to the count are filled or shown; entries beyond it are not touched.
            for (var i = 0; i <= last; i++)
            {
                var pointData = _data[i];
                if (pointData.Point != null)
                {
                    pointData.Point.gameObject.SetActive(true);
                    // Every reached point is open, except when it is the final reached entry,
                    // which is closed.
                    pointData.Point.SetOpen(i != last);
                }
                else if(pointData.Segment != null)
                {
                    pointData.Segment.sprite = _segmentFilled;
                }
            }

            var rt = (_data[last].Point != null) ? _data[last].Point.RectTransform() : _data[last].Segment.rectTransform;
            // The fill image's width is set to the anchored x of the last reached entry, so it
            // ends at that marker or point.
            _fillImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rt.anchoredPosition.x);
        }
        
        /// <summary>
        /// Each entry holds either a segment image or a front point, and the other field stays
        /// null.
        /// </summary>
        [Serializable]
        public class PointData
        {
            public Image Segment;
            public RewardsProgressPoint Point;
        }
    }
}
