/*
 * Controls an obstacle the player can clear. While the obstacle is selected, SwitchState checks
 * the clear restriction and stores a localized reason when it is not met, graying out the Clear
 * button. Clearing warns first if the reward would overflow storage, then asks for confirmation
 * with the bucks cost, spends resources and plays collect effects. Tapping spawns a temporary
 * untappable copy that plays the select animation while the original's renderer is hidden, and the
 * renderer returns when the copy is destroyed.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Fx;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Elravan.Audio;
using System.Collections;
using Elravan.Common;
using Elravan;

namespace Rambo.Views
{
    public class ObstacleView : MapItemView<ObstacleModel>
    {
        public bool IsTapable = true;
        private string _clearDisabledReason;
        private ObstacleView _tapObstacleCopy;
        public event System.Action OnObjectLoadedAction;

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            // The Info button is removed, and Clear is offered only while the obstacle is idle.
            buttons.Remove(CanvasButtonType.Info);

            if (_model.State.stateId == "idle")
                buttons[CanvasButtonType.Clear] = OnClearClicked;
        }

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);

            if (IsThisSelected)
            {
                _clearDisabledReason = null;
                RestrictionFlags restrictionLocks;
                if (!_dataCenter.RestrictionManager.IsRestrictionSatisfied(_model.LevelDef.clear.restriction, out restrictionLocks))
                {
                    // The headquarters level is checked before the player level. Both are shown
                    // plus one, so a stored 4 reads as 5.
                    if ((restrictionLocks & RestrictionFlags.HeadquartersLevel) != 0)
                        _clearDisabledReason = Locale.TryGet("need_to_upgrade_headquarters", _model.LevelDef.clear.restriction.headquarterLevel.Value + 1);
                    else if ((restrictionLocks & RestrictionFlags.PlayerLevel) != 0)
                        _clearDisabledReason = Locale.TryGet("need_player_level", _model.LevelDef.clear.restriction.playerLevel.Value + 1);
                }

                _menuManager.GrayOutButton(CanvasButtonType.Clear, _clearDisabledReason != null);
            }
        }

        private void OnClearClicked()
        {
            if (_clearDisabledReason != null)
            {
                // Newlines in the reason are turned into spaces for the alert.
                _guiManager.ShowAlert(_clearDisabledReason.Replace("\n", " "));
                return;
            }

            var reward = PlayerResources.Create(_model.LevelDef.clear.reward);
            // Only the first reward entry is checked against storage. For example, holding 900 of
            // a capacity of 1000 with a reward of 200 gives 1100 > 1000, so the overflow dialog
            // appears and its OK continues.
            var rewardKey = new List<KeyValuePair<string, int>>(_model.LevelDef.clear.reward)[0].Key;
            var resReward = reward[rewardKey];
            var maxCapacity = _dataCenter.PlayerModel.GetCapacity(rewardKey);
            if (_dataCenter.PlayerModel.GetResource(rewardKey) + resReward > maxCapacity)
            {
                var overflowDialog = _guiManager.Show<SimpleDialog>(global::Elravan.Gui.DisplayMode.Popup, true);
                overflowDialog.InitOkDialog("obstacle_reward_storage_overflow_title", Locale.TryGet("obstacle_reward_storage_overflow_text", Locale.TryGet(rewardKey)), "ok_button");
                overflowDialog.OnOkCallback += OnOverflowConfirmed;
            }
            else
            {
                OnOverflowConfirmed();
            }
        }

        void OnOverflowConfirmed()
        {
            var cost = PlayerResources.Create(_model.LevelDef.clear.cost);
            int bucksCost = cost.GetResource("bucks");
            var confirmationDialog = _guiManager.Show<SimpleDialog>(global::Elravan.Gui.DisplayMode.Popup, true);
            confirmationDialog.InitOkDialog("obstacle_clear_confirm_title", "obstacle_clear_confirm_text", bucksCost.ToString());
            confirmationDialog.InitResView(PlayerResources.Create(_model.LevelDef.clear.reward), "bucks");
            confirmationDialog.OnOkCallback += () =>
            {
                // The callback reports whether resources were enough, and Clear receives the
                // negation of that flag.
                ResourceSpendTool.Process(cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, (enough, builders) =>
                {
                    var removeReward = new List<KeyValuePair<string, int>>(_model.LevelDef.clear.reward)[0];
                    CreateEffect(EffectType.GrabResource);
                    CreateEffect(EffectType.GrabResourceGui, go =>
                        ResourceEffectsController.PlayGrabResourceGuiEffect(go, removeReward.Key, removeReward.Value));

                    var sound = AudioSystem.Instance.GetCollectResourceSoundFromLibrary(removeReward.Key);
                    AudioSystem.Instance.PlaySound(sound, 1, false, false, 0, false);

                    _model.Clear(!enough);
                });
            };
        }

        public override void AddBoostedEffect(int[] stats) { }
        public override void RemoveBoostedEffect() { }

        protected override string GetObjectLevelText()
        {
            return string.Empty;
        }

        public override void OnPointerUp(BaseEventData eventData)
        {
            if (!IsTapable)
                return;
            // While a tap copy exists, further taps are ignored. The copy itself has IsTapable
            // false, so it never spawns copies of its own.
            if (_tapObstacleCopy != null)
                return;
            base.OnPointerUp(eventData);
            // Without a select animation there is nothing to time the copy by, so no copy is made.
            if (Settings.SelectAnimation == null)
            {
                Debug.LogWarning("no select animation for obstacle " + _model.DefId);
                return;
            }

            _tapObstacleCopy = _dataCenter.MapView.CreateMapItemView(_model) as ObstacleView;
            _tapObstacleCopy.transform.position = gameObject.transform.position;
            _tapObstacleCopy.name = "TapObstacleCopy";
            _tapObstacleCopy.IsTapable = false;
            _renderHelper.SetActiveRendererObject(false);
            // The animation waits until the copy's object has loaded, which OnObjectLoaded signals
            // through OnObjectLoadedAction.
            _tapObstacleCopy.OnObjectLoadedAction += () => _tapObstacleCopy.PlaySelectedAnimation();
            // The copy lives for exactly the animation length, then the original's renderer is
            // shown again.
            _tapObstacleCopy.PlanDestroy(Settings.SelectAnimation.length, () =>
            {
                _tapObstacleCopy = null;
                _renderHelper.SetActiveRendererObject(true);
            });
        }
        protected override void OnObjectLoaded(Object obj)
        {
            base.OnObjectLoaded(obj);
            if (OnObjectLoadedAction != null)
                OnObjectLoadedAction();
        }
        public void PlanDestroy(float delay, System.Action onDone)
        {
            StartCoroutine(DestroyTimer(delay, onDone));

        }

        private IEnumerator DestroyTimer(float delay, System.Action onDone)
        {
            yield return new WaitForSeconds(delay);
            // UnityEngine.Object.Destroy takes effect at the end of the frame, so onDone still
            // runs after it.
            Destroy(this.gameObject);
            onDone();
        }
    }
}
