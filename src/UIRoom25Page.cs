/*
 * Drives a room-list lobby page that keeps two parallel layouts in step: most UI fields have a
 * twin among the S-suffixed fields, and most handlers update both. Enabling the page subscribes to
 * the room-list and lobby-notice events and sends the matching requests. When a room-list event
 * arrives, HandleQueryRoomListEvent updates the chip display, SetData rebuilds the room-type
 * buttons and the room lists, and SetDefaultSort reapplies the last chosen sort. Update runs every
 * frame and places a small pool of row items over only the rows near the scroll position, with one
 * full reassignment after each sort. Search and sort both work on mRoomCatchLst, a filtered and
 * reordered copy of mRoomAllLst.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIRoom25Page : MonoBehaviour
{
    /// <summary>
    /// Value type, so List.IndexOf on a list of these compares every field through
    /// ValueType.Equals; a pooled row whose stored info differs in any field from the list entry
    /// counts as not found (-1).
    /// </summary>
    public struct RoomInfo
    {
        public int roomNo;
        public string nickName;
        /// <summary>
        /// SetData fills only roomNo, nickName and isPlay, so this and the other count fields stay
        /// 0 for rooms built there.
        /// </summary>
        public long royalNum;      //皇家
        public long fiveKNum;      //五条
        public long strNum;        //顺子
        public long fourKNum;      //四条
        public bool isPlay;        //is 能 玩?
    }
    [SerializeField]
    private UIRoom25PageItem[] mItemCatch;
    [SerializeField]
    private int ITEM_COUNT_MAX = 13;
    [SerializeField]
    private float SCROLL_CONTENT_START_LOCAL_Y = 213.5f;
    [SerializeField]
    private int READ_AHEAD_COUNT = 2;

    [SerializeField]
    private GameObject mTableItemObj;
    [SerializeField]
    private GameObject mTableRootObj;
    [SerializeField]
    private int ITEM_POSITION_LOCAL_X = 540;          //节点不在ROOT下
    [SerializeField]
    private int ITEM_POSITION_LOCAL_Y = -25;
    [SerializeField]
    private GameObject mRoomTypeButtonItem;
    [SerializeField]
    private Transform typeBtnParent;
    [SerializeField]
    private Button[] mSortButton;
    [SerializeField]
    private Button mCashierButton;
    [SerializeField]
    private Button mRefreshButton;
    [SerializeField]
    private Button mHomeButton;
    [SerializeField]
    private Button mHistory;
    [SerializeField]
    private InputField mSearchInput;

    [Space(30)]
    #region Slave
    [SerializeField]
    private UIRoom25PageItem[] mItemCatchS;
    [SerializeField]
    private GameObject mTableItemObjS;
    [SerializeField]
    private GameObject mTableRootObjS;
    [SerializeField]
    private int ITEM_POSITION_LOCAL_XS = 572;          //节点不在ROOT下
    [SerializeField]
    private int ITEM_POSITION_LOCAL_YS = -87;
    [SerializeField]
    private GameObject mRoomTypeButtonItemS;
    [SerializeField]
    private Transform typeBtnParentS;
    [SerializeField]
    private Button[] mSortButtonS;
    [SerializeField]
    private Button mCashierButtonS;
    [SerializeField]
    private Button mRefreshButtonS;
    [SerializeField]
    private Button mHomeButtonS;

    [SerializeField]
    private Button mHistoryS;
    [SerializeField]
    private InputField mSearchInputS;

    #endregion
    /// <summary>
    /// View actually displayed: a copy of mRoomAllLst that SearchRoom replaces with a filtered list
    /// and SortList reorders in place; it stays null until the first SetData.
    /// </summary>
    private List<RoomInfo> mRoomCatchLst;
    /// <summary>
    /// Full room list from the last room-list event; SearchRoom always filters from this, so
    /// clearing a search restores every room.
    /// </summary>
    private List<RoomInfo> mRoomAllLst;
    private List<string> historyStrLst;
    private int HideTypeButton = 2;
    private List<Button> mRoomTypeButton;
    private List<Button> mRoomTypeButtonS;
    /// <summary>
    /// One-shot flag: set by sorting, consumed by the next Update, which then runs the
    /// full-reassignment variants once instead of the incremental fill.
    /// </summary>
    private bool isSortRefreash = false;
    private int mGameId = 25;
    /// <summary>
    /// Room type currently selected; taken from the server's roomType in SetData or from a
    /// type-button click, and resent by the refresh button.
    /// </summary>
    private int CurRoomIndex;
    /// <summary>
    /// Position in mSortButton of the last chosen sort column; SetDefaultSort uses it to reapply
    /// the sort after new data arrives. Starts at 0.
    /// </summary>
    private int CurSortIndex;
    /// <summary>
    /// Direction of the last sort: 1 when the column icon is flipped, which SortList treats as
    /// isUpSort true; 0 otherwise.
    /// </summary>
    private int CurSortType;

    private Text m_ChipsTextH;
    private Text m_ChipsTextV;

    void Awake()
    {
        // Cashier buttons follow GetIsShowCashier first; the IsShowStore check afterwards can only
        // turn them on, so either flag being true shows them.
        if (LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
            mCashierButtonS.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
            mCashierButtonS.gameObject.SetActive(false);
        }
        if(LMMonoSingleton<LoginManager>.GetInstance().IsShowStore)
        {
            mCashierButton.gameObject.SetActive(true);
            mCashierButtonS.gameObject.SetActive(true);
        }
        // Created here rather than in Start so SetData and RemoveButtonListener can iterate them
        // whenever a room-list event arrives.
        mRoomTypeButton = new List<Button>();
        mRoomTypeButtonS = new List<Button>();
    }

    // Use this for initialization
    void Start()
    {
        if (mItemCatch != null)
        {
            // Each main pool item is paired with the mItemCatchS item at the same index, so
            // mItemCatchS must be at least as long as mItemCatch.
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].Init();
                mItemCatchS[i].Init();
            }
        }
        // Fifteen localized strings fetched once at start from LocManager.
        historyStrLst = new List<string>() { LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_MROYAL),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_MROYALF),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_ROYAL),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_ROYALF),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_5K),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_5Kf),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_mSTR),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_mSTRF),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_STR),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_STRf),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_m4K),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_m4Kf),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_4K),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_4Kf),
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_FUL)};

        // Each call puts a visible copy over the original chip text and returns it, or null when
        // the path is not found; ChangeChipTextDisplay skips any null target.
        m_ChipsTextH = CloneNewTextAndHideOldText("Canvas_h/RootH/PlayerInfo/ImageCoin/FaMa/Value");
        m_ChipsTextV = CloneNewTextAndHideOldText("Canvas_v/RootS/Image/PlayerInfo/ImageCoin/FaMa/Value");
        // Integer division of the account coin value by 100 drops the remainder, e.g. 12345 shows
        // as 123; HandleQueryRoomListEvent later passes showJetton without this division.
        ChangeChipTextDisplay(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100);
    }

    void OnEnable()
    {
        // Each enable re-sends the notice and room-list requests and re-subscribes to their
        // events.
        OpenRoomPage(mGameId.ToString());
        // Paired with the removals in OnDisable, so repeated enable/disable cycles leave one
        // handler per button.
        mHistory.onClick.AddListener(HandleTransactionEvent);
        mHomeButton.onClick.AddListener(HandleHomeButtonClick);
        mHomeButtonS.onClick.AddListener(HandleHomeButtonClick);
    }

    /// <summary>
    /// Clones the Text at txtPath under the same parent with matching local position, rotation and
    /// scale, then sets the original's colour alpha to 0 so it stays in the layout but is
    /// invisible. Any exception along the way, including a path that transform.Find does not
    /// resolve, destroys the half-built clone, logs the message and returns null.
    /// </summary>
    private Text CloneNewTextAndHideOldText(string txtPath)
    {
        GameObject newTxtObject = null;
        try
        {
            var oldTxtTrans = this.transform.Find(txtPath);
            newTxtObject = GameObject.Instantiate(oldTxtTrans.gameObject, oldTxtTrans.parent);
            newTxtObject.transform.localPosition = oldTxtTrans.localPosition;
            newTxtObject.transform.localRotation = oldTxtTrans.localRotation;
            newTxtObject.transform.localScale = oldTxtTrans.localScale;
            var image = oldTxtTrans.GetComponent<Text>();
            image.color = new Color(1, 1, 1, 0);
            return newTxtObject.GetComponent<Text>();
        }
        catch (Exception ex)
        {
            if (newTxtObject != null)
            {
                GameObject.Destroy(newTxtObject);
            }
            Debug.LogError("create txt error: " + ex.Message);
            return null;
        }
    }

    private void ChangeChipTextDisplay(long jetton)
    {
        // Formats once and writes the same string to both layouts' chip texts.
        string jettonStr = MoneyConvert.GetThousandsSeparator(jetton);
        if (m_ChipsTextH != null)
        {
            m_ChipsTextH.text = jettonStr;
        }
        if (m_ChipsTextV != null)
        {
            m_ChipsTextV.text = jettonStr;
        }
    }

    void OnDisable()
    {
        // Removes exactly the handlers OnEnable adds; the other button handlers are managed by
        // AddButtonListener and RemoveButtonListener.
        mHistory.onClick.RemoveListener(HandleTransactionEvent);
        mHomeButton.onClick.RemoveListener(this.HandleHomeButtonClick);
        mHomeButtonS.onClick.RemoveListener(this.HandleHomeButtonClick);
    }

    void OnDestroy()
    {
        // Listener removal and RemoveData still need the button and pool references, so they run
        // before those fields are nulled below.
        RemoveButtonListener();
        RemoveData();
        mItemCatch = null;
        mTableRootObj = null;
        mTableItemObj = null;
        mSortButton = null;
        mRefreshButton = null;
        mCashierButton = null;
        mHomeButton = null;
        mSearchInput = null;
        mRoomAllLst = null;
        historyStrLst = null;
        mRoomTypeButton = null;
        mRoomTypeButtonS = null;
        mRoomCatchLst = null;

        mItemCatchS = null;
        mTableRootObjS = null;
        mTableItemObjS = null;
        mSortButtonS = null;
        mRefreshButtonS = null;
        mCashierButtonS = null;
        mHomeButtonS = null;
        mSearchInputS = null;

        // Unsubscribing last detaches this page from the event notifier.
        DeleteEvent();
    }

    public void DeleteEvent()
    {
        // GetInstanceWithoutCreate is checked first so teardown unsubscribes only from a notifier
        // that already exists instead of reaching it through GetInstance.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME25, HandleQueryRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
        }
    }

    void Update()
    {
        // Normal frames do an incremental fill that only places rows not already shown; a sort
        // needs the full variants because incremental filling leaves an already-shown room at its
        // old position even when its index changed.
        if (isSortRefreash == false)
        {
            SetShowContentItem();
            SetShowContentItemS();
            return;
        }
        isSortRefreash = false;
        SetShowContentItemForSort();
        SetShowContentItemForSortS();
    }

    /// <summary>
    /// Rebuilds everything derived from one room-list message: type buttons, their listeners and
    /// highlight, both room lists, content height and the first row fill. It returns with no change
    /// when roomList.roomList is null.
    /// </summary>
    private void SetData(SuperDragonProto.SC_SUBS_QUERY_ROOMLIST roomList)
    {
        if (roomList.roomList == null)
        {
            return;
        }

        // Old type buttons are destroyed in pairs by index, so the two lists must have equal
        // length, which the paired Add below keeps.
        for (int i = 0; i < mRoomTypeButton.Count; i++)
        {
            GameObject.Destroy(mRoomTypeButton[i].gameObject);
            GameObject.Destroy(mRoomTypeButtonS[i].gameObject);
        }
        mRoomTypeButton.Clear();
        mRoomTypeButtonS.Clear();

        for (int i = 0; i < roomList.roomTypeList.Length; i++)
        {
            GameObject item = GameObject.Instantiate(mRoomTypeButtonItem, typeBtnParent.transform);
            GameObject itemS = GameObject.Instantiate(mRoomTypeButtonItemS, typeBtnParentS.transform);
            item.SetActive(true);
            item.transform.localPosition = new Vector3(0, 0, 0);
            item.transform.Find("Text").GetComponent<Text>().text = "x" + roomList.roomTypeList[i];
            // The button name holds the room type value; SetTypeButtonBkg and the click lambdas
            // parse it back with int.Parse, so it must stay a plain integer.
            item.name = roomList.roomTypeList[i].ToString();
            
            itemS.SetActive(true);
            itemS.transform.localPosition = new Vector3(0, 0, 0);
            itemS.transform.Find("Text").GetComponent<Text>().text = "x" + roomList.roomTypeList[i];
            itemS.name = roomList.roomTypeList[i].ToString();

            if (item.GetComponent<Button>() != null)
            {
                mRoomTypeButton.Add(item.GetComponent<Button>());
                mRoomTypeButtonS.Add(itemS.GetComponent<Button>());
            }
            else
            {
                // A prefab without a Button stops SetData here, before listeners, highlight and
                // room lists are updated.
                return;
            }
        }
        // UnityEvent.AddListener adds again on every call, so clearing first keeps each button at
        // one handler; otherwise every new room list would add another copy and a click would fire
        // its handler repeatedly.
        RemoveButtonListener();
        AddButtonListener();
        SetTitleTextWidth();
        // Stores the server's current type so the refresh button re-queries the same type.
        this.CurRoomIndex = roomList.roomType;
        this.SetTypeButtonBkg(this.CurRoomIndex.ToString());

        mRoomAllLst = new List<RoomInfo>();
        mRoomCatchLst = new List<RoomInfo>();
        // Copies only id, player name and playable flag from the message into each RoomInfo.
        for (int i = 0; i < roomList.roomList.Length; i++)
        {
            mRoomAllLst.Add(new RoomInfo() { roomNo = roomList.roomList[i].roomId, nickName = roomList.roomList[i].playerName, isPlay = roomList.roomList[i].bIsCanPlay });
        }
        // mRoomCatchLst starts as an element-by-element copy, so later sorting or filtering it
        // leaves mRoomAllLst in server order.
        mRoomAllLst.ForEach(x =>
        {
            mRoomCatchLst.Add(x);
        });

        if (mTableRootObj != null || mTableItemObj != null)
        {
            // Content height becomes item height times row count so the scroll range covers every
            // room; e.g. 40 rooms at 50 units each give 2000.
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
            mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObjS.GetComponent<RectTransform>().sizeDelta.x, mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        }
        SetShowContentItem();
        // Stretches the row items' parent across its own parent in both layouts.
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMax = Vector2.one;
        mTableItemObjS.transform.parent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        mTableItemObjS.transform.parent.GetComponent<RectTransform>().anchorMax = Vector2.one;
    }

    /// <summary>
    /// Empties both room lists but keeps the list objects, and hides every pooled row in both
    /// layouts.
    /// </summary>
    private void RemoveData()
    {
        if (mRoomAllLst != null)
        {
            mRoomAllLst.Clear();
        }

        if (mRoomCatchLst != null)
        {
            mRoomCatchLst.Clear();
        }

        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].gameObject.SetActive(false);
                mItemCatchS[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Incremental virtualised fill for the main layout. The first visible row is (int)(rootY /
    /// itemHeight - READ_AHEAD_COUNT): with rootY 500 and height 50 that is 10 - 2 = 8, so rows 8
    /// to 20 are wanted. Pool items showing a room outside that window, or no longer in the list,
    /// are hidden; each wanted row with no active item of the same roomNo takes the first inactive
    /// pool item.
    /// </summary>
    void SetShowContentItem()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }

        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        // The int cast truncates toward zero, so small negative results are possible: rootY 30,
        // height 50 gives 0.6 - 2 = -1.4, becoming -1; the loop below clamps the start to 0.
        int start = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int end = start + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatch.Length; i++)
        {
            // IndexOf matches the whole RoomInfo value, so a row whose stored info is not
            // identical to any list entry gets -1 and is hidden.
            int index = mRoomCatchLst.IndexOf(mItemCatch[i].mCurRoomInfo);
            if (index < start || index >= end || index == -1)
            {
                if (mItemCatch[i].gameObject.activeSelf)
                {
                    mItemCatch[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = start >= 0 ? start : 0; i < end && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo item = mRoomCatchLst[i];
            bool isExist = false;
            // Matches on roomNo only among active items; an active item for this room is left
            // where it is, so this path never repositions it.
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf)
                {
                    if (mItemCatch[j].mCurRoomInfo.roomNo == item.roomNo)
                    {
                        isExist = true;
                        break;
                    }
                }
            }
            if (isExist == false)
            {
                UIRoom25PageItem itemObj = null;
                for (int j = 0; j < mItemCatch.Length; j++)
                {
                    if (mItemCatch[j].gameObject.activeSelf == false)
                    {
                        itemObj = mItemCatch[j];
                        break;
                    }
                }
                // When every pool item is busy the row is skipped for this frame.
                if (itemObj != null)
                {
                    itemObj.gameObject.name = (item.roomNo).ToString();
                    itemObj.gameObject.SetActive(true);
                    // Rows stack downward from ITEM_POSITION_LOCAL_Y by one item height per list
                    // index: with -25 and height 50, row 3 sits at -175.
                    itemObj.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);
                    itemObj.SetDisplay(mGameId, item);
                    // Stripe colour follows the absolute list index, so a row keeps the same
                    // background as it scrolls.
                    itemObj.SetBkgImg(i % 2 == 0);
                }
            }
        }
    }

    /// <summary>
    /// Full reassignment after a sort: every main-layout pool item is hidden, then the window is
    /// refilled in list order, so each shown room gets the position of its new index. Uses the same
    /// window formula as SetShowContentItem.
    /// </summary>
    void SetShowContentItemForSort()
    {
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        int start = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int end = start + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }

        for (int i = start >= 0 ? start : 0; i < end && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo item = mRoomCatchLst[i];
            UIRoom25PageItem itemObj = null;
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf == false)
                {
                    itemObj = mItemCatch[j];
                    break;
                }
            }
            if (itemObj != null)
            {
                itemObj.gameObject.name = (item.roomNo).ToString();
                itemObj.gameObject.SetActive(true);
                itemObj.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);
                itemObj.SetDisplay(mGameId, item);
                itemObj.SetBkgImg(i % 2 == 0);
            }
        }
    }

    /// <summary>
    /// Same incremental fill as SetShowContentItem, applied to the S-suffixed pool with its own
    /// root, item size and position offsets but the shared mRoomCatchLst.
    /// </summary>
    void SetShowContentItemS()
    {
        if (mItemCatchS == null || mRoomCatchLst == null)
        {
            return;
        }

        if (mTableRootObjS == null || mTableItemObjS == null)
        {
            return;
        }

        // Window comes from this layout's own scroll position and item height, so the two layouts
        // may show different row ranges.
        int start = (int)(mTableRootObjS.transform.localPosition.y / mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int end = start + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatchS.Length; i++)
        {
            int index = mRoomCatchLst.IndexOf(mItemCatchS[i].mCurRoomInfo);
            if (index < start || index >= end || index == -1)
            {
                if (mItemCatchS[i].gameObject.activeSelf)
                {
                    mItemCatchS[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = start >= 0 ? start : 0; i < end && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo item = mRoomCatchLst[i];
            bool isExist = false;
            for (int j = 0; j < mItemCatchS.Length; j++)
            {
                if (mItemCatchS[j].gameObject.activeSelf)
                {
                    if (mItemCatchS[j].mCurRoomInfo.roomNo == item.roomNo)
                    {
                        isExist = true;
                        break;
                    }
                }
            }
            if (isExist == false)
            {
                UIRoom25PageItem itemObj = null;
                for (int j = 0; j < mItemCatchS.Length; j++)
                {
                    if (mItemCatchS[j].gameObject.activeSelf == false)
                    {
                        itemObj = mItemCatchS[j];
                        break;
                    }
                }
                if (itemObj != null)
                {
                    itemObj.gameObject.name = (item.roomNo).ToString();
                    itemObj.gameObject.SetActive(true);
                    itemObj.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_XS, ITEM_POSITION_LOCAL_YS - mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * i);
                    itemObj.SetDisplay(mGameId, item);
                    itemObj.SetBkgImg(i % 2 == 0);
                }
            }
        }
    }

    /// <summary>
    /// Full reassignment for the S-suffixed pool, mirroring SetShowContentItemForSort with this
    /// layout's offsets.
    /// </summary>
    void SetShowContentItemForSortS()
    {
        if (mTableRootObjS == null || mTableItemObjS == null)
        {
            return;
        }

        int start = (int)(mTableRootObjS.transform.localPosition.y / mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int end = start + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatchS.Length; i++)
        {
            mItemCatchS[i].gameObject.SetActive(false);
        }

        for (int i = start >= 0 ? start : 0; i < end && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo item = mRoomCatchLst[i];
            UIRoom25PageItem itemObj = null;
            for (int j = 0; j < mItemCatchS.Length; j++)
            {
                if (mItemCatchS[j].gameObject.activeSelf == false)
                {
                    itemObj = mItemCatchS[j];
                    break;
                }
            }
            if (itemObj != null)
            {
                itemObj.gameObject.name = (item.roomNo).ToString();
                itemObj.gameObject.SetActive(true);
                itemObj.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_XS, ITEM_POSITION_LOCAL_YS - mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * i);
                itemObj.SetDisplay(mGameId, item);
                itemObj.SetBkgImg(i % 2 == 0);
            }
        }
    }

    void SelectRoomTap(string strGameID, int iIndex)
    {
        // Sends the room-list query; the list is rebuilt only when EVENT_CMD_QUERY_ROOMLIST_GAME25
        // reaches HandleQueryRoomListEvent.
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, iIndex);
    }

    /// <summary>
    /// 打开房间页面
    /// </summary>
    /// <param name="strGameID">游戏id</param>
    public void OpenRoomPage(string strGameID, bool isSendMsg = true)
    {
        // With isSendMsg false no requests are sent; only the event subscriptions, title widths
        // and the tips page are set up.
        if (isSendMsg == true)
        {
            SendBoxShowRequest();
        }
        SetTitleTextWidth();
        // int.Parse throws FormatException when strGameID is not a whole number, so nothing after
        // this line runs in that case.
        mGameId = int.Parse(strGameID);
        // Unsubscribe-then-subscribe keeps a single handler registered however often the page
        // opens.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME25, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME25, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);

        if (isSendMsg == true)
        {
            SelectRoomTap(strGameID, -10);
        }

        // Pushes the tips page and shows the enter-lobby text on it.
        GameObject _tipWget = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (_tipWget != null)
        {
            UITipsPage uiTipsPage;
            uiTipsPage = _tipWget.GetComponent<UITipsPage>();
            if (uiTipsPage != null)
            {
                uiTipsPage.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_ENTER_LOBBY), 2f);
            }
        }
    }

    /// <summary>
    /// Widens each sort header's first-child Text to its preferred width plus 30 and keeps its
    /// height, e.g. a preferred width of 80 becomes 110. mSortButtonS must have at least as many
    /// entries as mSortButton.
    /// </summary>
    void SetTitleTextWidth()
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Text item = mSortButton[i].transform.GetChild(0).GetComponent<Text>();
            item.GetComponent<RectTransform>().sizeDelta = new Vector2(item.preferredWidth + 30, item.GetComponent<RectTransform>().sizeDelta.y);
            
            Text itemS = mSortButtonS[i].transform.GetChild(0).GetComponent<Text>();
            itemS.GetComponent<RectTransform>().sizeDelta = new Vector2(itemS.preferredWidth + 30, itemS.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// Parses the type and, for each type button pair, hides the "Image" child on the matching
    /// button and shows it on the rest; buttons named 1, 5 and 10 with type "5" leave only button
    /// 5's Image hidden. A type that fails to parse or equals -1 changes nothing.
    /// </summary>
    void SetTypeButtonBkg(string type)
    {
        int roomType = -1;
        if (int.TryParse(type, out roomType))
        {
            if (roomType != -1)
            {
                for (int i = 0; i < mRoomTypeButton.Count; i++)
                {
                    bool check = int.Parse(mRoomTypeButton[i].name) == roomType;
                    mRoomTypeButton[i].gameObject.transform.Find("Image").gameObject.SetActive(!check);
                    mRoomTypeButtonS[i].gameObject.transform.Find("Image").gameObject.SetActive(!check);
                }
            }
        }
    }

    /// <summary>
    /// Toggles the clicked column's icon between identity and a 180-degree turn about Z (quaternion
    /// 0,0,1,0), colours it green and sorts the list. A flipped icon means isUpSort true. Both
    /// loops match by name, so a click sorts once per layout whose button carries that name;
    /// CurSortIndex and CurSortType end up from the S-suffixed buttons' loop because it runs
    /// second.
    /// </summary>
    void SetSortButtonIcon(string type)
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Image image = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
            if (mSortButton[i].name == type)
            {
                // The z component is 1 only for the flipped quaternion, so this flips an unturned
                // icon and resets a flipped one.
                image.rectTransform.localRotation = image.rectTransform.localRotation.z == 1 ? Quaternion.identity : new Quaternion(0, 0, 1, 0);
                image.color = Color.green;
                SortList(type, image.rectTransform.localRotation.z == 1 ? true : false);
                isSortRefreash = true;
                CurSortIndex = i;
                CurSortType = image.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                image.color = Color.white;
            }
        }
        
        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            Image image = mSortButtonS[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
            if (mSortButtonS[i].name == type)
            {
                image.rectTransform.localRotation = image.rectTransform.localRotation.z == 1 ? Quaternion.identity : new Quaternion(0, 0, 1, 0);
                image.color = Color.green;
                SortList(type, image.rectTransform.localRotation.z == 1 ? true : false);
                isSortRefreash = true;
                CurSortIndex = i;
                CurSortType = image.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                image.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Reapplies the stored sort after new data: every icon is reset to white and unturned, then
    /// the one at CurSortIndex is coloured and turned by CurSortType and the list sorted by that
    /// column. With both fields still 0 this sorts by the first button's name, not flipped.
    /// </summary>
    void SetDefaultSort()
    {
        isSortRefreash = true;
        for (int i = 0; i < mSortButton.Length; i++)
        {
            if (mSortButton[i] != null)
            {
                Image image = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                image.rectTransform.localRotation = Quaternion.identity;
                image.color = Color.white;

                if (CurSortIndex == i)
                {
                    image.color = Color.green;
                    if (CurSortType == 1)
                    {
                        image.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    // Each layout's loop sorts again with the same key, so the list is sorted
                    // twice per call.
                    SortList(mSortButton[i].name, CurSortType == 1 ? true : false);
                }
            }
        }
        
        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            if (mSortButtonS[i] != null)
            {
                Image image = mSortButtonS[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                image.rectTransform.localRotation = Quaternion.identity;
                image.color = Color.white;

                if (CurSortIndex == i)
                {
                    image.color = Color.green;
                    if (CurSortType == 1)
                    {
                        image.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    SortList(mSortButtonS[i].name, CurSortType == 1 ? true : false);
                }
            }
        }
    }

    /// <summary>
    /// Sorts mRoomCatchLst by the column whose button name equals type; an unmatched name makes all
    /// comparisons 0. Comparing try2 against try1 reverses the order: with isUpSort true and roomNo
    /// 3 and 7, the comparer gets 7.CompareTo(3) = 1 and 7 is placed first, so true is descending
    /// and false ascending. The count columns break ties by roomNo in the same direction.
    /// </summary>
    void SortList(string type, bool isUpSort)
    {
        mRoomCatchLst.Sort(delegate (RoomInfo r1, RoomInfo r2)
        {
            RoomInfo try1 = isUpSort ? r1 : r2;
            RoomInfo try2 = isUpSort ? r2 : r1;

            // Column identity comes from mSortButton names only, so S-suffixed buttons must share
            // those names for their clicks to sort.
            if (type == mSortButton[0].name)
            {
                return try2.roomNo.CompareTo(try1.roomNo);
            }
            else if (type == mSortButton[1].name)
            {
                // string.CompareTo is culture-sensitive, so name order follows the current
                // culture's rules.
                return try2.nickName.CompareTo(try1.nickName);
            }
            else if (type == mSortButton[2].name)
            {
                if (try2.royalNum == try1.royalNum)
                {
                    return try2.roomNo.CompareTo(try1.roomNo);
                }
                return try2.royalNum.CompareTo(try1.royalNum);
            }
            else if (type == mSortButton[3].name)
            {
                if (try2.fiveKNum == try1.fiveKNum)
                {
                    return try2.roomNo.CompareTo(try1.roomNo);
                }
                return try2.fiveKNum.CompareTo(try1.fiveKNum);
            }
            else if (type == mSortButton[4].name)
            {
                if (try2.strNum == try1.strNum)
                {
                    return try2.roomNo.CompareTo(try1.roomNo);
                }
                return try2.strNum.CompareTo(try1.strNum);
            }
            else if (type == mSortButton[5].name)
            {
                if (try2.fourKNum == try1.fourKNum)
                {
                    return try2.roomNo.CompareTo(try1.roomNo);
                }
                return try2.fourKNum.CompareTo(try1.fourKNum);
            }
            return 0;
        });
    }

    void SortForHistory()
    {
        // Sorts the whole displayed list in place, ascending by GetHistoryWithIntValue.
        DropSortForOneItem(mRoomCatchLst, 0, mRoomCatchLst.Count - 1);
    }

    void DropSortForOneItem(List<RoomInfo> data, int left, int right)
    {
        if (left < right)
        {// 基数数据，选中
            RoomInfo C = data[((left + right) / 2)];
            // 左指针
            int I = left - 1;
            // 右指针
            int J = right + 1;
            while (true)
            {
                do
                {
                    ++I;
                } while (GetHistoryWithIntValue(data[I]) < GetHistoryWithIntValue(C));// 向后遍历，直到一个数比基准大
                do
                {
                    --J;
                } while (GetHistoryWithIntValue(data[J]) > GetHistoryWithIntValue(C));// 向前遍历，直到一个数比基准小
                if (I >= J)
                {// 如果I和J重叠或者相交，则跳出循环
                    break;
                }

                RoomInfo temp = data[I];// 交换两个数
                data[I] = data[J];
                data[J] = temp;
            }
            DropSortForOneItem(data, left, I - 1);// 递归左区间
            DropSortForOneItem(data, J + 1, right);// 递归右区间
        }
    }

    int GetHistoryWithIntValue(RoomInfo roomInfo)
    {
        // Every room maps to -1, so all keys compare equal in DropSortForOneItem.
        return -1;
    }

    /// <summary>
    /// 注册点击按钮事件
    /// <summary>
    private void AddButtonListener()
    {
        // Copying i into index gives each lambda its own value; capturing the loop variable
        // directly would leave every handler reading the final value of i.
        for (int i = 0; i < mRoomTypeButton.Count; i++)
        {
            int index = i;
            mRoomTypeButton[index].onClick.AddListener(() =>
            {
                // The room type is read back from the button name that SetData set.
                this.HandleRoomTypeEvent(mRoomTypeButton[index], int.Parse(mRoomTypeButton[index].name));
            });
            
            mRoomTypeButtonS[index].onClick.AddListener(() =>
            {
                this.HandleRoomTypeEvent(mRoomTypeButtonS[index], int.Parse(mRoomTypeButtonS[index].name));
            });
        }

        mCashierButton.onClick.AddListener(this.HandleCashierEvent);
        mCashierButtonS.onClick.AddListener(this.HandleCashierEvent);

        for (int i = 0; i < mSortButton.Length; i++)
        {
            int index = i;
            mSortButton[index].onClick.AddListener(() =>
            {
                this.HandleRoomSortEvent(mSortButton[index]);
            });
            
            mSortButtonS[index].onClick.AddListener(() =>
            {
                this.HandleRoomSortEvent(mSortButtonS[index]);
            });
        }
        //搜索框
        mSearchInput.onValueChanged.AddListener(this.SearchRoom);
        mRefreshButton.onClick.AddListener(this.HandleUpdateRoomEvent);
        
        mSearchInputS.onValueChanged.AddListener(this.SearchRoom);
        mRefreshButtonS.onClick.AddListener(this.HandleUpdateRoomEvent);
        
    }

    /// <summary>
    /// 清除按钮事件
    /// <summary>
    private void RemoveButtonListener()
    {
        // RemoveAllListeners also strips any handlers set on these buttons in the inspector,
        // leaving only what AddButtonListener adds.
        for (int i = 0; i < mRoomTypeButton.Count; i++)
        {
            int index = i;
            mRoomTypeButton[index].onClick.RemoveAllListeners();
            
            mRoomTypeButtonS[index].onClick.RemoveAllListeners();
        }
        mCashierButton.onClick.RemoveAllListeners();
        mCashierButtonS.onClick.RemoveAllListeners();
        for (int i = 0; i < mSortButton.Length; i++)
        {
            int index = i;
            mSortButton[index].onClick.RemoveAllListeners();
            
            mSortButtonS[index].onClick.RemoveAllListeners();
        }
        mSearchInput.onValueChanged.RemoveAllListeners();
        this.mRefreshButton.onClick.RemoveAllListeners();

        mSearchInputS.onValueChanged.RemoveAllListeners();
        this.mRefreshButtonS.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Keeps rooms whose number, as text, ends with arg0: "23" matches 123 and 1023 but not 1230,
    /// and an empty string matches every room. The result is a fresh list in mRoomAllLst order, so
    /// any current sort is not reapplied. This handler is registered only by SetData, which assigns
    /// mRoomAllLst in the same call.
    /// </summary>
    private void SearchRoom(string arg0)
    {
        var result = mRoomAllLst.Where(temp => temp.roomNo.ToString().EndsWith(arg0));
        mRoomCatchLst = result.ToList();

        // Content height is recomputed from the filtered count so the scroll range shrinks or
        // grows with the matches.
        mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObjS.GetComponent<RectTransform>().sizeDelta.x, mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        // All pool items are hidden first so the incremental fill places every row afresh at its
        // new index.
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
            mItemCatchS[i].gameObject.SetActive(false);
        }
        SetShowContentItem();
        SetShowContentItemS();
    }

    // 发起请求
    private void SendBoxShowRequest()
    {
        // Builds the lobby-word command for UIRoomSlotMachine.GameNostrumGemsID, serialises it
        // with JsonUtility and sends it.
        var cmdsend = new ClientProto.CS_CMD_LOBBY_WORD_GAME();
        cmdsend.cmd = (int)ClientProto.command.CMD_LOBBY_WORD_GAME;
        cmdsend.body = new ClientProto.CS_CMD_LOBBY_WORD_GAME_body() { gameId = UIRoomSlotMachine.GameNostrumGemsID };
        var sendJson = JsonUtility.ToJson(cmdsend);
        NetworkManager.Send(sendJson, false);
    }

    //選擇房間列表點擊事件
    void HandleRoomTypeEvent(Button go, int index)
    {
        // Stores the chosen type so the refresh button re-queries it.
        CurRoomIndex = index;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
        // Highlights by the button name, which holds the same number as index.
        SetTypeButtonBkg(go.name);
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(mGameId.ToString(), index);
    }
    //選擇房間排序點擊事件
    void HandleRoomSortEvent(Button go)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
        // The button name is the sort key SortList compares against mSortButton names.
        SetSortButtonIcon(go.name);
    }
    //出納櫃點擊事件
    void HandleCashierEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
        // Builds other than NORMAL_APP_LIVE_ID, and every Windows player, get the regular bank
        // page, choosing UIBankPageForVertical when IsBankRequireRule is set; otherwise the
        // Gartaro bank page opens.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject _uiwget = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (_uiwget != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical uiPage = _uiwget.GetComponent<UIBankPageForVertical>();
                    if (uiPage != null)
                    {
                        uiPage.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage uiPage = _uiwget.GetComponent<UIBankPage>();
                    if (uiPage != null)
                    {
                        uiPage.OpenBankPage(false, true, string.Empty);
                    }
                }
            }
        }
        else
        {
            GameObject _uiwget = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (_uiwget != null)
            {
                UIBankGartaroPage uiPage = _uiwget.GetComponent<UIBankGartaroPage>();
                if (uiPage != null)
                {
                    uiPage.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }
    //更新房間列表點擊事件
    void HandleUpdateRoomEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
        // Re-queries the current game and room type; the list redraws when the reply event
        // arrives.
        SelectRoomTap(mGameId.ToString(), CurRoomIndex);
    }
    //接收房間列表
    void HandleQueryRoomListEvent(int iEventID, System.Object args)
    {
        // The cast throws InvalidCastException if the event carries any other argument type.
        EventArgs_QueryRoomList_Game25 eArgs = (EventArgs_QueryRoomList_Game25)args;
        SuperDragonProto.SC_SUBS_QUERY_ROOMLIST roomList = eArgs.mQueryRoomListRes;

        // Pops the wait page before any message box is pushed.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        if (roomList.willShowMessage != null && roomList.willShowMessage.Length > 0)
        {
            int messageId = 0;
            string _strWillShowMessage = string.Empty;
            // A numeric message is treated as an enLanguage key and looked up; any other text is
            // shown as sent.
            if (int.TryParse(roomList.willShowMessage, out messageId))
            {
                _strWillShowMessage = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)messageId);
            }
            else
            {
                _strWillShowMessage = roomList.willShowMessage;
            }

            // A key whose localized text is null or empty produces no message box.
            if (_strWillShowMessage != null
                && _strWillShowMessage != string.Empty)
            {
                GameObject _messageBoxWget = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (_messageBoxWget != null)
                {
                    UIMessageBoxPage uiPage = _messageBoxWget.GetComponent<UIMessageBoxPage>();
                    if (uiPage != null)
                    {
                        uiPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), _strWillShowMessage, this.HandleMessageBoxEvent);
                    }
                }
            }
        }

        // showJetton is displayed as given.
        ChangeChipTextDisplay(roomList.showJetton);
        SetData(roomList);
        // mRoomCatchLst stays null only if no list has ever been set, because SetData returns
        // early on a null room list.
        if (mRoomCatchLst != null)
        {
            SetDefaultSort();
        }
        // Raised after the data and sort are applied, so listeners see the rebuilt list.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_FINISH, null);
    }
    //MessageBox
    private void HandleMessageBoxEvent(enBoxType eType)
    {
        // Closes the box whatever button was pressed.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    //返回大廳
    void HandleHomeButtonClick()
    {
        // Nothing happens, not even the click sound, unless a UIRoomSlotMachine instance is
        // available.
        if (UIRoomSlotMachine.GetInstance())
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
            UIRoomSlotMachine.GetInstance().BackToGameList();
        }
    }
    //監聽後台公告
    void HandleLobbyBoxShowEvent(int iEventID, System.Object args)
    {
        // The cast throws InvalidCastException if the event carries any other argument type; an
        // empty word shows nothing.
        string sLobbyBoxShow = ((ClientProto.SC_CMD_LOBBY_WORD_GAME_body)args).word;
        if (string.IsNullOrEmpty(sLobbyBoxShow))
        {
            return;
        }

        // In vertical mode the instance named "SevenPokerRoomPage_V" shows no notice box.
        if (LoginManager.IsVerticalMode && this.gameObject.name.Equals("SevenPokerRoomPage_V"))
        {
            return;
        }

        var _msgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (_msgBox)
        {
            var comp = _msgBox.GetComponent<UIMessageBoxPage>();
            if (comp != null)
            {
                // The notice box closes only on the OK result.
                comp.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_LOBBY_BOX_TITLE), sLobbyBoxShow,
                    (evt) => { if (evt == enBoxType.OK) { UGUITools.Pop(UGUITools.S_MESSAGEBOX); } });
            }
        }
    }

    void HandleTransactionEvent()
    {
        // Plays the shared click sound, then opens the bank record page in Lobby mode.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        var _bankRecordPage = UGUITools.Push(UGUITools.S_BANKRECORDPAGE, false);
        if (_bankRecordPage != null)
        {
            UIBankRecordPage uiPage = _bankRecordPage.GetComponent<UIBankRecordPage>();
            if (uiPage != null)
            {
                uiPage.OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType.Lobby);
            }
        }
    }
}
