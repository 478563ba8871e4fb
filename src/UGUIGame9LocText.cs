/*
 * Fills the Text on this object with a localized string whenever it starts or is re-enabled, or
 * when SetLocId changes the key.
 */
using UnityEngine.UI;
using UnityEngine;

public class UGUIGame9LocText : MonoBehaviour
{


    public int locID = 0;

    public enLanguage_BanderQ locType;

    private void Start()
    {
        changeText();
    }

    private void OnEnable()
    {
        changeText();
    }

    public void changeText()
    {
        string locText = string.Empty;
        // A positive locID is cast to the language enum and takes priority over locType; zero or
        // less falls back to locType.
        if (locID > 0)
        {
            locText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_BanderQ)locID);
        }
        else
        {
            locText = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }

        if (locText != null && locText.Length > 0)
        {
            // "<br>" markers become line breaks, and a null or empty lookup blanks the text.
            GetComponent<Text>().text = locText.Replace("<br>", "\n"); ;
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

    public void SetLocId(enLanguage_BanderQ locLan)
    {
        this.locID = (int)locLan;
        changeText();
    }

}
