/*
 * Scene singleton whose children are the agents RunnerManager shifts back along z on snap-back.
 */
using UnityEngine;
using Explorers.GameLogic.Runner.Cells;

namespace Explorers.GameLogic.Runner
{
    [AddComponentMenu("Explorers/Runner/Runner Agent Container")]
    public sealed class RunnerAgentContainer : elbeRo.Singleton.WeakMonoBehaviourSingleton<RunnerAgentContainer> { }
}
