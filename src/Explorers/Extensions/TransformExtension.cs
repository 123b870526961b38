/*
 * Starts and stops endless wobble (punch-scale) and shake tweens on a Transform. Each effect is
 * driven by a coroutine that waits a random delay before each round. A new round's tween starts
 * only after the previous one completes. The current tween is kept in a static dictionary keyed by
 * Transform. The stop methods rewind that tween, destroy it and drop the entry. They run when the
 * coroutine job completes and also at the start of a loop, so a new loop first clears any recorded
 * tween of the same kind.
 */
namespace Explorers.Extensions {
    using System.Collections;
    using System.Collections.Generic;

    using elbeRo.General;

    using UnityEngine;

    using Coroutine = elbeRo.General.Coroutine;

    public static class TransformExtension {
        /// <summary>
        /// Used as the range for each round's delay when the caller passes no randomFrequency.
        /// </summary>
        private static readonly MinMaxFloat defaultFrequency = new MinMaxFloat(2f, 5f);
        /// <summary>
        /// Shared by all transforms. Each holds at most one tween per Transform, overwritten by
        /// every new round.
        /// </summary>
        private static Dictionary<Transform, GoTween> activeWobbleTweens = new Dictionary<Transform, GoTween>();
        private static Dictionary<Transform, GoTween> activeShakeTweens = new Dictionary<Transform, GoTween>();

        public static Coroutine WobbleLoop(this Transform transform, Vector3 strength, float time = 2f, MinMaxFloat? randomFrequency = null) {
            Coroutine coroutine = Coroutine.Create(WobbleLoopInternal(transform, strength, time, randomFrequency ?? defaultFrequency), true, null);
            // Whether the job finishes or is killed, the recorded wobble tween is rewound and
            // removed.
            coroutine.OnJobComplete += (bool wasKilled) => StopWobbleLoop(transform);
            return coroutine;
        }

        public static Coroutine ShakeLoop(this Transform transform, Vector3 strength, float time = 2f, GoShakeType shakeType = GoShakeType.Eulers, MinMaxFloat? randomFrequency = null) {
            Coroutine coroutine = Coroutine.Create(ShakeLoopInternal(transform, strength, time, shakeType, randomFrequency ?? defaultFrequency), true, null);
            coroutine.OnJobComplete += (bool wasKilled) => StopShakeLoop(transform);
            return coroutine;
        }

        public static void StopWobbleLoop(this Transform transform) {
            GoTween tween = null;

            if (activeWobbleTweens.TryGetValue(transform, out tween)) {
                // Moving to time 0 before destroying returns the transform to the tween's starting
                // state instead of leaving it mid-punch.
                tween.goTo(0f);
                tween.destroy();

                activeWobbleTweens.Remove(transform);
            }
        }

        public static void StopShakeLoop(this Transform transform) {
            GoTween tween = null;

            if (activeShakeTweens.TryGetValue(transform, out tween)) {
                tween.goTo(0f);
                tween.destroy();

                activeShakeTweens.Remove(transform);
            }
        }

        private static IEnumerator WobbleLoopInternal(Transform transform, Vector3 strength, float time, MinMaxFloat randomFrequency) {
            // Clears any wobble tween recorded for this transform before the first round.
            StopWobbleLoop(transform);

            bool tweening = false;

            while (true) {

                // Polls once per frame until the previous round's onComplete clears the flag, so
                // rounds never overlap.
                while (tweening) {
                    yield return null;
                }

                tweening = true;

                GoTweenConfig tweenConfig = new GoTweenConfig();
                // A new delay is drawn every round; with the default range each round waits
                // somewhere between 2 and 5 before punching.
                tweenConfig.setDelay(randomFrequency.RandomRange());
                tweenConfig.setEaseType(GoEaseType.Punch);
                tweenConfig.scale(strength, true);
                tweenConfig.onComplete((t) => {
                    tweening = false;
                });

                // Overwriting the entry means the stop method acts only on the latest round's
                // tween.
                activeWobbleTweens[transform] = Go.to(transform, time, tweenConfig);
            }
        }

        private static IEnumerator ShakeLoopInternal(Transform transform, Vector3 strength, float time, GoShakeType shakeType, MinMaxFloat randomFrequency) {
            // Clears any shake tween recorded for this transform before the first round.
            StopShakeLoop(transform);

            bool tweening = false;

            while (true) {

                while (tweening) {
                    yield return null;
                }

                tweening = true;

                GoTweenConfig tweenConfig = new GoTweenConfig();
                tweenConfig.setDelay(randomFrequency.RandomRange());
                tweenConfig.setEaseType(GoEaseType.Punch);

                tweenConfig.shake(strength, shakeType, 1, false); 
                tweenConfig.onComplete((t) => {
                    // Unlike the wobble loop, each shake round rewinds itself to its start on
                    // completion, before the next round begins.
                    t.goTo(0f);
                    tweening = false;
                });

                activeShakeTweens[transform] = Go.to(transform, time, tweenConfig);
            }
        }
    }
}
