/*
 * A scene singleton that exposes the base's pivot transform and camera point. It registers its
 * interaction prompt transform with the HUD each time it is enabled, after the base class's
 * OnEnable has run.
 */
namespace Explorers.GameLogic.BaseUpgrades {
    using Dinosaurs;
    using elbeRo.Database;
    using elbeRo.Singleton;
    using UI.Menus;

    using UnityEngine;

    [AddComponentMenu("Explorers/BaseUpgrades/BaseUpgrade Level Container")]
    public sealed class BaseUpgradeLevelContainer : WeakMonoBehaviourSingleton<BaseUpgradeLevelContainer> {
        [SerializeField]
        private Transform basePivot;

        [SerializeField]
        private CameraPoint cameraPoint;

        [SerializeField]
        private Transform interactionPromptTransform;

        public CameraPoint CameraPoint {
            get { return this.cameraPoint; }
        }

        public Transform BasePivot {
            get { return this.basePivot; }
        }

        protected override void OnEnable() {
            base.OnEnable();
            // Runs on every enable, not only the first, and needs HUDMenu.Instance to exist at
            // that moment.
            HUDMenu.Instance.AddInteractionPrompt(interactionPromptTransform);
        }
    }
}
