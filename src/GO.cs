/*
 * Spawns one of two effect prefabs as a child of this object, picking it by comparing the clicked
 * button's name with two reference buttons.
 */
using UnityEngine;

public class go : MonoBehaviour {

	public GameObject oneBtn;
	public GameObject twoBtn;
	public GameObject one;
	public GameObject two;

	void Start () {

	}

	void Update () {

	}

	public void ButtonClick(GameObject clicked){
		if (oneBtn.name.Equals(clicked.name)) {
			GameObject fx = Instantiate (one, transform.position, transform.rotation) as GameObject;
			fx.transform.SetParent (gameObject.transform);
			fx.transform.localPosition = new Vector3(0,0,0);
			fx.transform.localScale = new Vector3(1,1,1);
		} 

		// This is not an else: if both buttons share the clicked name, both prefabs are spawned.
		if (twoBtn.name.Equals(clicked.name)) {
			GameObject fx = Instantiate (two, transform.position, transform.rotation) as GameObject;
			fx.transform.SetParent (gameObject.transform);
			fx.transform.localPosition = new Vector3(0,0,0);
			fx.transform.localScale = new Vector3(1,1,1);
		} 
	}

}
