/*
 * Fills the Text on the same object with a localized 5Poker string on start, on enable, or when a
 * new id is set. A positive locID takes precedence; otherwise the locType field is used. Any <br>
 * tokens become line breaks, and a null or empty result clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 需设置的locText脚本
/// </summary>
public class UGUIGame30LocText : MonoBehaviour
{

    /// <summary>
    /// 资源中设置的语言id
    /// </summary>
    public int locID;
    public enLanguage_5Poker locType;
    // Use this for initialization
    void Start()
    {
        changeText();
    }

    void OnEnable()
    {
        changeText();
    }

    /// <summary>
    /// 根据地区码及对应的text文档生成相应的输出文本
    /// </summary>
    public void changeText()
    {
        //根据locID得到相应的文本string
        string outStr = string.Empty;

        if (locID > 0)
        {
            outStr = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_5Poker)locID);
        }
        else
        {
            outStr = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }

        if (outStr != null && outStr.Length > 0)
            GetComponent<Text>().text = outStr.Replace("<br>", "\n");
        else
            GetComponent<Text>().text = string.Empty;
    }

    public void SetLocId(int locID)
    {
        this.locID = locID;

        changeText();
    }

    /// <summary>
    /// Stores the enum as locID, so an enum value of 0 or below falls back to the locType field on
    /// lookup.
    /// </summary>
    public void SetLocId(enLanguage_5Poker locLan)
    {
        locID = (int)locLan;

        changeText();
    }
}
