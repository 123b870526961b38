/*
 * Pairs a 2D Rect with a Quaternion rotation in one serializable class.
 */
using System;
using UnityEngine;

namespace elbeRo.Math
{
	[Serializable]
	public class Rect3D
	{
		public Quaternion rotation = default;

        public Rect rect = default;

        public Rect3D(Rect rect, Quaternion rotation)
        {
            this.rotation = rotation;
            this.rect = rect;
        }
	}
}
