/*
 * Plays one of three named states on an Animator that must be assigned from outside, since Awake
 * leaves it empty; it keeps no state of its own.
 */
using UnityEngine;

public class MosterAnimator : MonoBehaviour
{
    public Animator animator;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Awake()
    {
    }

    public void PlayStandBaseLayer()
    {
        animator.Play("standbaselayer");
    }

    public void PlayUnderAttackBaseLayer()
    {
        animator.Play("underAttackbaselayer");   
    }

    public void PlayAttackBaseLayer()
    {
        animator.Play("attackbaselayer");
    }

    public void PlayUnderAttackParticle() { 
        
    }
}
