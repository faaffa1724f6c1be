// Stand-in for the Unity engine's Playables (UnityEngine.Playables): a director that builds the graph
// with itself as the resolver, creates the asset's playable and starts its behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public interface IExposedPropertyTable
    {
        void SetReferenceValue(string id, Object value);
        Object GetReferenceValue(string id, out bool idValid);
    }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            Object value = null;
            var valid = false;
            if (resolver != null) value = resolver.GetReferenceValue(exposedName, out valid);
            return (valid ? value : defaultValue) as T;
        }
    }

    public struct PlayableGraph
    {
        internal IExposedPropertyTable resolver;
        public IExposedPropertyTable GetResolver() => resolver;
    }

    public struct FrameData
    {
    }

    public struct Playable
    {
        internal PlayableGraph graph;
        internal PlayableBehaviour behaviour;
        public PlayableGraph GetGraph() => graph;
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        Playable playable;

        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) =>
            new ScriptPlayable<T> { playable = new Playable { graph = graph, behaviour = template } };

        public static implicit operator Playable(ScriptPlayable<T> s) => s.playable;
    }

    public class PlayableBehaviour
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info)
        {
        }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public enum PlayState
    {
        Paused,
        Playing
    }

    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        [NonSerialized] readonly Dictionary<string, Object> references = new Dictionary<string, Object>();
        public PlayableAsset playableAsset;
        public PlayState state;

        public void SetReferenceValue(string id, Object value) => references[id] = value;
        public Object GetReferenceValue(string id, out bool idValid) => (idValid = references.TryGetValue(id ?? "", out var v)) ? v : null;

        public void Play(PlayableAsset asset)
        {
            playableAsset = asset;
            state = PlayState.Playing;
            var playable = asset.CreatePlayable(new PlayableGraph { resolver = this }, gameObject);
            // OnBehaviourPlay is the only callback, run once here, and no frames are processed
            // afterwards.
            playable.behaviour?.OnBehaviourPlay(playable, new FrameData());
        }

        public void Pause() => state = PlayState.Paused;
        public void Resume() => state = PlayState.Playing;
    }
}
