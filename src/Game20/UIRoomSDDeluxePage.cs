/*
 * Drives a Unity lobby page that lists the rooms of one slot game in two parallel layouts,
 * horizontal and vertical, switched by UIWhirlScp. OnEnable wires the buttons, empties the list
 * and asks LobbyManager for the rooms of the selected room type, and Update repeats that query
 * every UIGame20Config._ROOM_LIST_QUERY_CD_ seconds. Each reply arrives through GlobalEventNotify
 * in HandleQueryRoomListEvent, which rebuilds the room-type tabs and loads the rows. Rows are kept
 * twice: _roomInfobothLst holds everything received and _roomInfoShowLst holds the
 * search-filtered, sorted subset. RefreshScrollShow sizes both scroll contents from that subset,
 * and UpdateRoomView and UpdateRoomViewV recycle a small fixed pool of row items as the user
 * scrolls; a row click goes to SendRoomEnter.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SuperDragonDeluxeProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClientProto;

namespace Game20
{
    /// <summary>
    /// 超级龙会
    /// </summary>
    class UIRoomSDDeluxePage : MonoBehaviour
    {
        /// <summary>
        /// 表格内容类
        /// </summary>
        internal class RoomInfo
        {
            /// <summary>
            /// Room id from the server's RoomUnit, narrowed to int by InitData; the search filter
            /// matches on its decimal text and SendRoomEnter receives it back from a row click.
            /// </summary>
            internal int roomId;
            /// <summary>
            /// Copied from the server's playerName; shown on the row and used as the key for the
            /// name sorts.
            /// </summary>
            internal string nickname;
            /// <summary>
            /// Copied from bIsCanPlay; the row binding in UpdateRoomView passes only the id and the
            /// name, so this flag is stored but not shown.
            /// </summary>
            internal bool isCanPlay;

        }

        /// <summary>
        /// 排序状态信息
        /// </summary>
        internal enum enButtonSort
        {

            /// <summary>
            /// Default order, in which the comparer returns 0 for every pair. OnEnable sets both
            /// sort fields to this value, so the first refresh after opening does not re-sort
            /// anything.
            /// </summary>
            None = 0,// 无排序
                     /// <summary>
                     /// 增序
                     /// </summary>
            NumRaise,
            /// <summary>
            /// 减序
            /// </summary>
            NumDecline,
            /// <summary>
            /// 姓名增序
            /// </summary>
            NameRaise,
            /// <summary>
            /// 姓名减序
            /// </summary>
            NameDecline,
            /// <summary>
            /// 奖池增序
            /// </summary>
            MinorRaise,
            /// <summary>
            /// 奖池减序
            /// </summary>
            MinorDecline,
            /// <summary>
            /// 小额奖池增序
            /// </summary>
            MiniRaise,
            /// <summary>
            /// 小额奖池减序
            /// </summary>
            MiniDecline,
        }

        /// <summary>
        /// 奖池文字颜色
        /// </summary>
        internal enum enImageTextColor
        {
            /// <summary>
            /// 蓝色
            /// </summary>
            Blue,
            /// <summary>
            /// 粉色
            /// </summary>
            Pink,
            /// <summary>
            /// 红色
            /// </summary>
            Red,
            /// <summary>
            /// 绿色
            /// </summary>
            Green,
        }

        #region 横版UI
        /// <summary>
        /// References for the horizontal layout. Every member here has a partner with a V suffix in
        /// the vertical region, and the handlers update both so either layout can be shown at any
        /// time.
        /// </summary>
        [Header("Horizontal")]
        [Space(10)]
        [SerializeField]
        Text m_PlayerChipsText;
        [SerializeField]
        Image m_MusicLimitImg;
        [SerializeField]
        Button m_MusicButton;

        [SerializeField]
        private Button m_BankButton;
        /// <summary>
        /// 交易记录
        /// </summary>
        [SerializeField]
        private Button m_TranButton;
        [SerializeField]
        private Button m_HomeButton;
        [SerializeField]
        private Button m_SortNoButton;
        [SerializeField]
        private Button m_SortNameButton;
        [SerializeField]
        private Button m_RefreshButton;
        [SerializeField]
        private InputField m_TableIdSearchInputField;
        [SerializeField]
        private GameObject m_RoomTypeBtnPrefabGo = null;
        [SerializeField]
        private RectTransform m_RoomTypeRootGo;
        [SerializeField]
        private GameObject m_JackpotBtnPrefabGo = null;
        [SerializeField]
        private RectTransform m_JackpotRootGo;

        [SerializeField]
        private ScrollRect m_ScrollRect = null;

        /// <summary>
        /// Fixed pool of row views for the horizontal list. InitData copies it into
        /// _roomInfoItemLst, which UpdateRoomView rotates so that element 0 is always the row bound
        /// to the topmost visible room.
        /// </summary>
        [SerializeField]
        protected UIRoomSDDeluxePageItem[] m_DataItems = null;
        #endregion


        #region 竖版UI
        /// <summary>
        /// Vertical counterparts of the fields above. Most uses are null-checked, so a layout
        /// without a vertical version keeps working through the horizontal references.
        /// </summary>
        [Header("Vertical")]
        [Space(10)]
        [SerializeField]
        Text m_PlayerChipsTextV;
        [SerializeField]
        Image m_MusicLimitImgV;
        [SerializeField]
        Button m_MusicButtonV;

        [SerializeField]
        private Button m_BankButtonV;
        [SerializeField]
        private Button m_TranButtonV;
        [SerializeField]
        private Button m_HomeButtonV;
        [SerializeField]
        private Button m_SortNoButtonV;
        [SerializeField]
        private Button m_SortNameButtonV;
        [SerializeField]
        private Button m_RefreshButtonV;
        [SerializeField]
        private InputField m_TableIdSearchInputFieldV;

        [SerializeField]
        private GameObject m_RoomTypeBtnPrefabGoV = null;
        [SerializeField]
        private RectTransform m_RoomTypeRootGoV;

        [SerializeField]
        private GameObject m_JackpotBtnPrefabGoV = null;
        [SerializeField]
        private RectTransform m_JackpotRootGoV;

        [SerializeField]
        private ScrollRect m_ScrollRectV = null;
        /// <summary>
        /// Row pool for the vertical list, copied into _roomInfoItemLstV by InitData and recycled
        /// by UpdateRoomViewV in the same way as the horizontal pool.
        /// </summary>
        [SerializeField]
        protected UIRoomSDDeluxePageItem[] m_DataItemsV = null;
        #endregion

        /// <summary>
        /// Switches between the two layouts; OnWhirlChangeEvent copies the scroll position across
        /// when it fires.
        /// </summary>
        [SerializeField]
        UIWhirlScp m_UIWhirlScp;


        /// <summary>
        /// 所有数据
        /// </summary>
        protected List<RoomInfo> _roomInfoShowLst;

        /// <summary>
        /// Every room from the last reply, in server order. It is never filtered, so clearing the
        /// search box can restore the full list from it.
        /// </summary>
        protected List<RoomInfo> _roomInfobothLst;

        /// <summary>
        /// 显示的对象
        /// </summary>
        protected List<UIRoomSDDeluxePageItem> _roomInfoItemLst;

        /// <summary>
        /// Working copy of m_DataItemsV whose order is rotated while scrolling; element 0 is the
        /// topmost bound row.
        /// </summary>
        protected List<UIRoomSDDeluxePageItem> _roomInfoItemLstV;

        /// <summary>
        /// Label colour for the selected room-type tab; m_TabBtnTextOffColor is used for the
        /// others, both applied in SetTabButtonStatus.
        /// </summary>
        [SerializeField]
        private Color m_TabBtnTextOnColor = Color.white;
        [SerializeField]
        private Color m_TabBtnTextOffColor = Color.gray;

        Tweener _grandTextJumpTw;
        Tweener _majorTextJumpTw;

        /// <summary>
        /// Compared against the first-row index that UpdateRoomView computes, so an unchanged index
        /// returns early; RefreshScrollShow resets it to -1 so the next call always gets past that
        /// check.
        /// </summary>
        int _iCurIndex = -1;
        int _iCurIndexV = -1;

        /// <summary>
        /// Number of rooms currently in _roomInfoShowLst, set by RefreshScrollShow. It multiplies
        /// the row height for the content size and the scroll fraction for the first visible row.
        /// </summary>
        int _iTotalIndex = -1;

        bool _mustUpdate = false;

        /// <summary>
        /// Order the show list is in now. SortByCurrentStatus sorts only when _willSortStatus
        /// differs from this.
        /// </summary>
        protected enButtonSort _curSortStatus = enButtonSort.None;
        /// <summary>
        /// Order requested by the sort buttons; SetSortArrowToDefault puts it back to NumRaise.
        /// </summary>
        enButtonSort _willSortStatus = enButtonSort.NumRaise;

        /// <summary>
        /// Holds a room-type value, not a position: it is sent with the room-list query, replaced
        /// by the reply's roomType, and matched against tab GameObject names.
        /// </summary>
        protected int _iRoomTypeIndex = -1;

        /// <summary>
        /// Tab buttons for room types, indexed in the order of the last roomTypeList;
        /// SetRoomtypeButtonShow grows these arrays but never shrinks them.
        /// </summary>
        Button[] _roomTypeButtons;
        Button[] _roomTypeButtonsV;
        /// <summary>
        /// Jackpot buttons for each layout, filled and resized by SetJackpotButtonShow in the same
        /// way as the room-type tabs.
        /// </summary>
        Button[] _jackpotButtons;
        Button[] _jackpotButtonsV;

        private float _enterTime = -1;
        private float _nextQueryRoomList = -1f;    // 下一次查询房间列表的时间，每隔_roomListQueryCD_秒查询一次。

        /// <summary>
        /// Subscribed here rather than in OnEnable, so the layout listener lives as long as the
        /// object; OnDestroy removes it.
        /// </summary>
        void Start()
        {
            if (m_UIWhirlScp != null)
            {
                m_UIWhirlScp.onWhirlChange += OnWhirlChangeEvent;
            }
        }

        /// <summary>
        /// When the layout switches, the newly shown scroll view takes the normalized position of
        /// the one being hidden and rebinds its rows. For example, a vertical list scrolled to y =
        /// 0.4 makes the horizontal list open at 0.4 as well.
        /// </summary>
        void OnWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            // Both scroll views are needed to copy the position, so the event is ignored if either
            // is missing.
            if (m_ScrollRect == null || m_ScrollRectV == null)
            {
                return;
            }
            if (tp == UIWhirlScp.enForwardType.Horizontal)
            {
                m_ScrollRect.normalizedPosition = m_ScrollRectV.normalizedPosition;
                UpdateRoomView(m_ScrollRect.normalizedPosition);
            }
            else if (tp == UIWhirlScp.enForwardType.Vertical)
            {
                m_ScrollRectV.normalizedPosition = m_ScrollRect.normalizedPosition;
                UpdateRoomViewV(m_ScrollRectV.normalizedPosition);
            }
        }

        /// <summary>
        /// Runs every time the page is shown. The order matters: InitData(null) must run first
        /// because it builds the item lists that RefreshScrollShow indexes with [0], and the sort
        /// fields are set to None afterwards so the clearing refresh does not sort.
        /// </summary>
        void OnEnable()
        {
            _enterTime = Time.time;
            AddListener();
            InitData(null);
            _curSortStatus = enButtonSort.None;
            _willSortStatus = enButtonSort.None;
            // Empties the view until the server reply arrives, so rooms from the last visit are
            // not shown under the new tab.
            ClearScrollShow();

            SetTabButtonStatusByIndex();
            SendQueryRoomListBySeletTab();

            // Room-list replies come back through this global event; OnDisable unsubscribes the
            // same handler.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME19,
                new EventNotify(HandleQueryRoomListEvent));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER,
                HandleMessageboxEvent);

            // Starts the polling clock used by Update, so the first automatic re-query comes one
            // cooldown after the request sent just above.
            _nextQueryRoomList = Time.time + UIGame20Config._ROOM_LIST_QUERY_CD_;

            // The account coin value is divided by 100 before it is formatted; query replies later
            // overwrite this text with their showJetton value unchanged.
            m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100);
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100);
            }

            SendLobbyWordRequest();
            // GetBGSoundStatus is true while music plays, so its negation is the mute flag that
            // shows the mute image.
            SetMusicButtonShow(!UIGame20Config.GetBGSoundStatus());
        }


        /// <summary>
        /// Undoes OnEnable: the two global subscriptions and every UI listener, including the
        /// room-type and jackpot tab listeners, which SetRoomtypeButtonShow rebuilds on the next
        /// reply.
        /// </summary>
        void OnDisable()
        {
            // Unsubscribing is skipped when GetInstanceWithoutCreate returns null, so OnDisable
            // only reaches GetInstance when an instance already exists.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME19,
                    new EventNotify(HandleQueryRoomListEvent));
                LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER,
                        HandleMessageboxEvent);
            }

            RemoveListener();
        }

        /// <summary>
        /// Re-queries the room list on a fixed interval while the page is enabled. The -1 guard
        /// keeps polling off until OnEnable has set a real deadline.
        /// </summary>
        void Update()
        {
            if (_nextQueryRoomList < Time.time && _nextQueryRoomList != -1)
            {
                // The next deadline is taken from the current frame, so a late frame pushes the
                // whole schedule back instead of firing queries to catch up.
                _nextQueryRoomList = Time.time + UIGame20Config._ROOM_LIST_QUERY_CD_;
                SendQueryRoomListBySeletTab();
            }
        }
        /// <summary>
        /// Unhooks the layout event and the row click callbacks. InitData assigned the callbacks
        /// with =, so removing SendRoomEnter leaves each item with no handler.
        /// </summary>
        void OnDestroy()
        {
            if (m_UIWhirlScp != null)
            {
                m_UIWhirlScp.onWhirlChange -= OnWhirlChangeEvent;
            }

            if (m_DataItems != null)
            {
                for (int i = 0; i < m_DataItems.Length; i++)
                {
                    m_DataItems[i].onRoomEnterClick -= SendRoomEnter;
                }
            }

            if (m_DataItemsV != null)
            {
                for (int i = 0; i < m_DataItemsV.Length; i++)
                {
                    m_DataItemsV[i].onRoomEnterClick -= SendRoomEnter;
                }
            }

        }
        #region 初始化
        /// <summary>
        /// Creates the row stores and the item lists on first use, then replaces the room data with
        /// roomLst. Null gives an empty list, which is how OnEnable clears the page. It ends with
        /// RefreshScrollShow so the scroll sizes and rows match the new data.
        /// </summary>
        private void InitData(SuperDragonProto.RoomUnit[] roomLst)
        {
            if (_roomInfoShowLst == null)
            {
                _roomInfoShowLst = new List<RoomInfo>();
            }

            if (_roomInfobothLst == null)
            {
                _roomInfobothLst = new List<RoomInfo>();
            }

            // Built only once; after this UpdateRoomView reorders this list in place, so building
            // it again would lose the rotation that matches items to rows.
            if (_roomInfoItemLst == null)
            {
                _roomInfoItemLst = new List<UIRoomSDDeluxePageItem>();
                for (int i = 0; i < m_DataItems.Length; i++)
                {
                    _roomInfoItemLst.Add(m_DataItems[i]);
                    // Assignment replaces whatever handler the item had, so repeated InitData
                    // calls never stack SendRoomEnter more than once.
                    m_DataItems[i].onRoomEnterClick = SendRoomEnter;
                }
            }

            if (_roomInfoItemLstV == null)
            {
                _roomInfoItemLstV = new List<UIRoomSDDeluxePageItem>();
                if (m_DataItemsV != null)
                {
                    for (int i = 0; i < m_DataItemsV.Length; i++)
                    {
                        _roomInfoItemLstV.Add(m_DataItemsV[i]);
                        m_DataItemsV[i].onRoomEnterClick = SendRoomEnter;
                    }
                }
            }

            // Both lists are emptied before loading, so a reply replaces the previous rooms
            // completely rather than adding to them.
            _roomInfoShowLst.Clear();
            _roomInfobothLst.Clear();
            if (roomLst != null)
            {
                for (int i = 0; i < roomLst.Length; i++)
                {
                    var curRoom = new RoomInfo();
                    curRoom.roomId = (int)roomLst[i].roomId;
                    curRoom.nickname = roomLst[i].playerName;
                    curRoom.isCanPlay = roomLst[i].bIsCanPlay;
                    _roomInfobothLst.Add(curRoom);
                }

            }
            // The show list starts as a copy of the same RoomInfo objects, in server order;
            // filters and sorts change only this list.
            _roomInfobothLst.ForEach(x => { _roomInfoShowLst.Add(x); });

            RefreshScrollShow();

        }
        #endregion
        #region 添加/移除监听
        /// <summary>
        /// Hooks each UI control when it exists. Horizontal and vertical versions share one
        /// handler, so either layout does the same work. The layout-specific scroll callbacks are
        /// the only pair that differs.
        /// </summary>
        void AddListener()
        {
            if (m_BankButton != null)
                m_BankButton.onClick.AddListener(HandleBankButtonClick);
            if (m_BankButtonV != null)
                m_BankButtonV.onClick.AddListener(HandleBankButtonClick);

            if (m_HomeButton != null)
                m_HomeButton.onClick.AddListener(HandleHomeButtonClick);
            if (m_HomeButtonV != null)
                m_HomeButtonV.onClick.AddListener(HandleHomeButtonClick);

            if (m_MusicButton != null)
                m_MusicButton.onClick.AddListener(HandleMusicButtonClick);
            if (m_MusicButtonV != null)
                m_MusicButtonV.onClick.AddListener(HandleMusicButtonClick);

            // The transaction buttons call a method on the UIRoomSlotMachine instance found at the
            // time OnEnable runs; RemoveListener clears them with RemoveAllListeners instead of by
            // method.
            if (m_TranButton != null)
                m_TranButton.onClick.AddListener(UIRoomSlotMachine.GetInstance().OpenTranscationPage);
            if (m_TranButtonV != null)
                m_TranButtonV.onClick.AddListener(UIRoomSlotMachine.GetInstance().OpenTranscationPage);

            if (m_ScrollRect != null)
                m_ScrollRect.onValueChanged.AddListener(UpdateRoomView);
            if (m_ScrollRectV != null)
                m_ScrollRectV.onValueChanged.AddListener(UpdateRoomViewV);

            if (m_SortNoButton != null)
                m_SortNoButton.onClick.AddListener(HandleSortNumButtonClick);
            if (m_SortNoButtonV != null)
                m_SortNoButtonV.onClick.AddListener(HandleSortNumButtonClick);

            if (m_SortNameButton != null)
                m_SortNameButton.onClick.AddListener(HandleSortNameButtonClick);
            if (m_SortNameButtonV != null)
                m_SortNameButtonV.onClick.AddListener(HandleSortNameButtonClick);

            if (m_RefreshButton != null)
                m_RefreshButton.onClick.AddListener(HandleRefreshButtonClick);
            if (m_RefreshButtonV != null)
                m_RefreshButtonV.onClick.AddListener(HandleRefreshButtonClick);

            if (m_TableIdSearchInputField != null)
                m_TableIdSearchInputField.onValueChanged.AddListener(HandleTableSearchInputField);
            if (m_TableIdSearchInputFieldV != null)
                m_TableIdSearchInputFieldV.onValueChanged.AddListener(HandleTableSearchInputField);
        }

        /// <summary>
        /// Mirror of AddListener, plus the dynamically built tab buttons. RemoveAllListeners on a
        /// UnityEvent removes only listeners added from code, so any set in the Inspector remain.
        /// </summary>
        void RemoveListener()
        {
            if (m_BankButton != null)
                m_BankButton.onClick.RemoveListener(HandleBankButtonClick);
            if (m_BankButtonV != null)
                m_BankButtonV.onClick.RemoveListener(HandleBankButtonClick);

            if (m_HomeButton != null)
                m_HomeButton.onClick.RemoveListener(HandleHomeButtonClick);
            if (m_HomeButtonV != null)
                m_HomeButtonV.onClick.RemoveListener(HandleHomeButtonClick);

            if (m_MusicButton != null)
                m_MusicButton.onClick.RemoveListener(HandleMusicButtonClick);
            if (m_MusicButtonV != null)
                m_MusicButtonV.onClick.RemoveListener(HandleMusicButtonClick);

            if (m_TranButton != null)
                m_TranButton.onClick.RemoveAllListeners();
            if (m_TranButtonV != null)
                m_TranButtonV.onClick.RemoveAllListeners();

            if (m_ScrollRect != null)
                m_ScrollRect.onValueChanged.RemoveListener(UpdateRoomView);
            if (m_ScrollRectV != null)
                m_ScrollRectV.onValueChanged.RemoveListener(UpdateRoomViewV);

            if (m_SortNoButton != null)
                m_SortNoButton.onClick.RemoveListener(HandleSortNumButtonClick);
            if (m_SortNoButtonV != null)
                m_SortNoButtonV.onClick.RemoveListener(HandleSortNumButtonClick);

            if (m_SortNameButton != null)
                m_SortNameButton.onClick.RemoveListener(HandleSortNameButtonClick);
            if (m_SortNameButtonV != null)
                m_SortNameButtonV.onClick.RemoveListener(HandleSortNameButtonClick);

            if (m_RefreshButton != null)
                m_RefreshButton.onClick.RemoveListener(HandleRefreshButtonClick);
            if (m_RefreshButtonV != null)
                m_RefreshButtonV.onClick.RemoveListener(HandleRefreshButtonClick);

            if (m_TableIdSearchInputField != null)
                m_TableIdSearchInputField.onValueChanged.RemoveListener(HandleTableSearchInputField);
            if (m_TableIdSearchInputFieldV != null)
                m_TableIdSearchInputFieldV.onValueChanged.RemoveListener(HandleTableSearchInputField);

            // Tab arrays are walked from the end; the room-type tabs get their listeners back in
            // SetRoomtypeButtonShow when the next reply arrives.
            if (_roomTypeButtons != null)
            {
                for (int i = _roomTypeButtons.Length - 1; i >= 0; i--)
                {
                    _roomTypeButtons[i].onClick.RemoveAllListeners();
                }
            }

            if (_roomTypeButtonsV != null)
            {
                for (int i = _roomTypeButtonsV.Length - 1; i >= 0; i--)
                {
                    _roomTypeButtonsV[i].onClick.RemoveAllListeners();
                }
            }

            // A null slot stops the jackpot loop, because SetJackpotButtonShow can leave slots
            // empty when no root or prefab is assigned.
            if (_jackpotButtons != null)
            {
                for (int i = _jackpotButtons.Length - 1; i >= 0; i--)
                {
                    if (_jackpotButtons[i] == null)
                        break;
                    _jackpotButtons[i].onClick.RemoveAllListeners();
                }
            }

            if (_jackpotButtonsV != null)
            {
                for (int i = _jackpotButtonsV.Length - 1; i >= 0; i--)
                {
                    if (_jackpotButtonsV[i] == null)
                        break;
                    _jackpotButtonsV[i].onClick.RemoveAllListeners();
                }
            }
        }
        #endregion

        #region 按钮回调
        /// <summary>
        /// Plays the click sound and opens the bank page through UIGame20Config with false as its
        /// only argument.
        /// </summary>
        void HandleBankButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));

            UIGame20Config.OpenBankPage(false);
        }

        /// <summary>
        /// 点击返回按钮
        /// </summary>
        void HandleHomeButtonClick()
        {
            // The sound and the navigation happen only when a UIRoomSlotMachine instance is found,
            // so a click with none does nothing at all.
            if (UIRoomSlotMachine.GetInstance())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));

                UIRoomSlotMachine.GetInstance().BackToGameList();
            }
        }

        /// <summary>
        /// Toggles the room-number order. The arrow under the horizontal button is the source of
        /// truth: identity means ascending, a 180° turn about X means descending. The vertical
        /// arrow copies its rotation, and the refresh applies the new order.
        /// </summary>
        void HandleSortNumButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));

            var _image = m_SortNoButton.transform.GetChild(0).GetChild(0);
            // Quaternion.Euler(180, 0, 0) has an x component of 1 and the identity has 0, so this
            // reads whether the arrow is already flipped. First click from the default: x is 0,
            // the arrow flips and NumDecline is chosen; a second click gives NumRaise.
            if (_image.localRotation.x != 1.0f)
            {
                _image.localRotation = Quaternion.Euler(180.0f, 0.0f, 0.0f);
                _willSortStatus = enButtonSort.NumDecline;
            }
            else
            {
                _image.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                _willSortStatus = enButtonSort.NumRaise;
            }

            if (m_SortNoButtonV != null)
            {
                m_SortNoButtonV.transform.GetChild(0).GetChild(0).localRotation = _image.localRotation;
            }

            // RefreshScrollShow reaches SortByCurrentStatus, which sorts because _willSortStatus
            // now differs from _curSortStatus; the rows are then rebound from the top.
            RefreshScrollShow();
        }

        /// <summary>
        /// Same toggle as the number sort but for nicknames, with its own arrow. Number and name
        /// share _willSortStatus, so the last button pressed decides the order, while the other
        /// arrow keeps its rotation.
        /// </summary>
        void HandleSortNameButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));

            var _image = m_SortNameButton.transform.GetChild(0).GetChild(0);
            if (_image.localRotation.x != 1.0f)
            {
                _image.localRotation = Quaternion.Euler(180.0f, 0.0f, 0.0f);
                _willSortStatus = enButtonSort.NameDecline;
            }
            else
            {
                _image.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                _willSortStatus = enButtonSort.NameRaise;
            }
            if (m_SortNameButtonV != null)
            {
                m_SortNameButtonV.transform.GetChild(0).GetChild(0).localRotation = _image.localRotation;
            }

            RefreshScrollShow();
        }

        /// <summary>
        /// A manual refresh empties the list, clears both search fields, resets the arrows and
        /// re-queries; the rows come back when HandleQueryRoomListEvent runs.
        /// </summary>
        void HandleRefreshButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));

            ClearScrollShow();

            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.text = string.Empty;
            }
            if (m_TableIdSearchInputFieldV != null)
            {
                m_TableIdSearchInputFieldV.text = string.Empty;
            }
            // Also empties the view again and sets the requested order back to NumRaise.
            SetSortArrowToDefault();
            SendQueryRoomListBySeletTab();
        }

        /// <summary>
        /// roomType is the tab's type value captured in SetRoomtypeButtonShow, not its position.
        /// For types [1, 5, 10], clicking the middle tab stores 5, highlights the tab named "5" and
        /// queries type 5.
        /// </summary>
        void HandleRoomTypeButtonClick(int roomType)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));

            _iRoomTypeIndex = roomType;
            SetTabButtonStatusByIndex();
            // The old rows are dropped at once so rooms of the previous type are not shown while
            // the new query is pending.
            ClearScrollShow();
            SendQueryRoomListBySeletTab();
        }

        void HandleJackpotButtonClick(int jackpot)
        {
        }

        /// <summary>
        /// Filters rooms by id prefix as the user types. With ids 12, 120, 312 and 1234 and the
        /// text "12", the show list becomes 12, 120 and 1234; 312 is left out because the match is
        /// from the start of the decimal text.
        /// </summary>
        void HandleTableSearchInputField(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Empty text with a show list as long as the full list means nothing is filtered
                // out, so the rebuild is skipped.
                if (_roomInfoShowLst.Count == _roomInfobothLst.Count)
                {
                    return;
                }
                _roomInfoShowLst.Clear();
                _roomInfobothLst.ForEach(x => { _roomInfoShowLst.Add(x); });
            }
            else
            {
                // FindAll returns a new list, so the show list is replaced while _roomInfobothLst
                // stays complete for the next search.
                _roomInfoShowLst = _roomInfobothLst.FindAll(x =>
                {
                    return x.roomId.ToString().StartsWith(value);
                });
            }
            // Both branches rebuild the rows in server order, so the chosen sort has to run again.
            _curSortStatus = enButtonSort.None;
            RefreshScrollShow();
        }

        /// <summary>
        /// The sound flag read is true while music is on and the setter takes a mute flag, so writing
        /// it back switches the music over; the mute image then shows the new state.
        /// </summary>
        void HandleMusicButtonClick()
        {
            //点击按钮，切换bgSound
            if (UIGame20Config.GetBGSoundStatus())
            {
                // Called only when GetBGSoundStatus was true, so the setter gets true and the mute
                // image is shown; the else branch is the reverse.
                UIGame20Config.SetBGSoundStatus(true);
                SetMusicButtonShow(true);
            }
            else
            {
                UIGame20Config.SetBGSoundStatus(false);
                SetMusicButtonShow(false);
            }
        }
        #endregion

        /// <summary>
        /// isMuteNow true shows the mute image in each layout that has one; any error is logged and
        /// ignored.
        /// </summary>
        void SetMusicButtonShow(bool isMuteNow)
        {
            try
            {
                if (m_MusicLimitImg != null)
                    m_MusicLimitImg.gameObject.SetActive(isMuteNow);
                if (m_MusicLimitImgV != null)
                    m_MusicLimitImgV.gameObject.SetActive(isMuteNow);
            }
            catch (Exception ex)
            {
                Debug.LogError("change mute button image error ." + ex.Message);
            }

        }

        /// <summary>
        /// Drops every shown row but leaves _roomInfobothLst, then refreshes, which shrinks both
        /// scroll contents to zero height and hides all rows.
        /// </summary>
        void ClearScrollShow()
        {
            if (_roomInfoShowLst != null)
            {
                _roomInfoShowLst.Clear();
            }
            RefreshScrollShow();
        }

        /// <summary>
        /// Sizes both scroll contents from the show list, invalidates every pooled row, applies any
        /// pending sort, then rebinds both layouts. All of the row count, the height and the
        /// bindings move together on each call.
        /// </summary>
        protected void RefreshScrollShow()
        {
            int totalType = _roomInfoShowLst.Count;

            _iTotalIndex = totalType;
            // Content height is row height × room count, taken from the first pooled item. With
            // 100-unit rows and 25 rooms the content is 2500 units tall; with no rooms it is 0.
            m_ScrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, _roomInfoItemLst[0].GetComponent<RectTransform>().sizeDelta.y * _iTotalIndex);
            if (m_ScrollRectV != null)
            {
                m_ScrollRectV.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, _roomInfoItemLstV[0].GetComponent<RectTransform>().sizeDelta.y * _iTotalIndex);
            }
            // Setting every Index to -1 makes UpdateRoomView treat all rows as unbound, so it
            // rebinds them even when the scroll position has not changed.
            _iCurIndex = -1;
            _iCurIndexV = -1;
            for (int i = 0; i < _roomInfoItemLst.Count; i++)
            {
                _roomInfoItemLst[i].Index = -1;
            }
            for (int i = 0; i < _roomInfoItemLstV.Count; i++)
            {
                _roomInfoItemLstV[i].Index = -1;
            }

            // Sorting must come before the rebind below, or the rows would show the old order
            // until the next scroll.
            SortByCurrentStatus();

            UpdateRoomView(m_ScrollRect.normalizedPosition);
            UpdateRoomViewV(m_ScrollRectV.normalizedPosition);
        }

        /// <summary>
        /// Applies the requested order only when it differs from the applied one, so refreshes that
        /// leave the sort alone do not re-sort.
        /// </summary>
        void SortByCurrentStatus()
        {
            // A repeated request with the same order is skipped; filtering and a new room list
            // reset _curSortStatus so their rows are sorted again.
            if (_curSortStatus != _willSortStatus)
            {
                _curSortStatus = _willSortStatus;
                SortShowDatalst(_curSortStatus);
            }
        }

        /// <summary>
        /// Maps the horizontal scroll position to the first visible room and rebinds the pooled
        /// rows to that room and those after it. Called by the ScrollRect's onValueChanged, by
        /// RefreshScrollShow and on a layout switch.
        /// </summary>
        void UpdateRoomView(Vector2 v2)
        {
            if (v2.y < float.MinValue)
            {
                return;
            }

            if ((1 - v2.y) < float.MinValue)
            {
                return;
            }

            // Scrolled fraction of the content: its local y over its height. With 50 rooms, a
            // 5000-unit content at y = 1200 gives 0.24, and the index becomes 50 × 0.24 = 12.
            float offset = m_ScrollRect.content.localPosition.y /
                m_ScrollRect.content.sizeDelta.y;
            int index = (int)(_iTotalIndex * offset);

            if (index == _iCurIndex)
            {
                return;
            }

            // When there are more rooms than pooled rows, the first room is kept between 0 and two
            // less than the count; with 50 rooms it stops at 48. When all rooms fit, binding
            // starts at room 0.
            if (_roomInfoShowLst.Count > _roomInfoItemLst.Count)
            {
                index = index < 0 ? 0 : index;
                index = index > _iTotalIndex - 2 ? _iTotalIndex - 2 : index;
            }
            else
            {
                index = 0;
            }

            // Element 0 of the pool is the row bound to the first room; if it already shows the
            // target room there is nothing to move.
            int tmp_index = _roomInfoItemLst[0].Index;
            if (tmp_index == index && tmp_index != -1)
            {
                return;
            }

            // Scrolling up: each step moves the last pooled row to the front, once per room of
            // difference, so rows that scroll out at the bottom are reused at the top.
            if (tmp_index > index)
            {
                int count = tmp_index - index;
                int begin = _roomInfoItemLst.Count - 1;
                while (count > 0)
                {
                    UIRoomSDDeluxePageItem item = _roomInfoItemLst[begin];
                    _roomInfoItemLst.RemoveAt(begin);
                    _roomInfoItemLst.Insert(0, item);
                    count--;
                }
            }
            else if (tmp_index < index)
            {
                int count = index - tmp_index;
                int begin = _roomInfoItemLst.Count - 1;
                while (count > 0)
                {
                    UIRoomSDDeluxePageItem item = _roomInfoItemLst[0];
                    _roomInfoItemLst.Insert(_roomInfoItemLst.Count, item);
                    _roomInfoItemLst.RemoveAt(0);
                    count--;
                }
            }

            // Binds the pool in order to consecutive rooms starting at the first visible one,
            // hiding any row past the end of the show list.
            for (int i = 0; i < _roomInfoItemLst.Count; i++)
            {
                int temp = index;




                if (0 <= temp && temp < _roomInfoShowLst.Count)
                {


                    // The row is moved and shown only when SetData returns true.
                    if (_roomInfoItemLst[i].SetData(temp,
                        _roomInfoShowLst[temp].roomId,
                        _roomInfoShowLst[temp].nickname))
                    {
                        // Each row sits at minus its height times its room position, with an extra
                        // 40-unit offset in this layout only; room 12 with 100-unit rows goes to y
                        // = -1240.
                        _roomInfoItemLst[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, -(_roomInfoItemLst[i].GetComponent<RectTransform>().sizeDelta.y * index) - (40.0f)); //target orientation
                        _roomInfoItemLst[i].gameObject.SetActive(true);
                    }
                    index++;
                }
                else
                {
                    _roomInfoItemLst[i].gameObject.SetActive(false);
                }

            }



        }

        /// <summary>
        /// Vertical twin of UpdateRoomView, working on _roomInfoItemLstV and m_ScrollRectV. Here
        /// the offset uses the content's anchoredPosition and no 40-unit shift is added.
        /// </summary>
        void UpdateRoomViewV(Vector2 v2)
        {
            if (v2.y < 0)
            {
                return;
            }

            if ((1 - v2.y) < 0)
            {
                return;
            }

            // A content of zero height, as after ClearScrollShow, would divide by zero below, so
            // the call stops here.
            if (m_ScrollRectV.content.sizeDelta.y == 0)
            {
                return;
            }

            float offset = m_ScrollRectV.content.anchoredPosition.y /
                m_ScrollRectV.content.sizeDelta.y;
            int index = (int)(_iTotalIndex * offset);

            if (index == _iCurIndexV)
            {
                return;
            }

            // Same clamping as the horizontal view: room 0 to two less than the count when the
            // pool is smaller than the list, otherwise start at 0.
            if (_roomInfoShowLst.Count > _roomInfoItemLstV.Count)
            {
                index = index < 0 ? 0 : index;
                index = index > _iTotalIndex - 2 ? _iTotalIndex - 2 : index;
            }
            else
            {
                index = 0;
            }

            // The pool is rotated by the same steps as in UpdateRoomView so element 0 stays the
            // topmost row.
            int tmp_index = _roomInfoItemLstV[0].Index;
            if (tmp_index == index && tmp_index != -1)
            {
                return;
            }

            if (tmp_index > index)
            {
                int count = tmp_index - index;
                int begin = _roomInfoItemLstV.Count - 1;
                while (count > 0)
                {
                    UIRoomSDDeluxePageItem item = _roomInfoItemLstV[begin];
                    _roomInfoItemLstV.RemoveAt(begin);
                    _roomInfoItemLstV.Insert(0, item);
                    count--;
                }
            }
            else if (tmp_index < index)
            {
                int count = index - tmp_index;
                int begin = _roomInfoItemLstV.Count - 1;
                while (count > 0)
                {
                    UIRoomSDDeluxePageItem item = _roomInfoItemLstV[0];
                    _roomInfoItemLstV.Insert(_roomInfoItemLstV.Count, item);
                    _roomInfoItemLstV.RemoveAt(0);
                    count--;
                }
            }

            // Binds consecutive rooms from the first visible one and hides rows beyond the list
            // end.
            for (int i = 0; i < _roomInfoItemLstV.Count; i++)
            {
                int temp = index;



                if (0 <= temp && temp < _roomInfoShowLst.Count)
                {


                    if (_roomInfoItemLstV[i].SetData(temp,
                        _roomInfoShowLst[temp].roomId,
                        _roomInfoShowLst[temp].nickname))
                    {
                        // Vertical rows are placed at exactly minus height times room position;
                        // room 3 with 80-unit rows goes to y = -240.
                        _roomInfoItemLstV[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, -(_roomInfoItemLstV[i].GetComponent<RectTransform>().sizeDelta.y * index)); //target orientation
                        _roomInfoItemLstV[i].gameObject.SetActive(true);
                    }
                    index++;
                }
                else
                {
                    _roomInfoItemLstV[i].gameObject.SetActive(false);
                }

            }



        }

        /// <summary>
        /// Puts both arrows in both layouts back to identity, requests NumRaise and empties the
        /// view. Any exception, for example an arrow child missing, is logged and the rest is
        /// skipped.
        /// </summary>
        protected void SetSortArrowToDefault()
        {
            try
            {
                var _image = m_SortNoButton.transform.GetChild(0).GetChild(0);
                _image.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

                if (m_SortNoButtonV != null)
                {
                    m_SortNoButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                }

                _image = m_SortNameButton.transform.GetChild(0).GetChild(0);
                _image.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

                if (m_SortNameButtonV != null)
                {
                    m_SortNameButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                }

                _willSortStatus = enButtonSort.NumRaise;

                ClearScrollShow();
            }
            catch (Exception ex)
            {
                Debug.LogError("Error at refresh. " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the same text into both search fields; each field then reports the change through
        /// its own listener.
        /// </summary>
        protected void SetTableSearchInputFieldShow(string showStr)
        {
            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.text = showStr;
            }
            if (m_TableIdSearchInputFieldV != null)
            {
                m_TableIdSearchInputFieldV.text = showStr;
            }
        }

        /// <summary>
        /// Formats the chip count with MoneyConvert.GetThousandsSeparator into both layouts; unlike
        /// OnEnable, no division by 100 is applied here.
        /// </summary>
        protected void SetPlayerChipsShow(long showJetton)
        {
            m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(showJetton);
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(showJetton);
            }
        }

        /// <summary>
        /// Sorts the show list in place with a comparer chosen by sortType. List.Sort is not
        /// stable, so rooms that compare equal, such as two with the same name, can come out in any
        /// order.
        /// </summary>
        void SortShowDatalst(enButtonSort sortType)
        {
            _roomInfoShowLst.Sort(delegate(RoomInfo x1, RoomInfo x2)
            {
                int result = 0;
                switch (sortType)
                {
                    case enButtonSort.None:
                        break;
                    case enButtonSort.NumRaise:
                        // Ascending by id: ids 7, 3, 12 become 3, 7, 12; NumDecline swaps the
                        // operands and gives 12, 7, 3.
                        result = x1.roomId.CompareTo(x2.roomId);
                        break;
                    case enButtonSort.NumDecline:
                        result = x2.roomId.CompareTo(x1.roomId);
                        break;
                    case enButtonSort.NameRaise:
                        // In the ascending name order a missing entry is placed after a present
                        // one.
                        if (x1 == null && x2 == null)
                        {
                            result = 0;
                        }
                        if (x1 == null && x2 != null)
                        {
                            result = 1;
                        }
                        else if (x1 != null && x2 == null)
                        {
                            result = -1;
                        }
                        else
                        {
                            // string.CompareTo uses the current culture's rules, so the order of
                            // names can differ between device languages.
                            result = x1.nickname.CompareTo(x2.nickname);
                        }
                        break;
                    case enButtonSort.NameDecline:
                        // The descending name order reverses both the null placement and the name
                        // comparison.
                        if (x1 == null && x2 == null)
                        {
                            result = 0;
                        }
                        if (x1 == null && x2 != null)
                        {
                            result = -1;
                        }
                        else if (x1 != null && x2 == null)
                        {
                            result = 1;
                        }
                        else
                        {
                            result = x2.nickname.CompareTo(x1.nickname);
                        }
                        break;
                    default:
                        break;
                }
                return result;
            });
        }

        /// <summary>
        /// Highlights the tab whose GameObject name equals the stored room-type value as text, in
        /// both layouts; CreateButtons and SetRoomtypeButtonShow give every tab that name.
        /// </summary>
        protected void SetTabButtonStatusByIndex()
        {
            if (_roomTypeButtons != null)
            {
                for (int i = 0; i < _roomTypeButtons.Length; i++)
                {
                    SetTabButtonStatus(_roomTypeButtons[i], _roomTypeButtons[i].name.Equals(_iRoomTypeIndex.ToString()));
                }
            }
            if (_roomTypeButtonsV != null)
            {
                for (int i = 0; i < _roomTypeButtonsV.Length; i++)
                {
                    SetTabButtonStatus(_roomTypeButtonsV[i], _roomTypeButtonsV[i].name.Equals(_iRoomTypeIndex.ToString()));
                }
            }
        }

        /// <summary>
        /// Builds or reuses one button per jackpot value in each layout and spreads them across the
        /// root. The arrays only grow; children past the list length are hidden instead of
        /// destroyed. Old listeners are cleared before new ones are added, so a button never has
        /// two.
        /// </summary>
        void SetJackpotButtonShow(int[] jackpotLst)
        {
            if (jackpotLst == null)
            {
                return;
            }
            if (jackpotLst != null)
            {
                if (_jackpotButtons == null)
                {
                    _jackpotButtons = new Button[jackpotLst.Length];
                }
                if (_jackpotButtonsV == null)
                {
                    _jackpotButtonsV = new Button[jackpotLst.Length];
                }
                // When the list grew, both arrays are copied into larger ones so existing buttons
                // keep their slots and new slots start null.
                if (_jackpotButtons.Length < jackpotLst.Length)
                {
                    Button[] tmpButtons = new Button[jackpotLst.Length];
                    Array.Copy(_jackpotButtons, tmpButtons, _jackpotButtons.Length);
                    _jackpotButtons = tmpButtons;
                    tmpButtons = new Button[jackpotLst.Length];
                    Array.Copy(_jackpotButtonsV, tmpButtons, _jackpotButtonsV.Length);
                    _jackpotButtonsV = tmpButtons;
                }
                for (int i = 0; i < _jackpotButtons.Length; i++)
                {
                    if (_jackpotButtons[i] == null)
                        break;
                    _jackpotButtons[i].onClick.RemoveAllListeners();
                }
                for (int i = 0; i < _jackpotButtons.Length; i++)
                {
                    if (_jackpotButtonsV[i] == null)
                        break;
                    _jackpotButtonsV[i].onClick.RemoveAllListeners();
                }
                float buttonWidth = 0;
                float buttonWidthV = 0;
                if (m_JackpotRootGo != null && m_JackpotBtnPrefabGo != null)
                {
                    // Width is the root width shared equally, capped at the prefab width. A
                    // 600-unit root with 4 values gives 150, cut to 120 if the prefab is 120 wide.
                    buttonWidth = m_JackpotRootGo.sizeDelta.x / jackpotLst.Length;
                    float tmpWidth = m_JackpotBtnPrefabGo.GetComponent<RectTransform>().sizeDelta.x;
                    if (buttonWidth > tmpWidth)
                    {
                        buttonWidth = tmpWidth;
                    }

                    // Buttons left over from a longer earlier list are hidden, not destroyed, so
                    // they can be reused later.
                    int realChildCount = m_JackpotRootGo.transform.childCount;
                    for (int i = jackpotLst.Length; i < realChildCount; i++)
                    {
                        m_JackpotRootGo.GetChild(i).gameObject.SetActive(false);
                    }

                }
                if (m_JackpotRootGoV != null && m_JackpotBtnPrefabGoV != null)
                {
                    buttonWidthV = m_JackpotRootGoV.sizeDelta.x / jackpotLst.Length;
                    float tmpWidth = m_JackpotBtnPrefabGoV.GetComponent<RectTransform>().sizeDelta.x;
                    if (buttonWidthV > tmpWidth)
                    {
                        buttonWidthV = tmpWidth;
                    }

                    int realChildCount = m_JackpotRootGoV.transform.childCount;
                    for (int i = jackpotLst.Length; i < realChildCount; i++)
                    {
                        m_JackpotRootGoV.GetChild(i).gameObject.SetActive(false);
                    }

                }

                for (int i = 0; i < jackpotLst.Length; i++)
                {
                    if (m_JackpotRootGo != null && m_JackpotBtnPrefabGo != null)
                    {
                        // A copy of i is captured so each button's click reports its own jackpot
                        // value rather than the final loop value.
                        int index = i;
                        if (i >= m_JackpotRootGo.childCount || _jackpotButtons[i] == null)
                        {
                            _jackpotButtons[i] = CreateButtons(jackpotLst[i], m_JackpotBtnPrefabGo, m_JackpotRootGo, "R");
                        }
                        else
                        {
                            // An existing button gets the "R" label and a name set to the value,
                            // matching what CreateButtons would produce.
                            _jackpotButtons[i].transform.GetComponentInChildren<Text>().text = "R" + jackpotLst[i].ToString();
                            _jackpotButtons[i].gameObject.name = jackpotLst[i].ToString();
                            _jackpotButtons[i].gameObject.SetActive(true);
                        }
                        _jackpotButtons[i].onClick.AddListener(() => { HandleJackpotButtonClick(jackpotLst[index]); });
                    }

                    Vector2 sizeDeltatemp = _jackpotButtons[i].GetComponent<RectTransform>().sizeDelta;
                    sizeDeltatemp.x = buttonWidth;
                    _jackpotButtons[i].GetComponent<RectTransform>().sizeDelta = sizeDeltatemp;

                    if (m_JackpotRootGoV != null && m_JackpotBtnPrefabGoV != null)
                    {
                        int index = i;
                        if (i >= m_JackpotRootGoV.childCount || _jackpotButtonsV[i] == null)
                        {
                            _jackpotButtonsV[i] = CreateButtons(jackpotLst[i], m_JackpotBtnPrefabGoV, m_JackpotRootGoV, "R");
                        }
                        else
                        {
                            _jackpotButtonsV[i].transform.GetComponentInChildren<Text>().text = "R" + jackpotLst[i].ToString();
                            _jackpotButtonsV[i].gameObject.name = jackpotLst[i].ToString();
                            _jackpotButtonsV[i].gameObject.SetActive(true);
                        }
                        _jackpotButtonsV[i].onClick.AddListener(() => { HandleJackpotButtonClick(jackpotLst[index]); });
                    }
                    Vector2 sizeDeltatempV = _jackpotButtonsV[i].GetComponent<RectTransform>().sizeDelta;
                    sizeDeltatempV.x = buttonWidthV;
                    _jackpotButtonsV[i].GetComponent<RectTransform>().sizeDelta = sizeDeltatempV;
                }
            }
        }

        /// <summary>
        /// Builds or reuses one tab per room-type value in each layout. Horizontal tabs share the
        /// root's height, vertical tabs share the root's width, each capped at the prefab's size.
        /// Listeners are always rebuilt because RemoveListener clears them on disable.
        /// </summary>
        protected void SetRoomtypeButtonShow(int[] typeLst)
        {
            if (typeLst == null)
            {
                return;
            }
            if (typeLst != null)
            {
                if (_roomTypeButtons == null)
                {
                    _roomTypeButtons = new Button[typeLst.Length];
                }
                if (_roomTypeButtonsV == null)
                {
                    _roomTypeButtonsV = new Button[typeLst.Length];
                }
                // Growing copies the existing buttons into longer arrays; a shorter list leaves
                // the extra tabs in place.
                if (_roomTypeButtons.Length < typeLst.Length)
                {
                    Button[] tmpButtons = new Button[typeLst.Length];
                    Array.Copy(_roomTypeButtons, tmpButtons, _roomTypeButtons.Length);
                    _roomTypeButtons = tmpButtons;
                    tmpButtons = new Button[typeLst.Length];
                    Array.Copy(_roomTypeButtonsV, tmpButtons, _roomTypeButtonsV.Length);
                    _roomTypeButtonsV = tmpButtons;
                }

                float buttonHeight = 0;
                float buttonHeightV = 0;
                if (m_RoomTypeRootGo != null && m_RoomTypeBtnPrefabGo != null)
                {
                    // With 3 types in a 300-unit-tall root, each tab is 100 tall, cut to 80 if the
                    // prefab is 80 tall.
                    buttonHeight = m_RoomTypeRootGo.sizeDelta.y / typeLst.Length;
                    float tmp = m_RoomTypeBtnPrefabGo.GetComponent<RectTransform>().sizeDelta.y;
                    if (buttonHeight > tmp)
                    {
                        buttonHeight = tmp;
                    }
                }
                if (m_RoomTypeRootGoV != null && m_RoomTypeBtnPrefabGoV != null)
                {
                    // For the vertical root the width is divided and each tab's width is set, so
                    // the tabs share the width of that root.
                    buttonHeightV = m_RoomTypeRootGoV.sizeDelta.x / typeLst.Length;
                    float tmp = m_RoomTypeBtnPrefabGoV.GetComponent<RectTransform>().sizeDelta.x;
                    if (buttonHeightV > tmp)
                    {
                        buttonHeightV = tmp;
                    }
                }

                for (int i = 0; i < typeLst.Length; i++)
                {

                    // Captured per iteration so each tab's click passes its own type value.
                    var _index = i;
                    if (_roomTypeButtons[i] == null)
                    {
                        if (m_RoomTypeRootGo != null && m_RoomTypeBtnPrefabGo != null)
                        {
                            // New tabs exist only when a root and a prefab are assigned;
                            // CreateButtons names them with the value so SetTabButtonStatusByIndex
                            // can match them.
                            _roomTypeButtons[i] = CreateButtons(typeLst[i], m_RoomTypeBtnPrefabGo, m_RoomTypeRootGo, "x");
                            _roomTypeButtons[i].onClick.AddListener(() => { HandleRoomTypeButtonClick(typeLst[_index]); });
                        }
                    }
                    else
                    {
                        // An existing tab is renamed only when its type value changed. Its
                        // listener is always rebuilt, since RemoveListener clears it on disable.
                        if (!_roomTypeButtons[i].gameObject.name.Equals(typeLst[i].ToString()))
                        {
                            _roomTypeButtons[i].gameObject.name = typeLst[i].ToString();
                            _roomTypeButtons[i].transform.GetComponentInChildren<Text>().text = "x" + typeLst[i].ToString();
                            _roomTypeButtons[i].gameObject.SetActive(true);
                        }
                        _roomTypeButtons[i].onClick.RemoveAllListeners();
                        _roomTypeButtons[i].onClick.AddListener(() => { HandleRoomTypeButtonClick(typeLst[_index]); });
                    }
                    // The size is applied every time, so a change in the number of types resizes
                    // tabs that already exist.
                    Vector2 sizeDeltaTemp = _roomTypeButtons[i].GetComponent<RectTransform>().sizeDelta;
                    sizeDeltaTemp.y = buttonHeight;
                    _roomTypeButtons[i].GetComponent<RectTransform>().sizeDelta = sizeDeltaTemp;

                    if (_roomTypeButtonsV[i] == null)
                    {
                        if (m_RoomTypeRootGoV != null && m_RoomTypeBtnPrefabGoV != null)
                        {
                            _roomTypeButtonsV[i] = CreateButtons(typeLst[i], m_RoomTypeBtnPrefabGoV, m_RoomTypeRootGoV, "x");
                            _roomTypeButtonsV[i].onClick.AddListener(() => { HandleRoomTypeButtonClick(typeLst[_index]); });
                        }
                    }
                    else
                    {
                        if (!_roomTypeButtonsV[i].gameObject.name.Equals(typeLst[i].ToString()))
                        {
                            _roomTypeButtonsV[i].gameObject.name = typeLst[i].ToString();
                            _roomTypeButtonsV[i].transform.GetComponentInChildren<Text>().text = "x" + typeLst[i].ToString();
                            _roomTypeButtonsV[i].gameObject.SetActive(true);
                        }
                        _roomTypeButtonsV[i].onClick.RemoveAllListeners();
                        _roomTypeButtonsV[i].onClick.AddListener(() => { HandleRoomTypeButtonClick(typeLst[_index]); });
                    }
                    Vector2 sizeDeltaTempV = _roomTypeButtonsV[i].GetComponent<RectTransform>().sizeDelta;
                    sizeDeltaTempV.x = buttonHeightV;
                    _roomTypeButtonsV[i].GetComponent<RectTransform>().sizeDelta = sizeDeltaTempV;
                }
            }

        }

        /// <summary>
        /// Instantiates the prefab under root, labels it with preStr followed by the value (for
        /// example "x5"), names it with the bare value ("5") and activates it. On any exception it
        /// logs and returns null.
        /// </summary>
        private Button CreateButtons(int typeCount, GameObject prefab, RectTransform root, string preStr)
        {
            try
            {
                GameObject soundTabButton = GameObject.Instantiate(prefab, root);
                soundTabButton.transform.GetComponentInChildren<Text>().text = preStr + typeCount.ToString();
                soundTabButton.name = typeCount.ToString();
                soundTabButton.SetActive(true);
                return soundTabButton.GetComponent<Button>();
            }
            catch (Exception ex)
            {
                Debug.LogError("Create button error." + ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Marks a tab as selected or not: the second Image found in its hierarchy, inactive ones
        /// included, is enabled only when selected, and the label colour switches between the two
        /// configured colours. A tab with fewer than two Images is caught and logged.
        /// </summary>
        void SetTabButtonStatus(Button targetBtn, bool isShow)
        {
            try
            {
                if (targetBtn != null)
                {
                    targetBtn.transform.GetComponentsInChildren<Image>(true)[1].enabled = isShow;
                    targetBtn.transform.GetComponentInChildren<Text>().color = isShow ? m_TabBtnTextOnColor : m_TabBtnTextOffColor;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Set tab button error! " + ex.Message);
            }
        }

        /// <summary>
        /// Asks for the room list of the stored room-type value, which is -1 before the first
        /// reply; the answer arrives in HandleQueryRoomListEvent.
        /// </summary>
        protected virtual void SendQueryRoomListBySeletTab()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(UIRoomSlotMachine.GameSuperDragonDeluxeId, _iRoomTypeIndex);
        }

        /// <summary>
        /// roomIndex is the room id passed back by the row's click, sent as text with -1 as the
        /// last argument.
        /// </summary>
        protected virtual void SendRoomEnter(int roomIndex)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(UIRoomSlotMachine.GameSuperDragonDeluxeId, roomIndex.ToString(), -1);
        }

        /// <summary>
        /// 打开页面后，发送请求必要数据
        /// </summary>
        protected virtual void SendLobbyWordRequest()
        {
            // Builds the lobby-word request for this game, serializes it with JsonUtility and
            // sends it through NetworkManager with false as the second argument.
            var req = new ClientProto.CS_CMD_LOBBY_WORD_GAME();
            req.cmd = (int)ClientProto.command.CMD_LOBBY_WORD_GAME;
            req.body = new ClientProto.CS_CMD_LOBBY_WORD_GAME_body();
            req.body.gameId = UIRoomSlotMachine.GameSuperDragonDeluxeId;

            var jsonString = JsonUtility.ToJson(req);
            NetworkManager.Send(jsonString, false);
        }

        /// <summary>
        /// Applies a room-list reply: resets the sort and empties the view, takes the server's room
        /// type, rebuilds and highlights the tabs, clears the search, loads the rows and updates
        /// the chip text. It then raises EVENT_CMD_QUERY_ROOMLIST_FINISH and shows any message the
        /// server attached.
        /// </summary>
        protected virtual void HandleQueryRoomListEvent(int iEventID, object args)
        {
            var arg = (EventArgs_QueryRoomList_Game20)args;
            var rsp = arg.mQueryRoomListRes;

            SetSortArrowToDefault();
            // The server's room type replaces the local one, so after the first reply with type 5
            // every later poll asks for type 5 until another tab is clicked.
            _iRoomTypeIndex = rsp.roomType;
            int curIndex = 0;
            if (rsp.roomTypeList != null)
            {
                SetRoomtypeButtonShow(rsp.roomTypeList);
                for (int i = 0; i < rsp.roomTypeList.Length; i++)
                {
                    if (rsp.roomTypeList[i] == _iRoomTypeIndex)
                    {
                        curIndex = i;
                        break;
                    }
                }
            }

            SetTabButtonStatusByIndex();

            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.text = string.Empty;
            }
            if (m_TableIdSearchInputFieldV != null)
            {
                m_TableIdSearchInputFieldV.text = string.Empty;
            }

            // Search fields are cleared before the new rows load so the whole list is shown.
            // The empty refreshes above already took the sort state, so mark it as not applied.
            _curSortStatus = enButtonSort.None;
            // InitData also refreshes, and since _curSortStatus is None here while
            // SetSortArrowToDefault requested NumRaise, the new rows come out sorted by ascending
            // id.
            InitData(rsp.roomList);

            m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(arg.mQueryRoomListRes.showJetton);
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(arg.mQueryRoomListRes.showJetton);
            }
            // Raised after the rows are loaded, so whoever listens for it sees the list already
            // filled.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_FINISH);
            // A non-empty willShowMessage opens the tips page with that text and 2f; nothing
            // happens if the page or its UITipsPage component is not found.
            if (!string.IsNullOrEmpty(rsp.willShowMessage))
            {
                var messagePage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (messagePage != null)
                {
                    var tipsPage = messagePage.GetComponent<UITipsPage>();
                    if (tipsPage)
                    {
                        tipsPage.OpenTipsPage(rsp.willShowMessage, 2f);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the word carried by the event as a box-type message through GameManager; an empty
        /// or null word is ignored.
        /// </summary>
        private void HandleMessageboxEvent(int iEventId, object args)
        {
            string word = ((ClientProto.SC_CMD_LOBBY_WORD_GAME_body)args).word;

            if (string.IsNullOrEmpty(word))
            {
                return;
            }
            GameManager.ShowReasonType(word, GameManager.enMessageType.enType_Box);
        }
    }
}
