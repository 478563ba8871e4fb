/*
 * A localized label that fetches its string from LocManager on Start, on every enable and on each
 * SetLocId call, and writes it into the Text component on the same GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame14LocText : MonoBehaviour
{  
    public int locID;
    public enLanguage_Big2 locType;

    // Use this for initialization
    void Start()
    {
        changeText();
    }

    void OnEnable()
    {
        changeText();
    }

    public void changeText()
    {
        string locText = string.Empty;

        // A positive locID overrides the locType field, so after SetLocId with a positive value
        // the inspector enum is ignored.
        if (locID > 0)
        {
            locText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Big2)locID);
        }
        else
        {
            locText = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }

        if (locText != null && locText.Length > 0)
        {
            // Each "<br>" tag becomes a newline, and a null or empty lookup clears the text.
            GetComponent<Text>().text = locText.Replace("<br>", "\n");
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
    }

    public void SetLocId(int locID)
    {
        this.locID = locID;
        changeText();
    }

    public void SetLocId(enLanguage_Big2 locLan)
    {
        this.locID = (int)locLan;
        changeText();
    }
}
