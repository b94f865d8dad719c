using System;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// One entry of a SpritesMap: a sprite under its id.
	/// </summary>
	[Serializable]
	public class SpriteData
	{
		public string Id;
		public Sprite Sprite;
	}
}
