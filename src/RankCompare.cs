/*
 * Orders RankData by Score from highest to lowest for List.Sort.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankCompare : IComparer<RankData>
{
    public int Compare(RankData x, RankData y)
    {
        return y.Score.CompareTo(x.Score);
    }
}
