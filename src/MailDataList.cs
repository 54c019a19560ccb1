using System.Collections;

/// <summary>
/// Mail and friend mail kept in memory as a singleton; nothing is saved here.
/// </summary>
public class MailDataList 
{
	public ArrayList Maillist;
	
	public ArrayList FriendMaillist;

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

		MailData temp;
		
		for(int i = 0 ; i< Maillist.Count ; i++ )
		{
			temp = (MailData)Maillist[i];
			
			if(temp.Item_ID == itemID)
			{
				return temp;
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
		// True as soon as any mail in Maillist has at least one prop ID; friend mail is not
		// checked.
		bool state= false;
		
		for(int i=0;i<Maillist.Count;i++)
		{
			MailData temp = (MailData)Maillist[i];
			
			if(temp.Item_PropID!=null&&temp.Item_PropID.Length>0)
			{
				state =true;	
				break;
			}
			
		}
		
		return state;
		
	}
	
	public FriendMailData GetFriendMaildata(int itemID)
	{
		
		FriendMailData temp;
		
		for(int i = 0 ; i< FriendMaillist.Count ; i++ )
		{
			// The cast throws if a plain MailData was added to FriendMaillist.
			temp = (FriendMailData)FriendMaillist[i];
			
			if(temp.Item_ID == itemID)
			{
				return temp;
			}
		}
		return null;
	}
}
