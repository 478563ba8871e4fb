/*
 * Shows the room list for one game and one room tier, and keeps two sibling copies of the page in
 * step. Opening the page or clicking a tab sends a room-list query through LobbyManager. The reply
 * arrives as a global event and is expanded from compact comma-and-range id strings into RoomInfo
 * records in mRoomList. SetData then filters those records by the search number, sorts them into
 * mRoomListCache and sizes the scroll content. Each frame, Update polls the search field, sends a
 * jackpot and player-count query on a timer, and recycles the pooled item views so only rooms near
 * the scroll position are shown. A name ending in "h" picks a two-row horizontal grid; any other
 * name picks a two-column vertical grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class UIRoomPage : MonoBehaviour
{
    /// <summary>
    /// Sort modes come in ascending and descending pairs. NORMAL and ID_UP both keep mRoomList's
    /// own order, so they look the same in the list and in the header arrows.
    /// </summary>
    public const int TYPE_SORT_NORMAL = 0;
    public const int TYPE_SORT_ID_UP = 1;
    public const int TYPE_SORT_ID_DOWN = 2;
    public const int TYPE_SORT_JETTON_UP = 3;
    public const int TYPE_SORT_JETTON_DOWN = 4;
    public const int TYPE_SORT_PLAYER_UP = 5;
    public const int TYPE_SORT_PLAYER_DOWN = 6;

    /// <summary>
    /// A value of -1 means no filter. Otherwise only rooms whose id string ends with this number's
    /// decimal digits are kept. For example, 5 keeps "5", "15" and "105" but not "51".
    /// </summary>
    private int mNowSearchRoomNumber = -1;
    #region "SerializeFeild"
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
    [SerializeField]
    private Button[] mRoomTapArray;
    [SerializeField]
    private GameObject mTableItemObj;
    [SerializeField]
    private GameObject mTableRootObj;
    [SerializeField]
    private ScrollRect mTableScroll;
    [SerializeField]
    private Scrollbar mTableScrollBar;
    [SerializeField]
    private Text mJackpotNameText;
    [SerializeField]
    private Text mJackpotVlaueText;
    [SerializeField]
    private InputField mSearchInputField;
    #endregion

    private GameObject mEscapeMessageBox;
    /// <summary>
    /// Holds one of the TYPE_SORT_* values. SortRoomListCache, UpdateButtonAndArrow and GetNowType
    /// all read it.
    /// </summary>
    private int mNowSortType;
    /// <summary>
    /// Holds every room of the current tier in the order MakeRoomListData built it. It is set to
    /// null when a tab is clicked, and stays null until the next reply is parsed. While it is null,
    /// searching and sorting do nothing.
    /// </summary>
    private List<RoomInfo> mRoomList;

    /// <summary>
    /// Holds the filtered and sorted view of mRoomList. A room's index here sets its grid position
    /// and decides whether it falls inside the visible window.
    /// </summary>
    private List<RoomInfo> mRoomListCache = new List<RoomInfo>();

    [SerializeField]
    public UIRoomPageItem[] mItemCache;
    /// <summary>
    /// Holds the absolute room type, which is the tab index plus enRoomType_Smallest, not the tab
    /// index itself.
    /// </summary>
    private int mNowRoomType = (int)ClientProto.enRoomType.enRoomType_Smallest;

    /// <summary>
    /// Time.time value after which Update may send the next jackpot and player-count query.
    /// </summary>
    private float mNextQueryJeackPotTime;
    private string mGameID;
    #region "UnityEvents"
    void Start()
    {
        // Each handler is removed before it is added, so this component does not end up subscribed
        // twice to the same event.
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        // The cashier button ends up visible if either GetIsShowCashier or IsShowStore is true.
        // IsShowStore can only turn it on, never hide it.
        if(LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
        }

        if(LMMonoSingleton<LoginManager>.GetInstance().IsShowStore)
        {
            mCashierButton.gameObject.SetActive(true);
        }

        Debug.LogError("start");
    }

    private void Update()
    {
        // The search field is polled every 10th frame instead of using a change callback.
        // SearchRoom only rebuilds the list when the parsed number differs from the last one.
        if (Time.frameCount % 10 == 0)
        {
            SearchRoom();
        }
        // Only the landscape copy requests jackpot and player counts, once every 10 seconds, and
        // only for tiers at or above enRoomType_Smallest. This avoids sending the request twice, once
        // from each page copy.
        if (this.gameObject.name.EndsWith("H") && Time.time > mNextQueryJeackPotTime
            && mNowRoomType >= (int)ClientProto.enRoomType.enRoomType_Smallest)
        {
            // The deadline moves forward before the request is sent, so the next request comes at
            // least 10 seconds later no matter when the reply arrives.
            mNextQueryJeackPotTime = Time.time + 10;
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryPlayerCountAndJackPot(mGameID, (ClientProto.enRoomType)mNowRoomType);
        }
        // Runs every frame so the set of active items follows the scroll position as the content
        // moves.
        SetShowContentItem();
    }
    #endregion

    #region "MonoBaseEvents"
    public void OpenRoomPage(string strGameID, int roomTypeIndex)
    {
        // All sort arrows stay hidden until a room list arrives and SetData shows the arrow for
        // the active sort.
        mRoomIDSortArrow.gameObject.SetActive(false);
        mRoomChipsSortArrow.gameObject.SetActive(false);
        mRoomHumanSortArrow.gameObject.SetActive(false);

        // Pushing the first jackpot query 10 seconds out avoids a separate query right after
        // opening, since the room-list reply already carries jackpot data that
        // HandleQueryRoomListEvent displays.
        mNextQueryJeackPotTime = Time.time + 10;
        mGameID = strGameID;
        SelectRoomTap(strGameID, roomTypeIndex);
        // Quick-seat info is requested only while LobbyManager holds none, so reopening the page
        // does not ask for it again.
        if (LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo == null)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryQuickSeatInfo(strGameID);
        }

    }
    void OnDestroy()
    {
        // Unsubscribes only when GetInstanceWithoutCreate returns an instance, unlike Start, which
        // calls GetInstance.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }
        mHomeButton = null;
        mQuickStartButton = null;
        mCashierButton = null ;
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
    void OnEnable()
    {
        // Every listener added here is removed with the same delegate in OnDisable, so disabling
        // and re-enabling the page does not stack duplicate click handlers.
        this.mHomeButton.onClick.AddListener(HandleHomeEvent);
        this.mQuickStartButton.onClick.AddListener(HandleQuickStartEvent);
        this.mCashierButton.onClick.AddListener(HandleCashierEvent);
        this.mRoomIDSortButton.onClick.AddListener(HandleIDSortButtonClick);
        this.mRoomChipsSortButton.onClick.AddListener(HandleChipsSortButtonClick);
        this.mRoomHumanCountSortButton.onClick.AddListener(HandleHumanCountSortButtonClick);

        for (int i = 0; i < mRoomTapArray.Length; ++i)
        {
            // Tab clicks go through EventTriggerListener instead of Button.onClick, so the handler
            // receives the clicked GameObject and reads the tab index from its name.
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
        }
    }
    void OnDisable()
    {
        this.mHomeButton.onClick.RemoveListener(HandleHomeEvent);
        this.mQuickStartButton.onClick.RemoveListener(HandleQuickStartEvent);
        this.mCashierButton.onClick.RemoveListener(HandleCashierEvent);
        this.mRoomIDSortButton.onClick.RemoveListener(HandleIDSortButtonClick);
        this.mRoomChipsSortButton.onClick.RemoveListener(HandleChipsSortButtonClick);
        this.mRoomHumanCountSortButton.onClick.RemoveListener(HandleHumanCountSortButtonClick);

        for (int i = 0; i < mRoomTapArray.Length; ++i)
        {
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick -= HandleRoomTapEvent;
        }
    }
    #endregion

    #region "Self-Implement"
    private void SelectRoomTap(string strGameID, int iIndex)
    {
        // An index past the last tab is ignored, so no query is sent and the tab bar is left as it
        // was. For example, index 2 selects room type enRoomType_Smallest + 2 and queries that
        // tier.
        if (iIndex >= mRoomTapArray.Length)
        {
            return;
        }
        SetTapBar(iIndex);
        mNowRoomType = iIndex + (int)ClientProto.enRoomType.enRoomType_Smallest;
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, iIndex + (int)ClientProto.enRoomType.enRoomType_Smallest);
    }
    private void SetTapBar(int iIndex)
    {
        GameObject objImage;
        // First resets every tab to the unselected look, with its image hidden and text black.
        // Then it highlights only the chosen tab. A negative index is clamped so tab 0 is
        // highlighted.
        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            objImage = mRoomTapArray[i].transform.Find("Image").gameObject;
            if (objImage != null)
            {
                objImage.SetActive(false);
            }
            Transform t = mRoomTapArray[i].transform.Find("Text");
            if (t != null)
            {
                Text strText = t.GetComponent<Text>();
                if (strText != null)
                {
                    strText.color = Color.black;
                }
            }
        }
        objImage = mRoomTapArray[(iIndex < 0 ? 0 : iIndex)].transform.Find("Image").gameObject;
        if (objImage != null)
        {
            objImage.SetActive(true);
        }
        objImage = mRoomTapArray[(iIndex < 0 ? 0 : iIndex)].transform.Find("Text").gameObject;
        if (objImage != null)
        {
            Text strText = objImage.GetComponent<Text>();
            if (strText != null)
            {
                strText.color = Color.white;
            }
        }
    }
    private void SortRoomListCache()
    {
        // mRoomListCache is rebuilt from mRoomList before every call, so leaving ID_UP unsorted
        // shows the build order. Ranges in the id string expand in ascending order. Every
        // comparator parses roomId as an int and breaks ties by ascending id. For example, with
        // rooms {id 3, blind 50}, {id 1, blind 50} and {id 2, blind 20}, JETTON_DOWN gives 1, 3,
        // 2.
        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {/*正序不动*/}
        else if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomListCache.Sort(delegate (RoomInfo a, RoomInfo b) {
                return int.Parse(b.roomId) - int.Parse(a.roomId);
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)
        {
            mRoomListCache.Sort(delegate (RoomInfo a, RoomInfo b) {
                if (a.smallBlind == b.smallBlind)
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                return a.smallBlind - b.smallBlind;
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomListCache.Sort(delegate (RoomInfo a, RoomInfo b) {
                if (a.smallBlind == b.smallBlind)
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                return b.smallBlind - a.smallBlind;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            mRoomListCache.Sort(delegate (RoomInfo a, RoomInfo b) {
                if (a.curMember == b.curMember)
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                return a.curMember - b.curMember;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomListCache.Sort(delegate (RoomInfo a, RoomInfo b) {
                if (a.curMember == b.curMember)
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                return b.curMember - a.curMember;
            });
        }
    }
    /// <summary>
    /// 显示排序按钮
    /// </summary>
    private void UpdateButtonAndArrow()
    {
        // Both ColorBlocks copy the ID button's block and differ only in normalColor. The active
        // column's button gets the full color and the others get the gray color. Only the active
        // column's arrow is shown: rotation 0 means ascending, and 180 degrees about X flips it
        // for descending.
        ColorBlock colorSelect = new ColorBlock();
        colorSelect = mRoomIDSortButton.colors;
        colorSelect.normalColor = mOrderButtonNormalColor;
        ColorBlock colorNonSelect = new ColorBlock();
        colorNonSelect = mRoomIDSortButton.colors;
        colorNonSelect.normalColor = mOrderButtonGrayColor;

        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {
            mRoomIDSortButton.colors = colorSelect;
            mRoomChipsSortButton.colors = colorNonSelect;
            mRoomHumanCountSortButton.colors = colorNonSelect;
            mRoomIDSortArrow.gameObject.SetActive(true);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(false);
            mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomIDSortButton.colors = colorSelect;
            mRoomChipsSortButton.colors = colorNonSelect;
            mRoomHumanCountSortButton.colors = colorNonSelect;
            mRoomIDSortArrow.gameObject.SetActive(true);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(false);
            mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(new Vector3(180, 0, 0));
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)
        {
            mRoomIDSortButton.colors = colorNonSelect;
            mRoomChipsSortButton.colors = colorSelect;
            mRoomHumanCountSortButton.colors = colorNonSelect;
            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomIDSortButton.colors = colorNonSelect;
            mRoomChipsSortButton.colors = colorSelect;
            mRoomHumanCountSortButton.colors = colorNonSelect;
            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(new Vector3(180, 0, 0));
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            mRoomIDSortButton.colors = colorNonSelect;
            mRoomChipsSortButton.colors = colorNonSelect;
            mRoomHumanCountSortButton.colors = colorSelect;
            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomIDSortButton.colors = colorNonSelect;
            mRoomChipsSortButton.colors = colorNonSelect;
            mRoomHumanCountSortButton.colors = colorSelect;
            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(new Vector3(180, 0, 0));
        }
    }
    /// <summary>
    /// 依据要求更新人数
    /// </summary>
    private void SetPlayerCount()
    {
        // Only items currently shown are refreshed. SetRoomListsCurMember has already written the
        // counts into the RoomInfo objects that mRoomList holds.
        for (int i = 0; i < mItemCache.Length; ++i)
        {
            if (mItemCache[i].gameObject.activeSelf)
            {
                mItemCache[i].SetPlayerCount();
            }
        }
    }
    /// <summary>
    /// 依效能将房间资料拆分成list。增快资料索引的速度
    /// </summary>
    /// <param name="queryRoomListRes"></param>
    private void MakeRoomListData(ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes)
    {
        // A reply for a different game is ignored and the current list is kept. Every id field
        // uses the same syntax: comma-separated tokens, where each token is one id or an inclusive
        // range "a-b". For example, "1-3,7" expands to rooms 1, 2, 3 and 7.
        if (this.mGameID == queryRoomListRes.body.gameid)
        {
            ClientProto.RoomList roomList = queryRoomListRes.body.roomList;
            if (roomList == null)
            {
                return;
            }
            if (roomList.roomId == null)
            {
                return;
            }

            string[] aryRoomList = roomList.roomId.Split(',');

            // A new list replaces the old one. Items still showing old RoomInfo objects no longer
            // match anything in the rebuilt cache, because matching is by reference.
            mRoomList = new List<RoomInfo>();
            for (int i = 0; i < aryRoomList.Length; ++i)
            {
                if (aryRoomList[i] == null || aryRoomList[i] == string.Empty)
                    continue;
                // A range includes both ends. If the start is greater than the end, the loop adds
                // nothing.
                if (aryRoomList[i].IndexOf("-") >= 0)
                {
                    string[] s = aryRoomList[i].Split('-');
                    for (int j = int.Parse(s[0]); j <= int.Parse(s[1]); j++)
                    {
                        RoomInfo roomInfo = new RoomInfo();
                        roomInfo.roomId = j.ToString();
                        mRoomList.Add(roomInfo);
                    }
                }
                else
                {
                    RoomInfo roomInfo = new RoomInfo();
                    roomInfo.roomId = aryRoomList[i].ToString();
                    mRoomList.Add(roomInfo);
                }
            }
            // Fast-room ids only flag rooms already created from roomId. An id that is not in
            // mRoomList is silently skipped by SetFast.
            aryRoomList = roomList.fastRoom.Split(',');
            for (int i = 0; i < aryRoomList.Length; ++i)
            {
                if (aryRoomList[i] == null || aryRoomList[i] == string.Empty)
                    continue;
                if (aryRoomList[i].IndexOf("-") >= 0)
                {
                    string[] s = aryRoomList[i].Split('-');
                    for (int j = int.Parse(s[0]); j <= int.Parse(s[1]); j++)
                    {
                        SetFast(j.ToString());
                    }
                }
                else
                {
                    SetFast(aryRoomList[i]);
                }
            }

            // The array index is the member limit itself. For example, maxMemberRoomId[6] = "1-4"
            // gives rooms 1 to 4 a maxmember of 6.
            for (int j = 0; j < roomList.maxMemberRoomId.Length; j++)
            {
                string[] szmaxMemberRoom = roomList.maxMemberRoomId[j].Split(',');
                for (int i = 0; i < szmaxMemberRoom.Length; ++i)
                {
                    if (szmaxMemberRoom[i] == null || szmaxMemberRoom[i] == string.Empty)
                        continue;
                    if (szmaxMemberRoom[i].IndexOf("-") >= 0)
                    {
                        string[] s = szmaxMemberRoom[i].Split('-');
                        for (int k = int.Parse(s[0]); k <= int.Parse(s[1]); k++)
                        {
                            SetMaxMember(k.ToString(), j);
                        }
                    }
                    else
                    {
                        SetMaxMember(szmaxMemberRoom[i], j);
                    }
                }
            }
            // Player counts are applied only after every room record exists, because SetCurMember
            // updates existing entries and never adds new ones.
            SetRoomListsCurMember(queryRoomListRes.body.playerCount);

            // Each minMax entry pairs an id string with one min/max coin pair. The blind entries
            // below follow the same pattern with small/big blinds. A room listed in no entry keeps
            // 0.
            for (int j = 0; j < queryRoomListRes.body.roomList.minMax.Length; j++)
            {
                aryRoomList = queryRoomListRes.body.roomList.minMax[j].room.Split(',');
                for (int i = 0; i < aryRoomList.Length; ++i)
                {
                    if (aryRoomList[i] == null || aryRoomList[i] == string.Empty)
                    {
                        continue;
                    }
                    if (aryRoomList[i].IndexOf("-") >= 0)
                    {
                        string[] s = aryRoomList[i].Split('-');
                        for (int k = int.Parse(s[0]); k <= int.Parse(s[1]); k++)
                        {
                            SetMinMaxCoin(k.ToString(), queryRoomListRes.body.roomList.minMax[j].min,
                                queryRoomListRes.body.roomList.minMax[j].max);
                        }
                    }
                    else
                    {
                        SetMinMaxCoin(aryRoomList[i], queryRoomListRes.body.roomList.minMax[j].min,
                                queryRoomListRes.body.roomList.minMax[j].max);
                    }
                }
            }

            for (int j = 0; j < queryRoomListRes.body.roomList.blind.Length; j++)
            {
                aryRoomList = queryRoomListRes.body.roomList.blind[j].room.Split(',');
                for (int i = 0; i < aryRoomList.Length; ++i)
                {
                    if (aryRoomList[i] == null || aryRoomList[i] == string.Empty)
                    {
                        continue;
                    }
                    if (aryRoomList[i].IndexOf("-") >= 0)
                    {
                        string[] s = aryRoomList[i].Split('-');
                        for (int k = int.Parse(s[0]); k <= int.Parse(s[1]); k++)
                        {
                            SetBlindCoin(k.ToString(),
                                queryRoomListRes.body.roomList.blind[j].small,
                                queryRoomListRes.body.roomList.blind[j].big);
                        }
                    }
                    else
                    {
                        SetBlindCoin(aryRoomList[i],
                                queryRoomListRes.body.roomList.blind[j].small,
                                queryRoomListRes.body.roomList.blind[j].big);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 当有同步新资料时会更新房间玩家人数。不是玩家当前所在的人数
    /// </summary>
    /// <param name="playerCount"></param>
    private void SetRoomListsCurMember(ClientProto.RoomPlayerCount playerCount)
    {
        // count is a positional list that starts at startRoomId. For example, startRoomId "101"
        // with count "3,,5" sets room 101 to 3, 102 to 0 (an empty token) and 103 to 5.
        if (string.IsNullOrEmpty(playerCount.count))
        {
            return;
        }
        string[] szcount = playerCount.count.Split(',');
        int iStartID = int.Parse(playerCount.startRoomId);
        for (int i = int.Parse(playerCount.startRoomId); i < int.Parse(playerCount.startRoomId) + szcount.Length; ++i)
        {
            if (szcount[i - iStartID] == null || szcount[i - iStartID] == string.Empty)
            {
                SetCurMember(i.ToString(), 0);
            }
            else
            {
                SetCurMember(i.ToString(), int.Parse(szcount[i - iStartID]));
            }
        }
    }
    /// <summary>
    /// 设定房间最小最大金币
    /// </summary>
    /// <param name="roomId"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    private void SetMinMaxCoin(string roomId, long min, long max)
    {
        // Linear scan that stops at the first room with a matching id string. Ids are compared as
        // text, so "07" does not match room "7". SetBlindCoin, SetFast and SetMaxMember below
        // follow the same pattern.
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
    /// 设定大小盲注
    /// </summary>
    /// <param name="roomId"></param>
    /// <param name="small"></param>
    /// <param name="big"></param>
    private void SetBlindCoin(string roomId, int small, int big)
    {
        for (int i = 0; i < mRoomList.Count; ++i)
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
    /// 设定快速场
    /// </summary>
    /// <param name="roomId"></param>
    private void SetFast(string roomId)
    {
        for (int i = 0; i < mRoomList.Count; ++i)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].isFast = true;
                return;
            }
        }
    }
    /// <summary>
    /// 设定房间最大人数
    /// </summary>
    /// <param name="roomId"></param>
    /// <param name="maxMember"></param>
    private void SetMaxMember(string roomId, int maxMember)
    {
        for (int i = 0; i < mRoomList.Count; ++i)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].maxmember = maxMember;
                return;
            }
        }
    }
    /// <summary>
    /// 设定房间当前人数
    /// </summary>
    /// <param name="roomId"></param>
    /// <param name="curMember"></param>
    private void SetCurMember(string roomId, int curMember)
    {
        // Unlike the other setters, this one checks for null, because jackpot pushes can arrive
        // between a tab click, which clears mRoomList, and the next room-list reply.
        if (mRoomList == null)
            return;
        for (int i = 0; i < mRoomList.Count; ++i)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].curMember = curMember;
                return;
            }
        }
    }
    private void SetData(int iSordType)
    {
        // The sort type must be stored before UpdateButtonAndArrow and SortRoomListCache run,
        // because both read mNowSortType.
        mNowSortType = iSordType;

        UpdateButtonAndArrow();

        // The cache is refilled from mRoomList in build order every time, so the result of one
        // sort never affects the next.
        mRoomListCache.Clear();

        if (mRoomList != null)
        {
            for (int i = 0; i < mRoomList.Count; i++)
            {
                bool addIn = false;
                if (mNowSearchRoomNumber == -1)
                {
                    addIn = true;
                }
                else if (mRoomList[i].roomId.EndsWith(mNowSearchRoomNumber.ToString()))
                {
                    addIn = true;
                }
                if (addIn)
                {
                    mRoomListCache.Add(mRoomList[i]);
                }
            }
            SortRoomListCache();
            if (this.gameObject.name.ToLower().EndsWith("h"))
            {
                // count / 2 + count % 2 is the number of two-item columns (or rows), rounded up.
                // For example, 7 rooms give 4, so horizontal content is 1200 wide, or vertical
                // content is 812 tall.
                mTableRootObj.GetComponent<RectTransform>().sizeDelta
                    = new Vector2((mRoomListCache.Count / 2 + mRoomListCache.Count % 2) * 300, mTableRootObj.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                Vector2 sd = mTableRootObj.GetComponent<RectTransform>().sizeDelta;
                sd.y = (mRoomListCache.Count / 2 + mRoomListCache.Count % 2) * 203;
                mTableRootObj.GetComponent<RectTransform>().sizeDelta = sd;
            }
            // Scrolls back to the start, and all items are then deactivated so SetShowContentItem
            // reassigns every visible slot from the new order.
            mTableRootObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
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

    public void SetShowContentItem()
    {
        int bIndex = 0;
        if (this.gameObject.name.ToLower().EndsWith("h"))
        {
            // Converts the scroll offset into a first list index. Columns are 300 wide, two items
            // per column, with two columns of margin before the view. For example, x = -1500 gives
            // column 5, minus 2 is 3, so bIndex is 6. The vertical branch does the same with
            // 203-high rows.
            bIndex = ((int)(-mTableRootObj.transform.localPosition.x) / 300 - 2) * 2;
        }
        else
        {
            bIndex = ((int)mTableRootObj.GetComponent<RectTransform>().anchoredPosition.y / 203 - 2) * 2;
        }
        // The window covers 14 items, which is seven columns or rows of two, starting at bIndex.
        int endIndex = bIndex + 14;
        for (int i = 0; i < mItemCache.Length; i++)
        {
            // Items whose room sits outside [bIndex, endIndex) are deactivated, which returns them
            // to the pool for the loop below.
            if(mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo) < bIndex || mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo) >= endIndex)
            {
                mItemCache[i].gameObject.SetActive(false);
            }
        }


        UIRoomPageItem roomItem = null;
        RoomInfo roomInfo = null;
        // bIndex can be negative near the start, so the loop starts at 0 instead.
        for (int i = bIndex < 0 ? 0 : bIndex; i < mRoomListCache.Count && i < endIndex; ++i)
        {
            roomInfo = mRoomListCache[i];
            bool hasNeedItem = false;
            for (int j = 0; j < mItemCache.Length; j++)
            {
                // RoomInfo does not override Equals, so this is a reference check. Only items
                // showing the exact object in the cache count as already showing that room.
                if (mItemCache[j].gameObject.activeSelf && mItemCache[j].mFixRoomInfo.Equals(roomInfo))
                {
                    hasNeedItem = true;
                }
            }
            if (!hasNeedItem)
            {
                roomItem = null;
                for (int j = 0; j < mItemCache.Length; j++)
                {
                    if (!mItemCache[j].gameObject.activeSelf)
                    {
                        roomItem = mItemCache[j];
                        break;
                    }
                }
                // If every pooled item is active, the room gets no item this frame and is tried
                // again on the next Update.
                if (roomItem != null)
                {
                    roomItem.gameObject.name = roomInfo.roomId;

                    roomItem.gameObject.SetActive(true);
                    Vector2 rt = Vector2.zero;
                    if (this.gameObject.name.ToLower().EndsWith("h"))
                    {
                        // In the horizontal grid, the column is i / 2 and the row is picked by
                        // parity. For example, i = 5 gives x = 2 * 300 + 150 = 750 and y = -305.
                        // In the vertical grid, i = 5 gives x = 450 and y = -(2 * 203 + 101) =
                        // -507.
                        rt.x = (i / 2) * 300 + 150;
                        rt.y = (i % 2 == 0 ? -101 : -305);
                    }
                    else
                    {
                        rt.x = (i % 2 == 0 ? 150 : 450);
                        rt.y = -((i / 2) * 203 + 101);
                    }
                    roomItem.GetComponent<RectTransform>().anchoredPosition = rt;
                    roomItem.SetDisplay(mGameID, roomInfo);
                }
            }
        }
    }
    private void HandleJackpotAndPlayerCountPushEvent(int iEventID, System.Object args)
    {
        // Caps the jackpot at 999999999 before formatting, then writes the pushed per-room counts
        // into mRoomList by id and refreshes the visible items.
        var playerCountAndJackpot = (EventArgs_PlayerCountAndJackPot)args;
        ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT res = playerCountAndJackpot.mPlayerCountAndJackpotPushRes;
        // jackpot显示最大位是9位
        var jackpotCoin = res.body.jackpotCoin > 999999999 ? 999999999 : res.body.jackpotCoin;
        string jackpotValue = MoneyConvert.GetThousandsSeparator(jackpotCoin);
        string jackpotName = res.body.jackpotName;
        this.mJackpotNameText.text = jackpotName;
        this.mJackpotVlaueText.text = jackpotValue;
        this.SetRoomListsCurMember(res.body.roomList);
        this.SetPlayerCount();
    }

    /// <summary>
    /// 讯息盒回传
    /// </summary>
    /// <param name="eType"></param>
    private void HandleMessageBoxEvent(enBoxType eType)
    {
        // Closes the message box whichever button type is reported.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    /// <summary>
    /// 取得了房间清单 开始显示房间
    /// </summary>
    private void HandleQueryRoomListEvent(int iEventID, System.Object args)
    {
        Debug.Log("--------------handle room list query now !!!!!!" + this.gameObject.name);
        if(this.gameObject.name.EndsWith("V"))
        {
            Debug.Log("Stop");
        }
        var queryRoomList = (EventArgs_QueryRoomList)args;
        ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes = queryRoomList.mQueryRoomListRes;
        // A numeric willShowMessage is treated as an enLanguage key and looked up through
        // LocManager. Any other non-empty text is shown as it is. An empty lookup result shows no
        // box.
        if (queryRoomListRes.body.willShowMessage != null && queryRoomListRes.body.willShowMessage.Length > 0)
        {
            int nMsgKey = 0;
            string sMsg = string.Empty;
            if (Int32.TryParse(queryRoomListRes.body.willShowMessage, out nMsgKey))
            {
                sMsg = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)nMsgKey);
            }
            else
            {
                sMsg = queryRoomListRes.body.willShowMessage;
            }
            if (sMsg != null && sMsg != string.Empty)
            {
                UnityEngine.GameObject goMsgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (goMsgBox != null)
                {
                    UIMessageBoxPage messPage = goMsgBox.GetComponent<UIMessageBoxPage>();
                    if (messPage != null)
                    {
                        messPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                            sMsg, HandleMessageBoxEvent);
                    }
                }
            }
        }
        // mGameID is overwritten with the reply's game id first, so the game check inside
        // MakeRoomListData passes for every reply this handler receives.
        mGameID = queryRoomList.mQueryRoomListRes.body.gameid;
        MakeRoomListData(queryRoomListRes);
        // mRoomList is still null here if the reply had no room list or no roomId string, because
        // MakeRoomListData returns early in those cases.
        if (mRoomList != null)
        {
            //判断场次

            mNowRoomType = queryRoomListRes.body.roomType;

            // Highlights the tab that matches the reply's room type, which keeps the tab bar right
            // even when the query came from the other page copy.
            SetTapBar(queryRoomListRes.body.roomType - (int)ClientProto.enRoomType.enRoomType_Smallest);

            // Every new list starts sorted by player count, descending, replacing whatever sort
            // was chosen before.
            SetData(TYPE_SORT_PLAYER_DOWN);

            bool haveJackpot = queryRoomListRes.body.haveJackpot;
            long jackpotCoin = queryRoomListRes.body.jackpotCoin;
            string jackpotname = queryRoomListRes.body.jackpotName;
            if (haveJackpot)
            {
                this.mJackpotNameText.text = jackpotname;
                this.mJackpotVlaueText.text = MoneyConvert.GetThousandsSeparator(jackpotCoin);
            }
            else
            {
                this.mJackpotNameText.text = "Jack Captain";
                this.mJackpotVlaueText.text = "888,888,888";
            }
            // Resets the horizontal scroll, then stores the reply's coin total and raises
            // EVENT_CMD_CHANGE_HEAD_CHIPS with no arguments.
            mTableScroll.horizontalNormalizedPosition = 0;
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(queryRoomListRes.body.allCoin);
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
            
        }
        else
        {
            Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
        }
    }

    /// <summary>
    /// HOME
    /// </summary>
    private void HandleHomeEvent()
    {
        Debug.Log("返回主界面");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Unsubscribes before closing so this page stops receiving list and jackpot events. Any
        // lobby instance found, landscape or vertical, is asked to close its room page.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }
        if (UILobby.GetInstance() != null)
        {
            UILobby.GetInstance().CloseRoomPage();
        }
        if(UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().CloseRoomPage();
        }
    }
    /// <summary>
    /// 快速开始
    /// </summary>
    private void HandleQuickStartEvent()
    {
        // Pushes the quick-seat page and opens it for the current game, if the pushed object has a
        // UIQuickSeatPage.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("快速开始");
        GameObject goQuickSeatPage = UGUITools.Push(UGUITools.S_QUICKSEATPAGE, false);
        if (goQuickSeatPage != null)
        {
            UIQuickSeatPage uiQuickSeatPage = goQuickSeatPage.GetComponent<UIQuickSeatPage>();
            if (uiQuickSeatPage != null)
            {
                uiQuickSeatPage.OpenQuickSeatPage(mGameID);
            }
        }
    }

    /// <summary>
    /// 现金兑换
    /// </summary>
    private void HandleCashierEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("现金兑换");
        // Uses the S_BANKPAGE page when the app identifier differs from NORMAL_APP_LIVE_ID or the
        // game runs as a Windows player. That page's component is UIBankPageForVertical when
        // IsBankRequireRule is set, and UIBankPage otherwise. Any other case uses the Gartaro bank
        // page.
        if (UnityEngine.Application.identifier != LoginManager.NORMAL_APP_LIVE_ID||UnityEngine.Application.platform ==  RuntimePlatform.WindowsPlayer)
        {
            UnityEngine.GameObject goShopPage = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (goShopPage != null)
            {
                if(LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical uiShopPage = goShopPage.GetComponent<UIBankPageForVertical>();
                    if (uiShopPage != null)
                    {
                        uiShopPage.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage uiShopPage = goShopPage.GetComponent<UIBankPage>();
                    if (uiShopPage != null)
                    {
                        uiShopPage.OpenBankPage(false, true, string.Empty);
                    }
                }
            
            }
        }
        else
        {
            UnityEngine.GameObject goShopPage = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (goShopPage != null)
            {
                UIBankGartaroPage uiShopPage = goShopPage.GetComponent<UIBankGartaroPage>();
                if (uiShopPage != null)
                {
                    uiShopPage.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }
    private int GetNowType(int iWishType)
    {
        // Pressing a column toggles it. A press on a different column always starts ascending,
        // except the ID column: after NORMAL it goes straight to descending, because NORMAL
        // already shows ascending ID order. For example, chips from JETTON_UP gives JETTON_DOWN,
        // and from any other type gives JETTON_UP.
        if (iWishType == TYPE_SORT_ID_UP)
        {
            if (mNowSortType == iWishType
            || mNowSortType == TYPE_SORT_NORMAL)
            {
                return TYPE_SORT_ID_DOWN;
            }
        }
        else if (iWishType == TYPE_SORT_JETTON_UP)
        {
            if (mNowSortType == iWishType)
            {
                return TYPE_SORT_JETTON_DOWN;
            }
        }
        else if (iWishType == TYPE_SORT_PLAYER_UP)
        {
            if (mNowSortType == iWishType)
            {
                return TYPE_SORT_PLAYER_DOWN;
            }
        }
        return iWishType;
    }
    private void HandleIDSortButtonClick()
    {
        // Applies the sort here, then calls the same handler on the sibling at index 1 minus this
        // one, so both page copies stay in the same order. Each copy runs GetNowType on its own
        // sort type, so they stay in step only while both start from the same type. The handler is
        // named by a string, so renaming it breaks the mirroring without a compile error. Errors
        // from the lookup or the call are caught and only logged.
        HandleIDSortEvent();
        try
        {
            int i = this.transform.GetSiblingIndex();
            transform.parent.GetChild(1 - i).SendMessage("HandleIDSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(GameConfig.GetColorContent((int)enTextColorType.ENTER_QUICK, "send message to another script is error " + e.Message));
        }
    }
    private void HandleChipsSortButtonClick()
    {
        // Mirrors the chips sort to the sibling page the same way as the ID sort handler.
        HandleChipsSortEvent();
        try
        {
            int i = this.transform.GetSiblingIndex();
            transform.parent.GetChild(1 - i).SendMessage("HandleChipsSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(GameConfig.GetColorContent((int)enTextColorType.ENTER_QUICK, "send message to another script is error " + e.Message));
        }
    }

    private void HandleHumanCountSortButtonClick()
    {
        // Mirrors the player-count sort to the sibling page the same way as the ID sort handler.
        HandleHumanCountSortEvent();
        try
        {
            int i = this.transform.GetSiblingIndex();
            transform.parent.GetChild(1 - i).SendMessage("HandleHumanCountSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(GameConfig.GetColorContent((int)enTextColorType.ENTER_QUICK, "send message to another script is error " + e.Message));
        }
    }
    /// <summary>
    /// Sort ID
    /// </summary>
    private void HandleIDSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // When mRoomList is null, the computed type is thrown away and mNowSortType stays as it
        // was, although the click sound still plays. The chips and player-count handlers below
        // behave the same way.
        int iReqType = GetNowType(TYPE_SORT_ID_UP);
        if (mRoomList != null)
        {
            SetData(iReqType);
        }
        Debug.Log("ID排序");
    }

    /// <summary>
    /// Sort Chips
    /// </summary>
    private void HandleChipsSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        int iReqType = GetNowType(TYPE_SORT_JETTON_UP);
        if (mRoomList != null)
        {
            SetData(iReqType);
        }
        Debug.Log("砝码排序");
    }

    /// <summary>
    /// Sort Human count
    /// </summary>
    private void HandleHumanCountSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        int iReqType = GetNowType(TYPE_SORT_PLAYER_UP);
        if (mRoomList != null)
        {
            SetData(iReqType);
        }
        Debug.Log("人数排序");
    }

    /// <summary>
    /// 房间tap
    /// </summary>
    private void HandleRoomTapEvent(GameObject obj, PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The tab index comes from the clicked object's name, so a name that is not an int makes
        // int.Parse throw before anything changes.
        int index = int.Parse(obj.name);
        SetTapBar(index);
        // Clears the list so search and sort do nothing until the new tier's reply arrives. The
        // reply handler then sets the sort to PLAYER_DOWN anyway.
        mNowSortType = TYPE_SORT_NORMAL;
        this.mRoomList = null;
        // Tab index 0 maps to enRoomType_Smallest, and each further tab is the next room type.
        mNowRoomType = index + (int)ClientProto.enRoomType.enRoomType_Smallest;
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(mGameID, index + (int)ClientProto.enRoomType.enRoomType_Smallest);
    }

    private void SearchRoom()
    {
        if (mRoomList != null)
        {

            // Empty, non-numeric or negative input all mean no filter (-1). Leading zeros are
            // lost, so "05" filters the same as "5". A change keeps the current sort, because
            // SetData gets mNowSortType.
            string strInputText = mSearchInputField.text;
            int iSeaRoomNum = -1;
            if (strInputText == null || strInputText == string.Empty)
            {
                iSeaRoomNum = -1;
            }
            else if (!int.TryParse(strInputText, out iSeaRoomNum))
            {
                iSeaRoomNum = -1;
            }
            if (iSeaRoomNum < 0)
            {
                iSeaRoomNum = -1;
            }
            if (iSeaRoomNum != mNowSearchRoomNumber)
            {
                mNowSearchRoomNumber = iSeaRoomNum;
                SetData(mNowSortType);
            }
        }
    }

    #endregion

    /// <summary>
    /// Full white for the active sort button. The gray color uses 200/255 per channel and 128/255
    /// alpha, about half transparent.
    /// </summary>
    private Color mOrderButtonNormalColor = new Color((float)(255.0 / 255.0), (float)(255.0 / 255.0), (float)(255.0 / 255.0), (float)(255.0 / 255.0));
    private Color mOrderButtonGrayColor = new Color((float)(200.0 / 255.0), (float)(200.0 / 255.0), (float)(200.0 / 255.0), (float)(128.0 / 255.0));

    /// <summary>
    /// Mutable per-room record. mRoomList, mRoomListCache and the item views share the same
    /// instances by reference, so count updates written here show up in items already displayed. A
    /// field not listed in its reply section keeps its default of 0 or false.
    /// </summary>
    public class RoomInfo
    {
        public string roomId;
        public int roomtype;
        public int maxmember;
        public int curMember;
        public bool isFast;
        public long minCoin;
        public long maxCoin;
        public int smallBlind;
        public int bigBlind;
    }
}
