/*
 * Shows and maintains a sortable, searchable room list for one game, mirrored into a horizontal
 * and a vertical layout that share every handler. OpenRoomPage subscribes to room-list and
 * player-count events and requests a list; HandleQueryRoomListEvent turns the reply into
 * mRoomList, then SetData filters it by the search number into mRoomListCache and sorts it. Every
 * frame SetShowContentItem recycles a fixed pool of row views over the part of mRoomListCache
 * inside the scrolled window. Update also polls the search fields every tenth frame and re-queries
 * player counts every ten seconds, and those replies update curMember in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoomBanderSaKongPage : MonoBehaviour
{
    /// <summary>
    /// Sort modes stored in mNowSortType. Tapping a sort header toggles between its UP and DOWN
    /// pair through GetNowType. NORMAL is set on a tab change and orders the same as ID_UP, which
    /// SortRoomListCache sorts by descending room number, while ID_DOWN sorts ascending.
    /// </summary>
    public const int TYPE_SORT_NORMAL = 0;
    public const int TYPE_SORT_ID_UP = 1;
    public const int TYPE_SORT_ID_DOWN = 2;
    public const int TYPE_SORT_JETTON_UP = 3;
    public const int TYPE_SORT_JETTON_DOWN = 4;
    public const int TYPE_SORT_PLAYER_UP = 5;
    public const int TYPE_SORT_PLAYER_DOWN = 6;
    //横版UI
    [SerializeField]
    private Button mHomeButton;
    [SerializeField]
    private Button mCashierButton;
    [SerializeField]
    private Button mQuickStartButton;

    [SerializeField]
    private Button mRoomIDSortButton;
    [SerializeField]
    private Button mRoomStakesSortButton;
    [SerializeField]
    private Button mRoomHumanCountSortButton;

    /// <summary>
    /// Room-type tabs. Each tab's GameObject name must parse as an integer index, and the room type
    /// requested for it is that index plus 2.
    /// </summary>
    [SerializeField]
    private Button[] mRoomTapArray;

    [SerializeField]
    private InputField mSearchInputField;

    [SerializeField]
    private GameObject mTableRootObj;

    [SerializeField]
    private ScrollRect mTableScroll;

    [SerializeField]
    private Transform mTableItemObj;

    /// <summary>
    /// Fixed pool of row views for the horizontal layout. SetShowContentItem reuses inactive
    /// entries, so no more rows than this can be visible at once.
    /// </summary>
    [SerializeField]
    private UIRoomBanderSaKongPageItem[] mItemCache;

    //竖版UI
    [SerializeField]
    private Button mHomeButton_v;
    [SerializeField]
    private Button mCashierButton_v;
    [SerializeField]
    private Button mQuickStartButton_v;

    [SerializeField]
    private Button mRoomIDSortButton_v;
    [SerializeField]
    private Button mRoomStakesSortButton_v;
    [SerializeField]
    private Button mRoomHumanCountSortButton_v;

    [SerializeField]
    private Button[] mRoomTapArray_v;

    [SerializeField]
    private InputField mSearchInputField_v;

    [SerializeField]
    private GameObject mTableRootObj_v;

    [SerializeField]
    private ScrollRect mTableScroll_v;

    [SerializeField]
    private Transform mTableItemObj_v;

    /// <summary>
    /// Row pool for the vertical layout. It is handled like mItemCache but with a window of 13
    /// rows.
    /// </summary>
    [SerializeField]
    private UIRoomBanderSaKongPageItem[] mItemCache_v;

    /// <summary>
    /// One room row. Its fields are filled piecemeal by the Set* helpers, each matching on roomId
    /// by exact string comparison; fields a reply does not mention keep their default of 0.
    /// </summary>
    public class RoomInfo
    {
        public string roomId; //房间id
        public int roomtype;//房间类型
        public int maxmember;//最大人数
        public int curMember;//当前玩家数
        public long minStakes; //最小赌注
        public long maxStakes; //最大赌注
        public int bdStakes;   //抢庄赌注
    }
    /// <summary>
    /// Null until a reply for mGameID is parsed, and null again after each tab tap. Search and sort
    /// handlers do nothing while it is null.
    /// </summary>
    private System.Collections.Generic.List<RoomInfo> mRoomList;        //服务器下发的房间信息
    /// <summary>
    /// Rebuilt only by SetData. Pooled items are matched to their rows by reference through
    /// IndexOf, so an item whose RoomInfo is no longer here gets hidden.
    /// </summary>
    private System.Collections.Generic.List<RoomInfo> mRoomListCache = new System.Collections.Generic.List<RoomInfo>(); //缓存的数据（根据当前的排序规则生成的缓存）

    private int mNowSortType;   //当前选择的排序类型
    /// <summary>
    /// -1 means no filter. Any other value keeps only rooms whose id ends with its decimal text.
    /// </summary>
    private int mNowSearchRoomNumber = -1; //当前搜索的房间数字
    
    private string mGameID;     //游戏ID
    
    /// <summary>
    /// Rows kept visible in the horizontal layout; the vertical layout uses a literal 13 in
    /// SetShowContentItem.
    /// </summary>
    private readonly int ITEM_COUNT_MAX = 10;
    /// <summary>
    /// Local position of the first horizontal row; each later row sits one item height lower. The
    /// XS/YS pair is the vertical layout's start, stepped by a fixed 64.
    /// </summary>
    private readonly int ITEM_POSITION_LOCAL_X = 450;
    private readonly int ITEM_POSITION_LOCAL_Y = -25;
    private readonly int ITEM_POSITION_LOCAL_XS = 302;
    private readonly int ITEM_POSITION_LOCAL_YS = -35;

    /// <summary>
    /// Time.time after which Update sends the next player-count query. Starting at 0 lets the first
    /// query go out on the first frame the room-type condition allows.
    /// </summary>
    private float mNextQueryJeackPotTime = 0;
    /// <summary>
    /// Room type sent with queries. A negative value, such as the -8 produced by OpenRoomPage,
    /// pauses the periodic query until a reply sets the real type.
    /// </summary>
    private int mNowRoomType = 2;

    private void Start()
    {
        // Shows or hides the cashier button in both layouts once, from the LoginManager flag. It
        // is not re-evaluated later.
        if (LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
            mCashierButton_v.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
            mCashierButton_v.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // Search input is polled every tenth frame rather than handled as an event. SearchRoom
        // only rebuilds the list when the parsed number changes.
        if (Time.frameCount % 10 == 0)
        {
            SearchRoom();
        }

        // Re-queries player counts and the jackpot every 10 seconds while a non-negative room type
        // is known. The reply arrives through HandleJackpotAndPlayerCountPushEvent.
        if (Time.time > mNextQueryJeackPotTime && mNowRoomType >= 0)
        {
            mNextQueryJeackPotTime = Time.time + 10f;
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryPlayerCountAndJackPot(mGameID, (ClientProto.enRoomType)mNowRoomType);
        }

        // Runs every frame so the visible rows follow the scroll position.
        SetShowContentItem();
    }

    private void OnEnable()
    {
        // Both layouts' buttons get the same handlers, so a tap in either drives the shared state.
        // Each listener added here is removed in OnDisable, which keeps handlers from stacking
        // when the page is enabled again.
        mHomeButton.onClick.AddListener(HandleHomeEvent);

        mQuickStartButton.onClick.AddListener(HandleQuickStartEvent);

        mCashierButton.onClick.AddListener(HandleCashierEvent);

        mRoomIDSortButton.onClick.AddListener(HandleIDSortEvent);

        mRoomStakesSortButton.onClick.AddListener(HandleChipsSortEvent);

        mRoomHumanCountSortButton.onClick.AddListener(HandleHumanCountSortEvent);

        mHomeButton_v.onClick.AddListener(HandleHomeEvent);

        mQuickStartButton_v.onClick.AddListener(HandleQuickStartEvent);

        mCashierButton_v.onClick.AddListener(HandleCashierEvent);

        mRoomIDSortButton_v.onClick.AddListener(HandleIDSortEvent);

        mRoomStakesSortButton_v.onClick.AddListener(HandleChipsSortEvent);

        mRoomHumanCountSortButton_v.onClick.AddListener(HandleHumanCountSortEvent);

        // Tabs go through EventTriggerListener, whose callback passes the clicked GameObject.
        // HandleRoomTapEvent reads the tab index from that object's name.
        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
        }
        for (int i = 0; i < mRoomTapArray_v.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray_v[i].gameObject).onClick += HandleRoomTapEvent;
        }
    }

    private void OnDisable()
    {
        mHomeButton.onClick.RemoveListener(HandleHomeEvent);

        mQuickStartButton.onClick.RemoveListener(HandleQuickStartEvent);

        mCashierButton.onClick.RemoveListener(HandleCashierEvent);

        mRoomIDSortButton.onClick.RemoveListener(HandleIDSortEvent);

        mRoomStakesSortButton.onClick.RemoveListener(HandleChipsSortEvent);

        mRoomHumanCountSortButton.onClick.RemoveListener(HandleHumanCountSortEvent);

        mHomeButton_v.onClick.RemoveListener(HandleHomeEvent);

        mQuickStartButton_v.onClick.RemoveListener(HandleQuickStartEvent);

        mCashierButton_v.onClick.RemoveListener(HandleCashierEvent);

        mRoomIDSortButton_v.onClick.RemoveListener(HandleIDSortEvent);

        mRoomStakesSortButton_v.onClick.RemoveListener(HandleChipsSortEvent);

        mRoomHumanCountSortButton_v.onClick.RemoveListener(HandleHumanCountSortEvent);
        
        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick -= HandleRoomTapEvent;
        }

        for (int i = 0; i < mRoomTapArray_v.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray_v[i].gameObject).onClick -= HandleRoomTapEvent;
        }
    }

    private void OnDestroy()
    {
        // Drops serialized references and unsubscribes from the global events.
        // GetInstanceWithoutCreate is checked first, so teardown only touches a notifier that
        // already exists.
        mHomeButton = null;
        mQuickStartButton = null;
        mCashierButton = null;
        mRoomIDSortButton = null;
        mRoomStakesSortButton = null;
        mRoomHumanCountSortButton = null;
        
        mHomeButton_v = null;
        mQuickStartButton_v = null;
        mCashierButton_v = null;
        mRoomIDSortButton_v = null;
        mRoomStakesSortButton_v = null;
        mRoomHumanCountSortButton_v = null;

        mRoomTapArray = null;
        mRoomTapArray_v = null;

        mSearchInputField = null;
        mSearchInputField_v = null;

        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }
    }
    //设置gameid 并打开房间界面
    public void OpenRoomPage(string strGameID)
    {
        // Replies are only parsed when their gameid equals mGameID, so this must be set before the
        // query goes out.
        mGameID = strGameID;
        // Unsubscribing before subscribing keeps repeated calls from registering the same handler
        // twice.
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);          
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);

        // -10 is outside every tab's range. SetTapBar clamps it and highlights tab 0, while the
        // query and mNowRoomType get -10 + 2 = -8, so the periodic player-count query waits until
        // the reply supplies the room type.
        SelectRoomTap(mGameID, -10);
    }

    //选择房间类型标签
    private void SelectRoomTap(string strGameID, int iIndex)
    {
        // Indices above either tab array's length are rejected. Negative indices pass through and
        // are clamped to tab 0 by SetTapBar.
        if (iIndex > mRoomTapArray.Length)
            return;

        if (iIndex > mRoomTapArray_v.Length)
            return;

        SetTapBar(iIndex);
        
        // Room types are offset by 2 from tab indices: tab 0 is type 2 and tab 1 is type 3.
        mNowRoomType = iIndex + 2;
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, iIndex + 2);
    }

    //设置标签状态
    private void SetTapBar(int iIndex)
    {
        // First resets every tab in both layouts to the unselected look, with child Image hidden
        // and child Text black. Then it gives the chosen tab the selected look, so one tab per
        // layout ends up highlighted.
        GameObject nodeObject;
        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            nodeObject = mRoomTapArray[i].transform.Find("Image").gameObject;
            if (nodeObject != null)
            {
                nodeObject.SetActive(false);
            }
            Transform nodeTransform = mRoomTapArray[i].transform.Find("Text");
            if (nodeTransform != null)
            {
                Text tempText = nodeTransform.GetComponent<Text>();
                if (tempText != null)
                {
                    tempText.color = Color.black;
                }
            }
        }

        for (int i = 0; i < mRoomTapArray_v.Length; i++)
        {
            nodeObject = mRoomTapArray_v[i].transform.Find("Image").gameObject;
            if (nodeObject != null)
            {
                nodeObject.SetActive(false);
            }
            Transform nodeTransform = mRoomTapArray_v[i].transform.Find("Text");
            if (nodeTransform != null)
            {
                Text tempText = nodeTransform.GetComponent<Text>();
                if (tempText != null)
                {
                    tempText.color = Color.black;
                }
            }
        }

        // Negative indices are clamped to 0, so the first tab is highlighted while the room type
        // is not yet known.
        nodeObject = mRoomTapArray[(iIndex < 0 ? 0 : iIndex)].transform.Find("Image").gameObject;
        if (nodeObject != null)
        {
            nodeObject.SetActive(true);
        }
        nodeObject = mRoomTapArray[(iIndex < 0 ? 0 : iIndex)].transform.Find("Text").gameObject;
        if (nodeObject != null)
        {
            Text tempText = nodeObject.GetComponent<Text>();
            if (tempText != null)
            {
                tempText.color = Color.white;
            }
        }

        nodeObject = mRoomTapArray_v[(iIndex < 0 ? 0 : iIndex)].transform.Find("Image").gameObject;
        if (nodeObject != null)
        {
            nodeObject.SetActive(true);
        }
        nodeObject = mRoomTapArray_v[(iIndex < 0 ? 0 : iIndex)].transform.Find("Text").gameObject;
        if (nodeObject != null)
        {
            Text tempText = nodeObject.GetComponent<Text>();
            if (tempText != null)
            {
                tempText.color = Color.white;
            }
        }
    }

    private void HandleQueryRoomListEvent(int iEventID, System.Object args)
    {
        // The cast throws if the event carries another argument type. This handler is only
        // subscribed to EVENT_CMD_QUERY_ROOMLIST.
        EventArgs_QueryRoomList eventArgs = (EventArgs_QueryRoomList)args;
        ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes = eventArgs.mQueryRoomListRes;

        // A server message is shown before the list is processed. A purely numeric message is
        // treated as an enLanguage key and looked up through LocManager; any other text is shown
        // as sent.
        if(queryRoomListRes.body.willShowMessage != null && queryRoomListRes.body.willShowMessage.Length > 0)
        {
            int language = 0;
            string strMsg = string.Empty;

            if (int.TryParse(queryRoomListRes.body.willShowMessage, out language))
            {
                strMsg = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)language);
            }
            else
            {
                strMsg = queryRoomListRes.body.willShowMessage;
            }
            
            // Nothing is shown if the lookup yields null or an empty string. The OK box is
            // dismissed through HandleMessageBoxEvent.
            if(strMsg != null && strMsg != string.Empty)
            {
                GameObject nodeObject = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (nodeObject != null)
                {
                    UIMessageBoxPage messageBoxNode = nodeObject.GetComponent<UIMessageBoxPage>();
                    if (messageBoxNode != null)
                    {
                        messageBoxNode.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                            strMsg,
                            HandleMessageBoxEvent);
                    }
                }
            }
        }

        // MakeRoomListData leaves mRoomList untouched when the reply is for another game or has no
        // room list. In that case mRoomList may still be null here (after a tab tap) or may hold
        // an earlier list.
        MakeRoomListData(queryRoomListRes);

        if (mRoomList != null)
        {
            // The reply's own room type replaces the one requested, and its tab is highlighted at
            // room type minus 2.
            mNowRoomType = queryRoomListRes.body.roomType;
            SetTapBar(queryRoomListRes.body.roomType - 2);
            // Each new list opens sorted by player count, most players first, and scrolled to the
            // top, which is a vertical normalized position of 1.
            SetData(TYPE_SORT_PLAYER_DOWN);
            mTableScroll.verticalNormalizedPosition = 1;
            mTableScroll_v.verticalNormalizedPosition = 1;

            // The reply also carries the player's coin total, which is stored.
            // EVENT_CMD_CHANGE_HEAD_CHIPS is then raised with no argument for its listeners.
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(queryRoomListRes.body.allCoin);

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
        }
        else
        {
            Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
        }
    }
    
    //生成房间列表信息
    private void MakeRoomListData(ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes)
    {
        // Builds a fresh mRoomList from the reply. Ids come as comma-separated tokens in which a
        // token 'a-b' stands for every integer from a to b inclusive. Ranges become plain integer
        // strings with no padding or prefix, other tokens are kept verbatim, and empty tokens (for
        // example from a trailing comma) are skipped.
        if (mGameID == queryRoomListRes.body.gameid)
        {
            ClientProto.RoomList roomlist = queryRoomListRes.body.roomList;
            if (roomlist == null)
                return;

            if (roomlist.roomId == null)
                return;
            string[] roomId = roomlist.roomId.Split(',');
            mRoomList = new System.Collections.Generic.List<RoomInfo>();
            for (int i = 0; i < roomId.Length; i++)
            {
                if (roomId[i] == null || roomId[i] == string.Empty)
                {
                    continue;
                }

                // For example, '12,15-17' yields rooms '12', '15', '16' and '17'. int.Parse throws
                // if either end of a range is not a number.
                if (roomId[i].IndexOf("-") >= 0)
                {
                    string[] temp = roomId[i].Split('-');
                    for (int j = int.Parse(temp[0]); j <= int.Parse(temp[1]); j++)
                    {
                        RoomInfo cInfo = new RoomInfo();
                        cInfo.roomId = j.ToString();
                        mRoomList.Add(cInfo);
                    }
                }
                else
                {
                    RoomInfo cInfo = new RoomInfo();
                    cInfo.roomId = roomId[i].ToString();

                    mRoomList.Add(cInfo);

                }
            }

            // maxMemberRoomId is indexed by seat count: every room listed in entry i gets
            // maxmember i. For example, entry 6 holding '3-4' gives rooms '3' and '4' a maximum of
            // 6.
            for (int i = 0; i < roomlist.maxMemberRoomId.Length; i++)
            {
                string[] playerRoomId = roomlist.maxMemberRoomId[i].Split(',');
                for (int j = 0; j < playerRoomId.Length; j++)
                {
                    if (playerRoomId[j] == null || playerRoomId[j] == string.Empty)
                    {
                        continue;
                    }

                    if (playerRoomId[j].IndexOf("-") >= 0)
                    {
                        string[] temp = playerRoomId[j].Split('-');
                        for (int k = int.Parse(temp[0]); k <= int.Parse(temp[1]); k++)
                        {
                            SetMaxMember(k.ToString(), i);
                        }
                    }
                    else
                    {
                        SetMaxMember(playerRoomId[j], i);
                    }
                }
            }

            // Current player counts arrive in a separate compact form that SetRoomListsCurMember
            // expands.
            SetRoomListsCurMember(queryRoomListRes.body.playerCount);
            // Each blind entry lists rooms using the same token syntax, together with small and
            // big values that are stored as minStakes and maxStakes.
            for (int i = 0; i < queryRoomListRes.body.roomList.blind.Length; i++)
            {
                roomId = queryRoomListRes.body.roomList.blind[i].room.Split(',');
                for (int j = 0; j < roomId.Length; j++)
                {
                    if (roomId[j] == null || roomId[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomId[j].IndexOf("-") >= 0)
                    {
                        string[] temp = roomId[j].Split('-');
                        for (int k = int.Parse(temp[0]); k <= int.Parse(temp[1]); k++)
                        {
                            SetMinMaxCoin(k.ToString(), queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                        }
                    }
                    else
                    {
                        SetMinMaxCoin(roomId[j], queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                    }
                }
            }
            // Each minMax entry's max becomes the bdStakes of its rooms, which is the value the
            // stakes sort uses.
            for (int i = 0; i < queryRoomListRes.body.roomList.minMax.Length; i++)
            {
                roomId = queryRoomListRes.body.roomList.minMax[i].room.Split(',');
                for (int j = 0; j < roomId.Length; j++)
                {
                    if (roomId[j] == null || roomId[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomId[j].IndexOf("-") >= 0)
                    {
                        string[] temp = roomId[j].Split('-');
                        for (int k = int.Parse(temp[0]); k <= int.Parse(temp[1]); k++)
                        {
                            SetBanderCoin(k.ToString(), queryRoomListRes.body.roomList.minMax[i].max);
                        }
                    }
                    else
                    {
                        SetBanderCoin(roomId[j], queryRoomListRes.body.roomList.minMax[i].max);
                    }
                }
            }
        }
    }

    private void SetRoomListsCurMember(ClientProto.RoomPlayerCount playerCount)
    {
        // count is a comma-separated list of player counts for consecutive room numbers. The
        // numbering starts at startRoomId with its first two characters dropped, and an empty
        // entry counts as 0. For example, a start whose digits are '08' with count '3,,5' sets
        // room 8 to 3, room 9 to 0 and room 10 to 5.
        string[] roomPlayerCounts = playerCount.count.Split(',');
        // temp is the first room number, so i - temp is the position within roomPlayerCounts.
        int temp = int.Parse(playerCount.startRoomId.Substring(2));
        for (int i = int.Parse(playerCount.startRoomId.Substring(2)); i < int.Parse(playerCount.startRoomId.Substring(2)) + roomPlayerCounts.Length; i++)
        {
            if (roomPlayerCounts[i - temp] == null || roomPlayerCounts[i - temp] == string.Empty)
            {
                // The digit length of the start id is passed so SetCurMember pads every number to
                // that width.
                SetCurMember(i.ToString(), 0, playerCount.startRoomId.Substring(2).Length);
            }
            else
            {
                SetCurMember(i.ToString(), int.Parse(roomPlayerCounts[i - temp]), playerCount.startRoomId.Substring(2).Length);
            }
        }
    }

    private void SetBanderCoin(string roomId, long coinNum)
    {
        // Sets bdStakes on the first room whose id matches exactly; unknown ids are ignored. In
        // the default unchecked context, the cast to int keeps only the low 32 bits of values
        // outside the int range.
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].bdStakes = (int)coinNum;
                return;
            }
        }
    }

    private void SetMinMaxCoin(string roomId, long min, long max)
    {
        // Uses the same first-match lookup as SetBanderCoin and stores both blind values.
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].minStakes = min;
                mRoomList[i].maxStakes = max;
                return;
            }
        }
    }

    private void SetMaxMember(string roomId, int maxMember)
    {
        // Uses the same first-match lookup and stores the seat index passed by MakeRoomListData.
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].maxmember = maxMember;
                return;
            }
        }
    }

    private void SetCurMember(string roomId, int curMember, int len)
    {
        // Rebuilds a full room id from a number. The number is left-padded with zeros to len
        // digits and prefixed with 'BS' when even or 'AS' when odd. For example, 9 with len 2
        // becomes 'AS09' and 10 becomes 'BS10'. Only a room whose id equals that string is
        // updated.
        if (int.Parse(roomId) % 2 == 0)
        {
            string temproomid = roomId.PadLeft(len, '0');
            roomId = ("BS"+ temproomid);
        }
        else
        {
            string temproomid = roomId.PadLeft(len, '0');
            roomId = ("AS" + temproomid);
        }

        // Unlike the other setters, this one checks for null, because player-count pushes can
        // arrive after a tab tap has cleared mRoomList.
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

    private void HandleMessageBoxEvent(enBoxType eType)
    {
        // Closes the message box opened for the server message, whatever button type is reported.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    private void HandleCashierEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        GameObject nodeObject;
        Debug.Log("现金兑换");
        Debug.Log("现金兑换");
        // Chooses which bank page to open. The S_BANKPAGE page is used unless the app identifier
        // equals LoginManager.NORMAL_APP_LIVE_ID on a platform other than the Windows player,
        // which gets the S_BANKPAGE_GARTARO page instead.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            nodeObject = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (nodeObject != null)
            {
                // With IsBankRequireRule set, the pushed page is driven through its
                // UIBankPageForVertical component, whose open call takes one more argument;
                // otherwise it is driven through UIBankPage.
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical bankPageNode = nodeObject.GetComponent<UIBankPageForVertical>();
                    if (bankPageNode != null)
                    {
                        bankPageNode.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage bankPageNode = nodeObject.GetComponent<UIBankPage>();
                    if (bankPageNode != null)
                    {
                        bankPageNode.OpenBankPage(false, true, string.Empty);
                    }
                }
            }
        }
        else
        {
            nodeObject = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (nodeObject != null)
            {
                UIBankGartaroPage bankPageNode = nodeObject.GetComponent<UIBankGartaroPage>();
                if (bankPageNode != null)
                {
                    bankPageNode.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    private void HandleHomeEvent()
    {
        Debug.Log("返回主界面");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Unsubscribing here stops later replies from updating a page that is being closed.
        // Whichever lobby singleton exists then closes the page, and the horizontal one is checked
        // first.
        if(GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }
        
        if(UILobby.GetInstance() != null)
        {
            UILobby.GetInstance().CloseRoomPage();
        }
        else if(UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().CloseRoomPage();
        }
    }


    private void HandleQuickStartEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Opens the seat page in its quick-seat mode for the current game id.
        GameObject nodeObject = UGUITools.Push(UGUITools.S_GAME11_UIBDSKSEATPAGE, false);
        if (nodeObject != null)
        {
            UIBdSKSeatPage SeatPageNode = nodeObject.GetComponent<UIBdSKSeatPage>();
            if (SeatPageNode != null)
            {
                SeatPageNode.OpenQuickSeatPage(mGameID);
            }
        }
    }

    private void HandleIDSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // GetNowType turns repeated taps into an up/down toggle and updates the arrows. The list
        // is only re-sorted when one is loaded, although the arrows change either way.
        int typeSort = GetNowType(TYPE_SORT_ID_UP);
        if (mRoomList != null)
        {
            SetData(typeSort);
        }
        Debug.Log("ID排序");
    }

    private void HandleChipsSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Same toggle as the ID header, using the stakes modes.
        int typeSort = GetNowType(TYPE_SORT_JETTON_UP);
        if (mRoomList != null)
        {
            SetData(typeSort);
        }
        Debug.Log("砝码排序");
    }

    private void HandleHumanCountSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Same toggle as the ID header, using the player-count modes.
        int typeSort = GetNowType(TYPE_SORT_PLAYER_UP);
        if (mRoomList != null)
        {
            SetData(typeSort);
        }
        Debug.Log("人数排序");
    }

    private int GetNowType(int iWishType)
    {
        // Each branch first shows the up arrow on both layouts' header; child 1 holds IconArrowUp
        // and IconArrowDown. It then switches to the down arrow and returns the DOWN mode if that
        // header's UP mode is already current. So taps alternate: from PLAYER_DOWN a tap returns
        // PLAYER_UP, and the next tap returns PLAYER_DOWN.
        if (iWishType == TYPE_SORT_ID_UP)
        {
            mRoomIDSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomIDSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);

            mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);

            // The ID header also goes to ID_DOWN from NORMAL, because NORMAL already orders the
            // same as ID_UP.
            if (mNowSortType == iWishType || mNowSortType == TYPE_SORT_NORMAL)
            {
                mRoomIDSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomIDSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);

                mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);

                return TYPE_SORT_ID_DOWN;
            }
        }
        else if (iWishType == TYPE_SORT_JETTON_UP)
        {
            mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);

            mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);

            if (mNowSortType == iWishType)
            {
                mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);

                mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
                
                return TYPE_SORT_JETTON_DOWN;
            }
        }
        else if (iWishType == TYPE_SORT_PLAYER_UP)
        {
            mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);

            mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);

            if (mNowSortType == iWishType)
            {
                mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);

                mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
                return TYPE_SORT_PLAYER_DOWN;
            }
        }

        // Any other request, or a header whose UP mode is not current, keeps the requested mode.
        return iWishType;
    }

    private void HandleRoomTapEvent(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The tab's GameObject name is its index, and a non-numeric name makes int.Parse throw.
        // For example, a tab named '1' requests room type 3.
        int iIndex = int.Parse(obj.name);
        SetTapBar(iIndex);
        mNowSortType = TYPE_SORT_NORMAL;
        // Clearing the list blocks search and sort until the new reply arrives. It also means a
        // reply that MakeRoomListData ignores ends in the error log instead of showing the old
        // rooms again.
        mRoomList = null;

        mNowRoomType = iIndex + 2;

        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(mGameID, iIndex + 2);
    }

    private void UpdateButtonAndArrow()
    {
        // Each sort header has child 0 for the unselected look and child 1 for the selected look
        // with arrows. Only the header of the current sort family shows child 1, in both layouts,
        // and NORMAL counts as the ID family.
        if(mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP || mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomIDSortButton.transform.GetChild(0).gameObject.SetActive(false);
            mRoomIDSortButton.transform.GetChild(1).gameObject.SetActive(true);

            mRoomHumanCountSortButton.transform.GetChild(0).gameObject.SetActive(true);
            mRoomHumanCountSortButton.transform.GetChild(1).gameObject.SetActive(false);

            mRoomStakesSortButton.transform.GetChild(0).gameObject.SetActive(true);
            mRoomStakesSortButton.transform.GetChild(1).gameObject.SetActive(false);

            mRoomIDSortButton_v.transform.GetChild(0).gameObject.SetActive(false);
            mRoomIDSortButton_v.transform.GetChild(1).gameObject.SetActive(true);

            mRoomHumanCountSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
            mRoomHumanCountSortButton_v.transform.GetChild(1).gameObject.SetActive(false);

            mRoomStakesSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
            mRoomStakesSortButton_v.transform.GetChild(1).gameObject.SetActive(false);
        }
        else if(mNowSortType == TYPE_SORT_JETTON_UP || mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomIDSortButton.transform.GetChild(0).gameObject.SetActive(true);
            mRoomIDSortButton.transform.GetChild(1).gameObject.SetActive(false);

            mRoomHumanCountSortButton.transform.GetChild(0).gameObject.SetActive(true);
            mRoomHumanCountSortButton.transform.GetChild(1).gameObject.SetActive(false);

            mRoomStakesSortButton.transform.GetChild(0).gameObject.SetActive(false);
            mRoomStakesSortButton.transform.GetChild(1).gameObject.SetActive(true);

            mRoomIDSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
            mRoomIDSortButton_v.transform.GetChild(1).gameObject.SetActive(false);

            mRoomHumanCountSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
            mRoomHumanCountSortButton_v.transform.GetChild(1).gameObject.SetActive(false);

            mRoomStakesSortButton_v.transform.GetChild(0).gameObject.SetActive(false);
            mRoomStakesSortButton_v.transform.GetChild(1).gameObject.SetActive(true);
        }
        else if(mNowSortType == TYPE_SORT_PLAYER_UP || mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomIDSortButton.transform.GetChild(0).gameObject.SetActive(true);
            mRoomIDSortButton.transform.GetChild(1).gameObject.SetActive(false);

            mRoomHumanCountSortButton.transform.GetChild(0).gameObject.SetActive(false);
            mRoomHumanCountSortButton.transform.GetChild(1).gameObject.SetActive(true);

            mRoomStakesSortButton.transform.GetChild(0).gameObject.SetActive(true);
            mRoomStakesSortButton.transform.GetChild(1).gameObject.SetActive(false);

            mRoomIDSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
            mRoomIDSortButton_v.transform.GetChild(1).gameObject.SetActive(false);

            mRoomHumanCountSortButton_v.transform.GetChild(0).gameObject.SetActive(false);
            mRoomHumanCountSortButton_v.transform.GetChild(1).gameObject.SetActive(true);

            mRoomStakesSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
            mRoomStakesSortButton_v.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    private void SetData(int iSordType)
    {
        // Order matters: the sort type is stored and the headers updated first. The cache is then
        // rebuilt, sized and sorted, and finally handed to SetShowContentItem.
        mNowSortType = iSordType;
        UpdateButtonAndArrow();
        mRoomListCache.Clear();
        if (mRoomList != null)
        {
            for (int i = 0; i < mRoomList.Count; i++)
            {
                bool pass = false;
                // Filters by suffix: with search number 7, ids '17' and '207' pass. Because the
                // number went through int.Parse, a typed '07' also matches any id ending in 7.
                if (mNowSearchRoomNumber == -1)
                {
                    pass = true;
                }
                else
                {
                    if (mRoomList[i].roomId.EndsWith(mNowSearchRoomNumber.ToString()))
                    {
                        pass = true;
                    }
                }


                if (pass)
                {
                    mRoomListCache.Add(mRoomList[i]);
                }
            }

            if ((mTableRootObj != null) || (mTableItemObj != null))
            {
                // Content height equals one item's height times the filtered count, so the
                // ScrollRect spans every row even though only a pool's worth of views exist.
                mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomListCache.Count);
            }

            if ((mTableRootObj_v != null) || (mTableItemObj_v != null))
            {
                mTableRootObj_v.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.y * mRoomListCache.Count);
            }

            SortRoomListCache();


            // All pooled rows are hidden so SetShowContentItem reassigns each visible index and
            // position from the new order. Without this, an item still showing the same RoomInfo
            // would be skipped and keep its old position.
            for (int i = 0; i < mItemCache.Length; i++)
            {
                mItemCache[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < mItemCache_v.Length; i++)
            {
                mItemCache_v[i].gameObject.SetActive(false);
            }

            SetShowContentItem();
        }
        else
        {
            Debug.Log("roomList is null");
        }
    }

    private void SortRoomListCache()
    {
        // Ids are compared by the integer after their first two characters, so that part must be
        // numeric or int.Parse throws. NORMAL and ID_UP order by that number from high to low, and
        // ID_DOWN from low to high.
        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) => { return int.Parse(b.roomId.Substring(2)) - int.Parse(a.roomId.Substring(2)); });
        }
        else if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) => { return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2)); });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)
        {
            // The stakes and player sorts break ties by ascending room number, which gives equal
            // values a fixed order even though List.Sort is not stable.
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                if (a.bdStakes == b.bdStakes)
                {
                    return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
                }
                return a.bdStakes - b.bdStakes;
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                if (a.bdStakes == b.bdStakes)
                {
                    return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
                }
                return b.bdStakes - a.bdStakes;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                if (a.curMember == b.curMember)
                {
                    return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
                }
                return a.curMember - b.curMember;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                if (a.curMember == b.curMember)
                {
                    return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
                }
                return b.curMember - a.curMember;
            });
        }
    }

    public void SetShowContentItem()
    {
        // Does nothing until all pools, roots and item templates are assigned. In each layout, the
        // first visible index is the content root's local y divided by one item's height,
        // truncated toward zero.
        if (mItemCache == null || mRoomListCache == null)
            return;
        if (mItemCache_v == null || mRoomListCache == null)
            return;
        if (mTableRootObj == null || mTableItemObj == null)
            return;
        if (mTableRootObj_v == null || mTableItemObj_v == null)
            return;

        // For example, an item height of 64 and a root y of 200 give 3, so horizontal rows 3 to 12
        // and vertical rows 3 to 15 are shown. An overscroll to y -100 gives -1, so rows start at
        // 0 and the horizontal window stops before row 9.
        int nShowContentRangeMin = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y);

        int nShowContentRangeMin_v = (int)(mTableRootObj_v.transform.localPosition.y / mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.y);

        int nShowContentRangeMax = nShowContentRangeMin + ITEM_COUNT_MAX;

        int nShowContentRangeMax_v = nShowContentRangeMin_v + 13;
        // The first pass hides every active item whose row has left the window or is no longer in
        // mRoomListCache (IndexOf returns -1), which frees it for reuse.
        for (int i = 0; i < mItemCache.Length; i++)
        {
            int nIndex = mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo);

            if (nIndex < nShowContentRangeMin || nIndex >= nShowContentRangeMax || nIndex == -1)
            {
                if (mItemCache[i].gameObject.activeSelf)
                {
                    mItemCache[i].gameObject.SetActive(false);
                }
            }
        }

        // The second pass fills each visible index that no active item already shows, taking the
        // first inactive pooled item. If the pool runs out, the row stays blank until an item
        // frees up.
        for (int i = (nShowContentRangeMin >= 0 ? nShowContentRangeMin : 0); i < nShowContentRangeMax && i < mRoomListCache.Count; i++)
        {
            RoomInfo fixRoomInfo = mRoomListCache[i];

            bool bExist = false;
            for (int j = 0; j < mItemCache.Length; j++)
            {
                if (mItemCache[j].gameObject.activeSelf && mItemCache[j].mFixRoomInfo == fixRoomInfo)
                {
                    bExist = true;
                    break;
                }
            }

            if (!bExist)
            {
                UIRoomBanderSaKongPageItem pItemNode = null;

                for (int j = 0; j < mItemCache.Length; j++)
                {
                    if (!mItemCache[j].gameObject.activeSelf)
                    {
                        pItemNode = mItemCache[j];
                        break;
                    }
                }

                if (pItemNode != null)
                {
                    // The item is renamed to its room id and placed by its index, one item height
                    // below the previous row.
                    pItemNode.gameObject.name = fixRoomInfo.roomId;
                    pItemNode.gameObject.SetActive(true);
                    pItemNode.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);

                    pItemNode.SetDisplay(mGameID, fixRoomInfo, (int)i);
                }
            }
        }

        for (int i = 0; i < mItemCache_v.Length; i++)
        {
            int nIndex = mRoomListCache.IndexOf(mItemCache_v[i].mFixRoomInfo);

            if (nIndex < nShowContentRangeMin_v || nIndex >= nShowContentRangeMax_v || nIndex == -1)
            {
                if (mItemCache_v[i].gameObject.activeSelf)
                {
                    mItemCache_v[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = (nShowContentRangeMin_v >= 0 ? nShowContentRangeMin_v : 0); i < nShowContentRangeMax_v && i < mRoomListCache.Count; i++)
        {
            RoomInfo fixRoomInfo = mRoomListCache[i];

            bool bExist = false;
            for (int j = 0; j < mItemCache_v.Length; j++)
            {
                if (mItemCache_v[j].gameObject.activeSelf && mItemCache_v[j].mFixRoomInfo == fixRoomInfo)
                {
                    bExist = true;
                    break;
                }
            }

            if (!bExist)
            {
                UIRoomBanderSaKongPageItem pItemNode = null;

                for (int j = 0; j < mItemCache_v.Length; j++)
                {
                    if (!mItemCache_v[j].gameObject.activeSelf)
                    {
                        pItemNode = mItemCache_v[j];
                        break;
                    }
                }

                if (pItemNode != null)
                {
                    pItemNode.gameObject.name = fixRoomInfo.roomId;
                    pItemNode.gameObject.SetActive(true);
                    // The vertical layout steps rows by a fixed 64, even though its window start
                    // is derived from its item height.
                    pItemNode.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_XS, ITEM_POSITION_LOCAL_YS - 64 * i);

                    pItemNode.SetDisplay(mGameID, fixRoomInfo, (int)i);
                }
            }
        }

    }

    private void SearchRoom()
    {
        if (mRoomList != null)
        {
            string strWord = null;
            // The horizontal field is used when it has text; otherwise the vertical field is used.
            if (!string.IsNullOrEmpty(mSearchInputField.text))
            {
                strWord = mSearchInputField.text;
            }
            else if (mSearchInputField_v.text != null)
            {
                strWord = mSearchInputField_v.text;
            }


            int number = -1;

            // Empty, non-numeric and negative input all mean no filter (-1). For example, 'abc'
            // and '-5' give -1, while '42' gives 42.
            if (strWord == null || strWord == string.Empty)
            {
                number = -1;
            }
            else if (!int.TryParse(strWord, out number))
            {
                number = -1;
            }

            if (number < 0)
            {
                number = -1;
            }

            // Rebuilding only on change keeps the 10-frame poll from resetting the rows, and the
            // current sort type is kept.
            if (number != mNowSearchRoomNumber)
            {
                mNowSearchRoomNumber = number;
                SetData(mNowSortType);
            }
        }
    }

    private void HandleJackpotAndPlayerCountPushEvent(int iEventID, System.Object args)
    {
        EventArgs_PlayerCountAndJackPot eventArgs = (EventArgs_PlayerCountAndJackPot)args;
        ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT JackpotPush = eventArgs.mPlayerCountAndJackpotPushRes;

        long lCoinNum = JackpotPush.body.jackpotCoin;


        // The jackpot is capped at 99999999 before it is formatted with thousands separators.
        if (lCoinNum > 99999999)
        {
            lCoinNum = 99999999;
        }

        string strMoney = MoneyConvert.GetThousandsSeparator(lCoinNum);
        string strName = JackpotPush.body.jackpotName;

        // Counts are updated in place without re-sorting, so a player-count sort can drift out of
        // order until the next SetData.
        SetRoomListsCurMember(JackpotPush.body.roomList);
        SetPlayerCount();
    }

    private void SetPlayerCount()
    {
        // Only active items in both layouts are refreshed; inactive pooled items are skipped.
        for (int i = 0; i < mItemCache.Length; i++)
        {
            if (mItemCache[i].gameObject.activeSelf)
            {
                mItemCache[i].SetPlayerCount();
            }
        }
        for (int i = 0; i < mItemCache_v.Length; i++)
        {
            if (mItemCache_v[i].gameObject.activeSelf)
            {
                mItemCache_v[i].SetPlayerCount();
            }
        }
    }
}
