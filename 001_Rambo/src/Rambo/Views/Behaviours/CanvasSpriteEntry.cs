using System;
using UnityEngine;

namespace Rambo.Views.Behaviours
{
	/// <summary>
	/// One inspector entry of the map item menu: the sprite of a button type.
	/// </summary>
	[Serializable]
	public class CanvasSpriteEntry
	{
		public CanvasButtonType Type;
		public Sprite Sprite;
	}
}
