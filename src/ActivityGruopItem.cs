/*
 * Base behaviour for one entry in the activity list: a selectable tab with a background, icon,
 * name and red tag. Subclasses fill in InitItemData and PopActivityPanel. This class supplies the
 * red-tag toggle, the normal and selected looks, and a once-per-day check stored for each entry.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using WelroTro;
using System;

public class ActivityGruopItem : MonoBehaviour {

    public int Index
    {
        set;
        get;
    }

    public Sprite SelectedFile;
    public Sprite NormalFile;
    public Image BG;
    public Image Icon;
    public Button btn;
    public Text Name;
    public Outline outline;
    public Gradient gradient;
    public GameObject ReadTag;

    void Start()
    {
        BG.sprite = NormalFile;
    }

    public virtual void IsActivation(int status)
    {
        if(status == 1)
        {
            ReadTag.SetActive(true);
        }else
        {
            ReadTag.SetActive(false);
        }
    }

    /// <summary>
    /// Looks up the date saved under the entry's displayed name. No saved value, or a value that
    /// differs from today's yyyyMMdd string, gives true; only a match with today gives false.
    /// Entries showing the same name share one saved record.
    /// </summary>
    public bool IsActivationByToday()
    {
        bool isShow = false;
        string saveTime = WelrotroSave.GetString(Name.text);
        if (saveTime != null)
        {
            if (saveTime != DateTime.Now.ToString("yyyyMMdd"))
            {
                isShow = true;
            }else
            {
                isShow = false;
            }
        }else
        {
            isShow = true;
        }
        return isShow;
    }

    public void SaveActivationByToday()
    {
        WelrotroSave.SetString(Name.text, DateTime.Now.ToString("yyyyMMdd"), true);
    }



    public virtual void InitItemData(ActivityData data)
    {

    }

    

    public virtual void PopActivityPanel(ActivityData data)
    {
        
    }

    public void NormalState()
    {
        BG.sprite = NormalFile;
        outline.enabled = true;
        gradient.enabled = false;
        btn.enabled = true;
    }

    /// <summary>
    /// Disabling the button keeps the selected tab from being clicked again.
    /// </summary>
    public void SelectedState()
    {
        BG.sprite = SelectedFile;
        outline.enabled = false;
        gradient.enabled = true;
        btn.enabled = false;
    }
}
