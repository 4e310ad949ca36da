using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// Music (one looping track) and tones, by the clip names of the settings asset. Both switches are saved.
	/// </summary>
	public class AudioManager : MonoBehaviour
	{
		private const string AUDIO_PATH = "Audio/";
		private const string KEY_MUSIC_STATUS = "music_status";
		private const string KEY_SOUND_STATUS = "sound_status";

		public static AudioManager Instance;

		private Dictionary<string, AudioClip> toneDictionary;
		private Dictionary<string, AudioClip> musicDictionary;
		private AudioSource musicSource;
		private AudioSource toneSource;
		private string currentMusic;

		void Awake()
		{
			Instance = this;
			toneDictionary = ZendaRaData.Instance.toneNameList.ToDictionary(n => n, n => Resources.Load<AudioClip>(AUDIO_PATH + n));
			musicDictionary = ZendaRaData.Instance.musicNameList.ToDictionary(n => n, n => Resources.Load<AudioClip>(AUDIO_PATH + n));
			musicSource = gameObject.AddComponent<AudioSource>();
			musicSource.loop = true;
			toneSource = gameObject.AddComponent<AudioSource>();
		}

		/// <summary>
		/// Off stops the music; on again plays the track that was last asked for.
		/// </summary>
		public bool MusicStatus
		{
			get
			{
				return PlayerPrefs.GetInt(KEY_MUSIC_STATUS, 1) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KEY_MUSIC_STATUS, value ? 1 : 0);
				if(!value)
				{
					musicSource.Stop();
				}
				else if(currentMusic != null)
				{
					PlayMusic(currentMusic);
				}
			}
		}

		/// <summary>
		/// Off silences the tones.
		/// </summary>
		public bool SoundStatus
		{
			get
			{
				return PlayerPrefs.GetInt(KEY_SOUND_STATUS, 1) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KEY_SOUND_STATUS, value ? 1 : 0);
			}
		}

		public void PlayMusic(string musicName)
		{
			currentMusic = musicName;
			if(MusicStatus)
			{
				musicSource.clip = musicDictionary[musicName];
				musicSource.Play();
			}
		}

		public void StopMusic()
		{
			currentMusic = null;
			musicSource.Stop();
		}

		public void PlayTone(string toneName)
		{
			if(SoundStatus)
			{
				toneSource.PlayOneShot(toneDictionary[toneName]);
			}
		}
	}
}
