/*
 * Common base for graph parts: a Guid string with an int hash, an owning controller, and InitGuid.
 */
namespace elbeRo.Graphs
{
    #region Interface: IGraphObject

    public interface IGraphObject
    {
        #region Interface Properties

        string Guid { get; }
        int GuidHash { get; }

        IGraphController Controller { get; }

        #endregion

        #region Interface Methods

        void InitGuid();

        #endregion
    }

    #endregion
}
