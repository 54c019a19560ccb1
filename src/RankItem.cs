using System;
using UnityEngine;

/// <summary>
/// One leaderboard row.
/// </summary>
public class RankItem : MonoBehaviour
{
    public void Init(bool isShowLine, int rank, int score, string name, string iconUrl)
    {
        throw new NotImplementedException();
    }
}
