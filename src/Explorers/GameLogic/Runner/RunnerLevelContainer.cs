/*
 * Scene singleton whose transform parents the pooled segment models and biomes RunnerManager
 * spawns.
 */
using UnityEngine;
using Explorers.GameLogic.Runner.Cells;

namespace Explorers.GameLogic.Runner
{
    [AddComponentMenu("Explorers/Runner/Runner Level Container")]
    public sealed class RunnerLevelContainer : elbeRo.Singleton.WeakMonoBehaviourSingleton<RunnerLevelContainer> { }
}
