/*
 * Keeps friend and personal ranking entries in a lazily created singleton that exposes both as
 * public lists. Lookups scan linearly and return the first match or null. The list builders skip
 * any entry whose Item_Suid, as a string, equals the player's channelSUID, so the player never
 * appears in their results. GetFriendDataByLevel also filters by passed level and sorts with
 * FriendCompare.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;

public class FriendDataList
{
	private FriendDataList ()
	{
		Friendlist = new ArrayList ();
		MyRanklist = new ArrayList ();
	}

	private static FriendDataList _instace = null;
	
	public static FriendDataList GetInstance ()
	{
		if (_instace == null) {
			_instace = new FriendDataList ();
		}
		return _instace;
	}

	/// <summary>
	/// An untyped list; each element is cast to FriendData when read.
	/// </summary>
	public ArrayList Friendlist;

	public ArrayList MyRanklist;
	
	public FriendData MyFriend;
	
	public bool IsAccept = true;
	
	public FriendData GetFriendDataBySUID (long suid)
	{
		FriendData data = null;
		for (int i = 0; i < Friendlist.Count; i++) {
			data = Friendlist [i] as FriendData;
			// Returns the first entry with this SUID, or null if none matches.
			if (data.Item_Suid == suid) {
				return data;
			}
		}

		return null;
	}

	public FriendData GetFriendDataByName (string name)
	{
		FriendData data = null;
		for (int i = 0; i < Friendlist.Count; i++) {
			data = Friendlist [i] as FriendData;
			// Names must match exactly, including case.
			if (data.Item_Name.Equals (name)) {
				return data;
			}
		}
		return null;
	}

	public FriendData GetMyRankDataBySUID (long suid)
	{
		FriendData data = null;
		
		for (int i = 0; i < MyRanklist.Count; i++) {
			data = MyRanklist [i] as FriendData;
			if (data.Item_Suid == suid) {
				return data;
			}
		}

		return null;
	}

	public List<FriendData> GetFriendDataByLevel (int level)
	{
		List<FriendData> friends = new List<FriendData> ();

		FriendData data = null;
		for (int i = 0; i < Friendlist.Count; i++) {
			data = Friendlist [i] as FriendData;
			// Skips the player's own entry by comparing the SUID as text.
			if (PlayerInfo.instance.playerData.channelSUID.Equals (data.Item_Suid.ToString ())) {
				continue;
			}
			// Only friends whose passed level equals the given level are kept.
			if (data.Item_PassLevel == level) {
				friends.Add (data);
			}
		}

		// Sorts by star count descending, then by score descending.
		friends.Sort (new FriendCompare ());

		return friends;
	}

	public List<FriendData> GetNotAskEneryFriendDataList ()
	{
		List<FriendData> friends = new List<FriendData> ();
		
		FriendData data = null;
		for (int i = 0; i < Friendlist.Count; i++) {
			data = Friendlist [i] as FriendData;
			if (PlayerInfo.instance.playerData.channelSUID.Equals (data.Item_Suid.ToString ())) {
				continue;
			}
			// Friends already asked are left out.
			if (data.Item_IsAskPhysical) {
				continue;
			}
			friends.Add (data);
			
		}
		
		return friends;
	}

	public List<FriendData> GetFriendDataList ()
	{
		List<FriendData> friends = new List<FriendData> ();
		
		FriendData data = null;
		for (int i = 0; i < Friendlist.Count; i++) {
			data = Friendlist [i] as FriendData;
			if (PlayerInfo.instance.playerData.channelSUID.Equals (data.Item_Suid.ToString ())) {
				continue;
			}
			friends.Add (data);
		}
		
		return friends;
	}

}
