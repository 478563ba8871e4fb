/*
 * Drives the registration form: it shows a random four-digit code, checks the six fields in a
 * fixed order, and passes name, password, email and phone to LoginManager.SendRegisterReq. As on
 * the login page, the user name is kept in lower case through the value-change callback and an
 * unfocused-frame poll. Closing clears every field, hides the page and pops S_REGISTERPAGE. Only
 * the close button also calls the callback given to OpenRegisterPage.
 */
using System;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UIRegisterPage : MonoBehaviour
{
	[SerializeField]
	private Button mCreateButton;

	[SerializeField]
	private Button mCancelButton;

	[SerializeField]
	private Button mCloseButton;

	[SerializeField]
	private InputField mUserNameInputField;

	[SerializeField]
	private InputField mEmailInputField;

	[SerializeField]
	private InputField mPasswordInputField;

	[SerializeField]
	private InputField mPhoneInputField;

	[SerializeField]
	private InputField mConfirmPasswordInputField;

	[SerializeField]
	private InputField mEnterTheCodeShowInputField;

	[SerializeField]
	private Text mCodeText;

	/// <summary>
	/// Callback from OpenRegisterPage; it is run only by HandleCloseEvent and may be null.
	/// </summary>
	private Action eventClose;

	/// <summary>
	/// Frame of the last lower-case rewrite; it lets OnInputValueChange ignore the change event
	/// caused by that rewrite.
	/// </summary>
	private int mValueChangeFrameCount = -1;

	private void Start()
	{
		this.mUserNameInputField.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<string>(this.OnInputValueChange));
	}

	private void Update()
	{
		if (!this.mUserNameInputField.isFocused)
		{
			this.CheckLowerCase();
		}
	}

	private void OnDestroy()
	{
		this.mCreateButton = null;
		this.mCancelButton = null;
		this.mCloseButton = null;
		this.mUserNameInputField = null;
		this.mEmailInputField = null;
		this.mPasswordInputField = null;
		this.mPhoneInputField = null;
		this.mConfirmPasswordInputField = null;
		this.mEnterTheCodeShowInputField = null;
		this.mCodeText = null;
	}

	private void OnEnable()
	{
		// Added on every enable and removed in OnDisable, so reopening the page does not stack
		// handlers.
		this.mCreateButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.HandleCreateEvent));
		this.mCancelButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.HandleCancelEvent));
		this.mCloseButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.HandleCloseEvent));
	}

	private void OnDisable()
	{
		this.mCreateButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.HandleCreateEvent));
		this.mCancelButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.HandleCancelEvent));
		this.mCloseButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.HandleCloseEvent));
	}

	public void OpenRegisterPage(Action closeEvent)
	{
		this.eventClose = closeEvent;
		// The int overload excludes the upper bound, so the code is 1000 to 9998.
		int verifyCode = UnityEngine.Random.Range(1000, 9999);
		this.mCodeText.text = verifyCode.ToString();
	}

	private void OpenMessageBox(enMessageBoxType messageboxType, string strTitle, string strContent, HandleMessageBoxDelegate callback)
	{
		GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
		if (messageBoxObj != null)
		{
			UIMessageBoxPage messageBox = messageBoxObj.GetComponent<UIMessageBoxPage>();
			if (messageBox != null)
			{
				messageBox.OpenMessageBox(messageboxType, strTitle, strContent, callback);
			}
		}
	}

	/// <summary>
	/// Clears every input, hides this object and pops the register page entry from the UI stack.
	/// </summary>
	public void CloseReigsterPage()
	{
		this.mUserNameInputField.text = string.Empty;
		this.mEmailInputField.text = string.Empty;
		this.mPasswordInputField.text = string.Empty;
		this.mPhoneInputField.text = string.Empty;
		this.mConfirmPasswordInputField.text = string.Empty;
		this.mEnterTheCodeShowInputField.text = string.Empty;
		base.gameObject.SetActive(false);
		UGUITools.Pop(UGUITools.S_REGISTERPAGE);
	}

	private void HandleCreateEvent()
	{
		// Lowers the name's case first, so the length check and the request both use the
		// lower-case name.
		this.CheckLowerCase();
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		string strTitle = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE);
		string tipText = string.Empty;
		if (this.mUserNameInputField == null || this.mPasswordInputField == null || this.mEmailInputField == null || this.mPhoneInputField == null || this.mConfirmPasswordInputField == null || this.mEnterTheCodeShowInputField == null)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_0);
		}
		// Only the first empty field, in this order, is reported: name, password, email, phone,
		// confirmation, then code.
		if (this.mUserNameInputField.text.Length <= 0)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_1);
		}
		else if (this.mPasswordInputField.text.Length <= 0)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_2);
		}
		else if (this.mEmailInputField.text.Length <= 0)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_3);
		}
		else if (this.mPhoneInputField.text.Length <= 0)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_4);
		}
		else if (this.mConfirmPasswordInputField.text.Length <= 0)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_5);
		}
		else if (this.mEnterTheCodeShowInputField.text.Length <= 0)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_6);
		}
		else if (this.mConfirmPasswordInputField.text != this.mPasswordInputField.text)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_10);
		}
		else if (this.mEnterTheCodeShowInputField.text.Length > 0 && !this.mEnterTheCodeShowInputField.text.Equals(this.mCodeText.text))
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_8);
		}
		else if (this.mUserNameInputField.text.Length < 5)
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_11);
		}
		// Any message longer than one character stops the request and shows an OK box instead.
		if (tipText != null && tipText.Length > 1)
		{
			this.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, strTitle, tipText, new HandleMessageBoxDelegate(this.HandleMessageBoxEvent));
		}
		else
		{
			LMMonoSingleton<LoginManager>.GetInstance().SendRegisterReq(this.mUserNameInputField.text, this.mPasswordInputField.text, this.mEmailInputField.text, this.mPhoneInputField.text);
		}
	}

	private void OnInputValueChange(string value)
	{
		if (Time.frameCount != this.mValueChangeFrameCount)
		{
			this.CheckLowerCase();
		}
	}

	private void CheckLowerCase()
	{
		string userName = this.mUserNameInputField.text;
		if (userName.ToLower() != userName)
		{
			this.mValueChangeFrameCount = Time.frameCount;
			this.mUserNameInputField.text = userName.ToLower();
		}
	}

	private void HandleMessageBoxEvent(enBoxType eType)
	{
		UGUITools.Pop(UGUITools.S_MESSAGEBOX);
	}

	/// <summary>
	/// Cancel closes the page without calling eventClose.
	/// </summary>
	private void HandleCancelEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		this.CloseReigsterPage();
	}

	private void HandleCloseEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		this.CloseReigsterPage();
		// When the login page passes its CloseRegisterPage, that callback closes both embedded
		// faces, so this page's CloseReigsterPage runs a second time.
		if (this.eventClose != null)
		{
			this.eventClose();
		}
	}
}
