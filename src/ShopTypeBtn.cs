/*
 * Sets a shop tab button's Animator "Select" bool: true shows it selected, false shows it normal.
 */
using UnityEngine;

public class ShopTypeBtn : MonoBehaviour
{
    private Animator anim;

    void Awake()
    {
        // The state methods need this lookup to have run first; anim stays null until Awake.
        anim = GetComponent<Animator>();
    }

    public void SelectState()
    {
        anim.SetBool("Select", true);
    }

    public void NormalState()
    {
        anim.SetBool("Select", false);
    }
}
