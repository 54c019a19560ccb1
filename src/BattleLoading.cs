/*
 * Start sets t to 1 and writes a fixed version string into the version label; Update does nothing.
 */
using UnityEngine;

public class BattleLoading : MonoBehaviour
{
    bool state = false;
    float t;
    public UnityEngine.UI.Text label1;
    public UnityEngine.UI.Text label2;
    public UnityEngine.UI.Text version;

    void Start()
    {
        t = 1.0f;
        version.text="V_1.0.4";

    }
    void Update()
    {

    }

}
