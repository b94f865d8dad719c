/*
 * Shows the end-of-clan-war result screen from a battle report. Init fills both clan panels, three
 * comparison stats, two reward lists and a title whose sprites and text depend on how clan 1's war
 * points compare with clan 2's. ShowResources builds the reward icons in the clan manager's
 * resource order. Close may send the game back to the player's own carrier before closing, and
 * Dispose also releases the share button.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Elravan.Utils;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Social.SocialButtonClickHandlers;
using UnityEngine;
using UnityEngine.UI;
using Formatter = Rambo.Utils.Formatter;

namespace Rambo.Gui.Controllers
{
	public class ClanWarEndWindow : GuiController
	{
		[SerializeField]
		Text _clanName1;

		[SerializeField]
		Text _clanScore1;

		[SerializeField]
		ClanLogoRenderer _clanLogo1;

		[SerializeField]
		Image _clanIsDead1;

		[SerializeField]
		Text _clanName2;

		[SerializeField]
		Text _clanScore2;

		[SerializeField]
		ClanLogoRenderer _clanLogo2;

		[SerializeField]
		Image _clanIsDead2;

		[SerializeField]
		List<Stats> _stats;

		[SerializeField]
		GameObject _clanRewardsContainer;

		[SerializeField]
		GameObject _selfRewardsContainer;

		[SerializeField]
		GameObject _rewardPrefab;

		[SerializeField]
		FacebookButton _facebookButton;

		[SerializeField]
		SpritesMap _spritesMap;

		[SerializeField]
		Text _titleText;

		[SerializeField]
		SpritesMap _titleSprites;

		[SerializeField]
		Image _titleBackgroundImage;

		[SerializeField]
		Image[] _titleBackgroundTails;

		[SerializeField]
		Text _clanNoRewards;

		[SerializeField]
		Text _selfNoRewards;

		[SerializeField]
		GameObject _starsBlock;

		lanvetor.rambo.gameData.BattleReport _battleReport;

		public void Init(lanvetor.rambo.gameData.BattleReport battleReport)
		{
			_battleReport = battleReport;

			_clanName1.text = _battleReport.clanWarInfo1.name;
			_clanScore1.text = Formatter.SplitNumber(_battleReport.clanWarInfo1.warPoint);
			_clanLogo1.Init(_battleReport.clanWarInfo1.logo, _logic, true);
			// The marker shows only for the strictly lower score, so on a tie neither clan is
			// marked.
			_clanIsDead1.enabled = (_battleReport.clanWarInfo1.warPoint < _battleReport.clanWarInfo2.warPoint);
			
			_clanName2.text = _battleReport.clanWarInfo2.name;
			_clanScore2.text = Formatter.SplitNumber(_battleReport.clanWarInfo2.warPoint);
			_clanLogo2.Init(_battleReport.clanWarInfo2.logo, _logic, true);
			_clanIsDead2.enabled = (_battleReport.clanWarInfo2.warPoint < _battleReport.clanWarInfo1.warPoint);

			// Expects _stats to hold at least three entries: row 0 is attacks, row 1 is wins and
			// row 2 is carrier damage.
			_stats[0].text.text = Locale.TryGet("stat_attacks_count2");
			_stats[0].value1.text = _battleReport.clanWarInfo1.attackUsed.ToString();
			_stats[0].value2.text = _battleReport.clanWarInfo2.attackUsed.ToString();

			_stats[1].text.text = Locale.TryGet("stat_win_count2");
			_stats[1].value1.text = _battleReport.clanWarInfo1.winRate.ToString();
			_stats[1].value2.text = _battleReport.clanWarInfo2.winRate.ToString();

			_stats[2].text.text = Locale.TryGet("stat_damage_carrier2");
			// Turns damage into a remaining percentage, e.g. a carrierDamage of 2500 gives 100 -
			// 25 = 75, shown as "75 %".
			_stats[2].value1.text = Formatter.SplitNumber(100 - _battleReport.clanWarInfo1.carrierDamage / 100) + " %";
			_stats[2].value2.text = Formatter.SplitNumber(100 - _battleReport.clanWarInfo2.carrierDamage / 100) + " %";

			ShowResources(_battleReport.clanAchieveResources, _clanRewardsContainer, _clanNoRewards.gameObject);
			ShowResources(_battleReport.achieveResources, _selfRewardsContainer, _selfNoRewards.gameObject);

			// The share button appears only when clan 1 has strictly more points than clan 2.
			_facebookButton.gameObject.SetActive(_battleReport.clanWarInfo1.warPoint > _battleReport.clanWarInfo2.warPoint);
			_facebookButton.InitShare(_logic, new FacebookShareHandler(Share));

			bool starsEnabled = false;

			// A tie takes the victory sprites but gets the draw title and no stars; stars show
			// only on a strict win by clan 1.
			if (_battleReport.clanWarInfo1.warPoint >= _battleReport.clanWarInfo2.warPoint)
			{
				_titleBackgroundImage.sprite = _titleSprites.GetSprite("victory_center");

				foreach (var titleBackgroundTail in _titleBackgroundTails)
				{
					titleBackgroundTail.sprite = _titleSprites.GetSprite("victory_tail");
				}

				if (_battleReport.clanWarInfo1.warPoint == _battleReport.clanWarInfo2.warPoint)
				{
					_titleText.text = Locale.TryGet("battle_end_title_draw");
				}
				else
				{
					_titleText.text = Locale.TryGet("battle_end_title_win");

					starsEnabled = true;
				}
			}
			else
			{
				_titleBackgroundImage.sprite = _titleSprites.GetSprite("defeat_center");

				foreach (var titleBackgroundTail in _titleBackgroundTails)
				{
					titleBackgroundTail.sprite = _titleSprites.GetSprite("defeat_tail");
				}

				_titleText.text = Locale.TryGet("battle_end_title_lose");
			}

			_starsBlock.SetActive(starsEnabled);
		}

		public override void Dispose()
		{
			base.Dispose();
			_facebookButton.Dispose();
		}

		void Share()
		{
			Debug.LogWarning("TODO: share");
		}

		/// <summary>
		/// Adds one reward icon per resource with a positive count, and shows noneText when no icon
		/// was added, which includes a null dictionary.
		/// </summary>
		void ShowResources(Dictionary<string, int> achieveResources, GameObject container, GameObject noneText)
		{
			int resourcesCount = 0;

			if (achieveResources != null)
			{
				var resourcesOrder = _dataCenter.ClanManager.Resources.ResourceOrder;

				var delay = 0.1f;

				// Walking ResourceOrder rather than the dictionary fixes the display order; a
				// resource missing from that order is never shown.
				foreach (string resourceName in resourcesOrder)
				{
					if (!achieveResources.ContainsKey(resourceName))
					{
						continue;
					}

					int resourceCount = achieveResources[resourceName];

					if (resourceCount <= 0)
					{
						continue;
					}

					var resourceObj = _rewardPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(container);
					resourceObj.Init(_spritesMap.GetSprite(resourceName), resourceCount, delay);
					// Each icon starts 0.1 s later than the one before it: 0.1, 0.2, 0.3 and so
					// on.
					delay += 0.1f;
					resourcesCount++;
				}
			}

			noneText.SetActive(resourcesCount == 0);
		}

		public override void Close()
		{
			// Closing while in clan mode away from our carrier, or on the clan global map, first
			// returns the game to our carrier.
			if ((GameStateManager.GameState.IsClan && !GameStateManager.GameState.IsOurCarrier) || GameStateManager.GameState.IsClanGlobalMap)
			{
				GameStateManager.GoToOurCarrier(null);
			}

			base.Close();
		}

		[System.Serializable]
		public class Stats
		{
			public Text value1;
			public Text value2;
			public Text text;
		}
	}
}
