/*
 * Receives battle events for objects, identified by objId, and units, identified by unitId:
 * creation and destruction, targeting, firing start and end, shots, hits with a health value, and
 * status effects toggled by a boolean enter flag.
 */
using System;
using haxe.root;
using haxe.lang;
namespace rambo.battle
{
	public interface IEventHandler
	{
		void ObjectCreate(string def, int objId, int level, string state, Vec2f pos);
		
		void ObjectDestroy(int objId);
		
		void ObjectTarget(int objId, int unitId);
		
		void ObjectFireStart(int objId);
		
		void ObjectFireEnd(int objId);
		
		/// <summary>
		/// ShotOn aims at a unit id, while ShotAt aims at a position; both carry a hit delay.
		/// </summary>
		void ObjectShotOn(int objId, int unitId, int hitDelay);
		
		void ObjectShotAt(int objId, Vec2f pos, int hitDelay);
		
		void ObjectMiss(int objId, Vec2f pos);
		
		void ObjectHit(int objId, double health);
		
		void ObjectFreeze(int objId, bool enter);
		
		void ObjectBurn(int objId, bool enter);
		
		void UnitCreate(string def, int unitId, Vec2f pos, int squadId);
		
		void UnitDestroy(int unitId);
		
		void UnitRetreat(int unitId);
		
		/// <summary>
		/// A move gives both endpoints, each paired with a time value.
		/// </summary>
		void UnitMove(int unitId, Vec2f start, int startAt, Vec2f end, int endAt);
		
		void UnitStop(int unitId, Vec2f pos);
		
		void UnitTarget(int unitId, int objId, bool building);
		
		void UnitAttack(int unitId, int objId, bool building);
		
		void UnitFireStart(int unitId);
		
		void UnitFireEnd(int unitId);
		
		/// <summary>
		/// Unit targeting, attacks and shots take a building flag alongside objId.
		/// </summary>
		void UnitShotOn(int unitId, int objId, bool building, int hitDelay);
		
		void UnitShotAt(int unitId, Vec2f pos, int hitDelay);
		
		void UnitMiss(int unitId, Vec2f pos);
		
		void UnitHit(int unitId, double health);
		
		void UnitFreeze(int unitId, bool enter);
		
		void UnitBurn(int unitId, bool enter);
		
		void UnitHeal(int unitId, bool enter);
		
		void UnitShock(int unitId, bool enter);
		
		void UnitSmoke(int unitId, bool enter);
		
		void UnitEnrage(int unitId, bool enter);
		
		void UnitAcid(int unitId, bool enter);
		
		void UnitSpeedup(int unitId, double coef);
		
		void BattleEnd();
		
		void DoAction(string name, Vec2f pos, int arg, int cdEnd);
		
		/// <summary>
		/// StartFX takes an id that StopFX also takes.
		/// </summary>
		void StartFX(string name, int id, Vec2f pos, haxe.root.Array args);
		
		void StopFX(int id);
		
	}
}
