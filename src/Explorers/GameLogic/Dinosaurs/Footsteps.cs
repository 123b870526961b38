/*
 * Plays footstep sounds and particles when a foot lands. Every frame a ray is cast down from one
 * unit above each foot and reaches footstepTriggerHeight below it. A foot that was airborne and
 * now hits something triggers the effect for the hit object's layer, taken from the first mapping
 * whose mask contains that layer. Per-foot grounded flags make the effect play once per landing.
 * The raycast mask is the union of all mapping masks, so surfaces on unmapped layers count as no
 * ground.
 */
using System.Collections.Generic;

using UnityEngine;

using elbeRo.Audio;
using elbeRo.General;
using elbeRo.Pooling;

namespace Explorers.GameLogic.Dinosaurs
{
    public class Footsteps : CachedMonoBehaviour
    {
        [SerializeField]
        private List<Transform> feet;

        [SerializeField]
        private float footstepTriggerHeight;

        [SerializeField]
        private FootstepMapping[] effectMappings;

        [SerializeField]
        private bool debugDraw;

        private List<bool> feetGrounded;
        private LayerMask raycastMask;

        protected override void Awake()
        {
            base.Awake();

            feetGrounded = new List<bool>();

            for (int i = 0; i < feet.Count; ++i)
            {
                // Feet start as grounded, so feet already on the ground play no footstep on the
                // first frame.
                feetGrounded.Add(true);
            }

            for (int i = 0; i < effectMappings.Length; ++i)
            {
                // ORs every mapping's mask together; e.g. masks 256 and 512 give 768.
                raycastMask.value |= effectMappings[i].layermask.value;
            }
        }

        private void Update()
        {
            for (int i = 0; i < feet.Count; ++i)
            {
                // With footstepTriggerHeight 0.2 and the foot at y 0.15 over ground at 0, the ray
                // runs from 1.15 down to -0.05 and hits; at y 0.3 it stops at 0.1 and misses.
                bool raycast = Physics.Raycast(feet[i].position + Vector3.up, Vector3.down, out RaycastHit hit, footstepTriggerHeight + 1.0f, raycastMask.value);

                if (!feetGrounded[i] && raycast)
                {
                    feetGrounded[i] = true;

                    if (raycast)
                    {
                        // Turns the layer index into a one-bit mask, e.g. layer 8 becomes 256, so
                        // it can be ANDed with the mapping masks.
                        LayerMask hitLayer = (1 << hit.transform.gameObject.layer);
                        PlayEffect(feet[i], hitLayer);
                    }
                }
                else if (feetGrounded[i] && !raycast)
                {
                    feetGrounded[i] = false;
                }
            }
        }

        private void PlayEffect(Transform parent, LayerMask layer)
        {
            for (int i = 0; i < effectMappings.Length; ++i)
            {
                // Only the first matching mapping plays; the break stops later mappings that also
                // contain the layer.
                if ((effectMappings[i].layermask & layer) != 0)
                {
                    if (effectMappings[i].soundEffect != null)
                    {
                        AudioManager.Play(effectMappings[i].soundEffect, parent);

                    }

                    if (effectMappings[i].particleEffect != null)
                    {
                        GameObject particleEffect = GameObjectPool.Instantiate(effectMappings[i].particleEffect, parent);
                        // The particle is parented to the foot and placed at its origin, so it
                        // appears at the foot.
                        particleEffect.transform.localPosition = Vector3.zero;
                    }

                    break;
                }
            }
        }

        private void OnDrawGizmos()
        {
            if (debugDraw && feetGrounded != null)
            {
                // Bounded by both counts, because feetGrounded is only filled in Awake.
                for (int i = 0; i < feet.Count && i < feetGrounded.Count; ++i)
                {
                    Color prevColor = Gizmos.color;

                    if (!feetGrounded[i])
                    {
                        Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
                    }
                    else if (feetGrounded[i])
                    {
                        Gizmos.color = new Color(0.0f, 1.0f, 0.0f, 0.5f);
                    }

                    Gizmos.DrawSphere(feet[i].position, 0.25f);
                    Gizmos.color = prevColor;
                }
            }
        }
    }
}
