using System;

namespace elbeRo.Attributes
{
    #region Attribute: Positive

    /// <summary>
    /// Inspector and asset verifier: the number must be greater than 0.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PositiveAttribute : Attribute
    {
    }

    #endregion
}
