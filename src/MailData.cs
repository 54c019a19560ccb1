/*
 * Describes one mail item, including its title, sender, time, content, attached prop IDs and
 * counts, and a state that selects its list icon. FriendMailData adds the friend the mail belongs
 * to.
 */
using UnityEngine;


public class MailData
{
	public int Item_ID;
		
	public string Item_MailTitle;
	
	public string Item_SendName;
	
	public string Item_CreateTime;
	
	public string Item_MailContent;

	/// <summary>
	/// Attachment prop IDs; MailDataList.IsHaveAttachment treats a null or empty array as no
	/// attachment.
	/// </summary>
	public int[] Item_PropID;

	public int[] Item_PropCount;

	public MailState Item_MailStatus = MailState.State_None;

	public string Item_IconFileName;

	/// <summary>
	/// 获取邮件前端图标的针的名字
	/// </summary>
	/// <returns>The name of the icon file.</returns>
	public string GetIconFileName()
	{
		// Only the Normal, NormalOpen, Add and AddOpen states set a name. For None, SendMe and
		// RequestMe the field is left as it was, so the method returns the previous value, which
		// is null if none was ever set.
		switch (Item_MailStatus) {
		
		case MailData.MailState.State_Normal:
			this.Item_IconFileName = "MailIconNormal";
			break;
			
		case MailData.MailState.State_NormalOpen:
			this.Item_IconFileName = "MailIconNormalOpen";
			break;
			
		case MailData.MailState.State_Add:
			this.Item_IconFileName = "MailIconAdd";
			break;
			
		case MailData.MailState.State_AddOpen:
			this.Item_IconFileName = "MailIconAddOpen";
			break;
			
		}
		return this.Item_IconFileName;
	}
	
	public enum MailState
	{
		State_None = 0,
		State_Normal= 1,
		State_NormalOpen =2,
		State_Add=3,
		State_AddOpen = 4,
		State_SendMe = 5,
		State_RequestMe = 6,
	}
}


public class FriendMailData:MailData
{
	public FriendData Friend;
}
