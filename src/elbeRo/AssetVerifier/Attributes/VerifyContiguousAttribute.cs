using System;

namespace elbeRo.AssetVerifier.Attributes
{
    #region Attribute: VerifyContiguous

    /// <summary>
    /// Asset verifier check: the list or array has no empty (null) entries between its items.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class VerifyContiguousAttribute : Attribute
    {
    }

    #endregion
}
