using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Audio
{
	/// <summary>
	/// Plays sounds by name or clip on AudioSources of the service object; each group (stream) has its own volume and mute.
	/// </summary>
	public class AudioControllerBase
	{
		static readonly Dictionary<int, AudioStream> streams = new Dictionary<int, AudioStream>();
		static PlayingSound music;

		public static AudioStream GetStream(int group)
		{
			AudioStream stream;
			if (!streams.TryGetValue(group, out stream))
			{
				stream = new AudioStream("audio_stream_" + group);
				streams[group] = stream;
			}
			return stream;
		}

		public static AudioHandler Play(string name)
		{
			return new AudioHandler(LocalizationManager.GetSound(name));
		}

		public static AudioHandler Play(AudioClip clip)
		{
			return new AudioHandler(clip);
		}

		/// <summary> Replaces the music with that clip, in the MUSIC group; the same music already playing goes on. </summary>
		public static void PlayMusic(string name, float volume = 1f, bool loop = true)
		{
			AudioClip clip = LocalizationManager.GetSound(name);
			if (music != null && music.IsPlaying && clip != null && music.Clip.name == clip.name)
				return;
			if (music != null)
				music.Stop();
			music = Play(clip).Group(StreamGroup.MUSIC).Volume(volume).Loop(loop).Start();
		}
	}
}
