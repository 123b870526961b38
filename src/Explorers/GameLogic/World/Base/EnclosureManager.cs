/*
 * Keeps one static list of EnclosureController objects, one per enclosure in the loaded scene.
 * Initialize pairs each Enclosure component with the player's saved or newly created
 * EnclosureRecord and builds a controller for it. Shutdown disposes and clears them all, and
 * RemoveEnclosure drops a single one when its Enclosure is destroyed. TryGetEnclosure and
 * ForEachEnclosure read the same list.
 */
using UnityEngine;
using System.Collections.Generic;

using elbeRo.Serialization;
using elbeRo.Singleton;
using elbeRo.Database;

using Explorers.GameLogic.Player;
using Explorers.GameLogic.Dinosaurs;

namespace Explorers.GameLogic.World.Base
{
    public sealed class EnclosureManager : AbstractSingleton<EnclosureManager>
    {
        public delegate void EnclosureDelegate(EnclosureController enclosure);
        /// <summary>
        /// Static, so the list is shared by the static methods and by the instance method
        /// ForEachEnclosure.
        /// </summary>
        private static List<EnclosureController> enclosureControllers = new List<EnclosureController>();

        public static void Initialize(IPlayer player)
        {
            PlayerRecord playerRecord = player.Record;

            Enclosure[] enclosures = GameObject.FindObjectsOfType<Enclosure>();
            for(int i=0; i<enclosures.Length; ++i)
            {
                Enclosure enclosure = enclosures[i];
                // Records are matched by settings asset, so the first run creates and adds a
                // record and later runs reuse the saved one.
                EnclosureRecord record = playerRecord.Enclosures.LoadOrCreateRecord(enclosure.Settings);
                if (record)
                {
                    CreateController(record, enclosures[i]);
                }
            }
        }

        public static void Shutdown()
        {
            // Walking backwards keeps RemoveAt from shifting entries that have not been visited
            // yet.
            for (int i = enclosureControllers.Count; --i >= 0;)
            {
                EnclosureController controller = enclosureControllers[i];
                controller.Dispose();
                enclosureControllers.RemoveAt(i);
            }
        }

        private static EnclosureController CreateController(EnclosureRecord record, Enclosure enclosure)
        {
            EnclosureController controller = null;
            // A record that already has a controller gets no second one and the method returns
            // null, so calling Initialize twice does not duplicate controllers.
            if (record.Controller == null)
            {
                controller = new EnclosureController(record, enclosure);
                enclosureControllers.Add(controller);
                record.Controller = controller;
            }
            return controller;
        }

        /// <summary>
        /// If the given type is placed in any enclosure, returns that enclosure.
        /// </summary>
        public static bool TryGetEnclosure(DinosaurType dinosaurType, out EnclosureController enclosure)
        {
            enclosure = null;

            // Compares types with exact equality and returns the first match in list order.
            for (int i = 0, n = enclosureControllers.Count; i < n; ++i)
            {
                if (enclosureControllers[i].DinosaurType == dinosaurType)
                {
                    enclosure = enclosureControllers[i];
                    return true;
                }
            }
            return false;
        }

        public static bool RemoveEnclosure(EnclosureController controller)
        {
            bool success = enclosureControllers.Remove(controller);
            // Only a controller that was in the list is disposed, so a second removal of the same
            // one returns false and disposes nothing.
            if (success)
            {
                controller.Dispose();
            }
            return success;
        }

        public void ForEachEnclosure(EnclosureDelegate callback)
        {
            int count = enclosureControllers.Count;
            // The callback runs over a snapshot, so it may add or remove controllers without
            // disturbing the loop.
            EnclosureController[] controllers = new EnclosureController[count];
            enclosureControllers.CopyTo(controllers, 0);
            for (int i = 0; i < count; ++i)
            {
                callback(controllers[i]);
            }
        }
    }
}
