/*
 * Asset describing one kind of dinosaur: its portrait, the model prefab that DinosaurManager
 * spawns, a texture, its type, its default unlock state, an unboxing pose, a roar sound and a list
 * of behaviour assets. Behaviour lookups scan that list in order and skip null or destroyed
 * entries. They match by assignability, so a query for a base behaviour type also returns
 * subclasses. OnEnable creates the list when it is missing, so lookups don't hit a null list.
 */
using Explorers.GameLogic.Dinosaurs.Behaviour;

using elbeRo.Audio;
using elbeRo.Database;

using System.Collections.Generic;

using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs
{
    public sealed class DinosaurSettings : IdAsset
    {
        [SerializeField]
        [elbeRo.Attributes.Preview(typeof(Sprite))]
        private Sprite portraitImage;

        [SerializeField]
        [Header("Model")]
        private GameObject model;

        /// <summary>
        /// Hidden from the default inspector; entries may be null or destroyed, and every lookup
        /// skips them.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private List<AbstractDinosaurBehaviour> behaviours;

        [SerializeField]
        [elbeRo.Attributes.Preview(typeof(Texture))]
        [Header("Texture Variants")]
        private Texture2D mainTexture;

        [SerializeField]
        private DinosaurType type = DinosaurType.TyrannosaurusRex;

        /// <summary>
        /// Only the default: DinosaurSettingsRecord copies it when the player's record is first
        /// created, and the player's unlock state is then kept there.
        /// </summary>
        [SerializeField]
        private bool unlocked = true;

        [SerializeField]
        private GameObject unboxingPosePrefab;

        [SerializeField]
        private AudioObject dinosaurRoar;

        public Sprite PortraitImage
        {
            get
            {
                return portraitImage;
            }
        }

        public GameObject Model
        {
            get
            {
                return model;
            }
        }

        public bool Unlocked
        {
            get
            {
                return unlocked;
            }
        }

        public Texture2D MainTexture
        {
            get
            {
                return mainTexture;
            }
        }

        public DinosaurType Type
        {
            get
            {
                return type;
            }
        }

        public GameObject UnboxingPosePrefab
        {
            get
            {
                return unboxingPosePrefab;
            }
            set
            {
                unboxingPosePrefab = value;
            }
        }

        public AudioObject DinosaurRoar
        {
            get
            {
                return dinosaurRoar;
            }
        }

        private void OnEnable()
        {
            // Assets serialized without a behaviour list would otherwise make every lookup below
            // throw.
            if (behaviours == null)
            {
                behaviours = new List<AbstractDinosaurBehaviour>();
            }
        }

        /// <summary>
        /// Returns the first match in list order, or null when none matches.
        /// </summary>
        public T GetBehaviour<T>() where T : AbstractDinosaurBehaviour
        {
            for (int i = 0, length = behaviours.Count; i < length; i++)
            {
                AbstractDinosaurBehaviour behaviour = behaviours[i];
                if (behaviour && typeof(T).IsAssignableFrom(behaviour.GetType()))
                {
                    return behaviour as T;
                }
            }

            return null;
        }

        public AbstractDinosaurBehaviour GetBehaviour(System.Type type)
        {
            for (int i = 0, length = behaviours.Count; i < length; i++)
            {
                AbstractDinosaurBehaviour behaviour = behaviours[i];
                if (behaviour && type.IsAssignableFrom(behaviour.GetType()))
                {
                    return behaviour;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends to results without clearing them, so the caller clears the list when it reuses
        /// it.
        /// </summary>
        public void GetBehaviours<T>(IList<T> results) where T : AbstractDinosaurBehaviour
        {
            for (int i = 0, length = behaviours.Count; i < length; i++)
            {
                AbstractDinosaurBehaviour behaviour = behaviours[i];
                if (behaviour && behaviour is T)
                {
                    results.Add(behaviour as T);
                }
            }
        }

        public void GetBehaviours(IList<AbstractDinosaurBehaviour> results, System.Type type)
        {
            for (int i = 0, length = behaviours.Count; i < length; i++)
            {
                AbstractDinosaurBehaviour behaviour = behaviours[i];
                if (behaviour && type.IsAssignableFrom(behaviour.GetType()))
                {
                    results.Add(behaviour);
                }
            }
        }

        public AbstractDinosaurBehaviour[] GetBehaviours()
        {
            // Returns a new array, so changing it does not change the asset's list.
            return behaviours.ToArray();
        }

        /// <summary>
        /// The count includes null or destroyed entries that the lookups skip.
        /// </summary>
        public int GetBehaviourCount()
        {
            return behaviours.Count;
        }
    }
}
