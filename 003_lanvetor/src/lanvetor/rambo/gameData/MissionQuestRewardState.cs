/*
 * Holds the reward of a mission quest, filled once from a server object. resource, chest and
 * heroPart are each set only when their key exists and stay null otherwise. There is no Dispatch
 * and there are no events, so a change arrives as a whole new object; MissionQuestState.Dispatch
 * builds a fresh one when reward changes.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The reward rolled for a mission quest: a resource, a chest or hero parts, each present only when its key exists.
	/// </summary>
	public class MissionQuestRewardState {
		public MissionQuestRewardState(object value) {
			if (global::haxe.root.Reflect.hasField(value, "resource")) {
				// resource is read into the MissionQuestRewardLevelData_resource type from
				// defData.
				this._resource = new global::lanvetor.rambo.defData.MissionQuestRewardLevelData_resource(global::haxe.lang.Runtime.getField(value, "resource", 312499406, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "chest")) {
				// chest is kept as text.
				this._chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
				// heroPart is wrapped in its own view type.
				this._heroPart = new global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
		}
		
		
		protected global::lanvetor.rambo.defData.MissionQuestRewardLevelData_resource _resource;
		
		public global::lanvetor.rambo.defData.MissionQuestRewardLevelData_resource resource {
			get {
				return this._resource;
			}
		}
		
		
		protected string _chest;
		
		public string chest {
			get {
				return this._chest;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart _heroPart;
		
		public global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart heroPart {
			get {
				return this._heroPart;
			}
		}
		
		
	}
}
