using System;

namespace elbeRo.General
{
    #region Struct: MinMaxFloat

    /// <summary>
    /// A float range from min to max.
    /// </summary>
    [Serializable]
    public struct MinMaxFloat
    {
        public float min;
        public float max;

        public MinMaxFloat(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        /// <summary>
        /// A random value between min and max, both included.
        /// </summary>
        public float RandomRange()
        {
            return min + (max - min) * UnityEngine.Random.value;
        }
    }

    #endregion
}
