using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashScreen : MonoBehaviour {

	
	void Awake()
	{
		DontDestroyOnLoad( transform.parent.gameObject );
	}
	
	public void Klikni()
	{
		if( ContinueLevel )
		{
            splashText.Opacity = 0.0f;
			splash.Opacity = 0.0f;
			ContinueLevel = false;
            Destroy(transform.parent.gameObject);
			if (Constants.IS_GAME_FINISHED)
			{
				gameManager.StopGameOnEnter();
			}
		}
	}

	
	public void StartSplash( int level )
	{
		if( level != -1 )
		{
            splashText.Opacity = 1.0f;
			splash.Opacity = 1.0f;
			// Start loading level and async timer
			StartCoroutine( StartAsync( level ) );
		}
    }

    public IEnumerator StartAsync( int level )
    {
        // Asynchronously load the level
        AsyncOperation async = Application.LoadLevelAsync( level );

        // while we are loading, take stock of the current progress and update the the slider
        while( !async.isDone )
        {
            yield return null;
            slider.Value=async.progress;
        }

        yield return new WaitForSeconds( 0.5f ); // deliberately delay the app for half a second to give the user a chance to read the splash screen message
        splashText.Text = "Click to continue!";
        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		ContinueLevel = true;
    }
    
    public dfSlider slider;
    public dfLabel splashText;
    public dfTextureSprite splash;
    private bool ContinueLevel = false;
    private GameManager gameManager;
}
