/// <summary>
/// Update phases: Update, LateUpdate, FixedUpdate, or time-scale-independent updating.
/// </summary>
public enum GoUpdateType
{
    Update,
    LateUpdate,
    FixedUpdate,
    TimeScaleIndependentUpdate
}
