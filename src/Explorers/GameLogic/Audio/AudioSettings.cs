using UnityEngine;

namespace Explorers.GameLogic.Audio
{
    /// <summary>
    /// Game audio settings asset. The game names it only in a using alias that keeps Unity's own
    /// AudioSettings out of the way; it holds no values yet.
    /// </summary>
    public sealed class AudioSettings : ScriptableObject
    {
    }
}
