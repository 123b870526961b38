using System;

namespace Explorers.Attributes
{
    /// <summary>
    /// Marks a field that holds enclosure settings, so the inspector draws it as a pick list of
    /// the enclosures in the database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnclosureFieldAttribute : Attribute
    {
    }
}
