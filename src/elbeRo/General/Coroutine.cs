using System;
using System.Collections;
using UnityEngine;

namespace elbeRo.General
{
    #region Class: Coroutine

    /// <summary>
    /// A coroutine job that can be paused, continued and killed, and that reports its end through
    /// <see cref="OnJobComplete"/> (true when it was killed). Jobs run on the owner given to
    /// Create, or on a hidden runner that survives scene loads.
    /// </summary>
    public sealed class Coroutine : IPausable
    {
        private readonly IEnumerator routine;
        private readonly MonoBehaviour owner;
        private UnityEngine.Coroutine handle = null;
        private bool isRunning = true;

        /// <summary>
        /// Raised once when the job ends; the argument is true when it ended by KillCoroutine.
        /// </summary>
        public event Action<bool> OnJobComplete = null;

        private Coroutine(IEnumerator routine, bool startImmediately, MonoBehaviour owner)
        {
            this.routine = routine;
            this.owner = owner ? owner : CoroutineRunner.Instance;
            IsPaused = !startImmediately;
            handle = this.owner.StartCoroutine(Run());
        }

        public bool IsPaused { get; private set; }

        #region Static Methods

        /// <summary>
        /// Starts the routine. With startImmediately false the job waits until Continue is called.
        /// </summary>
        public static Coroutine Create(IEnumerator routine, bool startImmediately = true, MonoBehaviour owner = null)
        {
            return new Coroutine(routine, startImmediately, owner);
        }

        /// <summary>
        /// Calls onComplete after the given seconds, unless the job is killed first.
        /// </summary>
        public static Coroutine WaitForSeconds(float seconds, Action onComplete)
        {
            return Create(Wait(seconds, onComplete));
        }

        private static IEnumerator Wait(float seconds, Action onComplete)
        {
            yield return new UnityEngine.WaitForSeconds(seconds);
            if (onComplete != null)
            {
                onComplete();
            }
        }

        #endregion

        #region Methods

        public bool Pause()
        {
            if (!isRunning || IsPaused)
            {
                return false;
            }
            IsPaused = true;
            return true;
        }

        public bool Continue()
        {
            if (!isRunning || !IsPaused)
            {
                return false;
            }
            IsPaused = false;
            return true;
        }

        /// <summary>
        /// Stops the job at once; OnJobComplete is raised with true. Does nothing once it has ended.
        /// </summary>
        public void KillCoroutine()
        {
            if (!isRunning)
            {
                return;
            }
            if (owner && handle != null)
            {
                owner.StopCoroutine(handle);
            }
            Complete(true);
        }

        private IEnumerator Run()
        {
            while (true)
            {
                if (IsPaused)
                {
                    yield return null;
                }
                else if (routine.MoveNext())
                {
                    yield return routine.Current;
                }
                else
                {
                    break;
                }
            }
            Complete(false);
        }

        private void Complete(bool wasKilled)
        {
            if (!isRunning)
            {
                return;
            }
            isRunning = false;
            handle = null;
            if (OnJobComplete != null)
            {
                OnJobComplete(wasKilled);
            }
        }

        #endregion
    }

    #endregion
}
