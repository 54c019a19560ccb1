using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;


/// <summary>
/// Builds the tip that tells the player how many item slots are open, from the "ItemPosOpen" table
/// and the saved PROPS_SECOND flag.
/// </summary>
public class XinxiTCK : MonoBehaviour {
	public Text text;
	public GameObject Btn;
	public PropsCk ck;
	private PropApearData thirdSlotData;
	private PropApearData secondSlotData;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void xinxi(PropsCk owner){
		ck = owner;
		PropAppearData data = new PropAppearData ();
		data.LoadData ("ItemPosOpen");
		thirdSlotData = (PropApearData)PropAppearData.arrlist [2];
		secondSlotData = (PropApearData)PropAppearData.arrlist [1];
		string tipBefore = WelrotroLanguage.GetInstance ().GetText ("Item_prop_select_tip1");
		string tipAfter = WelrotroLanguage.GetInstance ().GetText ("Item_prop_select_tip2");
		// Gives "2" when only one of the two unlocks applies and "3" when both do; a slot is open
		// from its OpenNumber on; if neither applies, the text is left as it was.
		if (PlayerInfo.instance.playerData.maxLevel < thirdSlotData.OpenNumber
			&& WelrotroSave.GetInt ("PROPS_SECOND") != 0) {
			text.text = tipBefore + "2" + tipAfter;
		} else if (PlayerInfo.instance.playerData.maxLevel >= thirdSlotData.OpenNumber
			&& WelrotroSave.GetInt ("PROPS_SECOND") == 0) {
			text.text = tipBefore + "2" + tipAfter;
		} else if (PlayerInfo.instance.playerData.maxLevel >= thirdSlotData.OpenNumber
			&& WelrotroSave.GetInt ("PROPS_SECOND") != 0) {
			text.text = tipBefore + "3" + tipAfter;
		}
	}

	/// <summary>
	/// Only the button whose name matches Btn closes the tip, and OnTipClosed is called on the owner
	/// before this object is destroyed.
	/// </summary>
	public void ButtoNClick(GameObject clicked)
	{
		if(Btn.name.Equals(clicked.name))
		{
			ck.OnTipClosed ();
			Destroy (this.gameObject);
		}
	}
}
