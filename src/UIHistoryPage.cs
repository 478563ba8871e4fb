/*
 * Shows the player's game history: opening the page subscribes to the history-query event, hides
 * both halves of the page and sends a query to the server. When the reply event arrives, the JSON
 * records are stored in reverse order, one list item is filled per record up to the number of item
 * slots, and the first record is drawn. Clicking an item redraws the page from that record, using
 * the item's GameObject name as the index into both the item array and the stored list. Drawing a
 * record rotates the seat widgets so the viewer's chair lands in the first open seat, and labels
 * each seat with its chair number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientProto;
using TexaspokerProto;

public class UIHistoryPage : MonoBehaviour
{
    [SerializeField] private Button mBackButton;

    /// <summary>
    /// Public card images, all hidden and refilled for each drawn record; a record's card count
    /// must not exceed this array's length.
    /// </summary>
    [SerializeField] private Image[] mPublicPokerArray;

    [SerializeField] private Text mRoomInfoIDText;
    [SerializeField] private Text mRoomInfoValueText;
    [SerializeField] private Text mGameUniqueId;

    /// <summary>
    /// Seat widgets indexed by table slot; mTableNum and each row of UIGame4Root.mSetOpenSet use
    /// the same slot index.
    /// </summary>
    [SerializeField] private UIGame4Player[] mGame4PlayerAray;

    /// <summary>
    /// List entry slots; each one's GameObject name must be its own index ("0", "1", ...) because
    /// HandleHistoryItemEvent parses it.
    /// </summary>
    [SerializeField] private UIHistoryPageItem[] mHistoryPageItemArray;

    /// <summary>
    /// Both roots are hidden while the query is outstanding and shown only when the reply holds at
    /// least one record.
    /// </summary>
    [SerializeField] private GameObject mLeftRoot;
    [SerializeField] private GameObject mRightRoot;

    [SerializeField] private Text mJackpotValue;

    /// <summary>
    /// One chair-number label per seat widget, matched by array index.
    /// </summary>
    [SerializeField]
    private Text[] mTableNum;

    /// <summary>
    /// JSON string of one game record per entry, kept in the reverse of the reply's order so index
    /// i matches item slot i.
    /// </summary>
    private List<string> mHistoryList = new List<string>();

    private void Start()
    {
        Debug.Log("historyInStart:" + Time.realtimeSinceStartup);
        
    }

    private void OnDestroy()
    {
        // Unsubscribes only when a notifier instance already exists.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        }

        mBackButton = null;
        mPublicPokerArray = null;
        mRoomInfoIDText = null;
        mRoomInfoValueText = null;
        mGame4PlayerAray = null;
        mHistoryPageItemArray = null;
        mLeftRoot = null;
        mRightRoot = null;
        mJackpotValue = null;
    }
    
    private void OnEnable()
    {
        // OnEnable and OnDisable add and remove the same handlers, so repeated enable/disable
        // cycles never stack duplicate listeners.
        mBackButton.onClick.AddListener(HandleCloseEvent);

        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            EventTriggerListener.Get(mHistoryPageItemArray[i].gameObject).onClick += HandleHistoryItemEvent;
        }
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(HandleCloseEvent);

        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            EventTriggerListener.Get(mHistoryPageItemArray[i].gameObject).onClick -= HandleHistoryItemEvent;
        }
    }


    public void OpenHistoryPage()
    {
        Debug.Log("openhistoryIn:" + Time.realtimeSinceStartup);
        mLeftRoot.SetActive(false);
        mRightRoot.SetActive(false);
        // Removing before adding leaves exactly one subscription however many times the page is
        // opened.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);


        
        CS_CMD_QUERY_GAMEHISTORY query = new CS_CMD_QUERY_GAMEHISTORY();
        query.cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY;
        // The game id is sent as the string "4".
        query.gameid = "4";
        string strJson = JsonUtility.ToJson(query);

        NetworkManager.Send(strJson, false);
    }

    private string GetRoomType(enRoomType roomType)
    {
        // A room type not listed below yields an empty string.
        string type = string.Empty;
        switch (roomType)
        {
            case enRoomType.enRoomType_Smallest:
                type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case enRoomType.enRoomType_Small:
                type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case enRoomType.enRoomType_Medium:
                type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case enRoomType.enRoomType_Large:
                type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                break;
            case enRoomType.enRoomType_VIP:
                type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                break;
        }

        return type;
    }

    /// <summary>
    /// Abbreviates to one decimal place: 999 gives "999", 1500 gives "1.5k", 2000000 gives "2m",
    /// 3400000000 cannot occur because int stops near 2.1 billion, so the "b" branch covers
    /// 1000000000 up to int.MaxValue.
    /// </summary>
    private string GetNumber(int iValue)
    {
        string strNum = string.Empty;
        // Negative values also take this branch and are shown unabbreviated.
        if (iValue < 1000)
        {
            strNum = iValue.ToString();
        }
        else if (iValue >= 1000 && iValue < 1000000)
        {
            strNum = (System.Math.Round((double)(iValue / 1000f), 1)).ToString() + "k";
        }
        else if (iValue >= 1000000 && iValue < 1000000000)
        {
            strNum = (System.Math.Round((double)(iValue / 1000000f), 1)).ToString() + "m";
        }
        else if (iValue >= 1000000000)
        {
            strNum = (System.Math.Round((double)(iValue / 1000000000f), 1)).ToString() + "b";
        }

        return strNum;
    }

    private void ShowHistory(GameHistory gameHistory)
    {
        mGameUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_HISTORY_ROOMID_PRE) + gameHistory.uniqueId;
        int iRoomID = gameHistory.roomId;
        int iRoomType = gameHistory.roomType;
        int iMaxPlayer = gameHistory.mxPlayer;

        int iId = iRoomID;
        string strId = string.Empty;
        // Pads the room id to three digits: 7 becomes "007", 42 becomes "042", 123 stays "123".
        if (iId < 10)
        {
            strId = "00" + iId.ToString();
        }
        else if (iId >= 10 && iId < 100)
        {
            strId = "0" + iId.ToString();
        }
        else
        {
            strId = iId.ToString();
        }
        mRoomInfoIDText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_TABLE) + GetRoomType((enRoomType)iRoomType) + " " + strId;
        mRoomInfoValueText.text = GetNumber(gameHistory.smallBlindCount) + "/" + GetNumber(gameHistory.bigBlindCount);

        
        // The jackpot label is shown only for a positive amount; zero or negative hides it.
        if (gameHistory.JackPot > 0)
        {
            mJackpotValue.gameObject.SetActive(true);
            mJackpotValue.text = "Bought Jackpot : " + gameHistory.JackPot;
        }
        else
        {
            mJackpotValue.gameObject.SetActive(false);
        }

        // Hiding every card first stops a record with fewer cards from leaving images from the
        // previous record visible.
        for (int i = 0; i < mPublicPokerArray.Length; i++)
        {
            mPublicPokerArray[i].gameObject.SetActive(false);
        }
        int[] iArrayPublicCard = gameHistory.publicCardList;
        for (int i = 0; i < iArrayPublicCard.Length; i++)
        {
            mPublicPokerArray[i].gameObject.SetActive(true);
            mPublicPokerArray[i].sprite = UIGame4Config.GetPokerSprite(iArrayPublicCard[i]);
        }
        
        List<UIGame4Player> gamePlayerList = new List<UIGame4Player>();
        // Rotation offset: with 6 players and selfChair 2 this is 6 - 2 = 4; selfChair 0 gives 0.
        int iFirstChair = GetFirstChair(gameHistory.selfChair, iMaxPlayer);
        Debug.LogError("IFrs:" + iFirstChair + ":" + gameHistory.selfChair + ":" + gameHistory.mxPlayer);
        SetOpenChairActive(iMaxPlayer);
        gamePlayerList.Clear();
        // Builds the open seats rotated so list position c holds open seat (c + first) mod
        // maxPlayer; with first 4 and 6 players the list is seats 4, 5, 0, 1, 2, 3, which puts
        // chair 2 (the viewer) at seat 0.
        for (int i = iFirstChair ; i < iMaxPlayer; i++)
        {
            gamePlayerList.Add(GetUIGamePlayerByChair(i, iMaxPlayer));
        }
        for (int i = 0;  i < iFirstChair; i++)
        {
            gamePlayerList.Add(GetUIGamePlayerByChair(i, iMaxPlayer));
        }

        // All labels are hidden, then shown only for seat widgets that appear in the rotated list.
        for (int i = 0; i < mTableNum.Length; i++)
        {
            mTableNum[i].gameObject.SetActive(false);
        }
        
        for (int i = 0; i < gamePlayerList.Count; i++)
        {
            int iIndex = -1;
            // Finds the slot index of this widget by reference so the label at the same index can
            // be set.
            for (int j = 0; j < mGame4PlayerAray.Length; j++)
            {
                if (gamePlayerList[i] == mGame4PlayerAray[j])
                {
                    iIndex = j;
                    break;
                }
            }
            if (iIndex >= 0)
            {
                mTableNum[iIndex].gameObject.SetActive(true);
                // List position i is the chair id, so each seat shows its 1-based chair number,
                // the same index memList uses below.
                mTableNum[iIndex].text = (i + 1).ToString();
            }
        }
        int iSelfChair = gameHistory.selfChair;  
        hisMemberInfo[] iArrayMemList = gameHistory.memList;

        if (iArrayMemList != null)
        {
            for (int i = 0; i < iArrayMemList.Length; i++)
            {
                Debug.LogError("memList:" + i + ":" + iArrayMemList[i].iChairId +":" + gamePlayerList.Count);
                Debug.LogError("memList:" + gamePlayerList[iArrayMemList[i].iChairId] + ":" + iArrayMemList.Length);
                // iChairId indexes the rotated list directly, and the dealer-button flag is true
                // only for the member whose chair equals gameHistory.Button.
                gamePlayerList[iArrayMemList[i].iChairId].SetHistoryItem(iArrayMemList[i], ((iArrayMemList[i].iChairId == gameHistory.Button) ? true : false));
            }
        }
    }

    private void SetOpenChairActive(int iMaxPlayer)
    {
        for (int i = 0, Count = mGame4PlayerAray.Length; i < Count; i++)
        {
            // The row of mSetOpenSet for this player count marks each slot 0 (hidden) or 1
            // (shown).
            if (UIGame4Root.mSetOpenSet[iMaxPlayer,i] == 0)
            {
                mGame4PlayerAray[i].gameObject.SetActive(false);
            }
            else
            {
                mGame4PlayerAray[i].gameObject.SetActive(true);
            }
        }
    }
    public UIGame4Player GetUIGamePlayerByChair(int iChair, int iMaxPlayer)
    {
        int j = 0;
        // Returns the iChair-th open slot: if the row reads 1, 0, 1, 1 then chair 0 maps to slot
        // 0, chair 1 to slot 2 and chair 2 to slot 3.
        for (int i = 0, len = mGame4PlayerAray.Length; i < len; i++)
        {
            if (UIGame4Root.mSetOpenSet[iMaxPlayer, i] == 1)
            {
                if (iChair == j)
                {
                    return mGame4PlayerAray[i];
                }
                j++;
            }

            
        }

        // A chair beyond the number of open slots yields null.
        Debug.LogError("收到比实际大的iChairId:" + iChair + " MaxPlayer:" + iMaxPlayer);
        return null;
    }

    private int GetFirstChair(int iMasterChair, int maxPlayer)
    {
        // Example: selfChair 0 gives offset 0; selfChair 3 of 4 players gives 4 - 3 = 1.
        if (iMasterChair == 0) return iMasterChair;

        return maxPlayer - iMasterChair;
    }

    private void ProcessHistoryItem(int iIndex)
    {
        if (mHistoryList != null && mHistoryList.Count > 0)
        {
            // The guard only checks that the list is non-empty, so iIndex must also be below
            // mHistoryList.Count.
            string strItem = mHistoryList[iIndex];  
            GameHistory gameHistory = JsonUtility.FromJson<GameHistory>(strItem);
            if (gameHistory != null)
            {
                ShowHistory(gameHistory);
            }
        }
    }

    private void HandleHistoryItemEvent(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The clicked item's GameObject name must parse as an int; a non-numeric name makes
        // int.Parse throw.
        int iIdex = int.Parse(obj.name);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            mHistoryPageItemArray[i].UnSelected();
        }
        mHistoryPageItemArray[iIdex].Selected();
        ProcessHistoryItem(iIdex);
    }

    private void HandleCloseEvent()
    {
        Debug.Log("关闭历史");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_HISTORYPAGE);
    }

    private void HandleQueryHistoryEvent(int iEventID, System.Object args)
    {
        Debug.Log("HandleQueryHistoryEvent:" + Time.realtimeSinceStartup);
        EventArgs_GameHistory eventArgs = (EventArgs_GameHistory)args;
        mHistoryList.Clear();
        if (eventArgs.historyList != null)
        {
            // Walks the reply backwards, so the reply's last entry becomes index 0 and is the one
            // drawn first.
            for (int i = eventArgs.historyList.Count - 1; i >=0; i--)
            {
                mHistoryList.Add(eventArgs.historyList[i]);
            }
        }

        // An empty or null reply leaves both roots hidden and the item slots untouched.
        if (mHistoryList.Count > 0)
        {
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray[i].SetDisplay(mHistoryList[i]);
                }
                else
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(false);
                }
            }
            // Draws the first stored record without marking any item as selected.
            ProcessHistoryItem(0);
            mLeftRoot.SetActive(true);
            mRightRoot.SetActive(true);
        }
        
    }
}
