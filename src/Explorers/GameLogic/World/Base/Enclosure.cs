/*
 * Scene component for one enclosure. It holds the enclosure's settings asset and its spawnpoints,
 * and it turns pointer clicks into an interaction on the EnclosureController that EnclosureManager
 * attaches through the Controller property. Drag begin and end only record where a drag started,
 * so a click that ends a long drag is ignored while a short one still counts. Destroying the
 * component removes and disposes its controller through EnclosureManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

using elbeRo.General;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.UI.Window;

using Explorers.Attributes;

namespace Explorers.GameLogic.World.Base
{
    [AddComponentMenu("Explorers/GameLogic/World/Base/Base: Enclosure")]
    public sealed class Enclosure : CachedMonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [SerializeField]
        [VerifyNotNull]
        [EnclosureField]
        private EnclosureSettings settings = null;
        /// <summary>
        /// Kept out of the inspector. Every lookup below reads the array directly, so it has to be
        /// assigned before any spawnpoint query.
        /// </summary>
        [SerializeField, HideInInspector]
        [VerifyContiguous]
        [VerifyNotEmpty]
        private Spawnpoint[] spawnpoints = null;
        public EnclosureSettings Settings
        {
            get { return settings; }
        }

        public EnclosureController Controller { get; set; }
        /// <summary>
        /// Null until a controller is attached; otherwise it is the controller's record.
        /// </summary>
        public EnclosureRecord Record
        {
            get { return Controller == null ? null : Controller.Record; }
        }

        /// <summary>
        /// Interactability is the enabled state of the Collider on this object, which is looked up
        /// once and cached. With no collider the getter returns false and the setter does nothing.
        /// </summary>
        public bool IsInteractable
        {
            get
            {
                if (!cachedCollider) { cachedCollider = GetComponent<Collider>(); }
                return cachedCollider && cachedCollider.enabled;
            }
            set
            {
                if (!cachedCollider) { cachedCollider = GetComponent<Collider>(); }
                if (cachedCollider) { cachedCollider.enabled = value; }
            }
        }
        private Collider cachedCollider = null;
        private bool isDragging = false;
        private Vector2 dragStart = Vector2.zero;

        public int NumSpawnpoints { get { return spawnpoints.Length; } }

        protected override void Awake()
        {
            base.Awake();
            // Enabling here also fills the collider cache, so pointer events can reach the
            // enclosure from the start.
            IsInteractable = true;
        }

        private void OnDestroy()
        {
            if (Controller)
            {
                EnclosureManager.RemoveEnclosure(Controller);
            }
        }

        public void UpdateUnlocked(bool immediately)
        {
        }

        public Spawnpoint GetSpawnpointByGuid(string spawnpointGuid)
        {
            return FindFirst((Spawnpoint s) => { return s.Guid == spawnpointGuid; });
        }

        /// <summary>
        /// Appends matches in array order to the caller's list without clearing it first.
        /// </summary>
        public void FindAll(IList<Spawnpoint> list, System.Predicate<Spawnpoint> predicate)
        {
            for (int i = 0, n = spawnpoints.Length; i < n; ++i)
            {
                Spawnpoint spawnpoint = spawnpoints[i];
                if (predicate(spawnpoint))
                {
                    list.Add(spawnpoint);
                }
            }
        }

        public Spawnpoint FindFirst(System.Predicate<Spawnpoint> predicate)
        {
            for (int i = 0, n = spawnpoints.Length; i < n; ++i)
            {
                Spawnpoint spawnpoint = spawnpoints[i];
                if (predicate(spawnpoint))
                {
                    return spawnpoint;
                }
            }
            return null;
        }

        /// <summary>
        /// The index is not checked here: it must lie in 0..NumSpawnpoints-1, or the array access
        /// throws.
        /// </summary>
        public Spawnpoint GetSpawnPointAt(int index)
        {
            return spawnpoints[index];
        }

        #region Interaction Handling

        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks are ignored while a menu transition is pending.
            if (!MenuManager.Instance.IsPendingTransition)
            {
                // A click counts when no drag is active or when the pointer moved less than 10
                // units since the drag began. The check compares squared lengths, so a move of (6,
                // 8) gives 100, which is not under 100 and blocks the interaction.
                if (!isDragging || (eventData.position - this.dragStart).sqrMagnitude < 100f)
                {
                    if (Controller)
                    {
                        Controller.TryInteraction();
                    }
                }
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragStart = eventData.position;
            isDragging = true;
        }

        /// <summary>
        /// Left empty but kept because Unity's event system only starts a drag on an object that
        /// handles IDragHandler; without it OnBeginDrag and OnEndDrag would not fire.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        { }

        public void OnEndDrag(PointerEventData eventData)
        {
            isDragging = false;
        }

        #endregion // Interaction Handling
    }
}
