using UnityEngine;

namespace OBTAVEL.Audio
{
	/// <summary> A sound that Start began; its volume follows its stream's. </summary>
	public class PlayingSound
	{
		readonly AudioSource source;
		readonly bool own_source;
		readonly float volume;
		readonly AudioStream stream;

		internal PlayingSound(AudioSource source, bool own_source, float volume, AudioStream stream)
		{
			this.source = source;
			this.own_source = own_source;
			this.volume = volume;
			this.stream = stream;
		}

		public bool IsPlaying
		{
			get { return source != null && source.isPlaying; }
		}

		internal AudioClip Clip
		{
			get { return source.clip; }
		}

		internal void Apply()
		{
			source.volume = volume * stream.Volume;
			source.mute = stream.IsMuted();
		}

		public void Stop()
		{
			if (source != null)
				source.Stop();
			Release();
			stream.Remove(this);
		}

		/// <summary> True (and its own source removed) once it no longer plays. </summary>
		internal bool Ended()
		{
			if (IsPlaying)
				return false;
			Release();
			return true;
		}

		void Release()
		{
			if (own_source && source != null)
				Object.Destroy(source);
		}
	}
}
