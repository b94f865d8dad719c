// Stand-in for Unity's UnityEngine.Matrix4x4: a 4x4 matrix (row, column).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		/// <summary>
		/// Copies of this struct share this array once it exists, so writing through one copy
		/// changes the others, unlike Unity's value semantics.
		/// </summary>
		private float[] _m;

		private float[] M
		{
			get { return _m ?? (_m = new float[16]); }
		}

		public float this[int row, int column]
		{
			get { return M[row * 4 + column]; }
			set { M[row * 4 + column] = value; }
		}

		public static Matrix4x4 identity
		{
			get
			{
				var m = new Matrix4x4();
				for (int i = 0; i < 4; i++)
				{
					m[i, i] = 1f;
				}
				return m;
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			var r = new Matrix4x4();
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					float sum = 0f;
					for (int k = 0; k < 4; k++)
					{
						sum += a[i, k] * b[k, j];
					}
					r[i, j] = sum;
				}
			}
			return r;
		}

		/// <summary>Transforms a position, dividing by the resulting w.</summary>
		public Vector3 MultiplyPoint(Vector3 v)
		{
			float x = this[0, 0] * v.x + this[0, 1] * v.y + this[0, 2] * v.z + this[0, 3];
			float y = this[1, 0] * v.x + this[1, 1] * v.y + this[1, 2] * v.z + this[1, 3];
			float z = this[2, 0] * v.x + this[2, 1] * v.y + this[2, 2] * v.z + this[2, 3];
			float w = this[3, 0] * v.x + this[3, 1] * v.y + this[3, 2] * v.z + this[3, 3];
			return new Vector3(x / w, y / w, z / w);
		}

		/// <summary>The inverse by Gauss-Jordan elimination; a singular matrix gives zeros.</summary>
		public Matrix4x4 inverse
		{
			get
			{
				var a = new double[4, 8];
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 4; j++)
					{
						a[i, j] = this[i, j];
					}
					a[i, i + 4] = 1.0;
				}
				for (int c = 0; c < 4; c++)
				{
					int pivot = c;
					for (int r = c + 1; r < 4; r++)
					{
						if (System.Math.Abs(a[r, c]) > System.Math.Abs(a[pivot, c]))
						{
							pivot = r;
						}
					}
					if (System.Math.Abs(a[pivot, c]) < 1e-12)
					{
						return new Matrix4x4();
					}
					for (int j = 0; j < 8; j++)
					{
						double t = a[c, j];
						a[c, j] = a[pivot, j];
						a[pivot, j] = t;
					}
					double d = a[c, c];
					for (int j = 0; j < 8; j++)
					{
						a[c, j] /= d;
					}
					for (int r = 0; r < 4; r++)
					{
						if (r != c)
						{
							double f = a[r, c];
							for (int j = 0; j < 8; j++)
							{
								a[r, j] -= f * a[c, j];
							}
						}
					}
				}
				var inv = new Matrix4x4();
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 4; j++)
					{
						inv[i, j] = (float)a[i, j + 4];
					}
				}
				return inv;
			}
		}
	}
}
