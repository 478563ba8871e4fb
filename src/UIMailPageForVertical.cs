/*
 * Drives a mail page that keeps two copies of every control, one with an H suffix and one with a V
 * suffix, and updates both together. Tab and button handlers send JSON requests through
 * NetworkManager, most of them pushing a wait page. The matching response handlers, subscribed
 * only while the component is enabled, pop that wait page and then rebuild or edit the lists. Each
 * query response creates one H row and one V row per mail under m_RootObjectH and m_RootObjectV,
 * so both roots hold rows in the same order, and the code that walks them uses one index for both.
 * Reading and deleting share the CMD_READ_MAIL request and are told apart by its isRead flag.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.SceneManagement;

public class UIMailPageForVertical : MonoBehaviour
{
    [SerializeField] private Button m_BackButtonH;
    [SerializeField] private Button m_BackButtonV;
    [SerializeField] private Button m_InboxButtonH;
    [SerializeField] private Button m_InboxButtonV;
    [SerializeField] private Button m_OutboxButtonH;
    [SerializeField] private Button m_OutboxButtonV;
    [SerializeField] private Button m_SendButtonH;
    [SerializeField] private Button m_SendButtonV;
    [SerializeField] private GameObject m_RootObjectH;
    [SerializeField] private GameObject m_RootObjectV;
    [SerializeField] private GameObject m_MailItemPrefabH;
    [SerializeField] private GameObject m_MailItemPrefabV;
    [SerializeField] private Image m_InboxImageH;
    [SerializeField] private Image m_InboxImageV;
    [SerializeField] private Image m_OutboxImageH;
    [SerializeField] private Image m_OutboxImageV;
    [SerializeField] private Sprite mSelectSprite;
    [SerializeField] private Sprite mUnSelectSprite;
    [SerializeField] private GameObject m_ReadPageH;
    [SerializeField] private GameObject m_ReadPageV;
    [SerializeField] private Text m_ReadPageTitleH;
    [SerializeField] private Text m_ReadPageTitleV;
    [SerializeField] private Text m_ReadPageDateH;
    [SerializeField] private Text m_ReadPageDateV;
    [SerializeField] private Text m_ReadPageContentH;
    [SerializeField] private Text m_ReadPageContentV;
    [SerializeField] private Button m_ReadPageDeleteBtnH;
    [SerializeField] private Button m_ReadPageDeleteBtnV;
    [SerializeField] private Button m_ReadPageReplyBtnH;
    [SerializeField] private Button m_ReadPageReplyBtnV;
    [SerializeField] private Button m_ReadPageCloseBtnH;
    [SerializeField] private Button m_ReadPageCloseBtnV;

    /// <summary>
    /// The mail shown on the read page, set by ReadOneMail. The delete button uses its mailid, so a
    /// mail must have been opened before delete is pressed.
    /// </summary>
    private MailItem mNowReadMail;

    /// <summary>
    /// Which box the list shows (true means inbox). It is kept so that a successful send can query
    /// the same box again.
    /// </summary>
    private bool mSelectedInbox = true;

    // Use this for initialization
    void Start()
    {
       
    }

    void OnDestroy()
    {
        // Clears the serialized references on destruction; the read-page fields are not part of
        // this list.
        m_BackButtonH = null;
        m_BackButtonV = null;
        m_InboxButtonH = null;
        m_InboxButtonV = null;
        m_OutboxButtonH = null;
        m_OutboxButtonV = null;
        m_SendButtonH = null;
        m_SendButtonV = null;
        m_RootObjectH = null;
        m_RootObjectV = null;
        m_MailItemPrefabH = null;
        m_MailItemPrefabV = null;
        m_InboxImageH = null;
        m_InboxImageV = null;
        m_OutboxImageH = null;
        m_OutboxImageV = null;
        mSelectSprite = null;
        mUnSelectSprite = null;
    }

    void OnEnable()
    {
        // Each subscription here is removed with the same handler in OnDisable, so network
        // responses and clicks reach this page only while it is enabled.
        NetworkManager.AddListerner(command.CMD_QUERY_MAILBOX, HandQueryMailEvent);
        NetworkManager.AddListerner(command.CMD_READ_MAIL, HandReadMailEvent);
        NetworkManager.AddListerner(command.CMD_SEND_MAIL, HandSendMailEvent);

        m_BackButtonH.onClick.AddListener(HandleCloseEvent);
        m_BackButtonV.onClick.AddListener(HandleCloseEvent);
        m_InboxButtonH.onClick.AddListener(HandleInboxBtnEvent);
        m_InboxButtonV.onClick.AddListener(HandleInboxBtnEvent);
        m_OutboxButtonH.onClick.AddListener(HandleOutboxBtnEvent);
        m_OutboxButtonV.onClick.AddListener(HandleOutboxBtnEvent);
        m_SendButtonH.onClick.AddListener(HandleSendBtnEvent);
        m_SendButtonV.onClick.AddListener(HandleSendBtnEvent);

        m_ReadPageCloseBtnH.onClick.AddListener(HandleReadPageCloseBtn);
        m_ReadPageCloseBtnV.onClick.AddListener(HandleReadPageCloseBtn);
        m_ReadPageDeleteBtnH.onClick.AddListener(HandleReadPageDeleteBtn);
        m_ReadPageDeleteBtnV.onClick.AddListener(HandleReadPageDeleteBtn);
        m_ReadPageReplyBtnH.onClick.AddListener(HandleReadPageReplyBtn);
        m_ReadPageReplyBtnV.onClick.AddListener(HandleReadPageReplyBtn);
    }

    void OnDisable()
    {
        NetworkManager.RemoveListerner(command.CMD_QUERY_MAILBOX, HandQueryMailEvent);
        NetworkManager.RemoveListerner(command.CMD_READ_MAIL, HandReadMailEvent);
        NetworkManager.RemoveListerner(command.CMD_SEND_MAIL, HandSendMailEvent);

        m_BackButtonH.onClick.RemoveListener(HandleCloseEvent);
        m_BackButtonV.onClick.RemoveListener(HandleCloseEvent);
        m_InboxButtonH.onClick.RemoveListener(HandleInboxBtnEvent);
        m_InboxButtonV.onClick.RemoveListener(HandleInboxBtnEvent);
        m_OutboxButtonH.onClick.RemoveListener(HandleOutboxBtnEvent);
        m_OutboxButtonV.onClick.RemoveListener(HandleOutboxBtnEvent);
        m_SendButtonH.onClick.RemoveListener(HandleSendBtnEvent);
        m_SendButtonV.onClick.RemoveListener(HandleSendBtnEvent);

        m_ReadPageCloseBtnH.onClick.RemoveListener(HandleReadPageCloseBtn);
        m_ReadPageCloseBtnV.onClick.RemoveListener(HandleReadPageCloseBtn);
        m_ReadPageDeleteBtnH.onClick.RemoveListener(HandleReadPageDeleteBtn);
        m_ReadPageDeleteBtnV.onClick.RemoveListener(HandleReadPageDeleteBtn);
        m_ReadPageReplyBtnH.onClick.RemoveListener(HandleReadPageReplyBtn);
        m_ReadPageReplyBtnV.onClick.RemoveListener(HandleReadPageReplyBtn);
    }

    /// <summary>
    /// Selects the inbox, paints the tab sprites as inbox-selected and queries the inbox, so the
    /// tabs and the list agree.
    /// </summary>
    public void OpenMailPage()
    {
        // Same steps as the inbox tab handler, without the click sound or the log line.
        mSelectedInbox = true;
        m_InboxImageH.sprite = mSelectSprite;
        m_InboxImageV.sprite = mSelectSprite;
        m_OutboxImageH.sprite = mUnSelectSprite;
        m_OutboxImageV.sprite = mUnSelectSprite;
        SendQueryMail(mSelectedInbox);
    }

    /// <summary>
    /// Fills both read pages from the mail and shows them. When isSendReadMessage is true, it also
    /// sends a read request, and HandReadMailEvent uses the answer to clear the unread mark on the
    /// matching rows.
    /// </summary>
    public void ReadOneMail(MailItem mail, bool isSendReadMessage)
    {
        mNowReadMail = mail;
        m_ReadPageH.gameObject.SetActive(true);
        m_ReadPageV.gameObject.SetActive(true);
        m_ReadPageTitleH.text = mail.title;
        m_ReadPageTitleV.text = mail.title;
        m_ReadPageDateH.text = mail.date;
        m_ReadPageDateV.text = mail.date;
        m_ReadPageContentH.text = mail.information;
        m_ReadPageContentV.text = mail.information;
        if (isSendReadMessage)
        {
            SendReadMailMessage(mNowReadMail.mailid, true);
        }
    }

    public void HandleReadPageReplyBtn()
    {
        // Hides the read page, then opens the send page exactly as the Send button does, click
        // sound included.
        m_ReadPageH.gameObject.SetActive(false);
        m_ReadPageV.gameObject.SetActive(false);
        HandleSendBtnEvent();
    }

    public  void HandleReadPageDeleteBtn()
    {
        m_ReadPageH.gameObject.SetActive(false);
        m_ReadPageV.gameObject.SetActive(false);
        // isRead false turns the read command into a delete, and the response handler then removes
        // the rows with this id. It uses the mail last opened by ReadOneMail.
        SendReadMailMessage(mNowReadMail.mailid, false);
        // The wait page is pushed after sending; HandReadMailEvent pops it when the answer
        // arrives.
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
    }

    private void SendReadMailMessage(string msgId, bool isRead)
    {
        // Builds the shared read/delete request: isRead true marks the mail read and false deletes
        // it, as the two branches of HandReadMailEvent show.
        CS_CMD_READ_MAIL readMailMessage = new CS_CMD_READ_MAIL();
        readMailMessage.cmd = (int)command.CMD_READ_MAIL;
        readMailMessage.body = new CS_CMD_READ_MAIL_body();
        readMailMessage.body.isRead = isRead;
        readMailMessage.body.mailId = msgId;

        string json = JsonUtility.ToJson(readMailMessage);
        NetworkManager.Send(json);
    }

    public void HandleReadPageCloseBtn()
    {
        m_ReadPageH.gameObject.SetActive(false);
        m_ReadPageV.gameObject.SetActive(false);
    }

    private void SendQueryMail(bool bInbox)
    {
        // Pushed here and popped in HandQueryMailEvent.
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        CS_CMD_QUERY_MAILBOX queryMailMessage = new CS_CMD_QUERY_MAILBOX();
        queryMailMessage.cmd = (int)command.CMD_QUERY_MAILBOX;
        queryMailMessage.body = new CS_CMD_QUERY_MAILBOX_body();
        queryMailMessage.body.isInBox = bInbox;

        string json = JsonUtility.ToJson(queryMailMessage);
        NetworkManager.Send(json);
        // The old rows are cleared right after sending, so the list stays empty until the response
        // rebuilds it.
        ClearAllMail();
    }

    private void ClearAllMail()
    {
        // Counts the H children and destroys the V child at the same index, which relies on both
        // roots having the same number of rows. For three rows, i runs 2, 1, 0.
        for (int i = m_RootObjectH.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(m_RootObjectH.transform.GetChild(i).gameObject);
            Destroy(m_RootObjectV.transform.GetChild(i).gameObject);
        }
    }

    private void HandQueryMailEvent(JsonMessage jsonMsg)
    {
        // The wait page is popped first, even for a null message, so an empty answer does not
        // leave it showing.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        if (jsonMsg != null)
        {
            SC_CMD_QUERY_MAILBOX queryMail = jsonMsg.Parse<SC_CMD_QUERY_MAILBOX>();
            Debug.LogError("queryMail:" + queryMail.body.mailList.Length);
            GameObject newItem = null;
            // Every mail gets one H row and one V row in the same order, which keeps index i
            // pointing at the same mail in both roots.
            for (int i = 0; i < queryMail.body.mailList.Length; i++)
            {
                newItem = Instantiate(m_MailItemPrefabH);
                newItem.SetActive(true);
                newItem.transform.SetParent(m_RootObjectH.transform);
                // After reparenting, scale and position are reset so the row sits at its parent's
                // origin at unit scale; the V row also gets zero rotation.
                newItem.transform.localScale = new Vector3(1, 1, 1);
                newItem.transform.localPosition = Vector3.zero;
                // isInBox comes from the response rather than mSelectedInbox, so the rows match
                // the box the server answered for.
                newItem.GetComponent<UIMailPageItemForVertical>().SetData(queryMail.body.mailList[i], this, queryMail.body.isInBox);
                
                newItem = Instantiate(m_MailItemPrefabV);
                newItem.SetActive(true);
                newItem.transform.SetParent(m_RootObjectV.transform);
                newItem.transform.localScale = new Vector3(1, 1, 1);
                newItem.transform.localPosition = Vector3.zero;
                newItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
                newItem.GetComponent<UIMailPageItemForVertical>().SetData(queryMail.body.mailList[i], this, queryMail.body.isInBox);
                
            }
        }
    }

    private void HandReadMailEvent(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        if (jsonMsg != null)
        {
            SC_CMD_READ_MAIL sc_Read_Mail = jsonMsg.Parse<SC_CMD_READ_MAIL>();
            // A successful read clears the unread mark and a successful delete removes the rows. A
            // failure shows a box whose title depends on which request failed.
            if (sc_Read_Mail.body.result)
            {
                if (sc_Read_Mail.body.isRead)
                {
                    UIMailPageItemForVertical item = null;
                    // Walks both roots backwards with one index, and the loop stops only after the
                    // V row matches. With four rows and the mail at index 1, i checks 3 and 2,
                    // then marks the H and V rows at 1 and breaks.
                    for (int i = m_RootObjectH.transform.childCount - 1; i >= 0; i--)
                    {
                        item = m_RootObjectH.transform.GetChild(i).GetComponent<UIMailPageItemForVertical>();
                        if (item.GetMailMsgId() == sc_Read_Mail.body.mailId)
                        {
                            item.SetRead();
                        }
                        
                        item = m_RootObjectV.transform.GetChild(i).GetComponent<UIMailPageItemForVertical>();
                        if (item.GetMailMsgId() == sc_Read_Mail.body.mailId)
                        {
                            item.SetRead();
                            break;
                        }
                    }
                }
                else
                {
                    UIMailPageItemForVertical item = null;
                    // The same paired walk as the read branch, but it destroys the matching H and
                    // V rows instead of marking them.
                    for (int i = m_RootObjectH.transform.childCount - 1; i >= 0; i--)
                    {
                        item = m_RootObjectH.transform.GetChild(i).GetComponent<UIMailPageItemForVertical>();
                        if (item.GetMailMsgId() == sc_Read_Mail.body.mailId)
                        {
                            Destroy(m_RootObjectH.transform.GetChild(i).gameObject);
                        }
                        
                        item = m_RootObjectV.transform.GetChild(i).GetComponent<UIMailPageItemForVertical>();
                        if (item.GetMailMsgId() == sc_Read_Mail.body.mailId)
                        {
                            Destroy(m_RootObjectV.transform.GetChild(i).gameObject);
                            break;
                        }
                    }
                    
                    // After removal, a tips page shows the localized delete-success text. This
                    // step is skipped if the push returns no object or the object has no
                    // UITipsPage.
                    string msg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_READ_DELETE_OK);
                    GameObject tipsPageObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                    if (tipsPageObj != null)
                    {
                        UITipsPage tipsPage = tipsPageObj.GetComponent<UITipsPage>();
                        if (tipsPage != null)
                        {
                            tipsPage.OpenTipsPage(msg, 1);
                        }
                    }
                }
            }
            else
            {
                // isRead from the answer picks the title, read failure when true and delete
                // failure when false, with the server's errmsg as the reason.
                if (sc_Read_Mail.body.isRead)
                {
                    GameManager.ShowReasonType(sc_Read_Mail.body.errmsg, GameManager.enMessageType.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_READ_MAIL_FAIL));
                }
                else
                {
                    GameManager.ShowReasonType(sc_Read_Mail.body.errmsg, GameManager.enMessageType.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_READ_DELETE_FAIL));
                }
            }
        }
    }

    private void HandleMessageBoxEvent(enBoxType boxType)
    {
        
        // Pops the message box page; the box type passed in is not used.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    private void HandSendMailEvent(JsonMessage jsonMsg)
    {
        Debug.LogError("sendMail");
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        if (jsonMsg != null)
        {
            SC_CMD_SEND_MAIL sc_Send_Mail = jsonMsg.Parse<SC_CMD_SEND_MAIL>();
            if (sc_Send_Mail.body.result)
            {
                // On success, the send page is closed, a success tip is shown, and the selected
                // box is queried again, which clears and rebuilds the list.
                UGUITools.Pop(UGUITools.S_SENDMAILPAGE);
                string msg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_SEND_MAIL_OK);
                GameObject tipsPageObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (tipsPageObj != null)
                {
                    UITipsPage tipsPage = tipsPageObj.GetComponent<UITipsPage>();
                    if (tipsPage != null)
                    {
                        tipsPage.OpenTipsPage(msg, 1);
                    }
                }

                SendQueryMail(mSelectedInbox);
            }
            else
            {
                // On failure, the send page stays open and the server's errmsg is shown in a box.
                GameManager.ShowReasonType(sc_Send_Mail.body.errmsg, GameManager.enMessageType.enType_Box);
            }
        }
    }

    //---------------------------------按钮事件
    private void HandleCloseEvent()
    {
        Debug.Log("关闭邮件");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        // Close plays its sound and pops the whole mail page.
        UGUITools.Pop(UGUITools.S_MAILPAGE);
    }

    private void HandleInboxBtnEvent()
    {
        Debug.Log("收信箱");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The inbox and outbox handlers set the flag, swap the four tab sprites so the chosen tab
        // shows mSelectSprite, and query the chosen box.
        mSelectedInbox = true;
        m_InboxImageH.sprite = mSelectSprite;
        m_InboxImageV.sprite = mSelectSprite;
        m_OutboxImageH.sprite = mUnSelectSprite;
        m_OutboxImageV.sprite = mUnSelectSprite;
        SendQueryMail(mSelectedInbox);
    }

    private void HandleOutboxBtnEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("发信箱");
        mSelectedInbox = false;
        m_InboxImageH.sprite = mUnSelectSprite;
        m_InboxImageV.sprite = mUnSelectSprite;
        m_OutboxImageH.sprite = mSelectSprite;
        m_OutboxImageV.sprite = mSelectSprite;
        SendQueryMail(mSelectedInbox);
    }

    private void HandleSendBtnEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("发送");
        // Opens the send page through UGUITools and passes an empty string to OpenSendMailPage;
        // nothing further happens if the page or its component is missing.
        GameObject sendMailPageObj = UGUITools.Push(UGUITools.S_SENDMAILPAGE, false);
        if (sendMailPageObj != null)
        {
            UISendMailPage sendMailPage = sendMailPageObj.GetComponent<UISendMailPage>();
            if (sendMailPage != null)
            {
                sendMailPage.OpenSendMailPage(string.Empty);
            }
        }
    }
}
