/*
 * Runs a room selection page that keeps a landscape layout and a portrait layout (the fields with
 * the S suffix) in step over one shared room list, sort mode and search filter. A room list reply
 * arrives as a global event, MakeRoomListData copies it into mRoomList, and SetData filters it by
 * the searched room number and sorts it into mRoomListCache. SetShowContentItem and
 * SetShowContentItemS then place a fixed pool of item views over the part of that list near the
 * current scroll position. Each frame Update repeats those passes, shows one layout by scaling the
 * other to zero height, polls the visible search field and asks for player counts every ten
 * seconds. Start sends the first list request using the game id and tab index that OpenRoomPage
 * stores, so OpenRoomPage is expected to run first; otherwise the request goes out with an empty
 * game id and tab 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using ClientProto;
using Big2Proto;

/// <summary>
/// 房间选择界面
/// 2017年12月4日21:28:48
/// </summary>
public class UIBig2RoomPage : MonoBehaviour
{
    // 排序方式1 默认排序
    public const int TYPE_SORT_NORMAL = 0;
    // 排序方式2 房间号正序
    public const int TYPE_SORT_ID_UP = 1;
    // 排序方式3 房间号倒序
    public const int TYPE_SORT_ID_DOWN = 2;
    // 排序方式4 砝码正序
    public const int TYPE_SORT_JETTON_UP = 3;
    // 排序方式5 砝码倒序
    public const int TYPE_SORT_JETTON_DOWN = 4;
    // 排序方式6 玩家数量正序
    public const int TYPE_SORT_PLAYER_UP = 5;
    // 排序方式7 玩家数量倒序
    public const int TYPE_SORT_PLAYER_DOWN = 6;
    /// <summary>
    /// Fields without the S suffix drive the list laid out along x and scrolled horizontally; the S
    /// fields are the matching widgets of the list laid out along y, and every click handler is
    /// attached to both sets.
    /// </summary>
    [SerializeField]
    private Button mHomeButton = null;// 主界面按钮
    [SerializeField]
    private Button mQuickStartButton = null;// 快速开始按钮
    [SerializeField]
    private Button mCashierButton = null;// 收银台按钮


    [SerializeField]
    private Button mRoomIDSortButton = null;// 房间号排序按钮
    [SerializeField]
    private Button mRoomChipsSortButton = null;// 筹码排序按钮
    [SerializeField]
    private Button mRoomHumanCountSortButton = null;// 人数排序按钮

    [SerializeField]
    private Image mRoomIDSortArrow = null;// 房间号排序箭头
    [SerializeField]
    private Image mRoomChipsSortArrow = null;// 筹码排序箭头
    [SerializeField]
    private Image mRoomHumanSortArrow = null;// 人数排序箭头

    /// <summary>
    /// HandleRoomTapEvent parses each tab's GameObject name as an integer index, so tab names must
    /// be numbers. OnEnable and OnDisable index mRoomTapArrayS with the same loop counter, so it
    /// must be at least as long as this array. SetTapBar expects each tab to have children named
    /// "Image" and "Text".
    /// </summary>
    [SerializeField]
    private Button[] mRoomTapArray = null;// 房间类型选择Tap
    [SerializeField]
    private GameObject mTableItemObj = null;// 列表Item预制体
    [SerializeField]
    private GameObject mTableRootObj = null;// 列表父节点
    [SerializeField]
    private ScrollRect mTableScroll = null;// 列表ScrollRoot
    [SerializeField]
    private InputField mSearchInputField = null;// 输入搜索房间号
    /// <summary>
    /// Pool of reusable item views for the landscape list. Its length caps how many rooms can be
    /// shown at once, and SetData indexes mItemCacheS with the same counter, so the portrait pool
    /// must be at least this long.
    /// </summary>
    [SerializeField]
    public UIBig2RoomPageItem[] mItemCache = null;// Item缓存

    [SerializeField]
    private Button mHomeButtonS = null;// 主界面按钮
    [SerializeField]
    private Button mQuickStartButtonS = null;// 快速开始按钮
    [SerializeField]
    private Button mCashierButtonS = null;// 收银台按钮


    [SerializeField]
    private Button mRoomIDSortButtonS = null;// 房间号排序按钮
    [SerializeField]
    private Button mRoomChipsSortButtonS = null;// 筹码排序按钮
    [SerializeField]
    private Button mRoomHumanCountSortButtonS = null;// 人数排序按钮

    [SerializeField]
    private Image mRoomIDSortArrowS = null;// 房间号排序箭头
    [SerializeField]
    private Image mRoomChipsSortArrowS = null;// 筹码排序箭头
    [SerializeField]
    private Image mRoomHumanSortArrowS = null;// 人数排序箭头

    [SerializeField]
    private Button[] mRoomTapArrayS = null;// 房间类型选择Tap
    [SerializeField]
    private GameObject mTableItemObjS = null;// 列表Item预制体
    [SerializeField]
    private GameObject mTableRootObjS = null;// 列表父节点
    [SerializeField]
    private ScrollRect mTableScrollS = null;// 列表ScrollRoot
    [SerializeField]
    private InputField mSearchInputFieldS = null;// 输入搜索房间号
    [SerializeField]
    public UIBig2RoomPageItem[] mItemCacheS = null;// Item缓存

    /// <summary>
    /// Scaled to (1,1,1) in landscape and to (1,0,1) in portrait by Update. A zero y scale hides
    /// the root while it stays active, so its scroll position and item states are kept.
    /// </summary>
    [SerializeField]
    private GameObject horizontalRoot;
    [SerializeField]
    private GameObject verticalRoot;

    /// <summary>
    /// 消息弹窗
    /// </summary>
    private GameObject mEscapeMessageBox = null;
    /// <summary>
    /// 当前排序方式
    /// </summary>
    private int mNowSortType = UIBig2RoomPage.TYPE_SORT_NORMAL;
    /// <summary>
    /// 当前搜索的房间号 -1为没有搜索
    /// </summary>
    private int mNowSearchRoomNumber = -1;
    /// <summary>
    /// 房间列表
    /// </summary>
    private List<RoomInfo> mRoomList = new List<RoomInfo>();
    /// <summary>
    /// 房间列表缓存
    /// </summary>
    private List<RoomInfo> mRoomListCache = new List<RoomInfo>();

    /// <summary>
    /// 当前玩的房间类型
    /// </summary>
    private int mNowRoomType = (int)enRoomType.enRoomType_Smallest;

    /// <summary>
    /// Button 正常颜色
    /// </summary>
    private Color mOrderButtonNormalColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Button 灰色
    /// </summary>
    private Color mOrderButtonGrayColor = new Color(200 / 255.0f, 200 / 255.0f, 200 / 255.0f, 128 / 255.0f);
    /// <summary>
    /// 按钮文字位置
    /// </summary>
    private Vector3 buttonTextPos = new Vector3(0, 7f, 0);
    /// <summary>
    /// Records which orientation was last synced: true means the next landscape frame must copy the
    /// portrait scroll position across, false means the next portrait frame must copy the landscape
    /// one.
    /// </summary>
    bool heng;
    /// <summary>
    /// Used as a value type. Items are matched to cache entries with Equals and IndexOf, which for
    /// a struct compare every field, with the two arrays compared by reference, so two entries with
    /// the same room but a different array instance do not match.
    /// </summary>
    public struct RoomInfo
    {
        public int roomType;
        public int roomId;
        public int blind;
        public int playerCount;
        public bool fast;
        public int[] playerIcon;
        public string[] playerName;
    }
    /// <summary>
    /// Last text read from the visible search field; SearchRoom and SearchRoomS copy it into the
    /// other field so both layouts show the same search.
    /// </summary>
    private string searchText = string.Empty;
    /// <summary>
    /// Time.time deadline for the next player count query. Starting at 0 makes the first Update
    /// send the query at once unless OpenRoomPage has pushed it ten seconds out.
    /// </summary>
    private float mNextQueryJeackPotTime = 0;

    /// <summary>
    /// MakeRoomListData only fills the list when this equals "14"; for any other id the list is
    /// left as it was.
    /// </summary>
    private string mGameID = string.Empty;

    /// <summary>
    /// Tab index stored by OpenRoomPage, not a room type; SelectRoomTap adds enRoomType_Smallest to
    /// turn it into one.
    /// </summary>
    int roomType;

    void Awake()
    {
    }

    /// <summary>
    /// Shows or hides both cashier buttons from the login setting, then sends the first room list
    /// request for the stored tab.
    /// </summary>
    void Start()
    {
        if (LoginManager.GetInstance().GetIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
            mCashierButtonS.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
            mCashierButtonS.gameObject.SetActive(false);
        }
        // Set so that the first landscape frame copies the portrait scroll position into the
        // landscape scroll.
        heng = true;
        Debug.LogError("向服务器发送房间列表协议 这是在Start中");
        SelectRoomTap(mGameID, roomType);
        // Asks for quick seat data only while LobbyManager has none cached, so reopening the page
        // does not repeat the request once it has been filled.
        if (LobbyManager.GetInstance().mQuickSeatInfo == null)
        {
            LobbyManager.GetInstance().SendQueryQuickSeatInfo(mGameID);
        }
    }
    void Update()
    {
        // Throttles the player count and jackpot query to once every ten seconds of game time; a
        // negative room type sends nothing and leaves the deadline unchanged, so the check repeats
        // every frame.
        if (Time.time > this.mNextQueryJeackPotTime)
        {
            if (mNowRoomType >= 0)
            {
                this.mNextQueryJeackPotTime = Time.time + 10.0f;
                LobbyManager.GetInstance().SendQueryPlayerCountAndJackPot(mGameID, (enRoomType)mNowRoomType);
            }
        }
        // Both visibility passes run every frame whatever the orientation, because scrolling moves
        // the content roots and items must be swapped in and out as it does.
        SetShowContentItem();
        SetShowContentItemS();

        // Orientation is decided from the screen size every frame; a square screen counts as
        // portrait.
        if (Screen.width > Screen.height)
        {
            horizontalRoot.transform.localScale = new Vector3(1, 1, 1);
            verticalRoot.transform.localScale = new Vector3(1, 0, 1);
            // Only the visible layout's search field is polled, once every tenth frame; the search
            // method copies its text into the hidden field.
            if (Time.frameCount % 10 == 0)
                SearchRoom();

            if (heng)
            {
                // Converts the portrait position, where 1 is the top, into the landscape position,
                // where 0 is the left end: for example portrait 1 becomes landscape 0 and portrait
                // 0.25 becomes 0.75.
                mTableScroll.horizontalNormalizedPosition = 1 - mTableScrollS.verticalNormalizedPosition;
                heng = false;
            }
        }
        else
        {
            horizontalRoot.transform.localScale = new Vector3(1, 0, 1);
            verticalRoot.transform.localScale = new Vector3(1, 1, 1);
            if (Time.frameCount % 10 == 0)
                SearchRoomS();

            if (!heng)
            {
                // The reverse mapping of the landscape branch: landscape 0 (left end) becomes
                // portrait 1 (top).
                mTableScrollS.verticalNormalizedPosition = 1 - mTableScroll.horizontalNormalizedPosition;
                heng = true;
            }
        }

    }

    #region 打开页面
    /// <summary>
    /// Prepares the page before it is shown. All six sort arrows are hidden until SetData picks
    /// one, the lobby notice is requested when isShow is true, and the game id and tab index are
    /// stored for Start. The first periodic query is delayed by ten seconds. Each of the four
    /// events is unsubscribed before it is subscribed, so opening the page again does not register
    /// a handler twice.
    /// </summary>
    public void OpenRoomPage(string strGameID, int roomTypeIndex, bool isShow = false)
    {
        Debug.LogError("进入OpenRoomPage:" + Time.realtimeSinceStartup);
        mRoomIDSortArrow.gameObject.SetActive(false);
        mRoomChipsSortArrow.gameObject.SetActive(false);
        mRoomHumanSortArrow.gameObject.SetActive(false);
        mRoomIDSortArrowS.gameObject.SetActive(false);
        mRoomChipsSortArrowS.gameObject.SetActive(false);
        mRoomHumanSortArrowS.gameObject.SetActive(false);
        if (isShow)
        {
            SendBoxShowRequest();
        }
        this.mNextQueryJeackPotTime = Time.time + 10.0f;
        mGameID = strGameID;
        roomType = roomTypeIndex;
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME14, HandleQueryRoomListEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME14, HandleQueryRoomListEvent);

        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUICK_ROOMLIST_GAME14, HandQuickRoomListEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUICK_ROOMLIST_GAME14, HandQuickRoomListEvent);

        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, 
            HandleJackpotAndPlayerCountPushEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, 
            HandleJackpotAndPlayerCountPushEvent);
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER,
            HandleLobbyBoxShowEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER,
            HandleLobbyBoxShowEvent);


    }

    /// <summary>
    /// 生命周期
    /// </summary>
    void OnDestroy()
    {
        // Checks the notifier with GetInstanceWithoutCreate so that tearing down the page does not
        // create a new notifier just to unsubscribe from it.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME14, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUICK_ROOMLIST_GAME14, HandQuickRoomListEvent);

            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT,
                HandleJackpotAndPlayerCountPushEvent);
            GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER,
                HandleLobbyBoxShowEvent);
        }
        // Drops the references to the scene widgets once the handlers are gone.
        mHomeButton = null;
        mQuickStartButton = null;
        mCashierButton = null;
        mRoomIDSortButton = null;
        mRoomChipsSortButton = null;
        mRoomHumanCountSortButton = null;
        mRoomTapArray = null;
        mTableItemObj = null;
        mTableRootObj = null;
        mSearchInputField = null;
        mHomeButtonS = null;
        mQuickStartButtonS = null;
        mCashierButtonS = null;
        mRoomIDSortButtonS = null;
        mRoomChipsSortButtonS = null;
        mRoomHumanCountSortButtonS = null;
        mRoomTapArrayS = null;
        mTableItemObjS = null;
        mTableRootObjS = null;
        mSearchInputFieldS = null;
    }

    /// <summary>
    /// 添加点击事件监听
    /// </summary>
    void OnEnable()
    {

        // Each handler is attached to both the landscape and the portrait button, so either layout
        // triggers the same logic on the shared state.
        this.mHomeButton.onClick.AddListener(HandleHomeEvent);
        this.mQuickStartButton.onClick.AddListener(HandleQuickStartEvent);
        this.mCashierButton.onClick.AddListener(HandleCashierEvent);
        this.mRoomIDSortButton.onClick.AddListener(HandleIDSortEvent);
        this.mRoomChipsSortButton.onClick.AddListener(HandleChipsSortEvent);
        this.mRoomHumanCountSortButton.onClick.AddListener(HandleHumanCountSortEvent);

        this.mHomeButtonS.onClick.AddListener(HandleHomeEvent);
        this.mQuickStartButtonS.onClick.AddListener(HandleQuickStartEvent);
        this.mCashierButtonS.onClick.AddListener(HandleCashierEvent);
        this.mRoomIDSortButtonS.onClick.AddListener(HandleIDSortEvent);
        this.mRoomChipsSortButtonS.onClick.AddListener(HandleChipsSortEvent);
        this.mRoomHumanCountSortButtonS.onClick.AddListener(HandleHumanCountSortEvent);

        // The tab listener receives the clicked tab's GameObject, whose name HandleRoomTapEvent
        // parses. The loop is bounded by the landscape array and indexes the portrait array with
        // the same counter.
        for (int i = 0; i < this.mRoomTapArray.Length; i++)
        {
            EventTriggerListener.Get(this.mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
            EventTriggerListener.Get(this.mRoomTapArrayS[i].gameObject).onClick += HandleRoomTapEvent;
        }

    }
    #endregion

    /// <summary>
    /// 移除点击事件监听
    /// </summary>
    void OnDisable()
    {
        // Removes exactly the listeners added in OnEnable, so disabling and enabling the page
        // again does not stack duplicate handlers.
        this.mHomeButton.onClick.RemoveListener(HandleHomeEvent);
        this.mQuickStartButton.onClick.RemoveListener(HandleQuickStartEvent);
        this.mCashierButton.onClick.RemoveListener(HandleCashierEvent);
        this.mRoomIDSortButton.onClick.RemoveListener(HandleIDSortEvent);
        this.mRoomChipsSortButton.onClick.RemoveListener(HandleChipsSortEvent);
        this.mRoomHumanCountSortButton.onClick.RemoveListener(HandleHumanCountSortEvent);


        this.mHomeButtonS.onClick.RemoveListener(HandleHomeEvent);
        this.mQuickStartButtonS.onClick.RemoveListener(HandleQuickStartEvent);
        this.mCashierButtonS.onClick.RemoveListener(HandleCashierEvent);
        this.mRoomIDSortButtonS.onClick.RemoveListener(HandleIDSortEvent);
        this.mRoomChipsSortButtonS.onClick.RemoveListener(HandleChipsSortEvent);
        this.mRoomHumanCountSortButtonS.onClick.RemoveListener(HandleHumanCountSortEvent);
        for (int i = 0; i < this.mRoomTapArray.Length; i++)
        {
            EventTriggerListener.Get(this.mRoomTapArray[i].gameObject).onClick -= HandleRoomTapEvent;
            EventTriggerListener.Get(this.mRoomTapArrayS[i].gameObject).onClick -= HandleRoomTapEvent;
        }
    }
    /// <summary>
    /// Builds a request with only its cmd set, serializes it to JSON with JsonUtility and sends it;
    /// the text to show is handled by HandleLobbyBoxShowEvent through the lobby word event
    /// subscribed in OpenRoomPage.
    /// </summary>
    void SendBoxShowRequest()
    {
        CS_SUBS_LOBBY_WORD_7POKER req = new CS_SUBS_LOBBY_WORD_7POKER();
        req.cmd = (int)ClientProto.command.CMD_LOBBY_WORD_BIG2;
        string jsonString = JsonUtility.ToJson(req);
        NetworkManager.Send(jsonString, false);
    }
    /// <summary>
    /// The event argument is cast straight to a string; a null or empty message shows nothing.
    /// Otherwise a message box with a single OK button is pushed, and its callback pops it again
    /// when OK is pressed.
    /// </summary>
    void HandleLobbyBoxShowEvent(int iEventID, System.Object args)
    {
        string message = (string)args;
        if (string.IsNullOrEmpty(message))
            return;
        GameObject escMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        if (escMessageBox)
        {
            UIMessageBoxPage escMessageBoxPage = escMessageBox.GetComponent<UIMessageBoxPage>();
            if (escMessageBoxPage != null)
            {
                escMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_LOBBY_BOX_TITLE), message, (enBoxType eType) =>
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
    /// An index at or past the end of the tab array is ignored, and then no request is sent and the
    /// highlighted tab does not change.
    /// </summary>
    private void SelectRoomTap(string strGameID, int iIndex)
    {
        if (iIndex >= this.mRoomTapArray.Length)
        {
            return;
        }
        this.SetTapBar(iIndex);
        // The tab index is offset by enRoomType.enRoomType_Smallest to get the room type that is sent to the
        // server and used for the periodic query.
        mNowRoomType = iIndex + (int)enRoomType.enRoomType_Smallest;
        // Sends the same offset value that was just stored; the reply comes back through
        // HandleQueryRoomListEvent, which rebuilds the list.
        LobbyManager.GetInstance().SendQueryRoomList(strGameID, iIndex + (int)enRoomType.enRoomType_Smallest);
    }

    /// <summary>
    /// First resets every tab in both arrays to no highlight image and black text, then highlights
    /// the chosen tab in both arrays with its image and white text. A negative index is clamped to
    /// 0, so for example -1 highlights the first tab.
    /// </summary>
    private void SetTapBar(int iIndex)
    {
        GameObject imageGameObject;
        for (int i = 0; i < this.mRoomTapArray.Length; i++)
        {
            imageGameObject = this.mRoomTapArray[i].transform.Find("Image").gameObject;
            if (imageGameObject != null)
            {
                imageGameObject.SetActive(false);
            }
            Transform textTransform = this.mRoomTapArray[i].transform.Find("Text");
            if (textTransform != null)
            {
                Text textObject = textTransform.GetComponent<Text>();
                if (textObject != null)
                {
                    // 设置颜色
                    textObject.color = Color.black;
                }
            }
        }
        // The same clamp is applied to both arrays, so the landscape and portrait tabs always
        // highlight the same position.
        imageGameObject = this.mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
        if (imageGameObject != null)
        {
            imageGameObject.SetActive(true);
        }
        GameObject chosenTextObj = this.mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
        if (chosenTextObj != null)
        {
            Text textObject = chosenTextObj.GetComponent<Text>();
            if (textObject != null)
            {
                // 设置颜色
                textObject.color = Color.white;
            }
        }
        for (int i = 0; i < this.mRoomTapArrayS.Length; i++)
        {
            imageGameObject = this.mRoomTapArrayS[i].transform.Find("Image").gameObject;
            if (imageGameObject != null)
            {
                imageGameObject.SetActive(false);
            }
            Transform textTransform = this.mRoomTapArrayS[i].transform.Find("Text");
            if (textTransform != null)
            {
                Text textObject = textTransform.GetComponent<Text>();
                if (textObject != null)
                {
                    // 设置颜色
                    textObject.color = Color.black;
                }
            }
        }
        imageGameObject = this.mRoomTapArrayS[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
        if (imageGameObject != null)
        {
            imageGameObject.SetActive(true);
        }
        GameObject chosenTextObjS = this.mRoomTapArrayS[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
        if (chosenTextObjS != null)
        {
            Text textObject = chosenTextObjS.GetComponent<Text>();
            if (textObject != null)
            {
                // 设置颜色
                textObject.color = Color.white;
            }
        }

    }


    #region 排序和UI更新

    /// <summary>
    /// 排序缓存列表
    /// </summary>
    private void SortRoomListCache()
    {
        // 根据不同的排序方式先排序
        if (this.mNowSortType == UIBig2RoomPage.TYPE_SORT_NORMAL
            || this.mNowSortType == UIBig2RoomPage.TYPE_SORT_ID_UP)
        {
            // 啥也不干
        }
        else if (this.mNowSortType == UIBig2RoomPage.TYPE_SORT_ID_DOWN)
        {
            // The normal and ascending-id modes leave the list in the order the rooms were
            // received; this branch is the only one that orders by id alone, largest id first.
            this.mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                return (b.roomId - a.roomId);
            });
        }
        else if (this.mNowSortType == UIBig2RoomPage.TYPE_SORT_JETTON_UP)
        {
            // Ascending by blind. Equal blinds fall back to ascending room id, which gives a fixed
            // order because List.Sort is not stable: blinds 50 in room 7 and 50 in room 3 put room
            // 3 first.
            this.mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                if (a.blind == b.blind)
                {
                    return a.roomId - b.roomId;
                }
                else
                {
                    return (a.blind - b.blind);
                }
            });
        }
        else if (this.mNowSortType == UIBig2RoomPage.TYPE_SORT_JETTON_DOWN)
        {
            // Descending by blind, with ties still broken by ascending room id, so blinds 100, 50
            // and 50 in rooms 9, 7 and 3 come out as 9, 3, 7.
            this.mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                if (a.blind == b.blind)
                {
                    return a.roomId - b.roomId;
                }
                else
                {
                    return (b.blind - a.blind);
                }
            });
        }
        else if (this.mNowSortType == UIBig2RoomPage.TYPE_SORT_PLAYER_UP)
        {
            // Ascending by player count, with equal counts ordered by ascending room id.
            this.mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                if (a.playerCount == b.playerCount)
                {
                    return a.roomId - b.roomId;
                }
                else
                {
                    return (a.playerCount - b.playerCount);
                }
            });
        }
        else if (this.mNowSortType == UIBig2RoomPage.TYPE_SORT_PLAYER_DOWN)
        {
            // Descending by player count, ties again by ascending room id; this is the mode every
            // fresh list is shown with.
            this.mRoomListCache.Sort((RoomInfo a, RoomInfo b) =>
            {
                if (a.playerCount == b.playerCount)
                {
                    return a.roomId - b.roomId;
                }
                else
                {
                    return (b.playerCount - a.playerCount);
                }
            });
        }
    }

    /// <summary>
    /// 改变按钮颜色和朝向
    /// </summary>
    private void UpdateButtonAndArrow()
    {
        // Two copies of the id button's color block are made that differ only in normalColor:
        // white marks the active sort button and the semi-transparent gray marks the other two.
        // ColorBlock is a struct, so each assignment below gives the button its own copy.
        var btnStateColors1 = new ColorBlock();
        btnStateColors1 = this.mRoomIDSortButton.colors;

        btnStateColors1.normalColor = mOrderButtonNormalColor;

        var btnStateColors2 = new ColorBlock();
        btnStateColors2 = this.mRoomIDSortButton.colors;
        btnStateColors2.normalColor = mOrderButtonGrayColor;

        // All three labels are reset to the default position first, so that only the active
        // button's label ends up shifted left to make room for its arrow.
        this.mRoomIDSortButton.transform.Find("Text").GetComponent<RectTransform>().localPosition = buttonTextPos;
        Debug.Log(this.mRoomChipsSortButton.transform.Find("Text").localPosition);
        this.mRoomChipsSortButton.transform.Find("Text").localPosition = buttonTextPos;
        this.mRoomHumanCountSortButton.transform.Find("Text").localPosition = buttonTextPos;

        // 比较当前排序值，改变UI
        if (this.mNowSortType == TYPE_SORT_NORMAL || this.mNowSortType == TYPE_SORT_ID_UP)
        {
            this.mRoomIDSortButton.colors = btnStateColors1;
            this.mRoomChipsSortButton.colors = btnStateColors2;
            this.mRoomHumanCountSortButton.colors = btnStateColors2;
            this.mRoomIDSortArrow.gameObject.SetActive(true);
            this.mRoomIDSortButton.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomChipsSortArrow.gameObject.SetActive(false);
            this.mRoomHumanSortArrow.gameObject.SetActive(false);
            // Rotation 0 points the arrow for ascending order; the descending branches turn it 180
            // degrees around x, which flips it upside down.
            this.mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_ID_DOWN)
        {
            this.mRoomIDSortButton.colors = btnStateColors1;
            this.mRoomChipsSortButton.colors = btnStateColors2;
            this.mRoomHumanCountSortButton.colors = btnStateColors2;
            this.mRoomIDSortArrow.gameObject.SetActive(true);
            this.mRoomIDSortButton.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomChipsSortArrow.gameObject.SetActive(false);
            this.mRoomHumanSortArrow.gameObject.SetActive(false);
            this.mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(180.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_JETTON_UP)
        {
            this.mRoomIDSortButton.colors = btnStateColors2;
            this.mRoomChipsSortButton.colors = btnStateColors1;
            this.mRoomHumanCountSortButton.colors = btnStateColors2;
            this.mRoomIDSortArrow.gameObject.SetActive(false);
            this.mRoomChipsSortArrow.gameObject.SetActive(true);
            this.mRoomChipsSortButton.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomHumanSortArrow.gameObject.SetActive(false);
            this.mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            this.mRoomIDSortButton.colors = btnStateColors2;
            this.mRoomChipsSortButton.colors = btnStateColors1;
            this.mRoomHumanCountSortButton.colors = btnStateColors2;
            this.mRoomIDSortArrow.gameObject.SetActive(false);
            this.mRoomChipsSortArrow.gameObject.SetActive(true);
            this.mRoomChipsSortButton.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomHumanSortArrow.gameObject.SetActive(false);
            this.mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(180.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            this.mRoomIDSortButton.colors = btnStateColors2;
            this.mRoomChipsSortButton.colors = btnStateColors2;
            this.mRoomHumanCountSortButton.colors = btnStateColors1;
            this.mRoomIDSortArrow.gameObject.SetActive(false);
            this.mRoomChipsSortArrow.gameObject.SetActive(false);
            this.mRoomHumanSortArrow.gameObject.SetActive(true);
            this.mRoomHumanCountSortButton.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            this.mRoomIDSortButton.colors = btnStateColors2;
            this.mRoomChipsSortButton.colors = btnStateColors2;
            this.mRoomHumanCountSortButton.colors = btnStateColors1;
            this.mRoomIDSortArrow.gameObject.SetActive(false);
            this.mRoomChipsSortArrow.gameObject.SetActive(false);
            this.mRoomHumanSortArrow.gameObject.SetActive(true);
            this.mRoomHumanCountSortButton.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(180.0f, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Same logic as UpdateButtonAndArrow for the portrait headers, with one addition: the active
    /// button's "Icon" child is moved to a fixed offset for that button. The icons of inactive
    /// buttons are not moved back.
    /// </summary>
    private void UpdateButtonAndArrowS()
    {
        var btnStateColors1 = new ColorBlock();
        btnStateColors1 = this.mRoomIDSortButtonS.colors;

        btnStateColors1.normalColor = mOrderButtonNormalColor;

        var btnStateColors2 = new ColorBlock();
        btnStateColors2 = this.mRoomIDSortButtonS.colors;
        btnStateColors2.normalColor = mOrderButtonGrayColor;

        this.mRoomIDSortButtonS.transform.Find("Text").GetComponent<RectTransform>().localPosition = buttonTextPos;
        Debug.Log(this.mRoomChipsSortButtonS.transform.Find("Text").localPosition);
        this.mRoomChipsSortButtonS.transform.Find("Text").localPosition = buttonTextPos;
        this.mRoomHumanCountSortButtonS.transform.Find("Text").localPosition = buttonTextPos;

        // 比较当前排序值，改变UI
        if (this.mNowSortType == TYPE_SORT_NORMAL || this.mNowSortType == TYPE_SORT_ID_UP)
        {
            this.mRoomIDSortButtonS.colors = btnStateColors1;
            this.mRoomChipsSortButtonS.colors = btnStateColors2;
            this.mRoomHumanCountSortButtonS.colors = btnStateColors2;
            this.mRoomIDSortArrowS.gameObject.SetActive(true);
            this.mRoomIDSortButtonS.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomIDSortButtonS.transform.Find("Icon").localPosition = new Vector3(79.0f, 2.0f, 0.0f);
            this.mRoomChipsSortArrowS.gameObject.SetActive(false);
            this.mRoomHumanSortArrowS.gameObject.SetActive(false);
            this.mRoomIDSortArrowS.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_ID_DOWN)
        {
            this.mRoomIDSortButtonS.colors = btnStateColors1;
            this.mRoomChipsSortButtonS.colors = btnStateColors2;
            this.mRoomHumanCountSortButtonS.colors = btnStateColors2;
            this.mRoomIDSortArrowS.gameObject.SetActive(true);
            this.mRoomIDSortButtonS.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomIDSortButtonS.transform.Find("Icon").localPosition = new Vector3(79.0f, 2.0f, 0.0f);
            this.mRoomChipsSortArrowS.gameObject.SetActive(false);
            this.mRoomHumanSortArrowS.gameObject.SetActive(false);
            this.mRoomIDSortArrowS.transform.localRotation = Quaternion.Euler(180.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_JETTON_UP)
        {
            this.mRoomIDSortButtonS.colors = btnStateColors2;
            this.mRoomChipsSortButtonS.colors = btnStateColors1;
            this.mRoomHumanCountSortButtonS.colors = btnStateColors2;
            this.mRoomIDSortArrowS.gameObject.SetActive(false);
            this.mRoomChipsSortArrowS.gameObject.SetActive(true);
            this.mRoomChipsSortButtonS.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomChipsSortButtonS.transform.Find("Icon").localPosition = new Vector3(86.0f, 1.0f, 0.0f);
            this.mRoomHumanSortArrowS.gameObject.SetActive(false);
            this.mRoomChipsSortArrowS.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            this.mRoomIDSortButtonS.colors = btnStateColors2;
            this.mRoomChipsSortButtonS.colors = btnStateColors1;
            this.mRoomHumanCountSortButtonS.colors = btnStateColors2;
            this.mRoomIDSortArrowS.gameObject.SetActive(false);
            this.mRoomChipsSortArrowS.gameObject.SetActive(true);
            this.mRoomChipsSortButtonS.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomChipsSortButtonS.transform.Find("Icon").localPosition = new Vector3(86.0f, 1.0f, 0.0f);
            this.mRoomHumanSortArrowS.gameObject.SetActive(false);
            this.mRoomChipsSortArrowS.transform.localRotation = Quaternion.Euler(180.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            this.mRoomIDSortButtonS.colors = btnStateColors2;
            this.mRoomChipsSortButtonS.colors = btnStateColors2;
            this.mRoomHumanCountSortButtonS.colors = btnStateColors1;
            this.mRoomIDSortArrowS.gameObject.SetActive(false);
            this.mRoomChipsSortArrowS.gameObject.SetActive(false);
            this.mRoomHumanSortArrowS.gameObject.SetActive(true);
            this.mRoomHumanCountSortButtonS.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomHumanCountSortButtonS.transform.Find("Icon").localPosition = new Vector3(108.0f, 5.0f, 0.0f);
            this.mRoomHumanSortArrowS.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (this.mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            this.mRoomIDSortButtonS.colors = btnStateColors2;
            this.mRoomChipsSortButtonS.colors = btnStateColors2;
            this.mRoomHumanCountSortButtonS.colors = btnStateColors1;
            this.mRoomIDSortArrowS.gameObject.SetActive(false);
            this.mRoomChipsSortArrowS.gameObject.SetActive(false);
            this.mRoomHumanSortArrowS.gameObject.SetActive(true);
            this.mRoomHumanCountSortButtonS.transform.Find("Text").localPosition = new Vector3(-15f, 7.0f, 0.0f);
            this.mRoomHumanCountSortButtonS.transform.Find("Icon").localPosition = new Vector3(108.0f, 5.0f, 0.0f);
            this.mRoomHumanSortArrowS.transform.localRotation = Quaternion.Euler(180.0f, 0.0f, 0.0f);
        }
    }
    #endregion

    #region 房间列表逻辑
    /// <summary>
    /// 刷新房间玩家数量
    /// </summary>
    void SetPlayerCount(RoomInfo fixRoomInfo)
    {
        // The room is matched by GameObject name, and only active items are updated. Portrait
        // items are matched the same way in their own pool.
        for (int i = 0; i < mItemCache.Length; i++)
        {
            if (mItemCache[i].gameObject.activeSelf && mItemCache[i].name == fixRoomInfo.roomId.ToString())
            {
                // Only items whose name was set to this room id in a visibility pass are reached,
                // so rooms scrolled out of view are not updated.
                mItemCache[i].SetPlayerCount(fixRoomInfo);
            }
        }
        for (int i = 0; i < mItemCacheS.Length; i++)
        {
            if (mItemCacheS[i].gameObject.activeSelf && mItemCacheS[i].name == fixRoomInfo.roomId.ToString())
            {
                mItemCacheS[i].SetPlayerCount(fixRoomInfo);
            }
        }
    }
    /// <summary>
    /// 构造更新房间UI需要的数据结构
    /// </summary>
    /// <param name="queryRoomListRes"></param>
    private void MakeRoomListData(SC_SUBS_QUERY_ROOMLIST queryRoomListRes)
    {
        // For any other game id the method returns without touching mRoomList, so the previous
        // list is kept.
        if (mGameID == "14")
        {
            // The list is cleared before the null check, so a null reply leaves the page with no
            // rooms.
            mRoomList.Clear();
            if (queryRoomListRes == null)
            {
                return;
            }
            for (int i = 0; i < queryRoomListRes.roomList.Length; ++i)
            {
                // One RoomInfo is made for each server entry; the player icon and name arrays are
                // stored as the same array objects the reply holds.
                mRoomList.Add(new RoomInfo()
                {
                    roomType = queryRoomListRes.roomType,
                    roomId = queryRoomListRes.roomList[i].roomId,
                    blind = queryRoomListRes.roomList[i].blind,
                    playerCount = queryRoomListRes.roomList[i].playerCount,
                    fast = queryRoomListRes.roomList[i].fast,
                    playerIcon = queryRoomListRes.roomList[i].playerIcon,
                    playerName = queryRoomListRes.roomList[i].playerName
                });

            }
        }
    }
    /// <summary>
    /// 按照指定的排序方式刷新房间UI
    /// </summary>
    /// <param name="iSordType"></param>
    private void SetData(int iSordType)
    {
        // 获取当前排序类型
        this.mNowSortType = iSordType;

        // Both header sets are refreshed before the list is rebuilt, so the arrows match the mode
        // even when no rooms pass the filter.
        this.UpdateButtonAndArrow();
        this.UpdateButtonAndArrowS();

        // The cache is rebuilt from scratch on each call: every room when no search is set (-1),
        // otherwise only rooms whose id equals the searched number.
        this.mRoomListCache.Clear();
        if (this.mRoomList != null)
        {
            // 添加取出需要列表一部分数据
            for (int i = 0; i < this.mRoomList.Count; i++)
            {
                bool isAdd = false;
                // -1代表没有搜索
                if (this.mNowSearchRoomNumber == -1)
                {
                    isAdd = true;
                }
                else if (this.mRoomList[i].roomId == this.mNowSearchRoomNumber)
                {
                    isAdd = true;
                }
                if (isAdd)
                {
                    this.mRoomListCache.Add(this.mRoomList[i]);
                }
            }

            // 排序
            this.SortRoomListCache();

            // Landscape content width is the number of two-room columns times 300, where count/2 +
            // count%2 rounds up: 7 rooms give 3 + 1 = 4 columns and a width of 1200.
            this.mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2((this.mRoomListCache.Count / 2 + this.mRoomListCache.Count % 2) * 300.0f, this.mTableRootObj.GetComponent<RectTransform>().sizeDelta.y);
            // Portrait content is 1200 wide and its height is two-room rows times 480: 7 rooms
            // give 4 rows and a height of 1920.
            this.mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(1200.0f, (this.mRoomListCache.Count / 2 + this.mRoomListCache.Count % 2) * 480.0f);

            // Every item in both pools is hidden so the passes below place all items again for the
            // new order; otherwise an item could stay at its old slot after a re-sort, because
            // items are matched by value, not by position. The count of mItemCache bounds both
            // pools here.
            for (int i = 0; i < this.mItemCache.Length; ++i)
            {
                this.mItemCache[i].gameObject.SetActive(false);
                this.mItemCacheS[i].gameObject.SetActive(false);
            }
            this.SetShowContentItem();
            this.SetShowContentItemS();

        }
        else
        {
            Debug.Log("roomList is null");
        }
    }

    public void SetShowContentItem()
    {
        // The start index comes from how far the landscape content has scrolled: -x / 300 columns,
        // minus a margin of two columns, times two rooms a column. For x = -1500 that is (5 - 2) *
        // 2 = 6, and the window covers indexes 6 to 19; at x = 0 the start is -4.
        int iStartIndex = ((int)(-(this.mTableRootObj.transform.localPosition.x)) / 300 - 2) * 2;
        // A window of 14 entries is seven columns of two rooms.
        int iEndIndex = iStartIndex + 14;
        // 隐藏不在显示范围内的item
        for (int i = 0; i < this.mItemCache.Length; i++)
        {
            // IndexOf finds the item's room in the cache by value; an item whose room falls before
            // the start or at or past the end is hidden and so returns to the free pool.
            if (this.mRoomListCache.IndexOf(this.mItemCache[i].mFixRoomInfo) < iStartIndex
               || this.mRoomListCache.IndexOf(this.mItemCache[i].mFixRoomInfo) >= iEndIndex)
            {
                // 不应该显示的item
                this.mItemCache[i].gameObject.SetActive(false);
            }
        }
        UIBig2RoomPageItem item = null;
        RoomInfo roomInfo = new RoomInfo();
        // A negative start is clamped to 0, and the loop also stops at the end of the cache.
        for (int i = iStartIndex >= 0 ? iStartIndex : 0; i < this.mRoomListCache.Count && i < iEndIndex; ++i)
        {
            roomInfo = this.mRoomListCache[i];
            // 若当前位置的item已经被显示无需处理
            bool isExist = false;
            for (int j = 0; j < this.mItemCache.Length; j++)
            {
                // A room already shown by an active item is skipped, so items that stay in the
                // window keep their place and are not redrawn.
                if (this.mItemCache[j].gameObject.activeSelf && this.mItemCache[j].mFixRoomInfo.Equals(roomInfo))
                {
                    isExist = true;
                    break;
                }
            }

            if (!isExist)
            {
                item = null;
                // 寻找没被用过的item
                for (int j = 0; j < this.mItemCache.Length; j++)
                {
                    // Takes the first hidden item in the pool; when every item is in use the room
                    // is left out and no error is raised.
                    if (!this.mItemCache[j].gameObject.activeSelf)
                    {
                        item = this.mItemCache[j];
                        break;
                    }
                }
                // 正常来说这里item必不为空
                if (item != null)
                {
                    // The item is named after the room id so that SetPlayerCount can find it by
                    // name later.
                    item.gameObject.name = roomInfo.roomId + "";
                    item.gameObject.SetActive(true);
                    // Column i/2 is centered at column*300 + 150, with even indexes on the upper
                    // row and odd ones on the lower: i = 5 lands in column 2 at x 750 on the lower
                    // row.
                    item.transform.localPosition = new Vector3((i / 2) * 300f + 150, ((i % 2) == 0 ? -101.5f : -304.5f), 0);
                    item.SetDisplay(mGameID, roomInfo);
                }
            }
        }
    }

    public void SetShowContentItemS()
    {
        // Portrait start index: content y / 470 rows scrolled, minus two rows of margin, times two
        // rooms a row. For y = 2350 that gives (5 - 2) * 2 = 6.
        int iStartIndex = ((int)(this.mTableRootObjS.transform.localPosition.y) / 470 - 2) * 2;
        // A window of 16 entries is eight rows of two rooms.
        int iEndIndex = iStartIndex + 16;
        // 隐藏不在显示范围内的item
        for (int i = 0; i < this.mItemCacheS.Length; i++)
        {
            // Same hiding rule as the landscape pass, applied to the portrait pool.
            if (this.mRoomListCache.IndexOf(this.mItemCacheS[i].mFixRoomInfo) < iStartIndex
               || this.mRoomListCache.IndexOf(this.mItemCacheS[i].mFixRoomInfo) >= iEndIndex)
            {
                // 不应该显示的item
                this.mItemCacheS[i].gameObject.SetActive(false);
            }
        }
        UIBig2RoomPageItem item = null;
        RoomInfo roomInfo = new RoomInfo();
        for (int i = iStartIndex >= 0 ? iStartIndex : 0; i < this.mRoomListCache.Count && i < iEndIndex; ++i)
        {
            roomInfo = this.mRoomListCache[i];
            // 若当前位置的item已经被显示无需处理
            bool isExist = false;
            for (int j = 0; j < this.mItemCacheS.Length; j++)
            {
                if (this.mItemCacheS[j].gameObject.activeSelf && this.mItemCacheS[j].mFixRoomInfo.Equals(roomInfo))
                {
                    isExist = true;
                    break;
                }
            }

            if (!isExist)
            {
                item = null;
                // 寻找没被用过的item
                for (int j = 0; j < this.mItemCacheS.Length; j++)
                {
                    if (!this.mItemCacheS[j].gameObject.activeSelf)
                    {
                        item = this.mItemCacheS[j];
                        break;
                    }
                }
                // 正常来说这里item必不为空
                if (item != null)
                {
                    item.gameObject.name = roomInfo.roomId + "";
                    item.gameObject.SetActive(true);
                    // Even indexes go to the left column at x 310 and odd ones to the right at x
                    // 830; row i/2 sits at y = row * -470 - 240, so i = 3 lands at x 830 and y
                    // -710.
                    item.transform.localPosition = new Vector3(((i % 2) == 0 ? 310 : 830), (i / 2) * -470 - 240, 0);
                    item.SetDisplay(mGameID, roomInfo);
                }
            }
        }
    }
    #endregion


    #region HandleEvent
    void HandleJackpotAndPlayerCountPushEvent(int iEventID, System.Object args)
    {

    }

    /// <summary>
    /// Pops the message box whatever button was pressed; it is passed as the close callback of the
    /// notice box.
    /// </summary>
    void HandleMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// 快速开始房间列表请求
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandQuickRoomListEvent(int iEventID, System.Object args)
    {
        // The argument is cast to the quick room list event type without a check, and its room
        // list is read directly.
        EventArgs_QuickRoomList_Game14 roomList = (EventArgs_QuickRoomList_Game14)args;
        SC_SUBS_QUERY_ROOM_DETAIL queryRoomListRes = roomList.mQuickRoomListRes;
        // One struct is reused for each entry; because it is passed to SetPlayerCount by value,
        // every call gets its own copy. Only the name, id, icon and player count fields are set,
        // the rest keep their defaults.
        RoomInfo info = new RoomInfo();
        for (int i = 0; i < queryRoomListRes.roomList.Length; ++i)
        {
            info.playerName = queryRoomListRes.roomList[i].playerName;
            info.roomId = queryRoomListRes.roomList[i].roomId;
            info.playerIcon = queryRoomListRes.roomList[i].playerIcon;
            info.playerCount = queryRoomListRes.roomList[i].playerCount;
            SetPlayerCount(info);
        }
    }


    /// <summary>
    /// 房间列表请求
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandleQueryRoomListEvent(int iEventID, System.Object args)
    {
        Debug.LogError("接收房间数据完成：" + Time.realtimeSinceStartup);
        EventArgs_QueryRoomList_Game14 roomList = (EventArgs_QueryRoomList_Game14)args;
        SC_SUBS_QUERY_ROOMLIST queryRoomListRes = roomList.mQueryRoomListRes;
        // The notice may be an integer, which is looked up as an enLanguage text key, or any other
        // text, which is shown as it is.
        if (queryRoomListRes.willShowMessage != null && queryRoomListRes.willShowMessage.Length > 0)
        {
            int iMessageID = 0;
            string strMessageText = string.Empty;
            if (int.TryParse(queryRoomListRes.willShowMessage, out iMessageID))
            {
                strMessageText = LocManager.GetInstance().GetText((enLanguage)iMessageID);
            }
            else
            {
                strMessageText = queryRoomListRes.willShowMessage;
            }

            // A key that resolves to empty text shows no box.
            if (strMessageText != null && strMessageText != string.Empty)
            {
                // 打印公告信息
                GameObject escMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
                if (escMessageBox != null)
                {
                    UIMessageBoxPage escMessageBoxPage = escMessageBox.GetComponent<UIMessageBoxPage>();
                    if (escMessageBoxPage != null)
                    {
                        escMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                            LocManager.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                            strMessageText,
                            HandleMessageBoxEvent);
                    }
                }
            }
        }

        // The list is rebuilt whether or not a notice box was shown.
        this.MakeRoomListData(queryRoomListRes);

        // mRoomList is created with the page and is only cleared or filled in the code shown, so
        // this branch runs for each reply.
        if (this.mRoomList != null)
        {
            // 根据不同的房间类型设置Tap和数据
            this.mNowRoomType = queryRoomListRes.roomType;
            // The tab is found by subtracting 2 from the server's room type; types below 2 give a
            // negative index, which SetTapBar shows as the first tab.
            this.SetTapBar(queryRoomListRes.roomType - 2);

            // Every new list starts in player-count descending order, replacing whatever sort the
            // user had picked or the tab handler had reset.
            this.SetData(UIBig2RoomPage.TYPE_SORT_PLAYER_DOWN);
            // Both scrolls go back to the start of the list: 0 is the left end of the landscape
            // list and 1 is the top of the portrait one.
            this.mTableScroll.horizontalNormalizedPosition = 0;
            this.mTableScrollS.verticalNormalizedPosition = 1;
        }
        else
        {
            Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
        }
    }

    /// <summary>
    /// 返回主界面
    /// </summary>
    void HandleHomeEvent()
    {
        Debug.Log("返回主界面");
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // The list, quick list and count subscriptions are dropped before the lobby closes the
        // page, so replies arriving during the close do not reach it; OnDestroy removes them again
        // without harm.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME14, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUICK_ROOMLIST_GAME14, HandQuickRoomListEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }
        UILobbyForVerticalReal.GetInstance().CloseRoomPage();
    }

    /// <summary>
    /// 快速开始
    /// </summary>
    void HandleQuickStartEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("快速开始");
        // Pushes the seat page for this game and opens it in quick seat mode for the stored game
        // id.
        GameObject seatPage = UGUITools.Push(UGUITools.S_GAME14_BIG2SEAT, GameConfig.GAME_NAME_BIG2);
        if (seatPage != null)
        {
            UIGame14SeatPage seatPageScript = seatPage.GetComponent<UIGame14SeatPage>();
            if (seatPageScript != null)
            {
                seatPageScript.OpenQuickSeatPage(mGameID);
            }
        }
    }

    /// <summary>
    /// 收银台
    /// </summary>
    void HandleCashierEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("现金兑换");
        // The first bank page is used for any app id other than NORMAL_APP_LIVE_ID, and on the
        // Windows player. Only the live app id on other platforms uses the Gartaro page.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID ||
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Both branches open a bank page with the same arguments; they differ only in which
            // page prefab and component are used.
            GameObject escBankPage = UGUITools.Push(UGUITools.S_BANKPAGE);
            if (escBankPage)
            {
                UIBankPage escBankPageCompontent = escBankPage.GetComponent<UIBankPage>();
                if (escBankPageCompontent != null)
                {
                    escBankPageCompontent.OpenBankPage(
                    false,
                    true, string.Empty);
                }

            }
        }
        else
        {
            GameObject escBankPage = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO);
            if (escBankPage)
            {
                UIBankGartaroPage escBankPageCompontent = escBankPage.GetComponent<UIBankGartaroPage>();
                if (escBankPageCompontent != null)
                {
                    escBankPageCompontent.OpenBankPage(
                    false,
                    true, string.Empty);
                }

            }
        }
    }

    /// <summary>
    /// 获取下一个排序类型
    /// </summary>
    /// <param name="iWishType"></param>
    /// <returns></returns>
    private int GetNowType(int iWishType)
    {
        // Turns a header click into a mode. Clicking a header whose ascending mode is active
        // switches to descending; any other state, including its descending mode, gives ascending.
        // For ids the default mode counts as ascending, so the first id click from the default
        // gives descending. After a list loads (players descending), a players click gives
        // ascending and a second click gives descending again.
        if (iWishType == UIBig2RoomPage.TYPE_SORT_ID_UP)
        {
            if (this.mNowSortType == iWishType || this.mNowSortType == UIBig2RoomPage.TYPE_SORT_NORMAL)
            {
                return UIBig2RoomPage.TYPE_SORT_ID_DOWN;
            }
        }
        else if (iWishType == UIBig2RoomPage.TYPE_SORT_JETTON_UP)
        {
            if (this.mNowSortType == iWishType)
            {
                return UIBig2RoomPage.TYPE_SORT_JETTON_DOWN;
            }
        }
        else if (iWishType == UIBig2RoomPage.TYPE_SORT_PLAYER_UP)
        {
            if (this.mNowSortType == iWishType)
            {
                return UIBig2RoomPage.TYPE_SORT_PLAYER_DOWN;
            }
        }
        return iWishType;
    }

    /// <summary>
    /// ID排序
    /// </summary>
    void HandleIDSortEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        int iType = this.GetNowType(UIBig2RoomPage.TYPE_SORT_ID_UP);
        // SetData both records the new mode and rebuilds the filtered, sorted list with it.
        if (this.mRoomList != null)
        {
            this.SetData(iType);

        }
        Debug.Log("ID排序");

    }

    /// <summary>
    /// 砝码排序
    /// </summary>
    void HandleChipsSortEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // Same toggle for blinds: ascending first, then descending on each repeated click.
        int iType = this.GetNowType(UIBig2RoomPage.TYPE_SORT_JETTON_UP);
        if (this.mRoomList != null)
        {
            this.SetData(iType);

        }
        Debug.Log("砝码排序");
    }

    /// <summary>
    /// 人数排序
    /// </summary>
    void HandleHumanCountSortEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // Same toggle for player count.
        int iType = this.GetNowType(UIBig2RoomPage.TYPE_SORT_PLAYER_UP);
        if (this.mRoomList != null)
        {
            this.SetData(iType);

        }
        Debug.Log("人数排序");
    }

    /// <summary>
    /// 改变房间类型
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="eventData"></param>
    void HandleRoomTapEvent(GameObject obj, PointerEventData eventData)
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // The tab name must parse as an integer; int.Parse throws for any other name.
        int iIndex = int.Parse(obj.name);
        this.SetTapBar(iIndex);
        // Resets the sort mode, though the reply's SetData call replaces it with player-count
        // descending.
        this.mNowSortType = UIBig2RoomPage.TYPE_SORT_NORMAL;
        this.mNowRoomType = iIndex + (int)enRoomType.enRoomType_Smallest;
        // Requests the new tab's list; the rooms on screen stay until the reply arrives.
        LobbyManager.GetInstance().SendQueryRoomList(mGameID, iIndex + (int)enRoomType.enRoomType_Smallest);
    }
    #endregion

    void SearchRoom()
    {
        if (this.mRoomList != null)
        {
            searchText = this.mSearchInputField.text;
            // Copies the landscape text into the portrait field so switching orientation keeps the
            // search.
            mSearchInputFieldS.text = searchText;
            int iNumber = -1;
            // Empty, non-numeric and negative input all become -1, meaning no filter: "abc" and
            // "-5" give -1, while "0042" gives 42.
            if (searchText == null || searchText == string.Empty)
            {
                iNumber = -1;
            }
            else if (!int.TryParse(searchText, out iNumber))
            {
                iNumber = -1;
            }
            if (iNumber < 0)
            {
                iNumber = -1;
            }
            // The list is rebuilt only when the number changes, because SetData hides and
            // re-places every item and this runs every tenth frame.
            if (iNumber != mNowSearchRoomNumber)
            {
                mNowSearchRoomNumber = iNumber;
                SetData(this.mNowSortType);
            }
        }
    }

    void SearchRoomS()
    {
        if (this.mRoomList != null)
        {
            // Mirror of SearchRoom for portrait: reads the portrait field and copies its text into
            // the landscape one.
            searchText = this.mSearchInputFieldS.text;
            mSearchInputField.text = searchText;
            int iNumber = -1;
            if (searchText == null || searchText == string.Empty)
            {
                iNumber = -1;
            }
            else if (!int.TryParse(searchText, out iNumber))
            {
                iNumber = -1;
            }
            if (iNumber < 0)
            {
                iNumber = -1;
            }
            // As in SearchRoom, only a changed number triggers a rebuild with the current sort
            // mode.
            if (iNumber != mNowSearchRoomNumber)
            {
                mNowSearchRoomNumber = iNumber;
                SetData(this.mNowSortType);
            }
        }
    }
}
