using System;
using System.Linq;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Models;
using Elravan.Gui;
using UnityEngine;

namespace Rambo.Tools
{
	/// <summary>
	/// This tool is used for equipping, upgrading or building actions.
	/// Uses for proccessing resources issues: deficit of resourses, user dont have free builders and/or store is full.
	/// </summary>
	public class ResourceSpendTool
	{
		public delegate void Callback(bool resourcesEnough, bool hasFreeBuilders);

		/// <summary> Which resources are required int this action. </summary>
		private PlayerResources[] _costs;

		/// <summary>
		/// Manager of gui. needs for ProcessResourcesOperation method.
		/// </summary>
		private GuiManager _guiManager;

		/// <summary> Available resources. </summary>
		private PlayerResources _resources;

		/// <summary>
		/// Query to server, if it is necessary we will spent real for additional needed resources.
		/// </summary>
		private Func<PlayerResources, PlayerResources> _realCostQuery;

		/// <summary>
		/// True: Validate() was called. Else false.
		/// </summary>
		private bool _validated;

		/// <summary>
		/// Contains real price of the fastest speed up if user want to equip, upgrade or build
		/// something and dont have free builders.
		/// </summary>
		PlayerResources _cheapestSpeedUpCost;

		/// <summary>
		/// Resource amount which is absent for attempted operation.
		/// </summary>
		PlayerResources _deficitResources;

		/// <summary>
		/// Real cost of:
		///		1) speed up
		///		2) store(s) for needed resource
		///		3) real usage fot additional resources.
		/// </summary>
		PlayerResources _sumCost;

		IMapItemModel _cheapestSpeedUpModel;

		public ResourceSpendTool(PlayerResources cost, GuiManager guiManager, PlayerResources resources, Func<PlayerResources, PlayerResources> query) :	this(new[] { cost }, guiManager, resources, query)
		{
		}

		public ResourceSpendTool(PlayerResources[] costs, GuiManager guiManager, PlayerResources resources, Func<PlayerResources, PlayerResources> query = null)
		{
			_costs = costs;
			_guiManager = guiManager;
			_realCostQuery = query;
			_resources = resources;
			_sumCost = new PlayerResources();
			_validated = false;
		}
		
		public bool HasFreeBuilders { get; private set; }

		public bool CanBuyBuilder { get; private set; }

		public bool ResourcesEnough { get; private set; }

		/// <summary>
		/// Creates instance and executes target action or asks player to buy some stuff.
		/// </summary>
		public static void Process(PlayerResources cost, GuiManager guiManager, Func<PlayerResources, PlayerResources> query, PlayerResources resources, Callback callback, System.Action shopEnterCallback = null)
		{
			// This overload skips the builder check, so no MapModel is needed.
			Process(new[] { cost }, false, guiManager, query, null, resources, callback, shopEnterCallback);
		}

		public static void Process(PlayerResources cost, bool checkBuilders, GuiManager guiManager, Func<PlayerResources, PlayerResources> query, MapModel mapModel, PlayerResources resources, Callback callback, System.Action shopEnterCallback = null)
		{
			Process(new [] {cost}, checkBuilders, guiManager, query,mapModel,resources,callback,shopEnterCallback);
		}

		/// <summary>
		/// When Validate passes, the callback runs at once with (true, true). Otherwise it runs
		/// only from the dialog's OK, with the flags Validate set.
		/// </summary>
		public static void Process(PlayerResources[] costs, bool checkBuilders, GuiManager guiManager, Func<PlayerResources, PlayerResources> query, MapModel mapModel, PlayerResources resources, Callback callback, System.Action shopEnterCallback = null)
		{
			ResourceSpendTool tool = new ResourceSpendTool(costs, guiManager, resources, query);
			if (tool.Validate(checkBuilders, mapModel))
			{
				callback.Invoke(true, true);
			}
			else
			{
				var okDialog = tool.InitDialog();
				if (okDialog != null)
				{
					okDialog.OnOkCallback += delegate
					{
						callback.Invoke(tool.ResourcesEnough, tool.HasFreeBuilders);
					};
				}
				if (shopEnterCallback != null)
				{
					okDialog.OnShopEntered += shopEnterCallback;
				}
			}
		}

		/// <summary>
		/// Checks are we have requested resources, free builders and enough place to store items.
		/// After that call this to get cumullative cost.
		/// </summary>
		/// <returns>Does user have all he needs?</returns>
		public bool Validate(bool checkBuilders, MapModel mapModel = null)
		{
			// With the builder check off, builders count as free.
			if (!checkBuilders)
				HasFreeBuilders = true;
			else
			{
				// With checkBuilders set, mapModel is required.
				if (mapModel == null)
					throw new Exception("MapModel should be defined here!");
				HasFreeBuilders = mapModel.HasFreeBuilders;
				BuildersBaseModel builderBase = mapModel.GetMapItems<BuildersBaseModel>().FirstOrDefault();
				// A builder can be bought only if a BuildersBaseModel exists and is upgradable.
				CanBuyBuilder = builderBase != null && builderBase.IsUpgradable;
				if (!HasFreeBuilders)
				{
					// If no speed-up is found, _cheapestSpeedUpCost stays null and onClose does
					// not speed anything up.
					if (mapModel.GetCheapestSpeedUp("real", out _cheapestSpeedUpModel, out _cheapestSpeedUpCost))
					{
						// add this to sum cost
						_sumCost += _cheapestSpeedUpCost;
					}
				}
			}

			this.ResourcesEnough = this._resources.IsEnough(_costs, out _deficitResources);
			if (!ResourcesEnough)
			{
				// user without real? or he have only a few premium
				// this will check his capability to 'real spend' to get missing resource
				if (_realCostQuery != null)
				{
					// Without a query, the deficit adds nothing to _sumCost.
					_sumCost += _realCostQuery(_deficitResources);
				}
			}
			_validated = true;
			return HasFreeBuilders && ResourcesEnough;
		}

		/// <summary>
		/// Creates appropriate dialog for resolving resource deficit issue.
		/// </summary>
		public SimpleDialog InitDialog()
		{
			// Returns null until Validate has run, because the flags and _sumCost come from it.
			if (!_validated)
			{
				Debug.LogError("Try to call InitDialog before Validate");
				return null;
			}

			// all ok, do nothing - SHOULD NEVER happen
			if (HasFreeBuilders && ResourcesEnough)
				return null;

			// Runs on OK. It speeds up the cheapest item only when builders were lacking and a
			// speed-up was found.
			Action onClose = () =>
			{
				if (!HasFreeBuilders && _cheapestSpeedUpCost != null)
				{
					_cheapestSpeedUpModel.SpeedUp();
				}
			};

			// Only resources are missing: an OK dialog shows the real price and the deficit.
			if (!ResourcesEnough && HasFreeBuilders)
			{
				int price = _sumCost.GetResource("real");
				SimpleDialog okDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Dialog, false);
				okDialog.InitOkDialogWithArgs("real_usage_dialog_label", "res_required_dialog_question",
					price.ToString(), price);
				okDialog.InitCostCheck(_sumCost);
				okDialog.InitResView(_deficitResources, "real");
				okDialog.OnOkCallback += onClose;
				return okDialog;
			}

			// Builders are missing. When a builder can be bought, the speed-up dialog gets an
			// extra button that opens the premium market at builders.
			if (CanBuyBuilder)
			{
				//for premium shop
				return SpeedupDialog.Show(_guiManager, new StringsEntry("speed_up_dialog_label", "upgrade_speed_up_dialog_question", _cheapestSpeedUpModel.MapItemDef.name),
							_sumCost, onClose, new ButtonEntry("add_builders_button", "builder"), () =>
							{
							var marketController = _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen);
							marketController.Init(MarketType.Premium, "builders_base_name");
							});
			}
			else{
				return SpeedupDialog.Show(_guiManager, new StringsEntry("speed_up_dialog_label", "upgrade_speed_up_dialog_question", _cheapestSpeedUpModel.MapItemDef.name),
							_sumCost, onClose);
				}
			}
		}
	}
