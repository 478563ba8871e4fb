/*
 * Writes a localized string into the Text on the same object on Start and again on each enable. A
 * positive locID takes priority over locType. "#" becomes a comma and "<br>" a newline, and a null
 * or empty string clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame12LocText : MonoBehaviour {

    public int locID;//本地化文字索引
    public enLanguage_OGLOK locType;

    // 从1开始 

    // Use this for initialization
    void Start () {
        changeText();

    }

    private void OnEnable()
    {
        changeText();
    }

    public void changeText()
    {
        string tmpText = string.Empty;

        // Zero or a negative locID falls back to locType.
        if (locID > 0)
        {
            tmpText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_OGLOK)locID);
        }
        else
        {
            tmpText = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }

        if (tmpText != null && tmpText.Length > 0)
        {
            tmpText = tmpText.Replace("#", ",");
            this.GetComponent<Text>().text = tmpText.Replace("<br>", "\n");
        }
        else
        {
            this.GetComponent<Text>().text = string.Empty;
        }
    }

    public void SetLocId(int locID) {
        this.locID = locID;
        changeText();
    }

    public void SetLocId(enLanguage_OGLOK locLan) {
        // The enum is stored as locID, so later enable events show this key.
        locID = (int)locLan;
        changeText();
    }
}
