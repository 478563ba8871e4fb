/*
 * Shows one history record as a list entry. SetDisplay parses the record JSON and prints its time,
 * and Selected and UnSelected toggle the highlight image.
 */
using UnityEngine;
using Big2Proto;
using UnityEngine.UI;

public class UIGame14HistoryPageItem : MonoBehaviour
{
	[SerializeField]
	private Image mSelectImage;

	[SerializeField]
	private Text mDateText;



	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void SetDisplay(string strData)
	{
		GameHistory tmpGameHistory = JsonUtility.FromJson<GameHistory>(strData);

	    System.DateTime startTime = new System.DateTime(1970, 1, 1);
	    // The time is read as seconds after 1970-01-01 and then shifted seven hours, so a time of
	    // 3600 shows "01-01    08:00".
	    startTime = startTime.AddSeconds((double)tmpGameHistory.time);
	    startTime = startTime.AddHours(7);
	    mDateText.text = startTime.ToString("MM-dd    HH:mm");
	}

	public void Selected()
	{
		mSelectImage.gameObject.SetActive(true);
	}

	public void UnSelected()
	{
		mSelectImage.gameObject.SetActive(false);
	}
}
