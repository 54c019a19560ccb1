/*
 * Destroys the GameObject carrying this component when CloseSelf is called.
 */
using UnityEngine;

public class CloseSelfUI : MonoBehaviour {

	public void CloseSelf(){
		Destroy (gameObject);
	}
}
