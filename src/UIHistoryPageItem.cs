/*
 * Shows one history list entry: SetDisplay parses a game record's JSON and writes its time as a
 * date label, while Selected and UnSelected toggle the highlight image that UIHistoryPage switches
 * when an entry is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TexaspokerProto;

public class UIHistoryPageItem : MonoBehaviour
{
    [SerializeField] private Text mDateText;
    [SerializeField] private Image mSelectImage;
    private void Start()
    {

    }

    private void OnDestroy()
    {
        mDateText = null;
        mSelectImage = null;
    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    public void SetDisplay(string strData)
    {
        GameHistory gameHistory = JsonUtility.FromJson<GameHistory>(strData);
        // time counts seconds from 1970-01-01 and is shifted forward seven hours before
        // formatting, so a time of 0 shows "1970-01-01  07:00".
        int iSecond = gameHistory.time;
        DateTime dateTime = new DateTime(1970, 1, 1);
        dateTime = dateTime.AddSeconds(iSecond);
        dateTime = dateTime.AddHours(7);
        mDateText.text = dateTime.ToString("yyyy-MM-dd  HH:mm");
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
