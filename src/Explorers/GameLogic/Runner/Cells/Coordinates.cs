using System;

using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells
{
    /// <summary>
    /// Integer position on the runner grid: X is the lane, Y the height, Z the row along the
    /// track.
    /// </summary>
    [Serializable]
    public struct Coordinates : IEquatable<Coordinates>
    {
        [SerializeField] private int x;
        [SerializeField] private int y;
        [SerializeField] private int z;

        public Coordinates(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public int X { get { return x; } }
        public int Y { get { return y; } }
        public int Z { get { return z; } }

        /// <summary>
        /// World position of the cell's centre: each coordinate times the cell size.
        /// </summary>
        public Vector3 ToVector3()
        {
            Vector3 cellSize = GameSettings.CellSize;
            return new Vector3(x * cellSize.x, y * cellSize.y, z * cellSize.z);
        }

        public static Coordinates operator +(Coordinates a, Coordinates b)
        {
            return new Coordinates(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static bool operator ==(Coordinates a, Coordinates b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Coordinates a, Coordinates b)
        {
            return !a.Equals(b);
        }

        public bool Equals(Coordinates other)
        {
            return x == other.x && y == other.y && z == other.z;
        }

        public override bool Equals(object obj)
        {
            return obj is Coordinates && Equals((Coordinates)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }
}
