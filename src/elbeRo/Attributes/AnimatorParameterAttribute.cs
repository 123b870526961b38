using System;
using UnityEngine;

namespace elbeRo.Attributes
{
    #region Attribute: AnimatorParameter

    /// <summary>
    /// Inspector: the field names an animator parameter of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class AnimatorParameterAttribute : Attribute
    {
        public AnimatorParameterAttribute(AnimatorControllerParameterType type)
        {
            Type = type;
        }

        public AnimatorControllerParameterType Type { get; private set; }
    }

    #endregion
}
