/*
 * Serializable pair that binds a BattleEffectType to its BattleEffect. Unity fills the private
 * fields, and the code can only read them afterwards.
 */
using System;
using Rambo.Battle.Fx;
using UnityEngine;

namespace Rambo.Battle
{
    [Serializable]
    public class BattleEffectLink
    {
        [SerializeField] private BattleEffectType _type;
        [SerializeField] private BattleEffect     _effect;

        public BattleEffectType Type   { get { return _type; } }
        public BattleEffect     Effect { get { return _effect; } }
    }
}
