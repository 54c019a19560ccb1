using System;
using UnityEngine;

/// <summary>
/// Shows the combo level of the current link.
/// </summary>
public class ComboUI : MonoBehaviour
{
    public int NowShowIndex;

    public void activesa()
    {
        throw new NotImplementedException();
    }
}
