using Explorers.GameLogic.Dinosaurs;
using Explorers.ShowRoom;
using Explorers.UI.Menus;
using elbeRo.Pooling;
using elbeRo.Singleton;
using System.Collections.Generic;
using UnityEngine;

namespace Explorers.GameLogic.ShowRoom
{
    /// <summary>
    /// Class for controlling the show room.
    /// </summary>
    [AddComponentMenu("Explorers/GameLogic/ShowRoom Manager")]
    public sealed class ShowRoomManager : WeakMonoBehaviourSingleton<ShowRoomManager>
    {
        [SerializeField] private Vector3 offset;

        private ShowRoomToyset previousToyset;
        private int currentToysetIndex;

        private List<ShowRoomToyset> spawnedToysets = new List<ShowRoomToyset>();
        private List<ShowRoomSettings> toysetSettings;

        /// <summary>
        /// Gets a list with the <see cref="ShowRoomSettings">toysets</see> available.
        /// </summary>
        public List<ShowRoomSettings> Toysets
        {
            get
            {
                // Loaded once and cached; later changes to the database are not picked up.
                if (toysetSettings == null)
                {
                    toysetSettings = ShowRoomDatabase.GetAllShowRoomSettings();
                }
                return toysetSettings;
            }
        }

        /// <summary>
        /// The current <see cref="ShowRoomSettings">toyset</see> index.
        /// </summary>
        public int CurrentToySetIndex
        {
            get { return currentToysetIndex; }
        }

        protected override void OnStart()
        {
            base.OnStart();

            SpawnAllToysets();

            // This is the index of the first toyset; FocusNextToyset(false) then clamps it to 0
            // and focuses that toyset.
            currentToysetIndex = 0;

            Debug.Log("Started: " + spawnedToysets.Count);
            if (spawnedToysets.Count > 0)
            {
                FocusNextToyset(false, 0);
            }
        }

        private void SpawnAllToysets()
        {
            for (int i = 0; i < Toysets.Count; i++)
            {
                // Centres the row of toysets on the manager: with 4 toysets and an offset of 10 on
                // X, they are placed at -15, -5, 5 and 15.
                SpawnToyset(Toysets[i], (i - (Toysets.Count - 1) / 2.0f) * offset);
            }
        }

        private void SpawnToyset(ShowRoomSettings showRoomSettings, Vector3 position)
        {
            spawnedToysets.Add(GameObjectPool.Instantiate(showRoomSettings.Prefab, cachedTransform, position).GetComponent<ShowRoomToyset>());
        }

        /// <summary>
        /// Destroys all spawned toysets.
        /// </summary>
        public void CleanUpToysets()
        {
            for (int i = 0; i < spawnedToysets.Count; i++)
            {
                // Toysets go back to the pool; previousToyset is not cleared here.
                GameObjectPool.ReturnToPool(spawnedToysets[i].gameObject);
            }
            spawnedToysets.Clear();
        }

        private void FocusToyset(ShowRoomToyset toyset, float time = 0.5f)
        {
            // Focus is only handed over when the camera move ends; a move that is interrupted
            // never switches focus.
            ShowRoomCameraController.Instance.MoveToCameraPoint(toyset.Camera, time, () =>
            {
                // disable focus indication on old toyset
                if (previousToyset != null)
                {
                    previousToyset.OnFocusChanged(false);
                }

                // enable focus indication on focused toyset
                toyset.OnFocusChanged(true);
                previousToyset = toyset;
            });
        }

        /// <summary>
        /// Focus the next toyset in the specified direction.
        /// </summary>
        /// <param name="forward"> If true pick the forward indexed toyset; otherwise the backwards indexed. </param>
        /// <param name="time"> The travel time. </param>
        public void FocusNextToyset(bool forward, float time = 0.5f)
        {
            // Clamped so that paging past either end stays on the first or last toyset.
            currentToysetIndex = Mathf.Clamp(currentToysetIndex + (forward ? 1 : -1), 0, Toysets.Count - 1);
            var toyset = spawnedToysets[currentToysetIndex];
            // The camera does not move again if the toyset is already in focus.
            if (previousToyset != toyset)
            {
                FocusToyset(toyset, time);
            }

            // Notify the showroom menu when paging to the last or first toyset
            if (currentToysetIndex == Toysets.Count - 1 && forward)
            {
                ShowroomMenu.Instance.FirstOrLastToysetFocused(false);
            }
            else if (currentToysetIndex == 0 && !forward)
            {
                ShowroomMenu.Instance.FirstOrLastToysetFocused(true);
            }
        }
    }
}
