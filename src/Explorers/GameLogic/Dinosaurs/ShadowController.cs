using UnityEngine;
using UnityEngine.AI;

namespace Explorers.GameLogic.Dinosaurs
{
    /// <summary>
    /// Blob shadow, a child of the dinosaur's model: kept on the ground (the nearest navmesh
    /// point) under its parent, so it stays down when the dinosaur jumps or rears up.
    /// </summary>
    [AddComponentMenu("Explorers/GameLogic/Dinosaurs/Shadow Controller")]
    public class ShadowController : MonoBehaviour
    {
        [SerializeField] private float heightAboveGround = 0.02f;
        [SerializeField] private float maxGroundDistance = 10f;

        private void LateUpdate()
        {
            NavMeshHit hit;
            if (transform.parent && NavMesh.SamplePosition(transform.parent.position, out hit, maxGroundDistance, NavMesh.AllAreas))
            {
                transform.position = hit.position + new Vector3(0f, heightAboveGround, 0f);
            }
        }
    }
}
