/*
 * A ViewData subclass that exposes a serialized sepia Shader through a read-only property.
 */
using UnityEngine;

namespace Rambo.Common
{
	public class GlobalItemViewData : ViewData
	{
		#pragma warning disable 649
		[SerializeField]
		private Shader _sepiaShader;
		#pragma warning restore 649

		public Shader SepiaShader { get { return _sepiaShader; } }
	}
}
