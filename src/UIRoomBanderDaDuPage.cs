/*
 * Shows the room list for one game in two parallel layouts: the plain-named widgets and a matching
 * set ending in _v, which are updated together. OpenRoomPage stores the game ID, subscribes to the
 * room-list and player-count/jackpot events, and requests a room list. The room-list reply is
 * parsed by MakeRoomListData into mRoomList. SetData then filters that list by the search number
 * into mRoomListCache, sorts it and hands it to SetShowContentItem. SetShowContentItem recycles a
 * fixed pool of row items so only rows inside the visible window are active. Update re-runs it
 * every frame, polls the search fields every tenth frame and requests player counts and the
 * jackpot every ten seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
//////////////////////////////////////////////////////////////////////////
/// 大厅、房间列表页
public class UIRoomBanderDaDuPage : MonoBehaviour {
    #region 界面显示
    [SerializeField]private Button mHomeButton;                                 // 返回大厅按钮
    [SerializeField]private Button mCashierButton;                              // 兑奖按钮
    [SerializeField]private Button mQuickStartButton;                           // 快速开始按钮
    [SerializeField]private Button mRoomIDSortButton;                           // 房间iD排序按钮
    [SerializeField]private Button mRoomStakesSortButton;                       // 房间砝码排序按钮
    [SerializeField]private Button mRoomHumanCountSortButton;                   // 房间在玩者人数排序按钮
    /// <summary>
    /// Each _v field mirrors the field of the same name without the suffix in the second layout;
    /// handlers, tab highlighting, sizing and row drawing all touch both sets.
    /// </summary>
    [SerializeField]private Button mHomeButton_v;                               // 返回大厅按钮
    [SerializeField]private Button mCashierButton_v;                            // 兑奖按钮
    [SerializeField]private Button mQuickStartButton_v;                         // 快速开始按钮
    [SerializeField]private Button mRoomIDSortButton_v;                         // 房间iD排序按钮
    [SerializeField]private Button mRoomStakesSortButton_v;                     // 房间砝码排序按钮
    [SerializeField]private Button mRoomHumanCountSortButton_v;                 // 房间在玩者人数排序按钮    
    /// <summary>
    /// Each tab's GameObject name must parse as an integer, because HandleRoomTapEvent uses
    /// int.Parse(obj.name) as the tab index. Each tab also needs children named Image and Text,
    /// which SetTapBar looks up by name.
    /// </summary>
    [SerializeField]private Button[] mRoomTapArray;                             // 房间类型选项卡
    [SerializeField]private Button[] mRoomTapArray_v;                            // 房间类型选项卡


    /// <summary>
    /// SearchRoom reads this field before the _v one, so text here takes priority when both fields
    /// hold text.
    /// </summary>
    [SerializeField]private InputField mSearchInputField;                       // 房间Id查询输入框
    [SerializeField]private InputField mSearchInputField_v;                      // 房间Id查询输入框

    /// <summary>
    /// SetData sets this content object's height to row height times the filtered row count.
    /// SetShowContentItem divides its local Y position by the row height to find the first visible
    /// row.
    /// </summary>
    [SerializeField]private GameObject mTableRootObj;                           // 列表滚动区域对象
    [SerializeField]private GameObject mTableRootObj_v;                            // 列表滚动区域对象 
    [SerializeField]private ScrollRect mTableScroll;                            // 列表滚动区域对象
    [SerializeField]private ScrollRect mTableScroll_v;                          // 列表滚动区域对象
    /// <summary>
    /// Only this template's RectTransform size is read; its height is the row stride in the
    /// horizontal layout and in the _v sizing.
    /// </summary>
    [SerializeField]private Transform mTableItemObj;                            // 列表行对象

    [SerializeField]private Transform mTableItemObj_v;                           // 列表行对象
    /// <summary>
    /// Fixed pool of row components that SetShowContentItem activates, repositions and rebinds
    /// instead of creating new rows. When every item in a pool is already active, further visible
    /// rows are skipped.
    /// </summary>
    [SerializeField]private UIRoomBanderDaDuPageItem[] mItemCache;              // 列表缓存对象
    [SerializeField]private UIRoomBanderDaDuPageItem[] mItemCache_v;            // 列表缓存对象

    #endregion

    #region 非显示数据
    /// <summary>
    /// Per-room data built from the room-list reply. Every setter finds a room by exact equality on
    /// roomId. The numeric fields stay zero until a matching entry in the reply or in a
    /// player-count push fills them.
    /// </summary>
    public class RoomInfo
    {
        public string roomId;  
        public int roomtype;
        public int maxmember;  
        public int curMember;
        public long minStakes;  
        public long maxStakes;
        public int bdStakes;
    } ;

    /// <summary>
    /// Full parsed list for the current room type. It is null until a reply for mGameID is parsed
    /// and again after a tab click, and sorting and searching do nothing while it is null.
    /// </summary>
    private List<RoomInfo> mRoomList;               // 房间列表
    /// <summary>
    /// Filtered and sorted view that SetData rebuilds and SetShowContentItem indexes by row number.
    /// Rows are matched to its entries by object reference, not by roomId.
    /// </summary>
    private List<RoomInfo> mRoomListCache = new List<RoomInfo>();          // 房间列表的缓存,用于搜索和排序
    /// <summary>
    /// Holds one of the TYPE_SORT_* codes. It chooses both the comparator in SortRoomListCache and
    /// which column header shows its arrow icons.
    /// </summary>
    private int mNowSortType;                       // 当前排序方式
    /// <summary>
    /// -1 means no filter. Any other value keeps only rooms whose ID string ends with its decimal
    /// digits.
    /// </summary>
    private int mNowSearchRoomNumber = -1;          // 当前查询房间号
    private string mGameID;                         // 游戏ID
    /// <summary>
    /// Update sends the next player-count and jackpot query once Time.time passes this value, then
    /// moves it ten seconds ahead.
    /// </summary>
    private float mNextQueryJeackPotTime = 0.0f;    // 奖池查询间隔（10秒）
    #endregion

    #region 固定常量
    /// <summary>
    /// Size of the visible row window: rows from startIndex up to startIndex + 12 are kept active.
    /// </summary>
    private readonly int ITEM_COUNT_MAX = 13;       // 行对象的个数
    /// <summary>
    /// Local position of the first horizontal row; each later row sits one template-row height
    /// lower.
    /// </summary>
    private readonly int ITEM_POSITION_LOCAL_X = 450;
    private readonly int ITEM_POSITION_LOCAL_Y = -25;
    /// <summary>
    /// Local position of the first row in the _v layout, where rows step down by a fixed 64 units
    /// instead of the template height.
    /// </summary>
    private readonly int ITEM_POSITION_LOCAL_XS = 302;
    private readonly int ITEM_POSITION_LOCAL_YS = -35;
    /// <summary>
    /// Room type sent to the server, set to the tab index plus 2. Update sends the jackpot query
    /// only while this value is zero or above.
    /// </summary>
    private int mNowRoomType = 2;
    #endregion

    #region 基础数值定义
    /// <summary>
    /// Codes come in ascending/descending pairs per column, and GetNowType toggles between the two
    /// codes of a pair. ID_UP is sorted with the highest room number first; see SortRoomListCache.
    /// </summary>
    public const int TYPE_SORT_NORMAL = 0;          // 排序类型
    public const int TYPE_SORT_ID_UP = 1;
    public const int TYPE_SORT_ID_DOWN = 2;
    public const int TYPE_SORT_JETTON_UP = 3;
    public const int TYPE_SORT_JETTON_DOWN = 4;
    public const int TYPE_SORT_PLAYER_UP = 5;
    public const int TYPE_SORT_PLAYER_DOWN = 6;
    #endregion

    //////////////////////////////////////////////////////////////////////////
    /// 初始化
    void Start() {
        // 显示兑现按钮
        if (LoginManager.GetInstance().GetIsShowCashier()) {
            // The cashier buttons in both layouts follow the LoginManager flag. The flag is read
            // only once, when the component starts, so later changes to it are not picked up here.
            mCashierButton.gameObject.SetActive(true);
            mCashierButton_v.gameObject.SetActive(true);
        } else {
            mCashierButton.gameObject.SetActive(false);
            mCashierButton_v.gameObject.SetActive(false);
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// 循环检查
    void Update() {
        //定期检查搜索输入
        if (Time.frameCount % 10 == 0) SearchRoom();
        // 奖池更新请求 && 房间类型不是筹码房间
        if (Time.time > mNextQueryJeackPotTime && mNowRoomType >= 0)
        {
            mNextQueryJeackPotTime = Time.time + 10f; // 10秒钟查询一次
            // The deadline is moved before sending, so at most one query goes out per ten seconds
            // of Time.time. After OpenRoomPage sets type -8, nothing is sent until a reply or a
            // tab click sets a non-negative type.
            LobbyManager.GetInstance().SendQueryPlayerCountAndJackPot(mGameID, (ClientProto.enRoomType)mNowRoomType);
        }

        //显示滚动条滚动后的内容
        SetShowContentItem();
    }

    //////////////////////////////////////////////////////////////////////////
    /// 附件时，挂接事件
    void OnEnable() {
        // 按钮点击事件
        mHomeButton.onClick.AddListener(HandleHomeEvent);
        mQuickStartButton.onClick.AddListener(HandleQuickStartEvent);
        mCashierButton.onClick.AddListener(HandleCashierEvent);
        mRoomIDSortButton.onClick.AddListener(HandleIDSortEvent);
        mRoomStakesSortButton.onClick.AddListener(HandleChipsSortEvent);
        mRoomHumanCountSortButton.onClick.AddListener(HandleHumanCountSortEvent);

        // The second layout's buttons share the same handlers, so a click in either layout runs
        // identical logic. Each addition here has a matching removal in OnDisable, so toggling the
        // page does not stack duplicate listeners.
        mHomeButton_v.onClick.AddListener(HandleHomeEvent);
        mQuickStartButton_v.onClick.AddListener(HandleQuickStartEvent);
        mCashierButton_v.onClick.AddListener(HandleCashierEvent);
        mRoomIDSortButton_v.onClick.AddListener(HandleIDSortEvent);
        mRoomStakesSortButton_v.onClick.AddListener(HandleChipsSortEvent);
        mRoomHumanCountSortButton_v.onClick.AddListener(HandleHumanCountSortEvent);
        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            // Tabs use a pointer-click delegate rather than Button.onClick because the handler
            // needs the clicked GameObject, whose name gives the tab index.
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
        }
        for (int i = 0; i < mRoomTapArray_v.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray_v[i].gameObject).onClick += HandleRoomTapEvent;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// 取消组件是，解除挂接的事件
    void OnDisable() {
        // 按钮点击事件
        mHomeButton.onClick.RemoveListener(HandleHomeEvent);
        // Each removal mirrors an addition in OnEnable, since UnityEvent.AddListener would
        // otherwise register the handler a second time on the next enable.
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
            // -= removes the same method group that OnEnable added with +=.
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick -= HandleRoomTapEvent;
        }
        for (int i = 0; i < mRoomTapArray_v.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray_v[i].gameObject).onClick -=  HandleRoomTapEvent;
        }
    }



    //////////////////////////////////////////////////////////////////////////
    /// 解除引用
    void OnDestroy() {
        // Drops the serialized references, then removes the global subscriptions made in
        // OpenRoomPage so the notifier no longer holds this page's handlers.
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

        // 事件移除
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            // The null check lets teardown skip the removal when no notifier instance is returned.
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }
    }

    // 公共方法
    #region 公共方法
    //////////////////////////////////////////////////////////////////////////
    /// 画面载入时
    public void OpenRoomPage(string strGameID) {
        // This game ID filters replies in MakeRoomListData and is sent with every room-list and
        // jackpot query from this page.
        mGameID = strGameID;

        // 事件监听
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        // Removing before adding means repeated OpenRoomPage calls end with each handler
        // registered once. OpenRoomPage then selects tab index -10 through SelectRoomTap.
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);

        // 选择房间类型的选项卡
        SelectRoomTap(mGameID, -10);
    }

    /// <summary>
    /// Highlights a tab and requests its room list with room type iIndex + 2. From OpenRoomPage the
    /// index is -10: SetTapBar treats any negative index as tab 0, while mNowRoomType and the
    /// request use -8. The reply handler later overwrites mNowRoomType with the type the server
    /// returns.
    /// </summary>
    private void SelectRoomTap(string strGameID, int iIndex) {
        if (iIndex > mRoomTapArray.Length) {
            return;
        }

        // 设置选项卡
        SetTapBar(iIndex);
        // 设置房间类型
        mNowRoomType = iIndex + 2;

        // 获得房间列表
        LobbyManager.GetInstance().SendQueryRoomList(strGameID, iIndex + 2);

        if (iIndex > mRoomTapArray_v.Length)
        {
            return;
        }

        // 设置选项卡
        SetTapBar(iIndex);
        // 设置房间类型
        mNowRoomType = iIndex + 2;

        // 获得房间列表
        LobbyManager.GetInstance().SendQueryRoomList(strGameID, iIndex + 2);
    }
    #endregion

    #region 设置选项卡
    //////////////////////////////////////////////////////////////////////////
    /// 选项卡的背景和文字是的显示变更
    private void SetTapBar(int iIndex) {
        // 消除之前选项卡的选中效果
        GameObject tempBackgroundObj;
        // First pass resets every tab in both layouts to the unselected look: the background Image
        // is hidden and the Text turns black.
        for (int i = 0; i < mRoomTapArray.Length; i++) {
            tempBackgroundObj = mRoomTapArray[i].transform.Find("Image").gameObject;
            if (tempBackgroundObj != null) {
                tempBackgroundObj.SetActive(false);
            }

            Transform tempTextObjTransform = mRoomTapArray[i].transform.Find("Text");
            if (tempTextObjTransform != null) {
                Text tempTextObj = tempTextObjTransform.GetComponent<Text>();
                if (tempTextObj != null) {
                    tempTextObj.color = Color.black;
                }
            }
        }

        GameObject tempBackgroundObj2;
        for (int i = 0; i < mRoomTapArray_v.Length; i++)
        {
            tempBackgroundObj2 = mRoomTapArray_v[i].transform.Find("Image").gameObject;
            if (tempBackgroundObj2 != null)
            {
                tempBackgroundObj2.SetActive(false);
            }

            Transform tempTextObjTransform = mRoomTapArray_v[i].transform.Find("Text");
            if (tempTextObjTransform != null)
            {
                Text tempTextObj = tempTextObjTransform.GetComponent<Text>();
                if (tempTextObj != null)
                {
                    tempTextObj.color = Color.black;
                }
            }
        }


        // 如果-1，则默认选中第一个，否则选中当前选项卡
        tempBackgroundObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
        if (tempBackgroundObj != null) {
            tempBackgroundObj.SetActive(true);
        }

        // A negative index falls back to tab 0, so -10 from OpenRoomPage highlights the first tab.
        // The same index is applied to the _v tabs, so both arrays must be at least iIndex + 1
        // long.
        GameObject tempSelectedTextObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
        GameObject tempBackgroundObj1 = mRoomTapArray_v[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
        if (tempBackgroundObj1 != null)
        {
            tempBackgroundObj1.SetActive(true);
        }

        GameObject tempTextObj1 = mRoomTapArray_v[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;

        // The selected tab's text turns white in both layouts, set after the black reset above so
        // it wins.
        if (tempSelectedTextObj != null) {
            Text tempObj = tempSelectedTextObj.GetComponent<Text>();
            if (tempObj != null) {
                tempObj.color = Color.white;
            }
        }
        if (tempTextObj1 != null)
        {
            Text tempObj = tempTextObj1.GetComponent<Text>();
            if (tempObj != null)
            {
                tempObj.color = Color.white;
            }
        }

    }
    #endregion

    #region 房间列表事件处理
    //////////////////////////////////////////////////////////////////////////
    /// 返回房间信息列表
    void HandleQueryRoomListEvent(int iEventID, object args) {
        // args must be an EventArgs_QueryRoomList; the explicit cast throws InvalidCastException
        // otherwise.
        EventArgs_QueryRoomList tempEventArgs = (EventArgs_QueryRoomList)args;
        ClientProto.SC_CMD_QUERY_ROOMLIST roomListData = tempEventArgs.mQueryRoomListRes;

        // A non-empty willShowMessage is shown in an OK message box before the list is processed.
        // A numeric string is treated as an enLanguage key and looked up through LocManager, e.g.
        // "12" shows the text for value 12. Any other string, e.g. "Server busy", is shown
        // verbatim.
        if (roomListData.body.willShowMessage != null && roomListData.body.willShowMessage.Length > 0) {
            int iTextID = 0;
            string strShowText = string.Empty;
            if(int.TryParse(roomListData.body.willShowMessage,out iTextID))
            {
                strShowText = LocManager.GetInstance().GetText((enLanguage)iTextID);
            }
            else
            {
                strShowText = roomListData.body.willShowMessage;
            }
            // An empty or null lookup result suppresses the box, while the list is still processed
            // below.
            if(strShowText != null && strShowText != string.Empty)
            {   
                GameObject tempMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (tempMessageBox != null) {
                    UIMessageBoxPage tempMessageBoxComponent = tempMessageBox.GetComponent<UIMessageBoxPage>();
                    if (tempMessageBoxComponent != null) {
                        tempMessageBoxComponent.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), strShowText, HandleMessageBoxEvent);
                    }
                }
            }
        }
        // Parsing runs whether or not a message was shown, but mRoomList is replaced only when the
        // reply's game ID equals mGameID.
        MakeRoomListData(roomListData);

        // 创建的数据不为空，则更新显示数据
        if (mRoomList != null) {
            // The server's room type overrides the requested one, and the tab bar follows it
            // through roomType - 2; for example, type 3 highlights tab 1.
            mNowRoomType = (int)roomListData.body.roomType;
            SetTapBar(roomListData.body.roomType - 2);
            // Each new list starts sorted by player count, highest first. This also switches the
            // active header to the player column, and both layouts scroll back to the top.
            SetData(TYPE_SORT_PLAYER_DOWN);
            // Both lists scroll back to their top (1).
            mTableScroll.verticalNormalizedPosition = 1;
            mTableScroll_v.verticalNormalizedPosition = 1;
            // 设置自己的钱数，刷新等级、奖励领取信息
            LoginManager.GetInstance().SetMyCoin(roomListData.body.allCoin);
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
        } else {
            // Reached when no list has been built yet, for example when a reply for another game
            // arrives after a tab click cleared mRoomList.
            Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
        }
    }


    //////////////////////////////////////////////////////////////////////////
    /// 制作房间列表数据
    private void MakeRoomListData(ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes) {
        //齿轮房间列表数据
        if(mGameID == queryRoomListRes.body.gameid) {
            ClientProto.RoomList roomList = queryRoomListRes.body.roomList;   
            // A missing roomList or roomId returns before mRoomList is replaced, leaving the
            // previous list, or null, in place.
            if(roomList == null)
            {
                return;
            }              
            if(roomList.roomId == null)
            {
                return;
            }
            // 房间ID分割成数组
            string[] roomIdArray = roomList.roomId.Split(',');                               
            // 房间列表赋值
            mRoomList = new List<UIRoomBanderDaDuPage.RoomInfo>();
            // Room IDs are comma-separated tokens, and a token "a-b" expands to every integer from
            // a to b inclusive. Expanded IDs are stored as k.ToString(), so "3-5" yields "3", "4",
            // "5" with no padding or letters, while a plain token is stored exactly as sent. A
            // non-numeric range bound throws FormatException from int.Parse.
            for (int i = 0; i < roomIdArray.Length; i++)
            {
                // Empty tokens, such as the one after a trailing comma, are skipped rather than
                // added as rooms.
                if(roomIdArray[i] == null || roomIdArray[i] == string.Empty)
                {
                    continue;
                }
                if (roomIdArray[i].IndexOf("-") >= 0)
                {
                    string[] strKey = roomIdArray[i].Split('-');
                    for (int k = int.Parse(strKey[0]); k <= int.Parse(strKey[1]); k++)
                    {
                        RoomInfo roomInfo = new RoomInfo();
                        roomInfo.roomId = k.ToString();
                        mRoomList.Add(roomInfo);
                    }
                }
                else
                {
                    RoomInfo roomInfo = new RoomInfo();
                    roomInfo.roomId = roomIdArray[i].ToString();
                    mRoomList.Add(roomInfo);
                }               
            }
            // 房间最大人数配置
            for (int i = 0; i < roomList.maxMemberRoomId.Length; i++)
            {
                // The array index i is the value stored as maxmember. Each entry lists the rooms
                // whose capacity equals its position; for example, maxMemberRoomId[6] = "7,9-10"
                // gives rooms "7", "9" and "10" a maxmember of 6 if those IDs exist in mRoomList.
                string[] maxMemberRoomIdArray = roomList.maxMemberRoomId[i].Split(',');
                for (int j = 0; j < maxMemberRoomIdArray.Length; j++)
                {
                    if(maxMemberRoomIdArray[j] == null || maxMemberRoomIdArray[j] == string.Empty)
                    {
                        continue;
                    }
                    if (maxMemberRoomIdArray[j].IndexOf("-") >= 0)
                    {
                        string[] strKey = maxMemberRoomIdArray[j].Split('-');
                        for (int k = int.Parse(strKey[0]); k <= int.Parse(strKey[1]); k++)
                        {
                            SetMaxMember(k.ToString(), i);
                        }
                    }
                    else
                    {
                        SetMaxMember(maxMemberRoomIdArray[j], i);
                    }
                }
            }
            // Player counts are applied only after the list exists, because SetCurMember can only
            // update rooms that are already in mRoomList.
            SetRoomListsCurMember(queryRoomListRes.body.playerCount);
            // 最小、最大掺水值
            for (int i = 0; i < queryRoomListRes.body.roomList.blind.Length; i++)
            {
                // Each blind entry writes its small and big values to minStakes and maxStakes on
                // every room its room string lists, using the same comma and range rules as the
                // room IDs.
                roomIdArray = queryRoomListRes.body.roomList.blind[i].room.Split(',');
                for (int j = 0; j < roomIdArray.Length; j++)
                {
                    if(roomIdArray[j] == null || roomIdArray[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomIdArray[j].IndexOf("-") >= 0)
                    {
                        string[] strKey = roomIdArray[j].Split('-');
                        for (int k = int.Parse(strKey[0]); k <= int.Parse(strKey[1]); k++)
                        {                          
                                SetMinMaxCoin(k.ToString(), queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                        }
                    }
                    else
                    {SetMinMaxCoin(roomIdArray[j],queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                    }
                }
            }
            // 装水
            for (int i = 0; i < queryRoomListRes.body.roomList.minMax.Length; i++)
            {
                // Each minMax entry writes its max value to bdStakes on every room it lists;
                // bdStakes is the key used by the stakes sort.
                roomIdArray = queryRoomListRes.body.roomList.minMax[i].room.Split(',');
                for (int j = 0; j < roomIdArray.Length; j++)
                {
                    if(roomIdArray[j] == null || roomIdArray[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomIdArray[j].IndexOf("-") >= 0)
                    {
                        string[] strKey = roomIdArray[j].Split('-');
                        for (int k = int.Parse(strKey[0]); k <= int.Parse(strKey[1]); k++)
                        {
                            SetBanderCoin(k.ToString(), queryRoomListRes.body.roomList.minMax[i].max);
                        }
                    }
                    else
                    {
                        SetBanderCoin(roomIdArray[j], queryRoomListRes.body.roomList.minMax[i].max);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Player counts arrive as one comma-separated string covering consecutive rooms, starting at
    /// startRoomId with its first two characters dropped. For example, startRoomId "XX007" with
    /// count "4,,2" gives base 7 and width 3. Room 7 gets 4, room 8 gets 0 for the empty slot, and
    /// room 9 gets 2.
    /// </summary>
    private void SetRoomListsCurMember(ClientProto.RoomPlayerCount playerCount)
    {
        string[] playerCountArray = playerCount.count.Split(',');
        // roomidpad is the first room number; subtracting it from the loop number turns that
        // number back into an index into playerCountArray.
        int roomidpad  =  int.Parse(playerCount.startRoomId.Substring(2));
        for (int i = int.Parse(playerCount.startRoomId.Substring(2)); i < int.Parse(playerCount.startRoomId.Substring(2)) + playerCountArray.Length; i++)
        {
            if(playerCountArray[i-roomidpad] == null || playerCountArray[i - roomidpad] == string.Empty)
            {
                // Empty slots count as zero players. The width passed along is the digit count of
                // startRoomId after its prefix, so SetCurMember can restore the leading zeros.
                SetCurMember(i.ToString(), 0, playerCount.startRoomId.Substring(2).Length);
            }
            else {               
                SetCurMember(i.ToString(), int.Parse(playerCountArray[i - roomidpad]), playerCount.startRoomId.Substring(2).Length);
            }
            
        }
    }
    /// <summary>
    /// Linear search by exact roomId: only the first match is updated, and an ID that is not in the
    /// list is ignored.
    /// </summary>
    private void SetBanderCoin(string roomId, long coinNum)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                // The long amount is narrowed to int because bdStakes, the stakes sort key, is an
                // int.
                mRoomList[i].bdStakes = (int)coinNum;
                Debug.Log("当前Bandar的钱数为:" + coinNum + "  当前位置为:"+ i);
                return;
            }
        }
    }

    /// <summary>
    /// Same first-match lookup as SetBanderCoin; it stores the blind's small and big values
    /// unchanged as longs.
    /// </summary>
    private void SetMinMaxCoin(string roomId, long min, long max)
    {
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
    /// 设置房間最大人数
    private void SetMaxMember(string roomId, int maxMember) {
        // Stores the capacity it is given, which MakeRoomListData takes from the index of the
        // config array entry.
        for (int i = 0; i < mRoomList.Count; i++) {
            if (mRoomList[i].roomId == roomId) {
                mRoomList[i].maxmember = maxMember;
                return;
            }
        }
    }

    /// 设置房間当前人数
    private void SetCurMember(string roomId, int curMember, int len) {
        // Rebuilds the stored ID form from a bare number: it pads to len digits with zeros, then
        // adds the prefix "BD" for even numbers and "AD" for odd ones. For example, "8" with len 3
        // becomes "BD008" and "9" becomes "AD009".
        if (int.Parse(roomId) % 2 == 0)
        {
            string tempid;
            tempid = roomId.PadLeft(len, '0');
            roomId = "BD" + tempid;
        }
        else
        {
            string tempid;
            tempid = roomId.PadLeft(len, '0');
            roomId = "AD" + tempid;
        }
        // Only an exact match updates curMember, so counts for IDs not in mRoomList are dropped.
        // The null check covers pushes that arrive before any list exists or after a tab click
        // cleared it.
        if (mRoomList != null) {
            for (int i = 0; i < mRoomList.Count; i++) {
                if (mRoomList[i].roomId == roomId)
                {
                    mRoomList[i].curMember = curMember;
                    return;
                }           
            }
        }
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////
    /// 对话框关闭
    private void HandleMessageBoxEvent(enBoxType eType) {
        // Every result closes the box by popping the message-box layer; eType is not examined.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    #region 按钮事件处理
    //////////////////////////////////////////////////////////////////////////
    /// 兑现
    private void HandleCashierEvent() {
        // 音效
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("现金兑换");
        // Two routes: builds whose identifier differs from LoginManager.NORMAL_APP_LIVE_ID, and
        // every Windows player, open S_BANKPAGE. The live identifier on any other platform opens
        // S_BANKPAGE_GARTARO.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer) 
        {
            GameObject tempGo = UGUITools.Push(UGUITools.S_BANKPAGE,false);
            if(tempGo != null)
            {
                // IsBankRequireRule decides whether the pushed page is driven through
                // UIBankPageForVertical or UIBankPage; both are opened with the same (false, true)
                // arguments.
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical tempBankPageComponent = tempGo.GetComponent<UIBankPageForVertical>();
                    if(tempBankPageComponent != null)
                    {
                        tempBankPageComponent.OpenBankPage(false,true);
                    }
                }
                else
                {
                    UIBankPage tempBankPageComponent = tempGo.GetComponent<UIBankPage>();
                    if (tempBankPageComponent != null)
                    {
                        tempBankPageComponent.OpenBankPage(false, true);
                    }
                }
            }
        } 
        else if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID)
        { 
            GameObject tempGo = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if(tempGo != null)
            {
                UIBankGartaroPage tempBankPageComponent = tempGo.GetComponent<UIBankGartaroPage>();
                if(tempBankPageComponent != null)
                {
                    tempBankPageComponent.OpenBankPage(false,true);
                }
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// 返回大厅
    private void HandleHomeEvent() {
        //音效
        Debug.Log("返回主界面");
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // Subscriptions are removed before the page closes, so the room-list and jackpot handlers
        // stop receiving events once the lobby takes over.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }

        // The horizontal lobby is tried first and the vertical one only when no horizontal
        // instance exists; if neither exists, nothing closes.
        if (UILobby.GetInstance() != null)
        {
            UILobby.GetInstance().CloseRoomPage();
        }
        else if (UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().CloseRoomPage();
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// 快速开始
    private void HandleQuickStartEvent() {
        //音效
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // Pushes the seat page and opens it through OpenQuickSeatPage with mGameID only; the
        // current room list, search and sort state are not passed.
        GameObject seat = UGUITools.Push(UGUITools.S_GAME8_UIBDDADUSEATPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (seat != null)
        {
            UIBdDaDuSeatPage seatpage = seat.GetComponent<UIBdDaDuSeatPage>();
            if (seatpage != null)
            {
                seatpage.OpenQuickSeatPage(mGameID);
            }
        }
    }
    #endregion

    #region 列表排序
    //////////////////////////////////////////////////////////////////////////
    /// 行数ID排序
    private void HandleIDSortEvent() {
        //音效
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        // GetNowType updates the arrow icons and returns the next sort code. The list is rebuilt
        // only when one exists, so a click before the first reply changes only the icons and
        // leaves mNowSortType as it was.
        int iType = GetNowType(TYPE_SORT_ID_UP);

        if (mRoomList != null) {
            SetData(iType);
        }

        Debug.Log("ID排序");
    }

    //////////////////////////////////////////////////////////////////////////
    /// 砝码排序
    private void HandleChipsSortEvent() {
        //音效
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        // Same flow as the ID header, toggling between the two stakes sort codes.
        int iType = GetNowType(TYPE_SORT_JETTON_UP);

        if (mRoomList != null) {
            SetData(iType);
        }
        Debug.Log("砝码排序");
    }

    //////////////////////////////////////////////////////////////////////////
    /// 在玩者人数排序
    private void HandleHumanCountSortEvent() {
        //音效
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        // Same flow again; after a reply the list is PLAYER_DOWN, so the first click here gives
        // PLAYER_UP.
        int iType = GetNowType(TYPE_SORT_PLAYER_UP);

        if (mRoomList != null) {
            SetData(iType);
        }

        Debug.Log("人数排序");
    }

    //////////////////////////////////////////////////////////////////////////
    ///获得下一个需要的排序类型
    private int GetNowType(int iWishType) {
        // The arrow icons live under child 1 of each header. Clicking ID while the sort is ID_UP
        // or NORMAL returns ID_DOWN with the down arrow; from any other state it returns ID_UP
        // with the up arrow. Repeated clicks therefore alternate DOWN, UP, DOWN.
        if (iWishType == TYPE_SORT_ID_UP) {
            mRoomIDSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomIDSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
            mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
            if (mNowSortType == iWishType || mNowSortType == TYPE_SORT_NORMAL) {
                mRoomIDSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomIDSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
                mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
                return TYPE_SORT_ID_DOWN;
            }
        } else if (iWishType == TYPE_SORT_JETTON_UP) {
            mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
            mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
            // The stakes header has no NORMAL case: coming from another column gives JETTON_UP, a
            // second click JETTON_DOWN, and a third JETTON_UP again.
            if (mNowSortType == iWishType) {
                mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
                mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
                return TYPE_SORT_JETTON_DOWN;
            }
        } else if (iWishType == TYPE_SORT_PLAYER_UP) {
            mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
            mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
            // Works like the stakes header: only a current PLAYER_UP turns into PLAYER_DOWN.
            if (mNowSortType == iWishType) {
                mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
                mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
                mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
                return TYPE_SORT_PLAYER_DOWN;
            }
        }
        // Codes other than the three UP values pass through unchanged without touching any icon.
        return iWishType;
    }
    #endregion

    #region 房间类型切换
    //////////////////////////////////////////////////////////////////////////
    /// 房间类型
    private void HandleRoomTapEvent(GameObject obj, PointerEventData eventData) {
        // 音效
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        // The tab's GameObject name is its index, so a tab named "1" requests room type 3; a
        // non-numeric name throws FormatException.
        int tmpInt = int.Parse(obj.name);
        // Clearing the sort and mRoomList below means sort clicks and searches do nothing until
        // the new reply arrives. The reply then sorts the new list by player count.
        SetTapBar(tmpInt);
        // 重置排序方式
        mNowSortType = TYPE_SORT_NORMAL;
        // 重置房间列表
        mRoomList = null;
        // 设置当前选择的房间类型
        mNowRoomType = tmpInt+2;
        // 刷新列表
        LobbyManager.GetInstance().SendQueryRoomList(mGameID, tmpInt+2);
    }
    #endregion

    #region 刷新
    //////////////////////////////////////////////////////////////////////////
    /// 刷新选项卡的按钮及箭头
    private void UpdateButtonAndArrow() {
        // ID排序
        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP || mNowSortType == TYPE_SORT_ID_DOWN) {
            // Child 1 of a header holds the arrow icons and marks the active column; child 0 is
            // shown instead when the column is not the current sort. NORMAL counts as an ID sort
            // here, so an unsorted list highlights the ID header.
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
        // 砝码排序
        else if (mNowSortType == TYPE_SORT_JETTON_UP || mNowSortType == TYPE_SORT_JETTON_DOWN) {
            // For either stakes code, only the stakes header shows child 1 in both layouts.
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
        // 在玩者人数排序
        else if (mNowSortType == TYPE_SORT_PLAYER_UP || mNowSortType == TYPE_SORT_PLAYER_DOWN) {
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

    //////////////////////////////////////////////////////////////////////////
    /// 设置数据
    private void SetData(int iSordType) {
        // The order of steps matters. The sort code and headers update first, then the cache is
        // refilled, sized and sorted. Every pool row is then hidden, so SetShowContentItem
        // re-places each visible row for the new order instead of keeping rows at their old
        // positions.
        mNowSortType = iSordType;
        UpdateButtonAndArrow();

        // The cache is cleared even when mRoomList is null, so the view falls back to empty.
        mRoomListCache.Clear();
        if (mRoomList != null) {

            //按搜索过滤房间列表
            for (int i = 0; i < mRoomList.Count; ++i)
            {
                bool bShow = false;
                // Search filter example: search 12 keeps "112" and "X012" but not "121".
                if (mNowSearchRoomNumber == -1)
                {
                    bShow = true;
                }
                else if (mRoomList[i].roomId.EndsWith(mNowSearchRoomNumber.ToString()))
                {
                    bShow = true;
                }
                if (bShow)
                {
                    mRoomListCache.Add(mRoomList[i]);
                }
            }

            //把中轴设置为所有
            if (mTableRootObj != null || mTableItemObj != null) {
                // The content height matches the filtered list so the ScrollRect range fits it;
                // for example, 40 rooms with 64-unit rows give 2560.
                mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomListCache.Count);
            }
            if (mTableRootObj_v != null || mTableItemObj_v != null)
            {
                mTableRootObj_v.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.y * mRoomListCache.Count);
            }

            //排序房间列表
            SortRoomListCache();

            // Hiding the whole pool forces every visible row to be rebound after sorting.
            for (int i = 0; i < mItemCache.Length; ++i)
            {
                mItemCache[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mItemCache_v.Length; ++i)
            {
                mItemCache_v[i].gameObject.SetActive(false);
            }

            //把可见行生成出来
            SetShowContentItem();

        } else {
            Debug.Log("roomList is null");
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// 排序房间列表
    private void SortRoomListCache()
    {
        // Every comparator parses roomId from its third character on, so each ID in the cache
        // needs a two-character prefix followed by digits, or int.Parse throws. NORMAL and ID_UP
        // order the rooms by that number, highest first.
        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {
            mRoomListCache.Sort(delegate(RoomInfo infoA, RoomInfo infoB)
            {
                // For room numbers 5 (infoA) and 12 (infoB), this returns 12 - 5 = 7, so the room
                // numbered 12 sorts first.
                return int.Parse(infoB.roomId.Substring(2)) - int.Parse(infoA.roomId.Substring(2));
            });
        }
        else if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomListCache.Sort(delegate(RoomInfo infoA, RoomInfo infoB)
            {
                // Reversed operands give ascending room numbers for ID_DOWN.
                return int.Parse(infoA.roomId.Substring(2)) - int.Parse(infoB.roomId.Substring(2));
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)
        {
            mRoomListCache.Sort(delegate(RoomInfo infoA, RoomInfo infoB)
            {
                //当砝码相同时的处理
                if (infoA.bdStakes == infoB.bdStakes)
                {
                    // Equal stakes fall back to ascending room number, so ties get a fixed order
                    // even though List.Sort is not stable.
                    return int.Parse(infoA.roomId.Substring(2)) - int.Parse(infoB.roomId.Substring(2));
                }
                // Ascending by bdStakes, e.g. 500 before 2000.
                return infoA.bdStakes - infoB.bdStakes;
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomListCache.Sort(delegate(RoomInfo infoA, RoomInfo infoB)
            {
                //当砝码相同时的处理
                if (infoA.bdStakes == infoB.bdStakes)
                {
                    return int.Parse(infoA.roomId.Substring(2)) - int.Parse(infoB.roomId.Substring(2));
                }
                // Descending stakes; ties still sort by ascending room number.
                return infoB.bdStakes - infoA.bdStakes;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            mRoomListCache.Sort(delegate(RoomInfo infoA, RoomInfo infoB)
            {
                //当人数相同时的处理
                if (infoA.curMember == infoB.curMember)
                {
                    return int.Parse(infoA.roomId.Substring(2)) - int.Parse(infoB.roomId.Substring(2));
                }
                // Ascending player count with the same ascending room-number tie-break.
                return infoA.curMember - infoB.curMember;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomListCache.Sort(delegate(RoomInfo infoA, RoomInfo infoB)
            {
                //当人数相同时的处理
                if (infoA.curMember == infoB.curMember)
                {
                    return int.Parse(infoA.roomId.Substring(2)) - int.Parse(infoB.roomId.Substring(2));
                }
                // Descending player count, the order used after each reply that yields a list.
                return infoB.curMember - infoA.curMember;
            });
        }
    }
    #endregion

    #region 缓存滚动条滚动后展示的行对象
    //////////////////////////////////////////////////////////////////////////
    /// 滚动后缓存展现行
    public void SetShowContentItem()
    {
        // Returns early unless both pools, the cache and both content/template pairs are assigned.
        // It runs every frame from Update as well as after each SetData.
        if (mItemCache == null || mRoomListCache == null)
        {
            return;
        }
        if (mItemCache_v == null || mRoomListCache == null)
        {
            return;
        }

        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }
        if (mTableRootObj_v == null || mTableItemObj_v == null)
        {
            return;
        }

        //计算起始行
        int startIndex = (int)(mTableRootObj.transform.localPosition.y / (mTableItemObj.GetComponent<RectTransform>().sizeDelta.y));
        // The first visible row is the content's local Y divided by the row height, truncated; for
        // example, Y = 200 with 64-unit rows gives row 3, so rows 3 to 15 are kept. The _v layout
        // divides by its own template height but places rows 64 units apart.
        int startIndex_v = (int)(mTableRootObj_v.transform.localPosition.y / (mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.y));
        int endIndex = startIndex + ITEM_COUNT_MAX;
        int endIndex_v = startIndex_v + ITEM_COUNT_MAX;

        //超过显示范围的删除掉，还在显示范围内的要保留
        for (int i = 0; i < mItemCache.Length; ++i)
        {
            // Rows whose room has left the cache (IndexOf returns -1) or lies outside the window
            // are hidden, which returns them to the pool.
            int iCurIndex = mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo);
            if (iCurIndex < startIndex || iCurIndex >= endIndex || iCurIndex == -1)
            {
                if (mItemCache[i].gameObject.activeSelf)
                {
                    mItemCache[i].gameObject.SetActive(false);
                }
            }
        }

        //这次显示的item和显示飘走的item是相连的，所以再添加一种情况
        //上面如果已经检查过，这里的检查不存在效果，还是清空原来的数据显示，重新排序再来

        //把需要显示的内容显示出来，如果已经还存在和生成过的，就不再重新生成
        for (int i = startIndex >= 0 ? startIndex : 0; i < endIndex; ++i)
        {
            // A negative start, e.g. from overscrolling past the top, is clamped to 0. Indices
            // past the end of the cache are skipped, so a short list fills only part of the
            // window.
            if (i >= mRoomListCache.Count)
            {
                continue;
            }

            RoomInfo thisInfo = mRoomListCache[i];
            // An active row already bound to this RoomInfo by reference stays where it is, so
            // scrolling only rebinds rows that enter the window.
            bool bFound = false;
            for (int j = 0; j < mItemCache.Length; ++j)
            {
                if (mItemCache[j].gameObject.activeSelf)
                {
                    if (mItemCache[j].mFixRoomInfo == thisInfo)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            if (!bFound)
            {
                //找到未使用的元素
                UIRoomBanderDaDuPageItem item = null ;
                // Takes the first inactive pool item; if none is free, this room gets no row on
                // this pass.
                for(int j = 0; j < mItemCache.Length; ++ j)
                {
                    if(!mItemCache[j].gameObject.activeSelf)
                    {
                        item = mItemCache[j];
                        break;
                    }
                }

                //item不会等于null
                if (item != null)
                {               
                    // The item is renamed to the room ID and placed at row i: Y = -25 - height *
                    // i, so row 3 with 64-unit rows sits at -217.
                    item.gameObject.name = thisInfo.roomId;
                    item.gameObject.SetActive(true);
                    item.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);
                    // 传入UIRoomBanderDaDuPageItem
                    item.SetDisplay( mGameID, thisInfo);
                }
            }
        }
        //=======================================================================
        //左边的item
        //超过显示范围的删除掉，还在显示范围内的要保留
        for (int i = 0; i < mItemCache_v.Length; ++i)
        {
            // Same hide pass for the _v pool, using the window computed from the _v content
            // offset.
            int iCurIndex = mRoomListCache.IndexOf(mItemCache_v[i].mFixRoomInfo);
            if (iCurIndex < startIndex_v || iCurIndex >= endIndex_v || iCurIndex == -1)
            {
                if (mItemCache_v[i].gameObject.activeSelf)
                {
                    mItemCache_v[i].gameObject.SetActive(false);
                }
            }
        }


        //这次显示的item和显示飘走的item是相连的，所以再添加一种情况
        //上面如果已经检查过，这里的检查不存在效果，还是清空原来的数据显示，重新排序再来

        //把需要显示的内容显示出来，如果已经还存在和生成过的，就不再重新生成
        for (int i = startIndex_v >= 0 ? startIndex_v : 0; i < endIndex_v; ++i)
        {
            // Same bounds check as the first layout, against the shared cache.
            if (i >= mRoomListCache.Count)
            {
                continue;
            }

            RoomInfo thisInfo = mRoomListCache[i];
            bool bFound = false;
            for (int j = 0; j < mItemCache_v.Length; ++j)
            {
                if (mItemCache_v[j].gameObject.activeSelf)
                {
                    if (mItemCache_v[j].mFixRoomInfo == thisInfo)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            if (!bFound)
            {
                //找到未使用的元素
                UIRoomBanderDaDuPageItem item = null;
                for (int j = 0; j < mItemCache_v.Length; ++j)
                {
                    if (!mItemCache_v[j].gameObject.activeSelf)
                    {
                        item = mItemCache_v[j];
                        break;
                    }
                }

                //item不会等于null
                if (item != null)
                {
                    item.gameObject.name = thisInfo.roomId;
                    item.gameObject.SetActive(true);
                    // _v rows step by a fixed 64 units, so row 3 sits at -35 - 192 = -227 whatever
                    // the template height.
                    item.transform.localPosition = new Vector3((float)ITEM_POSITION_LOCAL_XS, ITEM_POSITION_LOCAL_YS - 64 * i);
                    // 传入UIRoomBanderDaDuPageItem
                    item.SetDisplay(mGameID, thisInfo);
                }
            }
        }
    }
    #endregion

    #region 房间搜索
    //////////////////////////////////////////////////////////////////////////
    // 搜索房间
    private void SearchRoom()
    {
        // Runs every tenth frame from Update and does nothing until a list exists.
        if (mRoomList != null)
        {
            //获得搜索的字符串
            string searchStr = null;
            // The horizontal field wins when both hold text; the _v field is read only while the
            // first one is empty.
            if (!string.IsNullOrEmpty(mSearchInputField.text)) {
                searchStr = mSearchInputField.text;
            } else if (!string.IsNullOrEmpty(mSearchInputField_v.text)) {
                searchStr = mSearchInputField_v.text;
            }

            int ret = -1;

            // 检查搜索输入
            if (searchStr == null || searchStr == string.Empty)
            {
                ret = -1;
            }
            else
            {
                // Non-numeric input means no filter, e.g. "ab" becomes -1. "007" parses to 7 and
                // then matches any ID ending in 7.
                if (!int.TryParse(searchStr, out ret))
                {
                    ret = -1;
                }
            }
            // Numbers that parse but are negative, e.g. "-3", are also turned into -1. SetData
            // runs only when the result differs from mNowSearchRoomNumber, and it reuses the
            // current sort.
            if (ret < 0)
            {
                ret = -1;
            }

            //如果没有变更，就不要重新查询
            if (ret != mNowSearchRoomNumber)
            {
                //重新设置当前搜索房号
                mNowSearchRoomNumber = ret;

                //查询房间
                SetData(mNowSortType);
            }
        }
    }
    #endregion

    #region 查询当前房间人数及奖励金返回
    //////////////////////////////////////////////////////////////////////////
    /// 奖励金返回
    private void HandleJackpotAndPlayerCountPushEvent(int iEventID, object args) {
        // args must be EventArgs_PlayerCountAndJackPot. The push carries a jackpot amount and
        // per-room player counts. The counts are written into mRoomList through
        // SetRoomListsCurMember, and then only the active rows are refreshed.
        EventArgs_PlayerCountAndJackPot tempEventArgs = (EventArgs_PlayerCountAndJackPot)args;
        ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT playerCountData = tempEventArgs.mPlayerCountAndJackpotPushRes;
        // 奖池
        long value = playerCountData.body.jackpotCoin;
        //值做修正
        if (value > 99999999L)
        {
            // The jackpot is capped before formatting, so 123456789 becomes 99999999 and is then
            // passed to MoneyConvert.GetThousandsSeparator.
            value = 99999999L;
        }
        string point = MoneyConvert.GetThousandsSeparator(value);
        string JackpotName = playerCountData.body.jackpotName;

        // 房间玩家数
        SetRoomListsCurMember(playerCountData.body.roomList);

        // 设置玩家数量
        SetPlayerCount();
    }

    /// 设置玩家数量
    private void SetPlayerCount() {
        // Only active rows are told to refresh in each layout; the new counts already sit in the
        // shared RoomInfo objects those rows were bound to.
        for (int i = 0; i < mItemCache.Length; ++i) {
            if (mItemCache[i].gameObject.activeSelf) {
                mItemCache[i].SetPlayerCount();
            }
        }
        for (int i = 0; i < mItemCache_v.Length; ++i)
        {
            if (mItemCache_v[i].gameObject.activeSelf)
            {
                mItemCache_v[i].SetPlayerCount();
            }
        }
    }
    #endregion
}
