/*
 * Asset database of EnclosureSettings that adds nothing to the generic object database base class
 * it derives from.
 */
using elbeRo.Singleton;
using elbeRo.EventSystems;

using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.World.Base.Events;
using elbeRo.Database;
using elbeRo.Serialization;
using UnityEngine;
using Explorers.GameLogic.Player;

namespace Explorers.GameLogic.World.Base
{
    public sealed class EnclosureDatabase : AbstractGenericObjectDatabase<EnclosureSettings>
    { }
}
