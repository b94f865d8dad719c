// Stands in for the Haxe runtime (hxcs): Haxe's Math API.
namespace haxe.root
{
	/// <summary>
	/// Haxe's Math also offers abs, min, max, sqrt, pow and trigonometry, which this stub lacks.
	/// </summary>
	public class Math
	{
		public static readonly double PI = global::System.Math.PI;

		public static readonly double NaN = double.NaN;

		public static readonly double POSITIVE_INFINITY = double.PositiveInfinity;

		public static readonly double NEGATIVE_INFINITY = double.NegativeInfinity;

		private static readonly System.Random rnd = new System.Random();

		public static int round(double v)
		{
			return unchecked((int) (long) global::System.Math.Floor(v + 0.5));
		}

		public static int floor(double v)
		{
			return unchecked((int) (long) global::System.Math.Floor(v));
		}

		public static int ceil(double v)
		{
			return unchecked((int) (long) global::System.Math.Ceiling(v));
		}

		public static double random()
		{
			return rnd.NextDouble();
		}

		public static bool isNaN(double v)
		{
			return double.IsNaN(v);
		}

		public static bool isFinite(double v)
		{
			return !double.IsNaN(v) && !double.IsInfinity(v);
		}
	}
}
