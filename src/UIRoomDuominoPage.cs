/*
 * Drives a lobby room list page: it asks the lobby manager for a game's rooms, expands the compact
 * server reply into one RoomInfo per room, then filters, sorts and lays the rooms out in a
 * two-wide grid. The grid scrolls horizontally when the object's name ends with "h" and vertically
 * otherwise. A room list reply fills mRoomList; SetData copies the rooms that pass the search into
 * mRoomListCache, sorts it and sizes the content, and SetShowContentItem, also run every frame,
 * binds only the rooms near the view to a fixed pool of items. A timed push refreshes the jackpot
 * and per-room player counts in place, and sort clicks are forwarded to a sibling page so both
 * copies change order together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ClientProto;
using System;
using System.Collections.Generic;


public class UIRoomDuominoPage : MonoBehaviour
{
    // 房间排序方式 小到大，大到小
    public const int TYPE_SORT_NORMAL = 0;
    /// <summary>
    /// Each sort key comes as an UP/DOWN pair; SortRoomListCache treats NORMAL and ID_UP alike,
    /// leaving rooms in the order the server reply was expanded.
    /// </summary>
    public const int TYPE_SORT_ID_UP  = 1;
    public const int TYPE_SORT_ID_DOWN = 2;
    public const int TYPE_SORT_JETTON_UP = 3;
    public const int TYPE_SORT_JETTON_DOWN = 4;
    public const int TYPE_SORT_PLAYER_UP = 5;
    public const int TYPE_SORT_PLAYER_DOWN = 6;

    [SerializeField]
    private Button mHomeButton;
    [SerializeField]
    private Button mQuickStartButton;
    [SerializeField]
    private Button mCashierButton;
    [SerializeField]
    private Button mRoomIDSortButton;
    [SerializeField]
    private Button mRoomChipsSortButton;
    [SerializeField]
    private Button mRoomHumanCountSortButton;
    [SerializeField]
    private Image mRoomIDSortArrow;
    [SerializeField]
    private Image mRoomChipsSortArrow;
    [SerializeField]
    private Image mRoomHumanSortArrow;
    /// <summary>
    /// Tab buttons whose GameObject names are parsed as their index by HandleRoomTapEvent; tab
    /// index i requests room type i + 2.
    /// </summary>
    [SerializeField]
    private Button[] mRoomTapArray;

    [SerializeField]
    private GameObject mTableItemObj = null;
    /// <summary>
    /// Content rect under the scroll view; SetData sets its size and position, and
    /// SetShowContentItem reads its offset to find which rooms are near the view.
    /// </summary>
    [SerializeField]
    private GameObject mTableRootObj = null;
    [SerializeField]
    private ScrollRect mTableScroll = null;
    [SerializeField]
    private Scrollbar mTableScrollBar = null;
    [SerializeField]
    private Text mJackpotNameText = null;
    [SerializeField]
    private Text mJackpotVlaueText = null;
    [SerializeField]
    private InputField mSearchInputField;

    // 退出提示框
    private GameObject mEscapeMessageBox = null;
    // 搜索房间号
    private int mNowSearchRoomNumber = -1;
    // 正排序 等
    private int mNowSortType;
    // 正显示的房间类型
    private int mNowRoomType = 2;
    // 排序按钮未置灰的颜色
    private Color mOrderButtonNormalColor = new Color(1f, 1f, 1f, 1f);
    // 排序按钮置灰的颜色
    private Color mOrderButtonGrayColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1.0f * 128 / 255.0f);
    // 普通房间的数据缓存
    List<RoomInfo> mRoomList;
    // 搜索和排序的数据缓存
    List<RoomInfo> mRoomListCache = new List<RoomInfo>();

    /// <summary>
    /// Fixed pool of item views reused by SetShowContentItem; at most 14 rooms are bound at once,
    /// and a room with no free pool entry is not shown.
    /// </summary>
    [SerializeField]
    public UIRoomDuominoPageItem[] mItemCache;

    /// <summary>
    /// Time.time after which Update may send the next jackpot and player count query; moved 10
    /// seconds ahead on each send and when the page opens.
    /// </summary>
    private float mNextQueryJeackPotTime = 0f;

    ///////////////////////////////////////////////
    private string mGameID;
    /// <summary>
    /// One room built by MakeRoomListData; roomId is kept as a string but the sort comparers parse
    /// it with int.Parse, so a non-numeric id would throw during sorting.
    /// </summary>
    public class RoomInfo
    {
        public string roomId;
        public int roomtype;
        // max member
        public int maxmember;
        // current member
        public int curMember;
        // is fast room
        public bool isFast;
        // min jetton
        public long minCoin;
        // max jetton
        public long maxCoin;
        // small blind
        public int smallBlind;
        // big blind
        public int bigBlind;
    }

    private void Start()
    {
        // Removing before adding leaves each handler registered once, even if the notifier already
        // held this page's handler.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);

        // The cashier button follows GetIsShowCashier, but IsShowStore can still turn it back on
        // after it was hidden.
        if (LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
        }

        if (LMMonoSingleton<LoginManager>.GetInstance().IsShowStore)
        {
            mCashierButton.gameObject.SetActive(true);
        }
        Debug.LogError("start");
    }

    private void Update()
    {
        // Jackpot polling runs only on the page whose name ends in uppercase H and only while
        // mNowRoomType is non-negative; the -8 set by OpenRoomPage blocks it until a room list
        // reply stores a real type.
        if (gameObject.name.EndsWith("H") && Time.time > mNextQueryJeackPotTime && mNowRoomType >= 0)
        {
            mNextQueryJeackPotTime = Time.time + 10f;
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryPlayerCountAndJackPot(mGameID, (ClientProto.enRoomType)mNowRoomType);
        }
        // Called every frame so the bound items follow the scroll position without a scroll
        // callback.
        SetShowContentItem();
    }   

    // 初始值
    public void OpenRoomPage(string strGameID)
    {
        // All arrows start hidden; the first SetData shows the one for the active sort key.
        mRoomIDSortArrow.gameObject.SetActive(false);
        mRoomChipsSortArrow.gameObject.SetActive(false);
        mRoomHumanSortArrow.gameObject.SetActive(false);
        // 当搜索文本发生变化时
        mSearchInputField.onValueChanged.AddListener((a) => SearchRoom());

        // Delays the first jackpot query by 10 seconds from opening.
        mNextQueryJeackPotTime = Time.time + 10f;

        mGameID = strGameID;
        // -10 is not a tab index: SetTapBar clamps it to tab 0, while mNowRoomType and the
        // requested room type become -8; the reply's roomType later sets the real tab and type.
        SelectRoomTap(strGameID, -10);

        // 获取快速开始的url
        if (LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo == null)
        {
            // Quick seat info is requested only when the lobby manager has none cached.
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryQuickSeatInfo(strGameID);
        }
    }

    void OnDestroy()
    {
        // Unsubscribes only while the notifier instance is present, then clears the serialized
        // references.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }

        {
            mHomeButton = null;
            mQuickStartButton = null;
            mCashierButton = null;
            mRoomIDSortButton = null;
            mRoomChipsSortButton = null;
            mRoomHumanCountSortButton = null;
            mRoomTapArray = null;

            mTableItemObj = null;
            mTableRootObj = null;
            mJackpotNameText = null;
            mJackpotVlaueText = null;
            mSearchInputField = null;
        }
    }

    void OnEnable()
    {
        // Listeners added here are removed in OnDisable with the same method groups, so disabling
        // and enabling the page does not stack duplicate click handlers.
        mHomeButton.onClick.AddListener(HandleHomeEvent);
        mQuickStartButton.onClick.AddListener(HandleQuickStartEvent);
        mCashierButton.onClick.AddListener(HandleCashierEvent);
        mRoomIDSortButton.onClick.AddListener(HandleIDSortButtonClick);
        mRoomChipsSortButton.onClick.AddListener(HandleChipsSortButtonClick);
        mRoomHumanCountSortButton.onClick.AddListener(HandleHumanCountSortButtonClick);

        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            // Tabs use EventTriggerListener rather than Button.onClick; the handler receives the
            // tab's GameObject and reads the index from its name.
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
        }
    }

    void OnDisable()
    {
        mHomeButton.onClick.RemoveListener(HandleHomeEvent);
        mQuickStartButton.onClick.RemoveListener(HandleQuickStartEvent);
        mCashierButton.onClick.RemoveListener(HandleCashierEvent);
        mRoomIDSortButton.onClick.RemoveListener(HandleIDSortButtonClick);
        mRoomChipsSortButton.onClick.RemoveListener(HandleChipsSortButtonClick);
        mRoomHumanCountSortButton.onClick.RemoveListener(HandleHumanCountSortButtonClick);

        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick -= HandleRoomTapEvent;
        }
    }

    private void SelectRoomTap(string strGameID, int iIndex)
    {
        // Rejects indices above the array length; negative values pass through and SetTapBar maps
        // them to tab 0.
        if (iIndex > mRoomTapArray.Length)
        {
            return;
        }
        SetTapBar(iIndex);
        // Room types are tab index plus 2, so tab 0 asks for type 2 and tab 1 for type 3.
        mNowRoomType = iIndex + 2;
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, iIndex + 2);
    }

    private void SetTapBar(int iIndex)
    {
        GameObject imageObj = null;
        // Every tab is first reset to a hidden highlight image and black text, then the chosen tab
        // gets its image and white text; a negative index highlights tab 0.
        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            imageObj = mRoomTapArray[i].transform.Find("Image").gameObject;
            if (imageObj != null)
            {
                imageObj.SetActive(false);
            }
            Transform textTransform = mRoomTapArray[i].transform.Find("Text");
            if (textTransform != null)
            {
                Text tabText = textTransform.GetComponent<Text>();
                if (tabText != null)
                {
                    tabText.color = Color.black;
                }
            }
        }
        imageObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
        if (imageObj != null)
        {
            imageObj.SetActive(true);
        }

        GameObject tapObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
        if (tapObj != null)
        {
            Text tapText = tapObj.GetComponent<Text>();
            if (tapText != null)
            {
                tapText.color = Color.white;
            }
        }
    }

    private void SortRoomListCache()
    {
        // NORMAL and ID_UP do no sorting, keeping the cache in mRoomList order as filtered by
        // SetData.
        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {
        }
        else if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            // Descending by numeric id, e.g. ids 7, 12, 9 become 12, 9, 7.
            mRoomListCache.Sort((a, b) => int.Parse(b.roomId) - int.Parse(a.roomId));
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)
        {
            mRoomListCache.Sort((a, b) =>
            {
                // Ties on small blind fall back to ascending id in both blind orders, so rooms
                // with equal stakes stay in id order even under JETTON_DOWN.
                if (a.smallBlind == b.smallBlind)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return a.smallBlind - b.smallBlind;
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomListCache.Sort((a, b) =>
            {
                if (a.smallBlind == b.smallBlind)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return b.smallBlind - a.smallBlind;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            // Player count orders break ties by ascending id in the same way.
            mRoomListCache.Sort((a, b) =>
            {
                if (a.curMember == b.curMember)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return a.curMember - b.curMember;
            });

        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            // PLAYER_DOWN is the order applied after each room list reply, so this branch decides
            // the first view of every tab.
            mRoomListCache.Sort((a, b) =>
            {
                if (a.curMember == b.curMember)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return b.curMember - a.curMember;
            });
        }
    }

    /// <summary>
    /// 设置箭头和按钮状态
    /// </summary>
    private void UpdateButtonAndArrow()
    {
        // ColorBlock is a struct, so both copies start from the ID button's colors and differ only
        // in normalColor: white for the active sort key, the gray tint for the other two.
        var arrowSetting0 = new ColorBlock();
        arrowSetting0 = mRoomIDSortButton.colors;
        arrowSetting0.normalColor = mOrderButtonNormalColor;

        var arrowSetting1 = new ColorBlock();
        arrowSetting1 = mRoomIDSortButton.colors;
        arrowSetting1.normalColor = mOrderButtonGrayColor;

        // Each branch lights the button and arrow of the active key and hides the other two
        // arrows; rotation 0 marks ascending and 180 degrees about X flips the arrow for
        // descending.
        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {
            mRoomIDSortButton.colors = arrowSetting0;
            mRoomChipsSortButton.colors = arrowSetting1;
            mRoomHumanCountSortButton.colors = arrowSetting1;
            mRoomIDSortArrow.gameObject.SetActive(true);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(false);
            mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomIDSortButton.colors = arrowSetting0;
            mRoomChipsSortButton.colors = arrowSetting1;
            mRoomHumanCountSortButton.colors = arrowSetting1;
            mRoomIDSortArrow.gameObject.SetActive(true);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(false);
            mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(180, 0, 0);
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)
        {
            mRoomIDSortButton.colors = arrowSetting1;
            mRoomChipsSortButton.colors = arrowSetting0;
            mRoomHumanCountSortButton.colors = arrowSetting1;
            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomIDSortButton.colors = arrowSetting1;
            mRoomChipsSortButton.colors = arrowSetting0;
            mRoomHumanCountSortButton.colors = arrowSetting1;
            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(180, 0, 0);
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            mRoomIDSortButton.colors = arrowSetting1;
            mRoomChipsSortButton.colors = arrowSetting1;
            mRoomHumanCountSortButton.colors = arrowSetting0;
            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomIDSortButton.colors = arrowSetting1;
            mRoomChipsSortButton.colors = arrowSetting1;
            mRoomHumanCountSortButton.colors = arrowSetting0;
            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(180, 0, 0);
        }
    }

    private void SetPlayerCount()
    {
        UIRoomDuominoPageItem tableItem;
        // Walks every child of the content root and refreshes only active items, so player count
        // pushes update the visible rooms without rebinding them.
        for (int i = 0; i < mTableRootObj.transform.childCount; i++)
        {
            tableItem = mTableRootObj.transform.GetChild(i).GetComponent<UIRoomDuominoPageItem>();
            if (tableItem.gameObject.activeSelf)
            {
                tableItem.SetPlayerCount();
            }
        }
    }

    /// <summary>
    /// 将user-query-roomlist的数据转换
    /// </summary>
    /// <param name="queryRoomListRes"></param>
    private void MakeRoomListData(ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes)
    {
        
        // Replies for another game are ignored; HandleQueryRoomListEvent copies the reply's gameid
        // into mGameID first, so on that path the check always passes.
        if (mGameID == queryRoomListRes.body.gameid)
        {
            ClientProto.RoomList sRoomList = queryRoomListRes.body.roomList;
            // 解析sRoomList
            string[] roomIds = sRoomList.roomId.Split(',');
            // The list is rebuilt on every reply, so items bound to the old RoomInfo objects no
            // longer match by reference and get rebound by SetShowContentItem.
            mRoomList = new List<RoomInfo>();
            // Room ids arrive as comma-separated tokens where a-b is an inclusive range, e.g.
            // "1,5-7," yields rooms 1, 5, 6 and 7; empty tokens such as the trailing one are
            // skipped.
            for (int i = 0; i < roomIds.Length; i++)
            {
                if (roomIds[i] == null || roomIds[i] == string.Empty)
                {
                    continue;
                }
                if (roomIds[i].IndexOf("-") >= 0)
                {
                    string[] rooms2 = roomIds[i].Split('-');
                    // Range bounds are parsed as ints and ids rebuilt with ToString, so a token
                    // like 05-06 produces ids 5 and 6, while a single token keeps its text as
                    // written.
                    for (int j = int.Parse(rooms2[0]); j <= int.Parse(rooms2[1]); j++)
                    {
                        RoomInfo room = new RoomInfo();
                        room.roomId = j.ToString();
                        mRoomList.Add(room);
                    }
                }
                else
                {
                    RoomInfo room = new RoomInfo();
                    room.roomId = roomIds[i]+"";
                    mRoomList.Add(room);
                }
            }

            // 目前只有一个类型1,需要改变就重新写
            roomIds = sRoomList.fastRoom.Split(',');
            // Fast rooms use the same token syntax; SetFast only marks rooms already in mRoomList,
            // so ids absent from roomId are ignored.
            for (int i = 0; i < roomIds.Length; i++)
            {
                if (roomIds[i] == null || roomIds[i] == string.Empty)
                {
                    continue;
                }
                if (roomIds[i].IndexOf("-") >= 0)
                {
                    string[] rooms2 = roomIds[i].Split('-');
                    for (int j = int.Parse(rooms2[0]); j <= int.Parse(rooms2[1]); j++)
                    {
                        SetFast(j.ToString());
                    }
                }
                else
                {
                    SetFast(roomIds[i]);
                }
            }

            // The array index is the max member count itself: element 4 holding "10-12" gives
            // rooms 10, 11 and 12 a maxmember of 4.
            for (int i = 0; i < sRoomList.maxMemberRoomId.Length; i++)
            {
                string[] roomidList = sRoomList.maxMemberRoomId[i].Split(',');
                for (int j = 0; j < roomidList.Length; j++)
                {
                    if (roomidList[j] == null || roomidList[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomidList[j].IndexOf("-") >= 0)
                    {
                        string[] rooms2 = roomidList[j].Split('-');
                        for (int k = int.Parse(rooms2[0]); k <= int.Parse(rooms2[1]); k++)
                        {
                            SetMaxMember(k.ToString(), i);
                        }
                    }
                    else
                    {
                        SetMaxMember(roomidList[j], i);
                    }
                }
            }

            // Player counts are applied after the room entries exist, since SetCurMember only
            // updates rooms already in the list.
            SetRoomListsCurMember(queryRoomListRes.body.playerCount);

            // Each minMax entry pairs a room token list with one min and max coin value; a room
            // named in several entries keeps the values from the last one.
            for (int i = 0; i < queryRoomListRes.body.roomList.minMax.Length; i++)
            {
                roomIds = queryRoomListRes.body.roomList.minMax[i].room.Split(',');
                for (int j = 0; j < roomIds.Length; j++)
                {
                    if (roomIds[j] == null || roomIds[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomIds[j].IndexOf("-") >= 0)
                    {
                        string[] rooms2 = roomIds[j].Split('-');
                        for (int k = int.Parse(rooms2[0]); k <= int.Parse(rooms2[1]); k++)
                        {
                            SetMinMaxCoin(k.ToString(), queryRoomListRes.body.roomList.minMax[i].min, queryRoomListRes.body.roomList.minMax[i].max);
                        }
                    }
                    else
                    {
                        SetMinMaxCoin(roomIds[j], queryRoomListRes.body.roomList.minMax[i].min, queryRoomListRes.body.roomList.minMax[i].max);
                    }
                }
            }

            // Blind entries work the same way and supply the small blind used by the chip sorts.
            for (int i = 0; i < queryRoomListRes.body.roomList.blind.Length; i++)
            {
                roomIds = queryRoomListRes.body.roomList.blind[i].room.Split(',');
                for (int j = 0; j < roomIds.Length; j++)
                {
                    if (roomIds[j] == null || roomIds[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomIds[j].IndexOf("-") >= 0)
                    {
                        string[] rooms2 = roomIds[j].Split('-');
                        for (int k = int.Parse(rooms2[0]); k <= int.Parse(rooms2[1]); k++)
                        {
                            SetBlindCoin(k.ToString(), queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                        }
                    }
                    else
                    {
                        SetBlindCoin(roomIds[j], queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                    }
                }
            }


        }
    }

    private void SetRoomListsCurMember(RoomPlayerCount playerCount)
    {
        // count is a comma list of player counts for consecutive room ids from startRoomId: start
        // "100" with "3,,5" sets room 100 to 3, 101 to 0 and 102 to 5.
        string[] counts = playerCount.count.Split(',');
        int startRoomId = int.Parse(playerCount.startRoomId);
        // The loop covers counts.Length ids only, so rooms past the end of the list keep their
        // previous count.
        for (int i = int.Parse(playerCount.startRoomId); i < int.Parse(playerCount.startRoomId) + counts.Length; i++)
        {
            if (counts[i - startRoomId] == null || counts[i - startRoomId] == string.Empty)
            {
                SetCurMember("" + (i), 0);
            }
            else
            {
                SetCurMember("" + (i), int.Parse(counts[i - startRoomId]));
            }
        }
    }

    private void SetMinMaxCoin(string roomId, long min, long max)
    {
        // Linear search by string id; the first matching room is updated and ids not in mRoomList
        // are skipped without notice.
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].minCoin = min;
                mRoomList[i].maxCoin = max;
                return;
            }
        }
    }
    /// <summary>
    /// Same lookup as SetMinMaxCoin; smallBlind feeds the JETTON sorts.
    /// </summary>
    private void SetBlindCoin(string roomId, int small, int big)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].smallBlind = small;
                mRoomList[i].bigBlind = big;
                return;
            }
        }
    }

    /// <summary>
    /// Only ever sets isFast to true; a room goes back to false only when MakeRoomListData builds a
    /// fresh list.
    /// </summary>
    private void SetFast(string roomId)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].isFast = true;
                return;
            }
        }
    }

    /// <summary>
    /// maxMember is the index of the maxMemberRoomId entry that named the room.
    /// </summary>
    private void SetMaxMember(string roomId, int maxMember)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].maxmember = maxMember;
                return;
            }
        }
    }

    /// <summary>
    /// Unlike the other setters it checks mRoomList for null, since a player count push can arrive
    /// after HandleRoomTapEvent has cleared the list.
    /// </summary>
    private void SetCurMember(string roomId, int curMember)
    {
        if (mRoomList != null)
        {
            for (int i = 0; i < mRoomList.Count; i++)
            {
                if (mRoomList[i].roomId == roomId)
                {
                    mRoomList[i].curMember = curMember;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 设置正常显示
    /// </summary>
    /// <param name="iSordType"></param>
    private void SetData(int iSordType)
    {
        //显示排序按钮
        mNowSortType = iSordType;
        UpdateButtonAndArrow();
        // The cache is rebuilt from mRoomList on every call, so search and sort always start from
        // the full list.
        mRoomListCache.Clear();
        if(mRoomList != null)
        {
            for (int i = 0; i < mRoomList.Count; i++)
            {
                bool isNeedAdd = false;
                // -1 means no search; otherwise a room matches when its id ends with the searched
                // number, e.g. 5 matches 5, 15 and 205.
                if (mNowSearchRoomNumber == -1)
                {
                    isNeedAdd = true;
                }
                else
                {
                    if (mRoomList[i].roomId.EndsWith(mNowSearchRoomNumber.ToString()))
                    {
                        isNeedAdd = true;
                    }
                }
                if (isNeedAdd)
                {
                    mRoomListCache.Add(mRoomList[i]);
                }
            }
            SortRoomListCache();

            if(gameObject.name.ToLower().EndsWith("h"))
            {
                // Horizontal layout: two rows, one 300-wide column per pair, so 7 rooms need 4
                // columns and a width of 1200.
                mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2((mRoomListCache.Count / 2 + mRoomListCache.Count % 2) * 300, mTableRootObj.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                var tableSize = mTableRootObj.GetComponent<RectTransform>().sizeDelta;
                // Vertical layout: two rooms per 203-high row, so 7 rooms need 4 rows and a height
                // of 812.
                tableSize.y = (mRoomListCache.Count / 2 + mRoomListCache.Count % 2) * 203;
                mTableRootObj.GetComponent<RectTransform>().sizeDelta = tableSize;
            }
            // Moves the content back to its start so the new order shows from the first room.
            mTableRootObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            // Hides every pooled item so none keeps a room from the previous list or order before
            // the window is rebound.
            for (int i = 0; i < mItemCache.Length; i++)
            {
                mItemCache[i].gameObject.SetActive(false);
            }
            SetShowContentItem();
        }
        else
        {
            Debug.Log("roomList is null");
        }
    }

    // 根据区域进行item的显示与隐藏
    public void SetShowContentItem()
    {
        // l r是item的起始下标
        int l = 0;
        // The window starts at the content offset divided by the cell size, minus 2 columns or
        // rows as a margin before the view.
        if (gameObject.name.ToLower().EndsWith("h"))
        {
            l = (int)(-mTableRootObj.transform.localPosition.x) / 300 - 2;
        }
        else
        {
            l = (int)(mTableRootObj.GetComponent<RectTransform>().anchoredPosition.y) / 203 - 2;
        }
        // Doubling turns a column or row index into a room index, since each holds two rooms.
        l *= 2;

        // The window spans 14 rooms, seven columns or rows; e.g. a horizontal offset of -900 gives
        // 3 - 2 = 1, so l = 2 and r = 16.
        int r = l + 14;
        for (int i = 0; i < mItemCache.Length; i++)
        {
            // Items whose room falls outside [l, r) are hidden; IndexOf matches by reference
            // because RoomInfo does not override Equals.
            if (mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo) < l || mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo) >= r)
            {
                mItemCache[i].gameObject.SetActive(false);
            }
        }
        UIRoomDuominoPageItem item = null;
        RoomInfo roomInfoObj = null;
        // A negative l, near the start of the content, is clamped to 0.
        for (int i = l >= 0 ? l : 0; i < mRoomListCache.Count && i < r; i++)
        {
            roomInfoObj = mRoomListCache[i];
            bool isExit = false;
            for (int j = 0; j < mItemCache.Length; j++)
            {
                // An active item already bound to this same RoomInfo object keeps its place, so
                // scrolling only binds rooms entering the window.
                if (mItemCache[j].gameObject.activeSelf && mItemCache[j].mFixRoomInfo.Equals(roomInfoObj))
                {
                    isExit = true;
                }
            }

            // 完成数据的充
            if (!isExit)
            {
                item = null;
                // Takes the first inactive pooled item; if the pool is used up the room stays
                // unshown until an item is freed.
                for (int j = 0; j < mItemCache.Length; j++)
                {
                    if (!mItemCache[j].gameObject.activeSelf)
                    {
                        item = mItemCache[j];
                        break;
                    }
                }
                // 位置和重载
                if (item != null)
                {
                    item.gameObject.name = roomInfoObj.roomId;
                    item.gameObject.SetActive(true);
                    Vector2 pos = Vector2.zero;
                    if (gameObject.name.ToLower().EndsWith("h"))
                    {
                        // Horizontal: room i goes to column i / 2, even i on the top row; room 5
                        // lands at x 750, y -305.
                        pos.x = (i / 2) * 300 + 150;
                        pos.y = (i % 2 == 0) ? -101 : -305;
                    }
                    else
                    {
                        // Vertical: even i on the left, odd on the right, in row i / 2; room 5
                        // lands at x 450, y -507.
                        pos.x = (i % 2 == 0) ? 150 : 450;
                        pos.y = -((i / 2) * 203 + 101);
                    }
                    item.GetComponent<RectTransform>().anchoredPosition = pos;
                    item.SetDisplay(mGameID, roomInfoObj);
                }
            }
        }
    } 

    private void HandleJackpotAndPlayerCountPushEvent(int iEventID, object args)
    {
        EventArgs_PlayerCountAndJackPot eventParam = (EventArgs_PlayerCountAndJackPot)args;
        ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT UINotify = eventParam.mPlayerCountAndJackpotPushRes;
        long jacketCoin = UINotify.body.jackpotCoin;
        // The jackpot value is capped at 999999999 before it is formatted with thousands
        // separators.
        if (jacketCoin > 999999999)
        {
            jacketCoin = 999999999;
        }
        string showCoin = MoneyConvert.GetThousandsSeparator(jacketCoin);
        string showName = UINotify.body.jackpotName;
        mJackpotNameText.text = showName;
        mJackpotVlaueText.text = showCoin;
        // The push carries player counts in the same start-id format as a room list reply; they
        // are written into mRoomList and then redrawn on the visible items.
        SetRoomListsCurMember(UINotify.body.roomList);
        SetPlayerCount();
    }

    private void HandleQueryRoomListEvent(int iEventID, object args)
    {
        EventArgs_QueryRoomList eventParam = (EventArgs_QueryRoomList)args;
        ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes = eventParam.mQueryRoomListRes;
        // A non-empty willShowMessage is shown in an OK box: a numeric value is treated as an
        // enLanguage key and localized, and any other text is shown as it is.
        if (queryRoomListRes.body.willShowMessage != null && queryRoomListRes.body.willShowMessage.Length > 0)
        {
            int willShow = 0;
            string showMsg = string.Empty;
            if (int.TryParse(queryRoomListRes.body.willShowMessage, out willShow))
            {
                showMsg = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)willShow);
            }
            else
            {
                showMsg = queryRoomListRes.body.willShowMessage;
            }
            if (showMsg != null && showMsg != string.Empty)
            {
                GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX);
                if (messageBoxObj != null)
                {
                    UIMessageBoxPage script = messageBoxObj.GetComponent<UIMessageBoxPage>();
                    if (script != null)
                    {
                        script.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), showMsg, HandleMessageBoxEvent);
                    }
                }
            }

        }

        // Takes the game id from the reply, so a reply always counts as belonging to this page.
        mGameID = eventParam.mQueryRoomListRes.body.gameid;
        MakeRoomListData(queryRoomListRes);
        
        if (mRoomList != null)
        {
            //显示tap,根据包房间里的房间类型
            SetTapBar(queryRoomListRes.body.roomType - 2);
            // Tab index and room type differ by 2, the inverse of SelectRoomTap, so a reply for
            // type 3 highlights tab 1; this also replaces the -8 set by OpenRoomPage.
            mNowRoomType = queryRoomListRes.body.roomType;
            
            // Each reply is shown sorted by player count, most first, whatever sort was active
            // before.
            SetData(UIRoomDuominoPage.TYPE_SORT_PLAYER_DOWN);

            bool isHaveJackpot = queryRoomListRes.body.haveJackpot;
            long jackPotCoin = queryRoomListRes.body.jackpotCoin;
            string jackPotName = queryRoomListRes.body.jackpotName;
            // Without a jackpot the labels get a fixed name and value string.
            if (isHaveJackpot)
            {
                mJackpotNameText.text = jackPotName;
                mJackpotVlaueText.text = MoneyConvert.GetThousandsSeparator(jackPotCoin);
            }
            else
            {
                mJackpotNameText.text = "Jack Captain";
                mJackpotVlaueText.text = "888,888,888";
            }
            // Scrolls back to the start of the horizontal range.
            mTableScroll.horizontalNormalizedPosition = 0;
            // Also stores the player's coin total carried by the reply.
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(queryRoomListRes.body.allCoin);
            // EVENT_CMD_CHANGE_HEAD_CHIPS is raised only after a list has loaded and been shown.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
        }
        else
        {
            Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
        }
    }
    /// <summary>
    /// 提示信息的关闭响应事件
    /// </summary>
    /// <param name="eType"></param>
    void HandleMessageBoxEvent(enBoxType eType)
    {
        // Closes the message box whatever button type is reported.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    // 返回主界面
    void HandleHomeEvent()
    {
        Debug.Log("返回主界面");

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        // Unsubscribes before closing so no room list or jackpot event reaches this page after it
        // leaves; whichever lobby, horizontal or vertical, is present is asked to close the room
        // page.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }
        if (UILobby.GetInstance() != null)
        {
            UILobby.GetInstance().CloseRoomPage();
        }
        if (UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().CloseRoomPage();
        }
    }
    // 快速开始
    void HandleQuickStartEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("快速开始");
        // Opens the quick seat page for the current game; nothing more happens if the page or its
        // script is not found.
        GameObject quickSeatObj = UGUITools.Push(UGUITools.S_QUICKSEATPAGE);
        if (quickSeatObj != null)
        {
            UIQuickSeatPage script = quickSeatObj.GetComponent<UIQuickSeatPage>();
            if (script != null)
            {
                script.OpenQuickSeatPage(mGameID);
            }
        }
    }
    
    // 商店
    void HandleCashierEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Builds whose identifier is not the live id, and Windows players, get the generic bank
        // page, whose script is chosen by IsBankRequireRule; the live build on other platforms
        // uses the Gartaro bank page.
        Debug.Log("现金兑换");
        // 当前游戏时热更新的包并且不是wlunix
        if (!Application.identifier.Equals(LoginManager.NORMAL_APP_LIVE_ID) || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject bankObj = UGUITools.Push(UGUITools.S_BANKPAGE);
            if (bankObj != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical verticalScript = bankObj.GetComponent<UIBankPageForVertical>();
                    if (verticalScript != null)
                    {
                        verticalScript.OpenBankPage(false,true, string.Empty);
                    }
                }
                else
                {
                    UIBankPage script = bankObj.GetComponent<UIBankPage>();
                    if (script != null)
                    {
                        script.OpenBankPage(false, true, string.Empty);
                    }
                }
            }
        }
        else
        {
            GameObject bankObj = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO);
            if (bankObj != null)
            {
                UIBankGartaroPage script = bankObj.GetComponent<UIBankGartaroPage>();
                if (script != null)
                {
                    script.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }
    
    /// <summary>
    /// Turns a click on a sort key into the next sort type: clicking the key that is already
    /// ascending switches to descending, and any other state starts ascending. ID differs: from
    /// NORMAL, which shares ID_UP's order, the first click goes straight to ID_DOWN.
    /// </summary>
    private int GetNowType(int iWishType)
    {
        if (iWishType == UIRoomDuominoPage.TYPE_SORT_ID_UP)
        {
            if (mNowSortType == iWishType || mNowSortType == TYPE_SORT_NORMAL)
            {
                return UIRoomDuominoPage.TYPE_SORT_ID_DOWN;
            }
        }
        else if (iWishType == UIRoomDuominoPage.TYPE_SORT_JETTON_UP)
        {
            if (mNowSortType == iWishType)
            {
                return UIRoomDuominoPage.TYPE_SORT_JETTON_DOWN;
            }
        }
        else if (iWishType == UIRoomDuominoPage.TYPE_SORT_PLAYER_UP)
        {
            if (mNowSortType == iWishType)
            {
                return UIRoomDuominoPage.TYPE_SORT_PLAYER_DOWN;
            }
        }
        return iWishType;
    }

    void HandleIDSortButtonClick()
    {
        HandleIDSortEvent();
        try
        {
            // Mirrors the click to the sibling at index 1 - index, so pages at sibling 0 and 1
            // forward to each other; any exception, such as no sibling at that index, is only
            // logged. Each page computes the next type from its own state.
            int index = transform.GetSiblingIndex();
            transform.parent.GetChild((1 - index)).SendMessage("HandleIDSortEvent");
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(GameConfig.GetColorContent(11, "send message to another script is error " + e.Message));
        }
    }

    void HandleChipsSortButtonClick()
    {
        HandleChipsSortEvent();
        try
        {
            int index = transform.GetSiblingIndex();
            // Same forwarding to the sibling page as the ID sort.
            transform.parent.GetChild((1 - index)).SendMessage("HandleChipsSortEvent");
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(GameConfig.GetColorContent(11, "send message to another script is error " + e.Message));    
        }
    }

    void HandleHumanCountSortButtonClick()
    {
        HandleHumanCountSortEvent();
        try
        {
            int index = transform.GetSiblingIndex();
            // Same forwarding to the sibling page as the ID sort.
            transform.parent.GetChild((1 - index)).SendMessage("HandleHumanCountSortEvent");
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(GameConfig.GetColorContent(11, "send message to another script is error " + e.Message));
        }
    }

    void HandleIDSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        int nowType = GetNowType(UIRoomDuominoPage.TYPE_SORT_ID_UP);
        // While a tab request is pending mRoomList is null, so the click only plays the sound and
        // logs.
        if (mRoomList != null)
        {
            SetData(nowType);
        }
        Debug.Log("ID排序");
    }

    void HandleChipsSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        int nowType = GetNowType(UIRoomDuominoPage.TYPE_SORT_JETTON_UP);
        if (mRoomList != null)
        {
            SetData(nowType);
        }
        Debug.Log("砝码排序");
    }

    void HandleHumanCountSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        int nowType = GetNowType(UIRoomDuominoPage.TYPE_SORT_PLAYER_UP);
        if (mRoomList != null)
        {
            SetData(nowType);
        }
        Debug.Log("人数排序");
    }
    // 重新请求付费房间
    void HandleRoomTapEvent(GameObject obj,PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The tab's GameObject name must be its numeric index; int.Parse throws on anything else.
        int iIndex = int.Parse(obj.name);
        SetTapBar(iIndex);

        // 排序恢复到未排序状态
        mNowSortType = UIRoomDuominoPage.TYPE_SORT_NORMAL;

        // Clearing the list makes sort and search clicks do nothing until the new reply arrives;
        // that reply then applies PLAYER_DOWN, replacing the NORMAL set above.
        mRoomList = null;
        mNowRoomType = iIndex + 2;
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(mGameID, iIndex + 2);
    }
    /// <summary>
    /// 添加或者删除搜索到的房间类型(不影响排序)
    /// </summary>
    private void SearchRoom()
    {
        // Ignored until a list is loaded; empty, non-numeric or negative text all clear the filter
        // to -1, and the current sort is kept.
        if (mRoomList != null)
        {
            string searchText = mSearchInputField.text;
            int number = -1;
            if (searchText == null || searchText == string.Empty)
            {
                number = -1;
            }
            else if (!int.TryParse(searchText, out number))
            {
                number = -1;
            }
            if (number < 0)
            {
                number = -1;
            }
            // Leading zeros are lost by parsing, so "05" searches for ids ending in 5.
            mNowSearchRoomNumber = number;
            SetData(mNowSortType);
        }
    }
}
