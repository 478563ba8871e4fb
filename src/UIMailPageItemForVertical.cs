/*
 * Shows one mail row in the lists built by UIMailPageForVertical. SetData must run before any
 * click, because the handlers use the stored mail and page; it also shows the red dot only for
 * unread inbox mail. Clicking the row asks the page to open the mail. The read and delete buttons
 * send CMD_READ_MAIL themselves, and the page's response handler then matches rows through
 * GetMailMsgId and either calls SetRead or destroys the row.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIMailPageItemForVertical : MonoBehaviour
{

    [SerializeField] private Button mButton;//点击查看邮件详情
    [SerializeField] private Text mContentDesText;
    [SerializeField] private Text mDateDesText;
    [SerializeField] private Button mDelButton;
    [SerializeField] private Button mReadButton;
    [SerializeField] private Image mRedImage;

    private UIMailPageForVertical mMailPage;
    private MailItem mMail;

    private bool mIsInBox = false;
    // Use this for initialization
    void Start()
    {

    }


    void OnDestroy()
    {
        mButton = null;
        mContentDesText = null;
        mDateDesText = null;
        mDelButton = null;
        mReadButton = null;
    }

    void OnEnable()
    {
        mButton.onClick.AddListener(HandleItemEvent);
        mDelButton.onClick.AddListener(HandleDelEvent);
        mReadButton.onClick.AddListener(HandleReadEvent);
    }

    void OnDisable()
    {
        mButton.onClick.RemoveListener(HandleItemEvent);
        mDelButton.onClick.RemoveListener(HandleDelEvent);
        mReadButton.onClick.RemoveListener(HandleReadEvent);
    }

    public void SetData(MailItem mail, UIMailPageForVertical mailPage, bool isInBox)
    {
        // The read button is hidden on every SetData call.
        mReadButton.gameObject.SetActive(false);
        mMail = mail;
        mMailPage = mailPage;
        mIsInBox = isInBox;
        mContentDesText.text = mail.title;
        mDateDesText.text = mail.date;
        // Outbox rows never show the red dot; an unread mail with isInBox false, for example,
        // stays unmarked.
        if (mail.isReaded || !isInBox)
        {
            mRedImage.gameObject.SetActive(false);
        }
        else
        {
            mRedImage.gameObject.SetActive(true);
        }
    }

    public void SetRead()
    {
        // Called by the page after the server confirms a read, so a later click on this row does
        // not send another read request.
        mMail.isReaded = true;
        mRedImage.gameObject.SetActive(false);
    }

    public string GetMailMsgId()
    {
        return mMail.mailid;
    }

    private void HandleItemEvent()
    {
        // Asks the page to send a read request only for unread inbox mail; a mail already read or
        // one in the outbox is only displayed.
        mMailPage.ReadOneMail(mMail, !mMail.isReaded && mIsInBox);
    }

    private void HandleReadEvent()
    {
        // The same request the page sends for reading and deleting, with a wait page pushed first.
        // isRead true here marks the mail read; HandleDelEvent below sends false to delete it.
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        CS_CMD_READ_MAIL readMailMessage = new CS_CMD_READ_MAIL();
        readMailMessage.cmd = (int)command.CMD_READ_MAIL;
        readMailMessage.body = new CS_CMD_READ_MAIL_body();
        readMailMessage.body.isRead = true;
        readMailMessage.body.mailId = mMail.mailid;

        string json = JsonUtility.ToJson(readMailMessage);
        NetworkManager.Send(json);
    }

    private void HandleDelEvent()
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        CS_CMD_READ_MAIL readMailMessage = new CS_CMD_READ_MAIL();
        readMailMessage.cmd = (int)command.CMD_READ_MAIL;
        readMailMessage.body = new CS_CMD_READ_MAIL_body();
        readMailMessage.body.isRead = false;
        readMailMessage.body.mailId = mMail.mailid;

        string json = JsonUtility.ToJson(readMailMessage);
        NetworkManager.Send(json);
    }
}
