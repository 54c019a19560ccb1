/*
 * Holds one friend or ranking entry: IDs, name, rank, passed level, scores, icon and send/ask
 * flags.
 */
using UnityEngine;

public class FriendData
{
	public long Item_Id;
	public long Item_Suid;
	public string Item_Name;
	public int Item_Rank;
	public int Item_PassLevel;

	public int Score ;

	public int[] Item_PassLevelScore;

	public string Item_IconFileName;

	public bool Item_IsSendPhysical;
	public bool Item_IsAskPhysical;

	public int Star ;

}
