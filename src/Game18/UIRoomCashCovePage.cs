/*
 * Shows and refreshes a lobby room list in two mirrored layouts, horizontal and vertical, and
 * keeps their controls, scroll positions, sort arrows and search fields in step. On enable it
 * subscribes to room-list replies, asks the lobby for rooms of the selected type, and re-asks on a
 * timer. Each reply rebuilds the room-type tabs and jackpot buttons and fills a full room list.
 * From the full list it derives a filtered, sorted list to display. A small fixed pool of row
 * views per layout is rotated and rebound as the user scrolls, so only the visible window of rows
 * is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;
using CashCoveProto;

namespace Game18
{
    internal sealed class UIRoomCashCovePage : MonoBehaviour
    {
        [Header("Horizontal")]
        [Space(10)]
        [SerializeField]
        private Text m_PlayerChipsText;
        [SerializeField]
        private Button m_BankButton;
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
        private GameObject m_RoomTypeBtnPrefabGo;
        [SerializeField]
        private RectTransform m_RoomTypeRootGo;
        [SerializeField]
        private GameObject m_JackpotBtnPrefabGo;
        [SerializeField]
        private RectTransform m_JackpotRootGo;
        [SerializeField]
        private ScrollRect m_ScrollRect;
        /// <summary>
        /// Pool of row views for the horizontal layout. RefreshScrollShow reads element 0 for the
        /// row height, so the array must hold at least one item. UpdateRoomView rotates and rebinds
        /// these as the user scrolls.
        /// </summary>
        [SerializeField]
        private UIRoomCashCovePageItem[] m_DataItems;
        [SerializeField]
        private Color m_TabBtnTextOnColor = Color.white;
        [SerializeField]
        private Color m_TabBtnTextOffColor = Color.gray;
        [Header("Vertical")]
        [Space(10)]
        [SerializeField]
        private Text m_PlayerChipsTextV;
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
        private GameObject m_RoomTypeBtnPrefabGoV;
        [SerializeField]
        private RectTransform m_RoomTypeRootGoV;
        [SerializeField]
        private GameObject m_JackpotBtnPrefabGoV;
        [SerializeField]
        private RectTransform m_JackpotRootGoV;
        [SerializeField]
        private ScrollRect m_ScrollRectV;
        /// <summary>
        /// Pool of row views for the vertical layout. It may be left unassigned, in which case
        /// InitData builds an empty list from it.
        /// </summary>
        [SerializeField]
        private UIRoomCashCovePageItem[] m_DataItemsV;
        #region 切换横竖屏
        /// <summary>
        /// Source of the orientation-change event. It is subscribed in Start and unsubscribed in
        /// OnDestroy, so the handler stays bound while the object is disabled.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_UIWhirlScp;
        #endregion

        /// <summary>
        /// Rows actually displayed: the full list after the table-id filter and the current sort.
        /// HandleTableSearchInputField may replace this list object rather than just clear it.
        /// </summary>
        private List<RoomInfo> _roomInfoShowLst;
        /// <summary>
        /// Every room from the last reply, kept in server order. The filter rebuilds the displayed
        /// list from this one.
        /// </summary>
        private List<RoomInfo> _roomInfobothLst;
        /// <summary>
        /// Working copies of the two row pools. Their order is rotated in place during scrolling,
        /// so element 0 is always the item bound to the first visible row.
        /// </summary>
        private List<UIRoomCashCovePageItem> _roomInfoItemLst;
        private List<UIRoomCashCovePageItem> _roomInfoItemLstV;
        /// <summary>
        /// Guards in UpdateRoomView compare the computed first row with these values. Both are set
        /// to -1 on every refresh.
        /// </summary>
        private int _iCurIndex = -1;
        private int _iCurIndexV = -1;
        /// <summary>
        /// Number of displayed rows. Together with the row height it sizes the scroll content, and
        /// it bounds the first-row clamp.
        /// </summary>
        private int _iTotalIndex = -1;
        private Tweener _grandTextJumpTw = null;
        private Tweener _majorTextJumpTw = null;
        private bool _mustUpdate = false;

        /// <summary>
        /// Sort modes for the displayed rows. None means no sort is applied. SortShowDatalst orders
        /// only the four number and name values; any other value leaves each comparison at 0.
        /// </summary>
        internal enum enButtonSort
        {
            None,
            NumRaise,
            NumDecline,
            NameRaise,
            NameDecline,
            MinorRaise,
            MinorDecline,
            MiniRaise,
            MiniDecline
        }
        internal enum enImageTextColor
        {
            Blue,
            Pink,
            Red,
            Green
        }

        /// <summary>
        /// The sort already applied to the displayed list (_curSortStatus) and the one requested by
        /// the sort buttons (_willSortStatus). SortByCurrentStatus sorts only when they differ, so
        /// setting _curSortStatus to None forces the next refresh to sort again.
        /// </summary>
        private enButtonSort _curSortStatus;
        private enButtonSort _willSortStatus = enButtonSort.NumRaise;
        private Button[] _roomTypeButtons;
        private Button[] _roomTypeButtonsV;
        private Button[] _jackpotButtons;
        private Button[] _jackpotButtonsV;
        private RoomTyJackPot[] _jackpotLst;

        /// <summary>
        /// Room type sent with each query. It starts at -1 and is overwritten by the type the
        /// server reports back. Tab buttons are matched to it by their GameObject name.
        /// </summary>
        private int _iRoomTypeIndex = -1;
        /// <summary>
        /// Time at which Update sends the next automatic query. The value -1 keeps polling off
        /// until OnEnable sets a real time.
        /// </summary>
        private float _nextQueryRoomList = -1f;


        private void Start()
        {
            // The rotation helper is optional; without it the two layouts are never
            // re-synchronised on orientation change.
            if (m_UIWhirlScp !=null)
            {
                m_UIWhirlScp.onWhirlChange += OnWhirlChangeEvent;
            }
        }
        /// <summary>
        /// 切换横竖屏事件
        /// </summary>
        /// <param name="tp"></param>
        private void OnWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            // Both scroll views are needed, since each branch copies the position of one into the
            // other.
            if (m_ScrollRect == null || m_ScrollRectV == null) {
                return;
            }

            if (tp == UIWhirlScp.enForwardType.Horizontal)
            {
                // Copying the normalized position first makes the newly shown layout open at the
                // same relative place in the list before its rows are rebound.
                m_ScrollRect.normalizedPosition =m_ScrollRectV.normalizedPosition;
                UpdateRoomView(m_ScrollRect.normalizedPosition);
            }
            else if (tp == UIWhirlScp.enForwardType.Vertical)
            {
                m_ScrollRectV.normalizedPosition = m_ScrollRect.normalizedPosition;
                UpdateRoomViewV(m_ScrollRectV.normalizedPosition);
            }
        }
        private void OnEnable()
        {
            // Listeners are attached before any data work, so the sort, refresh and search
            // controls respond as soon as the page is visible.
            AddListener();

            // Passing null builds the lists and the item pools on the first enable and leaves the
            // room lists empty. RefreshScrollShow, which runs inside it, relies on the pools
            // existing.
            InitData(null);
            // Both sort states are set to None so the empty list is not sorted and the arrows'
            // state is not applied until a reply arrives.
            _curSortStatus = enButtonSort.None;
            _willSortStatus = enButtonSort.None;
            ClearScrollShow();

            // Highlights whichever tab matches the remembered room type, then asks for rooms of
            // that type. Reply handling is subscribed just below; the page still gets the reply if
            // it arrives on a later frame.
            SetTabButtonStatusByIndex();
            SendQueryRoomListBySeletTab();

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME18, HandleQueryRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleMessageboxEvent);

            // Starts the polling timer that Update checks each frame.
            _nextQueryRoomList = Time.time + UIGame18Config._ROOM_LIST_QUERY_CD_;
            // The account coin value is divided by 100 with integer division before formatting;
            // for example 123456 becomes 1234.
            m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100L);
            if (m_PlayerChipsTextV != null) {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100L);
            }
            SendLobbyWordRequest();
        }
        private void OnDisable()
        {
            // GetInstanceWithoutCreate is checked first so that disabling during shutdown does not
            // create a new notifier just to unsubscribe from it.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME18, HandleQueryRoomListEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleMessageboxEvent);
            }

            RemoveListener();
        }

        private void Update()
        {
            // Polls only after OnEnable has set a real time. Each poll pushes the next one a full
            // interval ahead, measured from the frame it fired rather than the previous deadline.
            if (_nextQueryRoomList < Time.time && _nextQueryRoomList != -1f)
            {
                _nextQueryRoomList = Time.time + UIGame18Config._ROOM_LIST_QUERY_CD_;
                SendQueryRoomListBySeletTab();
            }
        }

        private void OnDestroy()
        {
            if (m_UIWhirlScp != null)
            {
                m_UIWhirlScp.onWhirlChange -= OnWhirlChangeEvent;
            }
        }

        /// <summary>
        /// Builds the working lists on first use, then replaces the room data. Each server RoomUnit
        /// is copied into a RoomInfo, stored in the full list, and mirrored into the displayed
        /// list. Finally the scroll views are refreshed. A null array leaves both lists empty,
        /// which is how OnEnable clears the page.
        /// </summary>
        private void InitData(SuperDragonProto.RoomUnit[] roomLst)
        {
            if(_roomInfoShowLst == null)
            {
                _roomInfoShowLst = new List<RoomInfo>();
            }

            if(_roomInfobothLst == null) {
                _roomInfobothLst = new List<RoomInfo>();
            }

            // The pools are copied from the serialized arrays only once. After that, scrolling
            // reorders these lists and the arrays keep their inspector order.
            if(_roomInfoItemLst == null)
            {
                _roomInfoItemLst = new List<UIRoomCashCovePageItem>();
                for(int i = 0; i < m_DataItems.Length; i++)
                {
                    _roomInfoItemLst.Add(m_DataItems[i]);
                }
            }

            if (_roomInfoItemLstV == null)
            {
                _roomInfoItemLstV = new List<UIRoomCashCovePageItem>();
                if (m_DataItemsV != null) {
                    for (int i = 0; i < m_DataItemsV.Length; i++) {
                        _roomInfoItemLstV.Add(m_DataItemsV[i]);
                    }
                }
            }
            // Both lists are cleared before refilling, so calling this again with a new reply does
            // not duplicate rooms.
            _roomInfoShowLst.Clear();
            _roomInfobothLst.Clear();
            if (roomLst != null)
            {
                for (int i = 0; i < roomLst.Length; i++)
                {
                    RoomInfo info = new RoomInfo();
                    info.roomId = roomLst[i].roomId;
                    info.nickname = roomLst[i].playerName;
                    info.isCanPlay = roomLst[i].bIsCanPlay;
                    _roomInfobothLst.Add(info);
                }
            }
            // The displayed list holds the same RoomInfo objects as the full list, so filtering
            // and sorting only reorder references.
            _roomInfobothLst.ForEach(x => {
                _roomInfoShowLst.Add(x);
            });

            RefreshScrollShow();
        }

        /// <summary>
        /// Binds every control of both layouts to the same handlers, so a click in either
        /// orientation has one effect. Controls left unassigned in the inspector are skipped.
        /// </summary>
        private void AddListener()
        {
            if(m_BankButton != null)
            {
                m_BankButton.onClick.AddListener(HandleBankButtonClick);
            }
            if(m_BankButtonV != null) {
                m_BankButtonV.onClick.AddListener(HandleBankButtonClick);
            }
            if (m_HomeButton != null)
            {
                m_HomeButton.onClick.AddListener(HandleHomeButtonClick);
            }
            if (m_HomeButtonV != null) {
                m_HomeButtonV.onClick.AddListener(HandleHomeButtonClick);
            }

            if (m_TranButton != null)
            {
                // The transaction handler belongs to the slot-machine instance. RemoveListener
                // clears these two buttons with RemoveAllListeners rather than removing this
                // delegate.
                m_TranButton.onClick.AddListener(UIRoomSlotMachine.GetInstance().OpenTranscationPage);
            }
            if (m_TranButtonV != null) {
                m_TranButtonV.onClick.AddListener(UIRoomSlotMachine.GetInstance().OpenTranscationPage);
            }
            if (m_ScrollRect != null)
            {
                // Scrolling either view rebinds its own row pool. OnWhirlChangeEvent handles the
                // cross-layout sync.
                m_ScrollRect.onValueChanged.AddListener(UpdateRoomView);
            }
            if (m_ScrollRectV != null) {
                m_ScrollRectV.onValueChanged.AddListener(UpdateRoomViewV);
            }
            if (m_SortNoButton != null)
            {
                m_SortNoButton.onClick.AddListener(HandleSortNumButtonClick);
            }
            if (m_SortNoButtonV != null) {
                m_SortNoButtonV.onClick.AddListener(HandleSortNumButtonClick);
            }
            if (m_SortNameButton != null)
            {
                m_SortNameButton.onClick.AddListener(HandleSortNameButtonClick);
            }
            if (m_SortNameButtonV != null) {
                m_SortNameButtonV.onClick.AddListener(HandleSortNameButtonClick);
            }
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(HandleRefreshButtonClick);
            }
            if (m_RefreshButtonV != null) {
                m_RefreshButtonV.onClick.AddListener(HandleRefreshButtonClick);
            }
            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.onValueChanged.AddListener(HandleTableSearchInputField);
            }
            if(m_TableIdSearchInputFieldV != null) {
                m_TableIdSearchInputFieldV.onValueChanged.AddListener(HandleTableSearchInputField);
            }
        }

        /// <summary>
        /// Undoes AddListener for both layouts. It also strips every listener from the dynamically
        /// created room-type and jackpot buttons, which is why SetRoomtypeButtonShow and
        /// SetJackpotButtonShow bind their listeners again on each reply.
        /// </summary>
        private void RemoveListener()
        {
            if (m_BankButton != null)
            {
                m_BankButton.onClick.RemoveListener(HandleBankButtonClick);
            }
            if (m_BankButtonV != null) {
                m_BankButtonV.onClick.RemoveListener(HandleBankButtonClick);
            }
            if (m_HomeButton != null)
            {
                m_HomeButton.onClick.RemoveListener(HandleHomeButtonClick);
            }
            if (m_HomeButtonV != null) {
                m_HomeButtonV.onClick.RemoveListener(HandleHomeButtonClick);
            }

            if (m_TranButton != null)
            {
                m_TranButton.onClick.RemoveAllListeners();
            }
            if (m_TranButtonV != null) {
                m_TranButtonV.onClick.RemoveAllListeners();
            }

            if (m_ScrollRect != null)
            {
                m_ScrollRect.onValueChanged.RemoveListener(UpdateRoomView);
            }
            if(m_ScrollRectV != null) {
                m_ScrollRectV.onValueChanged.RemoveListener(UpdateRoomViewV);
            }
            if (m_SortNoButton != null)
            {
                m_SortNoButton.onClick.RemoveListener(HandleSortNumButtonClick);
            }
            if (m_SortNoButtonV != null) {
                m_SortNoButtonV.onClick.RemoveListener(HandleSortNumButtonClick);
            }
            if (m_SortNameButton != null)
            {
                m_SortNameButton.onClick.RemoveListener(HandleSortNameButtonClick);
            }
            if (m_SortNameButtonV != null) {
                m_SortNameButtonV.onClick.RemoveListener(HandleSortNameButtonClick);
            }
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.RemoveListener(HandleRefreshButtonClick);
            }
            if (m_RefreshButtonV != null) {
                m_RefreshButtonV.onClick.RemoveListener(HandleRefreshButtonClick);
            }
            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.onValueChanged.RemoveListener(HandleTableSearchInputField);
            }
            if (m_TableIdSearchInputFieldV != null) {
                m_TableIdSearchInputFieldV.onValueChanged.RemoveListener(HandleTableSearchInputField);
            }

            if(_roomTypeButtons != null)
            {
                for(int i = _roomTypeButtons.Length - 1; i >= 0; i--)
                {
                    _roomTypeButtons[i].onClick.RemoveAllListeners();
                }
            }
            if (_roomTypeButtonsV != null) {
                for (int i = _roomTypeButtonsV.Length - 1; i >= 0; i--) {
                    _roomTypeButtonsV[i].onClick.RemoveAllListeners();
                }
            }
            if (_jackpotButtons != null)
            {
                // The jackpot loops run from the end and stop at the first null slot. Slots past
                // that null are not visited.
                for (int i = _jackpotButtons.Length - 1; i >= 0 && _jackpotButtons[i] != null; i--)
                {
                    _jackpotButtons[i].onClick.RemoveAllListeners();
                }
            }
            if(_jackpotButtonsV != null) {
                for (int i = _jackpotButtonsV.Length - 1; i >= 0 && _jackpotButtonsV[i] != null; i--) {
                    _jackpotButtonsV[i].onClick.RemoveAllListeners();
                }
            }
        }

        private void HandleBankButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            UIGame18Config.OpenBankPage(false);
        }

        private void HandleHomeButtonClick()
        {
            if(UIRoomSlotMachine.GetInstance())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
                UIRoomSlotMachine.GetInstance().BackToGameList();
            }
        }

        /// <summary>
        /// Toggles the number-sort arrow and requests the matching order. A rotation x of 1 is what
        /// Quaternion.Euler(180, 0, 0) produces. So an unflipped arrow flips and asks for
        /// descending ids, and a flipped one resets and asks for ascending ids. The vertical arrow
        /// copies the result, and the refresh re-sorts because the requested state now differs from
        /// the applied one.
        /// </summary>
        private void HandleSortNumButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            Transform trans = m_SortNoButton.transform.GetChild(0).GetChild(0);
            if(trans.localRotation.x != 1.0f)
            {
                trans.localRotation = Quaternion.Euler(180f, 0f, 0f);
                _willSortStatus = enButtonSort.NumDecline;
            }
            else
            {
                trans.localRotation = Quaternion.Euler(0f, 0f, 0f);
                _willSortStatus = enButtonSort.NumRaise;
            }
            if (m_SortNoButtonV != null) {
                m_SortNoButtonV.transform.GetChild(0).GetChild(0).localRotation = trans.localRotation;
            }

            RefreshScrollShow();
        }

        /// <summary>
        /// Same toggle as the number sort, applied to the name arrow and the name sort modes. The
        /// number arrow is not reset here, so both arrows can show flipped at once.
        /// </summary>
        private void HandleSortNameButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            Transform trans = m_SortNameButton.transform.GetChild(0).GetChild(0);
            if (trans.localRotation.x != 1.0f)
            {
                trans.localRotation = Quaternion.Euler(180f, 0f, 0f);
                _willSortStatus = enButtonSort.NameDecline;
            }
            else
            {
                trans.localRotation = Quaternion.Euler(0f, 0f, 0f);
                _willSortStatus = enButtonSort.NameRaise;
            }

            if(m_SortNameButtonV != null) {
                m_SortNameButtonV.transform.GetChild(0).GetChild(0).localRotation = trans.localRotation;
            }

            RefreshScrollShow();
        }

        /// <summary>
        /// Empties the rows at once, clears both search fields, and resets arrows and sort to
        /// ascending ids before querying again. The list stays empty until the reply's InitData
        /// fills it.
        /// </summary>
        private void HandleRefreshButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            ClearScrollShow();

            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.text = string.Empty;
            }
            if(m_TableIdSearchInputFieldV != null) {
                m_TableIdSearchInputFieldV.text = string.Empty;
            }


            SetSortArrowToDefault();
            SendQueryRoomListBySeletTab();
        }

        /// <summary>
        /// Remembers the chosen type before highlighting tabs and querying, so both use the new
        /// value. The server's reply then overwrites it with the type it actually returned.
        /// </summary>
        private void HandleRoomTypeButtonClick(int roomType)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            _iRoomTypeIndex = roomType;
            SetTabButtonStatusByIndex();
            ClearScrollShow();
            SendQueryRoomListBySeletTab();
        }

        private void HandleJackpotButtonClick(int jackpot)
        {

        }

        /// <summary>
        /// Filters by table id prefix over the full list. For example, "12" keeps rooms 12, 120 and
        /// 1234 but not 312. An empty value restores the full list. If the counts already match,
        /// nothing was filtered out, so it returns early and keeps the current order.
        /// </summary>
        private void HandleTableSearchInputField(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                if(_roomInfoShowLst.Count == _roomInfobothLst.Count)
                {
                    return;
                }
                else
                {
                    _roomInfoShowLst.Clear();
                    _roomInfobothLst.ForEach(x =>
                    {
                        _roomInfoShowLst.Add(x);
                    });
                }
            }
            else
            {
                // FindAll returns a new list, so after filtering the displayed list is a separate
                // object from the one built in InitData.
                _roomInfoShowLst = _roomInfobothLst.FindAll(x => x.roomId.ToString().StartsWith(value));
            }

            // Both branches rebuild the rows in server order, so the chosen sort has to run again.
            _curSortStatus = enButtonSort.None;
            RefreshScrollShow();
        }

        /// <summary>
        /// Empties only the displayed list; the full list is kept, so a later filter change can
        /// restore rows from it.
        /// </summary>
        private void ClearScrollShow()
        {
            if (_roomInfoShowLst != null)
            {
                _roomInfoShowLst.Clear();
            }
            
            RefreshScrollShow();
        }

        /// <summary>
        /// Resizes both scroll contents to fit the displayed rows and marks every pooled item as
        /// unbound with index -1. It then applies any pending sort and rebinds both layouts from
        /// their current positions. For example, 50 rows of height 120 give a content height of
        /// 6000. The -1 indices make the early-return checks in the view updaters fail, so every
        /// visible item is rebound.
        /// </summary>
        private void RefreshScrollShow()
        {
            int total = _roomInfoShowLst.Count;
            _iTotalIndex = total;
            // The row height is read from the first horizontal pool item, so every item in that
            // pool is assumed to share one height.
            m_ScrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, _roomInfoItemLst[0].GetComponent<RectTransform>().sizeDelta.y * _iTotalIndex);
            if (m_ScrollRectV != null) {
                m_ScrollRectV.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, _roomInfoItemLstV[0].GetComponent<RectTransform>().sizeDelta.y * _iTotalIndex);
            }
            _iCurIndex = -1;
            _iCurIndexV = -1;
            for (int i = 0; i < _roomInfoItemLst.Count; i++)
            {
                _roomInfoItemLst[i].Index = -1;
            }
            for (int i = 0; i < _roomInfoItemLstV.Count; i++) {
                _roomInfoItemLstV[i].Index = -1;
            }

            // The sort must run after the indices are reset and before rebinding, or the items
            // would show rows in the old order.
            SortByCurrentStatus();
            UpdateRoomView(m_ScrollRect.normalizedPosition);
            UpdateRoomViewV(m_ScrollRectV.normalizedPosition);
        }

        /// <summary>
        /// Skipping when both states match keeps repeated refreshes, such as scroll-driven ones,
        /// from re-sorting. List.Sort is not stable, so repeated sorts could reorder rows that
        /// compare equal.
        /// </summary>
        private void SortByCurrentStatus()
        {
            if(_curSortStatus != _willSortStatus)
            {
                _curSortStatus = _willSortStatus;
                SortShowDatalst(_curSortStatus);
            }
        }

        /// <summary>
        /// Maps the horizontal content's scroll offset to the first visible row, rotates the pool
        /// so element 0 is the item for that row, and binds consecutive rows to the following
        /// items. For example, 100 rows at height 120 give a content height of 12000; an offset of
        /// 3000 gives 0.25 and row 25. If item 0 held row 20, five items move from the front to the
        /// back, then items are bound to rows 25, 26, and so on, and items past the last row are
        /// hidden.
        /// </summary>
        private void UpdateRoomView(Vector2 v2)
        {
            if (v2.y < float.MinValue)
                return;
            if (1f - v2.y < float.MinValue)
                return;
            float scrollPosition = m_ScrollRect.content.localPosition.y / m_ScrollRect.content.sizeDelta.y;
            int curFirstIndex = (int)(_iTotalIndex * scrollPosition);

            if (curFirstIndex == _iCurIndex)
            {
                return;
            }

            // With more rows than pooled items, the first row is clamped to between 0 and total
            // minus 2. With fewer or equal rows every row fits, so binding starts at row 0. For
            // example, 3 rows and 8 items show rows 0 to 2 and hide items 3 to 7.
            if (_roomInfoShowLst.Count > _roomInfoItemLst.Count)
            {
                curFirstIndex = curFirstIndex < 0 ? 0 : curFirstIndex;
                curFirstIndex = curFirstIndex > _iTotalIndex - 2 ? _iTotalIndex - 2 : curFirstIndex;
            }
            else
            {
                curFirstIndex = 0;
            }

            int firstIndex = _roomInfoItemLst[0].Index;
            if (firstIndex == curFirstIndex && firstIndex != -1)
            {
                return;
            }

            // Scrolling up: the last item is moved to the front once per row of movement, so items
            // still on screen keep their rows.
            if (firstIndex > curFirstIndex)
            {
                int shiftCount = firstIndex - curFirstIndex;
                int i = _roomInfoItemLst.Count - 1;
                while (shiftCount > 0)
                {
                    var temp = _roomInfoItemLst[i];
                    _roomInfoItemLst.RemoveAt(i);
                    _roomInfoItemLst.Insert(0, temp);
                    shiftCount--;
                }
            }
            else if (firstIndex < curFirstIndex)
            {
                int shiftCount = curFirstIndex - firstIndex;
                int i = _roomInfoItemLst.Count - 1;
                while (shiftCount > 0)
                {
                    var temp = _roomInfoItemLst[0];
                    _roomInfoItemLst.Insert(_roomInfoItemLst.Count , temp);
                    _roomInfoItemLst.RemoveAt(0);
                    shiftCount--;
                }
            }

            // Rows are bound to items in pool order. An item is positioned and shown only when
            // SetData returns true. The row counter advances for every valid row, so the next item
            // always gets the next row.
            for (int j = 0; j < _roomInfoItemLst.Count; j++)
            {
                int rowIndex = curFirstIndex;
                if (0 <= rowIndex && rowIndex < _roomInfoShowLst.Count)
                {
                    if (_roomInfoItemLst[j].SetData(rowIndex, _roomInfoShowLst[rowIndex]))
                    {
                        _roomInfoItemLst[j].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -_roomInfoItemLst[j].GetComponent<RectTransform>().sizeDelta.y * curFirstIndex - 26f);
                        _roomInfoItemLst[j].gameObject.SetActive(true);
                    }
                    curFirstIndex++;
                }
                else
                {
                    _roomInfoItemLst[j].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Vertical twin of UpdateRoomView. Here the offset is read from the content's
        /// anchoredPosition, a zero-height content returns early instead of dividing by zero, and
        /// items are placed through localPosition with no extra offset.
        /// </summary>
        private void UpdateRoomViewV(Vector2 v2) {
            if (v2.y < 0)
                return;
            if (1f - v2.y < 0)
                return;
            if (m_ScrollRectV.content.sizeDelta.y == 0)
                return;
            float scrollPosition = m_ScrollRectV.content.anchoredPosition.y / m_ScrollRectV.content.sizeDelta.y;
            int curFirstIndex = (int)(_iTotalIndex * scrollPosition);

            if (curFirstIndex == _iCurIndexV) {
                return;
            }

            if (_roomInfoShowLst.Count > _roomInfoItemLstV.Count) {
                curFirstIndex = curFirstIndex < 0 ? 0 : curFirstIndex;
                curFirstIndex = curFirstIndex > _iTotalIndex - 2 ? _iTotalIndex - 2 : curFirstIndex;
            }
            else {
                curFirstIndex = 0;
            }

            int firstIndex = _roomInfoItemLstV[0].Index;
            if (firstIndex == curFirstIndex && firstIndex != -1) {
                return;
            }

            if (firstIndex > curFirstIndex) {
                int shiftCount = firstIndex - curFirstIndex;
                int i = _roomInfoItemLstV.Count - 1;
                while (shiftCount > 0) {
                    var temp = _roomInfoItemLstV[i];
                    _roomInfoItemLstV.RemoveAt(i);
                    _roomInfoItemLstV.Insert(0, temp);
                    shiftCount--;
                }
            }
            else if (firstIndex < curFirstIndex) {
                int shiftCount = curFirstIndex - firstIndex;
                int i = _roomInfoItemLstV.Count - 1;
                while (shiftCount > 0) {
                    var temp = _roomInfoItemLstV[0];
                    _roomInfoItemLstV.Insert(_roomInfoItemLstV.Count, temp);
                    _roomInfoItemLstV.RemoveAt(0);
                    shiftCount--;
                }
            }

            for (int j = 0; j < _roomInfoItemLstV.Count; j++) {
                int rowIndex = curFirstIndex;
                if (0 <= rowIndex && rowIndex < _roomInfoShowLst.Count) {
                    if (_roomInfoItemLstV[j].SetData(rowIndex, _roomInfoShowLst[rowIndex])) {
                        _roomInfoItemLstV[j].GetComponent<RectTransform>().localPosition = new Vector2(0f, -_roomInfoItemLstV[j].GetComponent<RectTransform>().sizeDelta.y * curFirstIndex );
                        _roomInfoItemLstV[j].gameObject.SetActive(true);
                    }
                    curFirstIndex++;
                }
                else {
                    _roomInfoItemLstV[j].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Puts every sort arrow in both layouts back to unrotated, requests ascending ids, and
        /// empties the rows. Clearing applies that sort to the empty list, which is why callers
        /// that repopulate set the applied state back to None. Any exception, such as a missing
        /// arrow child, is logged and stops the remaining steps.
        /// </summary>
        private void SetSortArrowToDefault()
        {
            try
            {
                Transform trans = m_SortNoButton.transform.GetChild(0).GetChild(0);
                trans.localRotation = Quaternion.Euler(0f, 0f, 0f);
                if (m_SortNoButtonV != null) {
                    m_SortNoButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0f, 0f, 0f);
                }

                trans = m_SortNameButton.transform.GetChild(0).GetChild(0);
                trans.localRotation = Quaternion.Euler(0f, 0f, 0f);
                if(m_SortNameButtonV != null) {
                    m_SortNameButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0f, 0f, 0f);
                }
                
                _willSortStatus = enButtonSort.NumRaise;
                ClearScrollShow();
            }
            catch(Exception e)
            {
                Debug.LogError("Error at refresh. " + e.Message);
            }
        }

        /// <summary>
        /// Sorts the displayed list in place with a comparison chosen by sortType. Ids use int
        /// CompareTo, and names use string CompareTo on nickname. The decline modes swap the
        /// operands to reverse the order.
        /// </summary>
        private void SortShowDatalst(enButtonSort sortType)
        {
            _roomInfoShowLst.Sort((x1, x2) =>
            {
                int result = 0;
                switch (sortType)
                {
                    case enButtonSort.None:
                        break;
                    case enButtonSort.NumRaise:
                        result = x1.roomId.CompareTo(x2.roomId);
                        break;
                    case enButtonSort.NumDecline:
                        result = x2.roomId.CompareTo(x1.roomId);
                        break;
                    case enButtonSort.NameRaise:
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
                            result = x1.nickname.CompareTo(x2.nickname);
                        }
                        break;
                    case enButtonSort.NameDecline:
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
        /// A tab counts as selected when its GameObject name equals the selected room type as text.
        /// SetRoomtypeButtonShow and CreateButtons name each tab after its type value.
        /// </summary>
        private void SetTabButtonStatusByIndex()
        {
            if(_roomTypeButtons !=null)
            {
                for (int i = 0; i < _roomTypeButtons.Length; i++)
                {
                    SetTabButtonStatus(_roomTypeButtons[i], _roomTypeButtons[i].name.Equals(_iRoomTypeIndex.ToString()));
                }
            }
            if (_roomTypeButtonsV != null) {
                for (int i = 0; i < _roomTypeButtonsV.Length; i++) {
                    SetTabButtonStatus(_roomTypeButtonsV[i], _roomTypeButtonsV[i].name.Equals(_iRoomTypeIndex.ToString()));
                }
            }
        }

        /// <summary>
        /// Lays out one jackpot button per value in both layouts. It reuses slots left from earlier
        /// replies and grows the arrays when the new list is longer, keeping existing buttons. It
        /// clears old listeners, hides root children past the new count, and sizes each button to
        /// an equal share of the root's width, capped at the prefab's width. Each new or reused
        /// button gets a click listener for its value.
        /// </summary>
        private void SetJackpotButtonShow(int[] jackpotLst)
        {
            if (jackpotLst == null)
            {
                return;
            }

            if(jackpotLst != null)
            {
                _jackpotButtons = _jackpotButtons == null ? new Button[jackpotLst.Length] : _jackpotButtons;
                _jackpotButtonsV = _jackpotButtonsV == null ? new Button[jackpotLst.Length] : _jackpotButtonsV;
                if (_jackpotButtons.Length < jackpotLst.Length) 
                {
                    Button[] temp = new Button[jackpotLst.Length];
                    Array.Copy(_jackpotButtons, temp, _jackpotButtons.Length);
                    _jackpotButtons = temp;
                    temp = new Button[jackpotLst.Length];
                    Array.Copy(_jackpotButtonsV, temp, _jackpotButtonsV.Length);
                    _jackpotButtonsV = temp;
                }

                for(int i = 0; i < _jackpotButtons.Length && _jackpotButtons[i] != null; i++)
                {
                    _jackpotButtons[i].onClick.RemoveAllListeners();
                }
                for (int i = 0; i < _jackpotButtons.Length && _jackpotButtonsV[i] != null; i++) {
                    _jackpotButtonsV[i].onClick.RemoveAllListeners();
                }

                float prefabWidth = 0f;
                float prefabWidthV = 0f;
                if(m_JackpotRootGo != null && m_JackpotBtnPrefabGo != null)
                {
                    // For example, a root 600 wide with 4 jackpots gives 150 each; with a prefab
                    // 120 wide, the width is capped at 120.
                    prefabWidth = m_JackpotRootGo.sizeDelta.x / jackpotLst.Length;
                    float tempWidth = m_JackpotBtnPrefabGo.GetComponent<RectTransform>().sizeDelta.x;
                    if(prefabWidth > tempWidth)
                    {
                        prefabWidth = tempWidth;
                    }

                    int rootLayoutCount = m_JackpotRootGo.transform.childCount;
                    for (int i = jackpotLst.Length; i < rootLayoutCount; i++)
                    {
                        m_JackpotRootGo.GetChild(i).gameObject.SetActive(false);
                    }
                }
                if (m_JackpotRootGoV != null && m_JackpotBtnPrefabGoV != null) {
                    prefabWidthV = m_JackpotRootGoV.sizeDelta.x / jackpotLst.Length;
                    float tempWidth = m_JackpotBtnPrefabGoV.GetComponent<RectTransform>().sizeDelta.x;
                    if (prefabWidthV > tempWidth) {
                        prefabWidthV = tempWidth;
                    }

                    int rootLayoutCount = m_JackpotRootGoV.transform.childCount;
                    for (int i = jackpotLst.Length; i < rootLayoutCount; i++) {
                        m_JackpotRootGoV.GetChild(i).gameObject.SetActive(false);
                    }
                }

                
                for (int i = 0; i < jackpotLst.Length; i++)
                {
                    if (m_JackpotRootGo != null && m_JackpotBtnPrefabGo != null)
                    {
                        // The loop index is copied into a local so each listener keeps its own
                        // slot. Capturing the loop variable directly would bind every button to
                        // the final value.
                        int index = i;
                        // A new button is made when the slot is empty or its index is past the
                        // root's current children. Otherwise the existing button is relabelled
                        // with "R" and the value, renamed to the value, and shown again.
                        if (i >= m_JackpotRootGo.childCount || _jackpotButtons[i] == null)
                        {
                            _jackpotButtons[i] = CreateButtons(jackpotLst[i], m_JackpotBtnPrefabGo, m_JackpotRootGo, "R");
                        }
                        else
                        {
                            _jackpotButtons[i].transform.GetComponentInChildren<Text>().text = "R"+jackpotLst[i].ToString();
                            _jackpotButtons[i].gameObject.name = jackpotLst[i].ToString();
                            _jackpotButtons[i].gameObject.SetActive(true);
                        }

                        _jackpotButtons[i].onClick.AddListener(() =>
                        {
                            HandleJackpotButtonClick(jackpotLst[index]);
                        });
                    }
                    RectTransform trans = _jackpotButtons[i].GetComponent<RectTransform>();
                    trans.sizeDelta = new Vector2(prefabWidth, trans.sizeDelta.y);

                    if (m_JackpotRootGoV != null && m_JackpotBtnPrefabGoV != null) {
                        int index = i;
                        if (i >= m_JackpotRootGoV.childCount || _jackpotButtonsV[i] == null) {
                            _jackpotButtonsV[i] = CreateButtons(jackpotLst[i], m_JackpotBtnPrefabGoV, m_JackpotRootGoV, "R");
                        }
                        else {
                            _jackpotButtonsV[i].transform.GetComponentInChildren<Text>().text = "R" + jackpotLst[i].ToString();
                            _jackpotButtonsV[i].gameObject.name = jackpotLst[i].ToString();
                            _jackpotButtonsV[i].gameObject.SetActive(true);
                        }

                        _jackpotButtonsV[i].onClick.AddListener(() => {
                            HandleJackpotButtonClick(jackpotLst[index]);
                        });
                    }
                    trans = _jackpotButtonsV[i].GetComponent<RectTransform>();
                    trans.sizeDelta = new Vector2(prefabWidthV, trans.sizeDelta.y);
                }
            }
        }

        /// <summary>
        /// Builds or updates the room-type tabs for both layouts from the reply's type list. The
        /// horizontal tabs share the root's height and the vertical tabs share its width, each
        /// capped at the prefab's size along that axis. Arrays grow like the jackpot ones, and each
        /// tab's name is set to its type so SetTabButtonStatusByIndex can highlight it.
        /// </summary>
        private void SetRoomtypeButtonShow(int[] typeLst)
        {
            if(typeLst == null)
            {
                return;
            }

            if(typeLst != null)
            {
                _roomTypeButtons = _roomTypeButtons == null ? new Button[typeLst.Length] : _roomTypeButtons;
                _roomTypeButtonsV = _roomTypeButtonsV == null ? new Button[typeLst.Length] : _roomTypeButtonsV;
                if (_roomTypeButtons.Length < typeLst.Length)
                {
                    Button[] temp = new Button[typeLst.Length];
                    Array.Copy(_roomTypeButtons, temp, _roomTypeButtons.Length);
                    _roomTypeButtons = temp;
                    temp = new Button[typeLst.Length];
                    Array.Copy(_roomTypeButtonsV, temp, _roomTypeButtonsV.Length);
                    _roomTypeButtonsV = temp;
                }
                float prefabWidth = 0f;
                float prefabWidthV = 0f;
                if (m_RoomTypeRootGo != null && m_RoomTypeBtnPrefabGo != null)
                {
                    // For example, a horizontal root 500 high with 5 types gives each tab a height
                    // of 100, unless the prefab is shorter, in which case the prefab's height is
                    // used.
                    prefabWidth = m_RoomTypeRootGo.sizeDelta.y / typeLst.Length;
                    float tempWidth = m_RoomTypeBtnPrefabGo.GetComponent<RectTransform>().sizeDelta.y;
                    if (prefabWidth > tempWidth)
                    {
                        prefabWidth = tempWidth;
                    }
                }
                if (m_RoomTypeRootGoV != null && m_RoomTypeBtnPrefabGoV != null) {
                    prefabWidthV = m_RoomTypeRootGoV.sizeDelta.x / typeLst.Length;
                    float tempWidth = m_RoomTypeBtnPrefabGoV.GetComponent<RectTransform>().sizeDelta.x;
                    if (prefabWidthV > tempWidth) {
                        prefabWidthV = tempWidth;
                    }
                }


                for (int i = 0; i < typeLst.Length; i++)
                {
                    int index = i;
                    // An empty slot gets a freshly created tab with its listener. If either the
                    // root or the prefab is missing, the slot stays null.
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
                        // Relabelling happens only when the type at this slot changes. The listener
                        // is always rebound, since RemoveListener clears it on disable.
                        if(!_roomTypeButtons[i].gameObject.name.Equals(typeLst[i].ToString()))
                        {
                            _roomTypeButtons[i].gameObject.name = typeLst[i].ToString();
                            _roomTypeButtons[i].transform.GetComponentInChildren<Text>().text = "x"+ typeLst[i].ToString();
                            _roomTypeButtons[i].gameObject.SetActive(true);
                        }
                        _roomTypeButtons[i].onClick.RemoveAllListeners();
                        _roomTypeButtons[i].onClick.AddListener(() =>
                        {
                            HandleRoomTypeButtonClick(typeLst[index]);
                        });
                    }
                    RectTransform trans = _roomTypeButtons[i].GetComponent<RectTransform>();
                    trans.sizeDelta = new Vector2(trans.sizeDelta.x,prefabWidth);

                    if (_roomTypeButtonsV[i] == null) {
                        if (m_RoomTypeRootGoV != null && m_RoomTypeBtnPrefabGoV != null) {
                            _roomTypeButtonsV[i] = CreateButtons(typeLst[i], m_RoomTypeBtnPrefabGoV, m_RoomTypeRootGoV, "x");
                            _roomTypeButtonsV[i].onClick.AddListener(() => {
                                HandleRoomTypeButtonClick(typeLst[index]);
                            });
                        }

                    }
                    else {
                        if (!_roomTypeButtonsV[i].gameObject.name.Equals(typeLst[i].ToString())) {
                            _roomTypeButtonsV[i].gameObject.name = typeLst[i].ToString();
                            _roomTypeButtonsV[i].transform.GetComponentInChildren<Text>().text = "x" + typeLst[i].ToString();
                            _roomTypeButtonsV[i].gameObject.SetActive(true);
                        }
                        _roomTypeButtonsV[i].onClick.RemoveAllListeners();
                        _roomTypeButtonsV[i].onClick.AddListener(() => {
                            HandleRoomTypeButtonClick(typeLst[index]);
                        });
                    }
                    trans = _roomTypeButtonsV[i].GetComponent<RectTransform>();
                    trans.sizeDelta = new Vector2(prefabWidthV, trans.sizeDelta.y);
                }
            }
        }

        /// <summary>
        /// Instantiates the prefab under the root and labels its first child Text with the prefix
        /// followed by the number. The GameObject is named with the bare number, which is the value
        /// the tab and jackpot code compare against. Returns the Button component, or logs and
        /// returns null if any step throws.
        /// </summary>
        private Button CreateButtons(int typeCount, GameObject prefab, RectTransform root, string preStr)
        {
            try
            {
                GameObject temp = Instantiate(prefab, root);
                temp.transform.GetComponentInChildren<Text>().text = preStr+typeCount.ToString();
                temp.gameObject.name = typeCount.ToString();
                temp.SetActive(true);
                return temp.GetComponent<Button>();
            }
            catch(Exception e)
            {
                Debug.LogError("Create button error." + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Marks a tab as on or off by enabling the second Image found under it, inactive children
        /// included, and by switching its text between the two inspector colours.
        /// GetComponentsInChildren also returns the button's own Image when it has one, so index 1
        /// is the first Image below it in that case. An exception is logged and the tab is left
        /// unchanged.
        /// </summary>
        private void SetTabButtonStatus(Button targetBtn, bool isShow)
        {
            try
            {
                if (targetBtn != null)
                {
                    targetBtn.transform.GetComponentsInChildren<Image>(true)[1].enabled = isShow;
                    targetBtn.transform.GetComponentInChildren<Text>().color = isShow ? m_TabBtnTextOnColor : m_TabBtnTextOffColor;
                }
            }
            catch(Exception e)
            {
                Debug.LogError("Set tab button error! " + e.Message);
            }
            
        }

        #region Networks 网络部分

        /// <summary>
        /// Asks the lobby for the game's rooms of the remembered type. The reply arrives through
        /// HandleQueryRoomListEvent.
        /// </summary>
        private void SendQueryRoomListBySeletTab()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(UIRoomSlotMachine.GameCashCoveId, _iRoomTypeIndex);
        }

        /// <summary>
        /// Builds the lobby-word command with this game's id, serialises it with JsonUtility, and
        /// sends it as text. JsonUtility serialises only public or serializable fields, so those
        /// request types must expose their fields that way.
        /// </summary>
        private void SendLobbyWordRequest()
        {
            CS_CMD_LOBBY_WORD_GAME request = new CS_CMD_LOBBY_WORD_GAME()
            {
                cmd = (int)ClientProto.command.CMD_LOBBY_WORD_GAME,
                body = new CS_CMD_LOBBY_WORD_GAME_body()
                {
                    gameId = UIRoomSlotMachine.GameCashCoveId
                }
            };

            string content = JsonUtility.ToJson(request);
            NetworkManager.Send(content);
        }

        /// <summary>
        /// Applies a room-list reply. The sort is reset first, then the reported type is adopted
        /// and the tabs and jackpot buttons are rebuilt. Both searches are cleared, the rooms are
        /// loaded, and the chips display is updated before any server message is shown. Because the
        /// arrows reset first, every reply shows rooms by ascending id, whatever sort the user had
        /// picked.
        /// </summary>
        private void HandleQueryRoomListEvent(int iEventID, object args)
        {
            EventArgs_QueryRoomList_Game18 eventArgs = (EventArgs_QueryRoomList_Game18)args;
            SC_SUBS_QUERY_ROOMLIST data = eventArgs.mQueryRoomListRes;
            SetSortArrowToDefault();

            // The server's type replaces the local choice, so tab highlighting follows the type
            // the server actually returned.
            _iRoomTypeIndex = data.roomType;
            // Finds the selected type's position in the type list and uses it to pick that type's
            // jackpot list. For example, types {1, 5, 10} with type 5 give position 1. If the type
            // is not found, position 0 is used.
            int jackpotInd = 0;
            if(data.roomTypeList !=null)
            {
                SetRoomtypeButtonShow(data.roomTypeList);
                for (int i = 0; i < data.roomTypeList.Length; i++)
                {
                    if(data.roomTypeList[i] == _iRoomTypeIndex)
                    {
                        jackpotInd = i;
                        break;
                    }
                }
            }
            
            // The jackpot section is skipped when the reply has no entry at that position, so the
            // previous jackpot buttons stay as they were.
            if(data.jackpotRoomType != null && data.jackpotRoomType.Length > jackpotInd)
            {
                _jackpotLst = data.jackpotRoomType;
                SetJackpotButtonShow(data.jackpotRoomType[jackpotInd].jackpotList);
            }
            
            SetTabButtonStatusByIndex();
            if (m_TableIdSearchInputField != null)
            {
                m_TableIdSearchInputField.text = string.Empty;
            }
            if (m_TableIdSearchInputFieldV != null) {
                m_TableIdSearchInputFieldV.text = string.Empty;
            }
            // The empty refreshes above already took the sort state, so mark it as not applied.
            _curSortStatus = enButtonSort.None;
            InitData(data.roomList);

            // The reply's showJetton value is formatted as sent, without the division by 100 used
            // for the account coin in OnEnable. The head-chips event is raised afterwards so other
            // views can refresh their own display.
            m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(eventArgs.mQueryRoomListRes.showJetton);
            if (m_PlayerChipsTextV != null) {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(eventArgs.mQueryRoomListRes.showJetton);
            }
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);

            // A non-empty server message is pushed as a tips page. If the page cannot be pushed or
            // lacks UITipsPage, nothing is shown.
            if (!string.IsNullOrEmpty(data.willShowMessage))
            {
                GameObject tipsGO = UGUITools.Push(UGUITools.S_TIPSPAGE);
                if (tipsGO != null)
                {
                    UITipsPage tipPage = tipsGO.GetComponent<UITipsPage>();
                    if (tipPage)
                    {
                        tipPage.OpenTipsPage(data.willShowMessage, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the word field from the event payload and shows it in a message box. An empty or
        /// null word is ignored.
        /// </summary>
        private void HandleMessageboxEvent(int iEventId, object args)
        {
            string content = ((SC_CMD_LOBBY_WORD_GAME_body)args).word;
            if (string.IsNullOrEmpty(content))
            {
                return;
            }

            GameManager.ShowReasonType(content, GameManager.enMessageType.enType_Box);
        }
        #endregion

        #region 房间列表信息
        /// <summary>
        /// Room data for one row, copied from each server RoomUnit in InitData. The room id is used
        /// for sorting and prefix search, and the nickname for name sorting.
        /// </summary>
        internal class RoomInfo
        {
            internal int roomId;
            internal string nickname;
            internal bool isCanPlay;
        }
        #endregion
    }
}
