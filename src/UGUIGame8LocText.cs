/*
 * Shows a localized string in the sibling UGUI Text, looked up through LocManager on start, on
 * each enable and whenever SetLocId changes the key, with every <br> turned into a line break.
 */
using UnityEngine.UI;

/// <summary>
/// UGUI多语言组件
/// </summary>
public class UGUIGame8LocText : UnityEngine.MonoBehaviour {	
	/// <summary>
	/// 文本ID
	/// </summary>
	public int locID;
    /// <summary>
    /// 文本类型
    /// </summary>
    public enLanguage_BanderDaDu locType;
    /// <summary>
	/// 初始化
	/// </summary>
	private void Start ()
    {
		changeText();
	}

    private void OnEnable()
    {
        changeText();
    }

    /// <summary>
    /// 改变文本显示
    /// </summary>
    public void changeText()
    {
        var strText = string.Empty;
        // A positive locID wins over locType, so both SetLocId overloads act through locID; zero
        // or less, including an enum value of zero passed to SetLocId, falls back to locType, and
        // a null or empty result clears the label.
        if (locID > 0)
        {
            strText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_BanderDaDu)locID);
        }
        else
        {
            strText = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        if (strText != null && strText.Length > 0)
        {
            GetComponent<Text>().text = strText.Replace("<br>", "\n");
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
    }
    /// <summary>
    /// 设置本地语言通过int
    /// </summary>
    /// <param name="locID"></param>
    public void SetLocId(int locID)
    {
        this.locID = locID;
        changeText();
    }
    /// <summary>
    /// 设置语言通过ENUM
    /// </summary>
    /// <param name="locLan"></param>
    public void SetLocId(enLanguage_BanderDaDu locLan)
    {
        this.locID = (int)locLan;
        changeText();
    }
}
