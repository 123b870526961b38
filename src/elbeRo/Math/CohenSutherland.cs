/*
 * Computes the four-bit region code of a point against a Rect. Points on an edge count as inside;
 * a point left of and above the rect gets LEFT | TOP = 9.
 */
using UnityEngine;

namespace elbeRo.Math
{
	public static class CohenSutherland
	{
		private const byte INSIDE = 0; // 0000
		private const byte LEFT = 1;   // 0001
		private const byte RIGHT = 2;  // 0010
		private const byte BOTTOM = 4; // 0100
		private const byte TOP = 8;    // 1000

        private static byte ComputeOutCode(Rect extents, float x, float y)
		{
			byte code = INSIDE;

			if (x < extents.xMin)
			{
				code |= LEFT;
			}
			else if (x > extents.xMax)
			{
				code |= RIGHT;
			}

			if (y < extents.yMin)
			{
				code |= BOTTOM;
			}
			else if (y > extents.yMax)
			{
				code |= TOP;
			}
			return code;
		}
	}
}
