// Stand-in for the Spine runtime (old spine-unity 2.x API): animations run for a set time, then raise Complete; named Spine events fire at their times.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class SkeletonData
    {
        public readonly Dictionary<string, List<(string eventName, float time)>> EventsByAnimation = new Dictionary<string, List<(string eventName, float time)>>();
    }

    public class Skeleton
    {
        string skinName;

        /// <summary>
        /// Only records the name. In Spine the name is looked up in the skeleton data, an unknown
        /// name throws, and the skin is applied to the skeleton.
        /// </summary>
        public void SetSkin(string skinName)
        {
            this.skinName = skinName;
        }
    }

    public class EventData
    {
    }

    public class Event
    {
        public EventData Data { get; private set; }
        public string String { get; set; }

        public Event(EventData data)
        {
            Data = data;
        }
    }

    public class TrackEntry
    {
        internal string animationName;
        internal bool loop;
        internal float time;
        internal int completions;
    }

    public class AnimationState
    {
        // Every animation runs this long.
        const float Duration = 1f;

        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>
        /// Any name is accepted here, including null or one with no events. Spine throws when the
        /// skeleton data has no animation of that name.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry entry = new TrackEntry { animationName = animationName, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                if (tracks[i] != null)
                {
                    Advance(i, tracks[i], delta);
                }
            }
        }

        private void Advance(int trackIndex, TrackEntry entry, float delta)
        {
            List<(string eventName, float time)> keys;
            data.EventsByAnimation.TryGetValue(entry.animationName, out keys);
            float to = entry.time + delta;
            while (entry.loop || entry.completions == 0)
            {
                bool ends = to >= Duration;
                float end = ends ? Duration : to;
                if (keys != null)
                {
                    foreach ((string eventName, float time) key in keys.ToArray())
                    {
                        if (key.time >= entry.time && (key.time < end || ends && key.time <= end))
                        {
                            if (Event != null)
                            {
                                // The event name is put in String, and Data carries no name. In
                                // Spine the name is read from Data.Name, and String holds the
                                // event's own string value.
                                Event(this, trackIndex, new Spine.Event(new EventData()) { String = key.eventName });
                            }
                            if (GetCurrent(trackIndex) != entry)
                            {
                                return;
                            }
                        }
                    }
                }
                entry.time = end;
                if (!ends)
                {
                    return;
                }
                entry.completions++;
                if (Complete != null)
                {
                    Complete(this, trackIndex, entry.completions);
                }
                if (GetCurrent(trackIndex) != entry || !entry.loop)
                {
                    return;
                }
                to -= Duration;
                entry.time = 0;
            }
        }

        public override string ToString()
        {
            List<string> names = new List<string>();
            foreach (TrackEntry entry in tracks)
            {
                if (entry != null)
                {
                    names.Add(entry.animationName);
                }
            }
            return names.Count == 0 ? "<none>" : string.Join(", ", names);
        }
    }
}

public class SkeletonDataAsset : UnityEngine.Object
{
    private Spine.SkeletonData skeletonData;

    public Spine.SkeletonData GetSkeletonData(bool quiet)
    {
        // Returns one empty SkeletonData, created on the first call and shared after that. The
        // real asset builds it from its skeleton files, and quiet is ignored here.
        return skeletonData ?? (skeletonData = new Spine.SkeletonData());
    }
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();
    public bool loop;
    public float timeScale = 1;

    [SerializeField]
    private string _animationName;

    [NonSerialized]
    private Spine.AnimationState _state;

    [NonSerialized]
    private Spine.Skeleton _skeleton;

    public Spine.AnimationState state
    {
        get { return _state ?? (_state = new Spine.AnimationState(skeletonDataAsset.GetSkeletonData(false))); }
    }

    public Spine.Skeleton skeleton
    {
        get { return _skeleton ?? (_skeleton = new Spine.Skeleton()); }
    }

    public string AnimationName
    {
        get
        {
            Spine.TrackEntry entry = state.GetCurrent(0);
            return entry == null ? null : entry.animationName;
        }
        set
        {
            if (_animationName == value)
            {
                return;
            }
            _animationName = value;
            // Null or an empty name is passed on to SetAnimation too. In that case spine-unity
            // clears track 0 instead.
            state.SetAnimation(0, value, loop);
        }
    }

    // A Spine event of the skeleton's view file (see Resources).
    public void AddEvent(string animation, string eventName, float time)
    {
        Dictionary<string, List<(string eventName, float time)>> events = skeletonDataAsset.GetSkeletonData(false).EventsByAnimation;
        List<(string eventName, float time)> keys;
        if (!events.TryGetValue(animation, out keys))
        {
            keys = new List<(string eventName, float time)>();
            events[animation] = keys;
        }
        int index = keys.FindIndex(k => k.time > time);
        keys.Insert(index < 0 ? keys.Count : index, (eventName, time));
    }

    void Awake()
    {
        if (!string.IsNullOrEmpty(_animationName) && state.GetCurrent(0) == null)
        {
            state.SetAnimation(0, _animationName, loop);
        }
    }

    void Update()
    {
        // Only the animation state advances. spine-unity also applies the state to the skeleton
        // and updates its bones each frame.
        state.Update(Time.deltaTime * timeScale);
    }
}
