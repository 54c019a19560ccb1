using UnityEngine;

/// <summary>
/// The map character's animations.
/// </summary>
public class MarukoAnimation : MonoBehaviour
{
    public delegate void AnimationOver();

    /// <summary>
    /// Puts the character's Animator into its go-to-battle state; the callback runs once it is set.
    /// </summary>
    public void StartMarukoGotoBattle(AnimationOver callBack)
    {
        GetComponent<Animator>().Play("GotoBattle");
        if (callBack != null)
        {
            callBack();
        }
    }
}
