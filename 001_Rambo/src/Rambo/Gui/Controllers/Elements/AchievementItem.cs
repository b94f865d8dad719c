/*
 * A row in the achievements list. Init subscribes to the model's Updated event and renders the row
 * at once, and OnDestroy unsubscribes. Each render picks one of three states: complete, reward
 * ready or in progress. Click collects the reward and, when an effect prefab is set, spawns a
 * reward effect on the top canvas over the reward count.
 */
using Rambo.Fx;
using Rambo.Gui.Canvases;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Common;
using Rambo.SharedLogic;
using Rambo.Models;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Elements
{
    public class AchievementItem : MonoBehaviour
    {
        [SerializeField] Image _backImage;
        [SerializeField] Sprite _backSpriteNormal;
        [SerializeField] Sprite _backSpriteComplete;
        [SerializeField] ProgresBase _progressBar;
        [SerializeField] Text _nameText;
        [SerializeField] Text _descText;
        [SerializeField] GameObject _realReward;
        [SerializeField] Text _realCountText;
        [SerializeField] GameObject _completeObject;
        [SerializeField] Text _completeText;
        [SerializeField] Button _takeRewardButton;
        [SerializeField] Material _glowMaterial;
        [SerializeField] GameObject _grabResourceEffectPrefab;
        [SerializeField] AchievementStar _star;

        AchievementModel _achievement;
        

        public void Init(AchievementModel achievement)
        {
            _achievement = achievement;
            _achievement.Updated += UpdateAchievementData;
            UpdateAchievementData();
        }

        void OnDestroy()
        {
			_achievement.Updated -= UpdateAchievementData;
        }

        void UpdateAchievementData()
        {
            // The next level is one past LastLevel, and its definition supplies the required
            // count, the description and the reward. For example, LastLevel 2 reads the definition
            // at index 3 through GetByIndexOrLast.
            var level = _achievement.LastLevel + 1;
            var levelDef = _achievement.Levels.GetByIndexOrLast(level);
            var required = levelDef.count;
		
			var achievementCount = _achievement.Count;
            // When the definition asks for one-based display, a count of 0 is shown as 1. Any
            // other count stays as it is.
            if (_achievement.Def.oneBasedDisplay == true && achievementCount == 0) achievementCount++;
            
		
            _nameText.text = (string.Format(Locale.TryGet(_achievement.Def.name))).ToUpperInvariant();
            
            // A level's own description is used when it is not null, otherwise the achievement's.
            // The text receives the required count twice, once formatted and once raw.
            _descText.text = Locale.TryGet(levelDef.desc ?? _achievement.Def.desc, Formatter.SplitNumber(required), required);
            
			_realCountText.text = Formatter.SplitNumber(levelDef.realReward);

            // A complete achievement lights every star and hides the progress bar and the reward.
            // A ready reward lights stars up to the next level and glows. Otherwise the progress
            // bar shows the count against the required count.
            if (_achievement.Complete)
            {
				_star.SetComplete();
                _progressBar.gameObject.SetActive(false);
                _realReward.SetActive(false);
                _completeObject.SetActive(true);
                _completeText.text = Locale.TryGet("achievements_dialog_item_complete");
                _backImage.sprite = _backSpriteNormal;
                _backImage.material = null;
            }

            else if (_achievement.RewardReady)
            {
                _star.Init(level);
                _progressBar.gameObject.SetActive(false);
                _completeObject.SetActive(true);
                _completeText.text = Locale.TryGet("achievements_dialog_item_reward_ready");
                _backImage.sprite = _backSpriteComplete;
                _backImage.material = _glowMaterial;
            }
            
            else
            {
                _star.Init(level);
                _backImage.sprite = _backSpriteNormal;
                _backImage.material = null;
                _completeObject.SetActive(false);
				_progressBar.gameObject.SetActive(true);
                _progressBar.SetCapacity(required);
                _progressBar.SetValue(achievementCount);
            }

            // The button can be pressed only while a reward is waiting.
            _takeRewardButton.interactable = _achievement.RewardReady;
        }

        public void Click()
        {
            _achievement.CollectReward();
            
            if(_grabResourceEffectPrefab != null)
            {
                TopCanvas topCanvas = FindObjectOfType<TopCanvas>();
                GrabResourceGuiEffect grabResourceEffect = _grabResourceEffectPrefab.InstantiateInParent<GrabResourceGuiEffect>(topCanvas.transform);
                // The amount shown is read from Levels[LastLevel] after CollectReward has run.
                grabResourceEffect.Init("real", "+" + _achievement.Levels[_achievement.LastLevel].realReward);
                
                // The effect is placed at corner 0 of the count text, which is the bottom-left
                // corner in Unity's GetWorldCorners order. That corner is turned into a viewport
                // point from 0 to 1 and scaled by the canvas size. For example, viewport (0.25,
                // 0.5) on a 1920x1080 canvas gives (480, 540).
                Vector3[] worldCorners = new Vector3[4];
                _realCountText.rectTransform.GetWorldCorners(worldCorners);
                Vector2 canvasPosition = CameraManager.Instance.UiCamera.WorldToViewportPoint(worldCorners[0]);
                canvasPosition.Scale(topCanvas.CanvasRect.size);

                (grabResourceEffect.transform as RectTransform).anchoredPosition = canvasPosition;
            }
        }
    }
}
