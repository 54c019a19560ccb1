/*
 * A Unity component with nothing in it.
 */
using UnityEngine;

public class LoadBigmapOverCallBack : MonoBehaviour
{
}
