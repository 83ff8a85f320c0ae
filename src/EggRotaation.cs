using UnityEngine;

public class EggRotaation : MonoBehaviour {

    public GameObject playerCam;

	// Use this for initialization
	void Start () {
        playerCam = Helpers.GetMainCameraGO();
	
	}

    public void SetCamera(GameObject cam)
    {
        playerCam = cam;
    }
	
	// Update is called once per frame
	void Update () {
        if (playerCam != null)
            this.gameObject.transform.LookAt(playerCam.transform, this.gameObject.transform.up);
	
	}
}
