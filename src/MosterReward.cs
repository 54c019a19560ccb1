/*
 * Shows a reward of one kind, virus or germ, with its count. InitReward hides the other kind's
 * icon, fills in the text, sets the matching Animator bool and loads the icon sprite. AnimatorOver
 * destroys the whole reward object.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data;
using WelroTro;
using WelroTro.Data.Customs;

public class MosterReward : MonoBehaviour {

    public enum REWARD_TYPE { 
        VIRUS,
        GERM
    }

    public REWARD_TYPE rewardType;

    public int rewardNum;

    public Image rewardVirusSpr;
    public Image rewardGermSpr;
    public Text rewardVirusNum;
    public Text rewardGermNum;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitReward() {
        if(rewardType == REWARD_TYPE.VIRUS)
        {
            rewardGermSpr.gameObject.SetActive(false);
            // Concatenating with an empty string turns the count into text, e.g. 25 becomes "25".
            rewardVirusNum.text = string.Empty + rewardNum;

            transform.GetComponent<Animator>().SetBool("virus",true);
            rewardVirusSpr.sprite = WelrotroSprite.LoadSprite("Viru_Top", "PublicTexture");
        }
        
        if(rewardType == REWARD_TYPE.GERM)
        {
            rewardVirusSpr.gameObject.SetActive(false);
            rewardGermNum.text = string.Empty + rewardNum;

            transform.GetComponent<Animator>().SetBool("germ", true);
            rewardGermSpr.sprite = WelrotroSprite.LoadSprite("Germ_Top", "PublicTexture");
        }
    }

    public void AnimatorOver() {
        Destroy(transform.gameObject);
    }
}
