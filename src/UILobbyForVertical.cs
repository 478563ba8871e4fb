/*
 * Drives a lobby screen: Start picks which paired horizontal and vertical buttons and cashier
 * sections are visible from LoginManager flags, queries the jackpot, and then either forces name
 * entry or goes on to query unread mail and show any pending back-to-lobby tip. Button listeners
 * are added in OnEnable and removed in OnDisable, and they open the mail, settings and bank record
 * pages. The mail-read reply comes back through a GlobalEventNotify event that is subscribed in
 * Start and unsubscribed in OnDestroy. Update polls the balance every 11 seconds and turns Escape
 * into a confirm box that returns to the login state.
 */
using System;
using com.CalriTia.StateMachine;
using UnityEngine;
using UnityEngine.UI;

public class UILobbyForVertical : MonoBehaviour
{
    /// <summary>
    /// Each control comes as an H and a V copy, and every access checks for null first, so either
    /// copy can be left unassigned in a layout.
    /// </summary>
    [SerializeField]
    Button m_MailButtonH;
    [SerializeField]
    Button m_MailButtonV;
    [SerializeField]
    Button m_SettingButtonH;
    [SerializeField]
    Button m_SettingButtonV;
    [SerializeField]
    Button m_TransactionButtonH;
    [SerializeField]
    Button m_TransactionButtonV;
    [SerializeField]
    GameObject m_CachierFatherH;
    [SerializeField]
    GameObject m_CachierFatherV;

 
    [SerializeField]
    UIRoomCasinoRoulettePage m_CasinoPage;

    /// <summary>
    /// Time.time after which Update sends the next balance check; Start sets the first value.
    /// </summary>
    float mNextCheckBalanceTime;

 
   
    /// <summary>
    /// Holds the escape confirm box while it exists, so that repeated Escape presses don't push a
    /// second box.
    /// </summary>
    private GameObject mEscapeMessageBox;

    bool isShowDomino=true;
    bool isShowSeven =true;
    bool isShowTexas2 = true;
    bool isShowSeven2 = true;
    bool isShowDomin2 = true;


    void Awake()
    {
      

        // Hides the mail buttons for one app identifier outside the Windows player. Start runs
        // after this and sets the mail buttons active or inactive again in both of its IsShowStore
        // branches.
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            if (m_MailButtonH != null)
            {
                m_MailButtonH.gameObject.SetActive(false);
            }
            if (m_MailButtonV != null)
            {
                m_MailButtonV.gameObject.SetActive(false);
            }
        }

        if (!LoginManager.GetInstance().GetIsShowCashier())
        {
        }
    }


    void Start()
    {
        SoundManager.GetInstance().PlayBG(SoundConfig.BGM, false);

        // The cashier parents first follow the lobby-only cashier flag. The IsShowStore block
        // further down can then force them back on, so these two blocks must keep their order.
        if (LoginManager.GetInstance().GetIsShowCashierOnlyForLobby())
        {
            if (m_CachierFatherH != null)
            {
                m_CachierFatherH.gameObject.SetActive(true);
            }
            if (m_CachierFatherV != null)
            {
                m_CachierFatherV.gameObject.SetActive(true);
            }
        }

        else
        {
            if (m_CachierFatherH != null)
            {
                m_CachierFatherH.gameObject.SetActive(false);
            }
            if (m_CachierFatherV != null)
            {
                m_CachierFatherV.gameObject.SetActive(false);
            }
        }


        if (LoginManager.GetInstance().IsSkin11Copy)
        {


        }

        ClientProto.AccountBaseInfo info = LoginManager.GetInstance().GetAccountBaseInfo();
        // The handler is subscribed before SendQueryMailRead runs further down, so the reply
        // always finds a listener.
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, HandleQueryMailReadEvent);
        // The first balance check waits 11 seconds. For example, if Start runs at Time.time 2,
        // Update sends the first check once the time passes 13.
        mNextCheckBalanceTime = Time.time + 11;
        LobbyManager.GetInstance().SendQueryJackPot();


        Debug.Log("<color=#00ff00> is show store is " + LoginManager.GetInstance().IsShowStore + "</color>");
        // When the store is shown, the transaction and mail buttons are hidden and the cashier
        // parents are shown. Otherwise the transaction and mail buttons are shown, and the cashier
        // state from above is kept.
        if (LoginManager.GetInstance().IsShowStore)
        {
            if (m_TransactionButtonH != null)
            {
                m_TransactionButtonH.gameObject.SetActive(false);
            }
            if (m_TransactionButtonV != null)
            {
                m_TransactionButtonV.gameObject.SetActive(false);
            }
            if (m_MailButtonH != null)
            {
                m_MailButtonH.gameObject.SetActive(false);
            }
            if (m_MailButtonV != null)
            {
                m_MailButtonV.gameObject.SetActive(false);
            }
            if (m_CachierFatherH != null)
            {
                m_CachierFatherH.gameObject.SetActive(true);
            }
            if (m_CachierFatherV != null)
            {
                m_CachierFatherV.gameObject.SetActive(true);
            }
        }
        else
        {
            if (m_TransactionButtonH != null)
            {
                m_TransactionButtonH.gameObject.SetActive(true);
            }
            if (m_TransactionButtonV != null)
            {
                m_TransactionButtonV.gameObject.SetActive(true);
            }
            if (m_MailButtonH != null)
            {
                m_MailButtonH.gameObject.SetActive(true);
            }
            if (m_MailButtonV != null)
            {
                m_MailButtonV.gameObject.SetActive(true);
            }
        }

        if (m_SettingButtonH != null)
        {
            m_SettingButtonH.gameObject.SetActive(true);
        }
        if (m_SettingButtonV != null)
        {
            m_SettingButtonV.gameObject.SetActive(true);
        }

        if (m_CasinoPage != null)
        {
            m_CasinoPage.OpenRoomPage("7");
        }

        
        if (info != null)
        {
            // An account with a null or empty name is sent to the name input page. The early
            // return skips the mail query, the back-lobby tip and the message queue clear, but the
            // subscription and the jackpot query above have already run.
            if (info.name == null || info.name.Equals(string.Empty))
            {
                Debug.LogError("startPage");


                GameObject page = UGUITools.Push(UGUITools.S_INPUTNAMEPAGE);

                if (page != null)
                {
                    UIInputNamePage inputpage = page.GetComponent<UIInputNamePage>();
                    if (inputpage != null)
                    {
                        inputpage.OpenInputNamePage();
                    }
                }


                return;

            }
        }

        SendQueryMailRead();

        Debug.LogError("backReason:" + LobbyManager.GetInstance().mBackLobbyInfo);
        // A non-empty back-lobby reason is shown once as a tip with a 1f argument. It is then
        // reset to empty even when no tips page was pushed, so it never shows again on a later
        // Start.
        if (LobbyManager.GetInstance().mBackLobbyInfo != null && string.Empty != LobbyManager.GetInstance().mBackLobbyInfo)
        {
           
                GameObject page = UGUITools.Push(UGUITools.S_TIPSPAGE);
                if (page != null)
                {
                    UITipsPage pageScript = page.GetComponent<UITipsPage>();
                    if (pageScript != null)
                    {
                        Debug.LogError("backReason222:" + LobbyManager.GetInstance().mBackLobbyInfo);
                        pageScript.OpenTipsPage(LobbyManager.GetInstance().mBackLobbyInfo, 1f);
                    }
                }
                LobbyManager.GetInstance().mBackLobbyInfo = string.Empty;
            }

        // This runs only on the normal path; the empty-name return above leaves the queue
        // untouched.
        LobbyManager.GetInstance().msgQueue.Clear();
    }

    private void Update()
    {
        // Escape opens the confirm box only when no box is held in mEscapeMessageBox.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mEscapeMessageBox == null)
            {
                ShowTuiChuBox();
            }
        }

        // When the deadline passes, the next deadline is set 11 seconds after the current time,
        // not after the old deadline. This keeps checks at least 11 seconds apart even if a frame
        // runs late.
        if (Time.time > mNextCheckBalanceTime)
        {
            mNextCheckBalanceTime = Time.time + 11; 
            LobbyManager.GetInstance().SendCheckBalance();
        }
    }
    void SendQueryMailRead()
    {
        if (LoginManager.GetInstance().IsSkin11Copy)
        {


        }

        // The query is sent only when the store is hidden, which is the same case in which Start
        // shows the mail buttons. The reply comes back as EVENT_CMD_QUERY_MAIL_ISREAD.
        if (!LoginManager.GetInstance().IsShowStore)
        {
            // The request carries only its command id and is serialized to JSON before it is sent.
            ClientProto.CS_SUBS_QUERY_MAIL_ISREAD msg = new ClientProto.CS_SUBS_QUERY_MAIL_ISREAD();
            msg.cmd = (int)ClientProto.command.CMD_LOBBY_QUERY_MAIL_ISREAD;

            string jsonMsg = JsonUtility.ToJson(msg);
            NetworkManager.Send(jsonMsg, false);
        }
    }

    void HandleQueryMailReadEvent(int iEventID, System.Object args)
    {
        // A direct cast, so the event argument must be an EventArgs_MailIsRead, or this throws.
        EventArgs_MailIsRead mailEventArg = (EventArgs_MailIsRead)args;

        // A box is offered only when the reply reports unread mail. The unread count is formatted
        // into the localized content text.
        if (mailEventArg.mMailIsRead.isHaveUnreadMail)
        {
            GameObject page = UGUITools.Push(UGUITools.S_MESSAGEBOX);
            if (page)
            {
                UIMessageBoxPage pageScript = page.GetComponent<UIMessageBoxPage>();
                pageScript.OpenMessageBox(enMessageBoxType.enMessageBoxType_READ_CLOSE,
                                          LocManager.GetInstance().GetText(enLanguage.KEY_UNREAD_MESSAGE_TITLE),
                                          string.Format(LocManager.GetInstance().GetText(enLanguage.KEY_UNREAD_MESSAGE_CONTENT), mailEventArg.mMailIsRead.unreadMailCount),
                                          new HandleMessageBoxDelegate(QueryMailCallBack));
            }

        }
    }

    /// <summary>
    /// OK opens the mail page and then pops the message box; CANCEL only pops the box. Any other
    /// value leaves the box open.
    /// </summary>
    void QueryMailCallBack(enBoxType eType)
    {
        switch (eType)
        {
            case enBoxType.OK:
                HandleMailEvent();
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                break;

            case enBoxType.CANCEL:
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                break;

        }
    }

    void ShowTuiChuBox()
    {
        // The pushed page is stored before anything else, so a new box is blocked even if
        // OpenMessageBox isn't reached.
        mEscapeMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        UIMessageBoxPage pageScript = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (pageScript != null)
        {
            pageScript.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                                      LocManager.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                                      LocManager.GetInstance().GetText(enLanguage.KEY_ESCAPE_LOBBY), 
                                      new HandleMessageBoxDelegate(SendBackMsg));
        }
    }
    /// <summary>
    /// The box is popped whatever the choice; only OK then switches the state machine to
    /// CStateLogin.
    /// </summary>
    private void SendBackMsg(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (eType == enBoxType.OK)
        {
            CStateMachine.ChangeState("CStateLogin", false);
        }
    }

    void OnDestroy()
    {
        // GetInstanceWithoutCreate keeps teardown from creating a notifier just to unsubscribe
        // from it.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, HandleQueryMailReadEvent);
        }
        // Unity calls OnDisable before OnDestroy, so the click listeners have already been removed
        // when these references are cleared.
        m_MailButtonH = null;
        m_MailButtonV = null;
        m_SettingButtonH = null;
        m_SettingButtonV = null;
        m_TransactionButtonH = null;
        m_TransactionButtonV = null;
    }

    /// <summary>
    /// Each enable adds one listener per assigned button, and OnDisable removes the same delegates.
    /// Without that pairing, toggling the object would stack duplicate click handlers.
    /// </summary>
    void OnEnable()
    {
        if (m_MailButtonH != null)
        {
            m_MailButtonH.onClick.AddListener(HandleMailEvent);
        }
        if (m_MailButtonV != null)
        {
            m_MailButtonV.onClick.AddListener(HandleMailEvent);
        }
        if (m_SettingButtonH != null)
        {
            m_SettingButtonH.onClick.AddListener(HandleSettingEvent);
        }
        if (m_SettingButtonV != null)
        {
            m_SettingButtonV.onClick.AddListener(HandleSettingEvent);
        }
        if (m_TransactionButtonH != null)
        {
            m_TransactionButtonH.onClick.AddListener(HandleTransactionEvent);
        }
        if (m_TransactionButtonV != null)
        {
            m_TransactionButtonV.onClick.AddListener(HandleTransactionEvent);
        }
    }

    void OnDisable()
    {
        if (m_MailButtonH != null)
        {
            m_MailButtonH.onClick.RemoveListener(HandleMailEvent);
        }
        if (m_MailButtonV != null)
        {
            m_MailButtonV.onClick.RemoveListener(HandleMailEvent);
        }
        if (m_SettingButtonH != null)
        {
            m_SettingButtonH.onClick.RemoveListener(HandleSettingEvent);
        }
        if (m_SettingButtonV != null)
        {
            m_SettingButtonV.onClick.RemoveListener(HandleSettingEvent);
        }
        if (m_TransactionButtonH != null)
        {
            m_TransactionButtonH.onClick.RemoveListener(HandleTransactionEvent);
        }
        if (m_TransactionButtonV != null)
        {
            m_TransactionButtonV.onClick.RemoveListener(HandleTransactionEvent);
        }
    }

    /// <summary>
    /// This is reached both from the mail buttons and from the OK choice of the unread-mail box, so
    /// it plays a click sound in both cases.
    /// </summary>
    void HandleMailEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("邮件");

        GameObject page = UGUITools.Push(UGUITools.S_MAILPAGE);
        if (page != null)
        {


            // The pushed mail page carries a different component in vertical mode, so the script
            // type is chosen by LoginManager.IsVerticalMode.
            if (LoginManager.IsVerticalMode)
            {
                UIMailPageForVertical pageScript = page.GetComponent<UIMailPageForVertical>();

                if (pageScript != null)
                {
                    pageScript.OpenMailPage();
                }
            }
            else
            {
                UIMailPage pageScript = page.GetComponent<UIMailPage>();

                if (pageScript != null)
                {
                    pageScript.OpenMailPage();
                }

            }
        }
    }

    void HandleSettingEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("设置");
        GameObject page = UGUITools.Push(UGUITools.S_SETTINGPAGE);
        if (page != null)
        {
            UISettingPage pageScript = page.GetComponent<UISettingPage>();

            if (pageScript != null)
            {
                pageScript.OpenSettingPage();
            }
        }
    }

    /// <summary>
    /// Opens the bank record page and tells it that it was opened from the lobby.
    /// </summary>
    void HandleTransactionEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("银行存取记录");
        GameObject page = UGUITools.Push(UGUITools.S_BANKRECORDPAGE);
        if (page != null)
        {
            UIBankRecordPage pageScript = page.GetComponent<UIBankRecordPage>();
            if (pageScript != null)
            {
                pageScript.OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType.Lobby);
            }
        }
    }
}
