using System;
using UnityEngine;

/// <summary>
/// The battle item-slot picker that opens the slot tip.
/// </summary>
public class PropsCk : MonoBehaviour
{
    public void kitte()
    {
        throw new NotImplementedException();
    }
}
