using System;

namespace elbeRo.Attributes
{
    #region Attribute: Preview

    /// <summary>
    /// Inspector: the field shows a preview of its asset as the given type (for example Sprite or
    /// Texture).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PreviewAttribute : Attribute
    {
        public PreviewAttribute(Type previewType)
        {
            PreviewType = previewType;
        }

        public Type PreviewType { get; private set; }
    }

    #endregion
}
