/*
 * At start, loops this object's Spine animation named Stand and applies the skeleton skin
 * wanziyifu2.
 */
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using UnityEngine;
public class shiyan : PetAnmition {
	SkeletonAnimation animation;
	// Use this for initialization
	void Start () {
		 // The component comes from this same GameObject, not from the inspector.
		 animation = transform.GetComponent<SkeletonAnimation>();

		animation.loop = true;
		animation.AnimationName = "Stand";

		Spine.SkeletonData skeletondata = animation.skeletonDataAsset.GetSkeletonData(false);

		animation.skeleton.SetSkin("wanziyifu2");
	


	}

	// Update is called once per frame
	void Update () {
		
	}

	public void Onclick(){

	}
}
