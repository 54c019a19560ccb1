using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// The item use flow of the battle: a dragged item that went off is spent, one that did not is
/// given back (it was never taken).
/// </summary>
public class InstanceBrowe : MonoBehaviour
{
    public void BackAppect(PropData data, bool sucess)
    {
        if (sucess)
        {
            PropCkDataList.GetInstance().UseProp(data.Item_ID, true);
        }
    }
}
