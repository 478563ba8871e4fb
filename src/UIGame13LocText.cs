/*
 * Puts a localized string into the Text on the same object, on Start and again each time the
 * object is enabled. A locID above 0 is used as the enLanguage_SICBO key; otherwise the locType
 * field is used. "<cm>" becomes a comma and "<br>" a newline, and a null or empty result clears
 * the text.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIGame13LocText : MonoBehaviour
{

    public int locID;
    public enLanguage_SICBO locType;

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
        string tStr = string.Empty;
        if (locID > 0)
        {
            tStr = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_SICBO)locID);
        }
        else
        {
            tStr = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        if (tStr != null && tStr.Length > 0)
        {
            tStr = tStr.Replace("<cm>", ",");
            GetComponent<Text>().text = tStr.Replace("<br>", "\n");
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
    public void SetLocId(enLanguage_SICBO locLan)
    {
        this.locID = (int)locLan;
        changeText();
    }
}
