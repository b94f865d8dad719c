/*
 * Receives a click together with its 2D coordinates.
 */
using UnityEngine;

namespace Rambo.Battle
{
	public interface IClickEventListener
	{
		void OnClick(Vector2 coords);
	}
}
