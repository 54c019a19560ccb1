using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MosterTextHp : MonoBehaviour
{
	public Text textHp;
	private Vector3 targetScale = new Vector3(1,1,1);
	private float time = 0.1f;
	private float speetX;
	private float speetY;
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
		// Speed per second that reaches targetScale in 'time' seconds; going from 1 to 1.5 in 0.1
		// s gives 5 per second.
		speetX = (targetScale.x - this.transform.localScale.x) / time;
		speetY = (targetScale.y - this.transform.localScale.y) / time;

	}

	void ChangeScale()
	{
		float detalTime = Time.deltaTime;
		Vector3 currentS = this.transform.localScale;
		float detal = currentS.x - targetScale.x;
		float detalY = currentS.y - targetScale.y;
		// If this frame's step would pass the target, snap to it and start the return leg instead
		// of overshooting.
		if(Mathf.Abs(detalTime*speetX) > Mathf.Abs(detal) || Mathf.Abs(detalTime*speetY) > Mathf.Abs(detalY))
		{
			this.transform.localScale = targetScale;
			ChangeOver();
		}
		else
		{
			this.transform.localScale = new Vector3(currentS.x+detalTime*speetX, currentS.y+detalTime*speetY, currentS.z);
		}
	}

	void ChangeOver()
	{
		// Return leg back to normal size over 0.2 s; from 1.5 that is -2.5 per second.
		targetScale = new Vector3(1,1,1);
		time = 0.2f;
		InitScale();
	}

	public void ChangeShowText(int attackValue, int allHP)
	{
		textHp.text = string.Empty + attackValue + "/"+ allHP;
		// Pulse only when damage grows; equal or lower values just update the text.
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
		// Speeds assume the pulse starts from scale 1, whatever the current scale is.
		Vector3 currentS = new Vector3(1,1,1);
		speetX = (targetScale.x - currentS.x) / time;
		speetY = (targetScale.y - currentS.y) / time;
	}
}
