/*
 * Keeps this object's AudioSource loaded with a weapon clip and plays it at the effects volume of
 * the main camera's CameraAudio. ChangeSound maps a weapon name to a clip name. ChangeWeaponSound
 * then takes that clip from the cached list, or loads it from Resources. The weapon name is kept
 * in lastWeaponSound so that RefreshWeaponSound, ReturnFromOptions and StartShooting can apply it
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponAudio : MonoBehaviour 
{
	bool isMine = false;
	bool canIshoot = false;
	public string lastWeaponSound = string.Empty;
	public List<AudioClip> clips = new List<AudioClip>();
	CameraAudio camAudio = null;	
	
	
	void Awake()
	{
		if( networkView != null && !networkView.isMine)
		{
			isMine = false;
		}
		else
		{
			isMine = true;
		}
		
		if( Helpers.GetMainCameraGO() != null )
		{
			camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();
			audio.volume = camAudio.SoundEffects;
			canIshoot = true;
		}
	}

	public void ChangeSound( string name )
	{
		string clipPath = string.Empty;
		
		// The grenade names and the empty name share one clip, and any other name leaves clipPath
		// empty.
		switch(name)
		{
		case "Frag_Grenade":
		case "SmokeGrenade":
		case "Flashbang":
		case "":
			clipPath = "JAJE POP";
			break;
		case "SpleggSmrt":
			clipPath = "SpleggSmrt";
			break;
		}

		ChangeWeaponSound( clipPath );
		lastWeaponSound = name;
	}
	
	
	public void RefreshWeaponSound()
	{
		ChangeSound( lastWeaponSound );
	}
	
	public void ChangeWeaponSound( string clipPlay  )
	{
		
		// When the effects volume is zero, the current clip is left unchanged.
		if( camAudio !=null && camAudio.SoundEffects !=0)
		{	
			// A clip loaded once is added to clips, so later calls find it here instead of loading
			// it again.
			var clip = clips.Find( ac => ac.name == clipPlay );
			if( clip == null )
			{
				// Load clip
				clip = (AudioClip)(Resources.Load( "Audio/muzika/"+clipPlay ));  

				if( clip != null )
					clips.Add( clip );
			}
			
			audio.clip = clip;

		}
	}
	
	public void ReturnFromOptions()
	{
		ChangeSound( lastWeaponSound );
	}
	
	public void StartShooting()
	{
		// canIshoot is set once a camera is found, here or in Awake. The volume is read again
		// before every Play so that changes made in the options take effect.
		if( (camAudio == null) && Helpers.GetMainCameraGO() != null )
		{
			camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();
			audio.volume = camAudio.SoundEffects;
			canIshoot = true;
		}
		
		if( audio.clip == null || audio.clip.name == "Button 1") // default clip==this
		{
			ChangeSound( lastWeaponSound ); // refresh me
		}
	
		if( canIshoot )
		{
			audio.volume = camAudio.SoundEffects;
			audio.Play();
		}
	}

	
	public void StopShooting()
	{
		audio.Stop();
	}
	
}
