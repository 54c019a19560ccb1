using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flies a reward sprite from where it was placed to targetPos in speed seconds, then calls
/// delMove and removes itself.
/// </summary>
public class MapLevelFlyReward : MoveAni
{
    public Image flyImage;
    public MoveAni.MoveDelegate delMove;
    private Vector3 startPos;
    private float flyTime;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        flyTime += Time.deltaTime;
        transform.position = Vector3.Lerp(startPos, targetPos, flyTime / speed);
        if (flyTime >= speed)
        {
            if (delMove != null)
            {
                delMove();
            }
            Destroy(gameObject);
        }
    }

    public void InitFlyImage(Sprite sprite)
    {
        flyImage.sprite = sprite;
    }
}
