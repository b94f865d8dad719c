using UnityEngine;

namespace Assets.Rambo.Utils
{
	/// <summary>
	/// Arcs of shots: the parabola y = a*u^2 + b*u + c through three points, u being the world x or z
	/// (whichever the shot runs along more). The coefficients travel as a Vector4 (a, b, c, axis: 0 x, 1 z).
	/// </summary>
	public static class ParabolicUtils
	{
		public static Vector4 GetParabolicAbc(Vector3 start, Vector3 middle, Vector3 end)
		{
			float axis = Mathf.Abs(end.z - start.z) > Mathf.Abs(end.x - start.x) ? 1 : 0;
			float u1 = Coordinate(start, axis), u2 = Coordinate(middle, axis), u3 = Coordinate(end, axis);
			float d = (u1 - u2) * (u1 - u3) * (u2 - u3);
			if (Mathf.Abs(d) < 1e-6f)
			{
				return new Vector4(0, 0, middle.y, axis);
			}
			float a = (u3 * (middle.y - start.y) + u2 * (start.y - end.y) + u1 * (end.y - middle.y)) / d;
			float b = (u3 * u3 * (start.y - middle.y) + u2 * u2 * (end.y - start.y) + u1 * u1 * (middle.y - end.y)) / d;
			float c = (u2 * u3 * (u2 - u3) * start.y + u3 * u1 * (u3 - u1) * middle.y + u1 * u2 * (u1 - u2) * end.y) / d;
			return new Vector4(a, b, c, axis);
		}

		/// <summary>
		/// The point of the arc that lies the given ground distance from start towards end.
		/// </summary>
		public static Vector3 GetParabolicPosByLength(Vector3 start, Vector3 end, Vector4 abc, float length)
		{
			var dir = end - start;
			dir.y = 0;
			var pos = start + dir.normalized * length;
			return GetParabolicPosByLength(pos, abc);
		}

		/// <summary>
		/// The given ground point lifted onto the arc.
		/// </summary>
		public static Vector3 GetParabolicPosByLength(Vector3 pos, Vector4 abc)
		{
			float u = Coordinate(pos, abc.w);
			pos.y = abc.x * u * u + abc.y * u + abc.z;
			return pos;
		}

		private static float Coordinate(Vector3 pos, float axis)
		{
			return axis > 0.5f ? pos.z : pos.x;
		}
	}
}
