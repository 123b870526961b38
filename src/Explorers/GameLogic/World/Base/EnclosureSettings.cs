/*
 * Asset that configures an enclosure: the unlock state a new EnclosureRecord starts with, and the
 * dinosaur type the enclosure accepts. EnclosureRecord.CanAddDinosaur tests that type bitwise
 * against a dinosaur's type.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.UI.Window;

using Explorers.Attributes;
using Explorers.GameLogic;
using System;

using UnityEngine;
using elbeRo.Serialization;
using Explorers.GameLogic.Dinosaurs;

namespace Explorers.GameLogic.World.Base
{
    public sealed class EnclosureSettings : IdAsset
    {
        [SerializeField]
        private bool isUnlocked = false;
        [SerializeField]
        private DinosaurType type = DinosaurType.TyrannosaurusRex;

        public bool IsUnlocked { get { return isUnlocked; } }
        public DinosaurType Type { get { return type; } }

        private void OnEnable()
        { }
    }
}
