/*
 * Assets identified by a string Id; IQuestGoal and IGraphController extend it.
 */
namespace elbeRo.Database
{
    #region Interface: IIdAsset

    public interface IIdAsset
    {
        string Id { get; }
    }

    #endregion
}
