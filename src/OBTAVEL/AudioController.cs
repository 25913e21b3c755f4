using UnityEngine;
using OBTAVEL.Audio;

namespace OBTAVEL
{
	public class AudioController : AudioControllerBase
	{
		/// <summary> Plays the clip of that name in the group; returns its length, 0 when there is none. </summary>
		public static float PlaySound(string name, StreamGroup group = StreamGroup.FX, float volume = 1f, bool loop = false)
		{
			AudioClip clip = LocalizationManager.GetSound(name);
			if (clip == null)
				return 0f;
			Play(clip).Group(group).Volume(volume).Loop(loop).Start();
			return clip.length;
		}

		public static AudioStream GetGroup(StreamGroup group)
		{
			return GetStream((int)group);
		}
	}
}
