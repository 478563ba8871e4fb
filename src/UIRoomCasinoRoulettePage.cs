/*
 * Drives the roulette room lobby page, keeping a horizontal and a vertical copy of every control
 * in step. OpenRoomPage stores the game id, subscribes to the room-list and leave-lobby events and
 * sends the first room-list query. Update then sends the query again on a timer, and each reply
 * pushes that timer forward. HandleQueryRoomListEvent sorts the reply's rooms into three table
 * types, keeps a player total and a blind range for each type, and shows one summary tile for each
 * type that has rooms. Clicking a tile opens a side panel for that type, whose four table buttons
 * send a room-enter request for the matching list entry, while the home button asks the server to
 * leave the lobby.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientProto;

/// <summary>
/// Fields under each header come in pairs, with every horizontal control matched by a V
/// counterpart, and the handlers write to both so either orientation shows the same state.
/// </summary>
public class UIRoomCasinoRoulettePage : MonoBehaviour
{
    [Header("horizontal")]
    [SerializeField]
    Button mHomeBtn;
    [SerializeField]
    Button mCashierBtn;
    [SerializeField]
    Button mTransformBtn;
    [SerializeField]
    GameObject mButtonRoot;

    /// <summary>
    /// Summary tiles, one per table type; each is shown only when the latest non-empty room list
    /// has at least one room of that type.
    /// </summary>
    [SerializeField]
    UIRoomCasinoRoulettePageItem mTable24Item;
    [SerializeField]
    UIRoomCasinoRoulettePageItem mTable36Item;
    [SerializeField]
    UIRoomCasinoRoulettePageItem mTable50Item;

    [SerializeField]
    Button mBkgBtn;
    /// <summary>
    /// The four table buttons map to indexes 0 to 3 of dataLst, which is the room list of the type
    /// opened last in the side panel.
    /// </summary>
    [SerializeField]
    Button mTable1Btn;
    [SerializeField]
    Button mTable2Btn;
    [SerializeField]
    Button mTable3Btn;
    [SerializeField]
    Button mTable4Btn;

    [SerializeField]
    Text mTitleText;
    [SerializeField]
    Text mPlayerNumText;
    /// <summary>
    /// One range label per table button; OpenLeftButton fills entry i from room i of the chosen
    /// type, so rooms past the array's length get no label.
    /// </summary>
    [SerializeField]
    Text[] mTableIDRText;

    [Header("vertical")]
    [SerializeField]
    Button mHomeBtnV;
    [SerializeField]
    Button mCashierBtnV;
    [SerializeField]
    Button mTransformBtnV;
    [SerializeField]
    GameObject mButtonRootV;

    [SerializeField]
    UIRoomCasinoRoulettePageItem mTable24ItemV;
    [SerializeField]
    UIRoomCasinoRoulettePageItem mTable36ItemV;
    [SerializeField]
    UIRoomCasinoRoulettePageItem mTable50ItemV;

    [SerializeField]
    Button mBkgBtnV;
    [SerializeField]
    Button mTable1BtnV;
    [SerializeField]
    Button mTable2BtnV;
    [SerializeField]
    Button mTable3BtnV;
    [SerializeField]
    Button mTable4BtnV;

    [SerializeField]
    Text mTitleTextV;
    [SerializeField]
    Text mPlayerNumTextV;
    [SerializeField]
    Text[] mTableIDRTextV;

    /// <summary>
    /// Set by OpenRoomPage and reused by every later room-list query and room-enter request.
    /// </summary>
    string GameID = string.Empty;
    /// <summary>
    /// 当前显示的列表
    /// </summary>
    private Dictionary<Game7.enTableType, List<UIRoomCasinoRoulettePageItem.RoomData>> RoomItemDataDic = null;
    /// <summary>
    /// Points at the list of the type opened last in the side panel; HandleEnterRoomClick indexes
    /// into it.
    /// </summary>
    private List<UIRoomCasinoRoulettePageItem.RoomData> dataLst;


    //当前桌子的最小额度最大额度，人数
    private long CurTable24MinBlind = -1;
    /// <summary>
    /// The min and max blind fields start at -1, meaning no room has been seen yet. They are not
    /// reset between replies, so each range covers every reply received since the component was
    /// created, while the player counts are zeroed on each reply.
    /// </summary>
    private long CurTable24MaxBlind = -1;
    private int CurTable24AllPlayerCount = 0;

    private long CurTable36MinBlind = -1;
    private long CurTable36MaxBlind = -1;
    private int CurTable36AllPlayerCount = 0;

    private long CurTable50MinBlind = -1;
    private long CurTable50MaxBlind = -1;
    private int CurTable50AllPlayerCount = 0;

    /// <summary>
    /// OnDisable stops this coroutine if one is stored here and then clears the field.
    /// </summary>
    Coroutine _tableScrollCor;

    private void Start()
    {
        // Cashier visibility is read once, when the component first starts, and is not checked
        // again on later enables.
        mCashierBtn.gameObject.SetActive(LoginManager.GetInstance().GetIsShowCashier());
        mCashierBtnV.gameObject.SetActive(LoginManager.GetInstance().GetIsShowCashier());
    }
    #region 事件处理
    /// <summary>
    /// 界面打开时 添加监听器
    /// </summary>
    private void OnEnable()
    {
        // The tiles stay hidden until a room-list reply arrives and HandleQueryRoomListEvent shows
        // the non-empty ones.
        mTable24Item.gameObject.SetActive(false);
        mTable24ItemV.gameObject.SetActive(false);
        mTable36Item.gameObject.SetActive(false);
        mTable36ItemV.gameObject.SetActive(false);
        mTable50Item.gameObject.SetActive(false);
        mTable50ItemV.gameObject.SetActive(false);

        // onClick is assigned rather than added, so repeated enables never stack handlers;
        // OnDisable sets it back to null.
        mTable24Item.onClick = HandleRoomItemClick;
        mTable24ItemV.onClick = HandleRoomItemClick;

        mTable36Item.onClick = HandleRoomItemClick;
        mTable36ItemV.onClick = HandleRoomItemClick;

        mTable50Item.onClick = HandleRoomItemClick;
        mTable50ItemV.onClick = HandleRoomItemClick;

        // Button listeners are added here and removed with RemoveAllListeners in OnDisable.
        // Without that pairing, each re-enable would add another copy, and one click would send
        // several requests.
        mHomeBtn.onClick.AddListener(SendLeaveCasinoLobbyPage);
        mHomeBtnV.onClick.AddListener(SendLeaveCasinoLobbyPage);

        // Each lambda fixes its table index. No reference to it is kept, so only
        // RemoveAllListeners can take it off again.
        mTable1Btn.onClick.AddListener(() => { HandleEnterRoomClick(0); });
        mTable1BtnV.onClick.AddListener(() => { HandleEnterRoomClick(0); });

        mTable2Btn.onClick.AddListener(() => { HandleEnterRoomClick(1); });
        mTable2BtnV.onClick.AddListener(() => { HandleEnterRoomClick(1); });

        mTable3Btn.onClick.AddListener(() => { HandleEnterRoomClick(2); });
        mTable3BtnV.onClick.AddListener(() => { HandleEnterRoomClick(2); });

        mTable4Btn.onClick.AddListener(() => { HandleEnterRoomClick(3); });
        mTable4BtnV.onClick.AddListener(() => { HandleEnterRoomClick(3); });

        mCashierBtn.onClick.AddListener(HandleCashierEvent);
        mCashierBtnV.onClick.AddListener(HandleCashierEvent);
        mTransformBtn.onClick.AddListener(HandleTransactionEvent);
        mTransformBtnV.onClick.AddListener(HandleTransactionEvent);
    }


    /// <summary>
    /// A value of -1 means polling is off. It stays -1 until OpenRoomPage or a room-list reply sets
    /// a deadline.
    /// </summary>
    float _nextRequireTime = -1; // 下次请求房间列表 time.time > nextRequireTime 则请求服务器
    /// <summary>
    /// Seconds between a room-list reply and the next query.
    /// </summary>
    float _requireClipTime = 20;
    /// <summary>
    /// Seconds to wait for a reply before sending the query again.
    /// </summary>
    float _waitServerTime = 5;
    private void Update()
    {
        // Example: a reply at time 100 sets the deadline to 120. Once Time.time passes 120 a query
        // goes out and the deadline becomes 125, so the page retries every 5 seconds while no
        // reply comes, and each reply moves the wait back to 20 seconds.
        if (_nextRequireTime < Time.time && _nextRequireTime != -1)
        {
            // 再次请求房间列表
            LobbyManager.GetInstance().SendQueryRoomList(GameID, -10);
            _nextRequireTime = Time.time + _waitServerTime;
        }
    }

    /// <summary>
    /// 界面关闭时 移除监听
    /// </summary>
    private void OnDisable()
    {
        // Stops any stored coroutine so it does not resume on a disabled page.
        if (_tableScrollCor != null)
        {
            StopCoroutine(_tableScrollCor);
            _tableScrollCor = null;
        }

        // 取消跳转房间的监听
        mTable24Item.onClick = null;
        mTable24ItemV.onClick = null;

        mTable36Item.onClick = null;
        mTable36ItemV.onClick = null;

        mTable50Item.onClick = null;
        mTable50ItemV.onClick = null;

        // GetInstanceWithoutCreate is used so that tearing down the page does not create the
        // notifier when none exists.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME7, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LEAVE_ROULETTE_GAME7, HandleLeaveRouletteEvent);
        }

        // Removes every listener, including the index lambdas from OnEnable, so the next OnEnable
        // starts with one listener per button. The background buttons' close listener is handled
        // separately, through RemoveLeftListerner.
        mHomeBtn.onClick.RemoveAllListeners();
        mHomeBtnV.onClick.RemoveAllListeners();

        mTable1Btn.onClick.RemoveAllListeners();
        mTable1BtnV.onClick.RemoveAllListeners();
        mTable2Btn.onClick.RemoveAllListeners();
        mTable2BtnV.onClick.RemoveAllListeners();
        mTable3Btn.onClick.RemoveAllListeners();
        mTable3BtnV.onClick.RemoveAllListeners();
        mTable4Btn.onClick.RemoveAllListeners();
        mTable4BtnV.onClick.RemoveAllListeners();

        mCashierBtn.onClick.RemoveAllListeners();
        mCashierBtnV.onClick.RemoveAllListeners();

        mTransformBtn.onClick.RemoveAllListeners();
        mTransformBtnV.onClick.RemoveAllListeners();

        // The next non-empty room-list reply builds a new dictionary.
        if (RoomItemDataDic != null)
        {
            RoomItemDataDic.Clear();
            RoomItemDataDic = null;
        }
    }

    private void OnDestroy()
    {
        // Repeats the unsubscription from OnDisable so the notifier keeps no handler that points
        // at a destroyed page.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME7, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LEAVE_ROULETTE_GAME7, HandleLeaveRouletteEvent);
        }

        // Drops the references to the serialized controls and to the room data once the page is
        // destroyed.
        mHomeBtn = null;
        mHomeBtnV = null;

        mCashierBtn = null;
        mCashierBtnV = null;

        mTransformBtn = null;
        mTransformBtnV = null;

        mButtonRoot = null;
        mButtonRootV = null;

        mTable24Item = null;
        mTable24ItemV = null;

        mTable36Item = null;
        mTable36ItemV = null;

        mTable50Item = null;
        mTable50ItemV = null;

        mBkgBtn = null;
        mBkgBtnV = null;

        mTable1Btn = null;
        mTable1BtnV = null;

        mTable2Btn = null;
        mTable2BtnV = null;

        mTable3Btn = null;
        mTable3BtnV = null;

        mTable4Btn = null;
        mTable4BtnV = null;

        mTitleText = null;
        mTitleTextV = null;

        mPlayerNumText = null;
        mPlayerNumTextV = null;

        mTableIDRText = null;
        mTableIDRTextV = null;

        RoomItemDataDic = null;

        dataLst = null;
    }
    #region 功能按钮
    private void HandleCashierEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The standard bank page is used when the app identifier differs from
        // LoginManager.NORMAL_APP_LIVE_ID or when the game runs as a Windows player; only the
        // remaining case uses the Gartaro bank page.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject page = UGUITools.Push(UGUITools.S_BANKPAGE);
            if (page != null)
            {
                // The pushed page may carry either the horizontal or the vertical bank script, so
                // the horizontal one is tried first and the vertical one after it.
                var bankPageScript = page.GetComponent<UIBankPage>();
                if (bankPageScript != null)
                {
                    bankPageScript.OpenBankPage(false, true, string.Empty);
                }
                else
                {
                    var bankVerticalPageScript = page.GetComponent<UIBankPageForVertical>();
                    if (bankVerticalPageScript != null)
                        bankVerticalPageScript.OpenBankPage(false, true, string.Empty, true);
                }
            }
        }
        else
        {
            GameObject page = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO);
            if (page != null)
            {
                var bankPageScript = page.GetComponent<UIBankGartaroPage>();
                if (bankPageScript != null)
                {
                    bankPageScript.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }
    #endregion

    #region 左侧按钮面板
    /// <summary>
    /// Called on each OpenLeftButton so a click on the background hides the panel; CloseLeftButton
    /// removes the listener again.
    /// </summary>
    void AddLeftListener()
    {
        mBkgBtn.onClick.AddListener(CloseLeftButton);
        mBkgBtnV.onClick.AddListener(CloseLeftButton);
    }

    private void RemoveLeftListerner()
    {
        mBkgBtn.onClick.RemoveListener(CloseLeftButton);
        mBkgBtnV.onClick.RemoveListener(CloseLeftButton);
    }

    /// <summary>
    /// Shows the side panel for one table type: the type's title, its total player count, and one
    /// range label per room, and it makes that type's list the target of the table buttons.
    /// </summary>
    private void OpenLeftButton(List<UIRoomCasinoRoulettePageItem.RoomData> data, Game7.enTableType type)
    {
        // Types outside the dictionary's keys leave the panel closed.
        if (!RoomItemDataDic.ContainsKey(type))
            return;

        mButtonRoot.SetActive(true);
        mButtonRootV.SetActive(true);
        AddLeftListener();
        switch (type)
        {
            case Game7.enTableType.T24:
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                mTitleTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                // Concatenating with string.Empty turns the count into text.
                mPlayerNumText.text = CurTable24AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable24AllPlayerCount + string.Empty;
                break;
            case Game7.enTableType.T36:
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                mTitleTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                mPlayerNumText.text = CurTable36AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable36AllPlayerCount + string.Empty;
                break;
            case Game7.enTableType.T50:
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                mTitleTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                mPlayerNumText.text = CurTable50AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable50AllPlayerCount + string.Empty;
                break;
            default:
                mTitleText.text = string.Empty;
                mTitleTextV.text = string.Empty;
                mPlayerNumText.text = string.Empty;
                mPlayerNumTextV.text = string.Empty;
                break;
        }
        // From here on dataLst holds this type's rooms, so the table buttons enter rooms of this
        // type. Example: three T36 rooms fill labels 0 to 2, and label 3 keeps whatever text it
        // had before.
        dataLst = RoomItemDataDic[type];
        for (int i = 0; i < dataLst.Count; i++)
        {
            if (i < mTableIDRText.Length)
            {
                mTableIDRText[i].text = dataLst[i].idrValue;
                Game7.UIGame7Config.AutoFixTextSize(mTableIDRText[i], 31);
            }
            if (i < mTableIDRTextV.Length)
            {
                mTableIDRTextV[i].text = dataLst[i].idrValue;
                Game7.UIGame7Config.AutoFixTextSize(mTableIDRTextV[i], 31);
            }
        }

        // Sets each label's width to its preferred width so the box fits the new player count
        // text.
        mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth, mPlayerNumText.rectTransform.sizeDelta.y);
        mPlayerNumTextV.rectTransform.sizeDelta = new Vector2(mPlayerNumTextV.preferredWidth, mPlayerNumTextV.rectTransform.sizeDelta.y);
    }

    /// <summary>
    /// Plays the click sound, hides the panel in both layouts and removes the background close
    /// listener.
    /// </summary>
    private void CloseLeftButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);
        RemoveLeftListerner();
    }
    #endregion

    /// <summary>
    /// Sends the leave-lobby command serialized with JsonUtility. The page does not close here;
    /// HandleLeaveRouletteEvent closes it when a successful reply arrives.
    /// </summary>
    private void SendLeaveCasinoLobbyPage()
    {
        ClientProto.CS_SUBS_LEAVE_NUMBERGAME_LOBBY req = new CS_SUBS_LEAVE_NUMBERGAME_LOBBY();
        req.cmd = (int)ClientProto.command.CMD_LEAVE_NUMBERGAME_LOBBY;
        string sCmd = JsonUtility.ToJson(req);
        NetworkManager.Send(sCmd);
    }

    private void HandleLeaveRouletteEvent(int iEventID, object args)
    {
        // The cast expects the notifier to pass EventArgs_LeaveRoulette for this event id.
        EventArgs_LeaveRoulette eArgs = (EventArgs_LeaveRoulette)args;
        ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY res = eArgs.mLeaveLobby;

        if (res.isOk)
        {
            // Closes the page through whichever lobby singleton exists, trying the horizontal one
            // first.
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().CloseRoomPage();
            }
            else if (UILobbyForVerticalReal.GetInstance() != null)
            {
                UILobbyForVerticalReal.GetInstance().CloseRoomPage();
            }
        }
        else
        {
            GameObject msgBox = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (msgBox)
            {
                string strInfo = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_LEAVE_ERROR);
                // Builds the error text by filling the localized template's {ROOMID}, {BLINDMIN}
                // and {BLINDMAX} placeholders from the reply, with the blinds formatted by GetKg.
                strInfo = strInfo.Replace("{ROOMID}", res.inRoomId.ToString());
                strInfo = strInfo.Replace("{BLINDMIN}", Game7.UIGame7Config.GetKg(res.blindMin));
                strInfo = strInfo.Replace("{BLINDMAX}", Game7.UIGame7Config.GetKg(res.blindMax));

                string roomTypeStr = string.Empty;
                // Room types other than the three roulette ones leave roomTypeStr empty.
                switch ((RoomTypes)res.roomType)
                {
                    case RoomTypes.Roulette24:
                        roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                        break;
                    case RoomTypes.Roulette36:
                        roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                        break;
                    case RoomTypes.Roulette50:
                        roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                        break;
                    default:
                        break;
                }
                string gameName = string.Empty;
                // Only game id "7" gets the game-name prefix and the {ROOMTYPE} replacement. For
                // any other id, the template's {ROOMTYPE} text is left as it is and no prefix is
                // added. Example: a Roulette36 room on game "7" puts the 36-table title in place
                // of {ROOMTYPE}.
                switch (res.inGameId)
                {
                    case "7":
                        gameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_GAME_NAME) + " : ";
                        strInfo = strInfo.Replace("{ROOMTYPE}", roomTypeStr);
                        break;
                    default:
                        break;
                }
                strInfo = (gameName + strInfo);

                UITipsPage tipSc = msgBox.GetComponent<UITipsPage>();
                tipSc.OpenTipsPage(strInfo, 2f);
            }
        }
    }

    /// <summary>
    /// Messagebox回调
    /// </summary>
    /// <param name="eType"></param>
    private void HandleMessageBoxEvent(enBoxType eType)
    {
        // Pops the message box whatever button type was pressed.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    private void HandleEnterRoomClick(int index)
    {
        // Indexes past the end of dataLst are ignored, such as table 4 when the chosen type has
        // only three rooms.
        if (index < dataLst.Count)
        {
            print("enter room : " + gameObject.name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
            // The room id is sent as a string together with the stored GameID.
            LobbyManager.GetInstance().SendRoomEnter(GameID, dataLst[index].roomId.ToString(), -1L);
        }
    }

    /// <summary>
    /// 选择不同的房间
    /// </summary>
    /// <param name="tableType"></param>
    private void HandleRoomItemClick(Game7.enTableType tableType)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Only types present in the latest reply's dictionary open the side panel.
        if (RoomItemDataDic.ContainsKey(tableType))
        {
            var data = RoomItemDataDic[tableType];
            OpenLeftButton(data, tableType);
        }
    }

    /// <summary>
    /// Opens the bank record page in its NumberGame mode.
    /// </summary>
    private void HandleTransactionEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("银行存取记录");
        GameObject bankRecordObj = UGUITools.Push(UGUITools.S_BANKRECORDPAGE);
        if (bankRecordObj != null)
        {
            var bankRecordPageSc = bankRecordObj.GetComponent<UIBankRecordPage>();
            if (bankRecordPageSc != null)
            {
                bankRecordPageSc.OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType.NumberGame);
            }
        }
    }
    private void HandleQueryRoomListEvent(int iEventID, object args)
    {
        // Every reply, even an error or an empty one, moves the next query 20 seconds out.
        _nextRequireTime = Time.time + _requireClipTime;
        EventArgs_QueryRoomList_Game7 eArgs = (EventArgs_QueryRoomList_Game7)args;
        RouletteProto.SC_SUBS_QUERY_ROOMLIST res = eArgs.mQueryRoomListRes;

        // If willShowMessage parses as an integer, it is treated as an enLanguage key and
        // localized. Any other text is shown as it is. An empty result shows no message box.
        if (res.willShowMessage != null && res.willShowMessage.Length > 0)
        {
            int iErrorCode = 0;
            string errString = string.Empty;
            if (int.TryParse(res.willShowMessage, out iErrorCode))
            {
                errString = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)iErrorCode);
            }
            else
            {
                errString = res.willShowMessage;
            }
            if (errString != null && errString != string.Empty)
            {
                GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX);
                if (messageBoxObj != null)
                {
                    var messageBoxScript = messageBoxObj.GetComponent<UIMessageBoxPage>();
                    if (messageBoxScript != null)
                    {
                        messageBoxScript.OpenMessageBox(
                            enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                            errString,
                            HandleMessageBoxEvent);
                    }
                }
            }
        }
        // Pops the tips page, which OpenRoomPage may have pushed for the back-lobby notice.
        UGUITools.Pop(UGUITools.S_TIPSPAGE);
        // Tiles are hidden first so a type missing from this reply does not keep showing data from
        // the previous reply.
        mTable24Item.gameObject.SetActive(false);
        mTable24ItemV.gameObject.SetActive(false);
        mTable36Item.gameObject.SetActive(false);
        mTable36ItemV.gameObject.SetActive(false);
        mTable50Item.gameObject.SetActive(false);
        mTable50ItemV.gameObject.SetActive(false);

        // With no rooms, the method returns before rebuilding, which leaves RoomItemDataDic and
        // the counters as the previous reply set them. The game-closed box appears only when the
        // server sent no message of its own, so the player never gets two boxes.
        if (res.roomList == null || res.roomList.Length == 0)
        {
            if (string.IsNullOrEmpty(res.willShowMessage))
            {
                GameObject messageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
                if (messageBox != null)
                {
                    var messageBoxScript = messageBox.GetComponent<UIMessageBoxPage>();
                    if (messageBoxScript != null)
                    {
                        messageBoxScript.OpenMessageBox(
                            enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_QUERY_FIXROOM_GAME_IS_CLOSE),
                            HandleMessageBoxEvent);
                    }
                }
            }
            return;
        }

        // All three keys are added up front, so the Count checks below and OpenLeftButton can
        // index them without a lookup failing.
        RoomItemDataDic = new Dictionary<Game7.enTableType, List<UIRoomCasinoRoulettePageItem.RoomData>>();
        RoomItemDataDic.Add(Game7.enTableType.T24, new List<UIRoomCasinoRoulettePageItem.RoomData>());
        RoomItemDataDic.Add(Game7.enTableType.T36, new List<UIRoomCasinoRoulettePageItem.RoomData>());
        RoomItemDataDic.Add(Game7.enTableType.T50, new List<UIRoomCasinoRoulettePageItem.RoomData>());
        // Player totals are summed fresh on each reply.
        CurTable24AllPlayerCount = 0;
        CurTable36AllPlayerCount = 0;
        CurTable50AllPlayerCount = 0;
        // Rooms whose roomType is not one of the three roulette types are skipped.
        foreach (RouletteProto.oneRoom room in res.roomList)
        {
            if (room.roomType == (int)RoomTypes.Roulette24)
            {
                UIRoomCasinoRoulettePageItem.RoomData roomData = new UIRoomCasinoRoulettePageItem.RoomData();
                // Each room's label is its own blind range: GetKg of the minimum and GetKg of the
                // maximum, joined by a dash.
                roomData.idrValue = Game7.UIGame7Config.GetKg(room.blindMin) + "-" + Game7.UIGame7Config.GetKg(room.blindMax);
                roomData.playerCount = room.playerCount;
                roomData.roomId = room.roomId;
                roomData.Historys = room.balls;
                RoomItemDataDic[Game7.enTableType.T24].Add(roomData);
                CurTable24AllPlayerCount += room.playerCount;
                // Keeps the lowest blindMin and the highest blindMax seen. Example: T24 rooms with
                // blinds 100-1000 and 500-5000 give a min of 100 and a max of 5000, so the tile
                // shows GetKg(100)-GetKg(5000).
                if (CurTable24MinBlind == -1)
                {
                    CurTable24MinBlind = room.blindMin;
                }
                else
                {
                    CurTable24MinBlind = CurTable24MinBlind < room.blindMin ? CurTable24MinBlind : room.blindMin;
                }

                if (CurTable24MaxBlind == -1)
                {
                    CurTable24MaxBlind = room.blindMax;
                }
                else
                {
                    CurTable24MaxBlind = CurTable24MaxBlind > room.blindMax ? CurTable24MaxBlind : room.blindMax;
                }
            }
            else if (room.roomType == (int)RoomTypes.Roulette36)
            {
                // Same grouping and range tracking as the T24 branch, for Roulette36 rooms.
                UIRoomCasinoRoulettePageItem.RoomData roomData = new UIRoomCasinoRoulettePageItem.RoomData();
                roomData.idrValue = Game7.UIGame7Config.GetKg(room.blindMin) + "-" + Game7.UIGame7Config.GetKg(room.blindMax);
                roomData.playerCount = room.playerCount;
                roomData.roomId = room.roomId;
                roomData.Historys = room.balls;
                RoomItemDataDic[Game7.enTableType.T36].Add(roomData);
                CurTable36AllPlayerCount += room.playerCount;
                if (CurTable36MinBlind == -1)
                {
                    CurTable36MinBlind = room.blindMin;
                }
                else
                {
                    CurTable36MinBlind = CurTable36MinBlind < room.blindMin ? CurTable36MinBlind : room.blindMin;
                }

                if (CurTable36MaxBlind == -1)
                {
                    CurTable36MaxBlind = room.blindMax;
                }
                else
                {
                    CurTable36MaxBlind = CurTable36MaxBlind > room.blindMax ? CurTable36MaxBlind : room.blindMax;
                }
            }
            else if (room.roomType == (int)RoomTypes.Roulette50)
            {
                RoomItemDataDic[Game7.enTableType.T50] = RoomItemDataDic[Game7.enTableType.T50] ?? new List<UIRoomCasinoRoulettePageItem.RoomData>();
                // Same grouping and range tracking as the T24 branch, for Roulette50 rooms.
                UIRoomCasinoRoulettePageItem.RoomData roomData = new UIRoomCasinoRoulettePageItem.RoomData();
                roomData.idrValue = Game7.UIGame7Config.GetKg(room.blindMin) + "-" + Game7.UIGame7Config.GetKg(room.blindMax);
                roomData.playerCount = room.playerCount;
                roomData.roomId = room.roomId;
                roomData.Historys = room.balls;
                RoomItemDataDic[Game7.enTableType.T50].Add(roomData);
                CurTable50AllPlayerCount += room.playerCount;
                if (CurTable50MinBlind == -1)
                {
                    CurTable50MinBlind = room.blindMin;
                }
                else
                {
                    CurTable50MinBlind = CurTable50MinBlind < room.blindMin ? CurTable50MinBlind : room.blindMin;
                }

                if (CurTable50MaxBlind == -1)
                {
                    CurTable50MaxBlind = room.blindMax;
                }
                else
                {
                    CurTable50MaxBlind = CurTable50MaxBlind > room.blindMax ? CurTable50MaxBlind : room.blindMax;
                }
            }
        }

        // Each tile shows the type's overall blind range, the summed player count, and the ball
        // history of only the first room of that type.
        if (RoomItemDataDic[Game7.enTableType.T24].Count > 0)
        {
            mTable24Item.SetRoomItemData(Game7.UIGame7Config.GetKg(CurTable24MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable24MaxBlind), CurTable24AllPlayerCount, RoomItemDataDic[Game7.enTableType.T24][0].Historys);
            mTable24Item.gameObject.SetActive(true);
            mTable24ItemV.SetRoomItemData(Game7.UIGame7Config.GetKg(CurTable24MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable24MaxBlind), CurTable24AllPlayerCount, RoomItemDataDic[Game7.enTableType.T24][0].Historys);
            mTable24ItemV.gameObject.SetActive(true);
        }
        if (RoomItemDataDic[Game7.enTableType.T36].Count > 0)
        {
            mTable36Item.SetRoomItemData(Game7.UIGame7Config.GetKg(CurTable36MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable36MaxBlind), CurTable36AllPlayerCount, RoomItemDataDic[Game7.enTableType.T36][0].Historys);
            mTable36Item.gameObject.SetActive(true);
            mTable36ItemV.SetRoomItemData(Game7.UIGame7Config.GetKg(CurTable36MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable36MaxBlind), CurTable36AllPlayerCount, RoomItemDataDic[Game7.enTableType.T36][0].Historys);
            mTable36ItemV.gameObject.SetActive(true);
        }
        if (RoomItemDataDic[Game7.enTableType.T50].Count > 0)
        {
            mTable50Item.SetRoomItemData(Game7.UIGame7Config.GetKg(CurTable50MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable50MaxBlind), CurTable50AllPlayerCount, RoomItemDataDic[Game7.enTableType.T50][0].Historys);
            mTable50Item.gameObject.SetActive(true);
            mTable50ItemV.SetRoomItemData(Game7.UIGame7Config.GetKg(CurTable50MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable50MaxBlind), CurTable50AllPlayerCount, RoomItemDataDic[Game7.enTableType.T50][0].Historys);
            mTable50ItemV.gameObject.SetActive(true);
        }
    }
    #endregion
    /// <summary>
    /// Public entry for showing the page; call it with the game id each time the page opens.
    /// </summary>
    public void OpenRoomPage(string strGameID)
    {
        // Starts with the side panel hidden in both layouts.
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);

        GameID = strGameID;
        // Unsubscribing before subscribing keeps one handler per event even when the page is
        // opened several times.
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME7, HandleQueryRoomListEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME7, HandleQueryRoomListEvent);
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LEAVE_ROULETTE_GAME7, HandleLeaveRouletteEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_LEAVE_ROULETTE_GAME7, HandleLeaveRouletteEvent);
        LobbyManager.GetInstance().SendQueryRoomList(strGameID, -10);
        // Starts polling: if no reply arrives within 5 seconds, Update sends the query again.
        _nextRequireTime = Time.time + _waitServerTime;
        // When mBackLobbyInfo is set, it is shown as a tip, and the room-list reply pops that tips
        // page again.
        if (!string.IsNullOrEmpty(LobbyManager.GetInstance().mBackLobbyInfo))
        {
            GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (tipsObj != null)
            {
                UITipsPage tipsScript = tipsObj.GetComponent<UITipsPage>();
                if (tipsScript != null)
                {
                    tipsScript.OpenTipsPage(LobbyManager.GetInstance().mBackLobbyInfo, 2f);
                }
            }
        }
    }
}
