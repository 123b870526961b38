/// <summary>
/// Three rules, None, RemoveRunningProperty and DontAddCurrentProperty, for duplicate tween
/// properties.
/// </summary>
public enum GoDuplicatePropertyRuleType
{
    None,
    RemoveRunningProperty,
    DontAddCurrentProperty
}
