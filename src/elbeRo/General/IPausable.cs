/*
 * Pause and Continue each return a Boolean, and IsPaused reports the current state.
 */
using System;

namespace elbeRo.General
{
    #region Interface: IPausable

    public interface IPausable
    {
        #region Interface Methods

        Boolean IsPaused { get; }

        Boolean Pause();

        Boolean Continue();

        #endregion
    }

    #endregion
}
