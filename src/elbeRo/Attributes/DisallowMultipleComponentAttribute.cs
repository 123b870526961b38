using System;

namespace elbeRo.Attributes
{
    #region Attribute: DisallowMultipleComponent

    /// <summary>
    /// An owner may hold only one sub-asset or behaviour deriving from the given base type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class DisallowMultipleComponentAttribute : Attribute
    {
        public DisallowMultipleComponentAttribute(Type baseType)
        {
            BaseType = baseType;
        }

        public Type BaseType { get; private set; }
    }

    #endregion
}
