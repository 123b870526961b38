using System;

namespace elbeRo.AssetVerifier.Attributes
{
    #region Attribute: VerifyLocalizationAvailable

    /// <summary>
    /// Asset verifier check: the string is an id that exists in the localization.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class VerifyLocalizationAvailableAttribute : Attribute
    {
    }

    #endregion
}
