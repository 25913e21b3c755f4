/*
 * Plays a voice clip from the assigned DataManager each time the object is enabled and stops it
 * when disabled. Volume and mute come from the VOICE stream group at the moment playback starts.
 */
using UnityEngine;

namespace OBTAVEL.PurchaseDialogue
{
	[RequireComponent(typeof(AudioSource))]
	public class PurchasePhrase : MonoBehaviour
	{
		private AudioSource src;
		public DataManager data_manager;

		private void Awake()
		{
			src = GetComponent<AudioSource>();
			// Playback is driven only by PlayPhrase, once per enable.
			src.loop = false;
			src.playOnAwake = false;
		}

		private void OnEnable()
		{
			PlayPhrase(true);
		}

		private void OnDisable()
		{
			PlayPhrase(false);
		}

		private void PlayPhrase(bool play)
		{
			if (play)
			{
				Debug.Log("Play phrase " + data_manager);
				// With no DataManager or no clip, enabling plays nothing.
				if (data_manager != null)
				{
					AudioClip clip = data_manager.GetPhrase();
					if (clip != null)
					{
						src.clip = clip;
						src.volume = AudioController.GetGroup(StreamGroup.VOICE).Volume;
						src.mute = AudioController.GetGroup(StreamGroup.VOICE).IsMuted();
						Debug.Log("Play phrase " + clip.name);
						src.Play();
					}
				}
			} else
				src.Stop();
		}
	}
}
