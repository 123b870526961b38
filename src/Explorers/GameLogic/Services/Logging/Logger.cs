namespace Explorers.GameLogic.Services.Logging
{
    /// <summary>
    /// The game's logging service. The game names it only in using aliases that keep Unity's own
    /// Logger out of the way; logging goes through UnityEngine.Debug.
    /// </summary>
    public static class Logger
    {
    }
}
