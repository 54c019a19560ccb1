using UnityEngine;

/// <summary>
/// Object that carries the analytics session; NativeManager.InitTalkingData adds it once.
/// </summary>
public class TalkingDataManager : MonoBehaviour
{
}
