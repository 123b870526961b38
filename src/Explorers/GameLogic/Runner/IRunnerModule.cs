using System;

namespace Explorers.GameLogic.Runner
{
    /// <summary>
    /// A part of the runner that lives for one runner session and is disposed when it ends.
    /// </summary>
    public interface IRunnerModule : IDisposable
    {
    }
}
