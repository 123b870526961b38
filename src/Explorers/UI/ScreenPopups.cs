/*
 * Singleton that spawns the pooled item-collect and score popups under its own transform and
 * starts their flights. Each Show method takes the prefab from GameObjectPool at from with the
 * prefab's local scale, activates it and calls DropOut. ShowItemsCollectMessage repeats this as a
 * coroutine, and GetTargetPosition picks where an item should fly.
 */
using System.Collections;
using Exploreres.UI.Shared;
using elbeRo.Audio;
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.Singleton;
using UnityEngine;


namespace Explorers.UI
{
    [AddComponentMenu("Explorers/UI/UI: Canvas")]
    public sealed class ScreenPopups : MonoBehaviourSingleton<ScreenPopups>
    {
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        GameObject collectMessagePrefab = null;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        GameObject scoreMessagePrefab = null;


        public ScreenPopups() { }

        protected override void OnAwake()
        {
            base.OnAwake();

            // Only the collect prefab is deactivated here; both Show methods call SetActive(true)
            // on what they spawn.
            collectMessagePrefab.SetActive(false);
        }

        /// <summary>
        /// Items carrying a CurrencyComponent fly to the currency dialog's coin display; anything
        /// else goes to viewport point (0, 1) of this canvas.
        /// </summary>
        public static Vector3 GetTargetPosition(GameLogic.Items.ItemSettings item)
        {
            if (item.GetComponent<GameLogic.Items.CurrencyComponent>())
            {
                return UI.Dialogs.CurrencyDialog.Instance.CoinDisplay.transform.position;
            }

            return Instance.cachedRectTransform.ViewportPointToWorldPoint(new Vector2(0.0f, 1.0f));
        }

        public static void ShowItemCollectMessage(Sprite sprite, string text, AudioObject sound, AudioObject endSound, Vector3 from, Vector3 to, System.Action onCompleted = null)
        {
            var go = GameObjectPool.Instantiate(Instance.collectMessagePrefab, Instance.cachedTransform, from, null, Instance.collectMessagePrefab.transform.localScale);
            go.SetActive(true);

            var popup = go.GetComponent<ItemCollectPopup>();
            popup.DropOut(sprite, text, from, to, sound, endSound, onCompleted);
        }

        /// <summary>
        /// Spawns ceil(count^(2/3)) popups, one per interval: count 10 gives 4.64, so 5; count 1000
        /// gives 100; count 0 gives none. onUpdate fires as each popup lands. onCompleted fires one
        /// interval after the last spawn, possibly before the popups land.
        /// </summary>
        public static IEnumerator ShowItemsCollectMessage(Sprite sprite, int count, AudioObject sound, AudioObject endSound, Vector3 from, Vector3 to, float interval = 0.25f, System.Action onUpdate = null, System.Action onCompleted = null)
        {
            int numItems = Mathf.CeilToInt(Mathf.Pow(count, 2.0f / 3.0f));
            for (int i = 0; i < numItems; ++i)
            {
                // No text is passed, so only the sprite flies.
                ShowItemCollectMessage(sprite, null, sound, endSound, from, to, () =>
                {
                    if (onUpdate != null)
                    {
                        onUpdate();
                    }
                });
                yield return new WaitForSeconds(interval);
            }

            if (onCompleted != null)
            {
                onCompleted();
            }
        }

        /// <summary>
        /// Shows amount as text with no completion callback.
        /// </summary>
        public static void ShowScoreMessage(int amount, Vector3 from, Vector3 to)
        {
            var go = GameObjectPool.Instantiate(Instance.scoreMessagePrefab, Instance.cachedTransform, from, null, Instance.scoreMessagePrefab.transform.localScale);
            go.SetActive(true);

            var popup = go.GetComponent<ScorePopup>();
            popup.DropOut(amount.ToString(), from, to, null);
        }
    }
}
