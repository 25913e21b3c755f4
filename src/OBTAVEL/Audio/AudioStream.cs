/*
 * Groups playing sounds under one volume and mute; changing either reapplies it to every sound
 * still playing, and a mute can be saved under the stream's key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Audio
{
	/// <summary> A group of sounds with one volume and mute; a saved mute is kept in PlayerPrefs. </summary>
	public class AudioStream
	{
		readonly string key;
		readonly List<PlayingSound> sounds = new List<PlayingSound>();
		float volume = 1f;
		bool muted;

		public AudioStream(string key)
		{
			this.key = key;
			muted = PlayerPrefs.GetInt(key + "_mute", 0) == 1;
		}

		public float Volume
		{
			get { return volume; }
			set { volume = value; Refresh(); }
		}

		public bool IsMuted()
		{
			return muted;
		}

		public void Mute(bool mute, bool save)
		{
			muted = mute;
			if (save)
			{
				PlayerPrefs.SetInt(key + "_mute", mute ? 1 : 0);
				NextFrameCall.SavePrefs();
			}
			Refresh();
		}

		internal void Add(PlayingSound sound)
		{
			// Finished sounds are pruned on each Add, and Ended also destroys their own sources,
			// so the list does not keep finished one-shot sounds.
			sounds.RemoveAll(s => s.Ended());
			sounds.Add(sound);
		}

		internal void Remove(PlayingSound sound)
		{
			sounds.Remove(sound);
		}

		void Refresh()
		{
			sounds.RemoveAll(s => s.Ended());
			foreach (PlayingSound sound in sounds)
				sound.Apply();
		}
	}
}
