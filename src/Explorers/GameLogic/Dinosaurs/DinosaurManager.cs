/*
 * Keeps a singleton list of live dinosaur controllers. It spawns pooled model objects for saved
 * dinosaur records and hands them back to the pool when they are destroyed. Initialize walks the
 * player's dinosaur records and spawns each one whose enclosure has a live controller. It uses the
 * saved spawnpoint, or the enclosure's first one, and snaps it to the NavMesh. Each spawn creates
 * the model from the pool, wraps its DinosaurAgent in a new controller, links that controller into
 * the record and adds it to the list. A record that already has a controller is not spawned again.
 * Clear destroys every tracked dinosaur, which disposes its controller and returns its model to
 * the pool.
 */
using System.Collections.Generic;

using UnityEngine;

using elbeRo.Database;
using elbeRo.Pooling;
using elbeRo.Serialization;
using elbeRo.Singleton;

using Explorers.Database;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.World.Base;
using UnityEngine.AI;
using Explorers.GameLogic.World;

namespace Explorers.GameLogic.Dinosaurs
{
    public sealed class DinosaurManager : AbstractSingleton<DinosaurManager>
    {
        private List<DinosaurController> dinosaurs = new List<DinosaurController>();

        public static void Initialize(IPlayer player)
        {
            PlayerRecord playerRecord = player.Record;

            // respawn dinosaurs
            foreach (DinosaurRecord dinosaurRecord in playerRecord.Dinosaurs)
            {
                // Dinosaurs with no enclosure record, or whose enclosure has no live controller,
                // stay unspawned.
                EnclosureRecord enclosureRecord = dinosaurRecord.Enclosure;

                if (enclosureRecord)
                {
                    EnclosureController enclosureController = enclosureRecord.Controller;
                    if (enclosureController)
                    {
                        // Spawnpoint resolves to null when the saved id no longer matches a
                        // spawnpoint in the enclosure, so the first spawnpoint the enclosure finds
                        // is used instead.
                        SpawnDinosaur(enclosureController, dinosaurRecord, dinosaurRecord.Spawnpoint ?? enclosureController.Enclosure.FindFirst(s => true));
                    }
                }                
            }
        }

        public static void Clear()
        {
            // Always destroys index 0, because each DestroyDinosaur call removes that entry and
            // shrinks the list until it is empty; a foreach would fail here because the list
            // changes while it is iterated.
            while (Instance.dinosaurs.Count > 0)
            {
                DestroyDinosaur(Instance.dinosaurs[0]);
            }
        }

        public static void Shutdown()
        {
            Clear();
        }

        private static DinosaurController CreateController(DinosaurRecord record, DinosaurAgent agent)
        {
            DinosaurController controller = null;
            // A record can own only one controller; a second request logs an error and returns
            // null instead of replacing the existing link.
            if (record.Controller == null)
            {
                controller = new DinosaurController(record, agent);
                record.Controller = controller;
            }
            else
            {
                Debug.LogError("The dinosaur already has a controller attached.");
            }

            return controller;
        }

        /// <summary>
        /// Spawns an existing dinosaur from a playerRecord
        /// </summary>
        public static DinosaurController SpawnDinosaur(EnclosureController enclosureController, DinosaurRecord dinosaurRecord, Spawnpoint spawnpoint)
        {
            Enclosure enclosure = enclosureController.Enclosure;
            // Spawnpoint position and rotation are local to the enclosure transform and are
            // converted to world space below.
            var position = spawnpoint.position;

            // Moves the spawn point onto the closest NavMesh point within 1000 units in any area,
            // so the agent starts on walkable ground.
            NavMesh.SamplePosition(enclosure.transform.TransformPoint(position), out var hit, 1000f, NavMesh.AllAreas);

            Vector3? worldPosition = hit.position;
            // World rotation is the enclosure's rotation followed by the spawnpoint's local
            // rotation.
            Quaternion? worldRotation = enclosure.transform.rotation * spawnpoint.rotation;
            return SpawnDinosaur(dinosaurRecord, false, null, worldPosition, worldRotation);
        }

        /// <summary>
        /// Spawns an existing dinosaur from a playerRecord
        /// </summary>
        public static DinosaurController SpawnDinosaur(DinosaurRecord dinosaurRecord, bool spawnThroughMinigame = false, Transform parent = null, Vector3? worldPosition = null, Quaternion? worldRotation = null)
        {
            // Returns null without spawning when the record already has a controller or has no
            // settings or model.
            if (dinosaurRecord.Controller == null && dinosaurRecord.Settings && dinosaurRecord.Settings.Model)
            {
                // A missing position or rotation defaults to the world origin or no rotation.
                Vector3 position = worldPosition ?? Vector3.zero;
                Quaternion rotation = worldRotation ?? Quaternion.identity;

                GameObject modelObject = GameObjectPool.Instantiate(dinosaurRecord.Settings.Model, parent, position, rotation);
                DinosaurAgent dinosaurAgent = modelObject.GetComponent<DinosaurAgent>();
                DinosaurController dinosaurController = CreateController(dinosaurRecord, dinosaurAgent);

                if (dinosaurController)
                {
                    Instance.dinosaurs.Add(dinosaurController);
                }

                return dinosaurController;
            }

            return null;
        }

        public static bool DestroyDinosaur(DinosaurController dinosaurController)
        {
            bool hasRemoved = RemoveDinosaur(dinosaurController);

            // The model goes back to the pool even when the controller was not in the list; the
            // return value only reports whether it was.
            GameObjectPool.ReturnToPool(dinosaurController.Agent.cachedGameObject);

            return hasRemoved;
        }

        public static bool RemoveDinosaur(DinosaurController dinosaurController)
        {
            bool hasRemoved = false;

            // Dispose runs only for a controller that was still tracked, so removing the same
            // controller twice disposes it once.
            if (Instance.dinosaurs.Remove(dinosaurController))
            {
                dinosaurController.Dispose();

                hasRemoved = true;
            }

            return hasRemoved;
        }
    }
}
