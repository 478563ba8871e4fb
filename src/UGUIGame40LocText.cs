/*
 * Sets the Text component on the same object to a localized string on Start and on every enable. A
 * positive locID takes precedence over locType. Both SetLocId overloads store into locID, so later
 * refreshes keep the new key. A null or empty result clears the text, and "<br>" becomes a
 * newline.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame40LocText : MonoBehaviour
{
    public int locID;
    public enLanguage_Lottery locType;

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
        if (locID > 0)
        {
            locText = LocManager.GetInstance().GetText((enLanguage_Lottery)locID);
        }
        else
        {
            locText = LocManager.GetInstance().GetText(locType);
        }
        if (locText != null && locText.Length > 0)
        {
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

    public void SetLocId(enLanguage_Lottery locLan)
    {
        this.locID = (int)locLan;
        changeText();
    }
}
