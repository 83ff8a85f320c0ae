/*
 * Runs one player camera's audio. Awake silences the camera, listener and music of every copy the
 * local player does not own, and gives the owned copy an effect source and an extra hit source.
 * OnEnable restores both volumes from PlayerPrefs, picks the level music and footstep clips
 * through SetMusic, and for the owner loops the music. SetMusicFromAnimControler does the same for
 * a given level number. The countdown methods swap the music source's clip and back. WalkOrStop
 * and CallWalkSound time footsteps. The Play methods load effect clips on first use and cache them
 * by name in clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraAudio : MonoBehaviour
{
	/// <summary>
	/// The root object's audio source, set only for the owner and used for word-found and general
	/// effects.
	/// </summary>
	private AudioSource effectSource;
	/// <summary>
	/// Added in Awake only for the owner, so pain sounds have their own source and volume.
	/// </summary>
	private AudioSource receiveHitSource;
	/// <summary>
	/// Level music chosen by SetMusic or SetMusicFromAnimControler; CountdownStop returns to it,
	/// and UnLoadMusicInBackground releases it.
	/// </summary>
	private AudioClip background;
	/// <summary>
	/// A level loads only the footstep clips it uses, so the other ground fields stay null or keep
	/// earlier values.
	/// </summary>
	private AudioClip walkingAudioBeton;	
	private AudioClip walkingAudioMetal;
	private AudioClip walkingAudioPesak;
	private AudioClip walkingAudioSneg;
	private AudioClip walkingAudioTrava;
	private AudioClip countdownAudio;	
	private AudioClip wordFoundAudio;
	public AudioSource audioSourceWalking;
	public AudioSource backgroundAudioSource;
	/// <summary>
	/// Cache of clips looked up by name. Index 0 is the button click when the list starts empty,
	/// because every owner-side music setup appends another copy of it.
	/// </summary>
	public List <AudioClip> clips = new List <AudioClip> ();
	private float musicInBackground;
	private float soundEffects;
	/// <summary>
	/// True while a delayed CallWalkSound is scheduled or was just cancelled.
	/// </summary>
	private bool inMove;
	/// <summary>
	/// Whether the previous WalkOrStop call reported movement.
	/// </summary>
	private bool lastIsMoving;
	private bool isMine;
	
	/// <summary>
	/// Position when the footstep check was scheduled; CallWalkSound compares against it and then
	/// moves it forward.
	/// </summary>
	Vector3 oldPosition = Vector3.zero;
	

	private void Awake ()
	{
		// A camera with no networkView counts as a non-owner too, so only the local player's
		// camera renders, listens and plays music.
		if (networkView == null || !networkView.isMine) {
			isMine = false;
			gameObject.GetComponent <Camera>().enabled = false;
			gameObject.GetComponent <AudioListener>().enabled = false;
			backgroundAudioSource.enabled = false;
		} else {
			isMine = true;
			effectSource = this.transform.root.audio;
			receiveHitSource = gameObject.AddComponent <AudioSource>();
		}
	}
	
	public float SoundEffects {
		get {
			return soundEffects;
		}
		set {
			// Both branches store and save the value. Zero is the muted level that every Play
			// method checks before playing.
			if (value != 0) {
				soundEffects = value;
				PlayerPrefs.SetFloat ("SoundEffects", soundEffects);
			} else {
				soundEffects = 0;
				PlayerPrefs.SetFloat ("SoundEffects", soundEffects);
			}

			// The walking and hit sources change at once; effectSource gets its volume each time
			// an effect plays.
			if (audioSourceWalking != null) {
				audioSourceWalking.volume = soundEffects;
			}
			if (receiveHitSource != null) {
				receiveHitSource.volume = soundEffects;
			}
		
		}
	}
	
	public float MusicInBackground {
		get {
			return musicInBackground;
		}
		// Changes the music source at once and saves the value. backgroundAudioSource must be
		// assigned even on non-owners, because OnEnable calls this setter for every copy.
		set {
			musicInBackground = value;
			backgroundAudioSource.volume = musicInBackground;
			PlayerPrefs.SetFloat ("MusicInBackground", musicInBackground);
		}
	}

	
	
	void OnEnable ()
	{		
		// On first run both volumes default to 0.5.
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
		if (audioSourceWalking != null) 
			audioSourceWalking.volume = soundEffects;
		
		// Runs for owners and non-owners alike, so an object tagged "Gui" with a dfInputManager
		// must exist.
		SetMusic ();
		
		// Only the owner gets the click clip and starts the looping level music.
		if (isMine) {
			AudioClip button = (AudioClip)Resources.Load ("Audio/muzika/Button 1", typeof(AudioClip));			
			clips.Add (button);
			  
			backgroundAudioSource.volume = musicInBackground;
			backgroundAudioSource.clip = background;
			backgroundAudioSource.Play ();
			backgroundAudioSource.loop = true;
		}
	}
	
	void SetMusic ()
	{
		int nivo = GameObject.FindGameObjectWithTag ("Gui").GetComponent <dfInputManager> ().levelNumber;
		string backgroundMusic;
		// Each level sets the music path, loads only its own footstep clips and picks a starting
		// ground. Level 3, for example, loads only dirt. The default case switches to the main
		// theme and leaves the footstep clip alone.
		switch (nivo) {
		case 1:   // Nova teritorija 1
			backgroundMusic = "Audio/muzika/SPLEGG_NT1_muzika_master1";		
			walkingAudioBeton = (AudioClip)Resources.Load ("Audio/muzika/Beton 1", typeof(AudioClip));	
			walkingAudioTrava = (AudioClip)Resources.Load ("Audio/muzika/Trava 1", typeof(AudioClip));
			audioSourceWalking.clip = walkingAudioBeton;	
			break;
		case 2:		// Nova teritorija 2
			backgroundMusic = "Audio/muzika/SPLEGG_NT2_muzika_master1";	
			walkingAudioBeton = (AudioClip)Resources.Load ("Audio/muzika/Beton 1", typeof(AudioClip));	
			walkingAudioTrava = (AudioClip)Resources.Load ("Audio/muzika/Trava 1", typeof(AudioClip));
			audioSourceWalking.clip = walkingAudioTrava;
			break;
		case 3:		// "SVEMIR"
			backgroundMusic = "Audio/muzika/SPLEGG_SPACE_muzika_master1";		
			walkingAudioPesak = (AudioClip)Resources.Load ("Audio/muzika/Pesak (dirt) 1", typeof(AudioClip));
			audioSourceWalking.clip = walkingAudioPesak;
			break;
		case 4:		// "ZUBOR"
			backgroundMusic = "Audio/muzika/SPLEGG_ZUBOR_muzika_master1";

			walkingAudioBeton = (AudioClip)Resources.Load ("Audio/muzika/Beton 1", typeof(AudioClip));	
			walkingAudioMetal = (AudioClip)Resources.Load ("Audio/muzika/Metal 1", typeof(AudioClip));
			walkingAudioPesak = (AudioClip)Resources.Load ("Audio/muzika/Pesak (dirt) 1", typeof(AudioClip));
			walkingAudioSneg = (AudioClip)Resources.Load ("Audio/muzika/Sneg 1", typeof(AudioClip));
			walkingAudioTrava = (AudioClip)Resources.Load ("Audio/muzika/Trava 1", typeof(AudioClip));
			audioSourceWalking.clip = walkingAudioSneg;
			break;
		case 5:		// "CVECE"
			backgroundMusic = "Audio/muzika/SPLEGG_CVECE_muzika_master1";	

			walkingAudioBeton = (AudioClip)Resources.Load ("Audio/muzika/Beton 1", typeof(AudioClip));		
			walkingAudioMetal = (AudioClip)Resources.Load ("Audio/muzika/Metal 1", typeof(AudioClip));
			audioSourceWalking.clip = walkingAudioMetal;		
			break;
		default:
			backgroundMusic = "Audio/Splegg/SPLEGG_GLAVNA_TEMA_NEW";
			break;
		}
		// The countdown and word-found clips are loaded for every level; the music clip loads last
		// from the chosen path.
		countdownAudio = (AudioClip)Resources.Load ("Audio/muzika/Zvuk odbrojavanja 10 sekundi", typeof(AudioClip));
		wordFoundAudio = (AudioClip)Resources.Load ("Audio/muzika/Zvuk kada se pogodi rec", typeof(AudioClip));
		background = (AudioClip)Resources.Load (backgroundMusic, typeof(AudioClip));
	}
	
		/// <summary>
		/// Picks music by an explicit level without touching footsteps, and covers levels 0, 6 and
		/// 7 as well; level 7 reuses the level 4 track. For the owner it restarts the music and
		/// appends another click clip.
		/// </summary>
		public void SetMusicFromAnimControler (int level)
	{
		
		
		string backgroundMusic;
		switch (level) {
		case 0:   // Prijemna soba
			backgroundMusic = "Audio/muzika/Splegg_Prijemna_Soba_master_1";		

			break;
		case 1:   // Nova teritorija 1
			backgroundMusic = "Audio/muzika/SPLEGG_NT1_muzika_master1";		

			break;
		case 2:		// Nova teritorija 2
			backgroundMusic = "Audio/muzika/SPLEGG_NT2_muzika_master1";	

			break;
		case 3:		// "SVEMIR"
			backgroundMusic = "Audio/muzika/SPLEGG_SPACE_muzika_master1";		

			break;
		case 4:		// "ZUBOR"
			backgroundMusic = "Audio/muzika/SPLEGG_ZUBOR_muzika_master1";


			break;
		case 5:		// "CVECE"
			backgroundMusic = "Audio/muzika/SPLEGG_CVECE_muzika_master1";	


			break;
		case 6:		// "ZITO"
			backgroundMusic = "Audio/muzika/SPLEGG_ZITO_muzika_master1";	

			break;
		case 7:		// "ZUBOR"
			backgroundMusic = "Audio/muzika/SPLEGG_ZUBOR_muzika_master1";	

			break;
		default:
			backgroundMusic = "Audio/Splegg/SPLEGG_GLAVNA_TEMA_NEW";
			break;
		}
		countdownAudio = (AudioClip)Resources.Load ("Audio/muzika/Zvuk odbrojavanja 10 sekundi", typeof(AudioClip));
		wordFoundAudio = (AudioClip)Resources.Load ("Audio/muzika/Zvuk kada se pogodi rec", typeof(AudioClip));
		background = (AudioClip)Resources.Load (backgroundMusic, typeof(AudioClip));
		
		if (isMine) {
		AudioClip button = (AudioClip)Resources.Load ("Audio/muzika/Button 1", typeof(AudioClip));			
		clips.Add (button);
				 
		backgroundAudioSource.volume = musicInBackground;
		backgroundAudioSource.clip = background;
		backgroundAudioSource.Play ();
		backgroundAudioSource.loop = true;
		}
	}
	
	public void CountdownStart ()
	{
		// The clip check means repeated calls keep the countdown playing instead of restarting it.
		// The loop flag set for the owner stays on, so the countdown repeats until CountdownStop.
		if (backgroundAudioSource.clip != countdownAudio) {
			backgroundAudioSource.clip = countdownAudio;
			backgroundAudioSource.Play ();
		}
	}

	public void CountdownStop ()
	{
		// Always restarts the level music from its start, even if no countdown was playing.
		backgroundAudioSource.clip = background;
		backgroundAudioSource.Play ();
	}
	
	public void WalkOrStop (bool moving)
	{		
	
		// The first moving call records the position and checks for a step 0.5 s later. Calls
		// while that check is pending do nothing, and CallWalkSound clears inMove, so steady
		// movement gives one check about every half second. After a stop, inMove is still true, so
		// the first moving call only clears it and the next one schedules.
		if (moving) {
			if (!inMove) {
				inMove = true;
				oldPosition = transform.position;
				Invoke ("CallWalkSound", 0.5f);
			}
			else
			{
				if (!lastIsMoving)
				{
					inMove=false;	
				}
			}
			lastIsMoving=true;
		} else {			
			// Stopping cuts the current footstep and cancels a pending check but leaves inMove
			// set.
			if (audioSourceWalking.isPlaying) {
				audioSourceWalking.Stop ();
			}
			if (inMove) {
				CancelInvoke ("CallWalkSound");
			}
			
			lastIsMoving = false;
		}
	}

	void CallWalkSound ()
	{
		inMove = false;
		// Plays only if the camera has not dropped by 0.8 or more and has moved over 0.8 overall.
		// From (0,5,0), reaching (1,5,0) gives drop 0 and distance 1, so it plays; reaching
		// (0,3,0) gives drop 2, so it stays silent.
		if (oldPosition.y - transform.position.y < 0.8f && Vector3.Distance (transform.position, oldPosition) > 0.8f) {
			audioSourceWalking.Play();
		}
		oldPosition = transform.position;		
	}
	
	public void ChangeWalk (string ground)
	{
		// Unknown ground names keep the current clip. A new clip is not started here and is heard
		// on the next Play in CallWalkSound.
		switch (ground) {
		case "beton":
			audioSourceWalking.clip = walkingAudioBeton;
			break;
		case "metal":
			audioSourceWalking.clip = walkingAudioMetal;
			break;
		case "pesak":
			audioSourceWalking.clip = walkingAudioPesak;
			break;
		case "sneg":
			audioSourceWalking.clip = walkingAudioSneg;
			break;
		case "trava":
			audioSourceWalking.clip = walkingAudioTrava;
			break;
		}
	}
	
	public void PlayWordFound ()
	{
		if (SoundEffects != 0f) {
			// The cache is searched by clip name first; if nothing matches, the clip loaded by
			// SetMusic is used and cached.
			AudioClip ac = clips.Find (delegate (AudioClip obj) {
				return obj.name == "Zvuk kada se pogodi rec";
			});
			if (ac == null) {
				ac = wordFoundAudio;
				clips.Add (ac);
				
			}
			effectSource.clip = ac;
			effectSource.volume = soundEffects;
			effectSource.PlayOneShot (ac);
		}		
	}
	
	public void PlayEffect ()
	{
		if (SoundEffects != 0f) {
			// Plays the first cached clip, the button click for the owner, with Play, so it
			// restarts rather than overlaps.
			effectSource.clip = clips [0];
			effectSource.volume = soundEffects;
			effectSource.Play ();
		}
	}

	public void PlayEffect (string clipPlay)
	{
		if (clipPlay == "Click") {
			PlayEffect ();
		} else {
			if (SoundEffects != 0f) {
				// Names other than "Click" load from Audio/muzika on first use and are cached, so
				// later requests for the same name reuse that clip.
				AudioClip ac = clips.Find (delegate (AudioClip obj) {
					return obj.name == clipPlay;
				});
				if (ac == null) {
					ac = (AudioClip)Resources.Load ("Audio/muzika/" + clipPlay);
					clips.Add (ac);
				}
				effectSource.clip = ac;
				effectSource.volume = soundEffects;
				effectSource.PlayOneShot (ac);
			}
		}						
	}
	
	public void PlayReciveHit ()
	{
		if (SoundEffects != 0f) {
			string clipPlay;
			// Integer Random.Range leaves out the upper bound, so i is 0, 1 or 2 and each pain
			// clip is equally likely.
			int i = Random.Range (0, 3);
			switch (i) {
			case 0:
				clipPlay = "Bol 2";				
				break;
			case 1:
				clipPlay = "Bol 1";				
				break;
			case 2:
				clipPlay = "Bol 3";				
				break;
			default:
				clipPlay = "Bol 2";				
				break;
			}
			
			AudioClip ac = clips.Find (delegate (AudioClip obj) {
				return obj.name == clipPlay;
			});
			if (ac == null) {
				ac = (AudioClip)Resources.Load ("Audio/muzika/" + clipPlay);
				clips.Add (ac);
			}			
			receiveHitSource.clip = ac;
			receiveHitSource.volume = soundEffects;
			receiveHitSource.PlayOneShot (ac);		
			
		}
	}

public void UnLoadMusicInBackground(){
		// Playback stops before the clip is unloaded and the reference cleared. SetMusic or
		// SetMusicFromAnimControler must load a new clip before music can play again.
		backgroundAudioSource.Stop();
		Resources.UnloadAsset(background);
		background=null;
	
}

}
