using UnityEngine;

public class ShowHit : MonoBehaviour {

    public int side = -1; //nista

    public void onShowHit(int sideName)
    {
        if (sideName != side) return;
        dfTweenFloat tw = this.GetComponent<dfTweenFloat>();
        if (tw != null) tw.Play();
        
    }
}
