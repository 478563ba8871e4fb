/*
 * Shows a scrollable list of rooms for one game, with room-type tabs, sorting by id, stakes or
 * player count, and a numeric search filter. Every change is mirrored across two parallel widget
 * sets: the plain fields and their _v counterparts. OpenRoomPage stores the game id, subscribes to
 * the room-list and player-count events, and sends a room-list query. HandleQueryRoomListEvent
 * rebuilds mRoomList through MakeRoomListData and its setters, then SetData filters and sorts that
 * list into mRoomListCache. Each frame, SetShowContentItem binds a fixed pool of row items to the
 * cache rows inside the scrolled window, while Update also polls the search fields and
 * periodically requests fresh player counts, which update rooms in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class UIRoomBanderADQPage : MonoBehaviour
{
    /// <summary>
    /// Sort modes stored in mNowSortType; SortRoomListCache defines the real order. NORMAL and
    /// ID_UP put the largest numeric id first and ID_DOWN the smallest. The JETTON and PLAYER pairs
    /// sort ascending on UP and descending on DOWN, with ties broken by ascending id.
    /// </summary>
    public const int TYPE_SORT_NORMAL = 0;
    public const int TYPE_SORT_ID_UP = 1;
    public const int TYPE_SORT_ID_DOWN = 2;
    public const int TYPE_SORT_JETTON_UP = 3;
    public const int TYPE_SORT_JETTON_DOWN = 4;
    public const int TYPE_SORT_PLAYER_UP = 5;
    public const int TYPE_SORT_PLAYER_DOWN = 6;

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

    /// <summary>
    /// Room-type tabs. HandleRoomTapEvent parses the clicked tab's GameObject name as its index, so
    /// tabs must be named "0", "1" and so on; tab index i maps to room type i + 2.
    /// </summary>
    [SerializeField]
    private Button[] mRoomTapArray;

    [SerializeField]
    private Button[] mRoomTapArray_v;

    [SerializeField]
    private InputField mSearchInputField;

    [SerializeField]
    private InputField mSearchInputField_v;

    [SerializeField]
    private GameObject mTableRootObj;

    [SerializeField]
    private GameObject mTableRootObj_v;

    [SerializeField]
    private ScrollRect mTableScroll;

    [SerializeField]
    private ScrollRect mTableScroll_v;

    [SerializeField]
    private Transform mTableItemObj;

    [SerializeField]
    private Transform mTableItemObj_v;

    /// <summary>
    /// Fixed pool of row items reused by SetShowContentItem, where an inactive item counts as free.
    /// If the pool holds fewer items than ITEM_COUNT_MAX, window rows beyond the pool size are left
    /// without an item.
    /// </summary>
    [SerializeField]
    private UIRoomBanderADQPageItem[] mItemCache;

    [SerializeField]
    private UIRoomBanderADQPageItem[] mItemCache_v;

    /// <summary>
    /// Full room list for the current game and tab, rebuilt on each matching reply. It is null
    /// before the first reply and again right after a tab tap, and that null gates sorting,
    /// searching and SetData.
    /// </summary>
    private List<RoomInfo> mRoomList = null;

    /// <summary>
    /// Filtered and sorted view of mRoomList that drives both scroll contents. It holds the same
    /// RoomInfo instances, so in-place curMember updates show without rebuilding it.
    /// </summary>
    private List<RoomInfo> mRoomListCache = new List<RoomInfo>();

    private int mNowSortType = 0;

    /// <summary>
    /// Active search number; -1 means no filter.
    /// </summary>
    private int mNowSearchRoomNumber = -1;

    /// <summary>
    /// Number of consecutive rows bound at once, counted from the row at the top of the scrolled
    /// window.
    /// </summary>
    readonly int ITEM_COUNT_MAX = 13;

    /// <summary>
    /// Local position of row 0 in the plain layout; each later row steps down by the item
    /// template's height.
    /// </summary>
    readonly int ITEM_POSITION_LOCAL_X = 450;
    readonly int ITEM_POSITION_LOCAL_Y = -25;

    /// <summary>
    /// Local position of row 0 in the _v layout, where rows step down by a fixed 64 units instead.
    /// </summary>
    readonly int ITEM_POSITION_LOCAL_XS = 302;
    readonly int ITEM_POSITION_LOCAL_YS = -35;

    private string mGameID = null;

    /// <summary>
    /// Room type sent with queries. It starts at 2, which is tab 0, and Update sends the timed
    /// player-count query only while it is not negative.
    /// </summary>
    private int mNowRoomType = 2;

    /// <summary>
    /// Time.time after which Update sends the next player-count query. Starting at 0 lets the first
    /// query go out as soon as Time.time exceeds 0.
    /// </summary>
    private float mNextQueryJeackPotTime = 0;

    void Start()
    {
        // Cashier visibility is decided once here from LoginManager; nothing later in this class
        // changes it.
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

    void Update()
    {
        // The search text is polled every tenth frame rather than read from input events;
        // SearchRoom rebuilds the list only when the parsed number changes.
        if (Time.frameCount % 10 == 0)
        {
            SearchRoom();
        }

        // Re-arms ten seconds ahead before sending, e.g. a send at Time.time 3.2 blocks the next
        // one until after 13.2.
        if(Time.time > mNextQueryJeackPotTime && mNowRoomType >= 0)
        {
            mNextQueryJeackPotTime = Time.time + 10;
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryPlayerCountAndJackPot(mGameID, (ClientProto.enRoomType)mNowRoomType);
        }

        // Runs every frame because scrolling moves the content root, and the bound rows must
        // follow it.
        SetShowContentItem();
    }

    /// <summary>
    /// Each listener added here is removed one for one in OnDisable, so disabling and re-enabling
    /// the page does not register a handler twice.
    /// </summary>
    void OnEnable()
    {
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

        // Both tab sets share one handler, which tells tabs apart by the clicked GameObject's
        // name.
        for (int i = 0, imax = mRoomTapArray.Length; i < imax; ++i)
        {
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
        }

        for (int i = 0, imax = mRoomTapArray_v.Length; i < imax; ++i)
        {
            EventTriggerListener.Get(mRoomTapArray_v[i].gameObject).onClick += HandleRoomTapEvent;
        }
    }

    void OnDisable()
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

        for (int i = 0, imax = mRoomTapArray.Length; i < imax; ++i)
        {
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick -= HandleRoomTapEvent;
        }

        for (int i = 0, imax = mRoomTapArray_v.Length; i < imax; ++i)
        {
            EventTriggerListener.Get(mRoomTapArray_v[i].gameObject).onClick -= HandleRoomTapEvent;
        }
    }

    /// <summary>
    /// Drops widget references and unsubscribes both global handlers. GetInstanceWithoutCreate is
    /// null-checked first, unlike the GetInstance calls in OpenRoomPage.
    /// </summary>
    void OnDestroy()
    {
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

        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }
    }

    /// <summary>
    /// Must run before the page shows any data, because MakeRoomListData ignores every reply whose
    /// gameid differs from the mGameID set here.
    /// </summary>
    public void OpenRoomPage(string strGameID)
    {
        mGameID = strGameID;

        // Unsubscribing before subscribing keeps a single registration per handler when
        // OpenRoomPage is called again on the same page.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);

        SelectRoomTap(mGameID, -10);
    }

    /// <summary>
    /// Trace with iIndex -10 from OpenRoomPage: the length check passes, SetTapBar clamps the
    /// highlight to tab 0, and -8 is both stored and sent as the room type. Update's timed query
    /// then waits until a reply sets mNowRoomType. The second block repeats the highlight, store
    /// and query when iIndex also passes the check against the _v tab count.
    /// </summary>
    void SelectRoomTap(string strGameID, int iIndex)
    {
        if (iIndex > mRoomTapArray.Length)
        {
            return;
        }

        SetTapBar(iIndex);

        mNowRoomType = iIndex + 2;

        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, iIndex + 2);

        if (iIndex > mRoomTapArray_v.Length)
        {
            return;
        }

        SetTapBar(iIndex);

        mNowRoomType = iIndex + 2;

        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, iIndex + 2);
    }

    /// <summary>
    /// Resets every tab in both sets to a hidden "Image" child and black "Text", then shows the
    /// image and sets white text on the tab at iIndex. Each tab needs children named Image and
    /// Text.
    /// </summary>
    void SetTapBar(int iIndex)
    {
        GameObject _imageObj;
        for (int i = 0, imax = mRoomTapArray.Length; i < imax; ++i)
        {
            _imageObj = mRoomTapArray[i].transform.Find("Image").gameObject;
            if (_imageObj != null)
            {
                _imageObj.SetActive(false);
            }

            Transform _textTrans = mRoomTapArray[i].transform.Find("Text");
            if (_textTrans != null)
            {
                Text _text = _textTrans.GetComponent<Text>();
                if (_text != null)
                {
                    _text.color = Color.black;
                }
            }
        }

        // A negative index, such as -10 passed through from OpenRoomPage, highlights tab 0.
        _imageObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
        if (_imageObj != null)
        {
            _imageObj.SetActive(true);
        }

        GameObject _textObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
        if (_textObj != null)
        {
            Text _selectedText = _textObj.GetComponent<Text>();
            if (_selectedText != null)
            {
                _selectedText.color = Color.white;
            }
        }

        GameObject _imageObj_v;
        for (int i = 0, imax = mRoomTapArray_v.Length; i < imax; ++i)
        {
            _imageObj_v = mRoomTapArray_v[i].transform.Find("Image").gameObject;
            if (_imageObj_v != null)
            {
                _imageObj_v.SetActive(false);
            }

            Transform _textTrans_v = mRoomTapArray_v[i].transform.Find("Text");
            if (_textTrans_v != null)
            {
                Text _text_v = _textTrans_v.GetComponent<Text>();
                if (_text_v != null)
                {
                    _text_v.color = Color.black;
                }
            }
        }

        _imageObj_v = mRoomTapArray_v[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
        if (_imageObj_v != null)
        {
            _imageObj_v.SetActive(true);
        }

        GameObject _textObj_v = mRoomTapArray_v[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
        if (_textObj_v != null)
        {
            Text _selectedText_v = _textObj_v.GetComponent<Text>();
            if (_selectedText_v != null)
            {
                _selectedText_v.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Handles a room-list reply in order: optional message box, rebuild of mRoomList, then tab,
    /// sort, scroll and coin updates. It casts args to EventArgs_QueryRoomList, so it must only
    /// receive EVENT_CMD_QUERY_ROOMLIST.
    /// </summary>
    void HandleQueryRoomListEvent(int iEventID, object args)
    {
        EventArgs_QueryRoomList _Args = (EventArgs_QueryRoomList)args;
        ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes = _Args.mQueryRoomListRes;

        // willShowMessage is either a numeric enLanguage key, looked up through LocManager, or
        // literal text shown as is. For example, "12" shows the localized text for key 12, while
        // non-numeric text appears verbatim.
        if (queryRoomListRes.body.willShowMessage != null && queryRoomListRes.body.willShowMessage.Length > 0)
        {
            int iMes = 0;
            string strMes = string.Empty;

            if (int.TryParse(queryRoomListRes.body.willShowMessage, out iMes))
            {
                strMes = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)iMes);
            }
            else
            {
                strMes = queryRoomListRes.body.willShowMessage;
            }

            if (strMes != null && strMes != string.Empty)
            {
                // The box is pushed before the list is built, and its OK callback,
                // HandleMessageBoxEvent, only pops it.
                GameObject tempMessagePage = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (tempMessagePage != null)
                {
                    UIMessageBoxPage _script = tempMessagePage.GetComponent<UIMessageBoxPage>();
                    if (_script != null)
                    {
                        _script.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), strMes, HandleMessageBoxEvent);
                    }
                }
            }
        }

        // MakeRoomListData leaves mRoomList untouched when the reply's gameid differs from mGameID
        // or its roomList or roomId is null. In that case the block below redraws whatever list
        // was already loaded.
        MakeRoomListData(queryRoomListRes);

        if (mRoomList != null)
        {
            // The room type and tab come from the reply, not the request. The tab index is
            // roomType - 2, the inverse of the iIndex + 2 used when querying.
            mNowRoomType = queryRoomListRes.body.roomType;

            SetTapBar(queryRoomListRes.body.roomType - 2);

            // Every fresh reply resets sorting to player count, highest first, replacing whatever
            // sort was chosen before.
            SetData(TYPE_SORT_PLAYER_DOWN);

            // A value of 1 is the top of a ScrollRect's vertical range, so both lists restart at
            // their first row.
            mTableScroll.verticalNormalizedPosition = 1;
            mTableScroll_v.verticalNormalizedPosition = 1;

            // The reply's allCoin becomes the player's balance, and EVENT_CMD_CHANGE_HEAD_CHIPS
            // tells listeners to redraw it.
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(queryRoomListRes.body.allCoin);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
        }
        else
        {
            Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
        }
    }

    /// <summary>
    /// Builds mRoomList first from the roomId list, then fills fields in passes for seat limits,
    /// current counts, blinds and stakes. The order matters because each setter only finds rooms
    /// already added. Room lists are comma-separated tokens, where a token containing '-' is an
    /// inclusive numeric range.
    /// </summary>
    void MakeRoomListData(ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes)
    {
        if (mGameID == queryRoomListRes.body.gameid)
        {
            ClientProto.RoomList _roomList = queryRoomListRes.body.roomList;
            if (_roomList == null)
            {
                return;
            }
            if (_roomList.roomId == null)
            {
                return;
            }

            // Example: "3,5-7," yields rooms "3", "5", "6" and "7", and the empty token after the
            // last comma is skipped. Range tokens are stored as plain numbers, single tokens keep
            // their exact text, and int.Parse throws FormatException on a non-numeric range end.
            string[] strRoomId = _roomList.roomId.Split(new char[] { ',' });
            // A fresh list is created per reply, so counts and stakes from earlier replies don't
            // carry over.
            mRoomList = new List<RoomInfo>();

            for (int i = 0; i < strRoomId.Length; i++)
            {
                if (strRoomId[i] == null || strRoomId[i] == string.Empty)
                {
                    continue;
                }

                if (strRoomId[i].IndexOf("-") >= 0)
                {
                    string[] attrRoomId = strRoomId[i].Split(new char[] { '-' });
                    for (int j = int.Parse(attrRoomId[0]); j <= int.Parse(attrRoomId[1]); j++)
                    {
                        RoomInfo _roomInfo = new RoomInfo();
                        _roomInfo.roomId = j.ToString();
                        mRoomList.Add(_roomInfo);
                    }
                }
                else
                {
                    RoomInfo _roomInfo = new RoomInfo();
                    _roomInfo.roomId = strRoomId[i].ToString();
                    mRoomList.Add(_roomInfo);
                }
            }

            // The position within maxMemberRoomId is the seat limit itself. For example,
            // maxMemberRoomId[6] = "5-7" gives rooms 5, 6 and 7 a maxmember of 6, and a room named
            // in no entry keeps 0.
            for (int i = 0; i < _roomList.maxMemberRoomId.Length; i++)
            {
                string[] strMaxMemberID = _roomList.maxMemberRoomId[i].Split(new char[] { ',' });

                for (int j = 0; j < strMaxMemberID.Length; j++)
                {
                    if (strMaxMemberID[j] == null || strMaxMemberID[j] == string.Empty)
                    {
                        continue;
                    }

                    if (strMaxMemberID[j].IndexOf("-") >= 0)
                    {
                        string[] attrMaxMemberID = strMaxMemberID[j].Split(new char[] { '-' });
                        for (int k = int.Parse(attrMaxMemberID[0]); k <= int.Parse(attrMaxMemberID[1]); k++)
                        {
                            SetMaxMember(k.ToString(), i);
                        }
                    }
                    else
                    {
                        SetMaxMember(strMaxMemberID[j], i);
                    }
                }
            }

            // Current counts come from the playerCount block, which addresses rooms by number;
            // SetCurMember rebuilds the full ids.
            SetRoomListsCurMember(queryRoomListRes.body.playerCount);

            // Each blind entry writes its small and big values into minStakes and maxStakes for
            // every room it lists.
            for (int i = 0; i < queryRoomListRes.body.roomList.blind.Length; i++)
            {
                strRoomId = queryRoomListRes.body.roomList.blind[i].room.Split(new char[] { ',' });
                for (int j = 0; j < strRoomId.Length; j++)
                {
                    if (strRoomId[j] == null || strRoomId[j] == string.Empty)
                    {
                        continue;
                    }

                    if (strRoomId[j].IndexOf("-") >= 0)
                    {
                        string[] attrRoomId = strRoomId[j].Split(new char[] { '-' });
                        for (int k = int.Parse(attrRoomId[0]); k <= int.Parse(attrRoomId[1]); k++)
                        {
                            SetMinMaxCoin(k.ToString(), queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                        }
                    }
                    else
                    {
                        SetMinMaxCoin(strRoomId[j], queryRoomListRes.body.roomList.blind[i].small, queryRoomListRes.body.roomList.blind[i].big);
                    }
                }
            }

            // Each minMax entry's max becomes bdStakes, the value the stakes sort compares.
            for (int i = 0; i < queryRoomListRes.body.roomList.minMax.Length; i++)
            {
                strRoomId = queryRoomListRes.body.roomList.minMax[i].room.Split(new char[] { ',' });
                for (int j = 0; j < strRoomId.Length; j++)
                {
                    if (strRoomId[j] == null || strRoomId[j] == string.Empty)
                    {
                        continue;
                    }

                    if (strRoomId[j].IndexOf("-") >= 0)
                    {
                        string[] attrRoomId = strRoomId[j].Split(new char[] { '-' });
                        for (int k = int.Parse(attrRoomId[0]); k <= int.Parse(attrRoomId[1]); k++)
                        {
                            SetBanderCoin(k.ToString(), queryRoomListRes.body.roomList.minMax[i].max);
                        }
                    }
                    else
                    {
                        SetBanderCoin(strRoomId[j], queryRoomListRes.body.roomList.minMax[i].max);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts arrive comma-separated, in room order, starting at startRoomId. The first two
    /// characters of startRoomId are dropped and the rest is parsed as the first number. Example:
    /// startRoomId "AA0005" with count "3,,7" gives rooms 5, 6 and 7 the counts 3, 0 and 7, and
    /// passes width 4 so SetCurMember rebuilds "AA0005", "BA0006" and "AA0007". Both the list reply
    /// and the periodic push call this.
    /// </summary>
    void SetRoomListsCurMember(ClientProto.RoomPlayerCount playerCount)
    {
        string[] arr = playerCount.count.Split(new char[] { ',' });
        int startRoomId = int.Parse(playerCount.startRoomId.Substring(2));

        for (int i = int.Parse(playerCount.startRoomId.Substring(2)); i < int.Parse(playerCount.startRoomId.Substring(2)) + arr.Length; i++)
        {
            if (arr[i - startRoomId] == null || arr[i - startRoomId] == string.Empty)
            {
                SetCurMember(i.ToString(), 0, playerCount.startRoomId.Substring(2).Length);
            }
            else
            {
                SetCurMember(i.ToString(), int.Parse(arr[i - startRoomId]), playerCount.startRoomId.Substring(2).Length);
            }
        }
    }

    /// <summary>
    /// Linear search by exact id string. Only the first match is updated, and ids missing from
    /// mRoomList are ignored; the same holds for the two setters below.
    /// </summary>
    void SetBanderCoin(string roomId, long coinNum)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].bdStakes = (int)coinNum;
                break;
            }
        }
    }

    void SetMinMaxCoin(string roomId, long min, long max)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].minStakes = min;
                mRoomList[i].maxStakes = max;
                break;
            }
        }
    }

    void SetMaxMember(string roomId, int maxMember)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomId)
            {
                mRoomList[i].maxmember = maxMember;
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds a full room id from a number: even numbers get "BA" and odd ones "AA", after
    /// zero-padding to len digits. For example, 12 with len 4 becomes "BA0012". PadLeft never
    /// shortens, so 12345 with len 4 stays "AA12345". The null check lets a push arrive before any
    /// list exists.
    /// </summary>
    void SetCurMember(string roomId, int curMember, int len)
    {
        if (int.Parse(roomId) % 2 == 0)
        {
            //偶数
            string strTemp = roomId.PadLeft(len, '0');
            roomId = "BA" + strTemp;
        }
        else
        {
            //奇数
            string strTemp = roomId.PadLeft(len, '0');
            roomId = "AA" + strTemp;
        }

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

    void HandleMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// Plays the click sound, then chooses a bank page. The S_BANKPAGE branch runs when the app
    /// identifier differs from NORMAL_APP_LIVE_ID or the player runs on Windows; otherwise the
    /// S_BANKPAGE_GARTARO page opens. Inside the first branch, IsBankRequireRule chooses between
    /// UIBankPageForVertical, which takes an extra false argument, and UIBankPage.
    /// </summary>
    void HandleCashierEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("现金兑换");

        Debug.Log("现金兑换");
        if(UnityEngine.Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject NoticePage = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (NoticePage != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical _script = NoticePage.GetComponent<UIBankPageForVertical>();
                    if (_script != null)
                    {
                        _script.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage _script = NoticePage.GetComponent<UIBankPage>();
                    if (_script != null)
                    {
                        _script.OpenBankPage(false, true, string.Empty);
                    }
                }
            }
        }
        else
        {
            GameObject NoticePage = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (NoticePage != null)
            {
                UIBankGartaroPage _script = NoticePage.GetComponent<UIBankGartaroPage>();
                if (_script != null)
                {
                    _script.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Unsubscribes first so replies arriving after the page closes no longer reach its handlers.
    /// It then closes through UILobby if that exists, otherwise through UILobbyForVerticalReal.
    /// </summary>
    void HandleHomeEvent()
    {
        Debug.Log("返回主界面");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
        }

        if (UILobby.GetInstance() != null)
        {
            UILobby.GetInstance().CloseRoomPage();
        }
        else if (UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().CloseRoomPage();
        }
    }

    void HandleQuickStartEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        // Opens the seat page for quick start with the current mGameID, which is still null if
        // OpenRoomPage has not run.
        GameObject bdadqPage = UGUITools.Push(UGUITools.S_GAME10_UIBDASEATPAGE, false);
        if (bdadqPage != null)
        {
            UIBdADQSeatPage _script = bdadqPage.GetComponent<UIBdADQSeatPage>();
            if (_script != null)
            {
                _script.OpenQuickSeatPage(mGameID);
            }
        }
    }

    /// <summary>
    /// GetNowType picks the next mode and flips the arrows even when no list is loaded.
    /// mNowSortType itself changes only inside SetData, which runs here only when mRoomList exists;
    /// the two handlers below follow the same pattern.
    /// </summary>
    void HandleIDSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        int iType=GetNowType(TYPE_SORT_ID_UP);

        if (mRoomList != null)
        {
            SetData(iType);
        }

        Debug.Log("ID排序");
    }

    void HandleChipsSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        
        int iType=GetNowType(TYPE_SORT_JETTON_UP);

        if (mRoomList != null)
        {
            SetData(iType);
        }

        Debug.Log("砝码排序");
    }

    void HandleHumanCountSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        int iType=GetNowType(TYPE_SORT_PLAYER_UP);

        if (mRoomList != null)
        {
            SetData(iType);
        }

        Debug.Log("人数排序");
    }

    /// <summary>
    /// Toggles direction: it returns DOWN when the current mode already equals the requested UP
    /// mode, and UP otherwise. For ids, NORMAL also counts, so the first id click after a tab tap
    /// gives ID_DOWN. Example for players: each reply sets PLAYER_DOWN, so one click gives
    /// PLAYER_UP and a second gives PLAYER_DOWN. Only the requested button's IconArrowUp and
    /// IconArrowDown, under its child 1, are changed.
    /// </summary>
    int GetNowType(int iWishType)
    {
        if (iWishType == TYPE_SORT_ID_UP)
        {
            mRoomIDSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomIDSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);

            mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
            mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);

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

        return iWishType;
    }

    /// <summary>
    /// Resets the sort to NORMAL and nulls mRoomList, so sort clicks and SearchRoom do nothing
    /// until the reply. mRoomListCache is not cleared, so the previous rows stay on screen
    /// meanwhile.
    /// </summary>
    void HandleRoomTapEvent(GameObject obj, PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        // Throws FormatException if a tab's GameObject name is not an integer.
        int iIndex = int.Parse(obj.name);

        SetTapBar(iIndex);

        mNowSortType = TYPE_SORT_NORMAL;

        mRoomList = null;

        mNowRoomType = iIndex + 2;

        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(mGameID, iIndex + 2);
    }

    /// <summary>
    /// In each layout, exactly one sort button shows child 1, its sorted look with arrows, and the
    /// others show child 0. NORMAL counts as an id sort, so the id button looks active after a tab
    /// tap. A mode outside 0 to 6 changes nothing.
    /// </summary>
    void UpdateButtonAndArrow()
    {
        //0排序按钮的显示 1排序后的显示
        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP || mNowSortType == TYPE_SORT_ID_DOWN)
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
        else if (mNowSortType == TYPE_SORT_JETTON_UP || mNowSortType == TYPE_SORT_JETTON_DOWN)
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
        else if (mNowSortType == TYPE_SORT_PLAYER_UP || mNowSortType == TYPE_SORT_PLAYER_DOWN)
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

    /// <summary>
    /// Steps run in order: store the mode, restyle the buttons, filter, size the content, sort,
    /// hide the pool, then rebind. Hiding every pooled item forces SetShowContentItem to rebind all
    /// visible rows. Without that, items matched by RoomInfo would keep their old row positions
    /// after a reorder.
    /// </summary>
    void SetData(int iSordType)
    {
        mNowSortType = iSordType;

        UpdateButtonAndArrow();
        mRoomListCache.Clear();

        if (mRoomList != null)
        {
            for (int i = 0; i < mRoomList.Count; i++)
            {
                bool _bSearchSuccess = false;
                //检其RoomID，有搜索的数字就把它塞进去
                if (mNowSearchRoomNumber == -1)
                {
                    _bSearchSuccess = true;
                }
                else if (mRoomList[i].roomId.EndsWith(mNowSearchRoomNumber.ToString()))
                {
                    _bSearchSuccess = true;
                }

                if (_bSearchSuccess)
                {
                    mRoomListCache.Add(mRoomList[i]);
                }
            }

            if (mTableRootObj != null || mTableItemObj != null)
            {
                // Content height is the template height times the filtered row count, e.g. 64 × 40
                // = 2560. This lets the scroll range cover every row even though only a window of
                // rows is bound. The width comes from the template.
                mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomListCache.Count);
            }

            if (mTableRootObj_v != null || mTableItemObj_v != null)
            {
                mTableRootObj_v.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.y * mRoomListCache.Count);
            }

            SortRoomListCache();

            for (int i = 0, imax = mItemCache.Length; i < imax; ++i)
            {
                mItemCache[i].gameObject.SetActive(false);
            }

            for (int i = 0, imax = mItemCache_v.Length; i < imax; ++i)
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

    /// <summary>
    /// Ids compare by the number after their first two characters, e.g. "BA0012" ranks as 12. Every
    /// cached id therefore needs at least two leading characters followed by digits, or int.Parse
    /// throws.
    /// </summary>
    void SortRoomListCache()
    {
        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)//ID
        {
            mRoomListCache.Sort(
            delegate(RoomInfo a, RoomInfo b)
            {
                return int.Parse(b.roomId.Substring(2)) - int.Parse(a.roomId.Substring(2));
            });
        }
        else if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomListCache.Sort(
            delegate(RoomInfo a, RoomInfo b)
            {
                return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)//下住
        {
            mRoomListCache.Sort(
            delegate(RoomInfo a, RoomInfo b)
            {
                if (a.bdStakes == b.bdStakes)
                {
                    return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
                }
                else
                {
                    return a.bdStakes - b.bdStakes;
                }
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomListCache.Sort(
            delegate(RoomInfo a, RoomInfo b)
            {
                if (a.bdStakes == b.bdStakes)
                {
                    return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
                }
                else
                {
                    return b.bdStakes - a.bdStakes;
                }
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)//人数
        {
            mRoomListCache.Sort(
            delegate(RoomInfo a, RoomInfo b)
            {
                if (a.curMember == b.curMember)
                {
                    return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
                }
                else
                {
                    return a.curMember - b.curMember;
                }
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomListCache.Sort(
            delegate(RoomInfo a, RoomInfo b)
            {
                if (a.curMember == b.curMember)
                {
                    return int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2));
                }
                else
                {
                    return b.curMember - a.curMember;
                }
            });
        }
    }

    /// <summary>
    /// Runs the same windowing for each layout. Start row = content root's local y ÷ template
    /// height, truncated, and the window spans 13 rows from there; with a height of 64 and y = 200,
    /// start is 3 and rows 3 to 15 are bound. The first loop frees items whose room is outside the
    /// window or gone from the cache. The second loop gives each window row not already shown by an
    /// active item to the first free item. Matching uses RoomInfo references, since RoomInfo does
    /// not override Equals.
    /// </summary>
    public void SetShowContentItem()
    {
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

        // Pulling past the top makes y negative and the start negative, which the bind loop clamps
        // to 0; the end is clamped to the cache count.
        int iItemStartIndex = ((int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y));
        // The _v window uses its own content root and template, so the two layouts scroll and bind
        // independently.
        int iItemStartIndex_v = ((int)(mTableRootObj_v.transform.localPosition.y / mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.y));

        int iItemEndIndex = iItemStartIndex + ITEM_COUNT_MAX;
        int iItemEndIndex_v = iItemStartIndex_v + ITEM_COUNT_MAX;

        for (int i = 0, imax = mItemCache.Length; i < imax; i++)
        {
            int iIndex = mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo);
            if (iIndex < iItemStartIndex || iIndex >= iItemEndIndex || iIndex == -1)
            {
                if (mItemCache[i].gameObject.activeSelf)
                {
                    mItemCache[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = iItemStartIndex >= 0 ? iItemStartIndex : 0, imax = iItemEndIndex < mRoomListCache.Count ? iItemEndIndex : mRoomListCache.Count; i < imax; i++)
        {
            RoomInfo roomInfo = mRoomListCache[i];
            bool _bget = false;
            for (int k = 0, kmax = mItemCache.Length; k < kmax; k++)
            {
                if (mItemCache[k].gameObject.activeSelf)
                {
                    if (mItemCache[k].mFixRoomInfo == roomInfo)
                    {
                        _bget = true;
                        break;
                    }
                }
            }

            if (!_bget)
            {
                UIRoomBanderADQPageItem CacheComponent = null;

                for (int j = 0, jmax = mItemCache.Length; j < jmax; j++)
                {
                    if (!mItemCache[j].gameObject.activeSelf)
                    {
                        CacheComponent = mItemCache[j];
                        break;
                    }
                }

                if (CacheComponent != null)
                {
                    CacheComponent.gameObject.name = roomInfo.roomId;
                    CacheComponent.gameObject.SetActive(true);
                    // Row i sits at y = -25 minus i template heights, e.g. -217 for row 3 with
                    // 64-unit rows. The GameObject is renamed to the room id before display.
                    CacheComponent.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i, 0);
                    CacheComponent.SetDisplay(mGameID, roomInfo, i);
                }
            }
        }

        for (int i = 0, imax = mItemCache_v.Length; i < imax; i++)
        {
            int iIndex = mRoomListCache.IndexOf(mItemCache_v[i].mFixRoomInfo);
            if (iIndex < iItemStartIndex_v || iIndex >= iItemEndIndex_v || iIndex == -1)
            {
                if (mItemCache_v[i].gameObject.activeSelf)
                {
                    mItemCache_v[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = iItemStartIndex_v >= 0 ? iItemStartIndex_v : 0, imax = iItemEndIndex_v < mRoomListCache.Count ? iItemEndIndex_v : mRoomListCache.Count; i < imax; i++)
        {
            RoomInfo roomInfo = mRoomListCache[i];
            bool _bget = false;
            for (int k = 0, kmax = mItemCache_v.Length; k < kmax; k++)
            {
                if (mItemCache_v[k].gameObject.activeSelf)
                {
                    if (mItemCache_v[k].mFixRoomInfo == roomInfo)
                    {
                        _bget = true;
                        break;
                    }
                }
            }

            if (!_bget)
            {
                UIRoomBanderADQPageItem CacheComponent = null;

                for (int j = 0, jmax = mItemCache_v.Length; j < jmax; j++)
                {
                    if (!mItemCache_v[j].gameObject.activeSelf)
                    {
                        CacheComponent = mItemCache_v[j];
                        break;
                    }
                }

                if (CacheComponent != null)
                {
                    CacheComponent.gameObject.name = roomInfo.roomId;
                    CacheComponent.gameObject.SetActive(true);
                    // _v rows step a fixed 64 units from -35, e.g. row 3 at -227, whatever the
                    // template height used for the window.
                    CacheComponent.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_XS, ITEM_POSITION_LOCAL_YS - 64 * i, 0);
                    CacheComponent.SetDisplay(mGameID, roomInfo, i);
                }
            }
        }
    }

    void SearchRoom()
    {
        if (mRoomList != null)
        {
            string strKey = null;

            // The plain field takes priority; the _v field is read only when the plain one is
            // empty.
            if (!string.IsNullOrEmpty(mSearchInputField.text))
            {
                strKey = mSearchInputField.text;
            }
            else if (!string.IsNullOrEmpty(mSearchInputField_v.text))
            {
                strKey = mSearchInputField_v.text;
            }

            int iKey = -1;

            // Empty, non-numeric and negative input all become -1 (no filter): "abc" and "-5" give
            // -1, while "12" gives 12.
            if (strKey == null || strKey == string.Empty)
            {
                iKey = -1;
            }
            else if (!int.TryParse(strKey, out iKey))
            {
                iKey = -1;
            }

            if (iKey < 0)
            {
                iKey = -1;
            }

            // Rebuilds only on change and keeps the current sort mode.
            if (iKey != mNowSearchRoomNumber)
            {
                mNowSearchRoomNumber = iKey;

                SetData(mNowSortType);
            }
        }
    }

    void HandleJackpotAndPlayerCountPushEvent(int iEventID, object args)
    {
        // Casts args to EventArgs_PlayerCountAndJackPot, so it must only receive
        // EVENT_CMD_PLAYERCOUNT_AND_JACKPOT.
        EventArgs_PlayerCountAndJackPot _Args = (EventArgs_PlayerCountAndJackPot)args;
        ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT playerCountRes = _Args.mPlayerCountAndJackpotPushRes;

        long jackpot = playerCountRes.body.jackpotCoin;
        // Caps the jackpot at 99999999 before formatting it with thousands separators.
        if (jackpot > 99999999)
        {
            jackpot = 99999999;
        }
        string jackpotStr = MoneyConvert.GetThousandsSeparator(jackpot);

        string JackpotName = playerCountRes.body.jackpotName;

        // Counts change inside the existing RoomInfo objects, but mRoomListCache is not re-sorted.
        // A player-count ordering therefore reflects the counts at the last SetData.
        SetRoomListsCurMember(playerCountRes.body.roomList);
        SetPlayerCount();
    }

    /// <summary>
    /// Asks each active pooled item in both layouts to refresh its count; inactive items are
    /// skipped.
    /// </summary>
    void SetPlayerCount()
    {
        for (int i = 0, imax = mItemCache.Length; i < imax; ++i)
        {
            if (mItemCache[i].gameObject.activeSelf)
            {
                mItemCache[i].SetPlayerCount();
            }
        }

        for (int i = 0, imax = mItemCache_v.Length; i < imax; ++i)
        {
            if (mItemCache_v[i].gameObject.activeSelf)
            {
                mItemCache_v[i].SetPlayerCount();
            }
        }
    }

    /// <summary>
    /// One room's display data, filled field by field by MakeRoomListData's passes. A room missing
    /// from a pass keeps 0 in the fields that pass sets.
    /// </summary>
    public class RoomInfo
    {
        /// <summary>
        /// Matched by exact string in every setter, and sliced after two characters by
        /// SortRoomListCache.
        /// </summary>
        public string roomId;
        public int roomtype;
        /// <summary>
        /// Seat limit, taken from the room's index in maxMemberRoomId.
        /// </summary>
        public int maxmember;
        public int curMember;
        public long minStakes;
        public long maxStakes;
        /// <summary>
        /// Stakes sort key, from a minMax entry's max cast to int.
        /// </summary>
        public int bdStakes;
    }
}
