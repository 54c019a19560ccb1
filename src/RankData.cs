/*
 * Holds one leaderboard row: id, name, rank, score and icon URL.
 */
using UnityEngine;

public class RankData
{
    public long Item_Id;
    public string Item_Suid;
    public string Item_Name;
    public int Item_Rank;
    public int Score;
    public string Item_IconFileName;
}
