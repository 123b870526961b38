using System;

using UnityEngine;

namespace Explorers.GameLogic.World
{
    /// <summary>
    /// A place inside an enclosure where a dinosaur or an item can be put, local to the enclosure.
    /// Records save it by its Guid.
    /// </summary>
    [Serializable]
    public class Spawnpoint
    {
        [SerializeField]
        private string guid;

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public string Guid
        {
            get { return guid; }
        }
    }
}
