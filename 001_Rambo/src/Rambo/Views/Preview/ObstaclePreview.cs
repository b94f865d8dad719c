/*
 * Obstacle preview that plays a select animation on tap by swapping itself for a temporary copy.
 * On pointer up it creates a second view of the same model and hides its own renderer. The copy
 * starts its select animation once its object has loaded and is destroyed after the animation's
 * length, after which this view shows its renderer again. Level text and stats are empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Elravan.Common;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine.EventSystems;
using Assets.Scripts.Rambo.Views;

namespace Rambo.Views.Preview
{
    public class ObstaclePreview : MapItemPreview<IMapItemModel>
    {
        public bool IsTapable = true;
        private ObstaclePreview _tapObstacleCopy;

        public event Action OnObjectLoadedAction;

        protected override string GetObjectLevelText()
        {
            return string.Empty;
        }

        protected override Dictionary<MapItemMenuLabels.StatKey, float> GetObjectStats()
        {
            return null;
        }

        public override void OnPointerUp(BaseEventData eventData)
        {
            // Copies are made untappable, and a live copy blocks new taps, so this view has at
            // most one copy at a time.
            if(!IsTapable || _tapObstacleCopy != null)
                return;

            base.OnPointerUp(eventData);

            if(Settings.SelectAnimation == null)
            {
                Debug.LogWarning("no select animation for obstacle " + _model.DefId);
                return;
            }

            _tapObstacleCopy = _dataCenter.MapView.CreateMapItemView(_model) as ObstaclePreview;
            _tapObstacleCopy.transform.position = gameObject.transform.position;
            _tapObstacleCopy.name = "TapObstacleCopy";
            _tapObstacleCopy.IsTapable = false;

            // Hides this view so only the animating copy is seen.
            _renderHelper.SetActiveRendererObject(false);

            _tapObstacleCopy.OnObjectLoadedAction += () => { _tapObstacleCopy.PlaySelectedAnimation(); };

            // The callback clears the reference so taps work again, and restores this view's
            // renderer if the helper still exists.
            _tapObstacleCopy.PlanDestroy(Settings.SelectAnimation.length, () =>
            {
                _tapObstacleCopy = null;
                if(_renderHelper != null)
                    _renderHelper.SetActiveRendererObject(true);
            });
        }

        protected override void OnObjectLoaded(UnityEngine.Object obj)
        {
            base.OnObjectLoaded(obj);

            if(OnObjectLoadedAction != null)
                OnObjectLoadedAction();
        }

        public void PlanDestroy(float delay, Action onDone)
        {
            StartCoroutine(DestroyTimer(delay, onDone));
        }

        private IEnumerator DestroyTimer(float delay, Action onDone)
        {
            yield return new WaitForSeconds(delay);
            // Unity destroys the object at the end of the frame, so onDone still runs right after
            // this call.
            Destroy(gameObject);
            onDone();
        }
    }
}
