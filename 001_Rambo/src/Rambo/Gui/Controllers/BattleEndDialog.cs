/*
 * Builds the end-of-battle dialog for four outcomes: victory, defeat, clan victory and clan
 * defeat. The caller runs exactly one public Init method before the dialog opens. Each Init method
 * destroys the object list of the opposite outcome, then calls InitCommon, which lists unit losses
 * and sets up the share button. InitVictory stores the battle reward, which OnOpened later turns
 * into rating, reputation and resource items. InitAdButton picks an ad placement and stores its
 * arguments for OnFreeReinforceButtonClick. Close raises OnOkCallback before the base close runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using JsonFx.Json;
using Elravan.Audio;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Social;
using Rambo.Battle;
using Rambo.Battle.Initialization;
using Rambo.Gui.Controllers.Elements;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Gui.Controllers;
using Rambo.Models;
using lanvetor;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Elravan.SharedLogic;
using Rambo.Ads;
using Rambo.Utils;
using lanvetor.rambo.modules.battleModule;
using lanvetor.rambo.defData;
using ClanBattleData = Rambo.Battle.Initialization.ClanBattleData;

namespace Rambo.Gui.Controllers
{
	public class BattleEndDialog : GuiController
	{   
		/// <summary>
		/// PlayerPrefs key that counts victories against non-NPC opponents won while logged in to
		/// Facebook; SetupFacebookButtonGlow reads it to decide when the share button glows.
		/// </summary>
		private const string _pvpVictoryCounterKey = "pvpVictoryCnt";
		
		[SerializeField] private Text						_titleText;
		[SerializeField] private Image						_titleBackgroundImage;
		[SerializeField] private Image[]					_titleBackgroundTails;

		[SerializeField] private Text						_buttonCloseText;
		[SerializeField] private GameObject					_freeReinforceButton;
		[SerializeField] private GameObject					_closeButton;
		[SerializeField] private Text						_lossesText;
		[SerializeField] private Transform					_lossItemContainer;
		[SerializeField] private GameObject					_lossItemPrefab;
		[SerializeField] private RectTransform				_gridRewardItemContainer;
		[SerializeField] private GameObject					_gridRewardItemPrefab;
		[SerializeField] private GameObject					_rewardItemPrefab;
		[SerializeField] private RectTransform				_lastRewardItemContainer;
		[SerializeField] private RectTransform				_ratingItemContainer;
		[SerializeField] private GameObject					_ratingItemPrefab;
		
		[SerializeField] private List<GameObject>			_defeatObjects;
		[SerializeField] private List<GameObject>			_victoryObjects;
		[SerializeField] private List<GameObject>			_commonObjects;
		[SerializeField] private List<GameObject>			_clanObjects;
		[SerializeField] private GameObject					_noLosses;
		
		[SerializeField] private BattleEndRewardElement		_rewardItem;

		[SerializeField] private InputField					_facebookPostText;
		[SerializeField] private FacebookButton				_facebookButton;
		[SerializeField] private Material					_facebookButtonGlow;
		[SerializeField] private SpritesMap                 _rewardSprites;
		[SerializeField] private SpritesMap                 _titleSprites;
		[SerializeField] private GameObject                 _chestArea;
		[SerializeField] private GameObject                 _facebookArea;
		[SerializeField] private BoostHeroDialogProgressBar _multiplierProgress; 
		[SerializeField] private Text                       _carrierDestroyedText;
		[SerializeField] private Text 						_multiplierCurDesc;
		[SerializeField] private Text 						_multiplierCurText;
		[SerializeField] private Text 						_multiplierNextText;
		[SerializeField] private Text 						_clanWarDamageInflicted;
		[SerializeField] private Text 						_clanWarPointsEarned;
		[SerializeField] private Text 						_defeatText;
		[SerializeField] private Transform 					_multiplierNextContainer;

		[SerializeField] private GameObject                 _missionProgressContainer;
		[SerializeField] private GameObject                 _missionProgressPrefab;
		
		/// <summary>
		/// Used as a modulo divisor, so it must be non-zero; with 5 the glow shows when the stored
		/// count is 0, 5, 10, that is on the 1st, 6th and 11th such victory.
		/// </summary>
		[SerializeField] private int                        _pvpGlowCount = 5;

		public event Action           OnOkCallback;

		private string                _battleId;
		private string                _attackerName;
		private bool                  _isNpc;
		private bool                  _isMine;
		
		private FacebookOpenGraph.ExplicitData _explicitEventData;
		private EndBattleResult       _battleReward;
		
		private Material              _defaultFacebookButtonMaterial;

		/// <summary>
		/// Static, so the setting is shared by every instance of the dialog; when set, InitCommon
		/// hides the chest and Facebook areas.
		/// </summary>
		public static bool			  HideAdditionalInfos;

		/// <summary>
		/// Losses passed to ShowVideoAd, keyed by squad id, plus hero entries with a "_hero"
		/// suffix; set to null when no ad placement is available.
		/// </summary>
		private Dictionary<string, int> _adArgs;
		private AdsManager.AdPlacements	_adPlacement;


		/// <summary>
		/// Caches the share button's starting material so it can be restored after a glow material
		/// has been swapped in.
		/// </summary>
		private void Awake()
		{
			_defaultFacebookButtonMaterial = _facebookButton.image.material;
			IsModal = true;
		}

		/// <summary>
		/// Sets up the share handler and the close label, sums losses per unit definition and
		/// spawns one icon per definition. Every key in losses must exist in squads, because the
		/// lookup indexes the dictionary directly.
		/// </summary>
		private void InitCommon(Dictionary<int, int> losses, Dictionary<int, SquadModel> squads, bool returnToMap)
		{
			_facebookButton.InitShare(_logic, new Social.SocialButtonClickHandlers.FacebookShareHandler(this.ShareBattleStory, null));
			_buttonCloseText.text = !returnToMap ? Locale.TryGet("go_home") : Locale.TryGet("battle_end_button");
			// Several squads can share a defId: if squads 3 and 7 are both "tank" and lose 2 and
			// 4, the result is one entry tank=6. Entries with zero or negative losses are skipped.
			var lossesGroupedById = new Dictionary<string, int>();
			foreach (var pair in losses)
			{
				if (pair.Value <= 0)
				{
					continue;
				}
                var unitId = squads[pair.Key].defId;

                var currentValue = 0;

                // When the id is absent, TryGetValue leaves currentValue at 0, so the first squad
                // of a definition starts the sum from zero.
                lossesGroupedById.TryGetValue(unitId, out currentValue);

				lossesGroupedById[unitId] = currentValue + pair.Value;
			}
			
			// Each icon starts 0.1 s after the one before it (0.1, 0.2, 0.3 …), so they appear one
			// by one in dictionary enumeration order.
			float delay = 0.1f;
			foreach (var pair in lossesGroupedById)
			{
				var def = _dataCenter.Defs.units[pair.Key];
				var iconId = ((UnitDefBase)def).icon;
				var lossItem = _lossItemPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(_lossItemContainer);
				lossItem.Init(iconId, pair.Value, delay);
				delay += 0.1f;
			}
			
			// Only one of the two stays visible: the "no losses" placeholder or the loss list.
			if (lossesGroupedById.Count > 0)
			{
				_noLosses.SetActive(false);
			}
			else
			{
				_lossItemContainer.gameObject.SetActive(false);
			}

			if (HideAdditionalInfos)
			{
				_chestArea.SetActive(false);
				_facebookArea.SetActive(false);
			}
		}
		
		/// <summary>
		/// Swaps the common objects for the clan objects and shows multiplier progress plus the war
		/// damage and points gained. _battleReward is not set here, so OnOpened adds no reward
		/// items. The share data reads _isNpc and _isMine as they currently stand.
		/// </summary>
		public void InitClanVictory(Dictionary<int, int> losses, Dictionary<int, SquadModel> squads, ClanBattleData initial, ClanBattleData resulting, bool neutralTitle)
		{
			_explicitEventData = CreateExplicitEventData();
			
			foreach (var obj in _commonObjects)
			{
				obj.SetActive(false);
			}

			foreach (var obj in _clanObjects)
			{
				obj.SetActive(true);
			}

			foreach (var obj in _defeatObjects)
			{
				Destroy(obj);
			}

			_titleText.text = Locale.TryGet(neutralTitle ? "battle_end_title_neutral" : "battle_end_title_win");

			InitCommon(losses, squads, false);
            
		    var warMultipliers = _logic.Defs.clan.war.warPointsMultiplier;

			// Takes the first entry, in definition order, whose multiplier is higher than the
			// current one; null means no higher multiplier exists.
			var nextMultiplier = warMultipliers.FirstOrDefault(d => d.multiplier > resulting.Multiplier);
			
			_multiplierCurText.text = GetFormattedMultiplierText(resulting.Multiplier);

			if (nextMultiplier != null)
			{
				// Turns HP thresholds into damage percentages for the bar, e.g. a fromHpPct of 75
				// becomes 25.
				var barStates = warMultipliers.Select(d => 100 - d.fromHpPct).ToArray();
			    
				_multiplierProgress.Init(barStates);

				// Divides health by 100, truncates and subtracts the result from 100: a health of
				// 7550 becomes 75 and shows as 25 on the bar.
				var initialHealth = 100 - (int)(initial.CarrierHqHealth / 100f);
				var resultingHealth = 100 - (int)(resulting.CarrierHqHealth / 100f);
			    
				_multiplierProgress.SetValue(initialHealth, resultingHealth);

				_multiplierNextText.text = GetFormattedMultiplierText(nextMultiplier.multiplier);
			}
			else
			{
				// No higher multiplier exists, so the bar and the "next" display are hidden and
				// the carrier-destroyed text is shown instead.
				_multiplierNextContainer.gameObject.SetActive(false);
			    
				_multiplierCurDesc.text = Locale.TryGet("clan_battle_end_multiplier_max");
				_multiplierProgress.gameObject.SetActive(false);
			    
				_carrierDestroyedText.gameObject.SetActive(true);
			}

			// Both values are differences between the resulting and the initial state, so they
			// show only what this battle added.
			_clanWarDamageInflicted.text	= Formatter.SplitNumber(resulting.WarDamage - initial.WarDamage);
			_clanWarPointsEarned.text	 	= Formatter.SplitNumber(resulting.Points - initial.Points);
			
			_freeReinforceButton.SetActive(false);
			_defeatText.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Reuses the defeat flow with an empty hero-loss map and no ad button; InitDefeat
		/// activates _defeatText again but keeps the clan text set here.
		/// </summary>
		public void InitClanDefeat(Dictionary<int, int> losses, Dictionary<int, SquadModel> squads, bool returnToMap)
		{
			_defeatText.text = Locale.TryGet("clan_battle_end_defeat");
			_defeatText.gameObject.SetActive(true);
			
			InitDefeat(losses, new Dictionary<int, bool>(), squads, returnToMap, false);
		}

		/// <summary>
		/// _isNpc and _isMine must be assigned before CreateExplicitEventData runs, because it
		/// reads them to choose the share reason. The reward stored here is used by OnOpened.
		/// </summary>
		public void InitVictory(Dictionary<int, int> losses, Dictionary<int, bool> heroLosses, EndBattleResult battleReward, bool firstCapture, bool isMine, bool returnToMap, bool isNpc, string battleId, string attackerName, List<string> progresssedMissions)
		{
		    this._isNpc             = isNpc;
		    this._isMine            = isMine;
			_explicitEventData = CreateExplicitEventData();

			_battleId = battleId;
			_attackerName = attackerName;
			
		    this._battleReward = battleReward;

			foreach (var obj in _defeatObjects)
			{
				Destroy(obj);
			}

		    InitCommon(losses, _dataCenter.SquadsModel.Squads, returnToMap);
			
			_titleBackgroundImage.sprite = _titleSprites.GetSprite("victory_center");
			foreach (var _titleBackgroundTail in _titleBackgroundTails)
			{
			    _titleBackgroundTail.sprite = _titleSprites.GetSprite("victory_tail");
			}

			_titleText.text = Locale.TryGet("battle_end_title_win");
			// Overrides the close label that InitCommon set from returnToMap.
			if (isMine) { _buttonCloseText.text = Locale.TryGet("close_button"); }
			_defeatText.gameObject.SetActive(false);

			_rewardItem.Init(battleReward, _logic.Defs);

		    // When the reward holds a chest, an OpenChestTask for it starts right away, while this
		    // dialog is still being set up.
		    if (battleReward.chest != null)
		    {
			    var task = new OpenChestTask(this._logic, this._guiManager, this._dataCenter);
			    task.InitOpenChest(battleReward.chest.id);
			    task.Start();
            }

			MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_win);
			MusicSystem.Instance.PlayMusic(null);

			SetupFacebookButtonGlow();			

			// The same event data object is later passed to PostReplayStory when the player
			// shares.
			ExplicitShownEvent.Send(_explicitEventData);
			
			InitAdButton(true, losses, heroLosses);
			UpdateMissionsProgress(progresssedMissions);
		}

		/// <summary>
		/// Spawns a progress element for each progressed mission type that is still in the current
		/// missions. Types that are absent, have stage index -1 or have an empty reputation type
		/// are skipped.
		/// </summary>
		private void UpdateMissionsProgress(List<string> _progresssedMissions)
		{
			foreach (var missionType in _progresssedMissions)
			{
				if (_logic.Data.self.missions.currentMissions.ContainsKey(missionType))
				{
					var mission = _logic.Data.self.missions.currentMissions[missionType];

					if (mission.currentStageIndex != -1 && !string.IsNullOrEmpty(mission.currentStageReputationType))
					{
						var questState = mission.questStates[mission.currentStageIndex][mission.currentStageReputationType];
						
						EndBattleMissionElement missionElement = _missionProgressPrefab.InstantiateInParent<EndBattleMissionElement>(_missionProgressContainer);
						missionElement.Init(_logic, questState);
					}
				}
			}
		}

		/// <summary>
		/// Destroys the victory objects, applies the defeat sprites and title, and hides the reward
		/// item. It shows the ad button only when initAd is true.
		/// </summary>
		public void InitDefeat(Dictionary<int, int> losses, Dictionary<int, bool> heroLosses, Dictionary<int, SquadModel> squads, bool returnToMap, bool initAd)
		{
			foreach (var obj in _victoryObjects)
			{
				Destroy(obj);
			}

		    InitCommon(losses, squads, returnToMap);

		    _titleBackgroundImage.sprite = _titleSprites.GetSprite("defeat_center");
		    foreach (var _titleBackgroundTail in _titleBackgroundTails)
		    {
		        _titleBackgroundTail.sprite = _titleSprites.GetSprite("defeat_tail");
            }
		    
		    _titleText.text = Locale.TryGet("battle_end_title_lose");

			_rewardItem.ShowReward(false);

			_defeatText.gameObject.SetActive(true);
			
			MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_loose);
			MusicSystem.Instance.PlayMusic(null);

			if (initAd)
			{
				InitAdButton(false, losses, heroLosses);
			}
			else
			{
				_freeReinforceButton.SetActive(false);
			}
		}

		/// <summary>
		/// Runs only when logged in to Facebook and only for non-NPC battles. The counter is
		/// checked first and then incremented, so the first qualifying victory already glows.
		/// </summary>
		private void SetupFacebookButtonGlow()
		{
			if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
			{
				return;
			}
			
			if (!_isNpc)
			{
				var victoryCount = PlayerPrefs.GetInt(_pvpVictoryCounterKey, 0);
				if (victoryCount % _pvpGlowCount == 0)
				{
					SetFacebookButtonGlowMaterial();
				}

				PlayerPrefs.SetInt(_pvpVictoryCounterKey, victoryCount + 1);
				PlayerPrefs.Save();
			}
		}

		private void SetFacebookButtonGlowMaterial()
		{
			// Re-reads the current material before the swap, so ShareBattleStory restores whatever
			// material was there just before the glow.
			_defaultFacebookButtonMaterial	= _facebookButton.image.material;
			_facebookButton.image.material	= _facebookButtonGlow;
		}

		/// <summary>
		/// Builds the reward items only after the dialog opens, and only when InitVictory stored a
		/// reward. Rating appears only when positive, each reputation entry gets an item, and
		/// resources are filtered to those available to the player.
		/// </summary>
		protected override void OnOpened()
		{
			base.OnOpened();

			if (_battleReward != null)
			{
				// Formats amounts as "+N", e.g. 15 becomes "+15".
				Func<long, string> onTextFunc = v => $"+{v}";

				if (_battleReward.rating > 0)
				{
					var item = _ratingItemPrefab.InstantiateInParent<RewardElement>(_ratingItemContainer);
	
					item.Init(_rewardSprites.GetSprite("rating"), _battleReward.rating, 0.8f, onTextFunc);
				}

				if (_battleReward.reputation != null)
				{
					foreach (var reputationReward in _battleReward.reputation)
					{
						var item = _ratingItemPrefab.InstantiateInParent<RewardElement>(_ratingItemContainer);

						item.Init(_rewardSprites.GetSprite(reputationReward.Key), reputationReward.Value, 1f, onTextFunc);
					}
				}

				if (_battleReward.resources != null)
				{
				    // Resources the player model does not report as available are dropped from the
				    // display.
				    var availableResources = _dataCenter.PlayerModel.GetAvailableResources();
				    var delay = 0.1f;
                    var availableRewards = new Dictionary<string, int>();
				    
				    foreach (var res in _battleReward.resources)
				    {
				        if (availableResources.Contains(res.Key))
				        {
				            availableRewards.Add(res.Key, res.Value);
				        }   
				    }

				    var counter = 0;

				    foreach (var res in availableRewards)
                    {
                        // With an odd count, the last reward goes to its own container so the grid
                        // always holds an even number: 5 rewards give 4 in the grid and 1 below.
                        // With an even count, all go in the grid.
                        if (availableRewards.Count % 2 != 0 && counter == availableRewards.Count - 1)
                        {
                            // last item
                            var item = _rewardItemPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(_lastRewardItemContainer);
                            item.Init(_rewardSprites.GetSprite(res.Key), res.Value, delay);
                        }
                        else
                        {
                            var item = _gridRewardItemPrefab.InstantiateInParent<BattleEndDialogIconCountItem>(_gridRewardItemContainer);
                            item.Init(_rewardSprites.GetSprite(res.Key), res.Value, delay);
                        }

                        delay += 0.1f;

				        counter++;
				    }
				}

			}
		}

		/// <summary>
		/// The reason follows this order of precedence: NPC, then mine, then player. adClicked is
		/// fixed at true, so SkipEvent is always false.
		/// </summary>
		private FacebookOpenGraph.ExplicitData CreateExplicitEventData()
		{
			FacebookOpenGraph.ExplicitData.BattleReasonType reason;
			var adClicked = true;
			if (_isNpc)
			{
				reason = FacebookOpenGraph.ExplicitData.BattleReasonType.npc;			
			}
			else if (_isMine)
			{
				reason = FacebookOpenGraph.ExplicitData.BattleReasonType.mine;
			}
			else
			{
				reason = FacebookOpenGraph.ExplicitData.BattleReasonType.player;
			}

			var battleData = new FacebookOpenGraph.ExplicitData()
			{
				Reason		= reason.ToString(),
				SkipEvent	= !adClicked,
			};
			return battleData;
		}

		public void InitAdButton(bool isWon, Dictionary<int, int> losses, Dictionary<int, bool> heroLosses)
		{
			// Unit losses keep only positive counts and use the squad id as the key; every hero
			// entry, whatever its bool value, becomes "<id>_hero" with value 1. The suffix keeps
			// the two key sets from colliding.
			var unitsdeath = losses.Where(p => p.Value > 0).ToDictionary(p => p.Key.ToString(), p => p.Value).Union(heroLosses.ToDictionary(p => p.Key.ToString() + "_hero", p => 1)).ToDictionary(pair => pair.Key, pair => pair.Value);
			
			_adArgs = unitsdeath;

			// Hero entries count as losses too, so a battle with only hero losses selects a "with
			// casualty" placement.
			var anyLosses = _adArgs.Count > 0;

			if (isWon)
			{
				if (anyLosses)
				{
					_adPlacement = AdsManager.AdPlacements.WinWithCasualty;
				}
				else
				{
					_adPlacement = AdsManager.AdPlacements.WinNoCasualty;
				}
			}
			else
			{
				if (anyLosses)
				{
					_adPlacement = AdsManager.AdPlacements.LoseWithCasualty;
				}
				else
				{
					_adPlacement = AdsManager.AdPlacements.LoseNoCasualty;
				}
			}

			var availableAd = AdsManager.Instance.getAvailablePlacement(_adPlacement);

			// Without an available placement the button is hidden and the args are cleared.
			if (availableAd == null)
			{
				_freeReinforceButton.SetActive(false);
				_adArgs = null;
				return;
			}

			// Moves the two buttons apart by half the sum of their x positions: with close at 0
			// and reinforce at 100, extraSpace is 50, so reinforce moves to 50 and close to -50.
			// Both buttons take the close button's y and a z of 0.
			var extraSpace = (_closeButton.transform.localPosition.x + _freeReinforceButton.transform.localPosition.x)/2f;
			_freeReinforceButton.transform.localPosition = new Vector3(_closeButton.transform.localPosition.x + extraSpace,
				_closeButton.transform.localPosition.y, 0f);

			_closeButton.transform.localPosition = new Vector3(_closeButton.transform.localPosition.x - 1 * extraSpace,
				_closeButton.transform.localPosition.y, 0f);

			
			// Only child Text objects named "text1" get the localized template, filled with the
			// ad's reward count and resource.
			if (availableAd.parameters.ContainsKey("btn_text1"))
			{
				var texts = _freeReinforceButton.GetComponentsInChildren<Text>();
		
				foreach (var text in texts)
				{
					if (text.name == "text1")
					{
						text.text = Locale.TryGet(availableAd.parameters["btn_text1"], availableAd.rewardCount,
							availableAd.rewardResource);
					}
				}
			}
		}

		public void OnCloseButtonClick()
		{
			Close();
		}

		/// <summary>
		/// Close runs first, which raises OnOkCallback; the video ad is then shown with the
		/// placement and args stored by InitAdButton.
		/// </summary>
		public void OnFreeReinforceButtonClick()
		{			
            Close();
		    AdsManager.Instance.ShowVideoAd(_adPlacement, _adArgs);
		}

		/// <summary>
		/// Builds an NPC or player story from the current battle state and posts it with the stored
		/// battle id, attacker and event data. The button is disabled once the post awaits a
		/// response, and the material is restored right after the post call, whatever the outcome.
		/// </summary>
		private void ShareBattleStory()
		{
		    ReplayStoryData desc;

		    var storyProvider = new ReplayStoryDataProvider(_logic, rambo.battle.State.instance, null);

		    if (_isNpc)
		    {
		        desc = storyProvider.GenerateNpcDesc();
		    }
		    else
		    {
		        desc = storyProvider.GeneratePlayerDesc(true);
		    }

			FacebookOpenGraph.PostReplayStory(
				desc.ActionName,
				desc.ObjectName,
				desc.Title,
				desc.Description,
                desc.Icon,
				"default_attack", 
				_battleId,
				_attackerName,
				_explicitEventData,
				_facebookPostText.text,
			status =>
			{
				if (status == FacebookOpenGraph.PostingState.PostedAwaitingResponse)
				{
					var buttonDisabler = _facebookButton.GetComponent<ButtonDisabler>();
					if (buttonDisabler != null)
					{
						buttonDisabler.Disable();
					}
				}
			});

			_facebookButton.image.material = _defaultFacebookButtonMaterial;
		}

		public override void Close()
		{
			// Copies the delegate to a local before the null check and the call.
			Action callback = OnOkCallback;
			if (callback != null)
			{
				callback.Invoke();
			}

			base.Close();
		}

		private string GetFormattedMultiplierText(double multiplier)
		{
			// "##.##" drops trailing zeros and any leading zero, and the dot is then swapped for a
			// comma: 1.5 gives "x1,5", 2 gives "x2" and 0.5 gives "x,5".
			return string.Format("x{0:##.##}", multiplier).Replace('.', ',');
		}

		/// <summary>
		/// Releases the share button and drops all OnOkCallback subscribers before the base
		/// dispose.
		/// </summary>
		public override void Dispose()
		{
			this._facebookButton.Dispose();
		    this.OnOkCallback = null;
		    
            base.Dispose();
		}
	}
}
