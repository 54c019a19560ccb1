/*
 * Orders friends by Star, highest first, with the higher Score first when stars tie.
 */
using System.Collections.Generic;
using WelroTro.Data.Level;
using WelroTro;
public class FriendCompare: IComparer<FriendData>
{

	public int Compare (FriendData x, FriendData y)
	{
		int star = y.Star.CompareTo (x.Star);
		if (star != 0) {
			return star;
		}

		return y.Score.CompareTo (x.Score);

	}

}
