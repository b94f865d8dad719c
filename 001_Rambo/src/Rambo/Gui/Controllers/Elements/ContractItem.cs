/*
 * Renders one contract slot of an airport and turns its buttons into model calls. Init binds the
 * item to a ContractModel and subscribes to its Updated event, so every model change reruns
 * UpdateContractData, which rebuilds buttons, panels, rewards and height from the contract state.
 * FixedUpdate separately refreshes the timers and the speed-up price each physics step. Start,
 * speed-up and collect first collect finished rewards through the AirportModel, and start and some
 * speed-ups close the owning dialog once through CloseDialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using lanvetor.rambo.gameData;
using Elravan.Resources;
using Elravan.Social;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Configuration;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements
{
	public class ContractItem : MonoBehaviour
	{
		private const int MIN_HEIGHT = 100;
		private const int MAX_HEIGHT = 120;
		public event Action CloseDialog;
		public event Action ContractDataUpdated;
		public event Action<ContractItem, bool> Toggled;


		[SerializeField] private Button _startButton;
		[SerializeField] private Button _startButtonBlocked;
		[SerializeField] private Button _collectRewardButton;
		[SerializeField] private Button _speedUpButton;
		
		[SerializeField] private Text _slotId;
		[SerializeField] private Text _nameText;
		[SerializeField] private Text _timeLeftText;
		[SerializeField] private Text _emptyTimeLeftText;
		[SerializeField] private Text _speedUpTimeText;
		[SerializeField] private Text _speedUpCostText;
		[SerializeField] private Text _stateText;
		[SerializeField] private GameObject _dataObject;
		[SerializeField] private RewardElement _costObject;
		[SerializeField] private GameObject _timerObject;
		[SerializeField] private GameObject _emptyDataObject;
		[SerializeField] public RewardElement _baseRewardElement;
		[SerializeField] public Image _contractIcon;
		[SerializeField] private GameObject _rewardItemPrefab;
		[SerializeField] private Transform _rewardsParent;
		[SerializeField] private SpritesMap _spritesMap;

		public ContractModel Contract { get; private set; }

		protected ISharedLogic _logic;
		protected GuiManager _guiManager;
		protected DataCenter _dataCenter;
		private AirportModel _airportModel;
		private ScreenContracts _screenContracts;

		/// <summary>
		/// Must run before any other member is used: UpdateContractData, FixedUpdate and OnDestroy
		/// all dereference Contract, and the click handlers use the airport, logic and data center
		/// set here.
		/// </summary>
		public void Init(AirportModel airportModel, ContractModel contract, ISharedLogic sharedLogic, GuiManager guiManager, DataCenter dataCenter)
		{
			_airportModel = airportModel;
			Contract = contract;
			_logic = sharedLogic;
			_guiManager = guiManager;
			_dataCenter = dataCenter;
			Contract.Updated += UpdateContractData;

			// Apply tutorial binds. 
			_startButton.GetComponent<SpecialButton>().TutorialName = "ContractStartButton-" + contract.SlotId;
			UpdateContractData(true);
		}

		public void OnStartClicked()
		{
			// Rewards of finished contracts are collected before the start cost is checked.
			_airportModel.collectFinishedContractRewards();

			var cost = PlayerResources.Create(Contract.Cost);

			ResourceSpendTool.Process(cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, delegate(bool enough, bool builders)
			{
				// enough is false when the player lacks the resources, so StartContract receives
				// true in that case.
				Contract.StartContract(!enough);

				InvokeCallbackOnce(ref CloseDialog);
			});
		}

		/// <summary>
		/// Invokes the callback once and then unbind it from this event (that could be important if callback was too slow)
		/// Usefull with CloseDialog event for example. 
		/// </summary>
		/// <param name="cb">Callback.</param>
		private void InvokeCallbackOnce(ref Action cb)
		{
			if (cb != null)
			{
				cb();
				// The field is passed by ref, so this clears the event itself and drops every
				// subscriber; a later call finds null and does nothing.
				cb = null;
			}
		}

		public void OnSpeedUpClicked()
		{
			// Собираем награду с контракта, если есть. Так мы продлим его, если он уже закончен.
			_airportModel.collectFinishedContractRewards();		
		
			// An empty or replacing slot speeds up itself; otherwise the airport's processing
			// contract is chosen, and if there is none, its no-contract model.
			bool isEmpty = Contract.State == ContractModel.CONTRACT_EMPTY || Contract.State == ContractModel.CONTRACT_REPLACING;
			
			ContractModel speedableContract = 
				isEmpty ? 
					Contract : 
					_airportModel.getProcessingContractModel();
			
			if (speedableContract == null) 
			{
				speedableContract = _airportModel.getNoContractModel();
			}

			string mainTxt = string.Empty;
			string contractNameOrSlotNum = string.Empty;

			// With no ContractType the prompt names the slot instead, e.g. SlotId 3 looks up the
			// key contact_slot_3, and a replacing slot uses its own question key.
			if(string.IsNullOrEmpty(speedableContract.ContractType))
			{
				mainTxt = speedableContract.State == ContractModel.CONTRACT_REPLACING ? "speed_up_replacing_contract_slot_question" : "speed_up_contract_slot_question";
				contractNameOrSlotNum = Elravan.Locale.Locale.TryGet("contact_slot_" + speedableContract.SlotId);
			}
			else
			{
				mainTxt = "speed_up_contract_question";
				contractNameOrSlotNum = Elravan.Locale.Locale.TryGet(speedableContract.ContractType);
			}

			SpeedupDialog.Show(
				_guiManager, 
				new StringsEntry("speed_up_dialog_label", mainTxt, contractNameOrSlotNum), 
				speedableContract.GetSpeedUpCost(), 
				delegate() {
					// The state is read before SpeedUpContract, so the dialog closes only when the
					// contract was processing at confirm time.
					bool isProcessing = speedableContract.State == ContractModel.CONTRACT_PROCESSING;
					speedableContract.SpeedUpContract();

					if ( isProcessing )
					{
						InvokeCallbackOnce(ref CloseDialog);
					}
				}
			);
		}

		public void OnCollecRewardClicked()
		{
			_airportModel.collectFinishedContractRewards();		
		}

		public void OnReplaceClicked()
		{
			Contract.ReplaceContract();
			ToggleHandler(false);
		}

		private void OnDestroy()
		{
			// Drops all subscribers and detaches from the model so later Updated events do not
			// reach this destroyed item.
			Toggled = null;
			ContractDataUpdated = null;
			CloseDialog = null;
			Contract.Updated -= UpdateContractData;
		}

		/// <summary>
		/// The contract's Updated handler: an empty slot is hidden.
		/// </summary>
		public void UpdateContractData()
		{
			UpdateContractData(true);
		}

		public void UpdateContractData(bool skipEmptyState = true)
		{
			// Only CONTRACT_EMPTY hides the item, and only when skipEmptyState is true; a
			// replacing slot stays visible with the empty layout. Init and the Updated handler
			// both pass true.
			if (Contract.State == ContractModel.CONTRACT_EMPTY && skipEmptyState == true)
			{
                gameObject.SetActive(false);
				return;
			}
            gameObject.SetActive(true);

			ClearRewards();

			// Speed-up applies to processing, empty and replacing; the empty layout covers empty
			// and replacing.
			bool isActive = Contract.State == ContractModel.CONTRACT_PROCESSING 
				|| Contract.State == ContractModel.CONTRACT_EMPTY 
				|| Contract.State == ContractModel.CONTRACT_REPLACING;

			bool contractReady = Contract.State == ContractModel.CONTRACT_READY;
			
			bool empty = Contract.State == ContractModel.CONTRACT_EMPTY 
				|| Contract.State == ContractModel.CONTRACT_REPLACING;

			_slotId.text = Contract.SlotId.ToString();
			
			_contractIcon.gameObject.SetActive(!empty);
			if ( !empty )
			{
				_nameText.text = Contract.ContractType;
				_contractIcon.sprite = ResourceStorage.Instance.Get<Sprite>(Contract.Icon).Asset;
				InitRewards();
			}

			_emptyDataObject.SetActive(empty);
			_stateText.text = Contract.State;
			_dataObject.SetActive(!empty);

			if ( !empty )
			{
				var cost = PlayerResources.Create(Contract.Cost);
				_costObject.Init(cost.GetResource("product"));
			}
			
			_speedUpButton.gameObject.SetActive(isActive);

			_timerObject.gameObject.SetActive(!empty && Contract.State != ContractModel.CONTRACT_FINISHED);
			updateSpeedUpCost();

			_startButton.gameObject.SetActive(contractReady);
			// Reads activeInHierarchy of the speed-up button, so this must stay after that button
			// is set; with the item activated earlier and an active parent chain, the value
			// follows isActive.
			_startButtonBlocked.gameObject.SetActive(
				!contractReady
				&& !empty
				&& Contract.State != ContractModel.CONTRACT_FINISHED
				&& !_speedUpButton.gameObject.activeInHierarchy
			);
			_startButton.interactable = contractReady;
			
			_collectRewardButton.gameObject.SetActive(Contract.State == ContractModel.CONTRACT_FINISHED);

			LayoutElement panel = GetComponent<LayoutElement>();
			// Example: an empty slot gets 100 for both preferred and minimum height, a filled one
			// 120.
			float minHeight = (empty==true) ? MIN_HEIGHT : MAX_HEIGHT;
			this.GetComponent<LayoutElement>().preferredHeight = minHeight;
			panel.minHeight = minHeight;
            // Raised after every visible rebuild, not when an empty slot is hidden.
            if (ContractDataUpdated != null)
                ContractDataUpdated();
		}

        private void ClearRewards()
		{
			// The predicate accepts every child, so all reward items from the previous rebuild are
			// removed.
			_rewardsParent.RemoveAllChildren(delegate(GameObject go)
				{
					return true;
				});
		}

		/// <summary>
		/// Sort comparison for rewards: a first argument without a resource, or with a hero part or
		/// boost consumable, sorts after; otherwise a second argument without a resource sorts
		/// after; resources follow their index in the player's ResourceOrder. Example: with order
		/// [gold, product], gold against product gives -1; a type missing from the list has index
		/// -1 and sorts before listed ones.
		/// </summary>
		private int Compare(ContractRewardResult first, ContractRewardResult second)
		{
			List<string> resourceOrder = _dataCenter.PlayerModel.Resources.ResourceOrder;

            if ( first.resource == null || first.heroPart != null || first.heroBoostConsumables != null )
            {
                return 1;
            }

            if ( second.resource == null )
            {
                return -1;
            }
          
			if ( first.resource.type == second.resource.type )
			{
				return 0;
			}

			if ( resourceOrder.IndexOf( first.resource.type ) > resourceOrder.IndexOf( second.resource.type ) )
			{
				return 1;
			}

			return -1;
		}

		private void InitRewards()
		{
            List<ContractRewardResult> rewardList = new List<ContractRewardResult>(Contract.OptionalReward.Length + 1);
            rewardList.Add(Contract.BaseReward);
            rewardList.AddRange(Contract.OptionalReward);
            rewardList.Sort(Compare);

            // The first reward after sorting fills the fixed base element, whichever reward it is;
            // every later reward gets a new RewardElement under _rewardsParent.
            bool isFirstItem = false;
            foreach(var r in rewardList)
            {
                if (!isFirstItem)
                {
                    _baseRewardElement.Init(_spritesMap.GetSprite(r.resource.type), r.resource.amount);

                    isFirstItem = true;
                }
                else
                {
                    var go = _rewardItemPrefab.InstantiateInParent<RewardElement>(_rewardsParent);

                    if (r.heroPart != null)
                    {
                        HeroDef def = _logic.Defs.heroes[r.heroPart.defId];
                        go.Init(def.smallIcon, r.heroPart.amount);
                    }

                    if (r.resource != null)
                    {
                        go.Init(_spritesMap.GetSprite(r.resource.type), r.resource.amount);
                    }

                    if (r.heroBoostConsumables != null)
                    {
                        HeroBoostConsumableDef def = _logic.Defs.heroBoostConsumables[r.heroBoostConsumables.id];
                        go.Init(def.icon, r.heroBoostConsumables.amount);
                    }
                }
            }
		}

        private void updateSpeedUpCost() {

            // Same three states as the speed-up button, so the price is refreshed only while that
            // button can show.
            if ( Contract.State == ContractModel.CONTRACT_PROCESSING 
                || Contract.State == ContractModel.CONTRACT_EMPTY 
                || Contract.State == ContractModel.CONTRACT_REPLACING 
            )
            {
                _speedUpCostText.text = Contract.GetSpeedUpCost().GetResource("real").ToString();
            }
        }

		private void UpdateTime()
		{
			switch(Contract.State)
			{
				case ContractModel.CONTRACT_EMPTY:
				case ContractModel.CONTRACT_REPLACING:
					// Remaining milliseconds are EndTime minus the logic clock, cast to long for
					// formatting.
					_emptyTimeLeftText.text = Converter.MsToFormatedString((long)(Contract.EndTime - _logic.TimeProvider.GetTime()), false, false);
					break;
				case ContractModel.CONTRACT_PROCESSING:
					_timeLeftText.text = Converter.MsToFormatedString((long)(Contract.EndTime - _logic.TimeProvider.GetTime()), false, false);
					break;
				case ContractModel.CONTRACT_READY:
				case ContractModel.CONTRACT_BLOCKED:
					// A contract that has not started shows its full Duration; a finished one
					// leaves the text as it was.
					_timeLeftText.text = Converter.MsToFormatedString(Contract.Duration, false, false);
					break;
				case ContractModel.CONTRACT_FINISHED:
					break;
			}
		}



		/// <summary>
		/// Runs per physics step so the timers and the speed-up price track the clock between model
		/// updates.
		/// </summary>
		private void FixedUpdate()
		{
			UpdateTime();

			updateSpeedUpCost();
		}

		public void ToggleHandler(bool on)
		{
			if (Toggled != null)
				Toggled(this, on);
		}
	}
}
