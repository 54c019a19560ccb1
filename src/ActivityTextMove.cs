using UnityEngine;



	/// <summary>
	/// Behaviour with no logic; it only marks an object in the scene.
	/// </summary>
	public class ActivityTextMove : MonoBehaviour
	{

		// Use this for initialization
		void Start()
		{
		
		}
	
		// Update is called once per frame
		void Update()
		{
		
		}
	}
