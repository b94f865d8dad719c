/*
 * Holds grid layout values set in the Unity inspector. Apply copies them onto a GridLayoutGroup,
 * and HeroSelectTab exposes one of these per tab.
 */
using System;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	[Serializable]
	public class GridLayoutSettings
	{
		//---------------------------------------
		#region Fields
		//---------------------------------------

#pragma warning disable 649
		[SerializeField]
		private Vector2 _cellSize;
		[SerializeField]
		private Vector2 _spacing;
		[SerializeField]
		private RectOffset _padding;
		[SerializeField]
		private int _constraintCount = 1;
#pragma warning restore 649

		#endregion

		//---------------------------------------
		#region Public methods
		//---------------------------------------

		public void Apply(GridLayoutGroup layout)
		{
			// Overwrites all four values on the given layout. constraintCount only takes effect
			// when the layout's constraint is a fixed row or column count.
			layout.cellSize = _cellSize;
            layout.spacing = _spacing;
            layout.constraintCount = _constraintCount;
			layout.padding = _padding;
		}

		#endregion
	}
}
