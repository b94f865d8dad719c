// Stand-in for Unity's UnityEngine.LineRenderer: keeps its points (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		private Vector3[] _positions = new Vector3[0];

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref _positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			_positions[index] = position;
		}
	}
}
