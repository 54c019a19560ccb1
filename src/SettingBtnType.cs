/*
 * Tab button that holds its SettingType and toggles its Animator's Select flag between selected
 * and normal.
 */
using UnityEngine;

public class SettingBtnType : MonoBehaviour {
	
	public SettingType Type;
	private Animator anim;


	void Awake()
	{
		anim = GetComponent<Animator> ();
	}

	public void SelectState()
	{
		anim.SetBool ("Select", true);
	}

	public void NormalState()
	{
		anim.SetBool ("Select", false);
	}
}
