/*
 * Fills the sibling Text component with a localized string from LocManager, and refreshes it on
 * Start, on every enable, and whenever SetLocId sets a new ID.
 */
using UnityEngine;
using UnityEngine.UI;
public class UGUIGame6LocText : MonoBehaviour 
{
    public int locID;

    public enLanguage_7Poker locType;
	// Use this for initialization
	void Start () 
    {
        changeText();
	}


    public void changeText()
    {
        string s = string.Empty;
        // A positive locID takes precedence over locType; zero or a negative value falls back to
        // the enum chosen in the inspector.
        if (locID > 0)
        {
            s = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_7Poker)locID);
        }
        else
        {
            s = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }

        if (s != null && s.Length > 0)
        {
            // "<br>" markers become real line breaks, and a null or empty lookup clears the label.
            GetComponent<Text>().text = s.Replace("<br>", "\n");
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

    public void SetLocId(enLanguage_7Poker locLan)
    {
        this.locID = (int)locLan;
        changeText();
    }

    void OnEnable()
    {
        changeText();
    }
}
