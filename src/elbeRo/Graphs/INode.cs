/*
 * Node in an IGraph with a parent graph, unique name and transition count. It picks a next node,
 * tests for transitions to a node, and lists transitions to a node, a graph or a slot. It also
 * reads transitions by index, clones into a parent graph and compares tags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Graphs
{
    #region Class: INode

    public interface INode : ITaggedGraphObject, IGraphObject, ITaggedObject
    {
        #region Interface Properties

        IGraph Parent { get; }

        string UniqueName { get; }

        int NumTransitions { get; }

        #endregion


        #region Interface Methods

        INode GetNextNode();

        bool HasTransitionToNode(INode node);

        void GetTransitionsToNode(IList<ITransition> result, INode destinationNode);
        void GetTransitionsToGraph(IList<ITransition> result, IGraph destinationGraph);

        /// <summary>
        /// A null slotName is the default.
        /// </summary>
        void GetTransitions(IList<ITransition> result, string slotName = null);

        ITransition GetTransitionAt(int index);

        Object Instantiate(IGraph parent, HideFlags hideFlags = HideFlags.HideAndDontSave);

        bool CompareTag(string tag);

        #endregion
    }

    #endregion
}
