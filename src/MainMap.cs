using UnityEngine;

public class MainMap : MonoBehaviour
{
}
