/*
 * Extension methods for Spine animations. Two of them start an animation on a track at a chosen
 * point in its timeline, and two read timing from the skeleton data. The setters call SetAnimation
 * and then overwrite the returned entry's TrackTime. The readers scan the skeleton's animation
 * list in order and return 0 when nothing matches.
 */
using UnityEngine;

namespace Callano
{
    /// <summary>
    /// These are extension scripts that extend the functionality of the set animation method. Instead of Setting the frame of the Skeleton
    /// Animation the animation is set at a random frame. This random frame can also be supplied in the form of a percentage which can be 
    /// a great time saver
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Because the start time is random, several skeletons playing the same animation begin at
        /// different points.
        /// </summary>
        public static Spine.TrackEntry SetAnimationAtRandomFrame(this Spine.AnimationState state, int trackIndex, string animationName, bool loop)
        {
            var entry = state.SetAnimation(trackIndex, animationName, loop);
            // Random.Range with floats can return any value from 0 up to and including the
            // duration; for example, a 2-second clip may start at 1.37 seconds.
            entry.TrackTime = UnityEngine.Random.Range(0.0f, entry.Animation.Duration);
            return entry;
        }

        public static Spine.TrackEntry SetAnimationWithDuration(this Spine.AnimationState state, int trackIndex, string animationName, bool loop, float duration)
        {
            var entry = state.SetAnimation(trackIndex, animationName, loop);
            // The start is a percentage of the clip: Mathf.InverseLerp maps 0–100 to 0–1 and
            // clamps, so 50 becomes 0.5 and 150 becomes 1.
            duration = Mathf.InverseLerp(0.0f, 100.0f, duration);
            float time = entry.Animation.Duration * duration;
            entry.TrackTime = time;
            return entry;
        }

        /// <summary>
        /// Get the duration of a specific animation
        /// </summary>
        /// <param name="skeleton">Skeleton to search</param>
        /// <param name="animationName">Animation to search for</param>
        /// <returns>The duration of the animation searched</returns>
        public static float GetAnimationDuration(this Spine.Skeleton skeleton, string animationName)
        {
            // This is a linear search by exact name, and the first match wins; 0 is returned when
            // none match, which looks the same as a zero-length animation.
            for (int i = 0; i < skeleton.data.animations.Items.Length; i++)
            {
                if (skeleton.data.animations.Items[i].name == animationName)
                {
                    return skeleton.data.animations.Items[i].duration;
                }
            }
            return 0;
        }

        /// <summary>
        /// Get the time of a named event
        /// </summary>
        /// <param name="skeleton">Skeleton to search</param>
        /// <param name="eventName">Event to search for</param>
        /// <returns>The time of the event searched</returns>
        public static float GetAnimationEventTime(this Spine.Skeleton skeleton, string eventName)
        {
            // An empty EventTimeline is created only to get its runtime type; exact type equality
            // means subclasses of EventTimeline are not matched.
            var searchType = new Spine.EventTimeline(0);
            // Returns the time of the first event with this name in list order, so an event used
            // by several animations reports its time in whichever animation comes first.
            foreach (Spine.Animation animation in skeleton.Data.animations.Items)
            {
                foreach (Spine.Timeline timeline in animation.timelines)
                {
                    if (timeline.GetType().Equals(searchType.GetType()))
                    {
                        foreach (Spine.Event ev in ((Spine.EventTimeline)timeline).Events)
                        {
                            if (ev.Data.name == eventName)
                            {
                                return ev.time;
                            }
                        }
                    }
                }
            }
            // When no animation has the event, the error names the skeleton by its data name, or
            // by its skin name if that is null, and 0 is returned.
            UnityEngine.Debug.LogError(string.Format("The skeleton {0} does not have the required event: {1}",
                                                     (skeleton.Data.Name == null) ? skeleton.Skin.Name : skeleton.Data.Name, eventName));
            return 0;
        }
    }
}
