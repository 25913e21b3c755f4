// Stand-in for the Spine runtime (Esoteric Software): skeleton data as plain lists; an animation set by name is recorded, not drawn.
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    public class ExposedList<T> : IEnumerable<T>
    {
        /// <summary>
        /// Items here is always exactly as long as the list; Spine's ExposedList can leave unused
        /// slots in Items past Count.
        /// </summary>
        public T[] Items = new T[0];

        public void Add(T item)
        {
            System.Array.Resize(ref Items, Items.Length + 1);
            Items[Items.Length - 1] = item;
        }

        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)Items).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public interface Timeline { }

    public class EventData
    {
        public string name;

        public EventData(string name) { this.name = name; }
    }

    public class Event
    {
        public EventData Data;
        public float time;

        public Event(float time, EventData data)
        {
            this.time = time;
            Data = data;
        }
    }

    public class EventTimeline : Timeline
    {
        public Event[] Events;

        public EventTimeline(int frameCount) { Events = new Event[frameCount]; }
    }

    public class Animation
    {
        public string name;
        public float duration;
        public ExposedList<Timeline> timelines;

        public Animation(string name, ExposedList<Timeline> timelines, float duration)
        {
            this.name = name;
            this.timelines = timelines;
            this.duration = duration;
        }

        public float Duration { get { return duration; } }
    }

    public class Skin
    {
        public string Name { get; }
    }

    public class SkeletonData
    {
        public string name;
        public ExposedList<Animation> animations = new ExposedList<Animation>();

        public string Name { get { return name; } }

        public Animation FindAnimation(string animationName)
        {
            foreach (Animation a in animations)
                if (a.name == animationName)
                    return a;
            return null;
        }
    }

    public class Skeleton
    {
        public SkeletonData data;

        public Skeleton(SkeletonData data) { this.data = data; }

        public SkeletonData Data { get { return data; } }

        public Skin Skin { get; set; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public float TrackTime { get; set; }
    }

    public class AnimationState
    {
        readonly SkeletonData data;

        public AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data.FindAnimation(animationName);
            if (animation == null)
                throw new System.ArgumentException("Animation not found: " + animationName, nameof(animationName));
            // trackIndex and loop are ignored and the entry is stored nowhere; Spine makes it the
            // track's current entry.
            return new TrackEntry { Animation = animation };
        }
    }
}
