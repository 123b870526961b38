using System;

namespace elbeRo.AssetVerifier.Attributes
{
    #region Attribute: VerifyNotEmpty

    /// <summary>
    /// Asset verifier check: the list or array has at least one entry.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class VerifyNotEmptyAttribute : Attribute
    {
    }

    #endregion
}
