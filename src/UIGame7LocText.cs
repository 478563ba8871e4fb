/*
 * A localized label for the roulette text set: whenever the object starts, is enabled or gets a
 * new id, it looks up the string through LocManager and writes it into the Text on the same
 * GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGame7LocText : MonoBehaviour
{
    public int locID;
    public enLanguage_CasinoRoulette locType;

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

        // locID is used whenever it is positive, and zero or negative falls back to locType. A
        // positive id from either SetLocId overload therefore takes precedence over the inspector
        // enum.
        if (locID > 0)
        {
            locText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_CasinoRoulette)locID);
        }
        else
        {
            locText = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }

        if (locText != null && locText.Length > 0)
        {
            // Each "<br>" becomes a line break, and a missing or empty result blanks the label.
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

    public void SetLocId(enLanguage_CasinoRoulette locLan)
    {
        this.locID = (int)locLan;
        changeText();
    }
}
