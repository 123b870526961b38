using System;

namespace elbeRo.Attributes
{
    #region Attribute: HideIf

    /// <summary>
    /// Inspector: the field is hidden while the named field has the given value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string fieldName, object value)
        {
            FieldName = fieldName;
            Value = value;
        }

        public string FieldName { get; private set; }

        public object Value { get; private set; }
    }

    #endregion
}
