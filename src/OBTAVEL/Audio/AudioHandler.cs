using UnityEngine;
using UnityEngine.Audio;

namespace OBTAVEL.Audio
{
	/// <summary> The settings of a sound to play; Start plays it. </summary>
	public class AudioHandler
	{
		readonly AudioClip clip;
		int group = (int)StreamGroup.FX;
		float volume = 1f;
		bool loop;
		float pitch = 1f;
		bool ignore_pause;
		AudioSource source;
		AudioStream stream;
		float[] intervals;
		AudioMixerGroup mixer_group;

		public AudioHandler(AudioClip clip)
		{
			this.clip = clip;
		}

		public AudioHandler Group(int group) { this.group = group; return this; }

		public AudioHandler Volume(float volume) { this.volume = volume; return this; }

		public AudioHandler Loop(bool loop) { this.loop = loop; return this; }

		public AudioHandler Pitch(float pitch) { this.pitch = pitch; return this; }

		public AudioHandler IgnorePause(bool ignore_pause) { this.ignore_pause = ignore_pause; return this; }

		/// <summary> Plays on this source instead of a new one. </summary>
		public AudioHandler Source(AudioSource source) { this.source = source; return this; }

		/// <summary> Obeys this stream instead of the group's. </summary>
		public AudioHandler Stream(AudioStream stream) { this.stream = stream; return this; }

		/// <summary> Plays the part of the clip from intervals[0] to intervals[1] seconds. </summary>
		public AudioHandler Intervals(float[] intervals) { this.intervals = intervals; return this; }

		public AudioHandler MixerGroup(AudioMixerGroup mixer_group) { this.mixer_group = mixer_group; return this; }

		/// <summary> Plays the sound; null when there is no clip. </summary>
		public PlayingSound Start()
		{
			if (clip == null)
				return null;
			bool own_source = source == null;
			AudioSource target = own_source ? ServiceRunner.Instance.gameObject.AddComponent<AudioSource>() : source;
			AudioStream target_stream = stream ?? AudioControllerBase.GetStream(group);
			target.clip = clip;
			target.loop = loop;
			target.pitch = pitch;
			target.ignoreListenerPause = ignore_pause;
			target.outputAudioMixerGroup = mixer_group;
			var sound = new PlayingSound(target, own_source, volume, target_stream);
			sound.Apply();
			if (intervals != null && intervals.Length > 1)
			{
				target.time = intervals[0];
				DelayedCallHandler.DelayedCall(sound.Stop, (intervals[1] - intervals[0]) / pitch, true);
			}
			target.Play();
			target_stream.Add(sound);
			return sound;
		}
	}
}
