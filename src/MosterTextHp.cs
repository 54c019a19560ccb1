/*
 * Shows an attack-versus-total HP label and pulses it. When the attack value rises, Update scales
 * the transform linearly up to 1.5 over about 0.1 seconds. ChangeOver then eases it back to 1 over
 * about 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MosterTextHp : MonoBehaviour
{
	public Text textHp;
	private Vector3 targetScale = new Vector3(1,1,1);
	private float time = 0.1f;
	private float speedX;
	private float speedY;
	public int lastAttackValue;
	void Start()
	{
		InitScale();
	}
	void Update()
	{
		ChangeScale();
	}

	void InitScale()
	{
		// Speed per second that closes the gap in time seconds; going from 1.5 back to 1 over 0.2
		// gives -2.5.
		speedX = (targetScale.x - this.transform.localScale.x) / time;
		speedY = (targetScale.y - this.transform.localScale.y) / time;

	}

	void ChangeScale()
	{
		float deltaTime = Time.deltaTime;
		Vector3 currentScale = this.transform.localScale;
		float gapX = currentScale.x - targetScale.x;
		float gapY = currentScale.y - targetScale.y;
		// Snaps to the target when the next step would overshoot it; at rest both speed and gap
		// are zero, so the scale does not change.
		if(Mathf.Abs(deltaTime*speedX) > Mathf.Abs(gapX) || Mathf.Abs(deltaTime*speedY) > Mathf.Abs(gapY))
		{
			this.transform.localScale = targetScale;
			ChangeOver();
		}
		else
		{
			this.transform.localScale = new Vector3(currentScale.x+deltaTime*speedX, currentScale.y+deltaTime*speedY, currentScale.z);
		}
	}

	void ChangeOver()
	{
		targetScale = new Vector3(1,1,1);
		time = 0.2f;
		InitScale();
	}

	public void ChangeShowText(int attackValue, int allHP)
	{
		textHp.text = string.Empty + attackValue + "/"+ allHP;
		if(attackValue > lastAttackValue)
		{
			time = 0.1f;
			targetScale = new Vector3(1.5f,1.5f,1);
			ReloadInit();
		}
		lastAttackValue = attackValue;
	}
	public void ReloadInit()
	{
		Vector3 currentScale = new Vector3(1,1,1);
		// Assumes a starting scale of 1 rather than reading the transform, so 1 to 1.5 over 0.1
		// gives 5 per second even in the middle of a pulse.
		speedX = (targetScale.x - currentScale.x) / time;
		speedY = (targetScale.y - currentScale.y) / time;
	}
}
