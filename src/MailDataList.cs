/*
 * Holds the player's ordinary mails and friend mails in two lists inside a lazily created
 * singleton, and offers lookups by item ID plus a check for attachments.
 */
using System.Collections;

public class MailDataList 
{
	public ArrayList Maillist;
	
	public ArrayList FriendMaillist;

	/// <summary>
	/// Private, so the only instance comes from GetInstance.
	/// </summary>
	private MailDataList()
	{
		Maillist = new ArrayList ();
		
		FriendMaillist = new ArrayList ();		
	}
	
	private static MailDataList _instace = null;
	
	public static MailDataList GetInstance()
	{
		if (_instace == null) {
			_instace = new MailDataList ();
		}
		
		return _instace;
	}
	
	public MailData GetMaildata(int itemID)
	{

		MailData mail;
		
		// Returns the first mail whose ID matches, or null when none does.
		for(int i = 0 ; i< Maillist.Count ; i++ )
		{
			mail = (MailData)Maillist[i];
			
			if(mail.Item_ID == itemID)
			{
				return mail;
			}
		}
		return null;
	}
	
	/// <summary>
	/// 判断是否存在附件
	/// </summary>
	/// <returns><c>true</c> if this instance is have attachment; otherwise, <c>false</c>.</returns>
	public bool IsHaveAttachment()
	{
		bool hasAttachment= false;
		
		// Stops at the first mail with a non-null, non-empty prop ID array; an empty list returns
		// false.
		for(int i=0;i<Maillist.Count;i++)
		{
			MailData mail = (MailData)Maillist[i];
			
			if(mail.Item_PropID!=null&&mail.Item_PropID.Length>0)
			{
				hasAttachment =true;	
				break;
			}
			
		}
		
		return hasAttachment;
		
	}
	
	public FriendMailData GetFriendMaildata(int itemID)
	{
		
		FriendMailData friendMail;
		
		for(int i = 0 ; i< FriendMaillist.Count ; i++ )
		{
			// The cast means FriendMaillist must hold only FriendMailData entries, or this throws
			// InvalidCastException.
			friendMail = (FriendMailData)FriendMaillist[i];
			
			if(friendMail.Item_ID == itemID)
			{
				return friendMail;
			}
		}
		return null;
	}
}
