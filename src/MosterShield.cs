/*
 * Shows a monster's shield icon and pulses its scale. Each pulse sets a larger target and grows
 * toward it in 0.1 s. ChangeOver then sets the target back to 1 over 0.2 s, and Update keeps
 * stepping toward whatever target is current.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;

/// <summary>
/// 怪物防御类型显示动画
/// </summary>
public class MosterShield : MonoBehaviour
{
    public Image shieldImage;
    public Image shieldTypeImage;
    private Vector3 targetScale = new Vector3(1f, 1f, 1f);
    private float time = 0.1f;
    private float speedX, speedY;

    // Use this for initialization
    void Start()
    {
        InitScale();
    }

    // Update is called once per frame
    void Update()
    {
        ChangeScale();
    }

    private void InitScale()
    {
        speedX = (targetScale.x - transform.localScale.x) / time;
        speedY = (targetScale.y - transform.localScale.y) / time;
    }

    private void ChangeScale()
    {
        float deltaTime = Time.deltaTime;
        Vector3 nowScale = transform.localScale;
        float gapX = nowScale.x - targetScale.x;
        float gapY = nowScale.y - targetScale.y;

        // Snaps to the target once one step would pass it on either axis, then starts the next
        // phase.
        if (Mathf.Abs(deltaTime * speedX) > Mathf.Abs(gapX) ||
            Mathf.Abs(deltaTime * speedY) > Mathf.Abs(gapY))
        {
            transform.localScale = targetScale;
            ChangeOver();
        }
        else
        {
            transform.localScale = new Vector3(nowScale.x + deltaTime * speedX, nowScale.y + deltaTime * speedY, nowScale.z);
        }
    }

    private void ChangeOver()
    { 
        // After the return to 1 the speed becomes 0, so the shield rests at scale 1 until the next
        // pulse.
        targetScale = new Vector3(1f,1f,1f);
        time = 0.2f;
        InitScale();
    }

    public void ReloadInit()
    {
        // Speed is worked out as if the scale were 1, without reading the current scale: a target
        // of 1.5 over 0.1 s gives 5 per second, and 1.8 gives 8.
        Vector3 nowScale = new Vector3(1f, 1f, 1f);
        speedX = (targetScale.x - nowScale.x) / time;
        speedY = (targetScale.y - nowScale.y) / time;
    }

    public void SetShieldImageActive(bool active_)
    {
        shieldImage.gameObject.SetActive(active_);
    }

    //初始化护盾
    public void InitShowShield(string name, BlockColorType blockColorType)
    {
        shieldImage.sprite = WelrotroSprite.LoadSprite(name, "Blocks");
        // The type sprite's name is the colour name followed by _Shields.
        shieldTypeImage.sprite = WelrotroSprite.LoadSprite(blockColorType.name + "_Shields", "Blocks");
    }

    public void ChangeShowShield()
    {
        time = 0.1f;
        targetScale = new Vector3(1.5f, 1.5f, 1.5f);
        ReloadInit();
    }

    //怪物被攻击时候的护盾变化
    public void ChangeShowShieldAttack()
    {
        time = 0.1f;
        // Larger than ChangeShowShield's 1.5, so a hit pulses harder; on the way back, going from
        // 1.8 to 1 over 0.2 s is −4 per second.
        targetScale = new Vector3(1.8f, 1.8f, 1.8f);
        ReloadInit();
    }
}
