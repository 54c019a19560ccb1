/*
 * Builds simple UI messages at run time through one shared instance. Every message is a new
 * GameObject with a Text under a canvas found by name. Prompts are destroyed after
 * PROMPT_SHOW_TIME, while the one-button box stays until its button is pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short messages over the UI: a prompt that removes itself after a while, or a box with one
/// button.
/// </summary>
public class SystemPopUpBox
{
    /// <summary>
    /// Seconds a prompt stays before Unity destroys it.
    /// </summary>
    private const float PROMPT_SHOW_TIME = 2f;

    private static SystemPopUpBox _instance = new SystemPopUpBox();

    public static SystemPopUpBox GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// The two prompt kinds differ only in the GameObject name, PromptInfoBg or PromptInfo.
    /// </summary>
    public void ShowPromptInfoBg(string message, string canvasName)
    {
        ShowPromptInfoBg(message, FindCanvas(canvasName));
    }

    public void ShowPromptInfoBg(string message, Transform parent)
    {
        ShowPrompt("PromptInfoBg", message, parent);
    }

    public void ShowPromptInfo(string message, string canvasName)
    {
        ShowPrompt("PromptInfo", message, FindCanvas(canvasName));
    }

    /// <summary>
    /// The box always goes under PlayerInfoUICanvas, and callBack may be null.
    /// </summary>
    public void ShowOneBtn(string message, Action callBack)
    {
        GameObject box = CreateText("OneBtnBox", message, FindCanvas("PlayerInfoUICanvas"));
        GameObject okBtn = new GameObject("OkBtn");
        okBtn.transform.SetParent(box.transform, false);
        okBtn.AddComponent<Button>().onClick.AddListener(delegate()
        {
            GameObject.Destroy(box);
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    private void ShowPrompt(string name, string message, Transform parent)
    {
        GameObject prompt = CreateText(name, message, parent);
        GameObject.Destroy(prompt, PROMPT_SHOW_TIME);
    }

    private GameObject CreateText(string name, string message, Transform parent)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent, false);
        obj.AddComponent<Text>().text = message;
        return obj;
    }

    /// <summary>
    /// The named canvas, or no parent when the scene has no such canvas.
    /// </summary>
    private Transform FindCanvas(string canvasName)
    {
        // GameObject.Find only finds active objects; with no match the message is created with no
        // parent, at the scene root.
        GameObject canvas = GameObject.Find(canvasName);
        return canvas != null ? canvas.transform : null;
    }
}
