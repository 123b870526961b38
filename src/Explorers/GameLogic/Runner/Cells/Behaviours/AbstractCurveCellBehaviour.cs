/*
 * Base for cell behaviours that describe a path as an AnimationCurve, along with an integer exit Y
 * offset. CheckCurveEquality decides whether two such behaviours describe the same path.
 */
using VerifyNotNull = elbeRo.AssetVerifier.Attributes.VerifyNotNullAttribute;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    public abstract class AbstractCurveCellBehaviour : AbstractCellBehaviour
    {
        [SerializeField, VerifyNotNull]
        private AnimationCurve curve;

        [SerializeField]
        private int exitYOffset;

        /// <summary>
        /// Virtual, so subclasses may report an offset other than the serialized value.
        /// </summary>
        public virtual int ExitYOffset
        {
            get { return exitYOffset; }
        }

        public virtual AnimationCurve GetPath()
        {
            return curve;
        }

        public bool CheckCurveEquality(AbstractCurveCellBehaviour targetCurveCellBehaviour)
        {
            // Two ramps with the same Direction count as equal whatever their curves hold. All
            // other pairs are compared keyframe by keyframe.
            if (this is RampCellBehaviour && targetCurveCellBehaviour is RampCellBehaviour
                                          && (this as RampCellBehaviour).Direction == (targetCurveCellBehaviour as RampCellBehaviour).Direction)
            {
                return true;
            }

            Keyframe[] curveKeyframesA = this.GetPath().keys;
            Keyframe[] curveKeyframesB = targetCurveCellBehaviour.GetPath().keys;

            // Keyframes are compared in order, using exact float equality. A different key count,
            // or one tangent of 0 against 0.0001, makes the curves unequal.
            if (curveKeyframesA.Length == curveKeyframesB.Length)
            {
                for (int i = 0; i < curveKeyframesA.Length; i++)
                {
                    if (!Compare(curveKeyframesA[i], curveKeyframesB[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool Compare(Keyframe a, Keyframe b)
        {
            return a.value == b.value && a.time == b.time
                   && a.inTangent == b.inTangent
                   && a.outTangent == b.outTangent
                   && a.tangentMode == b.tangentMode;
        }

        public override void OnCellSpawned()
        {
            base.OnCellSpawned();
        }
    }
}
