/*
 * Plays the open animations on this object and on menghei; over clears the MainMap_Change flag and
 * destroys the parent object.
 */
using UnityEngine;

public class SettingScale : MonoBehaviour {


	[HideInInspector]
	public	Animator animation;
	public	GameObject  parent;

	public	Animator	animation1;
	public  GameObject			menghei;
    
	// Use this for initialization
	void Start ()
	{
       
	}
	
	// Update is called once per frame
	void Update ()
	{

	}


	public void  Scale()
	{		
		animation =transform. GetComponent<Animator>();
		animation.Play("Bianda");
		animation1 =  menghei.transform . GetComponent<Animator>();
		animation1.Play("bianbai");
    }
   
    public void over()
	{

		MainMap_Change.changeInstance.bigmapminyesorno=false;
		// Destroys parent rather than this object, so the whole surrounding panel goes with it.
		Destroy (this.parent.gameObject);
	}
}
