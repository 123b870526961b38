/*
 * Clickable scene object for one dinosaur. It connects a DinosaurController, which supplies the
 * record and settings, to the Unity components on the same object: animator, nav agent, collider,
 * state machine runtime, skinned mesh materials and idle audio. Assigning a controller pushes the
 * settings' main texture onto the mesh. Clicks go to the controller's TryInteraction, and
 * destroying the object removes the controller from DinosaurManager. Enabling resumes the idle
 * sound and registers the interaction prompt with the HUD; disabling pauses the sound. Returning
 * to the pool drops the controller.
 */
#region using directives

using elbeRo.AssetVerifier.Attributes;
using Explorers.Camera;
using Explorers.Input;
using Explorers.UI.Menus;

using elbeRo.Attributes;
using elbeRo.Audio;
using elbeRo.General;
using elbeRo.GameObjectStateMachine;
using elbeRo.Pooling;
using elbeRo.UI.UGUI;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.AI;
#endregion

namespace Explorers.GameLogic.Dinosaurs
{
    [AddComponentMenu("Explorers/GameLogic/Dinosaurs/Dinosaur Agent")]
    public sealed class DinosaurAgent : AbstractClickableMonoBehaviour
    {
        #region Fields
        [SerializeField]
        [Header("Animation")]
        [AnimatorParameter(AnimatorControllerParameterType.Trigger)]
        private string treatTrigger;

        [SerializeField]
        [AnimatorParameter(AnimatorControllerParameterType.Trigger)]
        private string reactTrigger;

        /// <summary>
        /// Played at this transform while the agent is enabled and paused while it is disabled.
        /// </summary>
        [SerializeField]
        [Header("Default Sounds")]
        private AudioObject idleAudio;

        [SerializeField]
        private AudioObject treatAudio;

        [SerializeField]
        private AudioObject reactAudio;

        [SerializeField]
        [VerifyNotNull]
        private GameObjectController freeRoamingController;
        
        [SerializeField]
        [VerifyNotNull]
        private GameObjectController closeUpController;

        /// <summary>
        /// Handed to the HUD as an interaction prompt on every enable.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        private Transform interactionPromptTransform;

        /// <summary>
        /// Lazily filled from the first material of the skinned mesh, or set through the
        /// MainTexture setter.
        /// </summary>
        private Texture2D mainTexture;

        private Collider cachedCollider;

        private Animator cachedAnimator;

        /// <summary>
        /// Found lazily, including inactive children, and then cached.
        /// </summary>
        ShadowController blobShadow;

        private DinosaurController controller;
        private NavMeshAgent cachedAgent;
        private GameObjectRuntime cachedRuntime;
        /// <summary>
        /// A single playing instance, reused across enable and disable cycles.
        /// </summary>
        private AudioObjectComponent idleInstance;

        #endregion

        #region Constructors
        #endregion

        #region Properties
        public DinosaurController Controller
        {
            get { return controller; }
            // Setting a non-null controller applies its settings' texture when one exists. Setting
            // null leaves the current texture on the mesh.
            set {
                controller = value;
                if (Controller != null) {
                    DinosaurSettings settings = Settings;
                    if (settings && settings.MainTexture) {
                        MainTexture = settings.MainTexture;
                    }
                }
            }
        }

        public DinosaurSettings Settings
        {
            get
            {
                // Null when there is no controller or no record.
                return Record ? Record.Settings : null;
            }
        }

        public DinosaurRecord Record
        {
            get
            {
                return Controller != null ? Controller.Record : null;
            }
        }

        public Texture2D MainTexture
        {
            get
            {
                // Reads the first material of the first SkinnedMeshRenderer in the children. A
                // main texture that isn't a Texture2D gives null, so the lookup is retried on the
                // next read.
                if (!mainTexture) {
                    SkinnedMeshRenderer skeleton = GetComponentInChildren<SkinnedMeshRenderer>();
                    if (skeleton) {
                        mainTexture = skeleton.materials[0].mainTexture as Texture2D;
                    }
                }

                return mainTexture;
            }

            set
            {
                mainTexture = value;
                // Reading Renderer.materials gives this renderer its own material instances, so
                // the change doesn't reach the shared material.
                SkinnedMeshRenderer skeleton = GetComponentInChildren<SkinnedMeshRenderer>();
                if (skeleton) {
                    skeleton.materials[0].mainTexture = mainTexture;

                    // Only the first two slots are updated. For example, with three materials,
                    // slots 0 and 1 get the texture and slot 2 keeps its own.
                    if(skeleton.materials.Length > 1 && skeleton.materials[1]) {
                        skeleton.materials[1].mainTexture = mainTexture;
                    }
                }
            }
        }

        public bool AgentIsInteractable
        {            
            // Interactable only when the collider is missing or enabled and the event listener is
            // interactable. The setter changes both, or only the listener when there is no
            // collider.
            get { return (cachedCollider == null || cachedCollider.enabled) && UGUIEventListener.Get(cachedGameObject).Interactable; }
            set
            {
                if(cachedCollider) {
                    cachedCollider.enabled = value;
                }

                UGUIEventListener.Get(cachedGameObject).Interactable = value;
            }
        }
        
        public ShadowController BlobShadow {
            get {
                if(blobShadow == null) {
                    // When no ShadowController exists, this stays null and the search runs again
                    // on the next read.
                    blobShadow = GetComponentInChildren<ShadowController>(true);
                }
                return blobShadow;
            }
        }

        public GameObjectRuntime GameObjectRuntime { get { return cachedRuntime; } }
        #endregion

        #region MonoBehaviour Methods
        /// <summary>
        /// Caches the components later members use. OnAnimatorMove reads the agent and animator
        /// without checking them, so both must be on this object.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            cachedCollider = GetComponent<Collider>();
            cachedAnimator = GetComponent<Animator>();
            cachedAgent = GetComponent<NavMeshAgent>();
            cachedRuntime = GetComponent<GameObjectRuntime>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            EnableIdleAudio(true);
            HUDMenu.Instance.AddInteractionPrompt(interactionPromptTransform);
        }

        private void OnDisable()
        {
            EnableIdleAudio(false);
        }

        private void OnDestroy()
        {
            if (Controller != null) {
                DinosaurManager.RemoveDinosaur(Controller);
            }
            // Dropped after removal so that a late click or lookup finds no controller.
            Controller = null;
        }

        /// <summary>
        /// Moves the nav agent by the animator's root motion: a step of 0.05 units at 0.02 seconds
        /// per frame gives a velocity of 2.5. A zero deltaTime (paused) keeps the last velocity.
        /// </summary>
        private void OnAnimatorMove()
        {
            if (Time.deltaTime > 0f) {
                cachedAgent.velocity = cachedAnimator.deltaPosition / Time.deltaTime;
            }
            // Facing follows the animation's root rotation rather than the nav agent's path.
            cachedTransform.rotation = cachedAnimator.rootRotation;
        }

        #endregion

        /// <summary>
        /// Delegates to the GameObjectRuntime cached in Awake.
        /// </summary>
        public void SetGameObjectController(GameObjectController controller)
        {           
            GameObjectRuntime.SetController(controller, true);
        }
        
        public void SetTrigger(string trigger)
        {
            GameObjectRuntime.SetTrigger(trigger);
        }

        /// <summary>
        /// Fires the Animator trigger directly, unlike SetTrigger, which goes through the state
        /// machine runtime. It does nothing when there is no Animator.
        /// </summary>
        public void TriggerAnimation(string trigger, int index = -1)
        {
            if (cachedAnimator) {
                cachedAnimator.SetTrigger(trigger);
            }
        }

        public void PlayAnimation(string name, int index = -1)
        {
            if (cachedAnimator) {
                cachedAnimator.Play(name);
            }
        }

        #region Audio
        /// <summary>
        /// The first enable starts a new instance at this transform, and later enables continue it.
        /// A disable pauses it. A destroyed instance counts as missing and is recreated on the next
        /// enable. Without idleAudio, nothing happens.
        /// </summary>
        private void EnableIdleAudio(bool enable)
        {
            if (idleAudio) {
                if(!idleInstance && enable) {
                    idleInstance = AudioManager.Play(idleAudio, cachedTransform);
                } else if(enable) {
                    idleInstance.Continue();
                } else if(!enable && idleInstance) {
                    idleInstance.Pause();
                }
            }
        }

        #endregion
        public override void HandleClickEvent(PointerEventData eventData)
        {
            // Clicks on an agent without a controller are ignored.
            if (Controller != null) {
                Controller.TryInteraction(this);
            }
        }

        void OnReturnedToPool()
        {
            // Clears the link to the previous dinosaur; the mesh keeps its last texture until a
            // new controller is assigned.
            Controller = null;
        }
    }
}
