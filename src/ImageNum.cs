using System;
using UnityEngine;

/// <summary>
/// A number drawn with digit images.
/// </summary>
public class ImageNum : MonoBehaviour
{
    public void SetNum(int num)
    {
        throw new NotImplementedException();
    }
}
