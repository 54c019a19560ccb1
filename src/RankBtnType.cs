/*
 * Drives a tab button's Animator "Select" bool, so RankBoard can highlight the chosen tab by its
 * RankType.
 */
using UnityEngine;

public class RankBtnType : MonoBehaviour {

	//类型 0好友 1 国家排名
    public RankType Type;

    private Animator anim;

    void Awake()
    {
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
