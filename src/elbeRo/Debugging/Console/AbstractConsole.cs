using System;

namespace elbeRo.Debugging.Console
{
    #region Class: AbstractConsole

    /// <summary>
    /// Base of the debug console tabs. <see cref="DebugConsole"/> makes one of each kind, shows
    /// <see cref="Name"/> as the tab title and calls <see cref="OnGUI"/> while the tab is selected.
    /// </summary>
    public abstract class AbstractConsole : IConsole
    {
        public abstract String Name { get; }

        public abstract void OnGUI();

        /// <summary>
        /// Called when the console closes; a tab holding resources releases them here.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    #endregion
}
