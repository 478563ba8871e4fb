/*
 * Puts a localized string into the Text on the same GameObject each time it is enabled or its id
 * changes. A positive locID is looked up first; otherwise the locType enum is used. Tokens in the
 * string become a newline and a comma, and an empty result clears the text.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


/// <summary>
/// 游戏17的 类
/// </summary>
public class UGUIGame17LocText : MonoBehaviour
{
    /// <summary>
    /// Positive values take priority; zero or negative values fall back to locType.
    /// </summary>
    public int locID;                        //locid
    public enLanguage_FIVEDRAGON locType;

    private void Start()
    {
    }
    void OnEnable()
    {
        changeText();
    }

    public void changeText()
    {
        string loc = string.Empty;
        if (locID > 0)
        {
            loc = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_FIVEDRAGON)locID);
        }
        else
        {
            loc = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
            
        if (loc != null && loc.Length > 0)
        {
            // "<br>" becomes a line break and "{CM}" becomes a comma.
            loc = loc.Replace("<br>", "\n");
            loc = loc.Replace("{CM}", ",");

            if (GetComponent<UnityEngine.UI.Text>() != null)
            {
                GetComponent<UnityEngine.UI.Text>().text = loc;
            }
            else
                Debug.Log("-------------loc error---------" + this.gameObject.name);
        }
        else
        {
            GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        }
    }

    public void SetLocId(int locID)
    {
        this.locID = locID;
        changeText();
    }

    public void SetLocId(enLanguage_FIVEDRAGON locLan)
    {
        // Stores the enum as locID, so changeText uses the id path whenever its value is positive.
        locID = (int)locLan;
        changeText();
    }

}
