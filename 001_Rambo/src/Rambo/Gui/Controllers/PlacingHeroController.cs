/*
 * Moves a hero between places from the GUI: base, mine, carrier, training ground squad or storage.
 * PlaceHero is the entry point. It handles selection, refocuses on a hero already at the target,
 * checks death and slot limits, then adds the hero directly, shows a dialog or hands off to
 * OnChangeHeroPlace. That method sends map targets to AddHeroOnBase, which spawns a HeroTool at a
 * free spot near the screen centre, and sends squad targets to FinishHeroPlacement, which asks for
 * confirmation when the hero is busy elsewhere. LookAtHero moves the camera, changing game state
 * first when the hero is on another map.
 */
using System;
using Elravan.Gui;
using Elravan.SharedLogic;
using Elravan.Locale;
using Elravan.Rambo.Resources;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Views;
using lanvetor.rambo.gameData;
using UnityEngine;
using System.Linq;
using Rambo;
using lanvetor.rambo.defData;
using lanvetor.rambo.clanData;
using Hero = lanvetor.rambo.gameData.Hero;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers
{
	public static class PlacingHeroController
	{
		public static void PlaceHero(
			ISharedLogic sharedLogic, 
			DataCenter dataCenter, 
			GuiManager guiManager,
			int heroId, 
			HeroActionData heroActionData, 
			HeroActionData targetHeroActionData,
			Action<int> onHeroSelect,
			Action onClose)
		{
			// In selection mode nothing moves; the hero id goes to the callback, if one is given.
			if (targetHeroActionData.Type == HeroActionType.Select)
			{
				if (onHeroSelect != null)
					onHeroSelect(heroId);
				return;
			}

			// The hero already stands at the target: both on the base of the same map, both in the
			// mine of the same map, both on the carrier, or both in the same squad. The camera
			// just goes to the hero and the window closes.
			if ((targetHeroActionData.Type == HeroActionType.Base &&
			     heroActionData.Type == HeroActionType.Base &&
			     heroActionData.MapId == targetHeroActionData.MapId)
			    || (targetHeroActionData.Type == HeroActionType.Mine &&
				    heroActionData.Type == HeroActionType.Mine &&
				    heroActionData.MapId == targetHeroActionData.MapId)
			    || (targetHeroActionData.Type == HeroActionType.Carrier &&
				    heroActionData.Type == HeroActionType.Carrier)
			    || (heroActionData.SquadId != null && targetHeroActionData.SquadId == heroActionData.SquadId))
			{
				LookAtHero(sharedLogic, dataCenter, heroId, heroActionData);
				onClose();
				return;
			}

			var isPrimaryMap = dataCenter.MapModel.IsPrimaryOwnedMap();

			// Carrier targets count only the current user: 1 if the clan's hero table holds the
			// user's id, otherwise 0. Every other target counts the heroPlace items on the current
			// map.
			var heroPlaceModel = targetHeroActionData.Type == HeroActionType.Carrier;
			int currentHeroesCount = 0;
			if (heroPlaceModel)
			{
				if (sharedLogic.Clan != null &&
					sharedLogic.Clan.heroes != null &&
					sharedLogic.Clan.heroes.ContainsKey(sharedLogic.Data.self.userId))
					currentHeroesCount = 1;
			}
			else
				currentHeroesCount = dataCenter.MapModel.GetMapItemsCount("heroPlace");

			// The limit is the heroPlace item limit on the primary owned map. Elsewhere it is the
			// mine cell's heroLimit when a cell id is given, 1 for the carrier, and otherwise it
			// stays 0.
			var maxHeroesCount = 0;
			if (isPrimaryMap)
				maxHeroesCount = dataCenter.MapModel.GetMapItemsLimit("heroPlace");
			else
				if (targetHeroActionData.CellId != null)
					maxHeroesCount = ((GlobalMapCellMineDef) sharedLogic.Defs.globalMap.cells[targetHeroActionData.CellId]).heroLimit;
				else
					if (heroPlaceModel)
						maxHeroesCount = 1;
				
			if (targetHeroActionData.Type == HeroActionType.Base ||
				targetHeroActionData.Type == HeroActionType.Mine || 
				targetHeroActionData.Type == HeroActionType.Carrier)
			{
				// Dead heroes can't take a map slot; squad and free targets skip this check.
				if (dataCenter.HeroesModel.Heroes[heroId].Dead)
				{
					guiManager.ShowAlert(Locale.TryGet("hero_dead"));
					return;
				}

				// The target is full. For example, with 3 of 3 slots used on the primary map, the
				// code asks which headquarters level a 4th slot needs; if that is above the
				// current level, the player is offered the upgrade instead.
				if (currentHeroesCount >= maxHeroesCount)
				{
					if (isPrimaryMap)
					{
						var requiredLevel = dataCenter.MapModel.GetRequiredHeadquartersLevel("heroPlace", maxHeroesCount + 1);
						var currentLevel = dataCenter.MapModel.HeadquartersLevel;
						if (requiredLevel > currentLevel && dataCenter.MapModel.IsPrimaryOwnedMap())
						{
							onClose();
							var upgradeDialog = guiManager.Show<SimpleDialog>(DisplayMode.Modal);
							upgradeDialog.InitYesNoDialogWithArgs(
								"max_hero_placed_label", 
								"not_enough_hero_place_upgradable", 
								"goto_button", 
								"cancel_button",
								requiredLevel + 1);
							// Yes opens the speed-up dialog when the headquarters is already in
							// its upgrade state, and the upgrade dialog otherwise.
							upgradeDialog.OnYesCallback += () =>
							{
								var headquartersModel = dataCenter.MapModel.HeadquartersModel;
								if (headquartersModel.State.stateId == "upgrade")
								{
									SpeedupDialog.Show(
										guiManager,
										new StringsEntry("speed_up_dialog_label", "upgrade_speed_up_dialog_question", headquartersModel.MapItemDef.name),
										headquartersModel.TickingStateInfo.GetSpeedUpCost(),
										headquartersModel.SpeedUp);
								}
								else
								{
									var popup = guiManager.Show<UpgradeDialog>(DisplayMode.Modal);
									popup.Init(dataCenter.MapModel.HeadquartersModel);
								}
							};
							return;
						};
					}
					else
						if (heroPlaceModel)
					{
						var infopopup = guiManager.Show<SimpleDialog>(DisplayMode.Modal);
						infopopup.InitOkDialog("max_hero_placed_label", "not_enough_hero_place_carrier", "ok_button");
						return;
					}
					else
					{
						// A full target off the primary map that is not the carrier becomes a
						// change of place, and the target's ReplacingHeroId is passed along as the
						// hero to replace.
						OnChangeHeroPlace(
							sharedLogic, 
							dataCenter, 
							guiManager, 
							heroActionData, 
							targetHeroActionData, 
							heroId,
							targetHeroActionData.ReplacingHeroId);
						onClose();
						return;
					}

					// Reached only on the primary map when the next slot needs no higher
					// headquarters level than the current one.
					guiManager
						.Show<SimpleDialog>(DisplayMode.Modal)
						.InitOkDialog("max_hero_placed_label", "not_enough_hero_place", "ok_button");
					return;
				}
			}

			// A free hero needs no confirmation. Map targets get a HeroTool, and squad targets get
			// the command at once, with the camera moving to the training ground slot.
			if (heroActionData.Type == HeroActionType.Free)
			{
				if (targetHeroActionData.Type == HeroActionType.Base ||
					targetHeroActionData.Type == HeroActionType.Mine || 
					targetHeroActionData.Type == HeroActionType.Carrier)
				{
					if (currentHeroesCount < maxHeroesCount)
					{
						AddHeroOnBase(sharedLogic, heroActionData, targetHeroActionData, dataCenter, guiManager, heroId);
						onClose();
					}
				}
				else
				if (targetHeroActionData.Type == HeroActionType.Squad)
				{
					// A squad target must carry its squad id; without one, an exception is thrown.
					if (!targetHeroActionData.SquadId.HasValue)
						throw new Exception("targetHeroActionData.Type == Squad but SquadId is null");

					var squadId = targetHeroActionData.SquadId.Value;
					sharedLogic.Commands.AddHeroToTrainingGround(squadId, heroId);
					var squad = dataCenter.MapModel.GetMapItem<TrainingGroundModel>(squadId);
					if (squad != null)
					{
						var pos = dataCenter.LocationView.LevelData.GetSlotPosition(squad.SlotId).position;
						CameraManager.Instance.SetLookPoint(pos);
					}
					else
						UnityEngine.Debug.LogError("Can't find TrainingGroundModel with id : " + squadId);
					
					onClose();
				}
			}
			else if (heroActionData.Type == HeroActionType.Carrier)
			{
				var canRemoveHero = dataCenter.ClanManager.GetSelfMapRestriction().CanRemoveCarrierHeroes(true);
				if (!canRemoveHero)
				{
					var noPermissionPopup = guiManager.Show<SimpleDialog>(DisplayMode.Modal);
					string buttonLabel;
					Action buttonCallback;
					if (IsClanWarHeroDead(sharedLogic))
					{
						buttonLabel = "close_button";
						buttonCallback = onClose;
					}
					else
					{
						buttonLabel = "goto_button";
						buttonCallback = () =>
						{
							LookAtHero(sharedLogic, dataCenter, heroId, heroActionData);
							onClose();
						};
					}
					noPermissionPopup.InitOkDialogWithArgs(
						"hero_locked_during_war_title", 
						"hero_locked_during_war", 
						buttonLabel,
						Converter.MsToFormatedString(dataCenter.ClanManager.GetWarEndTimeLeft(), false, false));
					noPermissionPopup.OnOkCallback += buttonCallback;
				}
				else
				{
					OnChangeHeroPlace(
						sharedLogic,
						dataCenter, 
						guiManager, 
						heroActionData, 
						targetHeroActionData, 
						heroId);
					onClose();
				}
			}
			else
			{
				// Heroes already placed elsewhere go through OnChangeHeroPlace.
				OnChangeHeroPlace(
					sharedLogic,
					dataCenter, 
					guiManager, 
					heroActionData, 
					targetHeroActionData, 
					heroId);
				onClose();
			}
		}

		/// <summary>
		/// Final step of a placement. A free hero is placed at once. A hero busy elsewhere first
		/// gets a Yes/No dialog naming it: Yes goes to its current place, and No moves it to
		/// storage and then places it.
		/// </summary>
		public static void FinishHeroPlacement(
			ISharedLogic sharedLogic, 
			DataCenter dataCenter, 
			GuiManager guiManager,
			HeroActionData currentHeroActionData,
			HeroActionData targetHeroActionData,
			int heroId,
			bool isOutside,
			TrainingGroundView tgView,
			Vector3 position,
			int? replacingHeroId,
			MapItemLocation mapItemLocation = null)
		{
			var heroModel = sharedLogic.Data.self.heroes[heroId];

			// The target is picked in order: a map item location when placing inside and one is
			// given, else the training ground view, else the squad from the target data. If none
			// of these applies, or guiManager is null, no placement command is sent.
			Action placeHeroOnMap = () =>
			{
				// The displaced hero goes to storage only when the new one is placed, just before
				// it, so the slot count does not go over the limit.
				if (replacingHeroId != null)
				{
					guiManager.ShowAlert(Locale.TryGet("change_hero_mine"));
					sharedLogic.Commands.MoveHeroToStorage(replacingHeroId.Value);
				}

				if (guiManager != null)
				{
					if (!isOutside && mapItemLocation != null)
					{
						mapItemLocation.PlaceHero(heroId, (int)position.x, (int)position.z);
					}
					else
					if (tgView != null)
					{
						sharedLogic.Commands.AddHeroToTrainingGround(tgView.BuildingId, heroId);
					}
					else
					{
						if (targetHeroActionData.SquadId != null && 
						    targetHeroActionData.Type == HeroActionType.Squad)
						{
							sharedLogic.Commands.AddHeroToTrainingGround(targetHeroActionData.SquadId.Value, heroId);
						}
					}
				}
			};

			if (currentHeroActionData.Type == HeroActionType.Free)
			{
				placeHeroOnMap();
				return;
			}
			
			var anotherHeroDef = sharedLogic.Defs.heroes[heroModel.defId];
			// Base is the fallback key for any type the switch doesn't list.
			var notificationKey = string.Empty;

			notificationKey = "change_hero_base_place";

			switch (currentHeroActionData.Type)
			{
				case HeroActionType.Base:
					notificationKey = "change_hero_base_place";
					break;
				case HeroActionType.Squad:
					notificationKey = "change_hero_training_place";
					break;
				case HeroActionType.Mine:
					notificationKey = "change_hero_mine_place";
					break;
				case HeroActionType.Carrier:
					notificationKey = "change_hero_carrier_place";
					break;
			}

			var confirmDialog = guiManager.Show<SimpleDialog>(DisplayMode.Modal);
			confirmDialog.InitYesNoDialogWithArgs(
				"hero_already_busy_label",
				notificationKey,
				"goto_button",
				"change_hero_place_button",
				Locale.TryGet(anotherHeroDef.name));

			confirmDialog.OnYesCallback += () =>
			{
				LookAtHero(sharedLogic, dataCenter, heroId, currentHeroActionData);

				confirmDialog.OnClose();
			};

			// Storage frees the hero from its current place before the new placement command is
			// sent.
			confirmDialog.OnNoCallback += () =>
			{
				sharedLogic.Commands.MoveHeroToStorage(heroId);
				placeHeroOnMap();

				confirmDialog.OnClose();
			};
		}

		/// <summary>
		/// True only when the clan, its war and the war's dead list all exist and the list holds
		/// the current user's id.
		/// </summary>
		private static bool IsClanWarHeroDead(ISharedLogic logic)
		{
			return logic.Clan != null && 
				logic.Clan.war != null && 
				logic.Clan.war.deadHeroes != null &&
				logic.Clan.war.deadHeroes.ContainsKey(logic.Data.self.userId);
		}

		private static void LookAtHero(ISharedLogic sharedLogic, DataCenter dataCenter, int heroId, HeroActionData actionData)
		{
			// Null data throws; a free hero only logs a warning, since it has no place to look at.
			if (actionData == null)
				throw new ArgumentNullException("actionData");
			
			if (actionData.Type == HeroActionType.Free)
			{
				UnityEngine.Debug.LogWarning("Can't LookAtHero in Free state : " + heroId);
				return;
			}

			var curHero = dataCenter.HeroesModel.Heroes[heroId].Data;

			if (actionData.Type == HeroActionType.Base ||
				actionData.Type == HeroActionType.Mine || 
				actionData.Type == HeroActionType.Carrier)
			{
				if (curHero.mapItemId == null)
					throw new Exception("mapItemId is null for hero : " + heroId);

				// The camera move is wrapped in an action so it can run as a callback after a
				// state change to another map.
				var lookAtMapItem = new System.Action(() =>
				{
					var item = dataCenter.MapModel.GetMapItem<HeroPlaceModel>(curHero.mapItemId.Value);
					var look = new UnityEngine.Vector3(item.Coords.x, 0, item.Coords.y);
					CameraManager.Instance.SetLookPoint(look);
					dataCenter.MapView.GetMapItemView(curHero.mapItemId.Value).SetSelected();
				});

				// When the hero is on another map, a mine is reached through its cell id and a
				// base by returning home; the look runs as their callback.
				if (actionData.MapId != null && actionData.MapId != sharedLogic.Data.map.id)
				{
					if (actionData.Type == HeroActionType.Mine)
					{
						var cellId = sharedLogic.Queries.GetCellIdByMapId(actionData.MapId);
						GameStateManager.GoToMine(actionData.MapId, cellId, lookAtMapItem);
					}
					else if (actionData.Type == HeroActionType.Base)
					{
						GameStateManager.ReturnHome(lookAtMapItem);
					}
				}
				else if (actionData.MapId == null && sharedLogic.Clan != null && sharedLogic.Clan.heroes != null
				         && sharedLogic.Clan.heroes.Any(h => h.Value.mapItemId == actionData.MapItemId))
				{
					GameStateManager.GoToOurCarrier(lookAtMapItem);
				}
				else
				{
					lookAtMapItem();
				}
			}
			else if (actionData.Type == HeroActionType.Squad)
			{
				var groundId = actionData.SquadId.Value;
				var lookAtSquad = new Action(() =>
				{
					var tg = dataCenter.MapModel.GetMapItem<TrainingGroundModel>(groundId);
					var pos = dataCenter.LocationView.LevelData.GetSlotPosition(tg.SlotId).position;
					CameraManager.Instance.SetLookPoint(pos);
					dataCenter.MapView.GetMapItemView(groundId).SetSelected();
				});

				// Training grounds are looked up on the primary owned map, so from anywhere else
				// the game returns home before looking.
				if (dataCenter.MapModel.IsPrimaryOwnedMap())
				{
					lookAtSquad();
				}
				else
				{
					GameStateManager.ReturnHome(lookAtSquad);
				}
			}
		}

		/// <summary>
		/// Dispatches by target. Map targets go through AddHeroOnBase and a HeroTool. A squad
		/// target with an id goes straight to FinishHeroPlacement with no location, no view and a
		/// zero position, so its squad branch sends the command. A squad target without an id does
		/// nothing.
		/// </summary>
		private static void OnChangeHeroPlace(
			ISharedLogic sharedLogic,
			DataCenter dataCenter, 
			GuiManager guiManager,
			HeroActionData currentHeroActionData, 
			HeroActionData targetHeroActionData,
			int heroId,
			int? replacingHeroId = null)
		{
			UnityEngine.Debug.Log("OnChangeHeroPlace : " + targetHeroActionData.Type + " Hero Id : " + heroId);

			if (targetHeroActionData.Type == HeroActionType.Base ||
				targetHeroActionData.Type == HeroActionType.Mine || 
				targetHeroActionData.Type == HeroActionType.Carrier)
			{
				AddHeroOnBase(sharedLogic, currentHeroActionData, targetHeroActionData, dataCenter, guiManager, heroId, replacingHeroId);
			}
			else if (targetHeroActionData.Type == HeroActionType.Squad)
			{
				if (targetHeroActionData.SquadId.HasValue)
					FinishHeroPlacement(sharedLogic, dataCenter, guiManager, currentHeroActionData, targetHeroActionData, heroId,
						false, null, Vector3.zero, replacingHeroId);
			}
		}

		/// <summary>
		/// Spawns a MapItemBase object under the common parent and puts it at the nearest free rect
		/// to the ground point under the screen centre, or to the origin if nothing is hit. The
		/// camera follows it, and the attached HeroTool receives all the placement data, including
		/// the hero to replace.
		/// </summary>
		private static void AddHeroOnBase(
			ISharedLogic sharedLogic, 
			HeroActionData currentHeroActionData,
			HeroActionData targetHeroActionData,
			DataCenter dataCenter,
			GuiManager guiManager,
			int heroId,
			int? replacingHeroId = null)
		{
			var mapItemPrefab = UnityEngine.Resources.Load<GameObject>("Common/MapItemBase");
			var mapItemBase = UnityEngine.Object.Instantiate(mapItemPrefab) as GameObject;
			GameObjectManager.Instance.MoveToParent(GoType.Common, mapItemBase.transform);

			var collisionPoint = CameraManager.Instance.GetGroundCollision(new Vector2(Screen.width / 2f, Screen.height / 2f));

			Vector2 freeSpace;
			var hasFreeSpace = dataCenter.MapModel.TryGetNearestFreeRect(
				Converter.Vector3ToVector2(collisionPoint.HasValue ? collisionPoint.Value : Vector3.zero), 1, out freeSpace);

			if (!hasFreeSpace)
			{
				UnityEngine.Debug.LogWarning("No free space to position hero");
			}

			mapItemBase.transform.position = Converter.Vector2ToVector3(freeSpace); 
			CameraManager.Instance.SetLookPoint(mapItemBase.transform.position);

			var tool = mapItemBase.AddComponent<HeroTool>();
			tool.Init(
				heroId,
				dataCenter,
				currentHeroActionData,
				targetHeroActionData,
				sharedLogic,
				guiManager,
				replacingHeroId);
		}
	}
}
