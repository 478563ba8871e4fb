/*
 * One row in the mailbox list. It shows a mail's title and date and a red mark for unread inbox
 * mail, and turns clicks into calls on the owning UIMailPage or into read and delete requests to
 * the server. SetData must run before any click, because every handler reads mMail or mMailPage.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIMailPageItem : MonoBehaviour
{
	[SerializeField]
	private Button mButton;

	[SerializeField]
	private Text mContentDesText;

	[SerializeField]
	private Text mDateDesText;

	[SerializeField]
	private Button mDelButton;

	[SerializeField]
	private Button mReadButton;

	[SerializeField]
	private Image mRedImage;

	private UIMailPage mMailPage;

	private MailItem mMail;

	private bool mIsInBox;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.mButton = null;
		this.mContentDesText = null;
		this.mDateDesText = null;
		this.mDelButton = null;
		this.mReadButton = null;
	}

	private void OnEnable()
	{
		this.mButton.onClick.AddListener(new UnityAction(this.HandleItemEvent));
		this.mDelButton.onClick.AddListener(new UnityAction(this.HandleDelEvent));
		this.mReadButton.onClick.AddListener(new UnityAction(this.HandleReadEvent));
	}

	private void OnDisable()
	{
		this.mButton.onClick.RemoveListener(new UnityAction(this.HandleItemEvent));
		this.mDelButton.onClick.RemoveListener(new UnityAction(this.HandleDelEvent));
		this.mReadButton.onClick.RemoveListener(new UnityAction(this.HandleReadEvent));
	}

	/// <summary>
	/// Hides the read button on every fill. The red mark shows only for unread inbox mail, so
	/// outbox rows never show it.
	/// </summary>
	public void SetData(MailItem mail, UIMailPage mailPage, bool isInBox)
	{
		this.mReadButton.gameObject.SetActive(false);
		this.mMail = mail;
		this.mMailPage = mailPage;
		this.mIsInBox = isInBox;
		this.mContentDesText.text = mail.title;
		this.mDateDesText.text = mail.date;
		if (mail.isReaded || !isInBox)
		{
			this.mRedImage.gameObject.SetActive(false);
		}
		else
		{
			this.mRedImage.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Called by the page when the server confirms a read. It updates the MailItem the row holds,
	/// so a later click on this row sends no second read request.
	/// </summary>
	public void SetRead()
	{
		this.mMail.isReaded = true;
		this.mRedImage.gameObject.SetActive(false);
	}

	public string GetMailMsgId()
	{
		return this.mMail.mailid;
	}

	/// <summary>
	/// Asks for a read message only for unread inbox mail. For example, an unread outbox mail opens
	/// with false, and so does an inbox mail that is already read.
	/// </summary>
	private void HandleItemEvent()
	{
		this.mMailPage.ReadOneMail(this.mMail, (!this.mMail.isReaded) ? this.mIsInBox : false);
	}

	private void HandleReadEvent()
	{
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
		ClientProto.CS_CMD_READ_MAIL readMailReq = new ClientProto.CS_CMD_READ_MAIL();
		readMailReq.cmd = (int)command.CMD_READ_MAIL;
		readMailReq.body = new ClientProto.CS_CMD_READ_MAIL_body();
		readMailReq.body.isRead = true;
		readMailReq.body.mailId = this.mMail.mailid;
		string msg = JsonUtility.ToJson(readMailReq);
		NetworkManager.Send(msg, false);
	}

	/// <summary>
	/// Uses the same command as reading, with isRead false meaning delete. The page's
	/// HandReadMailEvent removes the row on success.
	/// </summary>
	private void HandleDelEvent()
	{
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
		ClientProto.CS_CMD_READ_MAIL readMailReq = new ClientProto.CS_CMD_READ_MAIL();
		readMailReq.cmd = (int)command.CMD_READ_MAIL;
		readMailReq.body = new ClientProto.CS_CMD_READ_MAIL_body();
		readMailReq.body.isRead = false;
		readMailReq.body.mailId = this.mMail.mailid;
		string msg = JsonUtility.ToJson(readMailReq);
		NetworkManager.Send(msg, false);
	}
}
