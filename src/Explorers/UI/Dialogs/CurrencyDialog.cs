/*
 * Shows the player's coin, blueprint and glowing-fruit amounts, with the global upgrade bonus text
 * for coins and blueprints. Show fills all three from the player's record, then subscribes to
 * currency changes so that each change updates only its own row, and Hide unsubscribes.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Singleton;
using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Player;
using UnityEngine;
using UnityEngine.UI;
using Explorers.GameLogic.Runner;

namespace Explorers.UI.Dialogs
{
    [AddComponentMenu( "Explorers/UI/Dialogs/UI: Currency Dialog" )]
    public sealed class CurrencyDialog : AbstractDialog<CurrencyDialog>
    {
        [SerializeField, VerifyNotNull]
        [Header( "Currencies" )]
        private Text coinAmount;
        [SerializeField, VerifyNotNull]
        private Text bluePrintAmount;
        [SerializeField, VerifyNotNull]
        private Text glowingFruitAmount;

        [SerializeField, VerifyNotNull]
        private Text coinBonus;
        [SerializeField, VerifyNotNull]
        private Text bluePrintBonus;
        [SerializeField, VerifyNotNull]
        private Text glowingFruitBonus;

        /// <summary>
        /// Exposes the coin text's rect, for example as a screen target for coin effects.
        /// </summary>
        public RectTransform CoinDisplay { get { return coinAmount.rectTransform; } }

        #region API

        public void Show()
        {
            ShowInternal();
            // A currency that is missing from the credits dictionary is shown as 0.
            UpdateCurrency( Currency.Coins, LocalPlayer.Instance.Record.Credits.ContainsKey( Currency.Coins ) ? LocalPlayer.Instance.Record.Credits[Currency.Coins] : 0 );
            UpdateCurrency( Currency.BluePrints, LocalPlayer.Instance.Record.Credits.ContainsKey( Currency.BluePrints ) ? LocalPlayer.Instance.Record.Credits[Currency.BluePrints] : 0 );
            UpdateCurrency( Currency.GlowingFruits, LocalPlayer.Instance.Record.Credits.ContainsKey( Currency.GlowingFruits ) ? LocalPlayer.Instance.Record.Credits[Currency.GlowingFruits] : 0 );

            // Subscribed after the first fill; Hide removes it, so closed dialogs get no updates.
            LocalPlayer.Instance.OnCurrencyChanged += HandleCurrencyChangedEvent;
        }

        public override bool Hide( System.Action onComplete = null )
        {
            LocalPlayer.Instance.OnCurrencyChanged -= HandleCurrencyChangedEvent;
            return base.Hide( onComplete );
        }



        #endregion



        #region Command/State Handling

        private void HandleCurrencyChangedEvent( Currency currency, int newAmount )
        {
            UpdateCurrency( currency, newAmount );
        }

        private void UpdateCurrency( Currency currency, int newAmount )
        {
            // The bonus text is refreshed together with the amount each time; currencies not
            // listed here are ignored.
            switch( currency )
            {
                case Currency.Coins:
                    coinAmount.text = newAmount.ToString();
                    coinBonus.text = BaseUpgradeManager.Instance.GetGlobalModifierText( ScoreEventType.CoinCollected );
                    break;
                case Currency.BluePrints:
                    bluePrintAmount.text = newAmount.ToString();
                    bluePrintBonus.text = BaseUpgradeManager.Instance.GetGlobalModifierText( ScoreEventType.BluePrintCollected );
                    break;
                case Currency.GlowingFruits:
                    glowingFruitAmount.text = newAmount.ToString();
                    // Glowing fruits have no bonus, so their bonus text is blanked.
                    glowingFruitBonus.text = string.Empty;
                    break;
            }
        }

        #endregion



        #region Misc Private

        protected override void UpdateDataInternal()
        {
        }

        #endregion
    }
}
