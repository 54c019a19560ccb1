using System.Collections.Generic;
using WelroTro.Data.Level;
using WelroTro;
/// <summary>
/// Orders friends by Star descending, then by Score descending on ties.
/// </summary>
public class FriendCompare: IComparer<FriendData>
{

	public int Compare (FriendData x, FriendData y)
	{
		int star1 = x.Star;
		int star2 = y.Star;
		int star = star2.CompareTo (star1);
		if (star != 0) {
			return star;
		}

		return y.Score.CompareTo (x.Score);

	}

}
