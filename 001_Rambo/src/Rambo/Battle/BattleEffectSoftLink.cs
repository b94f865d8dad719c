/*
 * Serializable pair that maps an effect type to the resource name used to load its prefab at
 * runtime.
 */
using System;
using UnityEngine;
using Rambo.Battle.Fx;

namespace Rambo.Battle
{

	[Serializable]
	public class BattleEffectSoftLink
	{
		[SerializeField]
		private BattleEffectType _type;
		public BattleEffectType Type { get { return _type; } }

		[SerializeField]
		private string _effect;
		public string Effect { get { return _effect; } }
	}
}
