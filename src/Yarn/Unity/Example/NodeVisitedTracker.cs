using System;
using System.Collections.Generic;
using UnityEngine;
using Yarn.Unity;

namespace Yarn.Unity.Example
{
    public class NodeVisitedTracker : MonoBehaviour
    {
        
        // The object that has the DialogueRunner script attached
        [SerializeField]
        DialogueRunner dialogueRunner;

        // A set of node names that we've visited
        HashSet<string> _visitedNodes = new HashSet<string>();

        /// <summary>
        /// dialogueRunner must be assigned in the Inspector, or this throws here.
        /// </summary>
        void Awake()
        {
            // Register a function named "visited" inside Yarn, which
            // returns whether the named node has been visited.
            dialogueRunner.AddFunction<string, bool>("visited", delegate (string nodeName) {
                return _visitedNodes.Contains(nodeName);
            });

        }

        /// <summary>
        /// A node counts as visited only after it completes, so visited is false while it runs.
        /// Repeats are ignored by the set, and the set is held in memory only.
        /// </summary>
        public void NodeComplete(string nodeName)
        {
            _visitedNodes.Add(nodeName);
        }

        public void NodeStart(string nodeName)
        {
            List<string> tags = new List<string>(dialogueRunner.GetTagsForNode(nodeName));

            Debug.Log($"Starting the execution of node {nodeName} with {tags.Count} tags.");
        }
    }
}
