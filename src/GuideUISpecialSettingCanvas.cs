using UnityEngine;


//because canvas must have the graphic etc button
//here we can set the child's canvas .
public class GuideUISpecialSettingCanvas : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {

		if (transform.parent == null)
			return;
		var parentCanvas = transform.parent.GetComponent<Canvas>();
		if(parentCanvas == null)
			return;
		// Forces the parent canvas to draw in its own sort order, 1, regardless of its nesting.
		parentCanvas.overrideSorting = true;
		parentCanvas.sortingOrder = 1;
	}

}
