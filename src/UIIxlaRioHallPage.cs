/*
 * Shows a scrollable lobby of rooms for one game and keeps it current from server messages. Start
 * or OpenRoomPage records the game id and sends a room-list query through LobbyManager. The reply
 * arrives as a GlobalEventNotify event: MakeRoomListData expands its comma-and-range room strings
 * into mRoomList, then SetData filters that list by the search box into mRoomListCache, sorts it
 * and sizes the scroll content. SetShowContentItem, called from SetData and from Update, binds a
 * fixed pool of row items in mItemCache to the rows near the scroll position. Update also polls
 * for player counts and the jackpot; tab, sort and search input either re-query or re-run SetData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.UI;
using ClientProto;

/// <summary>
/// 点值游戏厅大厅页面
/// </summary>
public class UIIxlaRioHallPage : MonoBehaviour
{
    /// <summary>
    /// 正常顺序
    /// </summary>
    public const int TYPE_SORT_NORMAL = 0;
    /// <summary>
    /// ID顺序
    /// </summary>
    public const int TYPE_SORT_ID_UP = 1;
    /// <summary>
    /// ID逆序
    /// </summary>
    public const int TYPE_SORT_ID_DOWN = 2;
    /// <summary>
    /// 筹码码值顺序
    /// </summary>
    public const int TYPE_SORT_JETTON_UP = 3;
    /// <summary>
    /// 筹码码值逆序
    /// </summary>
    public const int TYPE_SORT_JETTON_DOWN = 4;
    /// <summary>
    /// 当前人数顺序
    /// </summary>
    public const int TYPE_SORT_PLAYER_UP = 5;
    /// <summary>
    /// 当前人数逆序 
    /// </summary>
    public const int TYPE_SORT_PLAYER_DOWN = 6;

    //退出游戏按钮
    [SerializeField]
    UnityEngine.UI.Button mHomeButton;
    //快速开始按钮
    [SerializeField]
    UnityEngine.UI.Button mQuickStartButton;
    //钱包按钮
    [SerializeField]
    UnityEngine.UI.Button mCashierButton;
    //ID排序按钮
    [SerializeField]
    UnityEngine.UI.Button mRoomIDSortButton;
    //筹码排序按钮
    [SerializeField]
    UnityEngine.UI.Button mRoomChipsSortButton;
    //人数排序按钮
    [SerializeField]
    UnityEngine.UI.Button mRoomHumanCountSortButton;
    //ID排序箭头
    [SerializeField]
    UnityEngine.UI.Image mRoomIDSortArrow;
    //筹码排序箭头
    [SerializeField]
    UnityEngine.UI.Image mRoomChipsSortArrow;
    //人数排序箭头
    [SerializeField]
    UnityEngine.UI.Image mRoomHumanSortArrow;
    //标签条
    [SerializeField]
    UnityEngine.UI.Button[] mRoomTapArray;
    //牌桌物体
    [SerializeField]
    GameObject mTableItemObj;
    //牌桌物体的父容器对象
    [SerializeField]
    GameObject mTableRootObj;
    //滚动条对象
    [SerializeField]
    UnityEngine.UI.ScrollRect mTableScroll;
    //滚动条
    [SerializeField]
    UnityEngine.UI.Scrollbar mTableScrollBar;
    //奖励池名字
    [SerializeField]
    UnityEngine.UI.Text mJackpotNameText;
    //奖励池数值
    [SerializeField]
    UnityEngine.UI.Text mJackpotVlaueText;
    //搜索输入框
    [SerializeField]
    UnityEngine.UI.InputField mSearchInputField;

    GameObject mEscapeMessageBox = null;

    //记录现在的排序类型
    private int mNowSortType = UIIxlaRioHallPage.TYPE_SORT_NORMAL;
    //记录正常的排序数据
    private List<RoomInfo> mRoomList = null;

    //复制的数据
    List<RoomInfo> mRoomListCache = new List<RoomInfo>();
    //现在搜索的房间名
    private int mNowSearchRoomNumber = -1;

    //牌桌数据
    [SerializeField]
    public UIIxlaRioHallPageItem[] mItemCache;

    //记录现在的房间类型
    private int mNowRoomType = 2;

    /// <summary>
    /// Colour of the sort button whose column is active; UpdateButtonAndArrow swaps it with the
    /// gray colour below.
    /// </summary>
    Color mOrderButtonNormalColor = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Light gray (200/255 per channel) at about half opacity, used for the two sort buttons whose
    /// column is not active.
    /// </summary>
    Color mOrderButtonGrayColor = new Color(0xc8 / 255f, 0xc8 / 255f, 0xc8 / 255f, 0x80 / 255f);

    //计时器 每10s发送请求一次，接收在线人数
    private float mNextQueryJeackPotTime = 0;
    //记录游戏id
    private string mGameID;

    /// <summary>
    /// Locks the screen to landscape-left before the first frame, so the page never lays out in
    /// portrait; Start then relaxes this to auto-rotation between the two landscape sides.
    /// </summary>
    void Awake()
    {
        //强制横屏
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
    }

	// Use this for initialization
	void Start () {
        //强制横屏
        Screen.orientation = ScreenOrientation.AutoRotation;
        // Auto-rotation is enabled, but only the two landscape orientations are allowed, so the
        // device can flip left/right and never go portrait. OnDestroy re-enables all four.
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;

        // Each event is unsubscribed before it is subscribed, so running Start again on this
        // instance leaves exactly one registration of each handler instead of two.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);

        //是否显示钱包
        if (LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier())
        {
            // The cashier button is shown when either flag is set: GetIsShowCashier decides first,
            // and IsShowStore can only turn it on, never off.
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
        //隐藏所有的排序箭头
        mRoomIDSortArrow.gameObject.SetActive(false);
        mRoomChipsSortArrow.gameObject.SetActive(false);
        mRoomHumanSortArrow.gameObject.SetActive(false);

        //注册搜索输入框的按键事件
        mSearchInputField.onValueChanged.AddListener((string a) => { SearchRoom(); });

        // The first player-count/jackpot poll in Update is scheduled 10 seconds from now, because
        // the room-list reply already carries counts and jackpot.
        mNextQueryJeackPotTime = Time.time + 10;
        mGameID = "5";
        // Index -10 gives SelectRoomTap a room type of -8. SetTapBar clamps a negative index, so
        // tab 0 is highlighted, but Update's mNowRoomType >= 0 check suppresses polling until a
        // tab is clicked or OpenRoomPage runs.
        SelectRoomTap(mGameID, -10);
	}

    void Update()
    {
        // When this object's name ends in "v", Update does nothing: no polling and no row refresh.
        // The sort handlers below forward clicks to a sibling page, so two copies of this
        // component can coexist, and this check stops one of them from doing this work.
        if (gameObject.name.EndsWith("v"))
        {
            return;
        }
        // Polling only starts once the scheduled time passes, and the next time is set just before
        // the request is sent. With mNowRoomType negative, the time is not advanced, so the check
        // is re-evaluated every frame but sends nothing.
        if (Time.time > mNextQueryJeackPotTime)
        {
            if (mNowRoomType >= 0)
            {
                //10s
                mNextQueryJeackPotTime = Time.time + 10;
                //每隔10s发送查询请求
                LMMonoSingleton<LobbyManager>.GetInstance().SendQueryPlayerCountAndJackPot(mGameID, (enRoomType)mNowRoomType);
            }
        }

        // Runs every frame so rows follow the scroll position: rows that scroll out of the window
        // are released, and pooled items are bound to rows that scroll in.
        SetShowContentItem();
    }

    /// <summary>
    /// 打开房间页面
    /// </summary>
    /// <param name="strGameID">游戏ID</param>
    public void OpenRoomPage(string strGameID)
    {
        //隐藏所有的排序箭头
        mRoomIDSortArrow.gameObject.SetActive(false);
        // Same setup as Start for a page that is opened from outside with a specific game id; the
        // arrows stay hidden until the first SetData picks a sort column.
        mRoomChipsSortArrow.gameObject.SetActive(false);
        mRoomHumanSortArrow.gameObject.SetActive(false);

        //注册搜索输入框的按键事件
        mSearchInputField.onValueChanged.AddListener((string a) => { SearchRoom(); });

        mNextQueryJeackPotTime = Time.time + 10;
        mGameID = strGameID;
        // As in Start, index -10 highlights tab 0 and requests room type -8.
        SelectRoomTap(strGameID, -10);

        // Quick-seat data is requested only if LobbyManager holds none yet, so reopening the page
        // does not re-query it.
        if(LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo == null)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryQuickSeatInfo(strGameID);
        }
    }

   //页面关闭
    void OnDestroy()
    {

        // GetInstanceWithoutCreate is used here so that tearing the page down never creates the
        // notifier just to unsubscribe from it.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }

        // Drops the serialized references on destroy; the component must not be used after this
        // point.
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

        // Restores free rotation in all four orientations, undoing the landscape lock set by Awake
        // and Start.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = true;
    }

    /// <summary>
    /// Listeners are attached here and removed in OnDisable, so hiding the page stops its buttons
    /// and tabs from reacting. Each AddListener has a matching RemoveListener, which keeps a single
    /// registration per enable.
    /// </summary>
    void OnEnable()
    {
        mHomeButton.onClick.AddListener(HandleHomeEvent);
        mQuickStartButton.onClick.AddListener(HandleQuickStartEvent);
        mCashierButton.onClick.AddListener(HandleCashierEvent);

        mRoomIDSortButton.onClick.AddListener(HandleIDSortButtonClick);
        mRoomChipsSortButton.onClick.AddListener(HandleChipsSortButtonClick);
        mRoomHumanCountSortButton.onClick.AddListener(HandleHumanCountSortButtonClick);

        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            // Tabs are handled through EventTriggerListener rather than Button.onClick, so
            // HandleRoomTapEvent receives the tab's GameObject and reads the tab index from its
            // name.
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
        }
    }

    //取消事件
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
            // Must remove the same delegate added in OnEnable; otherwise each enable would add
            // another HandleRoomTapEvent call per tap.
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick -= HandleRoomTapEvent;
        }
    }

    /// <summary>
    /// 选择显示哪种房间类型
    /// </summary>
    /// <param name="strGameID"></param>
    /// <param name="iIndex"></param>
    void SelectRoomTap(string strGameID, int iIndex)
    {
        // Rejects an index greater than the tab count. Tab index i maps to server room type i + 2;
        // for example, tab 1 requests type 3.
        if (iIndex > mRoomTapArray.Length)
        {
            return;
        }

        SetTapBar(iIndex);
        // Stored so Update polls counts for the same room type that was just requested.
        mNowRoomType = iIndex + 2;
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, iIndex + 2);
    }

    //设置标签条
    void SetTapBar(int iIndex)
    {
        // Resets every tab to unselected (its "Image" child hidden, its "Text" black), then marks
        // the chosen tab (child image shown, text white). A negative index is treated as tab 0.
        GameObject tempObj = null;
        //所有标签都设置为不选中的状态
        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            // Find returns null when the child is missing, so reading .gameObject here throws
            // before the null check below can help; every tab must have an "Image" child.
            tempObj = mRoomTapArray[i].transform.Find("Image").gameObject;
            if (tempObj != null)
            {
                tempObj.SetActive(false);
            }

            Transform textObj = mRoomTapArray[i].transform.Find("Text");
            if (textObj != null)
            {
                Text tempText = textObj.GetComponent<Text>();
                if (tempText != null)
                {
                    tempText.color = Color.black;
                }
            }
        }

        //选中点击的标签
        tempObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
        if (tempObj != null)
        {
            tempObj.SetActive(true);
        }
        tempObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
        if (tempObj != null)
        {
            Text tempText = tempObj.GetComponent<Text>();
            if (tempText != null)
            {
                tempText.color = Color.white;
            }
        }
    }

    /// <summary>
    /// 根据现在的排序方式重写的排序房间
    /// </summary>
    void SortRoomListCache()
    {
        //如果是无序的，利用数据中获取的顺序进行排序
        if(mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {
        }
        //ID倒序
        else if(mNowSortType == TYPE_SORT_ID_DOWN)
        {
            // ID_DOWN orders rooms by numeric id, highest first. NORMAL and ID_UP leave the cache
            // in the order MakeRoomListData built it, which follows the server's id lists. roomId
            // must parse as an int, or int.Parse throws.
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) => {
                return int.Parse(b.roomId) - int.Parse(a.roomId);
            });
        }
        //筹码码值的顺序
        else if(mNowSortType == TYPE_SORT_JETTON_UP)
        {
            // Ascending small blind, with ties broken by ascending numeric id. For example, blinds
            // 10/5/10 on rooms 3/8/1 sort as 8, 1, 3. List.Sort is not stable, so the id tie-break
            // is what keeps equal-blind rows in a fixed order.
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) => {
                if (a.smallBlind == b.smallBlind)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return a.smallBlind - b.smallBlind;
            });
        }
        //筹码码值的倒序
        else if(mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            // Descending small blind; equal blinds still fall back to ascending id, not
            // descending.
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) => {
                if (a.smallBlind == b.smallBlind)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return b.smallBlind - a.smallBlind;
            });
        }
        //当前人数从少到多
        else if(mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            // Fewest players first, ties by ascending id.
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) => {
                if (a.curMember == b.curMember)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return a.curMember - b.curMember;
            });
        }
        //当前人数从多到少
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            // Most players first, ties by ascending id. HandleQueryRoomListEvent applies this
            // order after each list load.
            mRoomListCache.Sort((RoomInfo a, RoomInfo b) => {
                if (a.curMember == b.curMember)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return b.curMember - a.curMember;
            });
        }
    }

    /// <summary>
    /// 更新排序按钮以及排序箭头
    /// </summary>
    void UpdateButtonAndArrow()
    {
        // Both colour blocks start as copies of the ID button's ColorBlock, so all three buttons
        // share its highlighted, pressed and other states; only normalColor differs between the
        // active and inactive blocks.
        ColorBlock colorBlockL = new ColorBlock();
        colorBlockL = mRoomIDSortButton.colors;
        colorBlockL.normalColor = mOrderButtonNormalColor;

        ColorBlock colorBlockR = new ColorBlock();
        colorBlockR = mRoomIDSortButton.colors;
        colorBlockR.normalColor = mOrderButtonGrayColor;

        //ID排序
        if(mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {
            // NORMAL is shown the same as ID ascending: the ID column is active with its arrow
            // unrotated, which matches SortRoomListCache leaving the list in id order for both.
            mRoomIDSortButton.colors = colorBlockL;
            mRoomChipsSortButton.colors = colorBlockR;
            mRoomHumanCountSortButton.colors = colorBlockR;

            mRoomIDSortArrow.gameObject.SetActive(true);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(false);

            mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if(mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomIDSortButton.colors = colorBlockL;
            mRoomChipsSortButton.colors = colorBlockR;
            mRoomHumanCountSortButton.colors = colorBlockR;

            mRoomIDSortArrow.gameObject.SetActive(true);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(false);

            // A 180-degree turn about X flips the arrow vertically, which is how every descending
            // order is drawn; ascending uses zero rotation.
            mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(180, 0, 0);
        }
        else if(mNowSortType == TYPE_SORT_JETTON_UP)
        {
            // Chip column active: the ID and player buttons take the gray block and only the chips
            // arrow is shown.
            mRoomIDSortButton.colors = colorBlockR;
            mRoomChipsSortButton.colors = colorBlockL;
            mRoomHumanCountSortButton.colors = colorBlockR;

            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.gameObject.SetActive(false);

            mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if(mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomIDSortButton.colors = colorBlockR;
            mRoomChipsSortButton.colors = colorBlockL;
            mRoomHumanCountSortButton.colors = colorBlockR;

            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.gameObject.SetActive(false);

            mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(180, 0, 0);
        }
        else if(mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            // Player column active: only the player-count arrow is shown.
            mRoomIDSortButton.colors = colorBlockR;
            mRoomChipsSortButton.colors = colorBlockR;
            mRoomHumanCountSortButton.colors = colorBlockL;

            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(true);

            mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomIDSortButton.colors = colorBlockR;
            mRoomChipsSortButton.colors = colorBlockR;
            mRoomHumanCountSortButton.colors = colorBlockL;

            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(true);

            mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(180, 0, 0);
        }
    }

    /// <summary>
    /// 设置当前人数
    /// </summary>
    void SetPlayerCount()
    {
        // Assumes every child of the table root carries UIIxlaRioHallPageItem; a child without it
        // would make tempItem null and throw. Only active rows refresh, since pooled idle items
        // show no room.
        for (int i = 0; i < mTableRootObj.transform.childCount; i++)
        {
            UIIxlaRioHallPageItem tempItem = mTableRootObj.transform.GetChild(i).GetComponent<UIIxlaRioHallPageItem>();
            if (tempItem.gameObject.activeSelf)
            {
                // Each item re-reads the count from its bound RoomInfo. Those are the same objects
                // in mRoomList that SetCurMember just updated, because RoomInfo is a class and the
                // cache holds references. The list is not re-sorted here.
                tempItem.SetPlayerCount();
            }
        }
    }


    /***********************  事件监听的函数    *********************/

    void MakeRoomListData(SC_CMD_QUERY_ROOMLIST queryRoomListRes)
    {
        //生成房间列表操作
        if (mGameID == queryRoomListRes.body.gameid)
        {
            // Runs only when the reply's gameid equals mGameID. HandleQueryRoomListEvent sets
            // mGameID from the same reply first, so on that path the check always passes.
            RoomList roomList = queryRoomListRes.body.roomList;
            // The id list is comma-separated, and each token is either one id or an inclusive
            // range "a-b". For example, "1-3,7" yields rooms "1","2","3","7". Empty tokens, as
            // from a trailing comma, are skipped.
            string[] tempArray = roomList.roomId.Split(',');
            // A new list replaces the old one, so RoomInfo objects bound to existing rows no
            // longer match. SetData hides all rows before rebinding.
            mRoomList = new List<RoomInfo>();
            //设置房间列表，处理“-”事件
            for (int i = 0; i < tempArray.Length; i++)
            {
                if (tempArray[i] == null || tempArray[i] == string.Empty)
                {
                    continue;
                }

                if (tempArray[i].IndexOf("-") >= 0)
                {
                    string[] tempStr = tempArray[i].Split('-');
                    // Range ends are parsed on each loop test. If the first number exceeds the
                    // second, no rooms are added, and a token such as "-5" throws on int.Parse of
                    // the empty first part.
                    for (int j = int.Parse(tempStr[0]); j <= int.Parse(tempStr[1]); j++)
                    {
                        RoomInfo tempRoomInfo = new RoomInfo();
                        // Range-generated ids use int.ToString, while single tokens keep their
                        // original text. The later Set* lookups compare strings, so a single token
                        // such as "07" would only be matched by the same text.
                        tempRoomInfo.roomId = j.ToString();
                        mRoomList.Add(tempRoomInfo);
                    }
                }
                else
                {
                    // Single ids are stored as sent, with all other fields left at defaults (not
                    // fast, counts 0) until the passes below fill them.
                    RoomInfo tempRoomInfo = new RoomInfo();
                    tempRoomInfo.roomId = tempArray[i].ToString();
                    mRoomList.Add(tempRoomInfo);
                }
            }

            //快速房间
            tempArray = roomList.fastRoom.Split(',');
            // Fast rooms use the same comma/range format, and each listed id has isFast set. Ids
            // not in the room list are silently ignored by SetFast.
            for (int i = 0; i < tempArray.Length; i++)
            {
                if (tempArray[i] == null || tempArray[i] == string.Empty)
                {
                    continue;
                }

                if (tempArray[i].IndexOf("-") >= 0)
                {
                    string[] tempStr = tempArray[i].Split('-');
                    for (int j = int.Parse(tempStr[0]); j <= int.Parse(tempStr[1]); j++)
                    {
                        SetFast(j.ToString());
                    }
                }
                else
                {
                    SetFast(tempArray[i]);
                }
            }

            //最大房间人数
            for (int i = 0; i < roomList.maxMemberRoomId.Length; i++)
            {
                // The array index is the value: every room listed in entry i gets maxmember = i.
                // For example, if entry 6 is "10-12", rooms 10, 11 and 12 get maxmember 6.
                tempArray = roomList.maxMemberRoomId[i].Split(',');
                for (int j = 0; j < tempArray.Length; j++)
                {
                    if (tempArray[j] == null || tempArray[j] == string.Empty)
                    {
                        continue;
                    }

                    if (tempArray[j].IndexOf("-") >= 0)
                    {
                        string[] tempStr = tempArray[j].Split('-');
                        for (int k = int.Parse(tempStr[0]); k <= int.Parse(tempStr[1]); k++)
                        {
                            SetMaxMember(k.ToString(), i);
                        }
                    }
                    else
                    {
                        SetMaxMember(tempArray[j], i);
                    }
                }
            }

            //现在在线人数
            SetRoomListsCurMember(queryRoomListRes.body.playerCount);

            //最大最小值
            for (int i = 0; i < queryRoomListRes.body.roomList.minMax.Length; i++)
            {
                // Each minMax entry gives one min/max coin pair for all rooms in its comma/range
                // list. A room listed in more than one entry keeps the last pair applied.
                tempArray = queryRoomListRes.body.roomList.minMax[i].room.Split(',');
                for (int j = 0; j < tempArray.Length; j++)
                {
                    if (tempArray[j] == null || tempArray[j] == string.Empty)
                    {
                        continue;
                    }

                    if (tempArray[j].IndexOf("-") >= 0)
                    {
                        string[] tempStr = tempArray[j].Split('-');
                        for (int k = int.Parse(tempStr[0]); k <= int.Parse(tempStr[1]); k++)
                        {
                            SetMinMaxCoin(k.ToString(), queryRoomListRes.body.roomList.minMax[i].min, queryRoomListRes.body.roomList.minMax[i].max);
                        }
                    }
                    else
                    {
                        SetMinMaxCoin(tempArray[j], queryRoomListRes.body.roomList.minMax[i].min, queryRoomListRes.body.roomList.minMax[i].max);
                    }
                }
            }

            //blind值
            for (int i = 0; i < queryRoomListRes.body.roomList.blind.Length; i++)
            {
                // Blind entries work the same way and set small and big blind together. The small
                // blind is what the chip sort compares.
                tempArray = queryRoomListRes.body.roomList.blind[i].room.Split(',');
                for (int j = 0; j < tempArray.Length; j++)
                {
                    if (tempArray[j] == null || tempArray[j] == string.Empty)
                    {
                        continue;
                    }

                    if (tempArray[j].IndexOf("-") >= 0)
                    {
                        string[] tempStr = tempArray[j].Split('-');
                        for (int k = int.Parse(tempStr[0]); k <= int.Parse(tempStr[1]); k++)
                        {
                            SetBlindCoin(k.ToString(), queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                        }
                    }
                    else
                    {
                        SetBlindCoin(tempArray[j], queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                    }
                }
            }
        }
    }
    //设置在线人数
    void SetRoomListsCurMember(RoomPlayerCount playerCount)
    {
        // A missing push or a missing count string leaves all current counts unchanged.
        if (playerCount == null || playerCount.count == null)
        {
            return;
        }

        // Counts are positional, starting at startRoomId. For example, with startRoomId "100" and
        // count "3,,5", room 100 gets 3, room 101 gets 0 (empty entry), and room 102 gets 5.
        string[] PlayerCountArray = playerCount.count.Split(',');
        int startRoomId = int.Parse(playerCount.startRoomId);
        for (int i = int.Parse(playerCount.startRoomId); i < int.Parse(playerCount.startRoomId) + PlayerCountArray.Length; i++)
        {
            // i - startRoomId maps the room id back to its position in the count array, ranging
            // from 0 to Length - 1.
            if (PlayerCountArray[i - startRoomId] == null || PlayerCountArray[i - startRoomId] == string.Empty)
            {
                SetCurMember(i.ToString(), 0);
            }
            else
            {
                SetCurMember(i.ToString(), int.Parse(PlayerCountArray[i - startRoomId]));
            }
        }
    }
    //设置最小和最大金币
    void SetMinMaxCoin(string roomId, long min, long max)
    {
        // Linear search by id string; only the first matching room is updated. mRoomList must be
        // non-null here, which MakeRoomListData guarantees by creating it before these passes run.
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].minCoin = min;
                mRoomList[i].maxCoin = max;
                break;
            }
        }
    }

    //设置小盲注和大盲注
    void SetBlindCoin(string roomId, int small, int big)
    {
        // Same first-match lookup as SetMinMaxCoin; both blinds are written at once.
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].smallBlind = small;
                mRoomList[i].bigBlind = big;
                break;
            }
        }
    }

    //设置极速房间
    void SetFast(string roomId)
    {
        // Marks the first room with this id as fast. Unknown ids do nothing.
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].isFast = true;
                break;
            }
        }
    }

    //设置最大房间人数
    void SetMaxMember(string roomId, int maxMember)
    {
        // Stores the max-member value for the first matching room.
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].maxmember = maxMember;
                break;
            }
        }
    }

    //设置现在在线人数
    void SetCurMember(string roomId, int curMember)
    {
        // Unlike the other setters, this one tolerates a null list, because jackpot pushes can
        // arrive after a tab tap has cleared mRoomList and before the new list is built.
        if (mRoomList != null)
        {
            for (int i = 0; i < mRoomList.Count; i++)
            {
                if (mRoomList[i].roomId == roomId)
                {
                    mRoomList[i].curMember = curMember;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// 根据排序顺序设置现在的数据
    /// </summary>
    void SetData(int iSordType)
    {
        // The sort type is stored before anything else, so it is kept even when mRoomList is null
        // and nothing is shown. The next load or search then reuses it.
        mNowSortType = iSordType;

        //更新排序按钮
        UpdateButtonAndArrow();
        //复制数据
        mRoomListCache.Clear();
        // The cache is cleared first, so a null list leaves no stale rows in the cache.
        if (mRoomList != null)
        {
            //保存复制的数据
            for (int i = 0; i < mRoomList.Count; i++)
            {
                //搜索
                bool showRoom = false;
                // -1 means no search, so every room passes.
                if (mNowSearchRoomNumber == -1)
                {
                    showRoom = true;
                }
                //表示匹配后面
                else if (mRoomList[i].roomId.EndsWith(mNowSearchRoomNumber.ToString()))
                {
                    // The search matches the end of the id text. For example, 5 matches "5", "15"
                    // and "105". Because the search was parsed as an int, input "05" also searches
                    // for 5.
                    showRoom = true;
                }

                if (showRoom)
                {
                    // The cache holds the same RoomInfo objects as mRoomList, so later count
                    // updates show up in both without copying.
                    mRoomListCache.Add(mRoomList[i]);
                }
            }


            //对缓存房间数据排序
            SortRoomListCache();

            //设置牌桌容器的整个大小
            Vector2 anchoredPosition = mTableRootObj.GetComponent<RectTransform>().sizeDelta;
            // The content height is one item height per filtered room. For example, 30 rooms with
            // 120-unit items give a height of 3600, which sets the scrollable range.
            anchoredPosition.y = mRoomListCache.Count * mItemCache[0].GetComponent<RectTransform>().sizeDelta.y;
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = anchoredPosition;
            // Resets the scroll to the top on every re-sort or search.
            mTableRootObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            //隐藏显示中的牌桌项
            for (int i = 0; i < mItemCache.Length; i++)
            {
                // Every pooled row is released, so SetShowContentItem rebinds from scratch against
                // the new cache order.
                mItemCache[i].gameObject.SetActive(false);
            }

            //重新设置牌桌项
            SetShowContentItem();
        }
        else
        {
            Debug.Log("roomList is null");
        }
    }

    /// <summary>
    /// Virtualised list: only rows near the viewport get a pooled item. The window starts two rows
    /// above the top visible row and spans 14 rows. The pool size caps how many can be shown at
    /// once; rows beyond it are left blank until an item is freed.
    /// </summary>
    public void SetShowContentItem()
    {
        //获取滚动条位置
        int startIndex = 0;

        //获取按照但前显示的位置重新设置的数据
        float posy = mItemCache[0].gameObject.GetComponent<RectTransform>().sizeDelta.y;
        // Both values are truncated to int before dividing. For example, a 550 offset with
        // 100-unit rows gives row 5, and after the -2 margin the window covers rows 3 through 16.
        startIndex = (int)mTableRootObj.GetComponent<RectTransform>().anchoredPosition.y / (int)posy;
        startIndex -= 2;
        int endIndex = startIndex + 14;

        for (int i = 0; i < mItemCache.Length; i++)
        {
            // Releases items whose room falls outside the window. IndexOf compares by reference,
            // and returns -1 for rooms not in the cache.
            if (mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo) < (startIndex) || mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo) >= endIndex)
            {
                mItemCache[i].gameObject.SetActive(false);
            }
        }

        UIIxlaRioHallPageItem tempItem = null;
        RoomInfo tempInfo = null;

        // A negative start, near the top, is clamped to 0 for the loop. The end is also bounded by
        // the cache size.
        for (int i = startIndex < 0 ? 0 : startIndex; i < mRoomListCache.Count && i < endIndex; i++)
        {
            tempInfo = mRoomListCache[i];

            bool tempFind = false;
            for (int j = 0; j < mItemCache.Length; j++)
            {
                // Equals is reference equality because RoomInfo does not override it, so an active
                // item counts as showing this row only if it holds this exact object.
                if (mItemCache[j].gameObject.activeSelf && mItemCache[j].mFixRoomInfo.Equals(tempInfo))
                {
                    tempFind = true;
                }
            }

            if (tempFind == false)
            {
                tempItem = null;
                for (int j = 0; j < mItemCache.Length; j++)
                {
                    // The first inactive pooled item is reused. If none is free, the row stays
                    // empty this frame and is retried on the next Update.
                    if (!mItemCache[j].gameObject.activeSelf)
                    {
                        tempItem = mItemCache[j];
                        break;
                    }
                }
                if (tempItem != null)
                {
                    // The item is renamed to its room id, so the hierarchy shows which room each
                    // pooled row holds.
                    tempItem.gameObject.name = tempInfo.roomId;

                    tempItem.gameObject.SetActive(true);
                    Vector2 pos = Vector2.zero;
                    // Row i sits i item heights below the top of the content. For example, row 3
                    // with 100-unit items sits at y = -300.
                    pos.y = -i * posy;
                    tempItem.gameObject.GetComponent<RectTransform>().anchoredPosition = pos;

                    //属性我的游戏厅显示数据
                    tempItem.SetDisplay(mGameID, tempInfo);
                }
            }
        }
    }

    /// <summary>
    /// Handles the periodic jackpot and player-count push. The args must be
    /// EventArgs_PlayerCountAndJackPot, or the cast throws.
    /// </summary>
    void HandleJackpotAndPlayerCountPushEvent(int iEventID, System.Object args)
    {
        EventArgs_PlayerCountAndJackPot tempArgs = (EventArgs_PlayerCountAndJackPot)args;

        var pushRes = tempArgs.mPlayerCountAndJackpotPushRes;
        
        //奖励池限制
        long showJackpotCoinNormal = pushRes.body.jackpotCoin;
        // Values above 999,999,999 are shown as exactly that, so the formatted text never grows
        // past nine digits.
        if (showJackpotCoinNormal > 999999999L)
        {
            showJackpotCoinNormal = 999999999L;
        }
        //奖池
        string jackpotText = MoneyConvert.GetThousandsSeparator(showJackpotCoinNormal);
        //奖池名字
        string jackpotName = pushRes.body.jackpotName;

        //更新显示内容
        mJackpotNameText.text = jackpotName;
        // The name and value are updated on every push.
        mJackpotVlaueText.text = jackpotText;
        //更新在线人数
        SetRoomListsCurMember(pushRes.body.roomList);

        // Counts change in place without re-sorting, so a list sorted by players keeps its current
        // order until the next SetData.
        SetPlayerCount();
    }

    //收到查询房间列表的反馈
    void HandleQueryRoomListEvent(int iEventID, System.Object args)
    {
        //获取数据
        EventArgs_QueryRoomList tempArgs = (EventArgs_QueryRoomList)args;
        // The args must be EventArgs_QueryRoomList, or the cast throws.
        var queryRoomListRes = tempArgs.mQueryRoomListRes;


        //弹提示框
        if (queryRoomListRes.body.willShowMessage != null && queryRoomListRes.body.willShowMessage.Length > 0)
        {
            int testId = 0;
            string noticeText = string.Empty;
            // A numeric message is treated as an enLanguage key and localised. Any other text is
            // shown as sent.
            if (int.TryParse(queryRoomListRes.body.willShowMessage, out testId))
            {
                noticeText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)testId);
            }
            else
            {
                noticeText = queryRoomListRes.body.willShowMessage;
            }

            // The box is shown only for non-empty text, so a key that localises to nothing shows
            // no popup.
            if (noticeText != null && noticeText != string.Empty)
            {
                GameObject sMsaageObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (sMsaageObj != null)
                {
                    UIMessageBoxPage sMsgPage = sMsaageObj.GetComponent<UIMessageBoxPage>();
                    if (sMsgPage != null)
                    {
                        // An OK-only box; its callback pops it off the UI stack.
                        sMsgPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), noticeText, HandleMessageBoxEvent);
                    }
                }
            }
        }

        // The displayed game follows the reply, which also makes MakeRoomListData's game check
        // pass.
        mGameID = tempArgs.mQueryRoomListRes.body.gameid;

        //生成房间列表操作
        MakeRoomListData(queryRoomListRes);

        //显示页面中的数据
        if (mRoomList != null)
        {
            //设置标签页
            SetTapBar(queryRoomListRes.body.roomType - 2);
            //设置现在显示的数据
            SetData(TYPE_SORT_PLAYER_DOWN);

            //设置奖励池中的数据
            var pushRes = queryRoomListRes.body;
            // The values are read from the reply body, the same object the room list came from.
            bool haveJackpot = pushRes.haveJackpot;
            long jackpotCoin = pushRes.jackpotCoin;
            string jackpotName = pushRes.jackpotName;
            // Without a jackpot, fixed placeholder text is shown instead of server data.
            if (haveJackpot)
            {
                mJackpotNameText.text = jackpotName;
                mJackpotVlaueText.text = MoneyConvert.GetThousandsSeparator(jackpotCoin);
            }
            else
            {
                // Hard-coded placeholder name and amount for rooms without a jackpot.
                mJackpotNameText.text = "Jack Captain";
                mJackpotVlaueText.text = "888,888,888";
            }
            //移动滚动条到最左边
            mTableScroll.horizontalNormalizedPosition = 0f;

            //设置玩家的钱
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(pushRes.allCoin);
            //通知钱改变
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
        }
        else
        {
            Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
        }
    }

    /// <summary>
    /// Closes the message box opened by the room-list reply, whichever button type was reported.
    /// </summary>
    void HandleMessageBoxEvent(enBoxType eType)
    {
        // Pops by the message-box key.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }


    //返回事件
    void HandleHomeEvent()
    {
        Debug.Log("返回主界面");
        // Unsubscribes before closing, so no room-list or jackpot event reaches this page while it
        // is being removed.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }

        if (UILobbyForVerticalReal.GetInstance() != null)
        {
            // The lobby singleton owns the room page. If it is absent, the page stays open.
            UILobbyForVerticalReal.GetInstance().CloseRoomPage();
        }
    }

    //快速开始按钮
    void HandleQuickStartEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("快速开始");
        // The quick-seat page is pushed onto the UI stack and then opened for the current game id.
        GameObject quickObj = UGUITools.Push(UGUITools.S_QUICKSEATPAGE, false);
        if (quickObj != null)
        {
            UIQuickSeatPage sQuickPage = quickObj.GetComponent<UIQuickSeatPage>();
            if (sQuickPage != null)
            {
                sQuickPage.OpenQuickSeatPage(mGameID);
            }
        }
    }




    void HandleCashierEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("现金兑换");

        // Chooses the bank page: builds whose identifier differs from
        // LoginManager.NORMAL_APP_LIVE_ID, or any Windows player, get S_BANKPAGE; otherwise the
        // S_BANKPAGE_GARTARO page is used.
        if(Application.identifier != LoginManager.NORMAL_APP_LIVE_ID 
           || Application.platform == RuntimePlatform.WindowsPlayer
        )
        {
            GameObject tempObj = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (tempObj != null)
            {
                // Within the S_BANKPAGE branch, IsBankRequireRule picks which component is looked
                // up on the pushed object, and the two OpenBankPage calls take different argument
                // counts.
                if(LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical tempBankPage = tempObj.GetComponent<UIBankPageForVertical>();
                    if (tempBankPage != null)
                    {
                        tempBankPage.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage tempBankPage = tempObj.GetComponent<UIBankPage>();
                    if (tempBankPage != null)
                    {
                        tempBankPage.OpenBankPage(false, true, string.Empty);
                    }
                }
                
            }
        }
        else
        {
            //使用新的页面
            GameObject tempObj = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            // If the pushed object lacks the expected component, nothing opens, but the page stays
            // pushed.
            if (tempObj != null)
            {
                UIBankGartaroPage tempBankPage = tempObj.GetComponent<UIBankGartaroPage>();
                if (tempBankPage != null)
                {
                    tempBankPage.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Turns a column click into a sort type. Clicking the active column's ascending order flips it
    /// to descending, and the ID column also flips when the list is in NORMAL order. In all other
    /// cases the ascending type is returned. For example, from PLAYER_DOWN a player click gives
    /// PLAYER_UP, and from NORMAL an ID click gives ID_DOWN.
    /// </summary>
    int GetNowType(int iWishType)
    {
        //ID排序
        if (iWishType == TYPE_SORT_ID_UP)
        {
            if (mNowSortType == iWishType || mNowSortType == TYPE_SORT_NORMAL)
            {
                return TYPE_SORT_ID_DOWN;
            }
        }
        //筹码排序
        else if (iWishType == TYPE_SORT_JETTON_UP)
        {
            if (mNowSortType == iWishType)
            {
                return TYPE_SORT_JETTON_DOWN;
            }
        }
        //玩家排序
        else if (iWishType == TYPE_SORT_PLAYER_UP)
        {
            if (mNowSortType == iWishType)
            {
                return TYPE_SORT_PLAYER_DOWN;
            }
        }
        // Includes the case where the column is already descending: the next click returns it to
        // ascending.
        return iWishType;
    }


    void HandleIDSortButtonClick()
    {
        HandleIDSortEvent();
        // After sorting this page, the same sort is sent to the other of the first two children of
        // the parent (index 1 - own index), so a paired page mirrors the order. A missing sibling
        // or a throwing receiver is only logged.
        try
        {
            var siblingIndex = transform.GetSiblingIndex();
            // Only correct when this page sits at index 0 or 1; at index 2 or above, the negative
            // index throws and is caught below.
            transform.parent.GetChild(1 - siblingIndex).SendMessage("HandleIDSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(GameConfig.GetColorContent(LMColor.PINK_COLOR, "send message to another script is error " + e.Message));
        }
    }

    /// <summary>
    /// Same mirroring as the ID button, for the chip sort.
    /// </summary>
    void HandleChipsSortButtonClick()
    {
        HandleChipsSortEvent();
        try
        {
            var siblingIndex = transform.GetSiblingIndex();
            transform.parent.GetChild(1 - siblingIndex).SendMessage("HandleChipsSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(GameConfig.GetColorContent(LMColor.PINK_COLOR, "send message to another script is error " + e.Message));
        }
    }

    /// <summary>
    /// Same mirroring as the ID button, for the player-count sort.
    /// </summary>
    void HandleHumanCountSortButtonClick()
    {
        HandleHumanCountSortEvent();
        try
        {
            var siblingIndex = transform.GetSiblingIndex();
            transform.parent.GetChild(1 - siblingIndex).SendMessage("HandleHumanCountSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(GameConfig.GetColorContent(LMColor.PINK_COLOR, "send message to another script is error " + e.Message));
        }
    }

    /// <summary>
    /// Also called by name via SendMessage from the paired page, so renaming it would break the
    /// mirroring.
    /// </summary>
    void HandleIDSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        int iShowType = GetNowType(TYPE_SORT_ID_UP);

        // Before a list arrives (or after a tab tap clears it), the click only plays a sound and
        // changes nothing.
        if (mRoomList != null)
        {
            //根据类型排序
            SetData(iShowType);
        }
        Debug.Log("ID排序");
    }

    /// <summary>
    /// SendMessage target for the chips column; the toggle logic is in GetNowType.
    /// </summary>
    void HandleChipsSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        int iShowType = GetNowType(TYPE_SORT_JETTON_UP);
        if (mRoomList != null)
        {
            //根据类型排序
            SetData(iShowType);
        }

        Debug.Log("砝码排序");
    }

    /// <summary>
    /// SendMessage target for the player column.
    /// </summary>
    void HandleHumanCountSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        int iShowType = GetNowType(TYPE_SORT_PLAYER_UP);

        if (mRoomList != null)
        {
            //根据类型排序
            SetData(iShowType);
        }
        Debug.Log("人数排序");
    }

    void HandleRoomTapEvent(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The tab's GameObject name must be its integer index, or int.Parse throws.
        int iWish = int.Parse(obj.name);

        SetTapBar(iWish);

        // A tab switch resets the sort to NORMAL. The reply handler then applies PLAYER_DOWN once
        // the list arrives.
        mNowSortType = TYPE_SORT_NORMAL;
        // Clearing the list makes sort and search clicks no-ops until the new reply rebuilds it.
        mRoomList = null;
        mNowRoomType = iWish + 2;

        // The room type sent is the tab index + 2, the same mapping as SelectRoomTap.
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(mGameID, iWish + 2);
    }

    void SearchRoom()
    {
        // Typing before a list has loaded is ignored, and mNowSearchRoomNumber keeps its old
        // value.
        if (mRoomList != null)
        {
            string tempText = mSearchInputField.text;

            int tempNumber = -1;
            // Empty, non-numeric and negative input all become -1, which SetData treats as no
            // filter.
            if (tempText == null || tempText == string.Empty)
            {
                tempNumber = -1;
            }
            else if(int.TryParse(tempText, out tempNumber) == false)
            {
                tempNumber = -1;
            }
            if (tempNumber < 0)
            {
                tempNumber = -1;
            }
            mNowSearchRoomNumber = tempNumber;

            // Re-filters with the current sort kept, and resets the scroll to the top.
            SetData(mNowSortType);
        }
    }

    //record one vo of roomlist
    public class RoomInfo
    {
        /// <summary>
        /// Room id as text; the id sorts parse it with int.Parse, so it must hold an integer.
        /// </summary>
        public string roomId;
        public int roomtype;

        /// <summary>
        /// Filled from the index of the maxMemberRoomId entry that lists this room; it stays 0 if
        /// no entry lists it.
        /// </summary>
        public int maxmember;
        /// <summary>
        /// Set by the room-list reply and updated in place by each player-count push; empty count
        /// entries give 0.
        /// </summary>
        public int curMember;

        /// <summary>
        /// True when the room appears in the fast-room list.
        /// </summary>
        public bool isFast;

        /// <summary>
        /// Coin range from the last minMax entry covering this room.
        /// </summary>
        public long minCoin;
        public long maxCoin;

        /// <summary>
        /// The small blind drives the chip sort; both blinds come from the same blind entry.
        /// </summary>
        public int smallBlind;
        public int bigBlind;
    }

}
