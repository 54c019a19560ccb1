/*
 * Fetches the Animator on this same GameObject at start, replacing any inspector value, and plays
 * its progress_left state.
 */
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using UnityEngine;
public class AnimatorCS : MonoBehaviour {
	public Animator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		animator.Play ("progress_left");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
