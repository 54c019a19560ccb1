/*
 * Bobs its object up and down around its start position at 20 units per second. It starts upward
 * and turns once the truncated y is more than 10 units from the start.
 */
using WelroTro;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Level;
using Spine;

public class ResetItem: MonoBehaviour
{

	private float moveTime = 0f;
	private int moveSide = 1;
	private Vector3 moveSpeed = new Vector3 (0, 20, 0);
	private float moveMaxTime = 1f;

	private Vector3 Original;

	// Use this for initialization
	void Start ()
	{
		Original = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 step = moveSpeed * Time.deltaTime * moveSide;
		
		this.transform.localPosition += step;
		
		if ((int)(this.transform.localPosition.y) < (int)(Original.y) - 10) {
			moveSide = 1;
		} else if ((int)(this.transform.localPosition.y) > (int)(Original.y) + 10) {
			moveSide = -1;
		}
	}
}
