/*
 * A 2x2 float matrix stored as two column vectors, built from columns or from a rotation angle in
 * radians. It provides the determinant, the inverse, and products with vectors and matrices.
 */
using UnityEngine;

namespace elbeRo.Math
{
	public struct Matrix2x2
	{
		private Vector2 col1;
		private Vector2 col2;

		public Matrix2x2(ref Matrix2x2 mat)
		{
			col1 = mat.col1;
			col2 = mat.col2;
		}

		public Matrix2x2(Vector2 c1, Vector2 c2)
		{
			col1 = c1;
			col2 = c2;
		}

		/// <summary>
		/// Counterclockwise rotation: π/2 maps (1,0) to (0,1). The angle property reads only the
		/// first column, so it returns the same value only for rotation matrices.
		/// </summary>
		public Matrix2x2(float angle)
		{
			float c = UnityEngine.Mathf.Cos(angle), s = UnityEngine.Mathf.Sin(angle);
			col1.x = c; col2.x = -s;
			col1.y = s; col2.y = c;
		}

		public static Matrix2x2 identity
		{
			get { return new Matrix2x2(new Vector2(1f, 0f), new Vector2(0f, 1f)); }
		}

		public static Matrix2x2 zero
		{
			get { return new Matrix2x2(new Vector2(0f, 0f), new Vector2(0f, 0f)); }
		}

		public float angle
		{
			get { return UnityEngine.Mathf.Atan2(col1.y, col1.x); }
		}

		public float GetDeterminant()
		{
			float a = this.col1.x, b = this.col2.x;
			float c = this.col1.y, d = this.col2.y;
			return (a * d - b * c);
		}

		/// <summary>
		/// Adjugate divided by the determinant. A singular matrix gives infinite or NaN entries.
		/// </summary>
		public Matrix2x2 Invert()
		{
			float a = this.col1.x, b = this.col2.x;
			float c = this.col1.y, d = this.col2.y;
			Matrix2x2 inv = new Matrix2x2();
			float det = GetDeterminant();
			det = 1f / det;

			inv.col1.x = det * d; inv.col2.x = -det * b;
			inv.col1.y = -det * c; inv.col2.y = det * a;
			return (inv);
		}

		public Vector2 Mul(Vector2 v)
		{
			return new Vector2(this.col1.x * v.x + this.col2.x * v.y, this.col1.y * v.x + this.col2.y * v.y);
		}

		/// <summary>
		/// Multiplies by the transpose, which undoes a pure rotation.
		/// </summary>
		public Vector2 MulT(Vector2 v)
		{
			return new Vector2(Vector2.Dot(v, this.col1), Vector2.Dot(v, this.col2));
		}

		public Matrix2x2 Mul(Matrix2x2 mat)
		{
			return new Matrix2x2(Mul(mat.col1), Mul(mat.col2));
		}
	}
}
