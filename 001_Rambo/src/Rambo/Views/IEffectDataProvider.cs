/*
 * Maps an EffectType to a prefab name and a parent Transform for that effect.
 */
using Rambo.Fx;
using UnityEngine;


namespace Rambo.Views
{
	public interface IEffectDataProvider
	{
		string GetPrefabName(EffectType type);
		Transform GetParent(EffectType type);
	}

}
