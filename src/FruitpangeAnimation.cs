/*
 * Plays the Spine animation named by the field name once at start, and destroys the GameObject
 * when that animation reports completion.
 */
using UnityEngine;

public class FruitpangeAnimation : MonoBehaviour
{
	[HideInInspector]
	public SkeletonAnimation skeletionanimation;

	public  string name;

	void Start(){


		// While the fire cracker item is in use, FruitPang clones are removed; Destroy takes
		// effect at frame end, so the lines below still run this frame.
		if (gameObject.name == "FruitPang(Clone)" && BattleItemLogic.GetInstance().IsUsingFireCracker) {
			Destroy(gameObject);
		}
		skeletionanimation = gameObject.GetComponent<SkeletonAnimation> ();
		Addplayanimation ();
	}

	void Update(){

	}

	public void Addplayanimation(){

		this.transform.localScale = new Vector3 (1, 1, 0);

		skeletionanimation.AnimationName = name;


		skeletionanimation.state.Complete += CompleteDelegate;
	}

	public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount){
		Destroy (gameObject);
	}

}
