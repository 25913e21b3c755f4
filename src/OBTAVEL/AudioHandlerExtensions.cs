/*
 * Adds Set-prefixed fluent wrappers around AudioHandler's builder methods so calls can be chained.
 * Each wrapper forwards its argument unchanged and returns whatever the wrapped method returns.
 * The group overloads accept the StreamGroup enum, default to FX, and pass its int value on.
 */
using UnityEngine;
using OBTAVEL.Audio;
using UnityEngine.Audio;

namespace OBTAVEL
{

	public static class AudioHandlerExtensions
	{
		public static AudioHandler SetGroup(this AudioHandler handler, StreamGroup group = StreamGroup.FX)
		{
			return handler.Group((int)group);
		}

		/// <summary>
		/// Lets Group take a StreamGroup directly; the cast to int selects the int overload, so
		/// this method does not call itself.
		/// </summary>
		public static AudioHandler Group(this AudioHandler handler, StreamGroup group = StreamGroup.FX)
		{
			return handler.Group((int)group);
		}

		public static AudioHandler SetVolume(this AudioHandler handler, float volume = 1.0f)
		{
			return handler.Volume(volume);
		}

		public static AudioHandler SetLoop(this AudioHandler handler, bool loop = false)
		{
			return handler.Loop(loop);
		}

		public static AudioHandler SetPitch(this AudioHandler handler, float pitch = 1.0f)
		{
			return handler.Pitch(pitch);
		}

		public static AudioHandler SetIgnorePause(this AudioHandler handler, bool ignore_pause = false)
		{
			return handler.IgnorePause(ignore_pause);
		}

		/// <summary>
		/// Kept only for existing callers; the attribute message explains why a buffered
		/// PlayingSound is preferred over holding a scene's AudioSource.
		/// </summary>
		[System.Obsolete("It is not safe to set AudioSource that can be destroyed on switch between scenes. Better buffer PlayingSound.")]
		public static AudioHandler SetSource(this AudioHandler handler, AudioSource custom_source)
		{
			return handler.Source(custom_source);
		}

		public static AudioHandler SetStream(this AudioHandler handler, AudioStream custom_stream)
		{
			return handler.Stream(custom_stream);
		}

		public static AudioHandler SetIntervals(this AudioHandler handler, float[] intervals)
		{
			return handler.Intervals(intervals);
		}

		public static AudioHandler SetMixerGroup(this AudioHandler handler, AudioMixerGroup mixer_group)
		{
			return handler.MixerGroup(mixer_group);
		}
	}
}
