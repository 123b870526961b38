using System.Collections.Generic;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Pooling;
using Explorers.GameLogic.Player;
using UnityEngine;
using UnityEngine.UI;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// The base's HUD. It holds the tap prompts over the world objects that can be interacted
    /// with, such as the dinosaurs and the base, and shows the player's credits. It starts active
    /// in the scene so that it wakes and registers as Instance, then hides itself until the
    /// local player, once initialized, activates it.
    /// </summary>
    [AddComponentMenu("Explorers/UI/Menus/UI: HUD Menu")]
    public class HUDMenu : AbstractMenuSingleton<HUDMenu>
    {
        [SerializeField, VerifyNotNull] private GameObject interactionPromptContainer = null;
        [SerializeField, VerifyNotNull] private InteractionIconPrompt interactionPromptPrefab = null;
        [SerializeField, VerifyNotNull] private Text coinAmount = null;
        [SerializeField, VerifyNotNull] private Text bluePrintAmount = null;
        [SerializeField, VerifyNotNull] private Text glowingFruitAmount = null;

        private readonly Dictionary<Transform, InteractionIconPrompt> interactionPrompts = new Dictionary<Transform, InteractionIconPrompt>();

        /// <summary>
        /// The parent of every interaction prompt, also of those the runner's cage carriers show.
        /// </summary>
        public GameObject InteractionPromptContainer => interactionPromptContainer;

        protected override void OnAwake()
        {
            base.OnAwake();
            cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Shows every currency's credits and follows their changes while the HUD is shown.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            foreach (Currency currency in new[] { Currency.Coins, Currency.BluePrints, Currency.GlowingFruits })
            {
                int credits;
                LocalPlayer.Instance.Record.Credits.TryGetValue(currency, out credits);
                HandleCurrencyChanged(currency, credits);
            }
            LocalPlayer.Instance.OnCurrencyChanged += HandleCurrencyChanged;
        }

        private void OnDisable()
        {
            LocalPlayer.Instance.OnCurrencyChanged -= HandleCurrencyChanged;
        }

        private void HandleCurrencyChanged(Currency currency, int credits)
        {
            Text amount = currency == Currency.Coins ? coinAmount : currency == Currency.BluePrints ? bluePrintAmount : glowingFruitAmount;
            amount.text = credits.ToString();
        }

        /// <summary>
        /// Objects register on every enable, so a transform that already has a prompt keeps it.
        /// </summary>
        public void AddInteractionPrompt(Transform promptTransform)
        {
            if (!interactionPrompts.ContainsKey(promptTransform))
            {
                GameObject prompt = GameObjectPool.Instantiate(interactionPromptPrefab.gameObject, interactionPromptContainer.transform, Vector3.zero, Quaternion.identity);
                interactionPrompts.Add(promptTransform, prompt.GetComponent<InteractionIconPrompt>());
                interactionPrompts[promptTransform].Show(promptTransform, 0);
            }
        }

        /// <summary>
        /// The prompt of a destroyed object goes back to the pool.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            List<Transform> destroyed = null;
            foreach (KeyValuePair<Transform, InteractionIconPrompt> pair in interactionPrompts)
            {
                if (!pair.Key)
                {
                    GameObjectPool.ReturnToPool(pair.Value.gameObject);
                    (destroyed ??= new List<Transform>()).Add(pair.Key);
                }
            }
            destroyed?.ForEach(key => interactionPrompts.Remove(key));
        }
    }
}
