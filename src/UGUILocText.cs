/*
 * Shows localized text from the LocManager singleton in the attached Text component, refreshing on
 * Start, on each enable and on each SetLocId call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UGUILocText : MonoBehaviour
{
	private void Start()
	{
		this.changeText();
	}

	private void OnEnable()
	{
		this.changeText();
	}

	public void changeText()
	{
		string locText = string.Empty;
		// A positive locID, cast to enLanguage, overrides locType.
		if (this.locID > 0)
		{
			locText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)this.locID);
		}
		else
		{
			locText = LMMonoSingleton<LocManager>.GetInstance().GetText(this.locType);
		}
		// Null or empty results blank the label, and "<br>" becomes a newline.
		if (locText != null && locText.Length > 0)
		{
			base.GetComponent<Text>().text = locText.Replace("<br>", "\n");
		}
		else
		{
			base.GetComponent<Text>().text = string.Empty;
		}
	}

	public void SetLocId(int locID)
	{
		this.locID = locID;
		this.changeText();
	}

	public void SetLocId(enLanguage locLan)
	{
		this.locID = (int)locLan;
		this.changeText();
	}

	public int locID;

	public enLanguage locType;
}
