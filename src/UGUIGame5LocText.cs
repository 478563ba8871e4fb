/*
 * Fills the attached Text with a localized string from LocManager on Start, on every enable and
 * whenever the id is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame5LocText : MonoBehaviour
{
	public int locID = 0;
	public enLanguage_Domino locType;

	// Use this for initialization
	void Start()
	{
		changeText();
	}

	void OnEnable()
	{
		this.changeText();
	}

	public void changeText()
	{
		string strContent = string.Empty;
		// A positive locID overrides locType. The enum overload of SetLocId stores into locID, so
		// later refreshes take this path.
		if(locID > 0)
		{
			strContent = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Domino)locID);
		}
		else
		{
			strContent = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		

		if(strContent != null && strContent.Length > 0)
		{
			// "<br>" markers become line breaks; a null or empty result blanks the label.
			GetComponent<Text>().text = strContent.Replace("<br>", "\n");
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

	public void SetLocId(enLanguage_Domino locLan)
	{
		locID = (int)locLan;

		changeText();
	}

}
