/*
 * Named debug console drawn in OnGUI and released through IDisposable.
 */
using System;

namespace elbeRo.Debugging.Console
{
    #region Interface: IConsole

    public interface IConsole : IDisposable
    {
        String Name { get; }

        void OnGUI();
    }

    #endregion
}
