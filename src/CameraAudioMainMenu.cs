/*
 * Plays the main-menu theme and the menu's effect sounds. Awake takes the object's own audio
 * source for effects, adds a second source for music, and restores both volumes from the same
 * PlayerPrefs keys the in-game audio uses, defaulting to 0.5. It then starts the theme looping.
 * Effect clips are cached by name in clips, with the button click first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraAudioMainMenu : MonoBehaviour
{
	private AudioSource backgroundSource;
	private AudioSource effectSource;
	public List <AudioClip> clips = new List <AudioClip> ();
	private float musicInBackground;
	private float soundEffects;
	
	public float SoundEffects {
		get {
			return soundEffects;
		}
		set {
			// A zero value is saved, but the source keeps its earlier volume; the Play methods
			// skip playback at zero.
			if (value != 0) {
				soundEffects = value;
				effectSource.volume = soundEffects;
				PlayerPrefs.SetFloat ("SoundEffects", soundEffects);
			} else {
				soundEffects = 0;
				PlayerPrefs.SetFloat ("SoundEffects", soundEffects);
			}
		}
	}
	
	public float MusicInBackground {
		get {
			return musicInBackground;
		}
		set {
			musicInBackground = value;
			backgroundSource.volume = musicInBackground;
			PlayerPrefs.SetFloat ("MusicInBackground", musicInBackground);
		}
	}
	
	public void Play ()
	{
		// The button clip added in Awake fills index 0, so the list is never empty here after
		// Awake.
		if (SoundEffects != 0f && clips[0] != null) {
			effectSource.clip = clips [0];
			effectSource.volume = soundEffects;
			effectSource.Play ();
		}
	}
	
	public void PlayEffect (string clipPlay)
	{
		if (SoundEffects != 0f) {
			AudioClip ac = clips.Find (delegate (AudioClip obj) {
				return obj.name == clipPlay;
			});
			// Clips missing from the cache load from Audio/muzika and are added, so each name is
			// loaded once.
			if (ac == null) {
				ac = (AudioClip)Resources.Load ("Audio/muzika/" + clipPlay);
				if (ac != null)
					clips.Add (ac);
			}
			effectSource.clip = ac;
			effectSource.volume = soundEffects;
			effectSource.PlayOneShot (ac);
		}
	}

	private void Awake ()
	{		
		// Both sources must exist before the volume properties are set, because their setters
		// write to these sources.
		effectSource = audio;
		backgroundSource = gameObject.AddComponent <AudioSource>();
		
		if (PlayerPrefs.HasKey ("MusicInBackground")) {
			MusicInBackground = PlayerPrefs.GetFloat ("MusicInBackground");			
	
		} else {
			MusicInBackground = 0.5f;
			PlayerPrefs.SetFloat ("MusicInBackground", MusicInBackground);
		}
		if (PlayerPrefs.HasKey ("SoundEffects")) {
			SoundEffects = PlayerPrefs.GetFloat ("SoundEffects");			
		} else {
			SoundEffects = 0.5f;
			PlayerPrefs.SetFloat ("SoundEffects", SoundEffects);
		}
				
		AudioClip background = (AudioClip)Resources.Load ("Audio/Splegg/SPLEGG_GLAVNA_TEMA_NEW", typeof(AudioClip));	
		
		AudioClip button = (AudioClip)Resources.Load ("Audio/muzika/Button 1", typeof(AudioClip));			
		clips.Add (button);
		
		effectSource.volume = soundEffects;
		effectSource.clip = button;		
		if (backgroundSource != null) {
			backgroundSource.volume = musicInBackground;
			backgroundSource.clip = background;
			backgroundSource.Play ();
			backgroundSource.loop = true;
		}
	}
}
