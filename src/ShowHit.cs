/*
 * Plays this object's dfTweenFloat only when a reported hit side equals side, so the default -1
 * matches only -1.
 */
using UnityEngine;

public class ShowHit : MonoBehaviour {

    public int side = -1; //nista

    public void onShowHit(int hitSide)
    {
        if (hitSide != side) return;
        dfTweenFloat tween = this.GetComponent<dfTweenFloat>();
        if (tween != null) tween.Play();
        
    }
}
