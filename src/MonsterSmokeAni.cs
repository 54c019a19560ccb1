/*
 * Animates one puff of hit smoke in two timed phases while it drifts toward targetPos. First it
 * grows from scale 1 to 1.3 in 0.25 s, turning 15° and going from 0.7 to full alpha. Then
 * ScaleOver slows the drift tenfold and shrinks the puff back to 1 over about 1.08 s, turning 105°
 * and fading to 0.32 alpha, before deactivating it. InitAni restores the start values so a pooled
 * puff can run again.
 */
using UnityEngine;

public class MonsterSmokeAni : MoveAni
{
    /// <summary>
    /// Its x also marks the phase: ScaleOver tells the grow and shrink phases apart by comparing it
    /// with exactly 1.3 and 1.
    /// </summary>
    private Vector3 targetScale = new Vector3(1.3f, 1.3f, 1.3f);
    private float scaleX;
    private float scaleTime = 0.25f;        //缩放变化需要的时间;
    private float targetRotation = 15f;     //旋转的目标值
    private float rotationZ;                //旋转角度
    private SpriteRenderer spriteRander;
    private float fadeTo = 1f;              //预计消失到 fadeTo
    /// <summary>
    /// Alpha change per second, e.g. going from 0.7 to 1 over 0.25 s gives 1.2.
    /// </summary>
    private float fadeRate;
    private bool startScale = true;

    void Awake()
    {
        spriteRander = transform.FindChild("SmokeAni").GetComponent<SpriteRenderer>();
        // Smoke starts semi-transparent at 0.7 alpha and fades toward fadeTo.
        spriteRander.color = new Color(spriteRander.color.r, spriteRander.color.g, spriteRander.color.b, 0.7f);
    }

    void Start()
    {
        InitMove();
        InitScale();
    }

    void Update()
    { 
        Move();
        Scale();
    }

    public void InitMove()
    {
        // speed works as a travel time in seconds, not a velocity: a target 1.4 units away with
        // speed 0.2 gives 7 units per second.
        moveX = (targetPos.x - transform.localPosition.x) / speed;
        moveY = (targetPos.y - transform.localPosition.y) / speed;
    }

    private void InitScale()
    {
        scaleX = (targetScale.x - transform.localScale.x) / scaleTime;
        rotationZ = targetRotation / scaleTime;
        fadeRate = (fadeTo - spriteRander.color.a) / scaleTime;
    }

    public void Move()
    {
        float deltaTime = Time.deltaTime;
        Vector3 nowPos = transform.localPosition;
        float gapX = nowPos.x - targetPos.x;
        float gapY = nowPos.y - targetPos.y;

        // There is no stop at targetPos; the puff keeps drifting until the shrink phase ends and
        // hides it.
        transform.localPosition = new Vector3(nowPos.x + deltaTime * moveX, nowPos.y + deltaTime * moveY, nowPos.z);
    }

    private void Scale()
    {
        if (!startScale)
        {
            return;
        }

        float time = Time.deltaTime;

        // Snaps to the target when the gap left is smaller than this frame's step, so the scale
        // never passes it.
        if (Mathf.Abs(transform.localScale.x - targetScale.x) < Mathf.Abs(Time.deltaTime * scaleX))
        {
            transform.localScale = targetScale;
            spriteRander.color = new Color(spriteRander.color.r, spriteRander.color.g, spriteRander.color.b, fadeTo);
            ScaleOver();
        }
        else
        {
            transform.localScale = new Vector3(transform.localScale.x + time * scaleX, transform.localScale.y + time * scaleX, transform.localScale.z + time * scaleX);
            // The rotation rate is the phase's total angle over its duration, e.g. 105 / 1.0833 ≈
            // 96.9° per second in the shrink phase.
            transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z + rotationZ * time);
            spriteRander.color = new Color(spriteRander.color.r, spriteRander.color.g, spriteRander.color.b, spriteRander.color.a + fadeRate * time);
        }
    }

    private void ScaleOver()
    {

        if (targetScale.x == 1.3f)
        {
            SmokeSlowDown();
            targetScale = new Vector3(1f, 1f, 1f);
            scaleTime = 1.0833333f;
            targetRotation = 105f;
            fadeTo = 0.32f;
            InitScale();
        }
        else if (targetScale.x == 1f)
        {
            startScale = false;
            DeleMySelf();
        }
    }

    public void InitAni()
    {
        // Awake is called directly to fetch the renderer again before the fields are reset.
        Awake();
        transform.localScale = new Vector3(1, 1, 1);
        transform.localEulerAngles = new Vector3(0, 0, 0);
        spriteRander.color = new Color(spriteRander.color.r, spriteRander.color.g, spriteRander.color.b, 0.7f);
        targetScale = new Vector3(1.3f, 1.3f, 1.3f);
        scaleX = 0f;
        scaleTime = 0.25f;        //缩放变化需要的时间;
        targetRotation = 15f;     //旋转的目标值
        rotationZ = 0f;                //旋转角度
        fadeTo = 1f;
        fadeRate = 0f;
        startScale = true;
        InitMove();
        InitScale();
    }

    public void DeleMySelf()
    {
        transform.gameObject.SetActive(false);
    }

    public void SmokeSlowDown()
    {
        moveX = moveX / 10;
        moveY = moveY / 10;
    }
}
