/*
 * Looks up the root AnimationController once, when the object starts.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour {
	
	private AnimationController animController;
	
	void Start(){
		animController = transform.root.GetComponent<AnimationController>();
	}
}
