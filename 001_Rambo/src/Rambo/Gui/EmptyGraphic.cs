/*
 * UI Graphic that emits no vertices, so it draws nothing while still taking part in UI raycasting
 * as a Graphic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
	public class EmptyGraphic : Graphic
	{
		protected override void OnFillVBO(List<UIVertex> vbo)
		{}
	}
}
