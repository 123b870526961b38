/*
 * Asset with an Id that owns a Graph and a Name; it clones itself with HideFlags and collects
 * nodes matching a predicate into the caller's list.
 */
using elbeRo.Database;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Graphs
{
    #region Class: IGraphController

    public interface IGraphController : IIdAsset
    {
        #region Interface Properties

        IGraph Graph { get; }
        string Name { get; }

        #endregion


        #region Interface Methods

        IGraphController Instantiate(HideFlags hideFlags = HideFlags.HideAndDontSave);

        void FindAllNodes(IList<INode> result, System.Predicate<INode> predicate);

        #endregion
    }

    #endregion
}
