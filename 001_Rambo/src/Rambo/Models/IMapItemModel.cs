/*
 * Contract for a placed map item model. It exposes definition, level, coordinates, slot and state
 * data, and raises events when state, build completion, damage state, coords, level, upgrade
 * status or bounds change. It also offers build, upgrade, move, speed-up and abort actions. Timers
 * are read through two ITickingStateInfo views, and cost queries return PlayerResources. Holders
 * release it through IDisposable.
 */
using System;
using rambo.battle.skills;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using rambo.battle;


namespace Rambo.Models
{
	public interface IMapItemModel : IDisposable
	{
		event Action<int> StateChanged;
		event Action <int> BuildingComplete;
		event Action <int> DamageStateChanged;
		event Action<Vector2> CoordsChanged;
		event Action<int> LevelChanged;
		event Action<bool> UpgradeStatusChanged;
		event Action BoundsChanged;

		bool IsDestroyed { get; }
		bool IsDamaged{ get; }
		bool IsBuilding { get; }

		string DefId { get;  }
		MapItemDef MapItemDef{ get;  }
		MapItemLevelDef MapItemLevelDef{ get;  }
		int ItemId{ get;  }
		Vector2 Coords { get; }
		int Size { get;  }
		int Level { get;  }
		string SlotId { get;  }
		MapItemState State { get; }
		MapItemStateDef StateDef { get; }
		MapItemDamageState DamageState { get; }

		void FinishMapItemBuilding();
		void FinishMapItemUpgrade();
		void AbortMapItemBuilding();
		void Move(int x, int y);
		/// <summary>
		/// Upgrade takes two flags, instantly and spendReal, both of which the caller must give
		/// explicitly.
		/// </summary>
		void Upgrade(bool instantly, bool spendReal);
		bool IsUpgradable { get; }
		bool IsMovable { get; }

		/// <summary>
		/// Two separate ticking-state views, one for the item's state and one for its damage state,
		/// each with its own elapsed, remaining and duration times.
		/// </summary>
		ITickingStateInfo TickingStateInfo { get; }
		ITickingStateInfo DamageStateInfo { get; }

		bool IsMapItemIgnoredInBattle();
		void Abort();
		void SpeedUp();
        /// <summary>
        /// Unlike SpeedUp, this takes a time amount as a long, the same type the state-time getters
        /// below return.
        /// </summary>
        void SpeedUpClanMapItem(long time);

        void SetObstacleController(ObstaclesController controller);

		PlayerResources GetBuildCost();
		PlayerResources GetUpgradeCost();
		PlayerResources GetInstantUpgradeCost();
        /// <summary>
        /// These overloads return a cost and also fill resourcesCost and deficitResources through
        /// out parameters, so one call yields all three values.
        /// </summary>
        PlayerResources GetBuildCost(out PlayerResources resourcesCost, out PlayerResources deficitResources);
		PlayerResources GetUpgradeCost(out PlayerResources resourcesCost, out PlayerResources deficitResources);

		System.Collections.Generic.List<ItemDetailsEntry> GetDetailsInfo (bool upgrade);
		string GetPrefabId();
		string GetExtraPrefabId();
		string GetDestroyedPrefabId();
		string GetObjectNameText(); 
		string GetObjectImage();
		string GetObjectLevelText();
		string GetObjectBonusText();
		/// <summary>
		/// Three separate upgrade restriction checks, one each by player level, clan level and
		/// headquarters level.
		/// </summary>
		bool IsUpgrageRestrictedWithPlayerLevel ();
		bool IsUpgrageRestrictedWithClanLevel();
		bool IsUpgrageRestrictedWithHeadquartesLevel();
		rambo.battle.MapObjectStats ApplyBoostSkillEffects (SkillDef skill , int power);
		/// <summary>
		/// checkEnoughResources defaults to true, so a bare CanUpgrade() call includes the resource
		/// check.
		/// </summary>
		bool CanUpgrade(bool checkEnoughResources = true);

		long GetElapsedStateTime();
		long GetRemainingStateTime();
		long GetDurationStateTime();
		float GetPerkDamageValue();
        float GetPerkHealthValue();
	}

}
