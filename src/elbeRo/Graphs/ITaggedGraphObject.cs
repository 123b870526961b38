namespace elbeRo.Graphs
{
    #region Interface: ITaggedGraphObject

    /// <summary>
    /// A graph object that also carries a tag.
    /// </summary>
    public interface ITaggedGraphObject : IGraphObject, ITaggedObject
    {
    }

    #endregion
}
