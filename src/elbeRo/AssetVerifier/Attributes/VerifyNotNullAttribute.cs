using System;

namespace elbeRo.AssetVerifier.Attributes
{
    #region Attribute: VerifyNotNull

    /// <summary>
    /// Asset verifier check: the serialized reference is assigned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class VerifyNotNullAttribute : Attribute
    {
    }

    #endregion
}
