using System;

namespace elbeRo.AssetVerifier.Attributes
{
    #region Attribute: VerifyNotNullOrEmpty

    /// <summary>
    /// Asset verifier check: the string is neither null nor empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class VerifyNotNullOrEmptyAttribute : Attribute
    {
    }

    #endregion
}
