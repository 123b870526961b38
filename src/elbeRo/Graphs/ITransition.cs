/*
 * Edge from a source node to a destination node, each with its graph, joined through named from
 * and to slots. It has a unique name with a hash and Mute and Solo flags. Its methods validate it,
 * look up the next node, run an OnTransitioned hook, and clone it from a source graph into a
 * cloned graph.
 */
using UnityEngine;

namespace elbeRo.Graphs
{
    #region Interface: ITransition

    public interface ITransition : IGraphObject
    {
        #region Interface Properties

        INode Source                                    { get; }
        INode Destination                               { get; }

        IGraph SourceGraph                              { get; }
        IGraph DestinationGraph                         { get; }

        string FromSlot                                 { get; }
        string ToSlot                                   { get; }

        string UniqueName                               { get; }
        int    UniqueNameHash                           { get; }

        bool   Mute                                     { get; }
        bool   Solo                                     { get; }

        #endregion


        #region IMethods

        bool Validate();

        INode GetNextNode();

        void OnTransitioned();

        Object Instantiate(IGraph sourceGraph, IGraph clonedGraph, HideFlags hideFlags = HideFlags.HideAndDontSave);

        #endregion
    }

    #endregion
}
