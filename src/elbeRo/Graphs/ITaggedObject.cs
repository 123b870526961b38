/*
 * Anything carrying a settable string Tag; graphs and nodes extend it.
 */
namespace elbeRo.Graphs
{
    #region Interface: ITaggedObject

    public interface ITaggedObject
    {
        #region Interface Properties

        string Tag { get; set; }

        #endregion
    }

    #endregion
}
