/*
 * Maps a battle report to how the GUI shows it in a log: a localization key for the title, icon
 * and sub-icon keys, a colour key and the prefab path for the detail view. Create picks a private
 * subclass from the report's type string and injects the report and shared logic, which every
 * property then reads on each access. Base properties take the icon from the target map cell's
 * definition, and the colour and sub-icon from the report's success flag. The clan-war subclasses
 * replace these with choices based on war points or on whether the player's own clan was the
 * aggressor.
 */
using System.Linq;
using Rambo.SharedLogic;
using Elravan.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Data
{
	public abstract class LogEventType 
	{
		/// <summary>
		/// Prefab paths handed out through ReportInfoPrefab, one per report layout; the player type
		/// switches between the plain and revenged ones.
		/// </summary>
		protected const string _battleReportInfoPrefab = "Gui/BattleReports/BattleReportInfo";
		protected const string _battleReportInfoNpcPrefab = "Gui/BattleReports/BattleReportInfoNpc";
		protected const string _battleReportClanWarBeginPrefab = "Gui/BattleReports/BattleReportClanWarBegin";
		protected const string _battleReportClanWarEndPrefab = "Gui/BattleReports/BattleReportClanWarEnd";
		protected const string _battleReportClanWarBattlePrefab = "Gui/BattleReports/BattleReportClanWarBattle";
		protected const string _battleReportInfoRevengedPrefab = "Gui/BattleReports/BattleReportInfoRevenged";

		/// <summary>
		/// Colour keys returned by Color; which one a report gets depends on each subclass's rule.
		/// </summary>
		protected const string _unselectedWin = "unselected_win";
		protected const string _unselectedFail = "unselected_fail";

		/// <summary>
		/// Both fields are set only by Create, after construction, so no property may be read from
		/// a subclass constructor.
		/// </summary>
		protected BattleReport _battleReport;
		/// <summary>
		/// Private, yet the nested subclasses can still read it, because nested types see their
		/// container's private members.
		/// </summary>
		private ISharedLogic _logic;
		
		/// <summary>
		/// Factory and only path that fills the fields. An unrecognized type string is logged and
		/// yields null, so callers must check the result; for example, a report of type "npc" gets
		/// SpawnEventType.
		/// </summary>
		public static LogEventType Create(BattleReport battleReport, ISharedLogic logic)
		{
			LogEventType reportType = null;
			switch (battleReport.type)
			{
				case "player":
					reportType = new PlayerLogEventType();
					break;
				case "npc":
					reportType = new SpawnEventType();
					break;
				case "clanWarBegin":
					reportType = new ClanWarStartEventType();
					break;
				case "clanWarEnd":
					reportType = new ClanWarEndEventType();
					break;
				case "clanWarBattleCarrier":
					reportType = new ClanBaseBattleEventType();
					break;
				case "clanWarBattleBase":
					reportType = new ClanMemberBattleEventType();
					break;
				default:
					Debug.LogError("unknown battle report type: " + battleReport);
					return null;
			}
			reportType._battleReport = battleReport;
			reportType._logic = logic;
			return reportType;
		}

		protected GlobalMapCellDef GetCellDef(BattleReport battleReport)
		{
			// A direct target cell id wins; otherwise the cell is looked up from the target map
			// id. Either path can yield null, and an id missing from the global map definitions
			// also leaves cell null, so callers get null rather than an exception.
			var cellId = battleReport.targetCellId ?? _logic.Queries.GetCellIdByMapId(battleReport.targetMapId);
			GlobalMapCellDef cell = null;
		
			if (cellId != null)
				_logic.Defs.globalMap.cells.TryGetValue(cellId, out cell);
			
			return cell;
		}

		public abstract string Label { get; }
		/// <summary>
		/// Default icon is the battleReportIcon of the target cell definition, or null when no cell
		/// is found; the player and NPC types fall back to their own keys on null.
		/// </summary>
		public virtual string IconKey  
		{
			get 
			{
				var cell = GetCellDef(_battleReport);
				
				if (cell != null)
				{
					return cell.battleReportIcon;
				}
				
				return null;
			}
		}
		
		/// <summary>
		/// A successful report gets the defeat sub-icon and an unsuccessful one gets none; the
		/// clan-war subclasses override this.
		/// </summary>
		public virtual string SubIconKey   
		{
			get 
			{
				return _battleReport.success ? "icon_defeat" : null;
			}
		}
		
		/// <summary>
		/// Default pairing maps success to the fail colour and failure to the win colour;
		/// ClanWarEndEventType overrides it with the opposite pairing.
		/// </summary>
		public virtual string Color
		{
			get 
			{
				return _battleReport.success ? _unselectedFail : _unselectedWin;
			}
		}
		public abstract string ReportInfoPrefab { get; }
		
		/// <summary>
		/// Reports of type "player"; the label key is built from the target type and the outcome.
		/// </summary>
		private class PlayerLogEventType : LogEventType
		{
			public override string Label
			{
				get
				{
					// For example, targetType "zone" with success true gives
					// "battle_report_title_zone_win".
					var result = "battle_report_title_" + _battleReport.targetType + "_" + (_battleReport.success ? "win" : "fail");
					return result;
				}
			}
			
			public override string IconKey
			{
				get 
				{
					var cellIconKey = base.IconKey;
					if (cellIconKey != null)
					{
						return cellIconKey;
					}
					
					// Reached only when the cell has no icon of its own. Each listed target type
					// maps to a fixed key, and unknown types are logged and get the headquarters
					// key.
					switch (_battleReport.targetType)
					{
						case "playerBase":  
							{
								return "headquarters";
							}
						
							case "zone":  
							{
								return "zone";
							}
						
							case "story":  
							{
								return "zone";
							}
						
							case "equip":  
							{
								return "equip";
							}
						
							case "mine":  
							{
								var cell = GetCellDef(_battleReport) as GlobalMapCellMineDef;
								
								if (cell != null)
								{
									// Takes the first entry of the mine's rate collection in its
									// enumeration order, so the icon follows that first resource;
									// an empty collection makes First throw.
									var max = cell.rate.First(pair => true);
									switch (max.Key)
									{
										case "wood":  
											{
												return "sawmill";
											}
										
											case "stone":  
											{
												return "quarry";
											}
										
											case "iron":  
											{
												return "mine";
											}
										
										default:
											break;
									}
								}
								
								// A non-mine cell, or a resource outside the three listed, falls
								// through to this key.
								return "headquarter";
							}
						
						default:
							Debug.LogError("Unknown type " + _battleReport.targetType);
							break;
					}
					
					return "headquarters";
				}
			}

			public override string ReportInfoPrefab
			{
				get 
				{
					// A report flagged as a successful revenge uses the revenged layout.
					if ( _battleReport.successfullRevenge == true )
						return _battleReportInfoRevengedPrefab;
					else
						return _battleReportInfoPrefab;
				}
			}
		}
		
		/// <summary>
		/// Reports of type "npc": the same label and icon rules as the player type, but always the
		/// NPC layout.
		/// </summary>
		private class SpawnEventType : LogEventType
		{
			public override string Label
			{
				get 
				{
					var result = "battle_report_title_" + _battleReport.targetType + "_" + (_battleReport.success ? "win" : "fail");
					return result;
				}
			}
			
			public override string IconKey
			{
				get 
				{
					var cellIconKey = base.IconKey;
					if (cellIconKey != null)
					{
						return cellIconKey;
					}
					
					switch (_battleReport.targetType)
					{
						case "playerBase":  
							{
								return "headquarters";
							}
						
						case "zone":  
							{
								return "zone";
							}
						
						case "story":  
							{
								return "zone";
							}
						
						case "equip":  
							{
								return "equip";
							}
						
						case "mine":  
							{
								var cell = GetCellDef(_battleReport) as GlobalMapCellMineDef;
								
								if (cell != null)
								{
									var max = cell.rate.First(pair => true);
									switch (max.Key)
									{
										case "wood":  
											{
												return "sawmill";
											}
										
										case "stone":  
											{
												return "quarry";
											}
										
										case "iron":  
											{
												return "mine";
											}
										
										default:
											break;
									}
								}
								
								return "headquarter";
							}
						
						default:
							Debug.LogError("Unknown type " + _battleReport.targetType);
							break;
					}
					
					return "headquarters";
				}
			}
			
			public override string ReportInfoPrefab
			{
				get 
				{
					return _battleReportInfoNpcPrefab;
				}
			}
		}
		
		/// <summary>
		/// Start of a clan war: fixed label, clan icon, win colour and no sub-icon, whatever the
		/// report's outcome.
		/// </summary>
		private class ClanWarStartEventType : LogEventType
		{
			public override string Label
			{
				get 
				{
					return "battle_report_cell_clan_war_begin";
				}
			}

			public override string IconKey
			{
				get 
				{
					return "clan";
				}
			}
			
			public override string ReportInfoPrefab
			{
				get 
				{
					return _battleReportClanWarBeginPrefab;
				}
			}
			
			public override string Color
			{
				get 
				{
					return _unselectedWin;
				}
			}
			
			public override string SubIconKey
			{
				get 
				{
					return null;
				}
			}
		}
		
		private class ClanWarEndEventType : LogEventType
		{
			public override string Label
			{
				get 
				{
					// Equal war points on both sides mean a draw. This is checked before the
					// success flag, so a draw never reads as a win or a loss.
					if (_battleReport.clanWarInfo1.warPoint == _battleReport.clanWarInfo2.warPoint)
					{
						return "battle_report_cell_clan_war_end_draw";
					}
					
					return _battleReport.success ? "battle_report_cell_clan_war_end_win" : "battle_report_cell_clan_war_end_fail";
				}
			}

			public override string IconKey
			{
				get 
				{
					return "clan";
				}
			}
			
			public override string SubIconKey
			{
				get 
				{
					// Sub-icon appears only for a decided war; a draw shows none.
					if (_battleReport.clanWarInfo1.warPoint != _battleReport.clanWarInfo2.warPoint)
					{
						return _battleReport.success ? "icon_win" : "icon_defeat";
					}
					
					return null;
				}
			}
			
			public override string ReportInfoPrefab
			{
				get 
				{
					return _battleReportClanWarEndPrefab;
				}
			}
			
			public override string Color
			{
				get 
				{
					// Unlike the base pairing, success here gives the win colour.
					return _battleReport.success ? _unselectedWin : _unselectedFail;
				}
			}
		}
		
		/// <summary>
		/// Reports of type "clanWarBattleCarrier"; every choice hinges on whether the aggressor
		/// clan is the player's own clan.
		/// </summary>
		private class ClanBaseBattleEventType : LogEventType
		{
			public override string Label
			{
				get 
				{
					if (_battleReport.aggressorClanId == _logic.Data.self.clanId)
					{
						// With the own clan attacking, success means the enemy carrier was killed
						// and failure that it was hurt; otherwise the same split applies to the
						// player's own carrier.
						return _battleReport.success ? "battle_report_cell_kill_enemy_carrier" : "battle_report_cell_hurt_enemy_carrier";
					}
					else
					{
						return _battleReport.success ? "battle_report_cell_kill_our_carrier" : "battle_report_cell_hurt_our_carrier";
					}
				}
			}

			public override string IconKey
			{
				get 
				{
					return _battleReport.aggressorClanId == _logic.Data.self.clanId ? "clan_enemy" : "clan_own";
				}
			}
			
			public override string ReportInfoPrefab
			{
				get 
				{
					return _battleReportClanWarBattlePrefab;
				}
			}
			
			public override string Color
			{
				get 
				{
					// The own clan as aggressor always gets the win colour, whatever the outcome.
					return _battleReport.aggressorClanId == _logic.Data.self.clanId ? _unselectedWin : _unselectedFail;
				}
			}
		}
		
		/// <summary>
		/// Reports of type "clanWarBattleBase"; the label and icon depend only on who attacked, not
		/// on the outcome.
		/// </summary>
		private class ClanMemberBattleEventType : LogEventType
		{
			public override string Label
			{
				get 
				{
					return _battleReport.aggressorClanId == _logic.Data.self.clanId ? "battle_report_cell_hurt_enemy_base" : "battle_report_cell_hurt_our_base";
				}
			}

			public override string IconKey
			{
				get 
				{
					return _battleReport.aggressorClanId == _logic.Data.self.clanId ? "zone" : "headquarters";
				}
			}

			public override string ReportInfoPrefab
			{
				get 
				{
					return _battleReportClanWarBattlePrefab;
				}
			}
			
			public override string Color
			{
				get 
				{
					var aggressor = _battleReport.aggressorClanId == _logic.Data.self.clanId;
					var success = _battleReport.success;
						
					// Win colour when aggressor and success agree: an own attack that succeeded,
					// or an enemy attack that failed. For example, an enemy aggressor with success
					// true gives the fail colour.
					return (aggressor && success) || (!aggressor && !success) ? _unselectedWin : _unselectedFail;
				}
			}
		}
	}
}
