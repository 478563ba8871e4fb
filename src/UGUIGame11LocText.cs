/*
 * Fills the sibling Text with a string from LocManager on Start, on enable and on SetLocId. A
 * positive locID takes precedence over locType; the result has <br> turned into line breaks, and a
 * null or empty lookup clears the text.
 */
using UnityEngine;

using UnityEngine.UI;


public class UGUIGame11LocText : MonoBehaviour
{
    public int locID;
    public enLanguage_WelmeTor locType;
    private void Start()
    {
        changeText();
    }

    void OnEnable()
    {
        changeText();
    }

    public void changeText()
    {
        string t = string.Empty;
        if (locID > 0)
        {
            t = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_WelmeTor) locID);
        }
        else
        {
            t= LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }

        if (t != null  &&  t.Length >0)
        {
            GetComponent<Text>().text = t.Replace("<br>", "\n");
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

    public void SetLocId(enLanguage_WelmeTor locLan)
    {
        // The enum is stored as an int, so a value of zero or less makes changeText fall back to
        // locType.
        this.locID = (int)locLan;
        changeText();
    }
}
