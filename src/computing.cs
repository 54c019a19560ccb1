using System;
using UnityEngine;

/// <summary>
/// The coupon panel of the win screen.
/// </summary>
public class computing : MonoBehaviour
{
    public MapLevelWin maplevelwin;

    public void InitNum(int num)
    {
        throw new NotImplementedException();
    }

    public void createimage(string text, string imageUrl)
    {
        throw new NotImplementedException();
    }
}
