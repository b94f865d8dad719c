/*
 * Turns a player's tap on the battlefield into a battle-logic command. Create maps an action name
 * to a private subclass, and the caller may pass squad ids through SetArgs. Click then checks the
 * tap, records an ActionEntry and runs the command on the battle State. Initialize must run before
 * any Click that records, because those paths read the static state, storage and callback it sets;
 * Dispose nulls them again. Each outcome, success or the reason for refusal, reaches the game only
 * through that callback, together with a squad id or -1.
 */
using System;
using Rambo.Battle.Fx;
using Rambo.Battle.Initialization;
using UnityEngine;
using rambo.battle;

namespace Rambo.Battle
{
    public abstract class BattleAction
    {
        #region action name constants
        /// <summary>
        /// These strings are the modes Create switches on, and also the command names passed to
        /// State.execute and stored in each ActionEntry, so they must match what the battle logic
        /// expects.
        /// </summary>
        public const string StartRetreatName      = "startRetreat";
        public const string RetreatName           = "retreat";
        public const string DeployName            = "deploy";
        public const string DeployMarkName        = "deployMark";
        public const string FlareName             = "flare";
        public const string ArtilleryName         = "artillery";
        public const string MedkitName            = "medkit";
        public const string NapalmName            = "napalm";
        public const string NapalmExplosionName   = "napalmExplosion";
        public const string FreezeName            = "freeze";
        public const string EnrageName            = "enrage";
        public const string SmokeName             = "smoke";
        public const string ParatroopsName        = "paratroops";
        public const string TouchName             = "touch";
        #endregion

        /// <summary>
        /// Shared by every action instance and set only by Initialize. While they are null, any
        /// Click that validates or records throws a NullReferenceException.
        /// </summary>
        private static State _battleLogicState;
        private static ActionEntryStorage    _actionStorage;
        /// <summary>
        /// The int is the squad id for per-squad deploy and flare results, and -1 for every other
        /// result.
        /// </summary>
        private static Action<BattleAction, BattleActionClickResult, int/*squadID*/> _callback;

        public string Name { get; protected set; }
        public virtual BattleProjectileType Projectile { get { return BattleProjectileType.None; } }
        public abstract BattleEffectType Effect { get; }

        /// <summary>
        /// Null until a Click stores the tapped point. It is set before validation, so it still
        /// holds the position after a refused tap.
        /// </summary>
        public Vector2? Coords { get; protected set; }

        public virtual bool Touchable { get { return false; } }

        /// <summary>
        /// The order matters: contour first, then energy, then record, then execute. A failed check
        /// reports its reason and returns before anything is stored or executed.
        /// </summary>
        public virtual void Click(Vector2 coords)
        {
            Coords = coords;
            if (!CheckContourPosition(coords)) { _callback(this, BattleActionClickResult.InvalidContour, -1); return; }
            if (!CheckActionCost(Name)) { _callback(this, BattleActionClickResult.NotEnoughEnergy, -1); return; }
            // The entry takes the logic time read before execute runs, so storage holds each
            // command with the time at which it was issued.
            _actionStorage.Add(new ActionEntry { name = Name, posX = coords.x, posY = coords.y, time = _battleLogicState.time });
            _battleLogicState.execute(Name, coords.x, coords.y, null);
            _callback(this, BattleActionClickResult.Success, -1);
        }

        /// <summary>
        /// The arg is forwarded to getActionCost. It is -1 for actions without an argument, and the
        /// deploy path passes the squad id being placed.
        /// </summary>
        protected bool CheckActionCost(string actionName, int arg = -1)
        {
            var isEnough = State.instance.getEnergy() >= State.instance.getActionCost(actionName, arg);
            if (!isEnough)
                Debug.Log("Not enough energy for " + actionName);
            return isEnough;
        }
        /// <summary>
        /// Asks the battle state whether the point lies in the valid action area, and logs the
        /// position when it does not.
        /// </summary>
        protected bool CheckContourPosition(Vector2 coords) { var result = _battleLogicState.isValidActionPos(coords.x, coords.y);
            if (!result) Debug.Log("Position " + coords + "is out of contour");
            return result;
        }

        public static void Initialize(State battleLogicState, ActionEntryStorage actionStorage, Action<BattleAction, BattleActionClickResult, int> callback)
        {
            _battleLogicState = battleLogicState;
            _actionStorage = actionStorage;
            _callback = callback;
        }

        public virtual void SetArgs(params object[] args) { }
        public static void Dispose()
        {
            _battleLogicState = null;
            _actionStorage = null;
            _callback = null;
        }

        /// <summary>
        /// Each case stores the mode as Name, which the base Click later uses as the command name.
        /// A mode matching no constant, null included, falls through to the exception.
        /// </summary>
        public static BattleAction Create(string mode)
        {
            switch (mode)
            {
                case StartRetreatName:    return new StartRetreatAction   { Name = mode };
                case RetreatName:         return new RetreatAction        { Name = mode };
                case DeployName:          return new DeployAction         { Name = mode };
                case DeployMarkName:      return new DeployMarkAction     { Name = mode };
                case FlareName:           return new FlareAction          { Name = mode };
                case ArtilleryName:       return new ArtilleryAction      { Name = mode };
                case MedkitName:          return new MedkitAction         { Name = mode };
                case NapalmName:          return new NapalmAction         { Name = mode };
                case NapalmExplosionName: return new NapalmExplosionAction{ Name = mode };
                case FreezeName:          return new FreezeAction         { Name = mode };
                case EnrageName:          return new EnrageAction         { Name = mode };
                case SmokeName:           return new SmokeAction          { Name = mode };
                case ParatroopsName:      return new ParatroopsAction     { Name = mode };
                case TouchName:           return new TouchAction          { Name = mode };
            }
            throw new Exception("Unknown action mode: " + mode);
        }

        private class StartRetreatAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.StartRetreat; } }

            /// <summary>
            /// Overridden with an empty body, so this tap does nothing: no check, no record, no
            /// callback.
            /// </summary>
            public override void Click(Vector2 coords) { }
        }
        private class RetreatAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.Retreat; } }

            /// <summary>
            /// Skips both the contour and the energy checks. It executes at (0, 0) and records an
            /// entry with arg -1 and no position.
            /// </summary>
            public override void Click(Vector2 coords)
            {
                _actionStorage.Add(new ActionEntry { name = RetreatName, arg = -1, time = _battleLogicState.time });
                _battleLogicState.execute(RetreatName, 0, 0, null);
                _callback(this, BattleActionClickResult.Success, -1);
            }
        }

        private class DeployAction : BattleAction
        {
            private int[] _squadIds;
            public override BattleEffectType Effect { get { return BattleEffectType.Deploy; } }
            public override bool Touchable { get { return true; } }

            /// <summary>
            /// The position is checked once for the whole tap, then each squad in _squadIds in
            /// turn. A squad that costs too much reports NotEnoughEnergy with -1, and the loop goes
            /// on to the next squad. For example, with ids {3, 5} where only squad 3 is affordable,
            /// the callback gets Success with 3 and then NotEnoughEnergy with -1. Energy is read
            /// again for each squad. SetArgs must have supplied ids first, because a null array
            /// makes the foreach throw.
            /// </summary>
            public override void Click(Vector2 coords)
            {
                Coords = coords;
                if (!CheckDeployPosition(coords)) { _callback(this, BattleActionClickResult.InvalidDeploy, -1); return; }

                foreach (var squadID in _squadIds)
                {
                    if (!CheckActionCost(DeployName, squadID)) { _callback(this, BattleActionClickResult.NotEnoughEnergy, -1); continue; }
                    _actionStorage.Add(new ActionEntry { name = DeployName, posX = coords.x, posY = coords.y, arg = squadID, time = _battleLogicState.time });
                    _battleLogicState.execute(DeployName, coords.x, coords.y, squadID);
                    _callback(this, BattleActionClickResult.Success, squadID);
                }
            }

            /// <summary>
            /// Each argument is parsed from its ToString. A value that does not parse is logged,
            /// and its slot is left at 0, since TryParse sets its output to 0 on failure. An empty
            /// call keeps the previous array.
            /// </summary>
            public override void SetArgs(params object[] args)
            {
                if (args.Length > 0)
                {
                    _squadIds = new int[args.Length];
                    for (int i = 0; i < args.Length; i++)
                        if (!int.TryParse(args[i].ToString(), out _squadIds[i])) Debug.LogError("Invalid squad id: " + args[i]);
                }
            }

            private bool CheckDeployPosition(Vector2 coords)
            {
                // A negative result from getDeployCountour means the point is outside every deploy
                // area, and any value of 0 or more is accepted.
                var result = _battleLogicState.getDeployCountour(coords.x, coords.y) >= 0;
                if (!result) Debug.Log("Invalid deploy position");
                return result;
            }
        }
        
        /// <summary>
        /// Has no Click override, so it uses the base Click with its contour and energy checks and
        /// an entry without an arg.
        /// </summary>
        private class DeployMarkAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.DeployMark; } }
        }

        private class FlareAction : BattleAction
        {
            private int[] _squadIds;
            public override bool Touchable { get { return true; } }
            public override BattleEffectType Effect { get { return BattleEffectType.Flare; } }

            /// <summary>
            /// Checks only the contour, not the energy. It then records and executes one entry per
            /// squad under Name, reporting each squad id as a success.
            /// </summary>
            public override void Click(Vector2 coords)
            {
                Coords = coords;
                if (!CheckContourPosition(coords)) { _callback(this, BattleActionClickResult.InvalidContour, -1); return; }

                foreach (var squadID in _squadIds)
                {
                    _actionStorage.Add(new ActionEntry { name = Name, posX = coords.x, posY = coords.y, arg = squadID, time = _battleLogicState.time });
                    _battleLogicState.execute(Name, coords.x, coords.y, squadID);
                    _callback(this, BattleActionClickResult.Success, squadID);
                }
            }

            /// <summary>
            /// Parses the same way as DeployAction.SetArgs: unparsable values become 0 after an
            /// error log, and an empty call keeps the old ids.
            /// </summary>
            public override void SetArgs(params object[] args)
            {
                if (args.Length > 0)
                {
                    _squadIds = new int[args.Length];
                    for (int i = 0; i < args.Length; i++)
                        if (!int.TryParse(args[i].ToString(), out _squadIds[i])) Debug.LogError("Invalid squad id: " + args[i]);
                }
            }
        }
        
        /// <summary>
        /// Like the other subclasses below, it uses the base Click and differs only in the values
        /// it reports. This one also names a projectile.
        /// </summary>
        private class ArtilleryAction : BattleAction
        {
            public override BattleProjectileType Projectile { get { return BattleProjectileType.ArtilleryRocket; } }
            public override BattleEffectType Effect { get { return BattleEffectType.Artillery; } }
            public override bool Touchable { get { return true; } }
        }
        
        private class MedkitAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.Medkit; } }
            public override bool Touchable { get { return true; } }
        }
        
        private class EnrageAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.Enrage; } }
            public override bool Touchable { get { return true; } }
        }
        
        private class SmokeAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.Smoke; } }
            public override bool Touchable { get { return true; } }
        }
        
        private class NapalmAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.Napalm; } }
            public override bool Touchable { get { return true; } }
        }
        
        /// <summary>
        /// Not touchable and has no Click override, so a click takes the base path under the
        /// napalmExplosion name.
        /// </summary>
        private class NapalmExplosionAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.NapalmExplosion; } }
        }
        
        private class FreezeAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.Freeze; } }
            public override bool Touchable { get { return true; } }
        }
        
        private class ParatroopsAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.Paratroops; } }
        }

        private class TouchAction : BattleAction
        {
            public override BattleEffectType Effect { get { return BattleEffectType.Touch; } }
        }
    }

    /// <summary>
    /// Marked Serializable so Unity stores its public fields, pairing a damage type with the effect
    /// asset used for it.
    /// </summary>
    [Serializable]
    public class BattleEffectDamageData
    {
        public BattleEffectDamageType _damageType;
        public BattleEffect           _damagEffect;
    }
}
