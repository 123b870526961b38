/*
 * Asset for one fact: a localized description key, an image and the dinosaur type it is tagged
 * with.
 */
using Explorers.GameLogic.Dinosaurs;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Facts
{
    public sealed class FactSettings : IdAsset
    {
        /// <summary>
        /// Holds a localization key; FactRecord translates it with GetLocalized.
        /// </summary>
        [SerializeField]
        [VerifyLocalizationAvailable]
        [LocalizedString]
        [HideInInspector]
        private string description;

        [SerializeField]
        [Preview(typeof(Sprite))]
        [HideInInspector]
        private Sprite image;

        [SerializeField]
        [EnumFlagMask]
        private DinosaurType type = DinosaurType.Triceratops;

        public string Description
        {
            get
            {
                return description;
            }
        }

        public Sprite Image
        {
            get
            {
                return image;
            }
        }

        public DinosaurType Type
        {
            get
            {
                return type;
            }
        }

        void OnEnable()
        {
        }
    }
}
