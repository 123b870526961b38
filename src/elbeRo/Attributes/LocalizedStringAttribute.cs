using System;

namespace elbeRo.Attributes
{
    #region Attribute: LocalizedString

    /// <summary>
    /// Inspector: the string field holds a localization id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LocalizedStringAttribute : Attribute
    {
    }

    #endregion
}
