/*
 * Fills the Text component on the same GameObject with a string from LocManager, refreshing on
 * Start, on every enable and on each SetLocId call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame10LocText : MonoBehaviour {
    //通用文本编号
    public int locID = 0;
    //游戏界面文本编号
    public enLanguage_BanderADuQ  locType = enLanguage_BanderADuQ.None;
    // Use this for initialization
    void Start () {
        changeText();
    }
    void OnEnable()
    {
        changeText();
    }


    public void changeText()
    {
        string locText = string.Empty;
        // A positive locID takes priority over locType; a locID of 0 or less falls back to the
        // enum field.
        if (locID > 0)
        {
            locText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_BanderADuQ)locID);
        }
        else { 
            locText = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        // A null or empty lookup clears the text; otherwise each "<br>" marker becomes a newline.
        if (null != locText && locText.Length > 0)
        {
            this.GetComponent<Text>().text = locText.Replace("<br>","\n");
        }
        else
        {
            this.GetComponent<Text>().text = string.Empty;
        }
    }

    public void SetLocId(int locID)
    {
        this.locID = locID;
        changeText();
    }

    public void SetLocId(enLanguage_BanderADuQ locLan)
    {
        this.locID = (int)locLan;
        this.changeText();
    }
}
