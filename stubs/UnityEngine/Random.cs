// Stand-in for the Unity engine: Random, a seedable random number source (InitState).
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static void InitState(int seed) => generator = new System.Random(seed);

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value => (float)(generator.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));

		/// <summary>An int in [minInclusive, maxExclusive); min when the range is empty.</summary>
		public static int Range(int minInclusive, int maxExclusive) =>
			maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;

		/// <summary>A float in [minInclusive, maxInclusive].</summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 point;
				do
				{
					point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				}
				while (point.sqrMagnitude > 1f);
				return point;
			}
		}
	}
}
