using UnityEngine;

namespace elbeRo.General
{
    #region Class: CoroutineRunner

    /// <summary>
    /// Hidden component that runs the <see cref="Coroutine"/> jobs which have no owner. It lives on
    /// its own GameObject that survives scene loads and is created on first use.
    /// </summary>
    internal sealed class CoroutineRunner : MonoBehaviour
    {
        private static CoroutineRunner instance = null;

        public static CoroutineRunner Instance
        {
            get
            {
                if (!instance)
                {
                    var host = new GameObject("elbeRo.CoroutineRunner");
                    host.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(host);
                    instance = host.AddComponent<CoroutineRunner>();
                }
                return instance;
            }
        }
    }

    #endregion
}
