/*
 * Shows one clan perk pack from a perk tree: its icon, grade progress, total and next-grade bonus,
 * and one action panel picked from the clan's research state. Init stores the tree and pack ids,
 * starts the icon load, wires the speedup buttons and calls UpdateView. UpdateView rebuilds the
 * details and chooses the panel, and the research, speedup and upgrade callbacks call it again.
 * While this pack is being researched, a one-second timer refreshes the countdown and the speedup
 * buttons, then rebuilds the view when time runs out. The navigation handlers close this window
 * and open another one with ExclusiveForce.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.ClanBankDialog;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor;

using UnityEngine;
using UnityEngine.UI;
using elravan.clientapi;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
	public class LaboratoryPerkWindow : GuiController
	{
		/// <summary>
		/// One speedup option. Its position in _speedupButtons is the index passed to the clan
		/// manager, both for its speedup values and for the speedup request.
		/// </summary>
		[Serializable]
		public class SpeedupButton
		{
			public Text title;
			public Text cost;
			public Button button;
		}

		[SerializeField]
		private Image _perkElementIcon;
		[SerializeField]
		private ResourceProgresBar _perkElementProgress;

		[SerializeField]
		private GameObject _infoDetailsPrefab;
		[SerializeField]
		private GameObject _infoDetailsContainer;

		[SerializeField]
		private Text _descriptionText;
		[SerializeField]
		private StretchedTitle _windowTitleText;

		[SerializeField]
		private GameObject _pricePrefab;
		[SerializeField]
		private GameObject _priceContainer;
		[SerializeField]
		private Button _upgradeButton;
		[SerializeField]
		private Text _durationText;
		[SerializeField]
		private Text _timerText;

		[SerializeField]
		private Text _restrictionText;

		[SerializeField]
		private Text _nothingText;

		[SerializeField]
		private Button _gotoButton;

		[SerializeField]
		private SpeedupButton[] _speedupButtons;

		/// <summary>
		/// Alternative action panels, matched by GameObject name in ShowBlock. The names used are
		/// InProgressBlock, NothingToDoHereBlock, LockedBlock and PaymentBlock.
		/// </summary>
		[SerializeField]
		private GameObject[] _blocks;

		[SerializeField]
		private SpritesMap _spritesMap;

		/// <summary>
		/// Set by Init; every lookup in this class uses these two ids, so Init must run before any
		/// other method.
		/// </summary>
		private string _treeId;
		private string _packId;
		private IResource<Sprite> _perkElementIconResource;
		/// <summary>
		/// Handle of the repeating timer. It is stopped before every restart, so at most one timer
		/// runs.
		/// </summary>
		private IEnumerator _updateProcess;

		public void Init(string treeId, string packId)
		{
			_treeId = treeId;
			_packId = packId;

			ClanPerksTreeDef treeDef = _logic.Defs.clanPerksTrees[_treeId];
			ClanPerksPackDef packDef = treeDef.packs[_packId];

			_perkElementIconResource = ResourceStorage.Instance.Get<Sprite>(packDef.icon);
			_perkElementIconResource.GetAsset((sprite) => OnIconLoaded(sprite));

			// The capacity is the number of grades, and UpdateView sets grade index + 1. With 5
			// grades and index 2, the bar shows 3 of 5; index -1 shows 0.
			_perkElementProgress.SetCapacity(packDef.grades.Length);

			_windowTitleText.SetText(Locale.TryGet(packDef.title));
			_descriptionText.text = Locale.TryGet(packDef.description);

			for (int i = 0; i < _speedupButtons.Length; i++)
			{
				SpeedupButton button = _speedupButtons[i];
				// A per-iteration copy, so each lambda keeps its own button index instead of the
				// shared loop variable.
				int index = i;
				button.button.onClick.AddListener(() => OnSpeedup(index));
			}

			UpdateView();
		}

		private void OnIconLoaded(Sprite sprite)
		{
			_perkElementIcon.gameObject.SetActive(true);
			_perkElementIcon.sprite = sprite;
			_perkElementIcon.SetNativeSize();

			// The icon is greyed out while the pack is not yet available. This is checked when the
			// asset arrives, which can be after UpdateView has already run.
			var available = _logic.Queries.IsClanPerkPackAvailable(_treeId, _packId);
			GuiEffect.DesaturateEnable(_perkElementIcon.gameObject, !available);
		}

		/// <summary>
		/// Exactly one panel is shown, chosen in this priority: this pack is researching, no next
		/// grade, another pack is researching, no permission, prerequisites missing, laboratory
		/// level too low, otherwise payment. It throws if the map has no clan club, because the
		/// club's level gates the next grade.
		/// </summary>
		private void UpdateView()
		{
			int curLvl = _dataCenter.ClanManager.GetGradeIndex(_treeId, _packId);
			ClanPerkGradeDef nextGradeDef = _dataCenter.ClanManager.GetNextGradeDef(_treeId, _packId);

			ClanClubModel clubModel = _dataCenter.MapModel.GetMapItems<ClanClubModel>().FirstOrDefault();
			if (clubModel == null)
			{
				throw new NullReferenceException("Club should not be null here!");
			}

			var available = _logic.Queries.IsClanPerkPackAvailable(_treeId, _packId);
			// A required level of 3 passes with club level 3 and fails with club level 2.
			var containsNextGrade = nextGradeDef != null && nextGradeDef.requiredLaboratoryLevel <= clubModel.Level;
			var isCurrentlyResearching = _logic.Clan.perkGradeResearch != null && _logic.Clan.perkGradeResearch.treeId == _treeId && _logic.Clan.perkGradeResearch.packId == _packId;
			var isOtherResearching = _logic.Clan.perkGradeResearch != null && !isCurrentlyResearching;
			var canResearchPerks = _dataCenter.ClanManager.GetSelfRole().CanResearchPerks();

			SetupDetails();

			_perkElementProgress.SetValue(curLvl + 1, true);

			// Stopping first means neither a callback nor the timer itself ever leaves two timers
			// running.
			this.StopBehaviourTimer(ref _updateProcess);

			if (isCurrentlyResearching)
			{
				ShowBlock("InProgressBlock");
				// Run once at once so the countdown appears before the first one-second tick.
				UpdateProcess();
				_updateProcess = this.StartBehaviourTimer(1.0f, true, UpdateProcess);
			}
			else if (nextGradeDef == null)
			{
				ShowBlock("NothingToDoHereBlock");
				_nothingText.text = Locale.TryGet("laboratory_window_perk_max_level_riched");
			}
			else if (isOtherResearching)
			{
				ShowBlock("LockedBlock");
				_restrictionText.text = Locale.TryGet("laboratory_window_perk_laboratory_is_busy");
				_gotoButton.onClick.RemoveAllListeners();
				// Captured here so the goto button opens the pack that was being researched when
				// this view was built.
				var researchingPerk = _logic.Clan.perkGradeResearch;
				_gotoButton.onClick.AddListener(() => OnShowResearchingPerk(researchingPerk));
			}
			else if (!canResearchPerks)
			{
				ShowBlock("NothingToDoHereBlock");
				_nothingText.text = Locale.TryGet("laboratory_window_perk_permission_denied");
			}
			else if (!available)
			{
				ShowBlock("LockedBlock");
				_restrictionText.text = Locale.TryGet("requare_previous_researches");
				_gotoButton.onClick.RemoveAllListeners();
				_gotoButton.onClick.AddListener(OnShowPreviousResearch);
			}
			else if (!containsNextGrade)
			{
				ShowBlock("LockedBlock");
				// The shown level is requiredLaboratoryLevel plus one, so a requirement of 2 is
				// displayed as 3.
				_restrictionText.text = Locale.TryGet("requare_laboratory_level", nextGradeDef.requiredLaboratoryLevel + 1);
				_gotoButton.onClick.RemoveAllListeners();
				_gotoButton.onClick.AddListener(OnShowLaboratory);
			}
			else
			{
				ShowBlock("PaymentBlock");
				// Only active children are removed, so an inactive child in the container stays.
				_priceContainer.transform.RemoveAllChildren(go => go.activeSelf);

				_durationText.text = Converter.MsToFormatedString(nextGradeDef.researchTime);

				PlayerResources cost = PlayerResources.Create(nextGradeDef.cost);
				foreach (var resourcePair in cost.GetDataSorted())
				{
					var priceElement = _pricePrefab.InstantiateInParent<PriceElement>(_priceContainer, false);
					var sprite = _spritesMap.GetSprite(resourcePair.Key);

					// A price entry is flagged when the clan's stock of that resource is below its
					// amount.
					priceElement.Init(sprite, resourcePair.Value, !_dataCenter.ClanManager.Resources.IsEnough(resourcePair.Key, resourcePair.Value));
				}
			}
		}

		/// <summary>
		/// Once the remaining time is zero or less, the timer stops and the view is rebuilt. The
		/// panel then reflects the state after the research.
		/// </summary>
		private void UpdateProcess()
		{
			long timeLeft = _dataCenter.ClanManager.GetPerkResearchTimeLeft();
			if (timeLeft > 0)
			{
				_timerText.text = Converter.MsToFormatedString(timeLeft);
				UpdateSpeedupButtons();
			}
			else
			{
				this.StopBehaviourTimer(ref _updateProcess);
				UpdateView();
			}
		}

		/// <summary>
		/// For each button index, the clan manager reports the time, the price, whether the skip is
		/// free and whether it is affordable. Unaffordable buttons are hidden, and a free skip
		/// shows the finish title instead of a time.
		/// </summary>
		private void UpdateSpeedupButtons()
		{
			for (int i = 0; i < _speedupButtons.Length; i++)
			{
				long timeToComplete;
				int priceToSkip;
				bool skipForFree;
				bool isEnough;
				_dataCenter.ClanManager.GetPerkSpeedUpValues(i, out timeToComplete, out priceToSkip, out skipForFree, out isEnough);

				SpeedupButton button = _speedupButtons[i];
				if (skipForFree)
				{
					button.title.text = Locale.TryGet("speedup_building_finish");
				}
				else
				{
					button.title.text = Locale.TryGet("laboratory_window_perk_speedup", Converter.MsToFormatedString(timeToComplete));
				}

				button.cost.text = priceToSkip.ToString();

				button.button.gameObject.SetActive(isEnough);
			}
		}

		public void OnSpeedup(int index)
		{
			// UpdateView is passed as the completion callback, so the view refreshes after the
			// speedup.
			_dataCenter.ClanManager.SpeedupPerk(index, UpdateView);
		}

		public void OnShowLaboratory()
		{
			ClanClubModel clubModel = _dataCenter.MapModel.GetMapItems<ClanClubModel>().FirstOrDefault();
			if (clubModel == null)
			{
				Debug.LogError("cant find laboratory IMapItemModel");
				return;
			}
			Close();
			_guiManager.Show<ClanUpgradeDialog>(mode: DisplayMode.ExclusiveForce).Init(clubModel);
		}

		/// <summary>
		/// Closes this window and opens a new one bound to the tree and pack of the research in
		/// progress.
		/// </summary>
		public void OnShowResearchingPerk(PerkGradeResearch research)
		{
			Close();
			_guiManager.Show<LaboratoryPerkWindow>(mode: DisplayMode.ExclusiveForce).Init(research.treeId, research.packId);
		}

		public void OnShowPreviousResearch()
		{
			string previousPackId = GetPreviousAvailablePack(_treeId, _packId);
			Close();
			_guiManager.Show<LaboratoryPerkWindow>(mode: DisplayMode.ExclusiveForce).Init(_treeId, previousPackId);
		}

		public void OnShowLaboratoryWindow()
		{
			Close();
			_guiManager.Show<LaboratoryWindow>(mode: DisplayMode.ExclusiveForce).Init(_treeId);
		}

		/// <summary>
		/// Depth-first search over prefPackIds. It first returns the first direct prerequisite that
		/// is available and whose resolved grade index is -1. Failing that, it recurses into each
		/// prerequisite in order and returns the first hit. It returns null when nothing is found,
		/// including when prefPackIds is empty.
		/// </summary>
		private string GetPreviousAvailablePack(string treeId, string packId)
		{
			ClanPerksTreeDef treeDef = _logic.Defs.clanPerksTrees[treeId];
			ClanPerksPackDef packDef = treeDef.packs[packId];

			// An empty map is the default when the player's data has no entry for this tree.
			var treeData = new Dictionary<string, int>();
			if (_logic.Data.self.clanPerksTrees != null && _logic.Data.self.clanPerksTrees.ContainsKey(treeId))
			{
				treeData = _logic.Data.self.clanPerksTrees[treeId];
			}

			foreach (string subPackId in packDef.prefPackIds)
			{
				var available = _logic.Queries.IsClanPerkPackAvailable(treeId, subPackId);
				if (available)
				{
					int tt = _dataCenter.ClanManager.GetGradeIndex(_treeId, subPackId);
					if (treeData.ContainsKey(packId))
					{
						tt = treeData[packId];
					}
					if (tt == -1)
					{
						return subPackId;
					}
				}
			}

			foreach (string subPackId in packDef.prefPackIds)
			{
				string availablePackId = GetPreviousAvailablePack(treeId, subPackId);
				if (availablePackId != null)
				{
					return availablePackId;
				}
			}

			return null;
		}

		/// <summary>
		/// Priority is unit, then map item, then resource; null or empty values are skipped, and
		/// null is returned when all three are empty.
		/// </summary>
		private string GetTarget(PerkDef perkDef)
		{
			if (!string.IsNullOrEmpty(perkDef.targetUnit))
			{
				return perkDef.targetUnit;
			}

			if (!string.IsNullOrEmpty(perkDef.targetMapItem))
			{
				return perkDef.targetMapItem;
			}

			if (!string.IsNullOrEmpty(perkDef.targetResource))
			{
				return perkDef.targetResource;
			}

			return null;
		}

		/// <summary>
		/// Sums the perk values of grades 0 through curLvl to get the current total; with curLvl -1
		/// the loop does not run and the total is 0. Type and target come from the last grade read,
		/// and the next grade overrides them when it exists. Example: values 0.05 and 0.05 at
		/// curLvl 1, with a next grade of 0.1, give a total of 0.1 and an increase of 0.1, shown as
		/// +10% and 10%.
		/// </summary>
		private void SetupDetails()
		{
			int curLvl = _dataCenter.ClanManager.GetGradeIndex(_treeId, _packId);

			ClanPerksTreeDef treeDef = _logic.Defs.clanPerksTrees[_treeId];

			ClanPerksPackDef packDef = treeDef.packs[_packId];

			string perkType = null;
			string perkTarget = null;
			float perkValue = 0;
			for (int i = 0; i <= curLvl; i++)
			{
				ClanPerkGradeDef gradeDef = packDef.grades[i];
				PerkDef perkDef = _logic.Defs.perks[gradeDef.perkId];

				perkType = perkDef.type;
				perkTarget = GetTarget(perkDef);
				perkValue += (float)perkDef.value;
			}

			float perkValueIncrease = 0.0f;
			ClanPerkGradeDef nextGradeDef = _dataCenter.ClanManager.GetNextGradeDef(_treeId, _packId);
			if (nextGradeDef != null)
			{
				PerkDef perkDef = _logic.Defs.perks[nextGradeDef.perkId];
				perkType = perkDef.type;
				perkTarget = GetTarget(perkDef);
				perkValueIncrease = (float)perkDef.value;
			}

			string title = null;
			string impAssetId = null;
			string imgSuffix = "%";
			// The Contains checks come before the exact matches, so any type containing Damage or
			// Health is handled by them first.
			if (perkType.Contains("Damage"))
			{
				title = "damage";
				impAssetId = "damage";
			}
			else if (perkType.Contains("Health"))
			{
				title = "health";
				impAssetId = "health";
			}
			else if (perkType == "UnitHeal")
			{
				title = "heal_per_second";
				impAssetId = "health";
			}
			else if (perkType == "BattleEnergy")
			{
				title = "btl_nrg";
				impAssetId = "battle_energy";
				imgSuffix = string.Empty;
			}
			else if (perkType.Contains("Produce"))
			{
				title = "produce";
				impAssetId = perkTarget;
			}
			else if (perkType == "BuildingStore")
			{
				title = "capacity";
				impAssetId = perkTarget;
			}
			else if (perkType == "BuildingLimit")
			{
				// Only the heroPlace target is mapped; any other BuildingLimit target leaves title
				// null and is logged below.
				if(perkTarget == "heroPlace")
				{
					title = "hero";
					impAssetId = "hero";
					imgSuffix = string.Empty;
				}
			}
			else if (perkType == "TrainingGroundCapacity")
			{
				title = "units_capacity";
				impAssetId = "units";
				imgSuffix = string.Empty;
			}
			else if (perkType == "ClanWarReward")
			{
				title = "perk_war_resources_attribute";
				impAssetId = "experience";

			}

			// Types with a % suffix hold fractions and are scaled by 100 for display; types with
			// an empty suffix show raw values.
			if (imgSuffix == "%")
			{
				perkValue *= 100f;
				perkValueIncrease *= 100f;
			}

			Sprite imgSprite = _spritesMap.GetSprite(impAssetId);

			// An unknown type is only logged; the row is still built, with a null title or sprite.
			if (title == null || imgSprite == null)
			{
				Debug.LogError("unknown perkType: " + perkType);
			}

			// Every child is cleared here, unlike the price list, which keeps inactive children.
			_infoDetailsContainer.transform.RemoveAllChildren(go => true);

			var detailsElement = _infoDetailsPrefab.InstantiateInParent<InfoDetailsElement>(_infoDetailsContainer, false);
			InfoDetailsIncreaseData increaseData = null;
			// The increase appears only when positive. With no next grade it stays 0, so only the
			// total is shown.
			if (perkValueIncrease > 0)
			{
				increaseData = new SkillIncreaseData(Formatter.SmartRound(perkValueIncrease) + imgSuffix);
			}
			detailsElement.Init(Locale.TryGet(title), imgSprite, "+" + Formatter.SmartRound(perkValue) + imgSuffix, null, increaseData);

			// A second row shows the experience gained from researching the next grade.
			if (nextGradeDef != null)
			{
				var detailsElement2 = _infoDetailsPrefab.InstantiateInParent<InfoDetailsElement>(_infoDetailsContainer, false);
				var increaseData2 = new SkillIncreaseData(Formatter.SmartRound(nextGradeDef.exp));

				detailsElement2.Init(Locale.TryGet("experience"), _spritesMap.GetSprite("experience"), string.Empty, null, increaseData2);
			}
		}

		/// <summary>
		/// Compares the full cost with the clan's resources. If enough, it starts the research and
		/// refreshes on the callback. Otherwise it closes and shows an OK dialog whose OK opens the
		/// clan bank.
		/// </summary>
		public void OnUpgrade()
		{
			ClanPerkGradeDef nextGradeDef = _dataCenter.ClanManager.GetNextGradeDef(_treeId, _packId);
			PlayerResources cost = PlayerResources.Create(nextGradeDef.cost);
			if (_dataCenter.ClanManager.Resources.IsEnough(cost))
			{
				_dataCenter.ClanManager.ResearchPerkPackNextGrade(_treeId, _packId, () => UpdateView());
			}
			else
			{
				Close();
				var dialog = _guiManager.Show<SimpleDialog>(mode: DisplayMode.ExclusiveForce);
				dialog.InitOkDialog("not_enough_resources_title", "clan_resources_not_enough", "goto_button");
				dialog.OnOkCallback += () => _guiManager.Show<ClanBankDialog.ClanBankDialog>(mode: DisplayMode.ExclusiveForce).Init();
			}
		}

		/// <summary>
		/// Releases the icon resource obtained in Init.
		/// </summary>
		void OnDestroy()
		{
			if (_perkElementIconResource != null)
			{
				_perkElementIconResource.Dispose();
			}
		}


		/// <summary>
		/// Activates the block whose name matches and deactivates every other one; a name that
		/// matches nothing hides them all.
		/// </summary>
		private void ShowBlock(string name)
		{
			for (int i = 0; i < _blocks.Length; i++)
			{
				GameObject block = _blocks[i];
				block.SetActive(block.name == name);
			}
		}
	}
}
