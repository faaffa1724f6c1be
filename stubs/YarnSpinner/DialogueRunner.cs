// Stand-in for Yarn Spinner's Unity runner (Yarn.Unity.DialogueRunner): plain; it keeps the functions
// that the dialogue calls by name and the nodes' tags.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Yarn.Unity
{
    public class DialogueRunner : MonoBehaviour
    {
        [NonSerialized] readonly Dictionary<string, Delegate> functions = new Dictionary<string, Delegate>();
        [NonSerialized] readonly Dictionary<string, string[]> tags = new Dictionary<string, string[]>();

        public void AddFunction<T1, TResult>(string name, Func<T1, TResult> implementation) => functions[name] = implementation;
        public IEnumerable<string> GetTagsForNode(string nodeName) => tags.TryGetValue(nodeName, out var t) ? t : new string[0];

        /// <summary>Host: a node of the dialogue with its tags.</summary>
        public void AddNode(string nodeName, params string[] nodeTags) => tags[nodeName] = nodeTags;

        /// <summary>Host: calls a kept function, as the dialogue does.</summary>
        public object CallFunction(string name, params object[] args) => functions[name].DynamicInvoke(args);
    }
}
