/*
 * Shows a chest's name, description and possible rewards in a horizontally scrolling grid of
 * cards, with buttons to buy one chest, buy a pack or claim a free chest. InitFree or InitBuy must
 * run before Start, because both call Init to build the card list that Start and Update read.
 * Prices come from the current sale when it covers this chest, and a global tick re-runs InitBuy
 * when that sale ends. A second tick swaps the free-chest timer for the claim button. After an
 * idle delay, Update glides the grid so that one column at a time reaches the viewport center, and
 * at the scroll ends it moves the center point used for card sizing instead of the content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common;
using Rambo.Common;
using Rambo.Utils.GuiEffect;

namespace Rambo.Gui.Controllers
{
	using Input = UnityEngine.Input;

	public class ChestInfoDialog : GuiController
	{
		/// <summary>
		/// World-unit distance under which a card counts as centered, or under which the center
		/// offset counts as gone.
		/// </summary>
		private const float _scrollPrecision = 0.01f;
		/// <summary>
		/// Seconds of idle time before auto-scrolling starts, or resumes after a touch or after a
		/// target is reached.
		/// </summary>
		private const float _autoScrollDelay = 2f;
		/// <summary>
		/// Seconds taken to cover any auto-scroll or center-return distance, because each per-frame
		/// step is that distance divided by this value.
		/// </summary>
		private const float _autoScrollDuration = 1f;
		
		[SerializeField] private Text _title;
		[SerializeField] private Text _description;
		
		[SerializeField] private Button _claimButton;

		[SerializeField] private PriceButton _oneButton;
		[SerializeField] private PriceButton _multipleButton;
		
		[SerializeField] private ScrollRect _scroller;
		[SerializeField] private GridLayoutGroup _itemsRoot;
		
		[SerializeField] private GameObject _heroCardPrefab;
		[SerializeField] private GameObject _heroConsumableCardPrefab;
		
		[SerializeField] private PremiumItemPriceElement _timer;

		[SerializeField] private GridLayoutSettings _consumablesSettings;
		[SerializeField] private GridLayoutSettings _heroesSettings;
		
	    private string _chestId;
		private ChestDef _chestDef;
		private ITickEvent _freeChestTick;
		private PremiumElement _premiumItem;

		private List<ChestInfoCarouselItem> _items;

		/// <summary>
		/// _offsettingCenter is set when the scroll view hits an end, and auto-scroll then moves
		/// _scrollCenterPoint instead of the grid; _deoffsettingCenter drives Update's return of
		/// that point to _origScrollCenterPoint.
		/// </summary>
		private bool _offsettingCenter = false;
		private bool _deoffsettingCenter = false;
		private bool _autoScrolling = false;
		
		/// <summary>
		/// These hold the current and starting world x of the viewport center, which differ only
		/// after center offsetting. _distToTarget is measured each time a target is set, and it
		/// fixes the auto-scroll speed.
		/// </summary>
		private float _scrollCenterPoint;
		private float _origScrollCenterPoint;
		private float _distToTarget;
		
		/// <summary>
		/// The offset captured by CheckDeoffsetting, so that the return runs at a constant speed.
		/// </summary>
		private float _centerOffset;
		
		/// <summary>
		/// Index of the card whose column is being centered; it is null while the user presses the
		/// screen.
		/// </summary>
		private int? _scrollTargetIndex = null;
		
		/// <summary>
		/// _buyDialog is the open confirmation and is null once it closes; _chestSale is null when
		/// the current sale does not include this chest.
		/// </summary>
		private SimpleDialog _buyDialog;
		private ITickEvent _saleTick;
		private ChestSaleDef _chestSale;

		/// <summary>
		/// Setting the index bounces out-of-range values back inside: with 10 cards and 2 per
		/// column, -2 becomes 2 and 10 becomes 7. Setting also refreshes _distToTarget, and if that
		/// card already sits within _scrollPrecision of the center, the index steps one column
		/// further through this same setter.
		/// </summary>
		private int? ScrollTargetIndex
		{
			get { return _scrollTargetIndex; } 
			set 
			{ 
				_scrollTargetIndex = value;
				if(_scrollTargetIndex.HasValue)
				{
					if(_scrollTargetIndex < 0)
					{
						_scrollTargetIndex = _itemsRoot.constraintCount;
					}
					else if(_scrollTargetIndex > _items.Count - 1)
					{
						_scrollTargetIndex = _items.Count - 1 - _itemsRoot.constraintCount;
					}
					_distToTarget = ScrollCenterPoint - _items[_scrollTargetIndex.Value].View.position.x;
					if(Mathf.Abs(_distToTarget) < _scrollPrecision)
					{
						ScrollTargetIndex = ScrollTargetIndex.Value - (int)Mathf.Sign(_distToTarget) * _itemsRoot.constraintCount;
					}
				}	
			} 
		}

		private float ScrollCenterPoint
		{
			// While offsetting, the moving center is used; otherwise the original center is used.
			get { return _offsettingCenter ? _scrollCenterPoint : _origScrollCenterPoint; }
		}

        protected override void Start()
	    {
	        base.Start();
	        
			// With an even number of cards, the layout is shifted after one frame before the idle
			// delay starts; with an odd count, the idle delay starts directly.
			if (_items.Count % 2 == 0)
				StartCoroutine(OnLayoutInited());
			else
				StartCoroutine(OnAutoScrollDelayOver(_autoScrollDelay));
	    }

	    /// <summary>
	    /// Cancels coroutines and releases the free-chest tick; the sale tick is released
	    /// separately in Dispose.
	    /// </summary>
	    private void OnDestroy()
		{
			StopAllCoroutines();
			if(_freeChestTick != null)
			{
				_freeChestTick.Dispose();
			}
			
            _freeChestTick = null;
		}
		
        public override void Dispose()
        {
            base.Dispose();

			if(_saleTick != null)
			{
				_saleTick.Dispose();
			}

            _saleTick = null;
        }
		
		/// <summary>
		/// Chests flagged free get only the timer and the claim button, and other chests get the
		/// buy buttons; SetupFree then chooses between timer and claim button. premiumItem may be
		/// null, and it is refreshed after a successful claim.
		/// </summary>
		public void InitFree(string chestId, PremiumElement premiumItem)
		{
			_premiumItem = premiumItem;
			var chest = _logic.Defs.chests[chestId];
			if(chest.free.GetValueOrDefault(false))
			{
				InitOnlyFree(chestId);
			}
			else
			{
				InitBuy(chestId);
			}
			
			SetupFree();
		}

		private void InitOnlyFree(string chestId)
		{
			Init(chestId);

			_oneButton.gameObject.SetActive(false);

			_multipleButton.gameObject.SetActive(false);
			var freeChestTime = _logic.Queries.GetFreeChestTime();
			var time = _logic.TimeProvider.GetTime();
			// The timer shows the time remaining until the free chest is due, truncated to a long.
			if(freeChestTime > time)
			{
				var timeBefore = (long)(freeChestTime - time);
				_timer.gameObject.SetActive(true);
				_timer.InitTime("Time", timeBefore, Locale.TryGet("free"));
			}
		}

		/// <summary>
		/// If the free chest is not yet due, this method schedules itself to run again at the due
		/// time; otherwise it replaces the timer with the claim button.
		/// </summary>
		private void SetupFree()
		{
			var time = _logic.TimeProvider.GetTime();
			var freeChestTime = _logic.Queries.GetFreeChestTime();
			if(time < freeChestTime)
			{
				_freeChestTick = _logic.GlobalTicks.AddAt(freeChestTime, () =>
				{
				    SetupFree();
                    _freeChestTick = null;
				});
			}
			else
			{
				_timer.gameObject.SetActive(false);
				_claimButton.gameObject.SetActive(true);
				_oneButton.gameObject.SetActive(false);
			}
		}
		
        /// <summary>
        /// Builds the cards, then sets both price buttons from the sale entry for this chest if the
        /// current sale has one, and from the chest definition if not.
        /// </summary>
        public void InitBuy(string chestId)
        {
            Init(chestId);

            _claimButton.gameObject.SetActive(false);

            long currentTime = _logic.TimeProvider.GetTime();
            SaleDef sale = _logic.Queries.GetCurrentSale(currentTime);

            _chestSale = null;
			if(sale != null && sale.chests != null && sale.chests.ContainsKey(_chestId))
            {
                _chestSale = sale.chests[_chestId];
            }

            float normalSingularPrice;
            int normalChestCost, normalPackCost;
            int flashChestCost, flashPackCost;
            float percentOff;

            // Price of the pack's chests when bought one by one; it is the base for the discount
            // percentage.
            normalChestCost = _chestDef.buyCost["real"] 
                              * _chestDef.packAmount;
            normalPackCost = _chestDef.packCost["real"];

            if (_chestSale != null)
            {
                _oneButton.InitSale(
					Locale.TryGet("chest_info_chest_amount", 1),
                    _chestSale.buyCost["real"].ToString(),
                    _chestDef.buyCost["real"].ToString(),
                    0);

                flashChestCost = _chestSale.buyCost["real"]           
                    * _chestSale.packAmount;
                
                flashPackCost = _chestSale.packCost["real"];

                // Discount shown on the pack button: with a single price of 10, 10 chests per pack
                // and a pack price of 80, (100 - 80) * 100 / 100 gives 20 percent.
                percentOff = (float)((flashChestCost - flashPackCost) * 100) / (float)(flashChestCost);

                _multipleButton.InitSale(
					Locale.TryGet("chest_info_chest_amount", _chestDef.packAmount), flashPackCost.ToString(),
                    normalPackCost.ToString(),
                    (int)Mathf.Round(percentOff));

                // When the sale ends, OnSaleOver rebuilds the dialog at normal prices.
                _saleTick = _logic.GlobalTicks.AddAt(sale.startTime + sale.duration, OnSaleOver);
            }
            else
            {
                _oneButton.Init(
					Locale.TryGet("chest_info_chest_amount", 1),
                    _chestDef.buyCost["real"].ToString(),
                    0);

                // Holds the pack discount percentage, computed with the same formula as the sale
                // branch.
                normalSingularPrice = ((float)(normalChestCost - normalPackCost) * 100) / (float)(normalChestCost);

                _multipleButton.Init(
					Locale.TryGet("chest_info_chest_amount", _chestDef.packAmount), normalPackCost.ToString(),
                    (int)Mathf.Round(normalSingularPrice));
            }
        }

		/// <summary>
		/// Rebuilds the card grid for a chest. It runs again when a sale ends, so the old cards are
		/// removed first.
		/// </summary>
		private void Init(string chestId)
		{
			if (_items != null) 
			{
				foreach (var item in _items) 
				{
					if (item.View == null)
						continue;
					// Detaching comes before Destroy because Destroy waits until the end of the
					// frame, and Create reads the parent's childCount to pick each new card's
					// pivot.
					item.View.SetParent(null);
					Destroy(item.View.gameObject);
				}
				
				_items.Clear();
			}
			_chestId = chestId;
				
			_chestDef = _logic.Defs.chests[chestId];

			_title.text = Elravan.Locale.Locale.TryGet(_chestDef.name).ToUpper();
			_description.text = Elravan.Locale.Locale.TryGet(_chestDef.desc);

			List<ChestRewardCategory> categories = new List<ChestRewardCategory>();
			foreach (ChestRewardCategory[] c in _chestDef.rewardCategories.Values)
				categories.AddRange(c);
			
			List<int> fusionLvls = new List<int>(10);
			
			// Collects one id per reward that has a uiOrder, sorted by uiOrder: the hero def id,
			// else the hero part def id, else the boost consumable id; the set drops duplicates.
			// The selector also records each distinct hero fusion counter, and building the set
			// enumerates it at once, so fusionLvls is filled before it is read below.
			var items = new HashSet<string>((from g in categories where g.uiOrder != null orderby g.uiOrder.Value ascending select g)
				.Select(a =>
				{
					if (a.reward.hero != null)
					{
						if (a.reward.hero.boost != null && a.reward.hero.boost.fusionCounter.HasValue
							&& !fusionLvls.Contains(a.reward.hero.boost.fusionCounter.Value))
						{
							fusionLvls.Add(a.reward.hero.boost.fusionCounter.Value);
						}
						return a.reward.hero.defId;
					}
					return (a.reward.heroPart != null) ? a.reward.heroPart.defId : a.reward.heroBoostConsumable;
				}).ToList());
			
			_items = new List<ChestInfoCarouselItem>();
			
			// With no fusion counters, a single pass with counter 0 still creates each card once.
			if (fusionLvls.Count == 0)
				fusionLvls.Add(0);
			
			Vector3[] corners = new Vector3[4];
			((RectTransform)_scroller.transform).GetWorldCorners(corners);
			
			// World corners run bottom-left, top-left, top-right, bottom-right, so this is the
			// viewport's center x; corners[3].x - corners[0].x below gives its width.
			_origScrollCenterPoint = _scrollCenterPoint = (corners[0].x + corners[3].x) / 2f;
			
			var consumables = from c in categories
								where c.reward.heroBoostConsumable != null
								select c;
			
			// The consumable grid settings apply only when every reward category, with or without
			// a uiOrder, is a consumable.
			if(consumables.Count() == categories.Count)
			{
				_consumablesSettings.Apply(_itemsRoot);
			}
			else
			{
				_heroesSettings.Apply(_itemsRoot);
			}
			
			// Creates one card for each fusion counter and id, grouped by counter: 2 counters and
			// 3 ids give 6 cards.
			foreach (int ee in fusionLvls)
			{
				foreach (string name in items)
				{
					var item4 = new ChestInfoCarouselItem(Create(name, _itemsRoot.transform), _logic, _guiManager);
					
					item4.Init(name, corners[3].x - corners[0].x, new KeyValuePair<string, int>("fusionCounter", ee));
					
					_items.Add(item4);
				}
			}
		}
		
		/// <summary>
		/// Returns whether the consumable's restriction is met. When a restriction exists and is
		/// unmet, the out message comes from a localized key chosen by the flag, and other flags
		/// get the raw key text. item must be a key of heroBoostConsumables.
		/// </summary>
		private bool CheckIfChestItemRestrictionSatisfied(string item, out string lockedItemRestrictionMessage)
		{
			RestrictionFlags flags;

			RestrictionsDef restrictions = _logic.Defs.heroBoostConsumables[item].restriction;
			bool restrictionSatisfied = _dataCenter.RestrictionManager.IsRestrictionSatisfied(restrictions, out flags);
			lockedItemRestrictionMessage = String.Empty;
			
			if (restrictions != null && !restrictionSatisfied)
			{
				switch (flags)
				{
					case RestrictionFlags.AcademyLevel:
						lockedItemRestrictionMessage = Locale.TryGet("need_to_upgrade_academy", restrictions.academyLevel.Value.ToString());
						break;
					case RestrictionFlags.HeadquartersLevel:
						lockedItemRestrictionMessage = Locale.TryGet("need_to_upgrade_clanheadquarters", restrictions.headquarterLevel.Value.ToString());
						break;
					case RestrictionFlags.OpenCell:
						lockedItemRestrictionMessage = Locale.TryGet("open_cell_desc");
						break;
					case RestrictionFlags.CaptureCell:
						lockedItemRestrictionMessage = Locale.TryGet("capture_cell_desc");
						break;
					case RestrictionFlags.PlayerLevel:
						lockedItemRestrictionMessage = Locale.TryGet("need_player_level", restrictions.playerLevel.Value.ToString());
						break;
					default:
					{
						lockedItemRestrictionMessage = "item_locked_no_message";
						break;
					}
				}
			}
			
			return restrictionSatisfied;
		}

		private IChestInfoItem Create(string item, Transform parent)
		{
			// Consumable ids get the consumable card, which is greyed out and marked locked when
			// its restriction fails; any other id gets the hero card.
			if(_logic.Defs.heroBoostConsumables.ContainsKey(item))
			{
				string lockedItemRestrictionMessage;
				GameObject instance = _heroConsumableCardPrefab.InstantiateInParent(parent, false);
				
				IChestInfoItem chestInfoItemInstance = (IChestInfoItem) instance.GetComponent(typeof(IChestInfoItem));
				if (!CheckIfChestItemRestrictionSatisfied(item, out lockedItemRestrictionMessage))
				{
					GuiEffect.Desaturate(instance, true);
					HeroBoostConsumableElement heroBoostConsumableElement = chestInfoItemInstance as HeroBoostConsumableElement;
					if (heroBoostConsumableElement != null)
					{
						heroBoostConsumableElement.SetLockedState(lockedItemRestrictionMessage);
					}
				}
				
				if(_itemsRoot.constraintCount > 1)
				{
					// With a constraint count above 1, pivots alternate by child count, which
					// already includes this card: the first card gets y 0, the second y 1, and so
					// on.
					chestInfoItemInstance.Rect.pivot = new Vector2(0.5f, 1 - parent.childCount % 2);
				}
				else
				{
					chestInfoItemInstance.Rect.pivot = new Vector2(0.5f, 0.5f);
				}
				return chestInfoItemInstance;
			}
			return (IChestInfoItem) _heroCardPrefab.InstantiateInParent(parent, false).GetComponent(typeof(IChestInfoItem));
		}

		/// <summary>
		/// After confirmation, buys one chest at the sale price if there is one, or at the normal
		/// price, then runs its opening task.
		/// </summary>
		public void BuyOne()
		{
			PlayerResources priceResources = PlayerResources.Create(
				_chestSale == null ?
				_chestDef.buyCost
				: _chestSale.buyCost);

			string desc = Locale.TryGet("buy_chest_dialog_question", Locale.TryGet(_chestDef.name), priceResources["real"]);

			ConfirmBuy(priceResources, desc, delegate
				{
					_logic.Commands.BuyChest(_chestId);

					var task = new OpenChestTask(_logic, _guiManager, _dataCenter);

					task.InitOpenChest(_chestId);

					task.Start();
				});
		}

		/// <summary>
		/// Works like BuyOne for a pack, queuing one open-chest task for each chest in the
		/// definition's packAmount.
		/// </summary>
		public void BuyPack()
		{
			PlayerResources priceResources = PlayerResources.Create(
				_chestSale == null ?
				_chestDef.packCost
				: _chestSale.packCost);

			string desc = Locale.TryGet("buy_chest_pack_dialog_question", Locale.TryGet(_chestDef.name), _chestDef.packAmount, priceResources["real"]);

			ConfirmBuy(priceResources, desc, delegate
				{
					_logic.Commands.BuyChestPack(_chestId);

					TaskQueue<IBattleEndRewardAnimationTask> tasks = new TaskQueue<IBattleEndRewardAnimationTask>(1, false, TaskQueueMode.Queue);
					for (int i = 0; i < _chestDef.packAmount; i++)
					{
						var task = new OpenChestTask(_logic, _guiManager, _dataCenter);

						task.InitOpenChest(_chestId);

						tasks.Add(task);
					}

					tasks.Start();
				});
		}

		/// <summary>
		/// Ignores claims made before the free time. Once the claim task completes, it refreshes
		/// the premium item and closes the dialog.
		/// </summary>
		public void ClaimFreeChest()
		{
			long time = _logic.TimeProvider.GetTime();
			double freeChestTime = _logic.Queries.GetFreeChestTime();
			if(time < freeChestTime)
			{
				return;
			}
			var task = _logic.Commands.ClaimFreeChest(_logic, _guiManager, _dataCenter, _chestId);
			task.Complete += delegate
			{
				if(_premiumItem != null)
				{
					_premiumItem.InitFreeChestItem(_guiManager, _logic, _dataCenter);
				}
				Close();
			};
		}

		/// <summary>
		/// onConfirmed runs from the modal's OK callback. The close callback clears _buyDialog so
		/// that OnSaleOver closes only a dialog that is still open, and entering the shop from the
		/// modal also closes this dialog.
		/// </summary>
		private void ConfirmBuy(PlayerResources price, string desc, Action onConfirmed)
		{
			int cost = price.GetResource("real");

			_buyDialog = _guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.Modal, true);

			_buyDialog.InitOkDialog("buy_chest_dialog_title", desc, cost.ToString());
			_buyDialog.InitCostCheck(price);
			_buyDialog.OnOkCallback += onConfirmed;
			_buyDialog.OnCloseCallback += delegate
            {
                _buyDialog = null;
            };
            _buyDialog.OnShopEntered += Close;
		}

		/// <summary>
		/// Bound to the scroll view. At either end (normalized x at or below 0, or at or above 1)
		/// the grid can move no further, so auto-scroll switches to moving the center point. Every
		/// scroll change resizes the cards around the current center point.
		/// </summary>
		public void OnScrollValueChanged(Vector2 position)
		{
			if(position.x <= 0 || position.x >= 1)
				_offsettingCenter = true;
			
			foreach(ChestInfoCarouselItem item in _items) 
			{
				item.UpdateSize(_scrollCenterPoint);
			}
		}

		/// <summary>
		/// After the delay, picks the nearest column if no target is set, resumes auto-scrolling
		/// with the content moving, and starts returning any shifted center.
		/// </summary>
		private IEnumerator OnAutoScrollDelayOver(float delay)
		{
			yield return new WaitForSeconds(delay);

			InitializeScrollTargetIndex();
			
			_autoScrolling = true;
			_offsettingCenter = false;
			CheckDeoffsetting();
		}
		
		/// <summary>
		/// Checks only the first card of each column, stepping by constraintCount, and keeps the
		/// one nearest the current center point; a target that is already set is kept.
		/// </summary>
		private void InitializeScrollTargetIndex()
		{
			if(!ScrollTargetIndex.HasValue)
			{
				float minDist = float.MaxValue;
				for(int i = 0; i < _items.Count; i += _itemsRoot.constraintCount)
				{
					float dist = Mathf.Abs(_items[i].View.position.x - _scrollCenterPoint);
					if(dist < minDist)
					{
						minDist = dist;
						ScrollTargetIndex = i;
					}
				}
			}
		}


	    /// <summary>
	    /// Waits until the end of the frame so that layout has placed the cards. It then shifts the
	    /// grid by the gap between the nearest column and the center point, and starts the idle
	    /// delay.
	    /// </summary>
	    private IEnumerator OnLayoutInited()
	    {
            yield return new WaitForEndOfFrame();
            
            InitializeScrollTargetIndex();
			float offset = _items[ScrollTargetIndex.Value].View.position.x - _scrollCenterPoint;
			_itemsRoot.transform.Translate(offset, 0, 0);
			
			StartCoroutine(OnAutoScrollDelayOver(_autoScrollDelay));
	    }
		
		private void CheckDeoffsetting()
		{
			_centerOffset = _origScrollCenterPoint - _scrollCenterPoint;
			_deoffsettingCenter = Mathf.Abs(_centerOffset) > _scrollPrecision;
		}
		
		private void ChangeScrollTarget()
		{
			// Steps one column in the direction just travelled: a target right of center gives a
			// negative distance, so the index grows by constraintCount. Leaving the range ends
			// center offsetting, and the setter bounces the index back inside.
			int newScrollTargetIndex = ScrollTargetIndex.Value - (int)Mathf.Sign(_distToTarget) * _itemsRoot.constraintCount;
			if(newScrollTargetIndex < 0 || newScrollTargetIndex > _items.Count - 1)
			{
				_offsettingCenter = false;
			}
			ScrollTargetIndex = newScrollTargetIndex;
		}
		
		private void Update()
		{
			// A press cancels pending delays and auto-scroll and starts returning the center
			// point; releasing restarts the idle delay.
			if(Input.GetMouseButtonDown(0))
			{
				StopAllCoroutines();
				
				_autoScrolling = false;
				ScrollTargetIndex = null;
				CheckDeoffsetting();
			}
			else if(Input.GetMouseButtonUp(0))
			{
				StartCoroutine(OnAutoScrollDelayOver(_autoScrollDelay));
			}
			
			if(_deoffsettingCenter)
			{
				float dist = _origScrollCenterPoint - _scrollCenterPoint;
				// Each step is sized so that the whole offset captured in CheckDeoffsetting is
				// covered in _autoScrollDuration; when less than one step remains, the point snaps
				// to the original.
				float delta = Time.deltaTime * _centerOffset / _autoScrollDuration;
				if(Mathf.Abs(dist) < Mathf.Abs(delta))
				{
					_deoffsettingCenter = false;
					_scrollCenterPoint = _origScrollCenterPoint;
				}
				else
				{
					_scrollCenterPoint += delta;
				}
			}
			
			if(_autoScrolling)
			{
				float dist = ScrollCenterPoint - _items[ScrollTargetIndex.Value].View.position.x;
				// Speed scales with the distance measured at target selection: with _distToTarget
				// at -300 and a frame of 0.02 s, the step is -6, so the target is reached in about
				// one second.
				float delta = Time.deltaTime * _distToTarget / _autoScrollDuration;
				// Once within one step of the target, the next column becomes the target and
				// auto-scroll pauses for the idle delay.
				if(Mathf.Abs(dist) < Mathf.Abs(delta))
				{
					ChangeScrollTarget();
					
					_autoScrolling = false;
					
					StartCoroutine(OnAutoScrollDelayOver(_autoScrollDelay));
				}
				else if(_offsettingCenter)
				{
					_scrollCenterPoint -= delta;
					foreach(ChestInfoCarouselItem item in _items) 
					{
						item.UpdateSize(_scrollCenterPoint);
					}
				}
				else
				{
					_itemsRoot.transform.Translate(delta, 0, 0);
				}
			}
		}

        /// <summary>
        /// The open buy dialog may still show the sale price, so it is closed before the buttons
        /// are rebuilt at normal prices.
        /// </summary>
        private void OnSaleOver()
        {
            if(_buyDialog != null)
                _guiManager.Close(_buyDialog);
            _buyDialog = null;
            InitBuy(_chestId);
        }
	}
}
