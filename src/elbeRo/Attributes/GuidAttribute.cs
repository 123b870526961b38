using System;

namespace elbeRo.Attributes
{
    #region Attribute: Guid

    /// <summary>
    /// Inspector: the string field holds a generated GUID.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class GuidAttribute : Attribute
    {
    }

    #endregion
}
