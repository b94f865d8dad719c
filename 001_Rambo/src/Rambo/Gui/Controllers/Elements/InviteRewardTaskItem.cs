/*
 * Fills the single invite task card. Init hides the three reward panels, then shows the one that
 * matches the reward (chest, then hero, then real) with its icon, stars, level or amount. A null
 * reward leaves only the description text. Icons load asynchronously. OnClicked spawns a
 * resource-grab effect on the top canvas at the position of the real amount text.
 */
using Elravan.Locale;
using Rambo.Fx;
using Rambo.Gui.Canvases;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;
using Elravan.Resources;

namespace Rambo.Gui.Controllers.Elements
{
	public class InviteRewardTaskItem : MonoBehaviour
	{
		[SerializeField] private Text _text;
		[SerializeField] private GameObject _real, _chest, _hero;
		[SerializeField] private Text _realText;
		[SerializeField] private Image _chestImage;
		[SerializeField] private Image _heroImage;
		[SerializeField] private HeroStarsProgressBar _heroStars;
		[SerializeField] private Text _heroLevel;
		[SerializeField] private Image _title;
		[SerializeField] private Image _content;
		[SerializeField] private Sprite _titleSprite;
		[SerializeField] private Sprite _contentSprite;
		[SerializeField] private Material _glowMaterial;
		[SerializeField] private GameObject _grabResourceEffectPrefab; // prefab

		private ISharedLogic _logic;
		private InviteRewardDef _reward;

		public void Init(InviteRewardDef reward, ISharedLogic logic, string desc)
		{
			_reward = reward;
			_logic = logic;
			_title.sprite = _titleSprite;
			_content.sprite = _contentSprite;
			// Both images share the same glow material.
			_title.material = _content.material = _glowMaterial;
			_text.text = desc;
			_real.SetActive(false);
			_chest.SetActive(false);
			_hero.SetActive(false);
			// InviteRewardsMediator passes null when the maximum invited level has been reached,
			// so only the text is shown.
			if (reward == null)
			{
				return;
			}

			if (reward.chest != null)
			{
				_chest.SetActive(true);
				ChestDef def = _logic.Defs.chests[reward.chest.id];
				var sprBg = ResourceStorage.Instance.Get<Sprite>(def.icon);
				// Hidden until the asynchronous sprite arrives, so the old sprite is never visible
				// meanwhile.
				_chestImage.gameObject.SetActive(false);
				sprBg.GetAsset((s) =>
				{
					// A destroyed Unity object compares equal to null, so a callback that arrives
					// after teardown does nothing.
					if (_chestImage == null)
						return;
					
					_chestImage.gameObject.SetActive(true);
					_chestImage.sprite = s;
				});
			}
			else if (reward.hero != null)
			{
				_hero.SetActive(true);
				HeroDef def = _logic.Defs.heroes[reward.hero.id];
				// Same order of precedence for stars as in the list row: the reward's boost, then
				// the hero definition's boost, then 0.
				int starNum = 0;
				if (reward.hero.boost != null)
				{
					starNum = reward.hero.boost.fusionCounter ?? 0;
				}
				else
				{
					starNum = def.boost != null ? def.boost.fusionCounter ?? 0 : 0;
				}
				_heroStars.Init(starNum, TextAnchor.MiddleCenter);
				// The level label appears only when the reward boost carries a level, shown
				// one-based through the lvl_formatted key, so level 4 displays as 5.
				if (reward.hero.boost != null && (reward.hero.boost.level != null))
				{
					_heroLevel.gameObject.SetActive(true);
					_heroLevel.text = Locale.TryGet("lvl_formatted", reward.hero.boost.level.GetValueOrDefault() + 1);
				}
				else
				{
					_heroLevel.gameObject.SetActive(false);
				}
				_heroImage.gameObject.SetActive(false);
				var sprBg = ResourceStorage.Instance.Get<Sprite>(def.smallIcon);
				sprBg.GetAsset((s) =>
				{
					if (_heroImage == null)
						return;

					_heroImage.gameObject.SetActive(true);
					_heroImage.sprite = s;
				});
			}
			else if (reward.real != null)
			{
				_real.SetActive(true);
				_realText.text = reward.real.Value.ToString();
			}
		}

		/// <summary>
		/// The effect plays only for real rewards, and only when an effect prefab is assigned.
		/// </summary>
		public void OnClicked()
		{
			// grab_reward effect
			if (_reward != null && _reward.real != null && _grabResourceEffectPrefab != null)
			{
				// get top canvas
				var topCanvas = UnityEngine.Object.FindObjectOfType<TopCanvas>();
				// Parented to the top canvas so the effect draws above the card, labeled "+" and
				// the amount.
				GrabResourceGuiEffect grabResourceEffect =
					_grabResourceEffectPrefab.InstantiateInParent<GrabResourceGuiEffect>(topCanvas.transform, false);
				grabResourceEffect.Init("real", "+" + _reward.real);
				// set effect pos
				var worldCorners = new UnityEngine.Vector3[4];
				// Corner 0 is the bottom-left of the amount text, which is where the effect
				// starts.
				_realText.rectTransform.GetWorldCorners(worldCorners);

				var camera = Common.CameraManager.Instance.UiCamera;
				// Viewport coordinates run from 0 to 1, so scaling by the canvas size gives canvas
				// units; viewport (0.5, 0.25) on a 1080x1920 canvas becomes (540, 480).
				Vector2 uiPos = camera.WorldToViewportPoint(worldCorners[0]);
				uiPos.Scale(topCanvas.CanvasRect.size);

				var grabEffectTransform = grabResourceEffect.transform as RectTransform;
				grabEffectTransform.anchoredPosition = uiPos;
			}
		}
	}	
}
