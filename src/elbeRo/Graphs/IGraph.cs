/*
 * Contract for a graph of nodes that can also contain graphs. A graph has a default node, a parent
 * and a root, and lists its nodes and child graphs directly or recursively. Nodes are found by
 * unique name, guid string, guid hash or index, and child graphs by guid or index. It also
 * collects transitions relative to a source graph, clones itself and its transitions, and orders
 * nodes breadth-first from a start node.
 */
using System.Collections.Generic;
using UnityEngine;


namespace elbeRo.Graphs
{
    #region Interface: IGraph

    public interface IGraph : ITaggedGraphObject, IGraphObject, ITaggedObject
    {
        #region Interface Properties

        INode DefaultNode                               { get; }

        string UniqueName                               { get; set; }

        int NodeCount                                   { get; }

        IEnumerable<INode> Nodes                        { get; }

        List<INode> NodesRecursive                      { get; }

        IGraph Parent                                   { get; }

        IGraph Root                                     { get; }

        IEnumerable<IGraph> Graphs                      { get; }

        List<IGraph> GraphsRecursive                    { get; }

        #endregion


        #region Interface Methods

        INode FindNodeByName(string uniqueName);

        INode FindNode(string guid);
        INode FindNode(int guidHash);

        IGraph FindGraph(string guid);

        IGraph GetGraph(int index); 
        INode  GetNode (int index);

        INode GetFirstValidNode();

        IGraph FindParent(IGraph graph);

        void GetGraphTransitions(IList<ITransition> transitions, IGraph sourceGraph);

        /// <summary>
        /// With the default HideAndDontSave, the clone is hidden and kept out of saved scenes.
        /// </summary>
        Object Instantiate(HideFlags hideFlags = HideFlags.HideAndDontSave);

        void InstantiateTransitions(IGraph target, HideFlags hideFlags = HideFlags.HideAndDontSave);

        /// <summary>
        /// The order is written into the caller's queue, not returned.
        /// </summary>
        void GetOrderedNodesBreadthFirst(Queue<INode> result, INode startNode);

        #endregion
    }

    #endregion
}
