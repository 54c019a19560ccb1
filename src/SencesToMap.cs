/*
 * Holds a MainMap_Change reference; oce destroys this GameObject, and the other methods are empty.
 */
using UnityEngine;


public class SencesToMap : MonoBehaviour {
	public MainMap_Change mainmap;

	void Start ()
	{

	}
	void Update () 
    {
	}
	public void Tiaozhuan()
	{
	}

	public void oce()
	{
		Destroy(this.gameObject);
	}

}
