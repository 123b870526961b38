/*
 * Pickup object in the world that the player collects by clicking it or, for records marked
 * auto-collect, three seconds after UpdateData. Collecting plays the pickup sound and shows a
 * message popup plus a flying icon animation from the object's screen position to the item's
 * target. It then hands the record to the local player and returns the object to the pool.
 * Returning to the pool clears the record and kills any pending auto-collect job, so a reused
 * object starts fresh.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

using elbeRo.Audio;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Serialization;
using elbeRo.Pooling;

using Explorers.GameLogic.Items;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.World;

namespace Explorers.GameLogic.World
{
    [AddComponentMenu("Explorers/GameLogic/World/Collectible")]
    public sealed class Collectible : CachedMonoBehaviour, IPointerClickHandler
    {
        [SerializeField] private AudioObject pickupSfx;

        public CollectibleRecord CollectibleRecord { get; private set; }

        private elbeRo.General.Coroutine collectCoroutine;

        /// <summary>
        /// Must run before any click, since Collect reads the record set here.
        /// </summary>
        public void UpdateData(CollectibleRecord collectibleRecord)
        {
            CollectibleRecord = collectibleRecord;

            // The auto-collect callback runs on completion; a kill (the object going back to the
            // pool, after its record was cleared) collects nothing.
            if (collectibleRecord.AutoCollect)
            {
                collectCoroutine = elbeRo.General.Coroutine.Create(WaitAndCollect(3f), true, null);
                collectCoroutine.OnJobComplete += (bool wasKilled) => { if (!wasKilled) { Collect(); } };
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Collect();
        }

        private void Collect()
        {
            ItemRecord itemRecord = CollectibleRecord.ItemRecord;

            if (pickupSfx) { AudioManager.Play(pickupSfx); }

            // The start point is the object's position mapped onto the popup layer's rect, so both
            // popups fly from where the object sits.
            Vector3 from = cachedGameObject.WorldToPointOnRectTransform(UI.ScreenPopups.Instance.cachedRectTransform);
            Vector3 to = UI.ScreenPopups.GetTargetPosition(itemRecord.ItemSettings);
            // With a count of 3 the text is "x3 " followed by the localized item name.
            string message = "x" + itemRecord.Count + " " + itemRecord.GetLocalizedName();
            UI.ScreenPopups.ShowItemCollectMessage(null, message, itemRecord.ItemSettings.PickSound, null, from, to, null);
            elbeRo.General.Coroutine.Create
            (
                UI.ScreenPopups.ShowItemsCollectMessage
                (
                    itemRecord.ItemSettings.SmallIcon,
                    itemRecord.Count,
                    null,
                    itemRecord.ItemSettings.RewardSound,
                    from,
                    to,
                    0.1f,
                    () => { },
                    null
                ),
                true,
                null
            );

            // The player is given the record before the object goes back to the pool.
            LocalPlayer.Instance.Collect(CollectibleRecord);
            GameObjectPool.ReturnToPool(cachedGameObject);
        }

        private IEnumerator WaitAndCollect(float time)
        {
            yield return new WaitForSeconds(time);
            // Clearing the field on normal completion leaves OnReturnedToPool nothing to kill once
            // the auto-collect has run.
            collectCoroutine = null;
        }

        private void OnReturnedToPool()
        {
            CollectibleRecord = null;

            if (collectCoroutine != null)
            {
                collectCoroutine.KillCoroutine();
                collectCoroutine = null;
            }
        }
    }
}
