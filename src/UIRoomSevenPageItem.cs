/*
 * Renders one row of a room list. SetDisplay copies a room's number, occupant name, four counters
 * and a today/yesterday history strip into Text fields, and picks the join button's label and
 * sprite from whether the room has an occupant. Init must be called once to wire the join button
 * and the history text's parent button, and OnDestroy unwires them. The join button asks
 * LobbyManager to enter the stored game and room, and the history button opens the history page
 * for the same pair. The history font shrinks as the visible history length grows.
 */
using UnityEngine;
using UnityEngine.UI;
using Game6;

public class UIRoomSevenPageItem : MonoBehaviour 
{

    [SerializeField]
    private Text mNoText;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mRoyalText;
    [SerializeField]
    private Text mFiveKText;
    [SerializeField]
    private Text mSTRText;
    [SerializeField]
    private Text mFourKText;
    [SerializeField]
    private Text mHistoryText;
    [SerializeField]
    private  Button mJoinButton;

    // for set join button sprite
    [SerializeField]
    private Sprite mBtnRedSprite;
    [SerializeField]
    private Sprite mBtnGraySprite;

    /// <summary>
    /// Holds the last RoomInfo passed to SetDisplay, assigned only after every field has been
    /// written.
    /// </summary>
    public UIRoomSevenPage.RoomInfo mCurRoomInfo { get; set; }
   
    private int mGameId;

    private int mRoomId;

    public int[] HistoryValue { get; private set; }

    /// <summary>
    /// Visible character count of the history string, excluding color tags, which
    /// SetHistoryTextSize reads to choose a font size.
    /// </summary>
    private int mCurTextCount;

    /// <summary>
    /// Must run before clicks do anything, and each call adds the handlers again.
    /// </summary>
    internal void Init()
    {
        AddButtonListener();
    }

    /// <summary>
    /// Unhooks the click handlers that Init added before dropping the references.
    /// </summary>
    private void OnDestroy()
    {
        RemoveButtonListener();

        mNoText = null;
        mNameText = null;
        mRoyalText = null;
        mFiveKText = null;
        mSTRText = null;
        mFourKText = null;

        mJoinButton = null;
        HistoryValue = null;
    }

    private void AddButtonListener()
    {
        mJoinButton.onClick.AddListener(HandleEnterRoomEvent);
        // The history button is found as the parent of the history Text rather than through a
        // serialized field, so that parent must carry a Button component.
        mHistoryText.transform.parent.GetComponent<Button>().onClick.AddListener(HandleHistoryEvent);
    }

    private void RemoveButtonListener()
    {
        mJoinButton.onClick.RemoveListener(HandleEnterRoomEvent);
        mHistoryText.transform.parent.GetComponent<Button>().onClick.RemoveListener(HandleHistoryEvent);
    }

    public void SetDisplay(int gameId, UIRoomSevenPage.RoomInfo roomInfo)
    {
        // The count restarts at zero so that a reused row is sized only by its new history.
        mCurTextCount = 0;
        mGameId = gameId;
        mRoomId = roomInfo.roomNo;
        mNoText.text = roomInfo.roomNo.ToString();
        // An empty nickname means the room has no occupant, so the button shows the play text on
        // the red sprite; otherwise it shows the view text on the gray sprite and the name is
        // displayed.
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
        mRoyalText.text = MoneyConvert.GetThousandsSeparator(roomInfo.royalNum);
        mFiveKText.text = MoneyConvert.GetThousandsSeparator(roomInfo.fiveKNum);
        mSTRText.text = MoneyConvert.GetThousandsSeparator(roomInfo.strNum);
        mFourKText.text = MoneyConvert.GetThousandsSeparator(roomInfo.fourKNum);
        string historyStr = string.Empty;

        // Each code becomes its short label followed by one space. Labels other than m4K, m4Kf,
        // 4K, 4Kf, FUL, JP4K and JP4Kf are wrapped in a red color tag. Codes that map to an empty
        // string still add a space and one to the count.
        if (roomInfo.hisToday.Length != 0)
        {
            HistoryValue = new int[roomInfo.hisToday.Length];
            string toStr = string.Empty;
            for (int i = 0; i < roomInfo.hisToday.Length; i++)
            {
                toStr = HistoryTrans((Poker7Proto.enCardShortStr)roomInfo.hisToday[i]);
                if (toStr.CompareTo("m4K") != 0 && toStr.CompareTo("m4Kf") != 0 && toStr.CompareTo("4K") != 0 && toStr.CompareTo("4Kf") != 0 && 
                    toStr.CompareTo("FUL") != 0 && 
                    toStr.CompareTo("JP4K") != 0 && toStr.CompareTo("JP4Kf") != 0
                    )
                {
                    historyStr += "<color=#FF0000FF>" + toStr + "</color> ";
                }
                else
                {
                    historyStr = historyStr + toStr + " ";
                }
                // Adds the label length plus its trailing space, so 4K followed by FUL gives 3 + 4
                // = 7.
                mCurTextCount += toStr.ToCharArray().Length + 1;
            }

            historyStr = historyStr.TrimEnd(' ');
            // Removes the count for the trailing space trimmed above, so 7 becomes 6, the length
            // of "4K FUL".
            mCurTextCount--;
        }
        // Yesterday's labels follow " / ", which adds three counted characters; the separator is
        // added whenever yesterday has entries, even if today had none.
        if (roomInfo.hisYsday.Length != 0)
        {
            historyStr += " / ";
            mCurTextCount += 3;
            HistoryValue = new int[roomInfo.hisYsday.Length];
            string toStr = string.Empty;
            for (int i = 0; i < roomInfo.hisYsday.Length; i++)
            {
                toStr = HistoryTrans((Poker7Proto.enCardShortStr)roomInfo.hisYsday[i]);
                if (toStr.CompareTo("m4K") != 0 && toStr.CompareTo("m4Kf") != 0 && toStr.CompareTo("4K") != 0 && toStr.CompareTo("4Kf") != 0 && 
                    toStr.CompareTo("FUL") != 0 && 
                    toStr.CompareTo("JP4K") != 0 && toStr.CompareTo("JP4Kf") != 0
                    )
                {
                    historyStr += "<color=#FF0000FF>" + toStr + "</color> ";
                }
                else
                {
                    historyStr = historyStr + toStr + " ";
                }
                mCurTextCount += toStr.ToCharArray().Length + 1;
            }

            historyStr = historyStr.TrimEnd(' ');
            mCurTextCount--;
        }

        // The font size is chosen from the count built above, before the text is assigned.
        SetHistoryTextSize();

        mHistoryText.text = historyStr;
        mCurRoomInfo = roomInfo;
    }

    public void SetBkgImg(bool isBlack)
    {
        // Toggles the image on the child named "Bkg"; GetBkgIsBlack reads the same enabled flag
        // back, so the row's shading state lives in that component.
        transform.Find("Bkg").GetComponent<Image>().enabled = isBlack;
    }

    public bool GetBkgIsBlack()
    {
        return transform.Find("Bkg").GetComponent<Image>().enabled;
    }

    private void SetHistoryTextSize()
    {
        // Sizes step down from 20 for up to 31 characters to 10 for up to 191. For example, 70
        // characters falls in the 64–81 band and gets size 16. Above 191 characters, the size set
        // earlier is kept.
        if (mCurTextCount <= 31)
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

    private string HistoryTrans(Poker7Proto.enCardShortStr c)
    {
        // Maps each protocol hand code to its display label; the two non-joker 5K codes and any
        // unlisted code return an empty string.
        switch (c)
        {
            case Poker7Proto.enCardShortStr.enShort_royal_fold:
                return "mROYAL";
            case Poker7Proto.enCardShortStr.enShort_royal_4bet:
                return "mROYALf";
            case Poker7Proto.enCardShortStr.enShort_royal_fold_joker:
                return "ROYAL";
            case Poker7Proto.enCardShortStr.enShort_royal_4bet_joker:
                return "ROYALf";
            case Poker7Proto.enCardShortStr.enShort_5K_fold:
                return string.Empty;
            case Poker7Proto.enCardShortStr.enShort_5K_4bet:
                return string.Empty;
            case Poker7Proto.enCardShortStr.enShort_5K_fold_joker:
                return "5K";
            case Poker7Proto.enCardShortStr.enShort_5K_4bet_joker:
                return "5Kf";
            case Poker7Proto.enCardShortStr.enShort_staight_flush_fold:
                return "mSTR";
            case Poker7Proto.enCardShortStr.enShort_staight_flush_4bet:
                return "mSTRf";
            case Poker7Proto.enCardShortStr.enShort_staight_flush_fold_joker:
                return "STR";
            case Poker7Proto.enCardShortStr.enShort_staight_flush_4bet_joker:
                return "STRf";
            case Poker7Proto.enCardShortStr.enShort_4K_fold:
                return "m4K";
            case Poker7Proto.enCardShortStr.enShort_4K_4bet:
                return "m4Kf";
            case Poker7Proto.enCardShortStr.enShort_4K_fold_joker:
                return "4K";
            case Poker7Proto.enCardShortStr.enShort_4K_4bet_joker:
                return "4Kf";
            case Poker7Proto.enCardShortStr.enShort_FULL_HOUSE:
                return "FUL";
            case Poker7Proto.enCardShortStr.enShort_JP_JP4K:
                return "JP4K";
            case Poker7Proto.enCardShortStr.enShort_JP_JP4Kf:
                return "JP4Kf";
            case Poker7Proto.enCardShortStr.enShort_JP_JPSTR:
                return "JPSTR";
            case Poker7Proto.enCardShortStr.enShort_JP_JPSTRF:
                return "JPSTRf";
            case Poker7Proto.enCardShortStr.enShort_JP_JP5K:
                return "JP5K";
            case Poker7Proto.enCardShortStr.enShort_JP_JP5KF:
                return "JP5Kf";
            case Poker7Proto.enCardShortStr.enShort_JP_JPROYAL:
                return "JPROYAL";
            case Poker7Proto.enCardShortStr.enShort_JP_JPROYALf:
                return "JPROYALf";
        }
        return string.Empty;
    }

    private void HandleEnterRoomEvent()
    {
        print("enter room : " + gameObject.name);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The stored game and room IDs are sent as strings.
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameId.ToString(), mRoomId.ToString(), -1);
    }

    private void HandleHistoryEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        print("send room id : " + gameObject.name);
        // The history page is pushed first and the wait page second; the room lookup starts only
        // if the pushed object has a UIGame6HistoryPage.
        GameObject go = UGUITools.Push(UIGame6Config.S_GAME6_HISTORYPAGE, false);
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        if (go != null)
        {
            UIGame6HistoryPage page = go.GetComponent<UIGame6HistoryPage>();
            if (page != null)
            {
                page.OpenHistoryPage(mGameId, mRoomId);
            }
        }
    }
}
