/*
 * A MonoBehaviour whose constructor and OnClick handler both do nothing.
 */
using UnityEngine;

public class MarketShow : MonoBehaviour {

    
	public MarketShow()
	{

	}

	public void OnClick()
	{

	}
}
