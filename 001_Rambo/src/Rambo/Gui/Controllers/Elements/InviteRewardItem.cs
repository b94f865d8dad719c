/*
 * Shows one invite-count reward tier, chosen by its index into the invite definitions. Init first
 * sets the claim state from the player's invite data. It then fills either the hero panel or the
 * generic item panel, checking the hero field first, then real, then chest. ClaimClicked sends the
 * claim command, starts a chest-opening task for chest rewards, and runs Init again so the row
 * shows the new state. InfoClicked uses the hero stored by InitHero.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements
{
	public class InviteRewardItem : MonoBehaviour
	{
		[SerializeField] private Image _back;
		[SerializeField] private Image _heroIcon;
		[SerializeField] private Image _itemIcon;
		[SerializeField] private Text  _levelText;
		[SerializeField] private Text  _itemText;
		[SerializeField] private AnimatedHeroStars _stars;
		[SerializeField] private GameObject _heroReward;
		[SerializeField] private GameObject _otherReward;
		[SerializeField] private GameObject _claim;
		[SerializeField] private GameObject _claimed;
		[SerializeField] private SpritesMap _sprites;

		private GuiManager              _guiManager;
		private ISharedLogic            _logic;
		private DataCenter				_dataCenter;
		/// <summary>
		/// Index into invites.byCount; the same value is looked up in claimedRewards and passed to
		/// ClaimRegisterReward.
		/// </summary>
		private int                     _inviteRewardIdx;
		/// <summary>
		/// Set only by InitHero; for real or chest tiers it keeps whatever value it had before.
		/// </summary>
		private HeroInviteRewardDef     _hero;

		public void Init(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter, int idx)
		{
			_logic = logic;
			_guiManager = guiManager;
			_dataCenter = dataCenter;
			_inviteRewardIdx = idx;
			InviteCountDef inviteCountDef = _logic.Defs.invites.byCount[_inviteRewardIdx];

			// Claim state is set before the reward visuals and does not depend on the reward type.
			SetClaimStatus(inviteCountDef);
			// Only the first non-null reward field is shown; if none is set, the panels keep their
			// previous state.
			if (inviteCountDef.reward.hero != null)
			{
				InitHero(inviteCountDef.reward.hero);
			}
			else if (inviteCountDef.reward.real != null)
			{
				InitReal((int)inviteCountDef.reward.real);
			}
			else if (inviteCountDef.reward.chest != null)
			{
				InitChest(_logic.Defs.chests[inviteCountDef.reward.chest.id]);
			}
		}

		private void InitHero(HeroInviteRewardDef hero)
		{
			_hero = hero;
			_heroReward.SetActive(true);
			_otherReward.SetActive(false);
			HeroDef def = _logic.Defs.heroes[_hero.id];
			// Star count comes from the reward's own boost first, then the hero definition's
			// boost, else 0; e.g. no reward boost and a definition fusionCounter of 3 gives 3
			// stars.
			_stars.Init(hero.boost != null ? hero.boost.fusionCounter ?? 0 : def.boost != null ? def.boost.fusionCounter ?? 0 : 0, TextAnchor.MiddleCenter);
			// The level is shown one-based: boost level 0 shows "1", and no boost also shows "1";
			// a null boost level gives null and formats as an empty string.
			_levelText.text = string.Format("{0}", hero.boost != null ? hero.boost.level + 1 : (int?)1);
			// The icon stays hidden until the asynchronous load callback assigns the sprite.
			_heroIcon.gameObject.SetActive(false);

			IResource<Sprite> sprBg = ResourceStorage.Instance.Get<Sprite>(def.icon);
			sprBg.GetAsset((s) =>
				{
					_heroIcon.gameObject.SetActive(true);
					_heroIcon.sprite = s;
				});
		}

		private void InitReal(int real)
		{
			_heroReward.SetActive(false);
			_otherReward.SetActive(true);

			List<ProductValue> values = new List<ProductValue>();
			foreach (string valueKey in _logic.Defs.productValues.Keys)
			{
				values.Add(_logic.Defs.productValues[valueKey]);
			}
			// Sorts product values ascending by their "real" amount, so the loop below keeps the
			// last tier whose amount fits.
			values.Sort((v1, v2) => v1.resources["real"].CompareTo(v2.resources["real"]));
			
			string selectedItemIcon = values[0].icon;
			// Picks the icon of the largest tier not above the reward; with tiers 100, 500 and
			// 1200 and real 600, the 500 tier's icon wins; below 100 it keeps the smallest tier's
			// icon.
			foreach (ProductValue value in values)
			{
				if (real >= value.resources["real"])
				{
					selectedItemIcon = value.icon;
				}
			}
			
			_itemIcon.sprite = ResourceStorage.Instance.Get<Sprite>(selectedItemIcon).Asset;
			// Resizes the image to the sprite's own pixel size, since product icons may differ in
			// size.
			_itemIcon.SetNativeSize();
			_itemText.text = real.ToString();
		}

		private void InitChest(ChestDef def)
		{
			_heroReward.SetActive(false);
			_otherReward.SetActive(true);
			_itemText.text = Locale.TryGet(def.name);
			_itemIcon.sprite = ResourceStorage.Instance.Get<Sprite>(def.icon).Asset;
		}

		private void SetClaimStatus(InviteCountDef def)
		{
			int userCount = _logic.Data.self.invites.users.Count;
			bool claimed  = _logic.Data.self.invites.claimedRewards.Contains(_inviteRewardIdx);
			// Claimable means not yet claimed and the invited count has reached the tier's
			// threshold; 3 users against a tier needing 5 is not claimable.
			bool isClaim  = !claimed && !(userCount < def.userCount);
			_claimed.SetActive(claimed);
			_claim.SetActive(isClaim);
			// The background's SpecialButton is active only while the tier is claimable.
			_back.GetComponent<Rambo.Tutorial.SpecialButton>().enabled = isClaim;
			_back.sprite = _sprites.GetSprite(isClaim ? "back_claimable" : "back_default");
		}

		public void InfoClicked()
		{
			InfoHeroDialog dialog = _guiManager.Show<InfoHeroDialog>(DisplayMode.Cached);
			dialog.Init(_hero.id, _hero.boost);
		}

		/// <summary>
		/// Hero and real rewards only send the claim; a chest reward also opens the chest after
		/// claiming. A tier with no reward claims nothing, but the row is still refreshed.
		/// </summary>
		public void ClaimClicked()
		{
			InviteRewardDef reward = _logic.Defs.invites.byCount[_inviteRewardIdx].reward;
			if (reward.chest != null)
			{
				_logic.Commands.ClaimRegisterReward(_inviteRewardIdx);
				OpenChestTask task = new OpenChestTask(_logic, _guiManager, _dataCenter);
				task.InitOpenChest(reward.chest.id);
				task.Start();
			}
			else if (reward.hero != null || reward.real != null)
			{
				_logic.Commands.ClaimRegisterReward(_inviteRewardIdx);
			}
			
			SetClaimStatus(_logic.Defs.invites.byCount[_inviteRewardIdx]);
			// Init rereads the definitions and the claim state, so the row redraws after the
			// command.
			Init(_logic, _guiManager, _dataCenter, _inviteRewardIdx);
		}
	}
}
