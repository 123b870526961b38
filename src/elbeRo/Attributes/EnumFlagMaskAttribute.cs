using System;

namespace elbeRo.Attributes
{
    #region Attribute: EnumFlagMask

    /// <summary>
    /// Inspector: the enum field is edited as a mask of flags.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumFlagMaskAttribute : Attribute
    {
    }

    #endregion
}
