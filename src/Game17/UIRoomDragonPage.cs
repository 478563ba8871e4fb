/*
 * Shows a scrollable list of game rooms in two layouts, horizontal and vertical, that share one
 * set of row data and one tab selection. Enabling the page clears it and sends a room-list query,
 * and Update repeats that query on a cooldown. Each reply arrives through the global event system.
 * HandleQueryRoomListEvent then rebuilds the room-type and jackpot tabs, animates the grand and
 * major counters and passes the rooms to InitData. InitData fills the full and shown lists, and
 * RefreshScrollShow sorts the shown list and has UpdateRoomView and UpdateRoomViewV bind a small
 * recycled pool of row views to whatever rows are in view. The selected tabs travel to and from
 * the server as one key, room type times 1000 plus jackpot.
 */
using Dragons5Proto;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game17
{
  /// <summary>
  /// The horizontal scroll rect, its data item pool, the chips text, the grand and major texts and
  /// the four sort buttons are used without null checks in places, so they must be assigned. Most
  /// vertical references are checked before use, so the vertical layout can be left unassigned.
  /// </summary>
  internal sealed class UIRoomDragonPage : MonoBehaviour
  {
    #region Horizontal UI Component

    /// <summary>
    /// Horizontal layout controls; each one is wired in AddListener to the same handler as its
    /// vertical counterpart.
    /// </summary>
    [Header("Horizontal"), Space(10f)]
    [SerializeField] private Text m_PlayerChipsText;
    [SerializeField] private Button m_BankButton;
    [SerializeField] private Button m_TranButton;
    [SerializeField] private Button m_HomeButton;

    /// <summary>
    /// Each sort button needs child 0 of its child 0 to be the direction arrow, because the arrow's
    /// rotation is where the current sort direction is kept.
    /// </summary>
    [SerializeField] private Button m_SortNoButton;
    [SerializeField] private Button m_SortNameButton;
    [SerializeField] private Button m_SortMinorButton;
    [SerializeField] private Button m_SortMiniButton;
    [SerializeField] private Button m_RefreshButton;
    /// <summary>
    /// Typing in this field filters the rows on every change of its text.
    /// </summary>
    [SerializeField] private InputField m_TableIdSearchInputField;

    /// <summary>
    /// Cloned once per room-type value by CreateButtons under the root below, whose height is
    /// shared out among the clones.
    /// </summary>
    [SerializeField] private GameObject m_RoomTypeBtnPrefabGo;
    [SerializeField] private RectTransform m_RoomTypeRootGo;

    /// <summary>
    /// Cloned once per jackpot value under the root below, whose width is shared out among the
    /// clones; surplus clones are hidden rather than destroyed.
    /// </summary>
    [SerializeField] private GameObject m_JackpotBtnPrefabGo;
    [SerializeField] private RectTransform m_JackpotRootGo;

    [SerializeField] private ScrollRect m_ScrollRect;
    /// <summary>
    /// Fixed pool of row views recycled while scrolling. It must hold at least one item, because
    /// the first item's height sets the row pitch and the content height.
    /// </summary>
    [SerializeField] private UIRoomDragonPageItem[] m_DataItems;

    /// <summary>
    /// Counters animated by SetGrandValue and SetMajorValue; their current text is read back as the
    /// start value of the next animation.
    /// </summary>
    [SerializeField] private UIGame17ImageNumberText m_GrandText;
    [SerializeField] private UIGame17ImageNumberText m_MajorText;
    #endregion

    #region Vertical UI Component

    /// <summary>
    /// Vertical mirror of the horizontal fields. When the vertical scroll rect is assigned, the
    /// vertical data item pool must also be non-empty, since its first item sizes the vertical
    /// content.
    /// </summary>
    [Header("Vertical"), Space(10f)]
    [SerializeField] private Text m_PlayerChipsTextV;
    [SerializeField] private Button m_BankButtonV;
    [SerializeField] private Button m_TranButtonV;
    [SerializeField] private Button m_HomeButtonV;

    [SerializeField] private Button m_SortNoButtonV;
    [SerializeField] private Button m_SortNameButtonV;
    [SerializeField] private Button m_SortMinorButtonV;
    [SerializeField] private Button m_SortMiniButtonV;
    [SerializeField] private Button m_RefreshButtonV;
    [SerializeField] private InputField m_TableIdSearchInputFieldV;

    [SerializeField] private GameObject m_RoomTypeBtnPrefabGoV;
    [SerializeField] private RectTransform m_RoomTypeRootGoV;

    [SerializeField] private GameObject m_JackpotBtnPrefabGoV;
    [SerializeField] private RectTransform m_JackpotRootGoV;

    [SerializeField] private ScrollRect m_ScrollRectV;
    [SerializeField] private UIRoomDragonPageItem[] m_DataItemsV;

    [SerializeField] private UIGame17ImageNumberText m_GrandTextV;
    [SerializeField] private UIGame17ImageNumberText m_MajorTextV;

    /// <summary>
    /// Raises onWhirlChange when the layout turns; the page copies the scroll position across so
    /// both layouts show the same rows.
    /// </summary>
    [SerializeField] private UIWhirlScp m_UIWhirlScp;
    #endregion

    [Header("Resource"), Space(10f)]
    [SerializeField] private Sprite[] m_BlueTextSpt;
    [SerializeField] private Sprite[] m_PinkTextSpt;
    [SerializeField] private Sprite[] m_RedTextSpt;
    [SerializeField] private Sprite[] m_GreenTextSpt;

    /// <summary>
    /// Label colors for a selected and an unselected tab, applied by SetTabButtonStatus.
    /// </summary>
    [SerializeField] private Color m_TabBtnTextOnColor = Color.white;
    [SerializeField] private Color m_TabBtnTextOffColor = Color.gray;

    /// <summary>
    /// One row of the room list, built by InitData from a server RoomUnit. The full list and the
    /// shown list hold the same instances, so filtering and sorting never copy rows.
    /// </summary>
    internal class RoomInfo
    {
      internal int roomId;
      internal string nickname;
      internal long minor;
      internal long mini;
      internal Sprite[] minorSpts;
      internal Sprite[] miniSpts;
      internal bool isCanPlay;
    }

    /// <summary>
    /// In SortShowDatalst, Raise sorts ascending and Decline descending; None makes every
    /// comparison return 0.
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

    /// <summary>
    /// Selects the sprite set in TransformCountToImages; a value outside the four named colors
    /// falls back to the blue set.
    /// </summary>
    internal enum enImageTextColor
    {
      Blue,
      Pink,
      Red,
      Green
    }

    /// <summary>
    /// Rows currently on screen: the full list after search filtering, in the applied sort order.
    /// Row numbers held by the item views index into this list.
    /// </summary>
    private List<RoomInfo> _roomInfoShowLst = null;
    /// <summary>
    /// Every row of the last server reply, in server order; clearing the search rebuilds the shown
    /// list from it.
    /// </summary>
    private List<RoomInfo> _roomInfobothLst = null;
    /// <summary>
    /// Row views in display order. UpdateRoomView rotates this list so that its first item holds
    /// the top visible row, and that item's Index is read back as the current top row.
    /// </summary>
    private List<UIRoomDragonPageItem> _roomInfoItemLst = null;
    private List<UIRoomDragonPageItem> _roomInfoItemLstV = null;
    /// <summary>
    /// Both start at -1, and RefreshScrollShow sets them back to -1 whenever the shown rows change.
    /// </summary>
    private int _iCurIndex = -1;
    private int _iCurIndexV = -1;
    /// <summary>
    /// Number of shown rows at the last refresh; it sizes the scroll content and maps a scroll
    /// offset to a row.
    /// </summary>
    private int _iTotalIndex = -1;

    /// <summary>
    /// Running counter animations, kept so that a new value can stop the old animation before
    /// starting its own.
    /// </summary>
    private Tweener _grandTextJumpTw = null;
    private Tweener _majorTextJumpTw = null;

    private bool _mustUpdate = false;
    /// <summary>
    /// _willSortStatus is the order asked for and _curSortStatus the order last applied.
    /// SortByCurrentStatus sorts only when the two differ.
    /// </summary>
    private enButtonSort _curSortStatus = enButtonSort.None;
    private enButtonSort _willSortStatus = enButtonSort.NumRaise;

    /// <summary>
    /// Tab buttons, slot i for value i of the server's list. The arrays only grow, and a slot stays
    /// null until a button is created for it.
    /// </summary>
    private Button[] _roomTypeButtons = null;
    private Button[] _roomTypeButtonsV = null;
    private Button[] _jackpotButtons = null;
    private Button[] _jackpotButtonsV = null;

    /// <summary>
    /// Current tab selection. Both values are combined into one query key in
    /// SendQueryRoomListBySeletTab and split back out of each reply.
    /// </summary>
    private int _iRoomTypeIndex = 5;
    private int _iJackpotIndex = 5;
    /// <summary>
    /// Time.time at which Update sends the next list query; -1 keeps the timer off.
    /// </summary>
    private float _nextQueryRoomList = -1.0f;

    /// <summary>
    /// Jackpot lists per room type from the last usable reply, checked by
    /// SendQueryRoomListBySeletTab so that the jackpot tab matches the room type.
    /// </summary>
    private RoomTyJackPot[] _jackpotLst = null;

    #region Base Event Functions
    /// <summary>
    /// Subscribed here and removed in OnDestroy, not in OnEnable and OnDisable, so layout turns
    /// keep being followed while the page is hidden.
    /// </summary>
    private void Start()
    {
      if (m_UIWhirlScp != null)
      {
        m_UIWhirlScp.onWhirlChange += OnWhirlChangeEvent;
      }
    }

    /// <summary>
    /// Copies the normalized scroll position from the layout being left to the one being entered
    /// and rebinds that layout's rows, so the same part of the list stays in view after the turn.
    /// Either scroll rect missing makes this a no-op.
    /// </summary>
    private void OnWhirlChangeEvent(UIWhirlScp.enForwardType tp)
    {
      if (m_ScrollRect == null || m_ScrollRectV == null)
      {
        return;
      }

      if (tp == UIWhirlScp.enForwardType.Horizontal)
      {
        // V to H
        m_ScrollRect.normalizedPosition = m_ScrollRectV.normalizedPosition;
        UpdateRoomView(m_ScrollRect.normalizedPosition);
      }
      else if (tp == UIWhirlScp.enForwardType.Vertical)
      {
        // H to V
        m_ScrollRectV.normalizedPosition = m_ScrollRect.normalizedPosition;
        UpdateRoomViewV(m_ScrollRectV.normalizedPosition);
      }

    }

    /// <summary>
    /// Puts the page into an empty state before any reply arrives: rows cleared, counters animated
    /// to 0, tabs highlighted for the stored selection. It then queries, listens for the reply,
    /// arms the polling timer and shows the account coins divided by 100 in both layouts.
    /// </summary>
    private void OnEnable()
    {
      AddListener();

      InitData(null);
      // Both sort states are cleared after InitData has run, so no order is applied until a reply
      // calls SetSortArrowToDefault, which asks for ascending room number.
      _curSortStatus = enButtonSort.None;
      _willSortStatus = enButtonSort.None;
      SetGrandValue(0);
      SetMajorValue(0);
      ClearScrollShow();

      SetTabButtonStatusByIndex();

      //Query the room list
      SendQueryRoomListBySeletTab();
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME17, HandleQueryRoomListEvent);
      // Arms polling one cooldown from now; Update resends the query each time the deadline
      // passes.
      _nextQueryRoomList = Time.time + UIGame17Config._ROOM_LIST_QUERY_CD_;

      m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100);
      if (m_PlayerChipsTextV != null)
      {
        m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100);
      }
      //requestLobbyword
      SendLobbyWordRequest();
    }

    /// <summary>
    /// Unsubscribes from the reply event only if the notifier instance already exists, then removes
    /// every control handler, including all handlers on the tab buttons.
    /// </summary>
    private void OnDisable()
    {
      if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
      {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME17, HandleQueryRoomListEvent);
      }
      RemoveListener();
    }

    /// <summary>
    /// Sets the next deadline before sending, so one query for the current tabs goes out per
    /// cooldown while the page is enabled.
    /// </summary>
    private void Update()
    {
      if (_nextQueryRoomList < Time.time && _nextQueryRoomList != -1.0f)
      {
        _nextQueryRoomList = Time.time + UIGame17Config._ROOM_LIST_QUERY_CD_;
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
    #endregion

    /// <summary>
    /// Rebuilds both row lists from a server room array; a null array gives empty lists. The view
    /// pools are created from the serialized arrays on the first call only, so the rotation in
    /// UpdateRoomView reorders the pools and leaves the inspector arrays untouched.
    /// </summary>
    private void InitData(RoomUnit[] roomLst)
    {
      if (null == _roomInfoShowLst)
      {
        _roomInfoShowLst = new List<RoomInfo>();
      }
      if (null == _roomInfobothLst)
      {
        _roomInfobothLst = new List<RoomInfo>();
      }
      if (null == _roomInfoItemLst)
      {
        _roomInfoItemLst = new List<UIRoomDragonPageItem>();
        for (int i = 0; i < m_DataItems.Length; i++)
        {
          _roomInfoItemLst.Add(m_DataItems[i]);
        }
      }
      if (null == _roomInfoItemLstV)
      {
        _roomInfoItemLstV = new List<UIRoomDragonPageItem>();
        if (m_DataItemsV != null)
        {
          for (int i = 0; i < m_DataItemsV.Length; i++)
          {
            _roomInfoItemLstV.Add(m_DataItemsV[i]);
          }
        }
      }
      _roomInfoShowLst.Clear();
      _roomInfobothLst.Clear();

      if (roomLst != null)
      {
        for (int i = 0; i < roomLst.Length; i++)
        {
          // Only ids, names, the two scores and the play flag are copied; the sprite fields of
          // RoomInfo stay unset here.
          var roomInfo = new RoomInfo
          {
            roomId = roomLst[i].roomId,
            nickname = roomLst[i].playerName,
            minor = roomLst[i].MinorScore,
            mini = roomLst[i].MiniScore,
            isCanPlay = roomLst[i].bIsCanPlay
          };
          _roomInfobothLst.Add(roomInfo);
        }
      }

      // The shown list receives the same RoomInfo objects as the full list, not copies, in server
      // order.
      _roomInfobothLst.ForEach(x =>
      {
        _roomInfoShowLst.Add(x);
      });

      // The refilled list is in server order, so the requested order is applied again.
      _curSortStatus = enButtonSort.None;
      RefreshScrollShow();
    }

    /// <summary>
    /// Wires both layouts' controls to the same handlers, so a click in either layout acts on the
    /// shared state. UnityEvent keeps duplicates, so each call here must be paired with
    /// RemoveListener, which OnEnable and OnDisable do.
    /// </summary>
    private void AddListener()
    {
      if (m_BankButton != null)
      {
        m_BankButton.onClick.AddListener(HandleBankButtonClick);
      }
      if (m_BankButtonV != null)
      {
        m_BankButtonV.onClick.AddListener(HandleBankButtonClick);
      }
      if (m_HomeButton != null)
      {
        m_HomeButton.onClick.AddListener(HandleHomeButtonClick);
      }
      if (m_HomeButtonV != null)
      {
        m_HomeButtonV.onClick.AddListener(HandleHomeButtonClick);
      }
      if (m_TranButton != null)
      {
        // The delegate is bound to the slot machine instance at enable time; RemoveListener clears
        // these two buttons with RemoveAllListeners.
        m_TranButton.onClick.AddListener(UIRoomSlotMachine.GetInstance().OpenTranscationPage);
      }
      if (m_TranButtonV != null)
      {
        m_TranButtonV.onClick.AddListener(UIRoomSlotMachine.GetInstance().OpenTranscationPage);
      }
      // Every scroll movement rebinds the visible rows through UpdateRoomView or UpdateRoomViewV.
      if (m_ScrollRect != null)
      {
        m_ScrollRect.onValueChanged.AddListener(UpdateRoomView);
      }
      if (m_ScrollRectV != null)
      {
        m_ScrollRectV.onValueChanged.AddListener(UpdateRoomViewV);
      }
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

      if (m_RefreshButton != null)
      {
        m_RefreshButton.onClick.AddListener(HandleRefreshButtonClick);
      }
      if (m_RefreshButtonV != null)
      {
        m_RefreshButtonV.onClick.AddListener(HandleRefreshButtonClick);
      }
      // Both search fields share one handler, which rebuilds the shown list from whichever field
      // changed.
      if (m_TableIdSearchInputField != null)
      {
        m_TableIdSearchInputField.onValueChanged.AddListener(HandleTableSearchInputField);
      }
      if (m_TableIdSearchInputFieldV != null)
      {
        m_TableIdSearchInputFieldV.onValueChanged.AddListener(HandleTableSearchInputField);
      }
    }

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

      // RemoveAllListeners drops every handler added at runtime to these buttons, not only the
      // transaction handler.
      if (m_TranButton != null)
      {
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

      // Tab handlers are lambdas, which RemoveListener cannot match by value, so they are dropped
      // wholesale. The tab-building methods add them again when the next reply arrives.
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
          if (null != _roomTypeButtonsV[i])
          {
            _roomTypeButtonsV[i].onClick.RemoveAllListeners();
          }
        }
      }

      if (_jackpotButtons != null)
      {
        // The loop walks from the last slot down and stops at the first null slot it meets.
        for (int i = _jackpotButtons.Length - 1; i >= 0; i--)
        {
          if (null == _jackpotButtons[i])
          {
            break;
          }
          _jackpotButtons[i].onClick.RemoveAllListeners();
        }
      }
      if (_jackpotButtonsV != null)
      {
        for (int i = _jackpotButtonsV.Length - 1; i >= 0; i--)
        {
          if (null == _jackpotButtonsV[i])
          {
            break;
          }
          _jackpotButtonsV[i].onClick.RemoveAllListeners();
        }
      }
    }

    #region Button Click Event
    /// <summary>
    /// Plays the click sound, then opens the bank page, passing false.
    /// </summary>
    private void HandleBankButtonClick()
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
      // To Bank page.
      UIGame17Config.OpenBankPage(false);
    }

    /// <summary>
    /// Acts only when the slot machine singleton is present, playing the click sound and returning
    /// to the game list.
    /// </summary>
    private void HandleHomeButtonClick()
    {
      if (UIRoomSlotMachine.GetInstance())
      {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
        // Back to game list
        UIRoomSlotMachine.GetInstance().BackToGameList();
      }
    }

    /// <summary>
    /// Toggles the number sort. A 180-degree turn about x gives a quaternion whose x is 1, so an x
    /// of 1 means the arrow is flipped for descending order. From the upright default the first
    /// click asks for descending and the next for ascending. Other arrows keep their rotation.
    /// </summary>
    private void HandleSortNumButtonClick()
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
      Transform arrowTransform = m_SortNoButton.transform.GetChild(0).GetChild(0);
      if (arrowTransform.localRotation.x != 1f)
      {
        arrowTransform.localRotation = Quaternion.Euler(180f, 0, 0);
        _willSortStatus = enButtonSort.NumDecline;
      }
      else
      {
        arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        _willSortStatus = enButtonSort.NumRaise;
      }
      if (m_SortNoButtonV != null)
      {
        // The vertical arrow copies the horizontal one, so the horizontal arrow alone holds the
        // direction.
        m_SortNoButtonV.transform.GetChild(0).GetChild(0).localRotation = arrowTransform.localRotation;
      }

      // _willSortStatus now differs from the applied order, so RefreshScrollShow sorts before it
      // rebinds the visible rows.
      RefreshScrollShow();
    }

    /// <summary>
    /// Same toggle as HandleSortNumButtonClick, applied to nickname order.
    /// </summary>
    private void HandleSortNameButtonClick()
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
      Transform arrowTransform = m_SortNameButton.transform.GetChild(0).GetChild(0);
      if (arrowTransform.localRotation.x != 1f)
      {
        arrowTransform.localRotation = Quaternion.Euler(180f, 0, 0);
        _willSortStatus = enButtonSort.NameDecline;
      }
      else
      {
        arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        _willSortStatus = enButtonSort.NameRaise;
      }
      if (m_SortNameButtonV != null)
      {
        m_SortNameButtonV.transform.GetChild(0).GetChild(0).localRotation = arrowTransform.localRotation;
      }

      RefreshScrollShow();
    }

    /// <summary>
    /// Same toggle as HandleSortNumButtonClick, applied to the minor score.
    /// </summary>
    private void HandleSortMinorButtonClick()
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
      Transform arrowTransform = m_SortMinorButton.transform.GetChild(0).GetChild(0);
      if (arrowTransform.localRotation.x != 1f)
      {
        arrowTransform.localRotation = Quaternion.Euler(180f, 0, 0);
        _willSortStatus = enButtonSort.MinorDecline;
      }
      else
      {
        arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        _willSortStatus = enButtonSort.MinorRaise;
      }
      if (m_SortMinorButtonV != null)
      {
        m_SortMinorButtonV.transform.GetChild(0).GetChild(0).localRotation = arrowTransform.localRotation;
      }

      RefreshScrollShow();
    }

    /// <summary>
    /// Same toggle as HandleSortNumButtonClick, applied to the mini score.
    /// </summary>
    private void HandleSortMiniButtonClick()
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
      Transform arrowTransform = m_SortMiniButton.transform.GetChild(0).GetChild(0);
      if (arrowTransform.localRotation.x != 1f)
      {
        arrowTransform.localRotation = Quaternion.Euler(180f, 0, 0);
        _willSortStatus = enButtonSort.MiniDecline;
      }
      else
      {
        arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        _willSortStatus = enButtonSort.MiniRaise;
      }
      if (m_SortMiniButtonV != null)
      {
        m_SortMiniButtonV.transform.GetChild(0).GetChild(0).localRotation = arrowTransform.localRotation;
      }

      RefreshScrollShow();
    }

    /// <summary>
    /// Drops the current rows, the search text and the sort directions, then queries again for the
    /// current tabs; the reply refills the list in ascending room order.
    /// </summary>
    private void HandleRefreshButtonClick()
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
      //clear search condition
      ClearScrollShow();
      // Setting the text can raise the search handler, which may refill the shown list;
      // SetSortArrowToDefault below empties it again before the query goes out.
      if (m_TableIdSearchInputField != null)
      {
        m_TableIdSearchInputField.text = string.Empty;
      }
      if (m_TableIdSearchInputFieldV != null)
      {
        m_TableIdSearchInputFieldV.text = string.Empty;
      }

      SetSortArrowToDefault();
      SendQueryRoomListBySeletTab();
    }

    /// <summary>
    /// Selecting a room type sets the jackpot to -1, which matches no entry, so
    /// SendQueryRoomListBySeletTab falls back to that type's first jackpot. Rows are cleared so the
    /// old type's rooms do not stay visible while the new list loads.
    /// </summary>
    private void HandleRoomTypeButtonClick(int roomType)
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
      _iRoomTypeIndex = roomType;
      _iJackpotIndex = -1;

      SetTabButtonStatusByIndex();
      ClearScrollShow();
      SendQueryRoomListBySeletTab();
    }

    /// <summary>
    /// The chosen jackpot is checked against the current room type's list before the query is sent;
    /// a value not in that list is replaced by the list's first.
    /// </summary>
    private void HandleJackpotButtonClick(int jackpot)
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
      _iJackpotIndex = jackpot;

      SetTabButtonStatusByIndex();
      ClearScrollShow();
      SendQueryRoomListBySeletTab();
    }

    /// <summary>
    /// Filters by the start of the room id written as text: input 12 keeps rooms 12, 120 and 1234
    /// but not 312. Empty input restores the full list, and does nothing when the counts already
    /// match.
    /// </summary>
    private void HandleTableSearchInputField(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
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
        // FindAll returns a new list, so the shown list reference is replaced rather than
        // refilled.
        _roomInfoShowLst = _roomInfobothLst.FindAll(x => x.roomId.ToString().StartsWith(value));
      }
      // The refilled or filtered rows are in server order, so the current order is applied again.
      _curSortStatus = enButtonSort.None;

      RefreshScrollShow();
    }
    #endregion

    /// <summary>
    /// Empties only the shown list, not the full list, and rebinds so every row view is hidden.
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
    /// Sizes the scroll content to fit every shown row; for example 40 rows of 120-unit items give
    /// 4800. Every view is then marked unbound with Index -1, so the following UpdateRoomView calls
    /// rebind all views, after any pending sort has been applied.
    /// </summary>
    private void RefreshScrollShow()
    {
      int curRoomCount = _roomInfoShowLst.Count;
      _iTotalIndex = curRoomCount;
      m_ScrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, _roomInfoItemLst[0].GetComponent<RectTransform>().sizeDelta.y * _iTotalIndex);
      if (m_ScrollRectV != null)
      {
        m_ScrollRectV.content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, _roomInfoItemLstV[0].GetComponent<RectTransform>().sizeDelta.y * _iTotalIndex);
      }

      // With every Index at -1, the views' old rows cannot match the new window, so no view is
      // skipped.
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

      // The sort must come before binding, because the views take rows by their position in the
      // shown list.
      SortByCurrentStatus();
      UpdateRoomView(m_ScrollRect.normalizedPosition);
      if (m_ScrollRectV != null)
      {
        UpdateRoomViewV(m_ScrollRectV.normalizedPosition);
      }
    }

    /// <summary>
    /// A sort runs only when the requested order differs from the last applied one. A caller that
    /// refills the list clears the applied order so the list is sorted again.
    /// </summary>
    private void SortByCurrentStatus()
    {
      if (_curSortStatus != _willSortStatus)
      {
        _curSortStatus = _willSortStatus;
        SortShowDatalst(_curSortStatus);
      }
    }

    /// <summary>
    /// Maps the content offset to the first visible row, then rotates and rebinds the views. With
    /// 50 rows in content 5000 high, an offset of 1230 gives 0.246 and row 12. If there are more
    /// rows than views, the row is clamped to between 0 and the row count minus 2; otherwise every
    /// row fits and the top row is 0.
    /// </summary>
    private void UpdateRoomView(Vector2 v2)
    {
      if (v2.y < float.MinValue)
      {
        // Already called the before frame.
        return;
      }
      if (1f - v2.y < float.MinValue)
      {
        return;
      }
      //scroll view will move
      float percent = m_ScrollRect.content.localPosition.y / m_ScrollRect.content.sizeDelta.y;
      // The cast truncates toward zero, so a fraction of a row is dropped; a negative offset at
      // the top is clamped to 0 below when rows outnumber views.
      int index = (int)(_iTotalIndex * percent);
      if (index == _iCurIndex)
      {
        return;
      }
      else
      {
        if (_roomInfoShowLst.Count > _roomInfoItemLst.Count)
        {
          index = index < 0 ? 0 : index;
          index = index > _iTotalIndex - 2 ? _iTotalIndex - 2 : index;
        }
        else
        {
          index = 0;
        }
      }

      // The first view's Index is the row it last showed, so an equal value means this window is
      // already bound; -1, as set after a refresh, forces a rebind.
      int oldIndex = _roomInfoItemLst[0].Index;
      if (oldIndex == index)
      {
        if (oldIndex != -1)
        {
          return;
        }
      }

      //move the item only use for show
      if (oldIndex > index)
      {
        // Scrolling up: each step moves the last view to the front, rotating the pool by the row
        // difference so that the views follow the rows they move with.
        int moveCount = oldIndex - index;
        int start = _roomInfoItemLst.Count - 1;
        for (; moveCount > 0; moveCount--)
        {
          var node = _roomInfoItemLst[start];
          _roomInfoItemLst.RemoveAt(start);
          _roomInfoItemLst.Insert(0, node);
        }
      }
      else if (oldIndex < index)
      {
        // Scrolling down: each step moves the first view to the end of the pool.
        int moveCount = index - oldIndex;
        int start = _roomInfoItemLst.Count - 1;
        for (; moveCount > 0; moveCount--)
        {
          var node = _roomInfoItemLst[0];
          _roomInfoItemLst.Insert(_roomInfoItemLst.Count, node);
          _roomInfoItemLst.RemoveAt(0);
        }
      }

      //update item show status
      for (int i = 0; i < _roomInfoItemLst.Count; i++)
      {
        // View i takes row index plus i and is placed one item height per row below the top, with
        // a fixed extra offset; views past the last row are hidden.
        var showData = index;
        if (0 <= showData && showData < _roomInfoShowLst.Count)
        {
          // Position and activation change only when SetData returns true for this row.
          if (_roomInfoItemLst[i].SetData(showData, _roomInfoShowLst[showData]))
          {
            _roomInfoItemLst[i].GetComponent<RectTransform>().localPosition = new Vector2(510f, -_roomInfoItemLst[i].GetComponent<RectTransform>().sizeDelta.y * index - 26);
            //activate when use
            _roomInfoItemLst[i].gameObject.SetActive(true);
          }
          index++;
        }
        else
        {
          //deactivate when not use
          _roomInfoItemLst[i].gameObject.SetActive(false);
        }
      }
    }

    /// <summary>
    /// Same recycling as UpdateRoomView for the vertical pool, except that it reads
    /// anchoredPosition, places views at x 0 without the extra offset and returns early when the
    /// content has no height.
    /// </summary>
    private void UpdateRoomViewV(Vector2 v2)
    {
      if (v2.y < 0f)
      {
        // Already called the before frame.
        return;
      }
      if (1f - v2.y < 0f)
      {
        return;
      }
      // With a height of 0 the division below would give no usable ratio, which happens while the
      // list is empty.
      if (m_ScrollRectV.content.sizeDelta.y == 0)
      {
        return;
      }

      //scroll view will move
      float percent = m_ScrollRectV.content.anchoredPosition.y / m_ScrollRectV.content.sizeDelta.y;
      // Example: 50 rows in content 5000 high at an anchored y of 2540 gives 0.508 and row 25.
      int index = (int)(_iTotalIndex * percent);
      if (index == _iCurIndexV)
      {
        return;
      }
      else
      {
        if (_roomInfoShowLst.Count > _roomInfoItemLstV.Count)
        {
          index = index < 0 ? 0 : index;
          index = index > _iTotalIndex - 2 ? _iTotalIndex - 2 : index;
        }
        else
        {
          index = 0;
        }
      }

      int oldIndex = _roomInfoItemLstV[0].Index;
      if (oldIndex == index)
      {
        if (oldIndex != -1)
        {
          return;
        }
      }

      //move the item only use for show
      if (oldIndex > index)
      {
        int moveCount = oldIndex - index;
        int start = _roomInfoItemLstV.Count - 1;
        for (; moveCount > 0; moveCount--)
        {
          var node = _roomInfoItemLstV[start];
          _roomInfoItemLstV.RemoveAt(start);
          _roomInfoItemLstV.Insert(0, node);
        }
      }
      else if (oldIndex < index)
      {
        int moveCount = index - oldIndex;
        int start = _roomInfoItemLstV.Count - 1;
        for (; moveCount > 0; moveCount--)
        {
          var node = _roomInfoItemLstV[0];
          _roomInfoItemLstV.Insert(_roomInfoItemLstV.Count, node);
          _roomInfoItemLstV.RemoveAt(0);
        }
      }

      //update item show status
      for (int i = 0; i < _roomInfoItemLstV.Count; i++)
      {
        var showData = index;
        if (0 <= showData && showData < _roomInfoShowLst.Count)
        {
          if (_roomInfoItemLstV[i].SetData(showData, _roomInfoShowLst[showData]))
          {
            _roomInfoItemLstV[i].GetComponent<RectTransform>().localPosition = new Vector2(0f, -_roomInfoItemLstV[i].GetComponent<RectTransform>().sizeDelta.y * index);
            //activate when use
            _roomInfoItemLstV[i].gameObject.SetActive(true);
          }
          index++;
        }
        else
        {
          //deactivate when not use
          _roomInfoItemLstV[i].gameObject.SetActive(false);
        }
      }
    }

    //The value of used to shown
    private void SetGrandValue(long grandValue)
    {
      // Animates the grand counter from the number shown to grandValue. A running animation is
      // killed without its completion callback. When the vertical text exists, its parse replaces
      // the horizontal one, and any text that fails to parse gives 0, so that animation starts
      // from 0.
      if (_grandTextJumpTw != null)
      {
        _grandTextJumpTw.Kill(false);
      }
      //Calculates per frame change
      long showGrandValue = 0;
      Int64.TryParse(m_GrandText.text, out showGrandValue);
      if (m_GrandTextV != null)
      {
        Int64.TryParse(m_GrandTextV.text, out showGrandValue);
      }

      _grandTextJumpTw = DOTween.To(value =>
      {
        // Floor keeps the shown number whole while the tween passes through fractions.
        var tmpValue = (long)Mathf.Floor(value);
        m_GrandText.text = tmpValue.ToString();
        if (m_GrandTextV != null)
        {
          m_GrandTextV.text = tmpValue.ToString();
        }

      }, showGrandValue, grandValue, UIGame17Config._TEXT_JUMP_TIME_DEFALUT_).OnComplete(() =>
      {
        _grandTextJumpTw = null;
      });
    }

    //The value of used to shown
    private void SetMajorValue(long majorValue)
    {
      // Same as SetGrandValue for the major counter: kill any running animation, parse the start
      // value from the text, then tween to majorValue.
      if (_majorTextJumpTw != null)
      {
        _majorTextJumpTw.Kill(false);
      }
      //Calculates per frame change
      long showMajorValue = 0;
      Int64.TryParse(m_MajorText.text, out showMajorValue);
      if (m_MajorTextV != null)
      {
        Int64.TryParse(m_MajorTextV.text, out showMajorValue);
      }

      _majorTextJumpTw = DOTween.To(value =>
      {
        // Floor keeps the shown number whole while the tween passes through fractions.
        var tmpValue = (long)Mathf.Floor(value);
        m_MajorText.text = tmpValue.ToString();
        if (m_MajorTextV != null)
        {
          m_MajorTextV.text = tmpValue.ToString();
        }

      }, showMajorValue, majorValue, UIGame17Config._TEXT_JUMP_TIME_DEFALUT_).OnComplete(() =>
      {
        _majorTextJumpTw = null;
      });
    }

    /// <summary>
    /// Turns every arrow upright, asks for ascending number order and empties the rows. The next
    /// InitData clears the applied order, so the refilled list is sorted by ascending room number.
    /// An error, such as a missing arrow child, is logged and skips the remaining steps.
    /// </summary>
    private void SetSortArrowToDefault()
    {
      try
      {
        Transform arrowTransform = m_SortNoButton.transform.GetChild(0).GetChild(0);
        arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        if (m_SortNoButtonV != null)
        {
          m_SortNoButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
        }

        arrowTransform = m_SortNameButton.transform.GetChild(0).GetChild(0);
        arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        if (m_SortNameButtonV != null)
        {
          m_SortNameButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
        }

        arrowTransform = m_SortMinorButton.transform.GetChild(0).GetChild(0);
        arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        if (m_SortMinorButtonV != null)
        {
          m_SortMinorButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
        }

        arrowTransform = m_SortMiniButton.transform.GetChild(0).GetChild(0);
        arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        if (m_SortMiniButtonV != null)
        {
          m_SortMiniButtonV.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
        }

        _willSortStatus = enButtonSort.NumRaise;
        ClearScrollShow();
      }
      catch (Exception e)
      {
        Debug.LogError("Error at refresh. " + e.Message);
      }
    }

    #region Set Char To Image Source
    //Set a label(include par)
    private void SetFixedTextImgValue(GameObject goRoot, Int64 value, int fixedLength, enImageTextColor textColor)
    {
      //get per char obj
      Sprite[] imgSpts = TransformCountToImages(value, textColor, fixedLength);

      // Shows value as digit sprites under goRoot. Image 0 is skipped, which is goRoot's own Image
      // when it has one. Image i shows sprite i-1, and images beyond the sprites are hidden, as
      // are all of them when no sprites are produced. For example, 7 with fixedLength 3 puts 0, 0
      // and 7 on images 1 to 3.
      Image[] imgs = goRoot.GetComponentsInChildren<Image>(true);
      for (int i = 1; i < imgs.Length; i++)
      {
        if (imgSpts != null && i <= imgSpts.Length)
        {
          imgs[i].sprite = imgSpts[i - 1];
          imgs[i].gameObject.SetActive(true);
        }
        else
        {
          imgs[i].gameObject.SetActive(false);
        }
      }
    }

    //Transfrom a number value to a natural number wiht commas and color font array
    private Sprite[] TransformCountToImages(Int64 value, enImageTextColor textColor)
    {
      // Builds one sprite per character of the text from MoneyConvert.GetThousandsSeparator.
      // Digits map to sprites 0 to 9 and each comma to the last sprite, so text 1,234 gives five
      // sprites; any other character leaves its slot null.
      Sprite[] charSpts = null;
      switch (textColor)
      {
        case enImageTextColor.Blue:
          charSpts = m_BlueTextSpt;
          break;
        case enImageTextColor.Pink:
          charSpts = m_PinkTextSpt;
          break;
        case enImageTextColor.Red:
          charSpts = m_RedTextSpt;
          break;
        case enImageTextColor.Green:
          charSpts = m_GreenTextSpt;
          break;
        default:
          charSpts = m_BlueTextSpt;
          break;
      }
      // Any count other than 11 returns null, so callers get no sprites instead of an index out of
      // range.
      if (charSpts == null || charSpts.Length != 11)
      {
        return null;
      }

      var valueStr = MoneyConvert.GetThousandsSeparator(value);
      if (valueStr == null || valueStr.Length == 0)
      {
        // value is 0;
        return null;
      }

      Sprite[] source = new Sprite[valueStr.Length];
      for (int i = 0; i < valueStr.Length; ++i)
      {
        if ('0' <= valueStr[i] && valueStr[i] <= '9')
        {
          int strValue = valueStr[i] - '0';
          source[i] = charSpts[strValue];
        }
        else if (',' == valueStr[i])
        {
          source[i] = charSpts[charSpts.Length - 1];
        }
      }
      return source;
    }

    //Transfrom a number value to a fixed length natural number array
    private Sprite[] TransformCountToImages(Int64 value, enImageTextColor textColor, int fixedLength)
    {
      // Pads with leading zeros to fixedLength, with -1 meaning no padding: 42 with length 5
      // becomes 00042. A longer number is kept whole, and only digits get sprites, so a minus sign
      // leaves a null slot.
      Sprite[] charSpts = null;
      switch (textColor)
      {
        case enImageTextColor.Blue:
          charSpts = m_BlueTextSpt;
          break;
        case enImageTextColor.Pink:
          charSpts = m_PinkTextSpt;
          break;
        case enImageTextColor.Red:
          charSpts = m_RedTextSpt;
          break;
        case enImageTextColor.Green:
          charSpts = m_GreenTextSpt;
          break;
        default:
          charSpts = m_BlueTextSpt;
          break;
      }
      if (charSpts == null || charSpts.Length != 11)
      {
        return null;
      }

      // Plain digits without separators, unlike the other overload.
      var valueStr = value.ToString();
      if (fixedLength != -1)
      {
        valueStr = valueStr.PadLeft(fixedLength, '0');
      }

      if (valueStr == null || valueStr.Length == 0)
      {
        // value is 0;
        return null;
      }

      Sprite[] source = new Sprite[valueStr.Length];
      for (int i = 0; i < valueStr.Length; ++i)
      {
        if ('0' <= valueStr[i] && valueStr[i] <= '9')
        {
          int strValue = valueStr[i] - '0';
          source[i] = charSpts[strValue];
        }
      }
      return source;
    }
    #endregion

    /// <summary>
    /// Sorts the shown list in place with the comparer for sortType. List.Sort is not stable, so
    /// rows with equal keys can change their relative order between sorts. Names compare through
    /// string.CompareTo, which uses the current culture's rules.
    /// </summary>
    private void SortShowDatalst(enButtonSort sortType)
    {
      _roomInfoShowLst.Sort((x1, x2) =>
      {
        var result = 0;

        switch (sortType)
        {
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

    //change the tab button status
    private void SetTabButtonStatusByIndex()
    {
      // Highlights each button whose GameObject name equals the current value as text. The buttons
      // are named after their values, so room type 3 highlights the button named 3, wherever it
      // sits in the array.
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
          SetTabButtonStatus(_roomTypeButtonsV[i], null != _roomTypeButtonsV[i] && _roomTypeButtonsV[i].name.Equals(_iRoomTypeIndex.ToString()));
        }
      }

      if (_jackpotButtons != null)
      {
        for (int i = 0; i < _jackpotButtons.Length; i++)
        {
          // Stops at the first empty slot, since slots are filled in order.
          if (null == _jackpotButtons[i])
          {
            break;
          }
          SetTabButtonStatus(_jackpotButtons[i], _jackpotButtons[i].name.Equals(_iJackpotIndex.ToString()));
        }
      }
      if (_jackpotButtonsV != null)
      {
        for (int i = 0; i < _jackpotButtonsV.Length; i++)
        {
          if (null == _jackpotButtons[i])
          {
            break;
          }
          SetTabButtonStatus(_jackpotButtonsV[i], null != _jackpotButtonsV[i] && _jackpotButtonsV[i].name.Equals(_iJackpotIndex.ToString()));
        }
      }
    }

    #region Show Button by query room list result
    /// <summary>
    /// Lays out one jackpot tab per value, reusing buttons by slot; null input leaves the tabs as
    /// they are. The arrays only grow, and old handlers are cleared because every used button gets
    /// a new one below. Width is the root width split evenly, capped at the prefab width: 600 over
    /// 4 values is 150, cut to 120 for a prefab 120 wide.
    /// </summary>
    private void SetJackpotButtonShow(int[] jackpotLst)
    {
      if (jackpotLst == null)
      {
        return;
      }
      if (jackpotLst != null)
      {
        if (null == _jackpotButtons)
        {
          _jackpotButtons = new Button[jackpotLst.Length];
        }
        if (null == _jackpotButtonsV)
        {
          _jackpotButtonsV = new Button[jackpotLst.Length];
        }

        if (_jackpotButtons.Length < jackpotLst.Length)
        {
          var tmpButtons = new Button[jackpotLst.Length];
          Array.Copy(_jackpotButtons, tmpButtons, _jackpotButtons.Length);
          _jackpotButtons = tmpButtons;

          tmpButtons = new Button[jackpotLst.Length];
          Array.Copy(_jackpotButtonsV, tmpButtons, _jackpotButtonsV.Length);
          _jackpotButtonsV = tmpButtons;
        }

        for (int i = 0; i < _jackpotButtons.Length; i++)
        {
          if (null == _jackpotButtons[i])
          {
            break;
          }
          _jackpotButtons[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < _jackpotButtons.Length; i++)
        {
          if (null == _jackpotButtonsV[i])
          {
            break;
          }
          _jackpotButtonsV[i].onClick.RemoveAllListeners();
        }

        float width = 0;
        float widthV = 0;
        if (m_JackpotRootGo != null && m_JackpotBtnPrefabGo != null)
        {
          width = m_JackpotRootGo.sizeDelta.x / jackpotLst.Length;
          float childMaxWidth = m_JackpotBtnPrefabGo.GetComponent<RectTransform>().sizeDelta.x;
          if (width > childMaxWidth) width = childMaxWidth;

          // Children beyond the value count are hidden, not destroyed, so a later reply with more
          // values can show them again.
          for (int i = jackpotLst.Length, childCount = m_JackpotRootGo.transform.childCount; i < childCount; i++)
          {
            m_JackpotRootGo.GetChild(i).gameObject.SetActive(false);
          }
        }
        if (m_JackpotRootGoV != null && m_JackpotBtnPrefabGoV != null)
        {
          widthV = m_JackpotRootGoV.sizeDelta.x / jackpotLst.Length;
          float childMaxWidth = m_JackpotBtnPrefabGoV.GetComponent<RectTransform>().sizeDelta.x;
          if (widthV > childMaxWidth) widthV = childMaxWidth;

          for (int i = jackpotLst.Length, childCount = m_JackpotRootGoV.transform.childCount; i < childCount; i++)
          {
            m_JackpotRootGoV.GetChild(i).gameObject.SetActive(false);
          }
        }

        Vector2 distance;
        for (int i = 0; i < jackpotLst.Length; i++)
        {
          if (m_JackpotRootGo != null && m_JackpotBtnPrefabGo != null)
          {
            // The loop variable is copied so that each lambda keeps its own position instead of
            // the final value of the counter.
            var currentIndex = i;
            // A new button is made when the slot is empty or the root has no child at this
            // position; otherwise the existing button is relabelled, renamed and shown.
            if (i >= m_JackpotRootGo.childCount || _jackpotButtons[i] == null)
            {
              _jackpotButtons[i] = CreateButtons(jackpotLst[i], m_JackpotBtnPrefabGo, m_JackpotRootGo, "R");
            }
            else
            {
              _jackpotButtons[i].transform.GetComponentInChildren<Text>().text = "R" + jackpotLst[i];
              _jackpotButtons[i].gameObject.name = jackpotLst[i].ToString();
              _jackpotButtons[i].gameObject.SetActive(true);
            }
            // The lambda keeps this reply's array, so a click sends the value that was shown when
            // the tab was built.
            _jackpotButtons[i].onClick.AddListener(() => { HandleJackpotButtonClick(jackpotLst[currentIndex]); });
          }
          distance = _jackpotButtons[i].GetComponent<RectTransform>().sizeDelta;
          distance.x = width;
          _jackpotButtons[i].GetComponent<RectTransform>().sizeDelta = distance;

          if (m_JackpotRootGoV != null && m_JackpotBtnPrefabGoV != null)
          {
            var currentIndex = i;
            if (i >= m_JackpotRootGoV.childCount || _jackpotButtonsV[i] == null)
            {
              _jackpotButtonsV[i] = CreateButtons(jackpotLst[i], m_JackpotBtnPrefabGoV, m_JackpotRootGoV, "R");
            }
            else
            {
              _jackpotButtonsV[i].transform.GetComponentInChildren<Text>().text = "R" + jackpotLst[i];
              _jackpotButtonsV[i].gameObject.name = jackpotLst[i].ToString();
              _jackpotButtonsV[i].gameObject.SetActive(true);
            }
            _jackpotButtonsV[i].onClick.AddListener(() => { HandleJackpotButtonClick(jackpotLst[currentIndex]); });
          }
          if (_jackpotButtonsV[i] != null)
          {
            distance = _jackpotButtonsV[i].GetComponent<RectTransform>().sizeDelta;
            distance.x = widthV;
            _jackpotButtonsV[i].GetComponent<RectTransform>().sizeDelta = distance;
          }
        }
      }
    }

    /// <summary>
    /// Builds room-type tabs. Horizontal buttons share the root's height and vertical ones its
    /// width, each capped by the prefab's size; for example, 400 high for 5 types gives 80 each.
    /// Empty slots get new buttons, and reused ones are renamed only when their value has changed.
    /// </summary>
    private void SetRoomtypeButtonShow(int[] typeLst)
    {
      if (typeLst == null)
      {
        return;
      }
      if (typeLst != null)
      {
        if (null == _roomTypeButtons)
        {
          _roomTypeButtons = new Button[typeLst.Length];
        }
        if (null == _roomTypeButtonsV)
        {
          _roomTypeButtonsV = new Button[typeLst.Length];
        }

        if (_roomTypeButtons.Length < typeLst.Length)
        {
          var tmpButtons = new Button[typeLst.Length];
          Array.Copy(_roomTypeButtons, tmpButtons, _roomTypeButtons.Length);
          _roomTypeButtons = tmpButtons;

          tmpButtons = new Button[typeLst.Length];
          Array.Copy(_roomTypeButtonsV, tmpButtons, _roomTypeButtonsV.Length);
          _roomTypeButtonsV = tmpButtons;
        }

        float height = 0;
        float width = 0;
        if (m_RoomTypeRootGo != null && m_RoomTypeBtnPrefabGo != null)
        {
          // The share is 0 when the root or prefab is missing, so a button in that layout gets a
          // size of 0 along that axis.
          height = m_RoomTypeRootGo.sizeDelta.y / typeLst.Length;
          float childMaxHeight = m_RoomTypeBtnPrefabGo.GetComponent<RectTransform>().sizeDelta.y;
          if (height > childMaxHeight) height = childMaxHeight;
        }
        if (m_RoomTypeRootGoV != null && m_RoomTypeBtnPrefabGoV != null)
        {
          width = m_RoomTypeRootGoV.sizeDelta.x / typeLst.Length;
          float childMaxWidth = m_RoomTypeBtnPrefabGoV.GetComponent<RectTransform>().sizeDelta.x;
          if (width > childMaxWidth) width = childMaxWidth;
        }

        Vector2 distance;
        for (int i = 0; i < typeLst.Length; i++)
        {
          // Copied so that each lambda keeps its own position rather than the shared counter.
          var currIndex = i;
          if (null == _roomTypeButtons[i])
          {
            if (m_RoomTypeRootGo != null && m_RoomTypeBtnPrefabGo != null)
            {
              _roomTypeButtons[i] = CreateButtons(typeLst[i], m_RoomTypeBtnPrefabGo, m_RoomTypeRootGo, "x");
              _roomTypeButtons[i].onClick.AddListener(() => { HandleRoomTypeButtonClick(typeLst[currIndex]); });
            }
          }
          else
          {
            // A reused button is relabelled only when its value has changed. Every reused button
            // is rewired, because disabling the page drops its handlers.
            if (!_roomTypeButtons[i].gameObject.name.Equals(typeLst[i].ToString()))
            {
              _roomTypeButtons[i].gameObject.name = typeLst[i].ToString();
              _roomTypeButtons[i].transform.GetComponentInChildren<Text>().text = "x" + typeLst[i];
              _roomTypeButtons[i].gameObject.SetActive(true);
            }
            _roomTypeButtons[i].onClick.RemoveAllListeners();
            _roomTypeButtons[i].onClick.AddListener(() => { HandleRoomTypeButtonClick(typeLst[currIndex]); });
          }
          // Size is set again on every reply, since the number of types, and so each button's
          // share, may have changed.
          distance = _roomTypeButtons[i].GetComponent<RectTransform>().sizeDelta;
          distance.y = height;
          _roomTypeButtons[i].GetComponent<RectTransform>().sizeDelta = distance;

          if (null == _roomTypeButtonsV[i])
          {
            if (m_RoomTypeRootGoV != null && m_RoomTypeBtnPrefabGoV != null)
            {
              _roomTypeButtonsV[i] = CreateButtons(typeLst[i], m_RoomTypeBtnPrefabGoV, m_RoomTypeRootGoV, "x");
              _roomTypeButtonsV[i].onClick.AddListener(() => { HandleRoomTypeButtonClick(typeLst[currIndex]); });
            }
          }
          else
          {
            if (!_roomTypeButtonsV[i].gameObject.name.Equals(typeLst[i].ToString()))
            {
              _roomTypeButtonsV[i].gameObject.name = typeLst[i].ToString();
              _roomTypeButtonsV[i].transform.GetComponentInChildren<Text>().text = "x" + typeLst[i];
              _roomTypeButtonsV[i].gameObject.SetActive(true);
            }
            _roomTypeButtonsV[i].onClick.RemoveAllListeners();
            _roomTypeButtonsV[i].onClick.AddListener(() => { HandleRoomTypeButtonClick(typeLst[currIndex]); });
          }
          if (_roomTypeButtonsV[i] != null)
          {
            distance = _roomTypeButtonsV[i].GetComponent<RectTransform>().sizeDelta;
            distance.x = width;
            _roomTypeButtonsV[i].GetComponent<RectTransform>().sizeDelta = distance;
          }
        }
      }
    }

    /// <summary>
    /// Clones prefab under root, labels it preStr followed by the value and names the object after
    /// the value, which the tab highlighting depends on. Errors are logged and give null.
    /// </summary>
    private Button CreateButtons(int typeCount, GameObject prefab, RectTransform root, string preStr)
    {
      try
      {
        var newGo = Instantiate(prefab, root);
        newGo.transform.GetComponentInChildren<Text>().text = preStr + typeCount;
        newGo.gameObject.name = typeCount.ToString();
        newGo.SetActive(true);
        return newGo.GetComponent<Button>();
      }
      catch (Exception e)
      {
        Debug.LogError("Create button error." + e.Message);
        return null;
      }
    }

    /// <summary>
    /// Marks a tab on or off: the Image at position 1 among the button's Images, inactive ones
    /// included, is enabled as the highlight, and the label color switches. A null button is
    /// ignored; a button with fewer than two Images logs an error.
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
      catch (Exception e)
      {
        Debug.LogError("Set tab button error! " + e.Message);
      }
    }
    #endregion

    /// <summary>
    /// Makes the jackpot valid for the selected room type, then sends the combined key. For room
    /// type 2 with jackpots 10, 50 and 100, a jackpot of -1 becomes 10 and the key is 2 times 1000
    /// plus 10, that is 2010. If the type is not found the jackpot is sent unchanged; before any
    /// reply both values are reset to 0, giving key 0.
    /// </summary>
    private void SendQueryRoomListBySeletTab()
    {
      if (_jackpotLst != null)
      {
        // Modify Jackpot By roomType
        for (int i = 0; i < _jackpotLst.Length; i++)
        {
          var jackpotData = _jackpotLst[i];
          if (jackpotData.roomType == _iRoomTypeIndex)
          {
            if (jackpotData.jackpotList != null)
            {
              int value = jackpotData.jackpotList[0];
              for (int j = 0; j < jackpotData.jackpotList.Length; j++)
              {
                var jValue = jackpotData.jackpotList[j];
                if (jValue == _iJackpotIndex)
                {
                  value = jValue;
                  break;
                }
              }
              _iJackpotIndex = value;
            }
            break;
          }
        }
      }
      else
      {
        _iRoomTypeIndex = 0;
        _iJackpotIndex = 0;
      }
      LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(UIRoomSlotMachine.GameDragonId, _iRoomTypeIndex * 1000 + _iJackpotIndex);
    }

    //Send Request for jackpotPool broadcasrData
    private void SendLobbyWordRequest()
    {
      // Builds the subscription request with only its command set, serializes it with JsonUtility
      // and hands the JSON to NetworkManager.Send.
      ClientProto.CS_SUBS_LOBBY_WORD_7POKER csSubsLobbyWord7poker = new ClientProto.CS_SUBS_LOBBY_WORD_7POKER
      {
        cmd = (int)ClientProto.command.CMD_LOBBY_WORD_DRAGONS5
      };
      string message_tmp = JsonUtility.ToJson(csSubsLobbyWord7poker);
      NetworkManager.Send(message_tmp, false);
    }

    /// <summary>
    /// Applies a room-list reply. The returned key is split back into its parts: 2010 divided by
    /// 1000 gives room type 2, and 2010 minus 2000 gives jackpot 10; the split holds while jackpots
    /// stay between 0 and 999. Tabs, counters, rows and chips are then refreshed from the reply.
    /// </summary>
    private void HandleQueryRoomListEvent(int iEventID, object args)
    {
      var arg0 = (EventArgs_QueryRoomList_Game17)args;
      var queryRes = arg0.mQueryRoomListRes;
      //Default search status
      SetSortArrowToDefault();
      //Init buttons and Get RoomType and JackPot
      _iRoomTypeIndex = queryRes.roomType / 1000;
      _iJackpotIndex = queryRes.roomType - _iRoomTypeIndex * 1000;
      // Position of the returned room type in roomTypeList. jackpotRoomType is read at the same
      // position, so the two arrays are taken to be in the same order; an unmatched type falls
      // back to position 0.
      int realTypeIndex = 0;

      if (queryRes.roomTypeList != null)
      {
        //Show roomtype btn
        SetRoomtypeButtonShow(queryRes.roomTypeList);
        for (int i = 0; i < queryRes.roomTypeList.Length; i++)
        {
          if (queryRes.roomTypeList[i] == _iRoomTypeIndex)
          {
            realTypeIndex = i;
            break;
          }
        }
      }
      if (null != queryRes.jackpotRoomType)
      {
        if (queryRes.jackpotRoomType.Length > realTypeIndex)
        {
          // _jackpotLst is replaced only when the array reaches that position, so the stored lists
          // otherwise stay those of an earlier reply.
          _jackpotLst = queryRes.jackpotRoomType;
          //Show jackpot btn
          SetJackpotButtonShow(queryRes.jackpotRoomType[realTypeIndex].jackpotList);
        }
      }

      // Runs after both tab sets are built, so the new buttons are highlighted for the decoded
      // selection.
      SetTabButtonStatusByIndex();

      //Set top label values
      SetGrandValue(queryRes.GrandScore);
      SetMajorValue(queryRes.MajorScore);
      // Clearing the search here can run the filter over the old rows; InitData below replaces
      // both lists right after, in ascending room order.
      if (m_TableIdSearchInputField != null)
      {
        m_TableIdSearchInputField.text = string.Empty;
      }
      if (m_TableIdSearchInputFieldV != null)
      {
        m_TableIdSearchInputFieldV.text = string.Empty;
      }
      //init data
      InitData(queryRes.roomList);
      // Chips are updated from the reply's showJetton value in both layouts.
      m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(arg0.mQueryRoomListRes.showJetton);
      if (m_PlayerChipsTextV != null)
      {
        m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(arg0.mQueryRoomListRes.showJetton);
      }

      // Tells other listeners the list has finished loading, after the rows are bound.
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_FINISH, null);
      // A non-empty message from the reply opens the tips page, passing 2f along with the text.
      if (!string.IsNullOrEmpty(queryRes.willShowMessage))
      {
        var ins = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (ins != null)
        {
          var tips = ins.GetComponent<UITipsPage>();
          if (tips)
          {
            tips.OpenTipsPage(queryRes.willShowMessage, 2f);
          }
        }
      }
    }
  }
}
