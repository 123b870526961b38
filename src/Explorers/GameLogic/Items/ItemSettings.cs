using System.Collections.Generic;

using UnityEngine;

using elbeRo.Audio;
using elbeRo.Database;

namespace Explorers.GameLogic.Items
{
    /// <summary>
    /// Asset for one kind of item: its icon, its pick and reward sounds and the components that
    /// say what the item is (for example a CurrencyComponent).
    /// </summary>
    public class ItemSettings : IdAsset
    {
        [SerializeField]
        private Sprite smallIcon;

        [SerializeField]
        private AudioObject pickSound;

        [SerializeField]
        private AudioObject rewardSound;

        [SerializeField]
        private List<ScriptableObject> components = new List<ScriptableObject>();

        public Sprite SmallIcon
        {
            get { return smallIcon; }
        }

        public AudioObject PickSound
        {
            get { return pickSound; }
        }

        public AudioObject RewardSound
        {
            get { return rewardSound; }
        }

        /// <summary>
        /// The first component of type T or derived from it; null if there is none.
        /// </summary>
        public T GetComponent<T>() where T : ScriptableObject
        {
            for (int i = 0, count = components.Count; i < count; ++i)
            {
                T component = components[i] as T;
                if (component)
                {
                    return component;
                }
            }

            return null;
        }
    }
}
