/*
 * A UI effect that can skip its animation and exposes its Unity gameObject.
 */
using UnityEngine;

namespace Rambo.Fx
{
	public interface IUiEffectController
	{
		bool SkipAnimation();

		GameObject gameObject
		{
			get;
		}

	}
}
