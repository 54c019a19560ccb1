/*
 * Routes the Escape key to a stack of handlers. Screens push a delegate when they open and pop it
 * when they close. Each frame, Update calls only the newest handler when the key is released. The
 * single instance lives on its own GameObject, which survives scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the handlers of the Escape (back) key; only the last one pushed runs.
/// </summary>
public class KeyManager : MonoBehaviour
{
    public delegate void EscapeDelegate();

    private static KeyManager _instance = null;

    /// <summary>
    /// The first call builds the GameObject, and DontDestroyOnLoad keeps the handler stack across
    /// scenes.
    /// </summary>
    public static KeyManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("KeyManager");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<KeyManager>();
        }
        return _instance;
    }

    private List<EscapeDelegate> escapeDelegates = new List<EscapeDelegate>();

    public void PushEscapeDelegate(EscapeDelegate escapeDelegate)
    {
        escapeDelegates.Add(escapeDelegate);
    }

    public void PopEscapeDelegate(EscapeDelegate escapeDelegate)
    {
        // Removes only the newest copy of the delegate, so a delegate pushed twice needs two pops;
        // one never pushed is ignored.
        int index = escapeDelegates.LastIndexOf(escapeDelegate);
        if (index >= 0)
        {
            escapeDelegates.RemoveAt(index);
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && escapeDelegates.Count > 0)
        {
            escapeDelegates[escapeDelegates.Count - 1]();
        }
    }
}
