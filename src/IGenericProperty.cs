/// <summary>
/// Exposes the name of a property through one read-only getter.
/// </summary>
public interface IGenericProperty
{
    string propertyName { get; }
}
