/*
 * Links a dfSlider to the game's background music volume. Start copies the saved volume into the
 * slider, every mouse move writes the slider value back, and the reset sets both to 0.5.
 */
using UnityEngine;

public class BackgroundSoundControl : MonoBehaviour
{
	GameManager gManager;
		
	dfSlider _slider;
	
	public void Start ()
	{
		gManager = FindObjectOfType (typeof(GameManager)) as GameManager;
		// The slider is only looked up when a GameManager exists.
		if (gManager != null) {
			_slider = GetComponent <dfSlider>();
			_slider.Value = gManager.CameraAudio.MusicInBackground;
		}
	}
	public void OnMouseMove(dfControl control, dfMouseEventArgs dragEvent)
	{
		
		gManager.CameraAudio.MusicInBackground = _slider.Value;
	}
	

	
	public void ResetBackgroundSound()
	{
		_slider.Value = 0.5f;
		gManager.CameraAudio.MusicInBackground = _slider.Value;
	}
	

}
