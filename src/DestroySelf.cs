/*
 * Switches an inspector-assigned Spine animation by name, and SetSelfNotVisible resets it to
 * animation and deactivates the GameObject without destroying it.
 */
using UnityEngine;


public class DestroySelf : MonoBehaviour {
	
	public SkeletonAnimation skeletion;

	void Start () {
	}

	void Update () {

	}

	public void playername(){

		skeletion.AnimationName = "tixingtexiao";

	}

	public void SetSelfNotVisible(){
		skeletion.AnimationName = "animation";
		gameObject.SetActive (false);
	}
}
