/*
 * Shows one row of a room list: room number, seated player name, bonus amount and today's hand
 * history, with a join button and a history button. SetDisplay fills the row from a RoomInfo and
 * keeps the game and room ids. The join handler sends those ids to LobbyManager, and the history
 * handler passes the room id to a pushed history page. The join button shows PLAY with the red
 * sprite for a room without a nickname, and VIEW with the gray sprite otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class UIRoomFivePageItem : MonoBehaviour
{
    [SerializeField]
    Text mNoText;
    [SerializeField]
    Text mNameText;
    [SerializeField]
    Text mHistoryText;
    [SerializeField]
    Text mMoneyText;
    [SerializeField]
    Button mJoinButton;

    [SerializeField]
    Sprite mBtnRedSprite;
    [SerializeField]
    Sprite mBtnGraySprite;

    bool isSDay = true;
    /// <summary>
    /// Indexed by hand code c minus 6, so only codes 6 to 12 fit; codes 6 and 7 both show FUL.
    /// </summary>
    string[] cardType = { "FUL", "FUL", "4K", "STR", "5K", "ROYAL", "HROYAL" };
                     
    int mGameId;
    int mRoomId;
    int mCurTextCount = 0;

    public UIRoomFivePage.RoomInfo mCurRoomInfo { get; set; }
    public int[] HistoryValue { get; private set; }

    void Start()
    {
        AddButtonListener();
    }

    void OnDestroy()
    {
        // Detaches the handlers while the button references are still set, and only then clears
        // the references.
        RemoveButtonListener();

        mNoText = null;
        mNameText = null;
        mJoinButton = null;
        HistoryValue = null;
    }

    void OnEnable()
    {

    }

    void AddButtonListener()
    {

        mJoinButton.onClick.AddListener(HandleEnterRoomEvent);
        // The history button is the history Text's parent object, so the prefab must keep that
        // nesting.
        mHistoryText.transform.parent.GetComponent<Button>().onClick.AddListener(HandleHistoryEvent);

    }

    void RemoveButtonListener()
    {
        mJoinButton.onClick.RemoveListener(HandleEnterRoomEvent);
        mHistoryText.transform.parent.GetComponent<Button>().onClick.RemoveListener(HandleHistoryEvent);

    }

    //设置信息
    public void SetDisplay(int gameId, UIRoomFivePage.RoomInfo roomInfo)
    {
        mCurTextCount = 0;
        mGameId = gameId;
        mRoomId = roomInfo.roomNo;
        mNoText.text = roomInfo.roomNo.ToString();

        if (string.IsNullOrEmpty(roomInfo.nickName))
        {
            mJoinButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_PLAY);
            mJoinButton.GetComponent<Image>().sprite = mBtnRedSprite;
            mNameText.text = string.Empty;
        }
        else
        {
            mJoinButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_VIEW);
            mJoinButton.GetComponent<Image>().sprite = mBtnGraySprite;
            mNameText.text = roomInfo.nickName;
        }
        mMoneyText.text = MoneyConvert.GetThousandsSeparator(roomInfo.localBonus);

        string curHisStr = string.Empty;
        string s1 = string.Empty;
        string s2 = string.Empty;

        // Entries with t 2 are skipped, t 1 goes to s1 and any other t goes to s2, and codes 9 and
        // up are wrapped in red rich-text tags. For example, {t 1, c 11} and {t 0, c 8} give "4K
        // / <color=#FF0000FF>ROYAL </color>", with s2 shown before s1.
        if (roomInfo.hisToday.Length > 0)
        {
            for (int i = 0; i < roomInfo.hisToday.Length; i++)
            {
                if (roomInfo.hisToday[i].t == 2)
                    continue;
                curHisStr = cardType[roomInfo.hisToday[i].c - 6] + " ";
                if (roomInfo.hisToday[i].t == 1)
                {
                    if (roomInfo.hisToday[i].c >= 9)
                    {
                        s1 += "<color=#FF0000FF>"+ curHisStr + "</color>";
                    }
                    else
                    {
                        s1 += curHisStr;
                    }
                }
                else
                {
                    if (roomInfo.hisToday[i].c >= 9)
                    {
                        s2 += "<color=#FF0000FF>" + curHisStr + "</color>";
                    }
                    else
                    {
                        s2 += curHisStr;
                    }
                }

            }
        }

        mHistoryText.text = s2 + " / " + s1;

        mCurRoomInfo = roomInfo;
    }

    bool isScendDay(int nodeTime, int curTime)
    {
        int zoneTime = 8 * 3600;
        int curtimeZone = (nodeTime + zoneTime) % (24 * 3600);

        int zeroTime = nodeTime - curtimeZone;

        if (nodeTime > curTime)
        {
            if ((nodeTime - zeroTime) > (3600 * 24))
            {
                return true;
            }
        }
        else if (nodeTime < curTime)
        {
            if ((curTime - zeroTime) > (3600 * 24))
            {
                return true;
            }
        }

        return false;
    }

    static long GetTimeStamp(System.DateTime dt)
    {
        return Convert.ToInt64((dt - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
    }

    private DateTime ConvertIntDatetime(long utc)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        startTime = startTime.AddSeconds(utc);
        return startTime;
    }

    /// <summary>
    /// Toggles only the Image on the child named Bkg; GetBkgIsBlack reads back the same flag.
    /// </summary>
    public void SetBkgImg(bool isBlack)
    {
        transform.Find("Bkg").GetComponent<Image>().enabled = isBlack;
    }

    public bool GetBkgIsBlack()
    {
        return transform.Find("Bkg").GetComponent<Image>().enabled;
    }

    private void SetHistoryTextSize()
    {
        if(mCurTextCount <= 31)
        {
            mHistoryText.fontSize = 20;
        }
        else if (31 < mCurTextCount && mCurTextCount <= 63)
        {
            mHistoryText.fontSize = 18;
        }
        else if (63 < mCurTextCount && mCurTextCount <= 81)
        {
            mHistoryText.fontSize = 16;
        }
        else if (81 < mCurTextCount && mCurTextCount <= 88)
        {
            mHistoryText.fontSize = 15;
        }
        else if (88 < mCurTextCount && mCurTextCount <= 94)
        {
            mHistoryText.fontSize = 14;
        }
        else if (94 < mCurTextCount && mCurTextCount <= 111)
        {
            mHistoryText.fontSize = 12;
        }
        else if (111 < mCurTextCount && mCurTextCount <= 191)
        {
            mHistoryText.fontSize = 10;
        }
    }
        //进入房间
        void HandleEnterRoomEvent()
    {
        print("enter room : " + name);

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));

        // Sends the ids stored by the last SetDisplay as strings, so a click before SetDisplay
        // sends 0 for both.
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameId.ToString(), mRoomId.ToString(), -1);

    }

    void HandleHistoryEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));

        // Pushes the history page and then the wait page. The room id is sent only if the pushed
        // object carries a UIGame30HistoryPage.
        GameObject historyObj = UGUITools.Push(UGUITools.S_GAME30_5JOKERHISTORY, GameConfig.GAME_NAME_FiveJoker);
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        if (historyObj != null)
        {
            UIGame30HistoryPage uiGame6History = historyObj.GetComponent<UIGame30HistoryPage>();
            if (uiGame6History != null)
            {
                uiGame6History.SendOpenHistory(mRoomId);
            }
        }
    }
}
