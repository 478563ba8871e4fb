/*
 * Drives a room-list lobby page that is built twice from the same server reply, once in a
 * horizontal layout and once in a vertical one. OpenRoomPage subscribes to the room-list event and
 * sends the first query. Each reply then flows through HandleQueryRoomListEvent into SetData and
 * SetDataS, which rebuild the multiplier and room-ID buttons, refill the shared room lists and
 * re-apply the stored sort. Both layouts read the same mRoomAllLst, mRoomCatchLst, selection
 * indices and sort state. Every frame, Update places pooled row items for the rows near the scroll
 * position, incrementally or, after a sort, from scratch. Button clicks send a new query whose
 * reply rebuilds the page.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomFivePage : MonoBehaviour
{
    #region 横屏参数与定义
    /// <summary>
    /// Pool of reusable row views for the horizontal list. Only rows inside the current scroll
    /// window are bound to an item, so a list of any length needs no more items than the window
    /// holds. Rows beyond the pool size stay undrawn until items are freed.
    /// </summary>
    [SerializeField]
    private UIRoomFivePageItem[] mItemCatch;
    /// <summary>
    /// Number of rows the placement methods fill. The count starts two rows above the row at the
    /// current scroll offset. The pool must hold at least this many items for the whole window to
    /// be drawn.
    /// </summary>
    private readonly int ITEM_COUNT_MAX = 13;
    //根据ITEM_COUNT_MAX若为13，表示每帧一定只显示13个Item
    private readonly float SCROLL_CONTENT_START_LOCAL_Y = 213.5f;
    //节点偏移值[*废除*)
    private readonly int READ_AHEAD_COUNT = 2;
    //提前缓冲量,防止卡顿
    [SerializeField]
    private GameObject mTableItemObj;
    [SerializeField]
    private GameObject mTableRootObj;
    [SerializeField]
    private GameObject multipPerfb;
    [SerializeField]
    private GameObject typePerfb;
    [SerializeField]
    private Transform multipParent;
    [SerializeField]
    private Transform typeParent;
    /// <summary>
    /// Room-ID buttons of the current group, where button j shows that group's jackpotList[j]. The
    /// array is rebuilt only when a reply contains a matching group, so it keeps its previous
    /// value, null on the first reply, when none matches.
    /// </summary>
    private Button[] mRoomTypeButton;
    /// <summary>
    /// Ratio buttons, one per roomTypeList entry in reply order. HandleRoomTypeEvent treats click
    /// position i + 1 as jackpotRoomType[i], so the two server arrays are taken to be in the same
    /// order.
    /// </summary>
    private Button[] mRoomRatioButton;
    [SerializeField]
    private Button[] mSortButton;
    [SerializeField]
    private Button mCashierButton;
    [SerializeField]
    private Button mRefreshButton;
    [SerializeField]
    private Button mHomeButton;
    [SerializeField]
    private InputField mSearchInput;
    [SerializeField]
    private TextAnimation mOnlineBounds;

    private bool isHeng;

    /// <summary>
    /// Rows actually shown. This starts as a copy of mRoomAllLst, which search replaces with a
    /// filtered list and the sort methods reorder in place. Both layouts rebuild and read this one
    /// list. The vertical setup runs after the horizontal one, so its copy is the one that remains.
    /// </summary>
    private List<RoomInfo> mRoomCatchLst;
    /// <summary>
    /// Every room from the last reply, in server order. Search always filters from this list, so an
    /// empty search text brings back every room.
    /// </summary>
    private List<RoomInfo> mRoomAllLst;

    private List<string> historyStrLst;

    /// <summary>
    /// Set from the string passed to OpenRoomPage. It is sent with every room query and handed to
    /// each row's SetDisplay.
    /// </summary>
    private int mGameId;

    //竖屏的参数
    //新增 13个Item
    private readonly int ITEM_POSITION_LOCAL_X = 540;        //xy
    /// <summary>
    /// Vertical offset of row 0 in the horizontal table. Row i sits at this value minus i row
    /// heights, for example -25 - 3 × 100 = -325 with 100-pixel rows. The vertical table uses
    /// ITEM_POSITION_LOCAL_Y instead.
    /// </summary>
    private readonly int ITEM_POSITION_LOCAL_YH = -25;        //xy
    private readonly int ITEM_POSITION_LOCAL_Y = -70;        //xy
    [SerializeField]
    private UIRoomFivePageItem[] mItemCatchS;
    [SerializeField]
    private GameObject mTableItemObjS;
    [SerializeField]
    private GameObject mTableRootObjS;
    [SerializeField]
    private GameObject multipPerfbS;
    [SerializeField]
    private GameObject typePerfbS;
    [SerializeField]
    private Transform multipParentS;
    [SerializeField]
    private Transform typeParentS;
    private Button[] mRoomTypeButtonS;
    private Button[] mRoomRatioButtonS;
    [SerializeField]
    private Button[] mSortButtonS;
    [SerializeField]
    private Button mCashierButtonS;
    [SerializeField]
    private Button mRefreshButtonS;
    [SerializeField]
    private Button mHomeButtonS;
    [SerializeField]
    private InputField mSearchInputS;
    [SerializeField]
    private TextAnimation mOnlineBoundsS;
    [SerializeField]
    private GameObject horizontalRoot;
    [SerializeField]
    private GameObject verticalRoot;

    /// <summary>
    /// CurRoomIDIndex holds a room ID value taken from a group's jackpotList, and CurRoomNumIndex
    /// holds the group's roomType. They combine as CurRoomNumIndex × rmType + CurRoomIDIndex, so
    /// group 2 with room 5 gives the query code 2005.
    /// </summary>
    private int CurRoomIDIndex;
    private int CurRoomNumIndex = 1;
    private int CurSortIndex;

    /// <summary>
    /// Sort direction remembered across replies: 1 when the arrow icon is turned, which SortList
    /// treats as descending, and 0 otherwise. With CurSortIndex it lets SetDefaultSort re-apply the
    /// last choice to a freshly built list.
    /// </summary>
    private int CurSortType;

    /// <summary>
    /// Set by the sort methods so that the next Update redraws every visible row once instead of
    /// patching them. Update clears it again in that same frame.
    /// </summary>
    private bool isSortRefreash;
    /// <summary>
    /// Multiplier that packs group and room into one code. For 2005, 2005 / 1000 = 2 is the group
    /// and 2005 % 1000 = 5 is the room, so room values must stay below 1000.
    /// </summary>
    private int rmType = 1000;

    /// <summary>
    /// The last room-list reply. Click handlers look up groups and room IDs in it between replies,
    /// so it must be assigned before any ratio or ID button is clicked. SetData assigns it before
    /// it builds those buttons.
    /// </summary>
    private JokerPokerProto.SC_SUBS_QUERY_ROOMLIST roomArray = new JokerPokerProto.SC_SUBS_QUERY_ROOMLIST();

    /// <summary>
    /// A value type, so List.IndexOf and Equals compare all four fields, with the hisToday array
    /// compared by reference. Reading an entry from a list yields a copy, so changing that copy
    /// does not change the list.
    /// </summary>
    public struct RoomInfo
    {
        public int roomNo;
        public string nickName;
        public long localBonus;
        public JokerPokerProto.HistorySnapshotNew[] hisToday;
    }

    /// <summary>
    /// Jackpot value last shown. It is passed as the starting value on the next update, so the
    /// counter receives both the old and the new score.
    /// </summary>
    private long lastJokerpot;

    #endregion

    #region Unity回调
    private void Awake()
    {
    }

    /// <summary>
    /// Only the horizontal cashier button is shown or hidden here. The vertical one keeps its scene
    /// state.
    /// </summary>
    private void Start()
    {
        if (LoginManager.GetInstance().GetIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs each time the page becomes active. It resets the selection to group 1, room 1, which
    /// matches the first query OpenRoomPage sends (1 × 1000 + 1 = 1001). The home listener and
    /// whirl handler added here are removed in OnDisable, and the game-message subscription is
    /// removed in OnDestroy.
    /// </summary>
    private void OnEnable()
    {
        //横向、竖屏 初始化,返回大厅则初始化ID
        CurRoomIDIndex = 1;
        CurRoomNumIndex = 1;

        // Added on every enable and removed in OnDisable, so repeated enables do not stack
        // handlers on the horizontal home button. The vertical home button is wired in
        // AddButtonListenerS instead.
        mHomeButton.onClick.AddListener(HandleHomeEvent);

        SetTitleTextWidth();
        // Fifteen localized labels are rebuilt on each enable, so the texts follow the language
        // that LocManager reports at that moment.
        historyStrLst = new List<string>
        {
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_MROYAL),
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
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_FUL)
        };

        // Removing before adding keeps exactly one registration, even when OnEnable runs again
        // before OnDestroy removes it.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);//接受酷吉星池消息

        // Subscribes only when a UIWhirlScp sits on the same object. OnDisable detaches the same
        // handler under the same check.
        if (GetComponent<UIWhirlScp>() != null)
        {
            GetComponent<UIWhirlScp>().onWhirlChange += HandleWirlChangeEvent;
        }
    }

    /// <summary>
    /// Both clear calls empty the same shared lists. The second call differs only in that it hides
    /// the vertical pool instead of the horizontal one.
    /// </summary>
    private void OnDisable()
    {
        RemoveData();
        RemoveDataS();

        //横向、竖屏 注销回调
        mHomeButton.onClick.RemoveListener(HandleHomeEvent);

        // Matches the subscription made in OpenRoomPage, so a notice reply that arrives while the
        // page is hidden is not shown.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);

        if (GetComponent<UIWhirlScp>() != null)
        {
            GetComponent<UIWhirlScp>().onWhirlChange -= HandleWirlChangeEvent;
        }
    }

    /// <summary>
    /// Listener removal must run before the fields are nulled, because RemoveButtonListener and
    /// RemoveButtonListenerS read those buttons. After nulling they would return early or fail.
    /// </summary>
    private void OnDestroy()
    {
        RemoveButtonListener();
        RemoveData();
        RemoveButtonListenerS();
        RemoveDataS();

        //横向
        mItemCatch = null;
        mTableRootObj = null;
        mTableItemObj = null;
        mRoomTypeButton = null;
        mSortButton = null;
        mRefreshButton = null;
        mCashierButton = null;
        mHomeButton = null;
        mSearchInput = null;

        mRoomAllLst = null;
        historyStrLst = null;
        mRoomCatchLst = null;

        //竖屏
        mItemCatchS = null;
        mTableRootObjS = null;
        mTableItemObjS = null;
        mRoomTypeButtonS = null;
        mSortButtonS = null;
        mRefreshButtonS = null;
        mCashierButtonS = null;
        mHomeButtonS = null;
        mSearchInputS = null;

        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);//接受酷吉星池消息

        // The room-list unsubscribe runs only when GetInstanceWithoutCreate returns a notifier.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME30, HandleQueryRoomListEvent);
        }
    }

    /// <summary>
    /// Runs every frame for both layouts, so scrolling needs no event: the visible window is
    /// recomputed from the content position each time. Right after a sort, one frame redraws both
    /// pools in full and clears the flag. Later frames go back to incremental placement.
    /// </summary>
    private void Update()
    {
        //横向、竖屏公用部分
        if (!isSortRefreash)
        {
            SetShowContentItem();
            SetShowContentItemS();
        }
        else
        {
            isSortRefreash = false;
            SetShowContentItemForSort();
            SetShowContentItemForSortS();
        }
    }
    #endregion

    #region 横屏
    private void HandleGameMessageEvent(int iEventID, object args)
    {
        // SUBS_QUERY_JACKPOT is the sub-command SendJokerpotScore sends, so this handles the reply
        // with the refreshed online jackpot.
        if (args is Game30_EventArgs_GameMsg && ((Game30_EventArgs_GameMsg)args).iCmd == (int)JokerPokerProto.command.SUBS_QUERY_JACKPOT)
        {
            Debug.Log("接收到刷新jokerpot的协议");
            //刷新奖池信息
            Game30_EventArgs_GameMsg Tei = (Game30_EventArgs_GameMsg)args;

            // The long scores are cast to int, which wraps values beyond int.MaxValue. The stored
            // value becomes the start of the next update.
            mOnlineBounds.SetCurBouns((int)lastJokerpot, (int)Tei.mRefreshJackpot.onlineJackpotScore, 40);
            lastJokerpot = Tei.mRefreshJackpot.onlineJackpotScore;
        }
    }

    /// <summary>
    /// On a switch to the horizontal layout it calls SkipAnimation on that layout's counter, and on
    /// a switch to vertical it calls it on the vertical counter. Any other value does nothing.
    /// </summary>
    private void HandleWirlChangeEvent(UIWhirlScp.enForwardType tp)
    {
        if (tp == UIWhirlScp.enForwardType.Horizontal)
        {
            OnClickSkipBouns();
        }

        else if (tp == UIWhirlScp.enForwardType.Vertical)
        {
            OnClickSkipBounsS();
        }
    }

    private void OnClickSkipBouns()
    {
        mOnlineBounds.SkipAnimation(0);
    }

    private void OnClickSkipBounsS()
    {
        mOnlineBoundsS.SkipAnimation(0);
    }

    /// <summary>
    /// Sends a jackpot query. The sub-command goes in the third argument, and the payload is a
    /// serialized request whose only set field is iBet = 0.
    /// </summary>
    private void SendJokerpotScore()
    {
        Debug.Log("发送查询jokerpot的消息");
        //发送jokerpot更新
        SuperDragonProto.CS_SUBS_GAME_START Tei = new SuperDragonProto.CS_SUBS_GAME_START();
        Tei.iBet = 0;
        string iParam = JsonUtility.ToJson(Tei);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, SpecialGameDef.GameId, (int)JokerPokerProto.command.SUBS_QUERY_JACKPOT, iParam);
    }

    /// <summary>
    /// Rebuilds the horizontal controls from a reply and refills the shared lists. The steps run in
    /// this order: store the reply, clear old buttons, derive the current group, create one ratio
    /// button per roomTypeList entry, create ID buttons for the matching group, rewire listeners,
    /// update the jackpot, then draw rows. A reply whose roomList is null changes nothing.
    /// </summary>
    private void SetData(JokerPokerProto.SC_SUBS_QUERY_ROOMLIST roomList)
    {
        if (roomList.roomList == null)
        {
            Debug.LogError("null room");
            return;
        }
        // Stored first, so that click handlers and the highlight loop in HandleQueryRoomListEvent
        // read this reply.
        roomArray = roomList;
        // Destroy is deferred to the end of the frame, so childCount does not shrink during the
        // loop and every old child is reached. The buttons created below are not part of that
        // count.
        for (int i = 0; i < multipParent.childCount; i++)
        {
            Destroy(multipParent.GetChild(i).gameObject);
        }
        for (int i = 0; i < typeParent.childCount; i++)
        {
            Destroy(typeParent.GetChild(i).gameObject);
        }

        // The reply's roomType is a combined code, and integer division keeps the group: 3007 /
        // 1000 = 3. SetDataS reads CurRoomNumIndex later without deriving it, so it depends on
        // this line having run.
        CurRoomNumIndex = roomList.roomType / rmType;
        mRoomRatioButton = new Button[roomList.roomTypeList.Length];
        for (int i = 0; i < roomList.roomTypeList.Length; i++)
        {
            GameObject temp = Instantiate(multipPerfb, multipParent);
            temp.SetActive(true);
            temp.transform.Find("Text").GetComponent<Text>().text = roomList.roomTypeList[i] + "X";
            mRoomRatioButton[i] = temp.GetComponent<Button>();
        }

        // A matching group with rooms builds the ID buttons and stops the search. A matching group
        // with no rooms removes ratio button i, picked by the same index as the group, and the
        // search continues.
        for (int i = 0; i < roomList.jackpotRoomType.Length; i++)
        {

            if (roomList.jackpotRoomType[i].roomType == CurRoomNumIndex)
            {
                mRoomTypeButton = new Button[roomList.jackpotRoomType[i].jackpotList.Length];
                for (int j = 0; j < roomList.jackpotRoomType[i].jackpotList.Length; j++)
                {
                    GameObject temp = Instantiate(typePerfb, typeParent);
                    temp.SetActive(true);
                    temp.transform.Find("Text").GetComponent<Text>().text = "R" + roomList.jackpotRoomType[i].jackpotList[j];
                    mRoomTypeButton[j] = temp.GetComponent<Button>();

                }
                // A group with no room IDs logs an error and removes its multiplier button.
                if (roomList.jackpotRoomType[i].jackpotList.Length == 0)
                {
                    Debug.LogError("The " + roomList.jackpotRoomType[i].roomType + " room is 0");
                    DestroyObject(mRoomRatioButton[i].gameObject);
                }
                else
                {
                    //调整Type按钮的大小
                    int space = 1120 / roomArray.jackpotRoomType[i].jackpotList.Length;
                    // Cell width spreads the ID buttons over 1120 pixels, capped at 140. Five
                    // rooms give 224, capped to 140. Nine rooms give 1120 / 9 = 124 after integer
                    // truncation.
                    if (space >= 140)
                    {
                        space = 140;
                    }
                    typeParent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(space, 65);
                    break;
                }
            }
        }
        // Removing first clears the sort, search, refresh and cashier handlers added for the
        // previous reply, so each reply leaves one handler per control. Adding comes after the new
        // ID buttons exist, so they receive handlers too.
        RemoveButtonListener();
        AddButtonListener();

        //刷新酷吉星池
        mOnlineBounds.SetCurBouns(0, (int)roomList.OnlineJackPotScore, 40);
        lastJokerpot = roomList.OnlineJackPotScore;

        //横屏
        mRoomAllLst = new List<RoomInfo>();
        // Fresh lists are allocated, so the search filter and sort order from before are gone
        // until SetDefaultSort runs. The text still in the search field is not re-applied.
        mRoomCatchLst = new List<RoomInfo>();

        for (int i = 0; i < roomList.roomList.Length; i++)    //刷新此List
        {
            mRoomAllLst.Add(new RoomInfo
            {
                roomNo = roomList.roomList[i].roomId,
                nickName = roomList.roomList[i].playerName,
                localBonus = roomList.roomList[i].localJackPotScore,
                hisToday = roomList.roomList[i].history
            });
        }

        // Copies every entry so that sort and search can reorder or replace mRoomCatchLst while
        // mRoomAllLst keeps server order. Entries are structs and are copied by value, but each
        // hisToday array is shared.
        mRoomAllLst.ForEach(x => mRoomCatchLst.Add(x));

        // Content height is row height times row count, for example 40 rooms × 100 pixels = 4000.
        // This height sets how far the table can scroll.
        if (mTableRootObj != null || mTableItemObj != null)
        {
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        }

        Debug.Log("设置每一个房间列表的信息：" + Time.realtimeSinceStartup);

        SetShowContentItem();

        Debug.Log("设置完成列表的信息：" + Time.realtimeSinceStartup);

    }

    /// <summary>
    /// Clears the shared lists and hides the horizontal pool. The lists stay allocated, so the
    /// placement methods still run each frame but find no rows.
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
            }
        }
    }

    /// <summary>
    /// 在滚动过程中若数据有变化需调用此方法更新缓冲池，重新推荐
    /// </summary>
    private void SetShowContentItem()
    {
        // Returns quietly until the first reply has created the list, which is the case every
        // frame before that reply.
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        //得到当前点所在Item下标
        int index = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);

        //得到显示Item的大致区域边界
        int startIndex = index;
        // The window starts two rows above the row at the scroll offset and spans ITEM_COUNT_MAX
        // rows. With 100-pixel rows and a content y of 450, 4.5 - 2 = 2.5 truncates to 2, so rows
        // 2 to 14 are filled. Near the top, y = 50 gives -1.5, which truncates toward zero to -1,
        // and the fill loop starts at 0.
        int endIndex = index + ITEM_COUNT_MAX;

        // Pass one frees items. An item is hidden when its stored RoomInfo sits outside the
        // window, or when it no longer equals any listed entry so that IndexOf returns -1.
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            int tempIndex = mRoomCatchLst.IndexOf((mItemCatch[i].mCurRoomInfo));
            //判断Item是否是在显示区域并且buffer池中的数据是否与最新的数据一致, 但虽然不一致, 也不能直接的刷新显示，需要将Item隐藏后，在下一帧中刷新显示
            if (tempIndex < startIndex || tempIndex >= endIndex || tempIndex == -1)
            {
                if (mItemCatch[i].gameObject.activeSelf)
                {
                    mItemCatch[i].gameObject.SetActive(false);
                }
            }
        }

        // Pass two fills each row in the window that no active item already shows, matching by
        // roomNo. The first inactive item draws the row, and when the pool is used up the row
        // stays empty this frame.
        for (int i = startIndex >= 0 ? startIndex : 0; i < endIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo tempModel = mRoomCatchLst[i];
            bool isExsit = false;
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf)
                {
                    if (mItemCatch[j].mCurRoomInfo.roomNo == tempModel.roomNo)
                    {
                        isExsit = true;
                        break;
                    }
                }
            }
            if (!isExsit)
            {
                UIRoomFivePageItem tempItem = null;
                for (int j = 0; j < mItemCatch.Length; j++)
                {
                    if (!mItemCatch[j].gameObject.activeSelf)
                    {
                        tempItem = mItemCatch[j];
                        break;
                    }
                }

                if (tempItem != null)
                {
                    tempItem.gameObject.name = tempModel.roomNo.ToString();

                    tempItem.gameObject.SetActive(true);
                    // Rows are placed by absolute position inside the content, not by a layout
                    // group. Row i always lands at ITEM_POSITION_LOCAL_YH minus i row heights,
                    // whichever pooled item draws it.
                    tempItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_YH - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);

                    tempItem.SetDisplay(mGameId, tempModel);
                    // The background alternates by row index: rows 0, 2 and 4 pass true whatever
                    // item draws them.
                    tempItem.SetBkgImg((i % 2) == 0);
                }
            }
        }
    }

    /// <summary>
    /// 排序时强制刷新缓冲池
    /// </summary>
    private void SetShowContentItemForSort()
    {
        // All pool items are hidden and the window is refilled in order. After a reorder, the
        // incremental pass would find items matching by roomNo and leave them at their old
        // positions. This method expects mItemCatch and mRoomCatchLst to exist. The sort flag is
        // set only by handlers that run after a reply has built them.
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        //得到当前点所在Item下标
        int index = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);

        //得到显示Item的大致区域边界
        int startIndex = index;
        int endIndex = index + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }

        // Rows are handed to inactive items in window order, so row startIndex takes the first
        // pool item, the next row the second, and so on.
        for (int i = startIndex >= 0 ? startIndex : 0; i < endIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo tempModel = mRoomCatchLst[i];
            UIRoomFivePageItem tempItem = null;
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (!mItemCatch[j].gameObject.activeSelf)
                {
                    tempItem = mItemCatch[j];
                    break;
                }
            }
            if (tempItem != null)
            {
                tempItem.gameObject.name = tempModel.roomNo.ToString();

                tempItem.gameObject.SetActive(true);
                tempItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_YH - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);

                tempItem.SetDisplay(mGameId, tempModel);
                tempItem.SetBkgImg((i % 2) == 0);
            }
        }
    }


    /// <summary>
    /// Sends a room-list query for a combined code. The reply reaches this page through the
    /// room-list subscription made in OpenRoomPage.
    /// </summary>
    private void SelectRoomTap(string strGameID, int iIndex)
    {
        LobbyManager.GetInstance().SendQueryRoomList(strGameID, iIndex);
    }

    /// <summary>
    /// Entry point for showing the page for one game. It parses the game ID, and int.Parse throws
    /// FormatException when the ID is not numeric. It then registers for room-list replies, asks
    /// for group 1 room 1, opens a tips page and requests the lobby notice.
    /// </summary>
    public void OpenRoomPage(string strGameID)
    {
        SetTitleTextWidth();

        mGameId = int.Parse(strGameID);

        // Unsubscribing and then subscribing keeps one registration across repeated opens. Only
        // the horizontal handler is registered, and it builds both layouts.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME30, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME30, HandleQueryRoomListEvent);

        Debug.Log("向服务器发送进入房间消息：" + Time.realtimeSinceStartup);
        // 1001 decodes as 1001 / 1000 = group 1 and 1001 % 1000 = room 1, matching the indices set
        // in OnEnable.
        SelectRoomTap(strGameID, 1001);

        GameObject tempObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (tempObj != null)
        {
            UITipsPage page = tempObj.GetComponent<UITipsPage>();
            if (page != null)
            {
                page.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_ENTER_LOBBY), 2f);
            }
        }

        // Registered before SendBoxShowRequest so a quick reply is not missed. OnDisable removes
        // this registration.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
        SendBoxShowRequest();
    }

    /// <summary>
    /// Sort button i is labelled with the language value i + 1, so button 0 uses value 1. Its text
    /// box is widened to the preferred width plus 30 pixels, so a 56-pixel label gets 86.
    /// </summary>
    private void SetTitleTextWidth()
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Text sortText = mSortButton[i].transform.GetChild(0).GetComponent<Text>();
            sortText.text = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_7Poker)(i + 1));
            sortText.GetComponent<RectTransform>().sizeDelta = new Vector2(sortText.preferredWidth + 30, sortText.GetComponent<RectTransform>().sizeDelta.y);
        }

    }


    /// <summary>
    /// Highlights ID button number type, counted from zero, in the horizontal row. It does nothing
    /// unless both layouts have a non-empty ID button array, and a value of -1 leaves every button
    /// unchanged.
    /// </summary>
    private void SetIDTypeButtonBkg(int type)
    {
        if (mRoomTypeButton == null || mRoomTypeButtonS == null)
        {
            return;
        }

        if (mRoomTypeButton.Length == 0 || mRoomTypeButtonS.Length == 0)
        {
            return;
        }
        int index = type;
        if (index != -1)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                // The chosen button hides its own Image, shows its child Image and turns its text
                // white. Every other button shows its Image, hides the child and uses the colour
                // (0, 0.8, 1).
                bool isOn = (i == index);
                mRoomTypeButton[i].gameObject.GetComponent<Image>().enabled = !isOn;
                mRoomTypeButton[i].gameObject.transform.Find("Image").gameObject.SetActive(isOn);
                if (isOn)
                {
                    mRoomTypeButton[i].gameObject.transform.Find("Text").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    mRoomTypeButton[i].gameObject.transform.Find("Text").GetComponent<Text>().color = new Color(0, 0.8f, 1f, 1);
                }

            }
        }

    }

    /// <summary>
    /// Same highlighting for the ratio buttons, but type counts from one: type 2 selects button
    /// index 1, and type 0 selects none. It expects mRoomRatioButton to be built.
    /// </summary>
    private void SetNumTypeButtonBkg(int type)
    {
        int index = type;

        if (index != -1)
        {
            for (int i = 0; i < mRoomRatioButton.Length; i++)
            {
                // The minus one converts the one-based position passed by ratio clicks and reply
                // highlights into an array index.
                bool isOn = (i == index - 1);
                mRoomRatioButton[i].gameObject.GetComponent<Image>().enabled = !isOn;
                mRoomRatioButton[i].gameObject.transform.Find("Image").gameObject.SetActive(isOn);
                if (isOn)
                {
                    mRoomRatioButton[i].gameObject.transform.Find("Text").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    mRoomRatioButton[i].gameObject.transform.Find("Text").GetComponent<Text>().color = new Color(0, 0.8f, 1f, 1);
                }
            }
        }
    }

    /// <summary>
    /// The starts are j × blockSize + 1 for six blocks. With blockSize = 20 they are 1, 21, 41 and
    /// so on. When isTwo is set, labels begin at the fourth block, for example "R61-80". More than
    /// six buttons, or more than three with isTwo, would index past the array.
    /// </summary>
    private void SetRoomID(bool isTwo, int blockSize)
    {
        int[] roomStarts = new int[6];

        for (int j = 0; j < 6; j++)
        {
            roomStarts[j] = j * blockSize + 1;
        }
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            if (isTwo)
            {
                mRoomTypeButton[i].transform.Find("Text").GetComponent<Text>().text = "R" + roomStarts[i + 3] + "-" + (roomStarts[i + 3] + blockSize - 1);
            }
            else
            {
                mRoomTypeButton[i].transform.Find("Text").GetComponent<Text>().text = "R" + roomStarts[i] + "-" + (roomStarts[i] + blockSize - 1);
            }
        }
    }
    /// <summary>
    /// Handles a sort click by button name. The clicked button's arrow toggles between identity and
    /// a 180-degree turn around z, the quaternion (0, 0, 1, 0). The new rotation picks the
    /// direction, the list is sorted at once and the choice is stored for later replies. The arrows
    /// of other buttons turn white but keep their rotation.
    /// </summary>
    private void SetSortButtonIcon(string type)
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Image icon = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
            if (mSortButton[i].name == type)
            {
                // z is 0 for identity and 1 for the turned value, so this exact comparison tells
                // the two states apart.
                icon.rectTransform.localRotation = icon.rectTransform.localRotation.z == 1 ? Quaternion.identity : new Quaternion(0, 0, 1, 0);
                icon.color = Color.yellow;
                // Sorting happens here, but the rows are redrawn only on the next Update through
                // isSortRefreash.
                SortList(type, icon.rectTransform.localRotation.z == 1);
                isSortRefreash = true;
                CurSortIndex = i;
                CurSortType = icon.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                icon.color = Color.white;
            }

        }
    }

    /// <summary>
    /// 默认不排序
    /// 同步其他模式下的数据
    /// </summary>
    private void SetDefaultSort()
    {
        // Re-applies the stored sort after a new reply has replaced the list. Every arrow is
        // reset, then only button CurSortIndex turns yellow, is turned when CurSortType is 1, and
        // is used to sort. Before any click both values are 0, so the first reply is sorted
        // ascending by the first button's key.
        isSortRefreash = true;
        for (int i = 0; i < mSortButton.Length; i++)
        {
            if (mSortButton[i] != null)
            {
                Image icon = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                icon.rectTransform.localRotation = Quaternion.identity;
                icon.color = Color.white;

                if (CurSortIndex == i)
                {
                    icon.color = Color.yellow;
                    if (CurSortType == 1)
                    {
                        icon.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    SortList(mSortButton[i].name, CurSortType == 1);
                }
            }
        }
    }

    /// <summary>
    /// Sorts mRoomCatchLst by the key of the named button: roomNo for the first sort button,
    /// nickName for the second and localBonus for the third. An unknown name logs an error and
    /// treats every pair as equal. List.Sort is not stable, so rooms with equal keys may change
    /// order.
    /// </summary>
    private void SortList(string type, bool isUpSort)
    {
        mRoomCatchLst.Sort((r1, r2) =>
        {
            // With isUpSort true the comparer returns r2 compared with r1, which gives descending
            // order: rooms 3 and 7 come out 7, 3. With isUpSort false it returns r1 compared with
            // r2, which gives ascending order.
            RoomInfo tempA = isUpSort ? r1 : r2;
            RoomInfo tempB = isUpSort ? r2 : r1;
            if (type == mSortButton[0].name)
            {
                return tempB.roomNo.CompareTo(tempA.roomNo);
            }
            else if (type == mSortButton[1].name)
            {
                return tempB.nickName.CompareTo(tempA.nickName);
            }
            else if (type == mSortButton[2].name)
            {
                if (tempB.localBonus == tempA.localBonus)
                {
                    return tempB.localBonus.CompareTo(tempA.localBonus);
                }
                return tempB.localBonus.CompareTo(tempA.localBonus);
            }
            else
            {
                Debug.LogError("error sort");
            }
            return 0;
        });
    }

    //Mroyal - RoyalF 需要特殊排序
    private void SortForHistory()
    {
        // Quicksorts the whole shown list by GetHistoryWithIntValue. On an empty list right is -1,
        // so the left < right test stops at once.
        DropSortForOneItem(mRoomCatchLst, 0, mRoomCatchLst.Count - 1);
    }

    //快速排序
    private void DropSortForOneItem(List<RoomInfo> data, int left, int right)
    {
        // Partition step: i and j move inward from both ends, passing elements whose key is below
        // or above the middle element's key. Pairs left on the wrong side are swapped until the
        // indices meet, and the ranges left of i and right of j are then sorted recursively.
        if (left < right)
        {
            // The pivot is copied out of the list before swapping, so later swaps do not change
            // the key being compared against.
            RoomInfo middle = data[(left + right) / 2];
            int i = left - 1;
            int j = right + 1;
            while (true)
            {
                while (GetHistoryWithIntValue(data[++i]) < GetHistoryWithIntValue(middle))
                {
                    ;
                }
                while (GetHistoryWithIntValue(data[--j]) > GetHistoryWithIntValue(middle))
                {
                    ;
                }
                if (i >= j)
                {
                    break;
                }
                RoomInfo swap = data[i];
                data[i] = data[j];
                data[j] = swap;

            }

            DropSortForOneItem(data, left, i - 1);
            DropSortForOneItem(data, j + 1, right);
        }
    }
    /// <summary>
    /// Returns -1 for every room, so every key compares equal under this sort.
    /// </summary>
    private int GetHistoryWithIntValue(RoomInfo roomInfo)
    {
        return -1;
    }

    /// <summary>
    /// Wires the horizontal controls after each rebuild. If the ID button array has never been
    /// built, nothing is wired at all, including sort, search and refresh. Each loop value is
    /// copied into index, because a lambda capturing the for variable would see its final value
    /// when clicked.
    /// </summary>
    private void AddButtonListener()
    {

        if (mRoomTypeButton == null)
        {
            return;
        }

        for (int i = 0; i < mRoomRatioButton.Length; i++)
        {
            // Ratio buttons pass a one-based position and false, which matches
            // jackpotRoomType[index - 1] in HandleRoomTypeEvent.
            int index = i;
            mRoomRatioButton[index].onClick.AddListener(() => HandleRoomTypeEvent(mRoomRatioButton[index], index + 1, false));
        }



        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            int index = i;
            // ID buttons pass a zero-based position and true, which selects jackpotList[index] of
            // the current group.
            mRoomTypeButton[index].onClick.AddListener(() => HandleRoomTypeEvent(mRoomTypeButton[index], index, true));
        }

        mCashierButton.onClick.AddListener(HandleCashierEvent);

        for (int i = 0; i < mSortButton.Length; i++)
        {
            int index = i;
            mSortButton[index].onClick.AddListener(() => HandleRoomSortEvent(mSortButton[index]));
        }

        mSearchInput.onValueChanged.AddListener(SearchRoom);
        mRefreshButton.onClick.AddListener(HandleUpdateRoomEvent);

    }

    /// <summary>
    /// Mirrors AddButtonListener using RemoveAllListeners, which also drops any handler added
    /// elsewhere to these controls. The horizontal home button is left alone because OnEnable and
    /// OnDisable manage it.
    /// </summary>
    private void RemoveButtonListener()
    {
        if (mRoomTypeButton == null)
        {
            return;
        }
        mSearchInput.onValueChanged.RemoveAllListeners();
        mRefreshButton.onClick.RemoveAllListeners();
        mCashierButton.onClick.RemoveAllListeners();

        for (int i = 0; i < mSortButton.Length; i++)
        {
            int index = i;
            mSortButton[index].onClick.RemoveAllListeners();
        }

        // With an empty ID array the ratio buttons keep their handlers. SetData creates new ratio
        // buttons on every reply and destroys the old ones, so those handlers go with them.
        if (mRoomTypeButton.Length == 0)
        {
            return;
        }
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            int index = i;
            mRoomTypeButton[index].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < mRoomRatioButton.Length; i++)
        {
            int index = i;
            mRoomRatioButton[index].onClick.RemoveAllListeners();
        }
    }



    /// <summary>
    /// Filters by the suffix of the room number. Typing 7 keeps rooms 7, 17 and 1007, and an empty
    /// string keeps every room, since every string ends with the empty string.
    /// </summary>
    private void SearchRoom(string arg0)
    {
        // The filter runs on mRoomAllLst, so the result comes back in server order and any sort is
        // dropped until the next reply or sort click.
        var temps = mRoomAllLst.Where(temp => temp.roomNo.ToString().EndsWith(arg0));
        mRoomCatchLst = temps.ToList();

        // Content height is recomputed for the filtered count, and all items are hidden so the
        // placement that follows draws the window from scratch.
        mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }

        SetShowContentItem();
    }

    /// <summary>
    /// Handles ratio and ID clicks from both layouts. A ratio click (isID false, index one-based)
    /// selects jackpotRoomType[index - 1], moves to that group's first room and rebuilds the ID
    /// buttons. An ID click (isID true, index zero-based) picks jackpotList[index] of the current
    /// group. Either way index then holds the combined code, which is sent as a query whose reply
    /// rebuilds both layouts.
    /// </summary>
    private void HandleRoomTypeEvent(Button go, int index, bool isID)
    {
        if (!isID)
        {
            // The group is read from the stored reply, so ratio button 2 selects
            // jackpotRoomType[1].roomType, whatever label that button shows.
            CurRoomNumIndex = roomArray.jackpotRoomType[index - 1].roomType;//设置当前倍率

            SetNumTypeButtonBkg(index);
            SetNumTypeButtonBkgS(index);

            for (int i = 0; i < roomArray.jackpotRoomType.Length; i++)
            {
                if (roomArray.jackpotRoomType[i].roomType == CurRoomNumIndex)
                {
                    // Switching groups always starts at the group's first room: jackpotList {4, 9}
                    // gives room 4.
                    CurRoomIDIndex = roomArray.jackpotRoomType[i].jackpotList[0];//变更倍率的默认房间为当前第一个ID

                    mRoomTypeButton = new Button[roomArray.jackpotRoomType[i].jackpotList.Length];
                    for (int j = 0; j < roomArray.jackpotRoomType[i].jackpotList.Length; j++)
                    {
                        //重新生成新的ID房间按钮
                        GameObject temp = Instantiate(typePerfb, typeParent);
                        temp.SetActive(true);
                        temp.transform.Find("Text").GetComponent<Text>().text = "R" + roomArray.jackpotRoomType[i].jackpotList[j];
                        mRoomTypeButton[j] = temp.GetComponent<Button>();
                    }

                    //调正次ID房间按钮的间距
                    int space = 1120 / roomArray.jackpotRoomType[i].jackpotList.Length;
                    if (space >= 140)
                    {
                        space = 140;
                    }
                    typeParent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(space, 65);
                    break;
                }
            }
            for (int i = 0; i < typeParent.childCount; i++)
            {
                Destroy(typeParent.GetChild(i).gameObject);
            }

            // Combined code: group 2 with first room 4 gives 2 × 1000 + 4 = 2004.
            index = CurRoomNumIndex * rmType + CurRoomIDIndex;  //得到当前房间ID

            SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

            Debug.Log("当前房间号为：" + CurRoomIDIndex + "房间倍率为：" + CurRoomNumIndex);
            Debug.Log("当前点击的房间id为:" + index);
        }
        else //ID选择
        {
            for (int i = 0; i < roomArray.jackpotRoomType.Length; i++)
            {
                if (CurRoomNumIndex == roomArray.jackpotRoomType[i].roomType)
                {
                    // There is no break, so if several groups share the current roomType the last
                    // one wins. When no group matches, CurRoomIDIndex is left unchanged.
                    CurRoomIDIndex = roomArray.jackpotRoomType[i].jackpotList[index];
                }
            }

            SetIDTypeButtonBkg(index);
            SetIDTypeButtonBkgS(index);

            index = CurRoomNumIndex * rmType + CurRoomIDIndex;

            SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

            Debug.Log("当前房间号为：" + CurRoomIDIndex + "房间倍率为：" + CurRoomNumIndex);
            Debug.Log("当前点击的房间id为:" + index);
        }

        // The query goes out in both branches. The highlight set above shows at once, and the
        // reply later sets it again from the returned code.
        LobbyManager.GetInstance().SendQueryRoomList(mGameId.ToString(), index);
    }

    /// <summary>
    /// Plays the localized click sound and forwards the button's name, which is the key SortList
    /// matches against.
    /// </summary>
    private void HandleRoomSortEvent(Button go)
    {
        SoundManager.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));

        SetSortButtonIcon(go.name);
    }

    /// <summary>
    /// Picks the bank page by build. When Application.identifier differs from
    /// LoginManager.NORMAL_APP_LIVE_ID, or the player runs on Windows, the standard bank page
    /// opens, using its vertical component when LoginManager.IsBankRequireRule is set. Otherwise
    /// the Gartaro bank page opens. Each step stops quietly if the page or component is missing.
    /// </summary>
    private void HandleCashierEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("现金兑换");
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (go != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical verticalPage = go.GetComponent<UIBankPageForVertical>();
                    if (verticalPage != null)
                    {
                        verticalPage.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage page = go.GetComponent<UIBankPage>();
                    if (page != null)
                    {
                        page.OpenBankPage(false, true, string.Empty);
                    }
                }

            }
        }
        else
        {
            GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (go != null)
            {
                UIBankGartaroPage page = go.GetComponent<UIBankGartaroPage>();
                if (page != null)
                {
                    page.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Refresh re-queries the current selection, so group 1 room 3 sends 1003.
    /// </summary>
    private void HandleUpdateRoomEvent()
    {
        SelectRoomTap(mGameId.ToString(), CurRoomNumIndex * rmType + CurRoomIDIndex);
    }

    /// <summary>
    /// Main reply handler. It shows any notice first, then builds the horizontal layout, then the
    /// vertical one, then re-applies the sort to each and highlights the returned group and room in
    /// both. Last it raises the finish event. SetData must come before SetDataS, because SetDataS
    /// reads the CurRoomNumIndex that SetData derives.
    /// </summary>
    private void HandleQueryRoomListEvent(int iEventID, object args)
    {
        EventArgs_QueryRoomList_Game30 Tei = (EventArgs_QueryRoomList_Game30)args;
        JokerPokerProto.SC_SUBS_QUERY_ROOMLIST roomList = Tei.mQueryRoomListRes;
        if (roomList.willShowMessage != null && roomList.willShowMessage.Length > 0)
        {
            int res = 0;
            string noticeText = string.Empty;
            // A numeric message is a language key, so "12" is looked up as enLanguage value 12.
            // Any other text is shown as sent, and a null or empty lookup result shows no box.
            if (int.TryParse(roomList.willShowMessage, out res))
            {
                noticeText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)res);
            }
            else
            {
                noticeText = roomList.willShowMessage;
            }
            if (noticeText != null && noticeText != string.Empty)
            {
                GameObject p = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (p != null)
                {
                    UIMessageBoxPage param = p.GetComponent<UIMessageBoxPage>();

                    if (param != null)
                    {
                        param.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), noticeText, HandleMessageBoxEvent);
                    }
                }
            }
        }
        //横向
        SetData(roomList);

        //竖屏
        SetDataS(roomList);

        //横屏
        SetDefaultSort();
        //竖屏
        SetDefaultSortS();
        //横屏、竖屏
        for (int i = 0; i < roomArray.jackpotRoomType.Length; i++)
        {
            // The returned code picks both highlights. For 2005, the group with roomType 2 is
            // found at position i and ratio button i + 1 lights up. Then the ID button j whose
            // jackpotList[j] equals 5 lights up. Both searches stop at the first match.
            if (roomArray.jackpotRoomType[i].roomType == roomList.roomType / rmType)
            {
                // The one-based i + 1 matches how SetNumTypeButtonBkg counts, so the group at
                // position 0 lights ratio button 0.
                SetNumTypeButtonBkg(i + 1);
                SetNumTypeButtonBkgS(i + 1);
                for (int j = 0; j < roomArray.jackpotRoomType[i].jackpotList.Length; j++)
                {
                    if (roomArray.jackpotRoomType[i].jackpotList[j] == roomList.roomType % rmType)
                    {
                        SetIDTypeButtonBkg(j);
                        SetIDTypeButtonBkgS(j);
                        break;
                    }
                }
                break;
            }
        }

        // Raised at the end of every reply this handler processes, with null as its argument.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_FINISH, null);
    }
    #endregion

    #region 竖屏

    /// <summary>
    /// 竖屏，展示信息的接口
    /// </summary>
    /// <param name="roomList"></param>
    private void SetDataS(JokerPokerProto.SC_SUBS_QUERY_ROOMLIST roomList)
    {
        // Builds the vertical controls from the same reply. It reuses the CurRoomNumIndex computed
        // in SetData and does not store roomArray or lastJokerpot. It also rebuilds the shared
        // room lists a second time, so the lists that remain are this method's copies.
        if (roomList.roomList == null)
        {
            Debug.LogError("null room");
            return;
        }

        for (int i = 0; i < multipParentS.childCount; i++)
        {
            Destroy(multipParentS.GetChild(i).gameObject);
        }
        for (int i = 0; i < typeParentS.childCount; i++)
        {
            Destroy(typeParentS.GetChild(i).gameObject);
        }

        mRoomRatioButtonS = new Button[roomList.roomTypeList.Length];
        for (int i = 0; i < roomList.roomTypeList.Length; i++)
        {
            GameObject temp = Instantiate(multipPerfbS, multipParentS);
            temp.SetActive(true);
            temp.transform.Find("Text").GetComponent<Text>().text = roomList.roomTypeList[i] + "X";
            mRoomRatioButtonS[i] = temp.GetComponent<Button>();
        }

        for (int i = 0; i < roomList.jackpotRoomType.Length; i++)
        {

            // Group matching and empty-group handling follow SetData, except that the ratio button
            // removed at index i is the vertical one.
            if (roomList.jackpotRoomType[i].roomType == CurRoomNumIndex)
            {
                mRoomTypeButtonS = new Button[roomList.jackpotRoomType[i].jackpotList.Length];
                for (int j = 0; j < roomList.jackpotRoomType[i].jackpotList.Length; j++)
                {
                    GameObject temp = Instantiate(typePerfbS, typeParentS);
                    temp.SetActive(true);
                    temp.transform.Find("Text").GetComponent<Text>().text = "R" + roomList.jackpotRoomType[i].jackpotList[j];
                    mRoomTypeButtonS[j] = temp.GetComponent<Button>();

                }
                if (roomList.jackpotRoomType[i].jackpotList.Length == 0)
                {
                    Debug.LogError("The " + roomList.jackpotRoomType[i].roomType + " room is 0");
                    DestroyObject(mRoomRatioButtonS[i].gameObject);
                }
                else
                {
                    //调正Type按钮的大小
                    int space = (int)(1120 / Mathf.Ceil(roomList.jackpotRoomType[i].jackpotList.Length / 2.0f));
                    // The vertical ID buttons sit in two rows, so 1120 is divided by half the
                    // count rounded up, with a cap of 220. Seven rooms give 1120 / 4 = 280, capped
                    // to 220. Twelve rooms give 1120 / 6 = 186.67, which the cast turns into 186.
                    if (space >= 220)
                    {
                        space = 220;
                    }
                    typeParentS.GetComponent<GridLayoutGroup>().cellSize = new Vector2(space, 102);
                    break;
                }
            }
        }

        RemoveButtonListenerS();
        AddButtonListenerS();

        // These new lists replace the ones SetData built moments before, so the horizontal rows
        // read these copies from here on as well.
        mRoomAllLst = new List<RoomInfo>();
        mRoomCatchLst = new List<RoomInfo>();
        for (int i = 0; i < roomList.roomList.Length; i++)    //刷新此List
        {
            mRoomAllLst.Add(new RoomInfo
            {
                roomNo = roomList.roomList[i].roomId,
                nickName = roomList.roomList[i].playerName,
                localBonus = roomList.roomList[i].localJackPotScore,
                hisToday = roomList.roomList[i].history
            });
        }

        mRoomAllLst.ForEach(x => mRoomCatchLst.Add(x));

        if (mTableRootObjS != null || mTableItemObjS != null)
        {
            mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObjS.GetComponent<RectTransform>().sizeDelta.x, mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        }

        //刷新酷吉星池
        mOnlineBoundsS.SetCurBouns(0, (int)roomList.OnlineJackPotScore, 40);

        // Places the first vertical rows at once instead of waiting for the next Update.
        SetShowContentItemS();
    }

    /// <summary>
    /// 竖屏，清除全部数据接口
    /// </summary>

    private void RemoveDataS()
    {
        // Clears the same shared lists as RemoveData and hides the vertical pool.
        if (mRoomAllLst != null)
        {
            mRoomAllLst.Clear();
        }
        if (mRoomCatchLst != null)
        {
            mRoomCatchLst.Clear();
        }
        if (mItemCatchS != null)
        {
            for (int i = 0; i < mItemCatchS.Length; i++)
            {
                mItemCatchS[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Wires the vertical controls and expects both vertical button arrays to be built. Ratio and
    /// ID clicks go to the shared HandleRoomTypeEvent, so both layouts change one selection and
    /// send the same query.
    /// </summary>
    private void AddButtonListenerS()
    {
        for (int i = 0; i < mRoomRatioButtonS.Length; i++)
        {
            int index = i;
            // The index copy gives each lambda its own value. Position i + 1 is one-based, as in
            // AddButtonListener.
            mRoomRatioButtonS[index].onClick.AddListener(() => HandleRoomTypeEvent(mRoomRatioButtonS[index], index + 1, false));
        }

        for (int i = 0; i < mRoomTypeButtonS.Length; i++)
        {
            int index = i;
            mRoomTypeButtonS[index].onClick.AddListener(() => HandleRoomTypeEvent(mRoomTypeButtonS[index], index, true));
        }

        // The vertical cashier button uses HandleCashierEvent, the horizontal handler.
        mCashierButtonS.onClick.AddListener(HandleCashierEvent);

        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            int index = i;
            mSortButtonS[index].onClick.AddListener(() => HandleRoomSortEvent(mSortButtonS[index]));
        }

        mSearchInputS.onValueChanged.AddListener(SearchRoomS);
        mRefreshButtonS.onClick.AddListener(HandleUpdateRoomEventS);
        // The vertical home button is wired here on every rebuild and cleared in
        // RemoveButtonListenerS. The horizontal one is managed in OnEnable and OnDisable.
        mHomeButtonS.onClick.AddListener(HandleHomeEvent);
    }

    /// <summary>
    /// 在滚动过程中若数据有变化需调用此方法更新缓冲池，重新推荐
    /// </summary>
    private void SetShowContentItemS()
    {
        // Same two-pass placement as SetShowContentItem, on the vertical pool and table. Only the
        // row-0 offset differs, with ITEM_POSITION_LOCAL_Y = -70 instead of -25.
        if (mItemCatchS == null || mRoomCatchLst == null)
        {
            return;
        }
        if (mTableRootObjS == null || mTableItemObjS == null)
        {
            return;
        }

        //得到当前点所在Item下标
        int index = (int)(mTableRootObjS.transform.localPosition.y / mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);

        //得到显示Item的大致区域边界
        int startIndex = index;
        int endIndex = index + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatchS.Length; i++)
        {
            int tempIndex = mRoomCatchLst.IndexOf((mItemCatchS[i].mCurRoomInfo));
            //判断Item是否是在显示区域并且buffer池中的数据是否与最新的数据一致, 但虽然不一致, 也不能直接的刷新显示，需要将Item隐藏后，在下一帧中刷新显示
            if (tempIndex < startIndex || tempIndex >= endIndex || tempIndex == -1)
            {
                if (mItemCatchS[i].gameObject.activeSelf)
                {
                    mItemCatchS[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = startIndex >= 0 ? startIndex : 0; i < endIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo tempModel = mRoomCatchLst[i];
            bool isExsit = false;
            for (int j = 0; j < mItemCatchS.Length; j++)
            {
                if (mItemCatchS[j].gameObject.activeSelf)
                {
                    if (mItemCatchS[j].mCurRoomInfo.roomNo == tempModel.roomNo)
                    {
                        isExsit = true;
                        break;
                    }
                }
            }
            if (!isExsit)
            {
                UIRoomFivePageItem tempItem = null;
                for (int j = 0; j < mItemCatchS.Length; j++)
                {
                    if (!mItemCatchS[j].gameObject.activeSelf)
                    {
                        tempItem = mItemCatchS[j];
                        break;
                    }
                }

                if (tempItem != null)
                {
                    tempItem.gameObject.name = tempModel.roomNo.ToString();

                    tempItem.gameObject.SetActive(true);
                    // Row i lands at -70 minus i row heights, for example -70 - 2 × 150 = -370
                    // with 150-pixel rows.
                    tempItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * i);

                    tempItem.SetDisplay(mGameId, tempModel);
                    tempItem.SetBkgImg((i % 2) == 0);
                }
            }
        }
    }

    /// <summary>
    /// 排序时强制刷新缓冲池
    /// </summary>
    private void SetShowContentItemForSortS()
    {
        // Full redraw of the vertical pool after a sort, using the same window arithmetic as
        // SetShowContentItemForSort and the same expectation that a reply has built the pool and
        // list.
        if (mTableRootObjS == null || mTableItemObjS == null)
        {
            return;
        }

        //得到当前点所在Item下标
        int index = (int)(mTableRootObjS.transform.localPosition.y / mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);

        //得到显示Item的大致区域边界
        int startIndex = index;
        int endIndex = index + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatchS.Length; i++)
        {
            mItemCatchS[i].gameObject.SetActive(false);
        }

        for (int i = startIndex >= 0 ? startIndex : 0; i < endIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo tempModel = mRoomCatchLst[i];
            UIRoomFivePageItem tempItem = null;
            for (int j = 0; j < mItemCatchS.Length; j++)
            {
                if (!mItemCatchS[j].gameObject.activeSelf)
                {
                    tempItem = mItemCatchS[j];
                    break;
                }
            }
            if (tempItem != null)
            {
                tempItem.gameObject.name = tempModel.roomNo.ToString();

                tempItem.gameObject.SetActive(true);
                tempItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * i);

                tempItem.SetDisplay(mGameId, tempModel);
                tempItem.SetBkgImg((i % 2) == 0);
            }
        }
    }


    /// <summary>
    /// Same query as SelectRoomTap, here used by the vertical refresh path.
    /// </summary>
    private void SelectRoomTapS(string strGameID, int iIndex)
    {
        LobbyManager.GetInstance().SendQueryRoomList(strGameID, iIndex);
    }

    /// <summary>
    /// Same labelling and widening as SetTitleTextWidth, applied to the vertical sort buttons.
    /// </summary>
    private void SetTitleTextWidthS()
    {
        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            Text sortText = mSortButtonS[i].transform.GetChild(0).GetComponent<Text>();
            sortText.text = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_7Poker)(i + 1));
            sortText.GetComponent<RectTransform>().sizeDelta = new Vector2(sortText.preferredWidth + 30, sortText.GetComponent<RectTransform>().sizeDelta.y);
        }

    }


    /// <summary>
    /// Zero-based ID highlight for the vertical row. Like the horizontal version, it does nothing
    /// unless both layouts have non-empty ID arrays.
    /// </summary>
    private void SetIDTypeButtonBkgS(int type)
    {
        if (mRoomTypeButton == null || mRoomTypeButtonS == null)
        {
            return;
        }

        if (mRoomTypeButton.Length == 0 || mRoomTypeButtonS.Length == 0)
        {
            return;
        }
        int index = type;
        if (index != -1)
        {
            for (int i = 0; i < mRoomTypeButtonS.Length; i++)
            {
                bool isOn = (i == index);
                mRoomTypeButtonS[i].gameObject.GetComponent<Image>().enabled = !isOn;
                mRoomTypeButtonS[i].gameObject.transform.Find("Image").gameObject.SetActive(isOn);
                if (isOn)
                {
                    mRoomTypeButtonS[i].gameObject.transform.Find("Text").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    mRoomTypeButtonS[i].gameObject.transform.Find("Text").GetComponent<Text>().color = new Color(0, 0.8f, 1f, 1);
                }

            }
        }

    }

    /// <summary>
    /// One-based ratio highlight for the vertical row: type 1 selects button index 0.
    /// </summary>
    private void SetNumTypeButtonBkgS(int type)
    {
        int index = type;

        if (index != -1)
        {
            for (int i = 0; i < mRoomRatioButtonS.Length; i++)
            {
                bool isOn = (i == index - 1);
                mRoomRatioButtonS[i].gameObject.GetComponent<Image>().enabled = !isOn;
                mRoomRatioButtonS[i].gameObject.transform.Find("Image").gameObject.SetActive(isOn);
                if (isOn)
                {
                    mRoomRatioButtonS[i].gameObject.transform.Find("Text").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    mRoomRatioButtonS[i].gameObject.transform.Find("Text").GetComponent<Text>().color = new Color(0, 0.8f, 1f, 1);
                }
            }
        }
    }

    /// <summary>
    /// Vertical copy of SetRoomID with the same six starts. With blockSize 20 and isTwo false,
    /// three buttons read R1-20, R21-40 and R41-60.
    /// </summary>
    private void SetRoomIDS(bool isTwo, int blockSize)
    {
        int[] roomStarts = new int[6];

        for (int j = 0; j < 6; j++)
        {
            roomStarts[j] = j * blockSize + 1;
        }
        for (int i = 0; i < mRoomTypeButtonS.Length; i++)
        {
            if (isTwo)
            {
                mRoomTypeButtonS[i].transform.Find("Text").GetComponent<Text>().text = "R" + roomStarts[i + 3] + "-" + (roomStarts[i + 3] + blockSize - 1);
            }
            else
            {
                mRoomTypeButtonS[i].transform.Find("Text").GetComponent<Text>().text = "R" + roomStarts[i] + "-" + (roomStarts[i] + blockSize - 1);
            }
        }
    }
    /// <summary>
    /// Vertical copy of SetSortButtonIcon. It sorts through SortListS and sets the same shared sort
    /// state and redraw flag.
    /// </summary>
    private void SetSortButtonIconS(string type)
    {
        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            Image icon = mSortButtonS[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
            if (mSortButtonS[i].name == type)
            {
                icon.rectTransform.localRotation = icon.rectTransform.localRotation.z == 1 ? Quaternion.identity : new Quaternion(0, 0, 1, 0);
                icon.color = Color.yellow;
                SortListS(type, icon.rectTransform.localRotation.z == 1);
                isSortRefreash = true;
                CurSortIndex = i;
                CurSortType = icon.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                icon.color = Color.white;
            }

        }
    }

    /// <summary>
    /// 默认不排序
    /// 同步数据
    /// </summary>
    private void SetDefaultSortS()
    {
        // Re-applies the shared CurSortIndex and CurSortType to the vertical arrows. It then sorts
        // the shared list again, keyed by the vertical button at that position.
        isSortRefreash = true;
        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            if (mSortButtonS[i] != null)
            {
                Image icon = mSortButtonS[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                icon.rectTransform.localRotation = Quaternion.identity;
                icon.color = Color.white;

                if (CurSortIndex == i)
                {
                    icon.color = Color.yellow;
                    if (CurSortType == 1)
                    {
                        icon.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    SortListS(mSortButtonS[i].name, CurSortType == 1);
                }
            }
        }
    }

    /// <summary>
    /// Same comparer as SortList, keyed on the names of the vertical sort buttons. isUpSort true
    /// gives descending order.
    /// </summary>
    private void SortListS(string type, bool isUpSort)
    {
        mRoomCatchLst.Sort((r1, r2) =>
        {
            RoomInfo tempA = isUpSort ? r1 : r2;
            RoomInfo tempB = isUpSort ? r2 : r1;
            if (type == mSortButtonS[0].name)
            {
                return tempB.roomNo.CompareTo(tempA.roomNo);
            }
            else if (type == mSortButtonS[1].name)
            {
                return tempB.nickName.CompareTo(tempA.nickName);
            }
            else if (type == mSortButtonS[2].name)
            {
                if (tempB.localBonus == tempA.localBonus)
                {
                    return tempB.localBonus.CompareTo(tempA.localBonus);
                }
                return tempB.localBonus.CompareTo(tempA.localBonus);
            }
            else
            {
                Debug.LogError("error sort");
            }
            return 0;
        });
    }

    /// <summary>
    /// Vertical copy of SortForHistory, working on the same shared list.
    /// </summary>
    private void SortForHistoryS()
    {
        DropSortForOneItemS(mRoomCatchLst, 0, mRoomCatchLst.Count - 1);
    }

    private void DropSortForOneItemS(List<RoomInfo> data, int left, int right)
    {
        if (left < right)
        {
            RoomInfo middle = data[(left + right) / 2];
            int i = left - 1;
            int j = right + 1;
            while (true)
            {
                while (GetHistoryWithIntValueS(data[++i]) < GetHistoryWithIntValueS(middle))
                {
                    ;
                }
                while (GetHistoryWithIntValueS(data[--j]) > GetHistoryWithIntValueS(middle))
                {
                    ;
                }
                if (i >= j)
                {
                    break;
                }
                RoomInfo swap = data[i];
                data[i] = data[j];
                data[j] = swap;

            }

            // The recursive calls go to DropSortForOneItem, so only the top partition uses
            // GetHistoryWithIntValueS. Both key functions return -1.
            DropSortForOneItem(data, left, i - 1);
            DropSortForOneItem(data, j + 1, right);
        }
    }
    private int GetHistoryWithIntValueS(RoomInfo roomInfo)
    {
        return -1;
    }



    /// <summary>
    /// Clears the vertical handlers, including the home button. If either the ID or the ratio array
    /// is empty, the per-button handlers stay and only the shared controls are cleared.
    /// </summary>
    private void RemoveButtonListenerS()
    {
        if (mRoomTypeButtonS == null)
        {
            return;
        }
        mSearchInputS.onValueChanged.RemoveAllListeners();
        mRefreshButtonS.onClick.RemoveAllListeners();
        mHomeButtonS.onClick.RemoveAllListeners();
        mCashierButtonS.onClick.RemoveAllListeners();

        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            int index = i;
            mSortButtonS[index].onClick.RemoveAllListeners();
        }

        if (mRoomTypeButtonS.Length == 0 || mRoomRatioButtonS.Length == 0)
        {
            return;
        }
        for (int i = 0; i < mRoomTypeButtonS.Length; i++)
        {
            int index = i;
            mRoomTypeButtonS[index].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < mRoomRatioButtonS.Length; i++)
        {
            int index = i;
            mRoomRatioButtonS[index].onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// Vertical copy of SearchRoom. It filters mRoomAllLst into the shared mRoomCatchLst by
    /// room-number suffix, resizes the vertical table and hides the vertical pool before redrawing.
    /// </summary>
    private void SearchRoomS(string arg0)
    {
        var temps = mRoomAllLst.Where(temp => temp.roomNo.ToString().EndsWith(arg0));
        mRoomCatchLst = temps.ToList();

        mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObjS.GetComponent<RectTransform>().sizeDelta.x, mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);

        for (int i = 0; i < mItemCatchS.Length; i++)
        {
            mItemCatchS[i].gameObject.SetActive(false);
        }

        SetShowContentItemS();
    }

    /// <summary>
    /// Stores index directly as the group or the room and highlights the horizontal buttons. A
    /// ratio click of 2 with room 1 sends 2 × 1000 + 1 = 2001.
    /// </summary>
    private void HandleRoomTypeEventS(Button go, int index, bool isID)
    {
        if (!isID)
        {
            CurRoomNumIndex = index;

            SetNumTypeButtonBkg(CurRoomNumIndex);


        }
        else
        {
            CurRoomIDIndex = index;
            SetIDTypeButtonBkg(CurRoomIDIndex);
        }
        index = CurRoomNumIndex * rmType + CurRoomIDIndex;

        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("当前房间号为：" + CurRoomIDIndex + "房间倍率为：" + CurRoomNumIndex);
        Debug.Log("当前点击的房间id为:" + index);

        LobbyManager.GetInstance().SendQueryRoomList(mGameId.ToString(), index);
    }

    /// <summary>
    /// Plays the click sound through the SoundManager singleton. It then forwards the name to
    /// SetSortButtonIcon, which matches it against the horizontal sort buttons.
    /// </summary>
    private void HandleRoomSortEventS(Button go)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));

        SetSortButtonIcon(go.name);
    }

    /// <summary>
    /// Same bank-page choice as HandleCashierEvent, but the standard branch always uses UIBankPage
    /// and does not check IsBankRequireRule.
    /// </summary>
    private void HandleCashierEventS()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (go != null)
            {
                UIBankPage page = go.GetComponent<UIBankPage>();
                if (page != null)
                {
                    page.OpenBankPage(false, true, string.Empty);
                }
            }
        }
        else
        {
            GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (go != null)
            {
                UIBankGartaroPage page = go.GetComponent<UIBankGartaroPage>();
                if (page != null)
                {
                    page.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Re-queries the current combined code, as HandleUpdateRoomEvent does.
    /// </summary>
    private void HandleUpdateRoomEventS()
    {
        SelectRoomTapS(mGameId.ToString(), CurRoomNumIndex * rmType + CurRoomIDIndex);
    }

    /// <summary>
    /// Vertical-only reply handler. It shows any notice as HandleQueryRoomListEvent does, rebuilds
    /// the vertical layout, re-applies the sort and sets highlights from the returned code. It uses
    /// CurRoomNumIndex as earlier replies left it, because SetDataS does not derive that value.
    /// </summary>
    private void HandleQueryRoomListEventS(int iEventID, object args)
    {
        EventArgs_QueryRoomList_Game30 Tei = (EventArgs_QueryRoomList_Game30)args;
        JokerPokerProto.SC_SUBS_QUERY_ROOMLIST roomList = Tei.mQueryRoomListRes;
        if (roomList.willShowMessage != null && roomList.willShowMessage.Length > 0)
        {
            int res = 0;
            string noticeText = string.Empty;
            if (int.TryParse(roomList.willShowMessage, out res))
            {
                noticeText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)res);
            }
            else
            {
                noticeText = roomList.willShowMessage;
            }
            if (noticeText != null && noticeText != string.Empty)
            {
                GameObject p = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (p != null)
                {
                    UIMessageBoxPage param = p.GetComponent<UIMessageBoxPage>();

                    if (param != null)
                    {
                        param.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), noticeText, HandleMessageBoxEvent);
                    }
                }
            }
        }

        //竖屏
        SetDataS(roomList);

        SetDefaultSortS();

        // Codes above 20 take the first branch. For 2005 this gives ID index (2005 - 3) % 1000 = 2
        // and ratio 2005 / 1000 = 2, and labels start at the fourth block with blockSize equal to
        // the room count. A code of 15 gives ID index 15 and ratio 0, which highlights no ratio
        // button.
        if (roomList.roomType > 20)
        {
            SetIDTypeButtonBkgS((roomList.roomType - 3) % rmType);
            SetNumTypeButtonBkgS(roomList.roomType / rmType);
            SetRoomIDS(true, roomList.roomList.Length);
        }
        else
        {
            SetIDTypeButtonBkgS(roomList.roomType % rmType);
            SetNumTypeButtonBkgS(roomList.roomType / rmType);
            SetRoomIDS(false, roomList.roomList.Length);
        }
    }

    #endregion

    /// <summary>
    /// 回大厅入口
    /// </summary>
    private void HandleHomeEvent()
    {
        //横向、竖屏公用部分
        Debug.Log("返回主界面");
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // The room-list subscription is dropped before the page closes, so replies that arrive
        // after leaving no longer rebuild this page.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME30, HandleQueryRoomListEvent);

        }

        // Closes through UILobbyForVerticalReal's instance, whichever layout is showing.
        UILobbyForVerticalReal.GetInstance().CloseRoomPage();
    }

    //获取信息
    //request
    //{
    //    cmd: 109,
    //    body: { gameId: "30" }
    //}
    //response
    //{
    //    cmd: 109,
    //    body: {
    //               word: "可に通知を表示できます"
    //           }
    //}

    private void SendBoxShowRequest()
    {
        // Sends the lobby-notice request as one JSON envelope that holds the command number and a
        // body with the game ID.
        Debug.Log("发送盒子信息");
        ClientProto.CS_CMD_LOBBY_WORD_GAME iParam = new ClientProto.CS_CMD_LOBBY_WORD_GAME();
        // CMD_LOBBY_WORD_GAME is the lobby notice command. Its reply arrives as enLobbyBoxShowEvent
        // with a word field.
        iParam.cmd = (int)ClientProto.command.CMD_LOBBY_WORD_GAME;
        iParam.body = new ClientProto.CS_CMD_LOBBY_WORD_GAME_body();
        iParam.body.gameId = SpecialGameDef.GameId;
        // The whole envelope, command and body together, is serialized with JsonUtility and sent
        // directly through NetworkManager.Send. The jackpot query goes through
        // UGUITools.SendGameMessageReq instead.
        string iPacket = JsonUtility.ToJson(iParam);
        NetworkManager.Send(iPacket, false);
    }

    /// <summary>
    /// Shows the server's notice text in a message box titled with the lobby-box key. A null or
    /// empty word shows nothing.
    /// </summary>
    private void HandleLobbyBoxShowEvent(int iEventID, object args)
    {
        Debug.Log("接收盒子信息");
        ClientProto.SC_CMD_LOBBY_WORD_GAME_body Tei = (ClientProto.SC_CMD_LOBBY_WORD_GAME_body)args;
        string lobbyWord = Tei.word;
        if (string.IsNullOrEmpty(lobbyWord))
        {
            return;
        }

        // Push may return no object, and then no box is shown. The callback pops the message box
        // only when OK is reported.
        GameObject p = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (p)
        {
            UIMessageBoxPage param = p.GetComponent<UIMessageBoxPage>();

            if (param != null)
            {
                param.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_LOBBY_BOX_TITLE), lobbyWord, delegate (enBoxType eType)
                    {
                        if (eType == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });

            }
        }

    }


    /// <summary>
    /// Closing callback for the room-list notice box. It pops the message box whatever button type
    /// is reported.
    /// </summary>
    private void HandleMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }


}
