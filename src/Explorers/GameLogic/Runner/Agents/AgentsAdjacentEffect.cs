/*
 * Shows the contact effect between the player agent and a cage-carrying enemy while they drive
 * side by side. Initialize records which side the player is on, sets mirrored adjacency bools on
 * both animators and spawns a pooled spark effect as a child. Each frame the effect sits one unit
 * above the midpoint of the two agents. Once the enemy is gone, no longer adjacent or has released
 * its cage, CleanUp clears the bools and returns the sparks and the effect itself to the pool.
 */
using elbeRo.Audio;
using elbeRo.Attributes;
using elbeRo.General;
using elbeRo.Pooling;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents
{
    [AddComponentMenu("Explorers/GameLogic/Runner/Agents/AgentsAdjacentEffect")]
    public class AgentsAdjacentEffect : CachedMonoBehaviour
    {
        [SerializeField]
        GameObject sparkVFX;

        AbstractRunnerAgent player;
        EnemyAgentCarryingCage enemy;
        bool playerIsRight;

        GameObject spawnedSparkVFX;


        public EnemyAgentCarryingCage Enemy { get => enemy; set => enemy = value; }

        public void Initialize(AbstractRunnerAgent player, EnemyAgentCarryingCage enemy)
        {
            this.player = player;
            Enemy = enemy;

            // The player counts as right only with the larger x; equal x counts as left.
            playerIsRight = player.cachedTransform.position.x > enemy.cachedTransform.position.x;

            SetAgentsAdjacentAnimatorBools(true);
            SpawnVFX();
        }

        void SetAgentsAdjacentAnimatorBools(bool isAdjacent)
        {
            if (player != null)
            {
                // The player sees the enemy on the opposite side, so its flag is the inverse of
                // the enemy's.
                player.SetAgentAdjacent(!playerIsRight, isAdjacent);
            }
            if (Enemy != null)
            {
                Enemy.SetAgentAdjacent(playerIsRight, isAdjacent);
            }
        }

        void Update()
        {
            if (Enemy != null && player != null)
            {
                // An enemy at (0,0,10) and a player at (2,0,10) place the effect at (1,1,10).
                cachedTransform.position = (Vector3.up) + Enemy.cachedTransform.position + ((player.cachedTransform.position - Enemy.cachedTransform.position) / 2.0f);
            }
            else
            {
                CleanUpVFX();
            }

            if (Enemy == null || !Enemy.IsPlayerAgentAdjacent || Enemy.IsCageReleased)
            {
                Debug.Log("Stop Player Adjacency Animation");
                CleanUp();
            }

        }

        void SpawnVFX()
        {
          spawnedSparkVFX = GameObjectPool.Instantiate(sparkVFX, cachedTransform, cachedTransform.position);
        }

        void CleanUpVFX()
        {
            if (spawnedSparkVFX)
            {
                GameObjectPool.ReturnToPool(spawnedSparkVFX);
                spawnedSparkVFX = null;
            }
        }

        public void CleanUp()
        {
            CleanUpVFX();
            SetAgentsAdjacentAnimatorBools(false);
            GameObjectPool.ReturnToPool(gameObject);
        }

        void OnReturnedToPool()
        {
            player = null;
            enemy = null;
        }
    }
}
