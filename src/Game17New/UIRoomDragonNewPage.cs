/*
 * Shows a lobby list of game tables in two mirrored layouts, a horizontal one and an optional
 * vertical one, which share one set of room data and state and are swapped when UIWhirlScp reports
 * a rotation. On enable it wires the controls, resets the list and jackpot numbers, sends a
 * room-list query for the selected room-type and jackpot tabs, and then re-sends that query on a
 * timer from Update. Each reply arrives through the EVENT_CMD_QUERY_ROOMLIST_GAME17 event, where
 * HandleQueryRoomListEvent rebuilds the tab buttons, animates the grand and major values and
 * reloads the rooms through InitData. Rooms are kept in a full list and in a filtered, sorted list
 * for display; RefreshScrollShow sizes the scroll content, and UpdateRoomView recycles a fixed
 * pool of row views by rotating it as the user scrolls. Sort buttons, table-id search and tab
 * buttons all change the displayed list and lead back into RefreshScrollShow or a new query.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Dragons5Proto;
using Game17;

namespace Game17New
{
    /// <summary>
    /// Dragon UI room page new.
    /// </summary>
    internal sealed class UIRoomDragonNewPage : MonoBehaviour
    {
        /// <summary>
        /// Several horizontal fields are used without null checks (m_PlayerChipsText, m_ScrollRect,
        /// m_DataItems, m_GrandText, m_MajorText and the four sort buttons), so they must be
        /// assigned in the Inspector.
        /// </summary>
        [Header("Horizontal")]
        [Space(10)]
        #region Horizontal 

        /// <summary>
        /// 玩家筹码.
        /// </summary>
        [SerializeField]
        private Text m_PlayerChipsText;
        /// <summary>
        /// 银行.
        /// </summary>
        [SerializeField]
        private Button m_BankButton;
        /// <summary>
        /// 交易按钮.
        /// </summary>
        [SerializeField]
        private Button m_TranButton;
        /// <summary>
        /// 回到大厅.
        /// </summary>
        [SerializeField]
        private Button m_HomeButton;
        /// <summary>
        /// 号码排序按钮.
        /// </summary>
        [SerializeField]
        private Button m_SortNoButton;
        /// <summary>
        /// 名字排序按钮.
        /// </summary>
        [SerializeField]
        private Button m_SortNameButton;
        /// <summary>
        /// MINOR 游戏排序按钮.
        /// </summary>
        [SerializeField]
        private Button m_SortMinorButton;
        /// <summary>
        /// MINI 游戏排序按钮.
        /// </summary>
        [SerializeField]
        private Button m_SortMiniButton;
        /// <summary>
        /// 更新列表按钮.
        /// </summary>
        [SerializeField]
        private Button m_RefreshButton;
        /// <summary>
        /// 桌子ID输入框.
        /// </summary>
        [SerializeField]
        private InputField m_TableIdSearchInputField;
        /// <summary>
        /// 房间类型按钮-预制体.
        /// </summary>
        [SerializeField]
        private GameObject m_RoomTypeBtnPrefabGo;
        /// <summary>
        /// 房间类型按钮组父节点.
        /// </summary>
        [SerializeField]
        private RectTransform m_RoomTypeRootGo;
        /// <summary>
        /// jackpot类型按钮-预制体.
        /// </summary>
        [SerializeField]
        private GameObject m_JackpotBtnPrefabGo;
        /// <summary>
        /// jackpot按钮组父节点.
        /// </summary>
        [SerializeField]
        private RectTransform m_JackpotRootGo;
        /// <summary>
        /// 滑动列表. （复用ScrollRect）
        /// </summary>
        [SerializeField]
        private ScrollRect m_ScrollRect;
        /// <summary>
        /// 显示数据详情.
        /// </summary>
        [SerializeField]
        private UIRoomDragonNewPageItem[] m_DataItems;
        /// <summary>
        /// 头奖 GRAND.
        /// </summary>
        [SerializeField]
        private UIGame17ImageNumberText m_GrandText;
        /// <summary>
        /// 二等奖MAJOR.
        /// </summary>
        [SerializeField]
        private UIGame17ImageNumberText m_MajorText;

        #endregion

        /// <summary>
        /// Each field here mirrors the horizontal one of the same name with a V suffix, and most
        /// uses check it for null. If m_ScrollRectV is assigned, however, m_DataItemsV must hold at
        /// least one item, because RefreshScrollShow reads its first element.
        /// </summary>
        [Header("Vertical")]
        [Space(10)]
        #region Vertical 

        /// <summary>
        /// 玩家筹码.
        /// </summary>
        [SerializeField]
        private Text m_PlayerChipsTextV;
        /// <summary>
        /// 银行.
        /// </summary>
        [SerializeField]
        private Button m_BankButtonV;
        /// <summary>
        /// 交易按钮.
        /// </summary>
        [SerializeField]
        private Button m_TranButtonV;
        /// <summary>
        /// 回到大厅.
        /// </summary>
        [SerializeField]
        private Button m_HomeButtonV;
        /// <summary>
        /// 号码排序按钮.
        /// </summary>
        [SerializeField]
        private Button m_SortNoButtonV;
        /// <summary>
        /// 名字排序按钮.
        /// </summary>
        [SerializeField]
        private Button m_SortNameButtonV;
        /// <summary>
        /// MINOR 游戏排序按钮.
        /// </summary>
        [SerializeField]
        private Button m_SortMinorButtonV;
        /// <summary>
        /// MINI 游戏排序按钮.
        /// </summary>
        [SerializeField]
        private Button m_SortMiniButtonV;
        /// <summary>
        /// 更新列表按钮.
        /// </summary>
        [SerializeField]
        private Button m_RefreshButtonV;
        /// <summary>
        /// 桌子ID输入框.
        /// </summary>
        [SerializeField]
        private InputField m_TableIdSearchInputFieldV;
        /// <summary>
        /// 房间类型按钮-预制体.
        /// </summary>
        [SerializeField]
        private GameObject m_RoomTypeBtnPrefabGoV;
        /// <summary>
        /// 房间类型按钮组父节点.
        /// </summary>
        [SerializeField]
        private RectTransform m_RoomTypeRootGoV;
        /// <summary>
        /// jackpot类型按钮-预制体.
        /// </summary>
        [SerializeField]
        private GameObject m_JackpotBtnPrefabGoV;
        /// <summary>
        /// jackpot按钮组父节点.
        /// </summary>
        [SerializeField]
        private RectTransform m_JackpotRootGoV;
        /// <summary>
        /// 滑动列表. （复用ScrollRect）
        /// </summary>
        [SerializeField]
        private ScrollRect m_ScrollRectV;
        /// <summary>
        /// 显示数据详情.
        /// </summary>
        [SerializeField]
        private UIRoomDragonNewPageItem[] m_DataItemsV;
        /// <summary>
        /// 头奖 GRAND.
        /// </summary>
        [SerializeField]
        private UIGame17ImageNumberText m_GrandTextV;
        /// <summary>
        /// 二等奖MAJOR.
        /// </summary>
        [SerializeField]
        private UIGame17ImageNumberText m_MajorTextV;

        /// <summary>
        /// 左右旋转背景.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_UIWhirlScp;

        #endregion

        /// <summary>
        /// Each set must hold exactly 11 sprites for TransformCountToImages to use it: indexes 0 to
        /// 9 are the digit images and the last one is used for a comma.
        /// </summary>
        [Header("Resource")]
        [Space(10)]
        #region Resource

        [SerializeField]
        private Sprite[] m_BlueTextSpt;
        [SerializeField]
        private Sprite[] m_PinkTextSpt;
        [SerializeField]
        private Sprite[] m_RedTextSpt;
        [SerializeField]
        private Sprite[] m_GreenTextSpt;

        #endregion

        #region Other define

        /// <summary>
        /// 房间排序.
        /// </summary>
        internal enum enButtonSort
        {
            /// <summary>
            /// 无.
            /// </summary>
            None,
            /// <summary>
            /// 号码上升.
            /// </summary>
            NumRaise,
            /// <summary>
            /// 号码下降.
            /// </summary>
            NumDecline,
            /// <summary>
            /// 名字上升.
            /// </summary>
            NameRaise,
            /// <summary>
            /// 名字下降.
            /// </summary>
            NameDecline,
            /// <summary>
            /// minor上升.
            /// </summary>
            MinorRaise,
            /// <summary>
            /// minor下降.
            /// </summary>
            MinorDecline,
            /// <summary>
            /// mini上升.
            /// </summary>
            MiniRaise,
            /// <summary>
            /// mini下降.
            /// </summary>
            MiniDecline
        }

        /// <summary>
        /// 图片数字显示：颜色.
        /// </summary>
        internal enum enImageTextColor
        {
            /// <summary>
            /// Picks which of the four sprite arrays TransformCountToImages uses; any other value
            /// falls back to the blue set.
            /// </summary>
            Blue,
            Pink,
            Red,
            Green
        }

        #endregion

        #region Data define

        /// <summary>
        /// 房间信息.
        /// </summary>
        internal class RoomInfo
        {
            /// <summary>
            /// 桌号.
            /// </summary>
            internal int roomId;
            /// <summary>
            /// 昵称.
            /// </summary>
            internal string nickname;
            /// <summary>
            /// minor奖池.
            /// </summary>
            internal long minor;
            /// <summary>
            /// mini奖池.
            /// </summary>
            internal long mini;
            /// <summary>
            /// MINOR/MINI 数字图片.
            /// </summary>
            internal Sprite[] minorSpts, miniSpts;
            /// <summary>
            /// 是否可以进入，且游戏中状态.
            /// </summary>
            internal bool isCanPlay;
        }

        #endregion

        /// <summary>
        /// 所有房间信息.
        /// </summary>
        private List<RoomInfo> _roomInfoShowLst;
        /// <summary>
        /// Full room list from the last server reply. _roomInfoShowLst is the filtered and sorted
        /// view of it and holds references to the same RoomInfo objects.
        /// </summary>
        private List<RoomInfo> _roomInfobothLst;
        /// <summary>
        /// 获取/生成房间信息GameObject列表.
        /// </summary>
        private List<UIRoomDragonNewPageItem> _roomInfoItemLst;
        /// <summary>
        /// Pool of vertical row views, rotated by UpdateRoomViewV independently of the horizontal
        /// pool.
        /// </summary>
        private List<UIRoomDragonNewPageItem> _roomInfoItemLstV;

        /// <summary>
        /// 头奖跳动定时器.
        /// </summary>
        private Tweener _grandTextJumpTw;
        /// <summary>
        /// 二等奖跳动定时器.
        /// </summary>
        private Tweener _majorTextJumpTw;

        /// <summary>
        /// Text colours SetTabButtonStatus applies to selected and unselected tab buttons.
        /// </summary>
        [SerializeField]
        private Color m_TabBtnTextOnColor = Color.white;
        [SerializeField]
        private Color m_TabBtnTextOffColor = Color.gray;

        /// <summary>
        /// 如果没有滑动到对应位置，则始终为-1
        /// </summary>
        private int _iCurIndex = -1;
        /// <summary>
        /// Vertical counterpart of _iCurIndex; RefreshScrollShow resets both to -1.
        /// </summary>
        private int _iCurIndexV = -1;
        /// <summary>
        /// 列表历史索引.
        /// </summary>
        private int _iTotalIndex = -1;

        /// <summary>
        /// 必须要刷新对应排序.
        /// </summary>
        private bool _mustUpdate;
        /// <summary>
        /// 排序方式.
        /// </summary>
        private enButtonSort _curSortStatus = enButtonSort.None;
        /// <summary>
        /// Requested sort order. SortByCurrentStatus copies it into _curSortStatus when it sorts,
        /// and the sort buttons and SetSortArrowToDefault set it.
        /// </summary>
        private enButtonSort _willSortStatus = enButtonSort.NumRaise;

        /// <summary>
        /// 房间奖池类型索引.
        /// </summary>
        private int _iRoomTypeIndex = 5;
        /// <summary>
        /// JACKPOT索引.
        /// </summary>
        private int _iJackpotIndex = 5;
        /// <summary>
        /// 房间奖池类型按钮.
        /// </summary>
        private Button[] _roomTypeButtons, _roomTypeButtonsV;
        /// <summary>
        /// Only SetJackpotButtonShow assigns the jackpot arrays, and it only grows them, so they
        /// can hold null slots and stale buttons past the current tab count.
        /// </summary>
        private Button[] _jackpotButtons, _jackpotButtonsV;
        /// <summary>
        /// 奖池类型.
        /// </summary>
        private RoomTyJackPot[] _jackpotLst;

        /// <summary>
        /// 下一次查询房间排行倒计时.
        /// </summary>
        private float _nextQueryRoomList = -1;

        /// <summary>
        /// Subscribed for the object's whole lifetime, not only while enabled; OnDestroy removes
        /// the handler.
        /// </summary>
        private void Start()
        {
            if (m_UIWhirlScp != null)
            {
                m_UIWhirlScp.onWhirlChange += OnWhirlChangeEvent;
            }
        }

        /// <summary>
        /// 左右旋转界面，实时切换UI.
        /// </summary>
        private void OnWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            // Both layouts are needed, because the position is copied from one scroll rect to the
            // other.
            if (m_ScrollRect == null || m_ScrollRectV == null)
            {
                return;
            }
            if (tp == UIWhirlScp.enForwardType.Horizontal)
            {
                // The newly shown layout opens at the scroll position of the one being left, then
                // fills its row views for that position.
                m_ScrollRect.normalizedPosition = m_ScrollRectV.normalizedPosition;
                UpdateRoomView(m_ScrollRect.normalizedPosition);
            }
            else if (tp == UIWhirlScp.enForwardType.Vertical)
            {
                // Same hand-over in the other direction, from horizontal to vertical.
                m_ScrollRectV.normalizedPosition = m_ScrollRect.normalizedPosition;
                UpdateRoomViewV(m_ScrollRectV.normalizedPosition);
            }
        }

        /// <summary>
        /// Order matters: InitData creates the lists and row pools that ClearScrollShow and
        /// RefreshScrollShow index into, and it needs m_DataItems to be non-empty.
        /// </summary>
        private void OnEnable()
        {
            //Add listener.
            AddListener();

            //Init data.
            InitData(null);

            // With both orders at None, SortByCurrentStatus leaves the list in server order until
            // a sort button or SetSortArrowToDefault requests one.
            _curSortStatus = enButtonSort.None;
            _willSortStatus = enButtonSort.None;

            //Init show
            SetGrandValue(0);
            // Both values tween from the number currently displayed down to 0, because
            // SetGrandValue and SetMajorValue start from the text.
            SetMajorValue(0);
            // Empties the displayed list so that no rows from an earlier visit show while the
            // query is pending.
            ClearScrollShow();

            //Set button status.
            SetTabButtonStatusByIndex();
            // Tab indexes keep their values across disable and enable; before any reply has filled
            // _jackpotLst, the query falls back to type 0 and jackpot 0.
            SendQueryRoomListBySeletTab();

            // Replies to the query come back through this event; OnDisable unsubscribes.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME17, HandleQueryRoomListEvent);

            // Arms the polling timer that Update checks; until this point the -1 sentinel keeps
            // Update from sending.
            _nextQueryRoomList = Time.time + UIGame17NewConfig._ROOM_LIST_QUERY_CD_;

            // Shows the account coin divided by 100 with thousands separators; the next query
            // reply overwrites it with showJetton.
            m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100);
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100);
            }

            //Send lobby content request.
            SendLobbyWordRequest();
        }

        private void OnDisable()
        {
            // Unsubscribes only when a notifier instance already exists, so disabling does not go
            // through GetInstance on a missing notifier.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME17, HandleQueryRoomListEvent);
            }

            //All listeners remove.
            RemoveListener();
        }

        void Update()
        {
            // A value of -1 disables polling. Otherwise, each time the deadline passes, the query
            // is re-sent and the deadline moves one _ROOM_LIST_QUERY_CD_ later.
            if (_nextQueryRoomList < Time.time && _nextQueryRoomList != -1)
            {
                // The next deadline is counted from the current frame time, not from the old
                // deadline, so a late frame does not trigger catch-up queries.
                _nextQueryRoomList = Time.time + UIGame17NewConfig._ROOM_LIST_QUERY_CD_;
                SendQueryRoomListBySeletTab();
            }
        }

        private void OnDestroy()
        {
            // Pairs with the subscription in Start.
            if (m_UIWhirlScp != null)
            {
                m_UIWhirlScp.onWhirlChange -= OnWhirlChangeEvent;
            }
        }

        /// <summary>
        /// 初始化数据.
        /// </summary>
        private void InitData(RoomUnit[] roomLst)
        {
            // The lists are created once and reused, so later calls only clear and refill them.
            if (_roomInfoShowLst == null)
            {
                _roomInfoShowLst = new List<RoomInfo>();
            }
            if (_roomInfobothLst == null)
            {
                _roomInfobothLst = new List<RoomInfo>();
            }
            // The pools are copied from the serialized arrays only once; the rotations that
            // UpdateRoomView applies to them persist across reloads.
            if (_roomInfoItemLst == null)
            {
                _roomInfoItemLst = new List<UIRoomDragonNewPageItem>();
                for (int i = 0; i < m_DataItems.Length; i++)
                {
                    _roomInfoItemLst.Add(m_DataItems[i]);
                }
            }
            //Vertical.
            if (_roomInfoItemLstV == null)
            {
                _roomInfoItemLstV = new List<UIRoomDragonNewPageItem>();
                if (m_DataItemsV != null)
                {
                    for (int i = 0; i < m_DataItemsV.Length; i++)
                    {
                        _roomInfoItemLstV.Add(m_DataItemsV[i]);
                    }
                }
            }

            // Both lists are rebuilt from scratch, so a null roomLst leaves the page with no
            // rooms.
            _roomInfoShowLst.Clear();
            _roomInfobothLst.Clear();

            if (roomLst != null)
            {
                for (int i = 0; i < roomLst.Length; i++)
                {
                    // Copies only the id, name, pool scores and playable flag; minorSpts and
                    // miniSpts are not filled here.
                    RoomInfo info = new RoomInfo();
                    info.roomId = roomLst[i].roomId;
                    info.nickname = roomLst[i].playerName;
                    info.minor = roomLst[i].MinorScore;
                    info.mini = roomLst[i].MiniScore;
                    info.isCanPlay = roomLst[i].bIsCanPlay;
                    _roomInfobothLst.Add(info);
                }
            }

            // The display list starts as the full list, holding the same RoomInfo objects rather
            // than copies.
            _roomInfobothLst.ForEach(x =>
            {
                _roomInfoShowLst.Add(x);
            });

            // Resizes the content, applies the requested sort and redraws the visible rows.
            RefreshScrollShow();
        }

        #region Add listener

        private void AddListener()
        {
            //Bank button.
            if (m_BankButton != null)
            {
                // Each horizontal control and its vertical twin share a handler, so either layout
                // drives the same state.
                m_BankButton.onClick.AddListener(HandleBankButtonClick);
            }
            if (m_BankButtonV != null)
            {
                m_BankButtonV.onClick.AddListener(HandleBankButtonClick);
            }

            //Home button.
            if (m_HomeButton != null)
            {
                m_HomeButton.onClick.AddListener(HandleHomeButtonClick);
            }
            if (m_HomeButtonV != null)
            {
                m_HomeButtonV.onClick.AddListener(HandleHomeButtonClick);
            }

            //Transcation button.
            if (m_TranButton != null)
            {
                // Bound directly to the slot-machine room's method; RemoveListener clears these
                // two buttons with RemoveAllListeners.
                m_TranButton.onClick.AddListener(UIRoomSlotMachine.GetInstance().OpenTranscationPage);
            }
            if (m_TranButtonV != null)
            {
                m_TranButtonV.onClick.AddListener(UIRoomSlotMachine.GetInstance().OpenTranscationPage);
            }

            //Scroll room list.
            if (m_ScrollRect != null)
            {
                // Every scroll movement runs the row-recycling logic for that layout.
                m_ScrollRect.onValueChanged.AddListener(UpdateRoomView);
            }
            if (m_ScrollRectV != null)
            {
                m_ScrollRectV.onValueChanged.AddListener(UpdateRoomViewV);
            }

            //Sort buttons.
            if (m_SortNoButton != null)
            {
                m_SortNoButton.onClick.AddListener(HandleSortNumButtonClick);
            }
            if (m_SortNoButtonV != null)
            {
                m_SortNoButtonV.onClick.AddListener(HandleSortNumButtonClick);
            }
            if (m_SortNameButton != null)
            {
                m_SortNameButton.onClick.AddListener(HandleSortNameButtonClick);
            }
            if (m_SortNameButtonV != null)
            {
                m_SortNameButtonV.onClick.AddListener(HandleSortNameButtonClick);
            }
            if (m_SortMinorButton != null)
            {
                m_SortMinorButton.onClick.AddListener(HandleSortMinorButtonClick);
            }
            if (m_SortMinorButtonV != null)
            {
                m_SortMinorButtonV.onClick.AddListener(HandleSortMinorButtonClick);
            }
            if (m_SortMiniButton != null)
            {
                m_SortMiniButton.onClick.AddListener(HandleSortMiniButtonClick);
            }
            if (m_SortMiniButtonV != null)
            {
                m_SortMiniButtonV.onClick.AddListener(HandleSortMiniButtonClick);
            }

            //Refresh button.
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(HandleRefreshButtonClick);
            }
            if (m_RefreshButtonV != null)
            {
                m_RefreshButtonV.onClick.AddListener(HandleRefreshButtonClick);
            }

            //Input trigger.
            if (m_TableIdSearchInputField != null)
            {
                // The filter runs on every edit of the search text, not only on submit.
                m_TableIdSearchInputField.onValueChanged.AddListener(HandleTableSearchInputField);
            }
            if (m_TableIdSearchInputFieldV != null)
            {
                m_TableIdSearchInputFieldV.onValueChanged.AddListener(HandleTableSearchInputField);
            }
        }

        #endregion

        #region Remove listener

        /// <summary>
        /// Mirrors AddListener. The tab buttons are cleared completely because
        /// SetRoomtypeButtonShow and SetJackpotButtonShow add lambdas that cannot be removed one by
        /// one.
        /// </summary>
        private void RemoveListener()
        {
            if (m_BankButton != null)
            {
                m_BankButton.onClick.RemoveListener(HandleBankButtonClick);
            }
            if (m_BankButtonV != null)
            {
                m_BankButtonV.onClick.RemoveListener(HandleBankButtonClick);
            }

            if (m_HomeButton != null)
            {
                m_HomeButton.onClick.RemoveListener(HandleHomeButtonClick);
            }
            if (m_HomeButtonV != null)
            {
                m_HomeButtonV.onClick.RemoveListener(HandleHomeButtonClick);
            }

            if (m_TranButton != null)
            {
                // Clears all listeners, including any added to this button elsewhere.
                m_TranButton.onClick.RemoveAllListeners();
            }
            if (m_TranButtonV != null)
            {
                m_TranButtonV.onClick.RemoveAllListeners();
            }
            if (m_ScrollRect != null)
            {
                m_ScrollRect.onValueChanged.RemoveListener(UpdateRoomView);
            }
            if (m_ScrollRectV != null)
            {
                m_ScrollRectV.onValueChanged.RemoveListener(UpdateRoomViewV);
            }
            if (m_SortNoButton != null)
            {
                m_SortNoButton.onClick.RemoveListener(HandleSortNumButtonClick);
            }
            if (m_SortNoButtonV != null)
            {
                m_SortNoButtonV.onClick.RemoveListener(HandleSortNumButtonClick);
            }
            if (m_SortNameButton != null)
            {
                m_SortNameButton.onClick.RemoveListener(HandleSortNameButtonClick);
            }
            if (m_SortNameButtonV != null)
            {
                m_SortNameButtonV.onClick.RemoveListener(HandleSortNameButtonClick);
            }
            if (m_SortMinorButton != null)
            {
                m_SortMinorButton.onClick.RemoveListener(HandleSortMinorButtonClick);
            }
            if (m_SortMinorButtonV != null)
            {
                m_SortMinorButtonV.onClick.RemoveListener(HandleSortMinorButtonClick);
            }
            if (m_SortMiniButton != null)
            {
                m_SortMiniButton.onClick.RemoveListener(HandleSortMiniButtonClick);
            }
            if (m_SortMiniButtonV != null)
            {
                m_SortMiniButtonV.onClick.RemoveListener(HandleSortMiniButtonClick);
            }
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.RemoveListener(HandleRefreshButtonClick);
            }
            if (m_RefreshButtonV != null)
            {
                m_RefreshButtonV.onClick.RemoveListener(HandleRefreshButtonClick);
            }

            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.onValueChanged.RemoveListener(HandleTableSearchInputField);
            }
            if (m_TableIdSearchInputFieldV != null)
            {
                m_TableIdSearchInputFieldV.onValueChanged.RemoveListener(HandleTableSearchInputField);
            }

            // Tab buttons get their listeners again the next time a query reply rebuilds the tabs.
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
                    if (_roomTypeButtonsV[i] != null)
                    {
                        _roomTypeButtonsV[i].onClick.RemoveAllListeners();
                    }
                }
            }
            if (_jackpotButtons != null)
            {
                for (int i = _jackpotButtons.Length - 1; i >= 0 && _jackpotButtons[i] != null; i--)
                {
                    _jackpotButtons[i].onClick.RemoveAllListeners();
                }
            }
            if (_jackpotButtonsV != null)
            {
                for (int i = _jackpotButtonsV.Length - 1; i >= 0 && _jackpotButtonsV[i] != null; i--)
                {
                    _jackpotButtonsV[i].onClick.RemoveAllListeners();
                }
            }
        }

        #endregion

        #region Button callback

        private void HandleBankButtonClick()
        {
            // Opens the bank page with false; the page itself is handled by UIGame17NewConfig.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            UIGame17NewConfig.OpenBankPage(false);
        }

        private void HandleHomeButtonClick()
        {
            // Only goes back to the game list when the slot-machine room instance is available.
            if (UIRoomSlotMachine.GetInstance() == true)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
                UIRoomSlotMachine.GetInstance().BackToGameList();
            }
        }

        /// <summary>
        /// 号码排序.
        /// </summary>
        private void HandleSortNumButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // The sort arrow is the first child of the button's first child; its rotation doubles
            // as the stored sort direction.
            Transform go = m_SortNoButton.transform.GetChild(0).GetChild(0);

            // Quaternion.Euler(180, 0, 0) has an x component of 1, so x == 1 means the arrow is
            // flipped. From the default arrow (x = 0) the first click flips it and sorts
            // descending, and a second click flips it back and sorts ascending.
            if (go.localRotation.x != 1)
            {
                go.localRotation = Quaternion.Euler(180, 0, 0);
                _willSortStatus = enButtonSort.NumDecline;
            }
            else
            {
                go.localRotation = Quaternion.Euler(0, 0, 0);
                _willSortStatus = enButtonSort.NumRaise;
            }
            if (m_SortNoButtonV != null)
            {
                // Keeps the vertical arrow in step. Vertical clicks also read the horizontal
                // arrow, so m_SortNoButton is required even in vertical mode.
                m_SortNoButtonV.transform.GetChild(0).GetChild(0).localRotation = go.localRotation;
            }

            // The new order is applied by SortByCurrentStatus inside RefreshScrollShow.
            RefreshScrollShow();
        }
        /// <summary>
        /// 按照名字进行排序.
        /// </summary>
        private void HandleSortNameButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // Same toggle as the number sort; each button keeps its own arrow state, so switching
            // columns starts from that column's arrow.
            Transform go = m_SortNameButton.transform.GetChild(0).GetChild(0);

            if (go.localRotation.x != 1)
            {
                go.localRotation = Quaternion.Euler(180, 0, 0);
                _willSortStatus = enButtonSort.NameDecline;
            }
            else
            {
                go.localRotation = Quaternion.Euler(0, 0, 0);
                _willSortStatus = enButtonSort.NameRaise;
            }
            if (m_SortNameButtonV != null)
            {
                m_SortNameButtonV.transform.GetChild(0).GetChild(0).localRotation = go.localRotation;
            }

            RefreshScrollShow();
        }
        /// <summary>
        /// 按照Minor大小进行排序.
        /// </summary>
        private void HandleSortMinorButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // Same arrow toggle as the number sort, applied to the minor pool value.
            Transform go = m_SortMinorButton.transform.GetChild(0).GetChild(0);

            if (go.localRotation.x != 1)
            {
                go.localRotation = Quaternion.Euler(180, 0, 0);
                _willSortStatus = enButtonSort.MinorDecline;
            }
            else
            {
                go.localRotation = Quaternion.Euler(0, 0, 0);
                _willSortStatus = enButtonSort.MinorRaise;
            }
            if (m_SortMinorButtonV != null)
            {
                m_SortMinorButtonV.transform.GetChild(0).GetChild(0).localRotation = go.localRotation;
            }

            RefreshScrollShow();
        }
        /// <summary>
        /// 按照Mini大小进行排序.
        /// </summary>
        private void HandleSortMiniButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // Same arrow toggle as the number sort, applied to the mini pool value.
            Transform go = m_SortMiniButton.transform.GetChild(0).GetChild(0);

            if (go.localRotation.x != 1)
            {
                go.localRotation = Quaternion.Euler(180, 0, 0);
                _willSortStatus = enButtonSort.MiniDecline;
            }
            else
            {
                go.localRotation = Quaternion.Euler(0, 0, 0);
                _willSortStatus = enButtonSort.MiniRaise;
            }
            if (m_SortMiniButtonV != null)
            {
                m_SortMiniButtonV.transform.GetChild(0).GetChild(0).localRotation = go.localRotation;
            }

            RefreshScrollShow();
        }

        private void HandleRefreshButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // The list is emptied at once; the rooms return when the query reply reaches InitData.
            ClearScrollShow();
            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.text = string.Empty;
            }
            if (m_TableIdSearchInputFieldV != null)
            {
                m_TableIdSearchInputFieldV.text = string.Empty;
            }

            // Also resets the order to ascending room number and empties the display list again,
            // so the list stays empty until the reply arrives.
            SetSortArrowToDefault();
            SendQueryRoomListBySeletTab();
        }

        private void HandleRoomTypeButtonClick(int roomType)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // roomType is a value from the server's type list, captured when the button was built,
            // not a button position.
            _iRoomTypeIndex = roomType;
            // -1 matches no jackpot, so SendQueryRoomListBySeletTab falls back to the first
            // jackpot of the new type; for example, a type with jackpots [10, 20] queries jackpot
            // 10.
            _iJackpotIndex = -1;//If room type changed, jackpot need queried again.
            SetTabButtonStatusByIndex();
            ClearScrollShow();
            SendQueryRoomListBySeletTab();
        }

        private void HandleJackpotButtonClick(int jackpot)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // The room type stays as it is; SendQueryRoomListBySeletTab keeps this jackpot only if
            // the current type lists it.
            _iJackpotIndex = jackpot;
            SetTabButtonStatusByIndex();
            ClearScrollShow();
            SendQueryRoomListBySeletTab();
        }

        private void HandleTableSearchInputField(string value)
        {
            // An empty search restores the full list; the equal-count check skips the work when
            // nothing is filtered.
            if (string.IsNullOrEmpty(value))
            {
                // The count comparison is used as a shortcut for "already unfiltered", since the
                // display list only ever holds entries from the full list.
                if (_roomInfoShowLst.Count == _roomInfobothLst.Count)
                {
                    return;
                }
                _roomInfoShowLst.Clear();
                _roomInfobothLst.ForEach(x =>
                {
                    _roomInfoShowLst.Add(x);
                });
            }
            else
            {
                // Matches the start of the room id's decimal text: "12" keeps rooms 12, 120 and
                // 1234 but not 312. FindAll returns a new list that replaces the display list.
                _roomInfoShowLst = _roomInfobothLst.FindAll(x => { return x.roomId.ToString().StartsWith(value); });
            }
            RefreshScrollShow();
        }

        #endregion

        #region Refresh room list

        /// <summary>
        /// 清除列表显示.
        /// </summary>
        private void ClearScrollShow()
        {
            // Only the display list is emptied; the full list stays, so clearing the search can
            // restore it.
            if (_roomInfoShowLst != null)
            {
                _roomInfoShowLst.Clear();
            }
            RefreshScrollShow();
        }
        /// <summary>
        /// 根据数据重置长度,并显示对应的内容.
        /// </summary>
        private void RefreshScrollShow()
        {
            // The row count drives both the content height and the highest start row that
            // UpdateRoomView allows.
            int totalIndex = _roomInfoShowLst.Count;
            _iTotalIndex = totalIndex;
            // The content height is the first pool row's height times the row count; for example,
            // 100-unit rows and 25 rooms give 2500. This assumes all rows are the same height.
            m_ScrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, _roomInfoItemLst[0].GetComponent<RectTransform>().sizeDelta.y * _iTotalIndex);

            //Vertical.
            if (m_ScrollRectV != null)
            {
                // The vertical content is sized with the vertical pool's row height but the same
                // count.
                m_ScrollRectV.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, _roomInfoItemLstV[0].GetComponent<RectTransform>().sizeDelta.y * _iTotalIndex);
            }

            // Resetting every cached index to -1 keeps UpdateRoomView from returning early, so
            // every pooled row is rewritten for the new data.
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

            // Sorting runs before the rows are filled, so the views show the list in its new
            // order.
            SortByCurrentStatus();

            UpdateRoomView(m_ScrollRect.normalizedPosition);
            // Like the sizing just above, the vertical view is optional.
            if (m_ScrollRectV != null)
            {
                UpdateRoomViewV(m_ScrollRectV.normalizedPosition);
            }
        }

        /// <summary>
        /// 根据当前状态排序.
        /// </summary>
        private void SortByCurrentStatus()
        {
            // The list is re-sorted when the requested order changes or any order is set. With no
            // order, the rebuilt list stays in server order.
            if (_curSortStatus != _willSortStatus || _willSortStatus != enButtonSort.None)
            {
                // Recording the applied order lets a later call skip sorting when the order is
                // None and unchanged.
                _curSortStatus = _willSortStatus;
                SortShowDatalst(_curSortStatus);
            }
        }

        /// <summary>
        /// 更新显示.
        /// </summary>
        /// <param name="v2"></param>
        private void UpdateRoomView(Vector2 v2)
        {
            if (v2.y < float.MinValue)
            {
                return;
            }
            if (1 - v2.y < float.MinValue)
            {
                return;
            }
            // Scrolling down moves the content up, so its y over its height gives the scrolled
            // fraction: y 500 in 2500-unit content gives 0.2.
            float rank = m_ScrollRect.content.localPosition.y / (m_ScrollRect.content.sizeDelta.y);

            // The fraction times the row count gives the first visible row; 0.2 of 25 rooms is row
            // 5, truncated toward zero.
            int index = (int)(_iTotalIndex * rank);
            if (index == _iCurIndex)
            {
                return;
            }
            // With more rooms than pooled rows, the start row is clamped to 0..count-2, so 25
            // rooms allow at most row 23; when all rooms fit, the list always starts at row 0.
            if (_roomInfoShowLst.Count > _roomInfoItemLst.Count)
            {
                index = index < 0 ? 0 : index;
                index = index > _iTotalIndex - 2 ? _iTotalIndex - 2 : index;
            }
            else
            {
                index = 0;
            }

            //Update view only changed.
            int firstIdx = _roomInfoItemLst[0].Index;
            // Nothing to do when the pool already starts at the wanted row; -1 means the pool
            // holds no valid data yet.
            if (firstIdx == index && firstIdx != -1)
            {
                return;
            }
            // Scrolling back: one row is moved from the end of the pool to the front for each step
            // of difference. For example, from first row 7 to row 5, two items move, and rows that
            // already match keep their content.
            if (firstIdx > index)
            {
                int diff = firstIdx - index;
                int idx = _roomInfoItemLst.Count - 1;
                while (diff > 0)
                {
                    UIRoomDragonNewPageItem tmp = _roomInfoItemLst[idx];
                    _roomInfoItemLst.RemoveAt(idx);
                    _roomInfoItemLst.Insert(0, tmp);
                    diff--;
                }
            }
            else if (firstIdx < index)
            {
                // Scrolling forward: one row is moved from the front to the back for each step of
                // difference; a difference larger than the pool just rotates it further.
                int diff = index - firstIdx;
                int idx = _roomInfoItemLst.Count - 1;
                while (diff > 0)
                {
                    UIRoomDragonNewPageItem tmp = _roomInfoItemLst[0];
                    _roomInfoItemLst.Insert(_roomInfoItemLst.Count, tmp);
                    _roomInfoItemLst.RemoveAt(0);
                    diff--;
                }
            }

            // Pool item i shows row index + i; items past the last room are hidden.
            for (int i = 0; i < _roomInfoItemLst.Count; i++)
            {
                int idx = index;
                if (0 <= idx && idx < _roomInfoShowLst.Count)
                {
                    if (_roomInfoItemLst[i].SetData(idx, _roomInfoShowLst[idx]))
                    {
                        // Rows are placed from the top downward at -height × row, so row 7 with
                        // 100-unit rows sits at y -700. This happens only when SetData returns
                        // true.
                        _roomInfoItemLst[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -_roomInfoItemLst[i].GetComponent<RectTransform>().sizeDelta.y * index);
                        _roomInfoItemLst[i].gameObject.SetActive(true);
                    }
                    index++;
                }
                else
                {
                    // Surplus pool items stay in the pool but are hidden.
                    _roomInfoItemLst[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 更新显示.
        /// </summary>
        /// <param name="v2"></param>
        private void UpdateRoomViewV(Vector2 v2)
        {
            if (v2.y < 0)
            {
                return;
            }
            if (1 - v2.y < 0)
            {
                return;
            }
            // Empty content has zero height, and skipping here avoids dividing by it in the next
            // line.
            if (m_ScrollRectV.content.sizeDelta.y == 0)
            {
                return;
            }
            // Unlike the horizontal version, this one uses anchoredPosition rather than
            // localPosition; the rest of the method matches UpdateRoomView.
            float rank = (m_ScrollRectV.content.anchoredPosition.y) / (m_ScrollRectV.content.sizeDelta.y);

            int index = (int)(_iTotalIndex * rank);
            if (index == _iCurIndexV)
            {
                return;
            }
            if (_roomInfoShowLst.Count > _roomInfoItemLstV.Count)
            {
                index = index < 0 ? 0 : index;
                index = index > _iTotalIndex - 2 ? _iTotalIndex - 2 : index;
            }
            else
            {
                index = 0;
            }

            //Update view only changed.
            int firstIdx = _roomInfoItemLstV[0].Index;
            if (firstIdx == index && firstIdx != -1)
            {
                return;
            }
            if (firstIdx > index)
            {
                int diff = firstIdx - index;
                int idx = _roomInfoItemLstV.Count - 1;
                while (diff > 0)
                {
                    UIRoomDragonNewPageItem tmp = _roomInfoItemLstV[idx];
                    _roomInfoItemLstV.RemoveAt(idx);
                    _roomInfoItemLstV.Insert(0, tmp);
                    diff--;
                }
            }
            else if (firstIdx < index)
            {
                int diff = index - firstIdx;
                int idx = _roomInfoItemLstV.Count - 1;
                while (diff > 0)
                {
                    UIRoomDragonNewPageItem tmp = _roomInfoItemLstV[0];
                    _roomInfoItemLstV.Insert(_roomInfoItemLstV.Count, tmp);
                    _roomInfoItemLstV.RemoveAt(0);
                    diff--;
                }
            }

            for (int i = 0; i < _roomInfoItemLstV.Count; i++)
            {
                int idx = index;
                if (0 <= idx && idx < _roomInfoShowLst.Count)
                {
                    if (_roomInfoItemLstV[i].SetData(idx, _roomInfoShowLst[idx]))
                    {
                        _roomInfoItemLstV[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -_roomInfoItemLstV[i].GetComponent<RectTransform>().sizeDelta.y * index);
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
        #endregion

        #region Set value

        /// <summary>
        /// 头奖文本跳动.
        /// 并且自动重置定时器.
        /// </summary>
        /// <param name="grandValue"></param>
        private void SetGrandValue(long grandValue)
        {
            // Kills any running tween without completing it, so only one tween writes the text;
            // its OnComplete does not fire, and the field is replaced below.
            if (_grandTextJumpTw != null)
            {
                _grandTextJumpTw.Kill(false);
            }
            long oldGrand = 0;
            // The tween starts from the number currently shown; unparsable text starts it from 0.
            long.TryParse(m_GrandText.text, out oldGrand);
            if (m_GrandTextV != null)
            {
                // When the vertical text exists, its value overrides the horizontal one as the
                // start.
                long.TryParse(m_GrandTextV.text, out oldGrand);
            }

            // Animates over _TEXT_JUMP_TIME_DEFALUT_ seconds and writes each step to both layouts,
            // so they always show the same number.
            _grandTextJumpTw = DOTween.To(value =>
            {
                // Each frame shows a whole number, floored from the tween's float.
                long showVlu = (long)(Mathf.Floor(value));
                m_GrandText.text = showVlu.ToString();
                if (m_GrandTextV != null)
                {
                    m_GrandTextV.text = showVlu.ToString();
                }
            }, oldGrand, grandValue, UIGame17NewConfig._TEXT_JUMP_TIME_DEFALUT_).OnComplete(() =>
            {
                // Clearing the field on completion lets the next call skip the Kill.
                _grandTextJumpTw = null;
            });
        }

        /// <summary>
        /// 二等奖文本跳动.
        /// 并且自动重置定时器.
        /// </summary>
        /// <param name="majorValue"></param>
        private void SetMajorValue(long majorValue)
        {
            // Same jump animation as SetGrandValue, applied to the major value.
            if (_majorTextJumpTw != null)
            {
                _majorTextJumpTw.Kill(false);
            }
            long oldMajor = 0;
            long.TryParse(m_MajorText.text, out oldMajor);
            if (m_MajorTextV != null)
            {
                long.TryParse(m_MajorTextV.text, out oldMajor);
            }

            _majorTextJumpTw = DOTween.To(value =>
            {
                long showVlu = (long)(Mathf.Floor(value));
                m_MajorText.text = showVlu.ToString();
                if (m_MajorTextV != null)
                {
                    m_MajorTextV.text = showVlu.ToString();
                }
            }, oldMajor, majorValue, UIGame17NewConfig._TEXT_JUMP_TIME_DEFALUT_).OnComplete(() =>
            {
                _majorTextJumpTw = null;
            });
        }

        /// <summary>
        /// 排序箭头全部向上.
        /// </summary>
        private void SetSortArrowToDefault()
        {
            // Resets every arrow to its default, so the next click on any sort button sorts that
            // column descending.
            try
            {
                Transform go = m_SortNoButton.transform.GetChild(0).GetChild(0);
                go.localRotation = Quaternion.Euler(0, 0, 0);
                if (m_SortNoButtonV != null)
                {
                    m_SortNoButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
                }
                go = m_SortNameButton.transform.GetChild(0).GetChild(0);
                go.localRotation = Quaternion.Euler(0, 0, 0);
                if (m_SortNameButtonV != null)
                {
                    m_SortNameButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
                }
                go = m_SortMinorButton.transform.GetChild(0).GetChild(0);
                go.localRotation = Quaternion.Euler(0, 0, 0);
                if (m_SortMinorButtonV != null)
                {
                    m_SortMinorButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
                }
                go = m_SortMiniButton.transform.GetChild(0).GetChild(0);
                go.localRotation = Quaternion.Euler(0, 0, 0);
                if (m_SortMiniButtonV != null)
                {
                    m_SortMiniButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
                }

                // Resetting the order here is why every query reply is shown in ascending
                // room-number order; the ClearScrollShow below only sorts the now-empty list.
                _willSortStatus = enButtonSort.NumRaise;
                ClearScrollShow();
            }
            catch (Exception ex)
            {
                // Missing arrow children or unassigned horizontal sort buttons end up here; the
                // error is logged and the order is left unchanged.
                Debug.LogError("Error at refresh. " + ex.Message);
            }
        }

        /// <summary>
        /// 设置固定位置的显示值.
        /// </summary>
        /// <param name="goRoot"></param>
        /// <param name="value"></param>
        /// <param name="fixedLength"></param>
        private void SetFixedTextImgValue(GameObject goRoot, long value, int fixedLength, enImageTextColor textColor)
        {
            // Child Image 0 is skipped, as GetComponentsInChildren returns the root's own Image
            // first if it has one; child i shows sprite i-1. For example, value 37 with
            // fixedLength 4 fills four images with 0, 0, 3, 7 and hides the rest.
            var imgs = TransformCountToImages(value, textColor, fixedLength);
            var cloneImgs = goRoot.GetComponentsInChildren<Image>(true);

            // A null sprite array, from a bad sprite set or empty text, hides every digit image.
            for (int i = 1; i < cloneImgs.Length; i++)
            {
                if (imgs != null && i <= imgs.Length)
                {
                    cloneImgs[i].sprite = imgs[i - 1];
                    cloneImgs[i].gameObject.SetActive(true);
                }
                else
                {
                    cloneImgs[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 计数转化为图片内容.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Sprite[] TransformCountToImages(long value, enImageTextColor textColor)
        {
            // Chooses the sprite set for the colour; an unknown colour uses blue.
            Sprite[] spts = null;
            switch (textColor)
            {
                case enImageTextColor.Blue:
                    spts = m_BlueTextSpt;
                    break;
                case enImageTextColor.Pink:
                    spts = m_PinkTextSpt;
                    break;
                case enImageTextColor.Red:
                    spts = m_RedTextSpt;
                    break;
                case enImageTextColor.Green:
                    spts = m_GreenTextSpt;
                    break;
                default:
                    spts = m_BlueTextSpt;
                    break;
            }
            // The set needs exactly 11 sprites, 0 to 9 plus a separator sprite; any other length
            // yields null.
            if (spts == null || spts.Length != 11)
            {
                return null;
            }

            // Digits are mapped with the separator: if the formatter gives "12,345", the result
            // holds 6 sprites with the comma sprite at index 2.
            string valueStr = MoneyConvert.GetThousandsSeparator(value);
            if (valueStr == null || valueStr.Length == 0)
            {
                return null;
            }
            Sprite[] result = new Sprite[valueStr.Length];
            for (int i = 0; i < valueStr.Length; i++)
            {
                // Any character other than a digit or a comma, such as a minus sign, leaves a null
                // sprite in that slot.
                if ('0' <= valueStr[i] && valueStr[i] <= '9')
                {
                    int digit = valueStr[i] - '0';
                    result[i] = spts[digit];
                }
                else if (valueStr[i] == ',')
                {
                    // The last sprite in the set serves as the comma.
                    result[i] = spts[spts.Length - 1];
                }
            }
            return result;
        }
        /// <summary>
        /// 计数转化为图片内容.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Sprite[] TransformCountToImages(long value, enImageTextColor textColor, int fixedLength)
        {
            Sprite[] spts = null;
            switch (textColor)
            {
                case enImageTextColor.Blue:
                    spts = m_BlueTextSpt;
                    break;
                case enImageTextColor.Pink:
                    spts = m_PinkTextSpt;
                    break;
                case enImageTextColor.Red:
                    spts = m_RedTextSpt;
                    break;
                case enImageTextColor.Green:
                    spts = m_GreenTextSpt;
                    break;
                default:
                    spts = m_BlueTextSpt;
                    break;
            }
            if (spts == null || spts.Length != 11)
            {
                return null;
            }

            // This overload shows bare digits with no separators.
            string valueStr = value.ToString();
            // -1 means no padding. PadLeft only adds zeros and never truncates, so 37 with length
            // 5 gives "00037", while 123456 with length 5 stays at 6 digits.
            if (fixedLength != -1)
            {
                valueStr = valueStr.PadLeft(fixedLength, '0');
            }

            if (valueStr == null || valueStr.Length == 0)
            {
                return null;
            }
            Sprite[] result = new Sprite[valueStr.Length];
            for (int i = 0; i < valueStr.Length; i++)
            {
                if ('0' <= valueStr[i] && valueStr[i] <= '9')
                {
                    int digit = valueStr[i] - '0';
                    result[i] = spts[digit];
                }
            }
            return result;
        }

        #endregion

        #region Sort

        /// <summary>
        /// 按照当前排序列表重置排序.
        /// </summary>
        private void SortShowDatalst(enButtonSort sortType)
        {
            // Sorts the display list in place; the full list keeps server order.
            _roomInfoShowLst.Sort((RoomInfo x1, RoomInfo x2) =>
            {
                int result = 0;
                switch (sortType)
                {
                    case enButtonSort.None:
                        break;
                    case enButtonSort.NumRaise:
                        // Ascending order compares x1 to x2; the descending cases just swap the
                        // arguments.
                        result = x1.roomId.CompareTo(x2.roomId);
                        break;
                    case enButtonSort.NumDecline:
                        // Largest room number first.
                        result = x2.roomId.CompareTo(x1.roomId);
                        break;
                    case enButtonSort.NameRaise:
                        if (x1 == null && x2 == null)
                        {
                            result = 0;
                        }
                        // If one entry is null and the other is not, the null entry sorts to the
                        // end when ascending and to the start in the descending case below.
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
                            result = x1.nickname.CompareTo(x2.nickname);
                        }
                        break;
                    case enButtonSort.NameDecline:
                        if (x1 == null && x2 == null)
                        {
                            result = 0;
                        }
                        // Mirror of the ascending case: a null entry goes first.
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
                    case enButtonSort.MinorRaise:
                        result = x1.minor.CompareTo(x2.minor);
                        break;
                    case enButtonSort.MinorDecline:
                        result = x2.minor.CompareTo(x1.minor);
                        break;
                    case enButtonSort.MiniRaise:
                        result = x1.mini.CompareTo(x2.mini);
                        break;
                    case enButtonSort.MiniDecline:
                        result = x2.mini.CompareTo(x1.mini);
                        break;
                    default:
                        break;
                }

                return result;
            });
        }
        #endregion

        #region Button show

        /// <summary>
        /// 设置房间类型按钮显示.
        /// </summary>
        private void SetTabButtonStatusByIndex()
        {
            // A tab counts as selected when its GameObject name equals the index as text;
            // CreateButtons and the rebuild methods name buttons after their values, so type 3
            // highlights the button named "3".
            if (_roomTypeButtons != null)
            {
                for (int i = 0; i < _roomTypeButtons.Length; i++)
                {
                    // Every slot must be non-null here, unlike the null-checked vertical loop
                    // below.
                    SetTabButtonStatus(_roomTypeButtons[i], _roomTypeButtons[i].name.Equals(_iRoomTypeIndex.ToString()));
                }
            }
            if (_roomTypeButtonsV != null)
            {
                for (int i = 0; i < _roomTypeButtonsV.Length; i++)
                {
                    SetTabButtonStatus(_roomTypeButtonsV[i], _roomTypeButtonsV[i] != null && _roomTypeButtonsV[i].name.Equals(_iRoomTypeIndex.ToString()));
                }
            }
            if (_jackpotButtons != null)
            {
                for (int i = 0; i < _jackpotButtons.Length && _jackpotButtons[i] != null; i++)
                {
                    SetTabButtonStatus(_jackpotButtons[i], _jackpotButtons[i].name.Equals(_iJackpotIndex.ToString()));
                }
            }
            if (_jackpotButtonsV != null)
            {
                for (int i = 0; i < _jackpotButtonsV.Length && _jackpotButtons[i] != null; i++)
                {
                    SetTabButtonStatus(_jackpotButtonsV[i], _jackpotButtonsV[i] != null && _jackpotButtonsV[i].name.Equals(_iJackpotIndex.ToString()));
                }
            }
        }

        /// <summary>
        /// 设置jackpot按钮集合.
        /// </summary>
        /// <param name="jackpotLst"></param>
        private void SetJackpotButtonShow(int[] jackpotLst)
        {
            // A null list leaves the existing jackpot tabs as they are.
            if (jackpotLst == null)
            {
                return;
            }
            if (jackpotLst != null)
            {
                // Both arrays are created at the first list's length and later grow together,
                // keeping their existing buttons.
                if (_jackpotButtons == null)
                {
                    _jackpotButtons = new Button[jackpotLst.Length];
                }
                if (_jackpotButtonsV == null)
                {
                    _jackpotButtonsV = new Button[jackpotLst.Length];
                }
                // Only the horizontal length is compared, so both arrays grow together when the
                // new list is longer.
                if (_jackpotButtons.Length < jackpotLst.Length)
                {
                    Button[] newArr = new Button[jackpotLst.Length];
                    Array.Copy(_jackpotButtons, newArr, _jackpotButtons.Length);
                    _jackpotButtons = newArr;
                    newArr = new Button[jackpotLst.Length];
                    Array.Copy(_jackpotButtonsV, newArr, _jackpotButtonsV.Length);
                    _jackpotButtonsV = newArr;
                }
                // Old listeners are cleared before rewiring, so each tab keeps a single click
                // handler; the loop stops at the first null slot.
                for (int i = 0; i < _jackpotButtons.Length && _jackpotButtons[i] != null; i++)
                {
                    _jackpotButtons[i].onClick.RemoveAllListeners();
                }
                for (int i = 0; i < _jackpotButtons.Length && _jackpotButtonsV[i] != null; i++)
                {
                    _jackpotButtonsV[i].onClick.RemoveAllListeners();
                }
                //Adapted.
                //Horizontal.
                float wid = 0.0f;
                if (m_JackpotRootGo != null && m_JackpotBtnPrefabGo != null)
                {
                    // Tabs share the root width evenly but never exceed the prefab's width: a
                    // 600-wide root with 4 jackpots gives 150, capped to a 120-wide prefab.
                    wid = m_JackpotRootGo.sizeDelta.x / jackpotLst.Length;
                    float preferredWid = m_JackpotBtnPrefabGo.GetComponent<RectTransform>().sizeDelta.x;
                    if (wid > preferredWid)
                    {
                        wid = preferredWid;
                    }
                    // Children past the new tab count are hidden rather than destroyed, so they
                    // can be reused if the list grows again.
                    int cNum = m_JackpotRootGo.transform.childCount;
                    for (int i = jackpotLst.Length; i < cNum; i++)
                    {
                        m_JackpotRootGo.GetChild(i).gameObject.SetActive(false);
                    }
                }
                //Vertical.
                float widV = 0.0f;
                if (m_JackpotRootGoV != null && m_JackpotBtnPrefabGoV != null)
                {
                    widV = m_JackpotRootGoV.sizeDelta.x / jackpotLst.Length;
                    float preferredWidV = m_JackpotBtnPrefabGoV.GetComponent<RectTransform>().sizeDelta.x;
                    if (widV > preferredWidV)
                    {
                        widV = preferredWidV;
                    }
                    int cNum = m_JackpotRootGoV.transform.childCount;
                    for (int i = jackpotLst.Length; i < cNum; i++)
                    {
                        m_JackpotRootGoV.GetChild(i).gameObject.SetActive(false);
                    }
                }

                Vector2 sizeDelta;
                for (int i = 0; i < jackpotLst.Length; i++)
                {
                    //Horizontal.
                    if (m_JackpotRootGo != null && m_JackpotBtnPrefabGo != null)
                    {
                        int index = i;
                        // A button is created when the root has no child at this position or the
                        // slot is empty; otherwise the existing one is relabelled "R" plus the
                        // value and renamed for selection matching.
                        if (i >= m_JackpotRootGo.childCount || _jackpotButtons[i] == null)
                        {
                            _jackpotButtons[i] = CreateButtons(jackpotLst[i], m_JackpotBtnPrefabGo, m_JackpotRootGo, "R");
                        }
                        else
                        {
                            // The button name must be the jackpot value, because
                            // SetTabButtonStatusByIndex matches tabs by name.
                            _jackpotButtons[i].transform.GetComponentInChildren<Text>().text = "R" + jackpotLst[i].ToString();
                            _jackpotButtons[i].gameObject.name = jackpotLst[i].ToString();
                            _jackpotButtons[i].gameObject.SetActive(true);
                        }
                        // The captured copy of i keeps each lambda bound to its own jackpot value
                        // rather than the loop's final index.
                        _jackpotButtons[i].onClick.AddListener(() =>
                        {
                            HandleJackpotButtonClick(jackpotLst[index]);
                        });
                    }
                    sizeDelta = _jackpotButtons[i].GetComponent<RectTransform>().sizeDelta;
                    sizeDelta.x = wid;
                    _jackpotButtons[i].GetComponent<RectTransform>().sizeDelta = sizeDelta;
                    //Vertical.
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
                        _jackpotButtonsV[i].onClick.AddListener(() =>
                        {
                            HandleJackpotButtonClick(jackpotLst[index]);
                        });
                    }
                    if (_jackpotButtonsV[i] != null)
                    {
                        sizeDelta = _jackpotButtonsV[i].GetComponent<RectTransform>().sizeDelta;
                        sizeDelta.x = widV;
                        _jackpotButtonsV[i].GetComponent<RectTransform>().sizeDelta = sizeDelta;
                    }
                }
            }
        }

        /// <summary>
        /// 设置房间类型按钮显示.
        /// </summary>
        /// <param name="typeLst"></param>
        private void SetRoomtypeButtonShow(int[] typeLst)
        {
            if (typeLst == null)
            {
                return;
            }
            if (typeLst != null)
            {
                // Same growth rule as the jackpot arrays: created at the first length, then
                // enlarged together with their existing buttons kept.
                if (_roomTypeButtons == null)
                {
                    _roomTypeButtons = new Button[typeLst.Length];
                }
                if (_roomTypeButtonsV == null)
                {
                    _roomTypeButtonsV = new Button[typeLst.Length];
                }
                if (_roomTypeButtons.Length < typeLst.Length)
                {
                    Button[] newArr = new Button[typeLst.Length];
                    Array.Copy(_roomTypeButtons, newArr, _roomTypeButtons.Length);
                    _roomTypeButtons = newArr;
                    newArr = new Button[typeLst.Length];
                    Array.Copy(_roomTypeButtonsV, newArr, _roomTypeButtonsV.Length);
                    _roomTypeButtonsV = newArr;
                }
                //Adapted.
                float hei = 0.0f;
                if (m_RoomTypeRootGo != null && m_RoomTypeBtnPrefabGo != null)
                {
                    // Horizontal type tabs are stacked, sharing the root height, each capped at
                    // the prefab's height.
                    hei = m_RoomTypeRootGo.sizeDelta.y / typeLst.Length;
                    float preferredHei = m_RoomTypeBtnPrefabGo.GetComponent<RectTransform>().sizeDelta.y;
                    if (hei > preferredHei)
                    {
                        hei = preferredHei;
                    }
                }
                float heiV = 0.0f;
                if (m_RoomTypeRootGoV != null && m_RoomTypeBtnPrefabGoV != null)
                {
                    // Vertical type tabs sit side by side, so they share the root width, each
                    // capped at the prefab's width.
                    heiV = m_RoomTypeRootGoV.sizeDelta.x / typeLst.Length;
                    float preferredHeiV = m_RoomTypeBtnPrefabGoV.GetComponent<RectTransform>().sizeDelta.x;
                    if (heiV > preferredHeiV)
                    {
                        heiV = preferredHeiV;
                    }
                }

                Vector2 sizeDelta;
                for (int i = 0; i < typeLst.Length; i++)
                {
                    int index = i;//If use i in lambda, then incorrect.
                    // Buttons are created only when the layout's root and prefab are assigned; an
                    // existing button is reused in place.
                    if (_roomTypeButtons[i] == null)
                    {
                        if (m_RoomTypeRootGo != null && m_RoomTypeBtnPrefabGo != null)
                        {
                            _roomTypeButtons[i] = CreateButtons(typeLst[i], m_RoomTypeBtnPrefabGo, m_RoomTypeRootGo, "x");
                            _roomTypeButtons[i].onClick.AddListener(() =>
                            {
                                HandleRoomTypeButtonClick(typeLst[index]);
                            });
                        }
                    }
                    else
                    {
                        // Renames only when the tab's value changed. Listeners are always rewired,
                        // so each tab keeps a single one.
                        if (!_roomTypeButtons[i].gameObject.name.Equals(typeLst[i].ToString()))
                        {
                            _roomTypeButtons[i].gameObject.name = typeLst[i].ToString();
                            _roomTypeButtons[i].transform.GetComponentInChildren<Text>().text = "x" + typeLst[i].ToString();
                            _roomTypeButtons[i].gameObject.SetActive(true);
                        }
                        _roomTypeButtons[i].onClick.RemoveAllListeners();
                        _roomTypeButtons[i].onClick.AddListener(() =>
                        {
                            HandleRoomTypeButtonClick(typeLst[index]);
                        });
                    }
                    // Height is applied on every call, so a change in tab count resizes reused
                    // buttons too.
                    sizeDelta = _roomTypeButtons[i].GetComponent<RectTransform>().sizeDelta;
                    sizeDelta.y = hei;
                    _roomTypeButtons[i].GetComponent<RectTransform>().sizeDelta = sizeDelta;

                    //Load vertical.
                    if (_roomTypeButtonsV[i] == null)
                    {
                        if (m_RoomTypeRootGoV != null && m_RoomTypeBtnPrefabGoV != null)
                        {
                            _roomTypeButtonsV[i] = CreateButtons(typeLst[i], m_RoomTypeBtnPrefabGoV, m_RoomTypeRootGoV, "x");
                            _roomTypeButtonsV[i].onClick.AddListener(() =>
                            {
                                HandleRoomTypeButtonClick(typeLst[index]);
                            });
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
                        _roomTypeButtonsV[i].onClick.AddListener(() =>
                        {
                            HandleRoomTypeButtonClick(typeLst[index]);
                        });
                    }
                    if (_roomTypeButtonsV[i] != null)
                    {
                        sizeDelta = _roomTypeButtonsV[i].GetComponent<RectTransform>().sizeDelta;
                        sizeDelta.x = heiV;
                        _roomTypeButtonsV[i].GetComponent<RectTransform>().sizeDelta = sizeDelta;
                    }
                }
            }
        }
        /// <summary>
        /// 创建按钮.
        /// </summary>
        private Button CreateButtons(int typeCount, GameObject prefab, RectTransform root, string preStr)
        {
            try
            {
                // The clone is parented under the root, so it joins the root's child order after
                // existing children.
                GameObject go = GameObject.Instantiate(prefab, root);
                go.transform.GetComponentInChildren<Text>().text = preStr + typeCount.ToString();
                // The name carries the raw value, which selection matching and renaming compare
                // against.
                go.name = typeCount.ToString();
                go.SetActive(true);

                // The prefab needs a Button component and a Text child for this to succeed.
                return go.GetComponent<Button>();
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and null is returned, leaving the caller's
                // slot empty.
                Debug.LogError("Create button error." + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// 设置按钮选项卡是否显示，并相应显示颜色.
        /// </summary>
        /// <param name="targetBtn"></param>
        /// <param name="isShow"></param>
        private void SetTabButtonStatus(Button targetBtn, bool isShow)
        {
            try
            {
                // The button needs a child named "image_select_on" as the selection marker and a
                // Text child; if either is missing the error is logged below.
                if (targetBtn != null)
                {
                    (targetBtn.transform.Find("image_select_on")).gameObject.SetActive(isShow);
                    // Selected tabs use the on colour and the rest use the off colour.
                    targetBtn.transform.GetComponentInChildren<Text>().color = isShow ? m_TabBtnTextOnColor : m_TabBtnTextOffColor;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Set tab button error! " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// 根据选项卡查询房间列表.
        /// </summary>
        private void SendQueryRoomListBySeletTab()
        {
            // Before querying, the jackpot is checked against the last reply's list for the
            // current room type.
            if (_jackpotLst != null)
            {
                for (int i = 0; i < _jackpotLst.Length; i++)
                {
                    // The first entry whose roomType matches decides; if no entry matches, both
                    // indexes are sent unchanged.
                    if (_jackpotLst[i].roomType == _iRoomTypeIndex)
                    {
                        if (_jackpotLst[i].jackpotList != null)
                        {
                            // Falls back to the type's first jackpot when the current one is not
                            // listed, which requires the list to be non-empty. For example, with
                            // [10, 20, 30] and a current value of -1, jackpot 10 is sent.
                            int firstJp = _jackpotLst[i].jackpotList[0];
                            for (int j = 0; j < _jackpotLst[i].jackpotList.Length; j++)
                            {
                                if (_jackpotLst[i].jackpotList[j] == _iJackpotIndex)
                                {
                                    firstJp = _jackpotLst[i].jackpotList[j];
                                    break;
                                }
                            }
                            // The validated jackpot is stored, so the tab highlight and the next
                            // poll use it.
                            _iJackpotIndex = firstJp;
                        }
                        break;
                    }
                }
            }
            else
            {
                // With no reply yet, the query uses type 0 and jackpot 0.
                _iRoomTypeIndex = 0;
                _iJackpotIndex = 0;
            }
            // Type and jackpot travel as one number, type × 1000 + jackpot, so type 2 with jackpot
            // 10 sends 2010; the reply is decoded the same way, which needs a jackpot below 1000
            // to round-trip.
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(UIRoomSlotMachine.GameDragonId, _iRoomTypeIndex * 1000 + _iJackpotIndex);
        }

        /// <summary>
        /// 发送大厅文本.
        /// </summary>
        private void SendLobbyWordRequest()
        {
            // Builds the lobby-text subscription request; the reply is not handled in this class.
            ClientProto.CS_SUBS_LOBBY_WORD_7POKER data = new ClientProto.CS_SUBS_LOBBY_WORD_7POKER();
            data.cmd = (int)ClientProto.command.CMD_LOBBY_WORD_DRAGONS5;
            // JsonUtility serialises the request's public fields into the message sent over the
            // network.
            string message = JsonUtility.ToJson(data);
            NetworkManager.Send(message, false);
        }

        #region Event & Msg callback.

        /// <summary>
        /// Handles the room-list reply. It resets the order first, then decodes the tabs, rebuilds
        /// the tab buttons, updates the jackpots and reloads the rooms.
        /// </summary>
        private void HandleQueryRoomListEvent(int iEventID, object args)
        {
            //Init data.
            EventArgs_QueryRoomList_Game17 param = (EventArgs_QueryRoomList_Game17)args;
            // args must be an EventArgs_QueryRoomList_Game17, or the cast above throws.
            SC_SUBS_QUERY_ROOMLIST res = param.mQueryRoomListRes;

            // Called before InitData, so the reloaded list is sorted by ascending room number.
            SetSortArrowToDefault();

            //Room type.
            _iRoomTypeIndex = res.roomType / 1000;
            // Splits the echoed code back into its parts: 2010 gives type 2 and jackpot 10, and
            // these replace the locally selected tabs.
            _iJackpotIndex = res.roomType - _iRoomTypeIndex * 1000;

            // index is the position of the current type in roomTypeList and stays 0 when the type
            // is not found.
            int index = 0;
            if (res.roomTypeList != null)
            {
                SetRoomtypeButtonShow(res.roomTypeList);
                for (int i = 0; i < res.roomTypeList.Length; i++)
                {
                    if (res.roomTypeList[i] == _iRoomTypeIndex)
                    {
                        index = i;
                        break;
                    }
                }
            }
            // jackpotRoomType is read by the same position as roomTypeList, and it is stored only
            // when it reaches that position.
            if (res.jackpotRoomType != null && res.jackpotRoomType.Length > index)
            {
                _jackpotLst = res.jackpotRoomType;
                // Rebuilds the jackpot tabs for the current room type's jackpot list.
                SetJackpotButtonShow(res.jackpotRoomType[index].jackpotList);
            }
            SetTabButtonStatusByIndex();

            //Set grand & major value.
            SetGrandValue(res.GrandScore);
            SetMajorValue(res.MajorScore);
            // Clears any search text so the tab state matches the full list that InitData loads
            // next.
            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.text = string.Empty;
            }
            if (m_TableIdSearchInputFieldV != null)
            {
                m_TableIdSearchInputFieldV.text = string.Empty;
            }
            // Replaces both room lists and redraws them, now sorted by room number.
            InitData(res.roomList);
            // Chips come from the reply's showJetton as given, without the division by 100 used in
            // OnEnable.
            m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(param.mQueryRoomListRes.showJetton);
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(param.mQueryRoomListRes.showJetton);
            }

            // Tells other listeners that the room-list refresh is finished.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_FINISH, null);

            // A non-empty message from the server is shown in the tips page for 2 seconds.
            if (!string.IsNullOrEmpty(res.willShowMessage))
            {
                GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (go != null)
                {
                    UITipsPage tipsPage = go.GetComponent<UITipsPage>();
                    if (tipsPage)
                    {
                        tipsPage.OpenTipsPage(res.willShowMessage, 2.0f);
                    }
                }
            }
        }

        #endregion
    }
}
