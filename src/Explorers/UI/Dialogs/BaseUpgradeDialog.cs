/*
 * Shows what the next base upgrade costs and which of its components appear in the UI, and lets
 * the player buy it when they can afford both its coin and blueprint price. BaseUpgradeManager is
 * read live through NextBaseUpgrade, so the same property gives the following upgrade, or null,
 * once UpgradeBase has run. While the dialog is shown it listens to the local player's currency
 * changes and re-checks affordability, and music is ducked to half volume. A click deducts both
 * prices, upgrades the base, redraws the panel and tells any running minigame. When no upgrade is
 * left, a maxed-out container replaces the costs, list and button.
 */
using System;
using System.Collections.Generic;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using elbeRo.Extensions;
using elbeRo.Singleton;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.UI;
using Explorers.GameLogic;
using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Player;
using elbeRo.Pooling;
using Explorers.GameLogic.Minigames;

using Object = UnityEngine.Object;

namespace Explorers.UI.Dialogs
{
    [AddComponentMenu( "Explorers/UI/Dialogs/UI: Base Upgrade Dialog" )]
    public sealed class BaseUpgradeDialog : AbstractDialog<BaseUpgradeDialog>
    {
        /// <summary>
        /// SetUpgradeButtonActive swaps this button's Image sprite and raycast flag, and OnAwake
        /// hooks its click.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private GameObject upgradeButton;
        /// <summary>
        /// Slot 1 (icon and text) always shows coins and slot 2 always shows blueprints.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private Image costIcon1;
        [SerializeField, VerifyNotNull]
        private Image costIcon2;
        [SerializeField, VerifyNotNull]
        private Text costText1;
        [SerializeField, VerifyNotNull]
        private Text costText2;
        [SerializeField, VerifyNotNull]
        private Sprite upgradeButtonActive;
        [SerializeField, VerifyNotNull]
        private Sprite upgradeButtonInactive;

        /// <summary>
        /// Template that is pooled once for each UI-visible component of the next upgrade and
        /// parented under layoutGroup.
        /// </summary>
        [Header( "Component List Element" )]
        [SerializeField, VerifyNotNull]
        private GameObject baseUpgradeComponentPrefab;
        [SerializeField, VerifyNotNull]
        private LayoutGroup layoutGroup;

        /// <summary>
        /// Put on every material of the preview instance.
        /// </summary>
        [Header( "Preview Shader" )]
        [SerializeField]
        private Shader replacementShader;

        /// <summary>
        /// Shown on its own when no upgrade remains; ToggleMaxedOutContainer hides the three
        /// containers below at the same time.
        /// </summary>
        [SerializeField, VerifyNotNull]
        [Header( "Container for maxed out" )]
        private GameObject maxedOutContainer;
        [SerializeField, VerifyNotNull]
        private GameObject costsContainer;
        [SerializeField, VerifyNotNull]
        private GameObject upgradesContainer;
        [SerializeField, VerifyNotNull]
        private GameObject upgradeButtonContainer;


        /// <summary>
        /// Optional; the click handler spawns it only when it is assigned.
        /// </summary>
        [SerializeField]
        private GameObject baseUpgradeVFX;


        /// <summary>
        /// Pooled preview instance; it goes back to the pool before each refresh of the cost data.
        /// </summary>
        private GameObject spawnedPreviewPrefab;
        public BaseUpgradeSettingsRecord NextBaseUpgrade { get { return BaseUpgradeManager.Instance.NextBaseUpgrade; } }
        public GameObject SpawnedPreviewPrefab { get { return spawnedPreviewPrefab; } }

        /// <summary>
        /// Cached by UpdateUpgradability; the click handler checks this flag and does not re-query
        /// the player's credits.
        /// </summary>
        private bool canBeUpgraded;


        /// <summary>
        /// Pooled list rows spawned for the current upgrade, kept so they can be returned to the
        /// pool.
        /// </summary>
        private List<GameObject> spawnedItems = new List<GameObject>();

        protected override void OnAwake()
        {
            base.OnAwake();

            UGUIEventListener.Get( upgradeButton ).onPointerClick += HandleUpgradeButtonClicked;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The template stays inactive so it never shows as a row itself.
            baseUpgradeComponentPrefab.SetActive( false );
            // Credits may have changed while the dialog was closed, so affordability is worked out
            // again on each enable.
            UpdateUpgradability();
        }

        private void UpdateUpgradability()
        {
            if( NextBaseUpgrade != null )
            {
                // Both prices must be met; for example, a price of 100 coins and 2 blueprints
                // against 150 coins and 1 blueprint gives false, so the button is inactive.
                canBeUpgraded = LocalPlayer.Instance.CanAfford( Currency.Coins, NextBaseUpgrade.Settings.CoinPrice ) && LocalPlayer.Instance.CanAfford( Currency.BluePrints, NextBaseUpgrade.Settings.BluePrintPrice );
            }
            else
            {
                canBeUpgraded = false;
            }
            
            SetUpgradeButtonActive( canBeUpgraded );
        }

        private void OnParentBeingDeactivated()
        {
            // Every spawned row is returned to the pool and the list is emptied, then the preview
            // goes back as well.
            for( int i = 0; i < spawnedItems.Count; ++i )
            {
                GameObjectPool.ReturnToPool( spawnedItems[i] );
            }
            spawnedItems.Clear();
            
            GameObjectPool.ReturnToPool( spawnedPreviewPrefab );
        }

        private void HandleUpgradeButtonClicked( GameObject go )
        {
            // An inactive button also has raycastTarget off, so this flag acts as a second gate.
            if( canBeUpgraded )
            {
                if( baseUpgradeVFX )
                {
                    GameObjectPool.Instantiate( baseUpgradeVFX
                                              , BaseUpgradeLevelContainer.Instance.cachedTransform
                                              , BaseUpgradeLevelContainer.Instance.cachedTransform.position );
                }

                // The prices are read before UpgradeBase, because after that call NextBaseUpgrade
                // points at the following record.
                LocalPlayer.Instance.RemoveCredits( Currency.Coins, NextBaseUpgrade.Settings.CoinPrice );
                LocalPlayer.Instance.RemoveCredits( Currency.BluePrints, NextBaseUpgrade.Settings.BluePrintPrice );

                BaseUpgradeManager.Instance.UpgradeBase();

                // The currency events of the removal above weighed the bought upgrade's prices; this
                // call weighs the next upgrade's, with no event needed.
                UpdateUpgradability();

                // Redraws the costs and list for the new next upgrade, or switches to the
                // maxed-out view.
                UpdateDataInternal();

                UpdateMinigameCameraPoint();
            }
        }
    

        private void UpdateMinigameCameraPoint()
        {
            // Runs only while a minigame is active; its state machine gets the "BaseWasUpgraded"
            // trigger.
            if( MinigameRuntimeManager.Current )
            {
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger( "BaseWasUpgraded" );
            }
        }

        public void Show()
        {
            ShowInternal();

            AudioManager.Instance.DuckCategory( AudioManager.musicCategoryId, 0.5f );

            // Paired with the removal in Hide; without that removal the handler would keep running
            // after the dialog closes.
            LocalPlayer.Instance.OnCurrencyChanged += HandleCurrencyChangedEvent;
        }



        public override bool Hide( Action onComplete = null )
        {
            // Unsubscribes and restores full music volume before the base hide runs.
            LocalPlayer.Instance.OnCurrencyChanged -= HandleCurrencyChangedEvent;

            AudioManager.Instance.DuckCategory( AudioManager.musicCategoryId, 1.0f );

            return base.Hide( onComplete );
        }

        

        /// <summary>
        /// The changed currency and amount are ignored; both prices are weighed again on any
        /// change.
        /// </summary>
        private void HandleCurrencyChangedEvent( Currency type, int amount )
        {
            UpdateUpgradability();
        }

        protected override void UpdateDataInternal()
        {
            if( NextBaseUpgrade != null )
            {
                // The old preview is returned before new data is shown.
                GameObjectPool.ReturnToPool( spawnedPreviewPrefab );

                costText1.text = NextBaseUpgrade.Settings.CoinPrice.ToString();
                costText2.text = NextBaseUpgrade.Settings.BluePrintPrice.ToString();

                costIcon1.sprite = GameSettings.Instance.GetCurrencyIcon( Currency.Coins );
                costIcon2.sprite = GameSettings.Instance.GetCurrencyIcon( Currency.BluePrints );

                SpawnUIComponents();
                
                ToggleMaxedOutContainer( false );
            }
            else
            {
                ToggleMaxedOutContainer( true );
                ShowBaseUpgradesMaxedOut();
            }
        }

        private void ToggleMaxedOutContainer( bool maxedOut )
        {
            maxedOutContainer.SetActive( maxedOut );
            costsContainer.SetActive( !maxedOut );
            upgradesContainer.SetActive( !maxedOut );
            upgradeButtonContainer.SetActive( !maxedOut );
        }

        /// <summary>
        /// Rebuilds the component list from scratch each time the upgrade data is refreshed.
        /// </summary>
        private void SpawnUIComponents()
        {
            //Clear the UI
            layoutGroup.ClearItems<BaseUpgradeComponentUIItem>( false );
            // The layout's items were cleared just above, so the tracking list is reset to match.
            spawnedItems.Clear();
            List<AbstractBaseUpgradeComponent> components = null;
            if( NextBaseUpgrade != null )
            {
                components = NextBaseUpgrade.Settings.GetComponents();
            }

            for( int i = 0; i < components.Count; i++ )
            {
                var component = components[i];

                // Only components flagged SpawnsInUI get a row; for example, 4 components with 2
                // flagged give 2 rows.
                if ( component.SpawnsInUI )
                {
                    GameObject go = GameObjectPool.Instantiate( baseUpgradeComponentPrefab, layoutGroup.transform );
                    // Activated explicitly because the template it copies is kept inactive.
                    go.SetActive( true );
                    BaseUpgradeComponentUIItem item = go.GetComponent<BaseUpgradeComponentUIItem>();
                    item.Show( component );

                    spawnedItems.Add( go );
                }
            }
        }

        private void SpawnPreviewPrefab()
        {
            // Spawns the next upgrade's prefab under the level container as a preview.
            spawnedPreviewPrefab = GameObjectPool.Instantiate( NextBaseUpgrade.Settings.Prefab, BaseUpgradeLevelContainer.Instance.cachedTransform );

            if (spawnedPreviewPrefab)
            {
                Renderer[] renderers = spawnedPreviewPrefab.GetComponentsInChildren<Renderer>();

                for (int i = 0; i < renderers.Length; i++)
                {
                    // Renderer.materials hands back this renderer's own material instances, so the
                    // shader swap changes only this preview and not the shared assets.
                    Material[] mats = renderers[i].materials;
                    for( int j = 0; j < mats.Length; j++ )
                    {
                        mats[j].shader = replacementShader;
                    }
                }
            }
        }

        private void ShowBaseUpgradesMaxedOut()
        {
            Debug.Log( "Maxed out base" );
            layoutGroup.ClearItems<BaseUpgradeComponentUIItem>( false );
            // With nothing left to buy, the button is shown inactive and cannot be clicked.
            SetUpgradeButtonActive( false );
        }

        private void SetUpgradeButtonActive( bool isActive )
        {
            var image = upgradeButton.GetComponent<Image>();
            // Active shows the active sprite and lets UI raycasts hit the button; inactive does
            // the reverse.
            image.sprite = isActive ? upgradeButtonActive : upgradeButtonInactive;
            image.raycastTarget = isActive;
        }
    }
}
