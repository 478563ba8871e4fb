/*
 * Drives a mailbox screen. It asks the server for the inbox or outbox list, builds one row per
 * mail under mRootObject, shows a reader panel for a single mail, and opens the send page.
 * Requests go out as JSON through NetworkManager. Replies come back to the three handlers
 * registered in OnEnable, and each handler starts by popping the wait page. Rows call back into
 * ReadOneMail, and read or delete replies find their row again by mail id. mSelectedInbox holds
 * the current tab and decides which box is queried again after a send.
 */
using ClientProto;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIMailPage : MonoBehaviour
{
	[SerializeField]
	private Button mBackButton;

	[SerializeField]
	private Button mInboxButton;

	[SerializeField]
	private Button mOutboxButton;

	[SerializeField]
	private Button mSendButton;

	[SerializeField]
	private GameObject mRootObject;

	[SerializeField]
	private GameObject mMailItemPrefab;

	[SerializeField]
	private Image mInboxImage;

	[SerializeField]
	private Image mOutboxImage;

	[SerializeField]
	private Sprite mSelectSprite;

	[SerializeField]
	private Sprite mUnSelectSprite;

	[SerializeField]
	private GameObject mReadPage;

	[SerializeField]
	private Text mReadPageTitle;

	[SerializeField]
	private Text mReadPageDate;

	[SerializeField]
	private Text mReadPageContent;

	[SerializeField]
	private Button mReadPageDeleteBtn;

	[SerializeField]
	private Button mReadPageReplyBtn;

	[SerializeField]
	private Button mReadPageCloseBtn;

	/// <summary>
	/// Mail shown in the reader panel, set by ReadOneMail. The reader's delete button takes its
	/// mail id from here.
	/// </summary>
	private MailItem mNowReadMail;

	/// <summary>
	/// Current tab: true for inbox, false for outbox. Starts as inbox, and OpenMailPage does not
	/// reset it.
	/// </summary>
	private bool mSelectedInbox = true;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.mBackButton = null;
		this.mInboxButton = null;
		this.mOutboxButton = null;
		this.mSendButton = null;
		this.mRootObject = null;
		this.mMailItemPrefab = null;
		this.mInboxImage = null;
		this.mOutboxImage = null;
		this.mSelectSprite = null;
		this.mUnSelectSprite = null;
	}

	/// <summary>
	/// Network and button listeners exist only while the page is enabled, so a hidden page does not
	/// react to mailbox replies. Every listener added here needs a matching removal in OnDisable.
	/// </summary>
	private void OnEnable()
	{
		NetworkManager.AddListerner(command.CMD_QUERY_MAILBOX, new NetworkManager.JsonMessageDelegate(this.HandQueryMailEvent));
		NetworkManager.AddListerner(command.CMD_READ_MAIL, new NetworkManager.JsonMessageDelegate(this.HandReadMailEvent));
		NetworkManager.AddListerner(command.CMD_SEND_MAIL, new NetworkManager.JsonMessageDelegate(this.HandSendMailEvent));
		this.mBackButton.onClick.AddListener(new UnityAction(this.HandleCloseEvent));
		this.mInboxButton.onClick.AddListener(new UnityAction(this.HandleInboxBtnEvent));
		this.mOutboxButton.onClick.AddListener(new UnityAction(this.HandleOutboxBtnEvent));
		this.mSendButton.onClick.AddListener(new UnityAction(this.HandleSendBtnEvent));
		this.mReadPageCloseBtn.onClick.AddListener(new UnityAction(this.HandleReadPageCloseBtn));
		this.mReadPageDeleteBtn.onClick.AddListener(new UnityAction(this.HandleReadPageDeleteBtn));
		this.mReadPageReplyBtn.onClick.AddListener(new UnityAction(this.HandleReadPageReplyBtn));
	}

	/// <summary>
	/// The new delegates passed here compare equal to the ones added in OnEnable because they wrap
	/// the same method on the same instance, so the removal finds them.
	/// </summary>
	private void OnDisable()
	{
		NetworkManager.RemoveListerner(command.CMD_QUERY_MAILBOX, new NetworkManager.JsonMessageDelegate(this.HandQueryMailEvent));
		NetworkManager.RemoveListerner(command.CMD_READ_MAIL, new NetworkManager.JsonMessageDelegate(this.HandReadMailEvent));
		NetworkManager.RemoveListerner(command.CMD_SEND_MAIL, new NetworkManager.JsonMessageDelegate(this.HandSendMailEvent));
		this.mBackButton.onClick.RemoveListener(new UnityAction(this.HandleCloseEvent));
		this.mInboxButton.onClick.RemoveListener(new UnityAction(this.HandleInboxBtnEvent));
		this.mOutboxButton.onClick.RemoveListener(new UnityAction(this.HandleOutboxBtnEvent));
		this.mSendButton.onClick.RemoveListener(new UnityAction(this.HandleSendBtnEvent));
		this.mReadPageCloseBtn.onClick.RemoveListener(new UnityAction(this.HandleReadPageCloseBtn));
		this.mReadPageDeleteBtn.onClick.RemoveListener(new UnityAction(this.HandleReadPageDeleteBtn));
		this.mReadPageReplyBtn.onClick.RemoveListener(new UnityAction(this.HandleReadPageReplyBtn));
	}

	/// <summary>
	/// The tab sprites and the query both follow mSelectedInbox, so the page reopens on the last
	/// box shown.
	/// </summary>
	public void OpenMailPage()
	{
		this.mInboxImage.sprite = this.mSelectedInbox ? this.mSelectSprite : this.mUnSelectSprite;
		this.mOutboxImage.sprite = this.mSelectedInbox ? this.mUnSelectSprite : this.mSelectSprite;
		this.SendQueryMail(this.mSelectedInbox);
	}

	/// <summary>
	/// Fills the reader panel from the mail and remembers it for the delete button. With
	/// isSendReadMessage true it also tells the server the mail was read, and the reply clears that
	/// row's red mark in HandReadMailEvent. No wait page is pushed for this request.
	/// </summary>
	public void ReadOneMail(MailItem mail, bool isSendReadMessage)
	{
		this.mNowReadMail = mail;
		this.mReadPage.gameObject.SetActive(true);
		this.mReadPageTitle.text = mail.title;
		this.mReadPageDate.text = mail.date;
		this.mReadPageContent.text = mail.information;
		if (isSendReadMessage)
		{
			this.SendReadMailMessage(this.mNowReadMail.mailid, true);
		}
	}

	/// <summary>
	/// Closes the reader and opens the same send page as the send button, called with an empty
	/// string.
	/// </summary>
	public void HandleReadPageReplyBtn()
	{
		this.mReadPage.gameObject.SetActive(false);
		this.HandleSendBtnEvent();
	}

	/// <summary>
	/// Deletion reuses the read-mail command with isRead false. The wait page stays up until
	/// HandReadMailEvent pops it and removes the row.
	/// </summary>
	public void HandleReadPageDeleteBtn()
	{
		this.mReadPage.gameObject.SetActive(false);
		this.SendReadMailMessage(this.mNowReadMail.mailid, false);
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
	}

	/// <summary>
	/// One request type serves both actions: isRead true marks the mail read, and false asks for
	/// deletion. HandReadMailEvent branches on the isRead field of the reply.
	/// </summary>
	private void SendReadMailMessage(string msgId, bool isRead)
	{
		CS_CMD_READ_MAIL readMailReq = new CS_CMD_READ_MAIL();
		readMailReq.cmd = (int)command.CMD_READ_MAIL;
		readMailReq.body = new CS_CMD_READ_MAIL_body();
		readMailReq.body.isRead = isRead;
		readMailReq.body.mailId = msgId;
		string msg = JsonUtility.ToJson(readMailReq);
		NetworkManager.Send(msg, false);
	}

	public void HandleReadPageCloseBtn()
	{
		this.mReadPage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the wait page, sends the query for one box and clears the current rows. The rows are
	/// cleared when the request goes out, not when the reply arrives, and HandQueryMailEvent only
	/// appends rows.
	/// </summary>
	private void SendQueryMail(bool bInbox)
	{
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
		CS_CMD_QUERY_MAILBOX queryMailboxReq = new CS_CMD_QUERY_MAILBOX();
		queryMailboxReq.cmd = (int)command.CMD_QUERY_MAILBOX;
		queryMailboxReq.body = new CS_CMD_QUERY_MAILBOX_body();
		queryMailboxReq.body.isInBox = bInbox;
		string msg = JsonUtility.ToJson(queryMailboxReq);
		NetworkManager.Send(msg, false);
		this.ClearAllMail();
	}

	/// <summary>
	/// Walks the children from last to first while destroying each one. Destroy takes effect at the
	/// end of the frame, so the child count does not shrink during the loop.
	/// </summary>
	private void ClearAllMail()
	{
		for (int i = this.mRootObject.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(this.mRootObject.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Builds one row per mail in the reply. A null message only pops the wait page and leaves the
	/// list empty.
	/// </summary>
	private void HandQueryMailEvent(JsonMessage jsonMsg)
	{
		UGUITools.Pop(UGUITools.S_WAITPAGE);
		if (jsonMsg != null)
		{
			SC_CMD_QUERY_MAILBOX mailboxRes = jsonMsg.Parse<SC_CMD_QUERY_MAILBOX>();
			UnityEngine.Debug.LogError("queryMail:" + mailboxRes.body.mailList.Length);
			GameObject mailItemObj = null;
			for (int i = 0; i < mailboxRes.body.mailList.Length; i++)
			{
				mailItemObj = UnityEngine.Object.Instantiate<GameObject>(this.mMailItemPrefab);
				mailItemObj.SetActive(true);
				// SetParent keeps world placement by default. Scale and local position are
				// therefore reset after it, so the row sits in the parent's local space.
				mailItemObj.transform.SetParent(this.mRootObject.transform);
				mailItemObj.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				mailItemObj.transform.localPosition = UnityEngine.Vector3.zero;
				// The row takes its inbox flag from the reply body, not from mSelectedInbox.
				mailItemObj.GetComponent<UIMailPageItem>().SetData(mailboxRes.body.mailList[i], this, mailboxRes.body.isInBox);
			}
		}
	}

	/// <summary>
	/// Handles replies to both read and delete requests. Rows are matched by mail id from the last
	/// child backwards, and only the first match is touched. Example: a successful reply with
	/// isRead false and id X destroys the row whose GetMailMsgId is X, then shows the delete-ok tip
	/// for one second.
	/// </summary>
	private void HandReadMailEvent(JsonMessage jsonMsg)
	{
		UGUITools.Pop(UGUITools.S_WAITPAGE);
		if (jsonMsg != null)
		{
			SC_CMD_READ_MAIL readMailRes = jsonMsg.Parse<SC_CMD_READ_MAIL>();
			if (readMailRes.body.result)
			{
				if (readMailRes.body.isRead)
				{
					UIMailPageItem mailItem = null;
					for (int i = this.mRootObject.transform.childCount - 1; i >= 0; i--)
					{
						mailItem = this.mRootObject.transform.GetChild(i).GetComponent<UIMailPageItem>();
						if (mailItem.GetMailMsgId() == readMailRes.body.mailId)
						{
							mailItem.SetRead();
							break;
						}
					}
				}
				else
				{
					UIMailPageItem mailItem = null;
					for (int j = this.mRootObject.transform.childCount - 1; j >= 0; j--)
					{
						mailItem = this.mRootObject.transform.GetChild(j).GetComponent<UIMailPageItem>();
						if (mailItem.GetMailMsgId() == readMailRes.body.mailId)
						{
							UnityEngine.Object.Destroy(this.mRootObject.transform.GetChild(j).gameObject);
							break;
						}
					}
					// The tip is shown even when no row with that id was found.
					string tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_READ_DELETE_OK);
					GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
					if (tipsObj != null)
					{
						UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
						if (tipsPage != null)
						{
							tipsPage.OpenTipsPage(tipText, 1f);
						}
					}
				}
			}
			else
			{
				// The failure box text depends on which action failed, and the reply's errmsg is
				// passed along with it.
				if (readMailRes.body.isRead)
				{
					GameManager.ShowReasonType(readMailRes.body.errmsg, GameManager.enMessageType.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_READ_MAIL_FAIL));
				}
				else
				{
					GameManager.ShowReasonType(readMailRes.body.errmsg, GameManager.enMessageType.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_READ_DELETE_FAIL));
				}
			}
		}
	}

	private void HandleMessageBoxEvent(enBoxType boxType)
	{
		UGUITools.Pop(UGUITools.S_MESSAGEBOX);
	}

	/// <summary>
	/// On success it closes the send page, shows a tip and queries the current box again, so the
	/// list reflects the new mail. On failure the send page stays open and the server's error box
	/// is shown.
	/// </summary>
	private void HandSendMailEvent(JsonMessage jsonMsg)
	{
		UnityEngine.Debug.LogError("sendMail");
		UGUITools.Pop(UGUITools.S_WAITPAGE);
		if (jsonMsg != null)
		{
			SC_CMD_SEND_MAIL sendMailRes = jsonMsg.Parse<SC_CMD_SEND_MAIL>();
			if (sendMailRes.body.result)
			{
				UGUITools.Pop(UGUITools.S_SENDMAILPAGE);
				string tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_SEND_MAIL_OK);
				GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
				if (tipsObj != null)
				{
					UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
					if (tipsPage != null)
					{
						tipsPage.OpenTipsPage(tipText, 1f);
					}
				}
				this.SendQueryMail(this.mSelectedInbox);
			}
			else
			{
				GameManager.ShowReasonType(sendMailRes.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
			}
		}
	}

	private void HandleCloseEvent()
	{
		UnityEngine.Debug.Log("关闭邮件");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		UGUITools.Pop(UGUITools.S_MAILPAGE);
	}

	/// <summary>
	/// The flag is set before the sprites change and the query goes out, so later sends query this
	/// box again.
	/// </summary>
	private void HandleInboxBtnEvent()
	{
		UnityEngine.Debug.Log("收信箱");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		this.mSelectedInbox = true;
		this.mInboxImage.sprite = this.mSelectSprite;
		this.mOutboxImage.sprite = this.mUnSelectSprite;
		this.SendQueryMail(this.mSelectedInbox);
	}

	private void HandleOutboxBtnEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		UnityEngine.Debug.Log("发信箱");
		this.mSelectedInbox = false;
		this.mInboxImage.sprite = this.mUnSelectSprite;
		this.mOutboxImage.sprite = this.mSelectSprite;
		this.SendQueryMail(this.mSelectedInbox);
	}

	/// <summary>
	/// Opens the send page with an empty string. The reply to a send lands in HandSendMailEvent
	/// while this page is enabled.
	/// </summary>
	private void HandleSendBtnEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		UnityEngine.Debug.Log("发送");
		GameObject sendMailObj = UGUITools.Push(UGUITools.S_SENDMAILPAGE, false);
		if (sendMailObj != null)
		{
			UISendMailPage sendMailPage = sendMailObj.GetComponent<UISendMailPage>();
			if (sendMailPage != null)
			{
				sendMailPage.OpenSendMailPage(string.Empty);
			}
		}
	}
}
