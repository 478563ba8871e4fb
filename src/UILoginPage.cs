/*
 * Drives the login screen: it fills the name and password fields from PlayerPrefs when the
 * remember toggle is on, checks the input, and hands the credentials to LoginManager.SendLoginReq.
 * Awake and Start set up the logos, version label, language dropdown and any pending
 * return-to-login notice. Start also begins the coroutine that may replace the logos with one
 * downloaded from a saved URL. Buttons are wired in OnEnable and unwired in OnDisable. The user
 * name is forced to lower case on every edit, every unfocused frame and before login. The register
 * page opens either from the UI stack or as one or two embedded pages that close together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UILoginPage : MonoBehaviour
{
	[SerializeField]
	private InputField mUserNameInputField;

	[SerializeField]
	private InputField mPasswordInputField;

	[SerializeField]
	private Toggle mRemembermeToggle;

	[SerializeField]
	private Button mRegisterButton;

	[SerializeField]
	private Button mLoginButton;

	[SerializeField]
	private UIDropDown mSettingDropdown;

	[SerializeField]
	private Text mVersionText;

	[SerializeField]
	private GameObject mGLXLogoImg;

	[SerializeField]
	private GameObject mOldLogoImg;

	[SerializeField]
	private GameObject m_URLLogo;

	[SerializeField]
	private UIRegisterPage mRegisterPage;

	[SerializeField]
	private UIRegisterPage mRegisterPageOtherFace;

	/// <summary>
	/// Handle of the logo download coroutine; IEReadLogo clears it when it ends, so a non-null
	/// value means the download is still running and OnDestroy must stop it.
	/// </summary>
	private Coroutine m_GetLogoCor;

	/// <summary>
	/// Set when the exit confirmation box is pushed; while it is non-null, Escape is taken as
	/// confirming that box.
	/// </summary>
	private GameObject mEscapeMessageBox;

	private static UILoginPage _install;

	/// <summary>
	/// Frame in which CheckLowerCase last rewrote the name field; it stops the onValueChanged
	/// callback caused by that rewrite from running the check again.
	/// </summary>
	private int mValueChangeFrameCount = -1;

	/// <summary>
	/// Returns the page that ran Awake most recently, or null before any has.
	/// </summary>
	public static UILoginPage GetInstance()
	{
		return UILoginPage._install;
	}

	private void Awake()
	{
		// Matching the live app id on a non-Windows player hides the register button and shows the
		// old logo; every other build shows the new logo instead.
		if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
		{
			this.mRegisterButton.gameObject.SetActive(false);
			if (this.mGLXLogoImg)
			{
				this.mGLXLogoImg.SetActive(false);
			}
			if (this.mOldLogoImg)
			{
				this.mOldLogoImg.SetActive(true);
			}
		}
		else
		{
			if (this.mGLXLogoImg)
			{
				this.mGLXLogoImg.SetActive(true);
			}
			if (this.mOldLogoImg)
			{
				this.mOldLogoImg.SetActive(false);
			}
		}
		UILoginPage._install = this;
		// For example, version 25 gives "1.0.25", or "1.0.25p" when the build was downloaded from
		// the website.
		this.mVersionText.text = "1.0." + LoginManager.version + ((!LoginManager.isDownLoadFromWebSite) ? string.Empty : "p");
		// These skins never show the register button, whatever the branch above chose.
		if (LoginManager.IsSkin11 || LoginManager.IsSkin12 || LMMonoSingleton<LoginManager>.GetInstance().IsSkin11Copy)
		{
			this.mRegisterButton.gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		// Every edit to the name field goes through OnInputValueChange, which lowers its case.
		this.mUserNameInputField.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<string>(this.OnInputValueChange));
		// The stored credentials are filled in only if the toggle starts on; the same toggle
		// decides in HandleLoginEvent whether they are saved again.
		if (this.mRemembermeToggle.isOn)
		{
			this.mUserNameInputField.text = PlayerPrefs.GetString(GameConfig.LOGIN_USERNAME, string.Empty);
			this.mPasswordInputField.text = PlayerPrefs.GetString(GameConfig.LOGIN_PASSWORD, string.Empty);
		}
		// A reason left by LoginManager for returning to the login screen is shown once in an OK
		// box.
		if (LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason != string.Empty && LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason != null)
		{
			GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
			if (messageBoxObj != null)
			{
				UIMessageBoxPage messageBox = messageBoxObj.GetComponent<UIMessageBoxPage>();
				if (messageBox != null)
				{
					messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason, new HandleMessageBoxDelegate(this.HandleMessageBoxEvent));
				}
				// Cleared after it is shown, so returning to this page again does not repeat the
				// notice.
				LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = string.Empty;
			}
		}
		this.InitLanguageSetting();
		// IEReadLogo runs only when a URL logo slot exists; without one the logos keep the state
		// Awake gave them.
		if (this.m_URLLogo != null)
		{
			this.m_GetLogoCor = base.StartCoroutine(this.IEReadLogo());
		}
	}

	private void Update()
	{
		// On the first Escape this opens the exit box; while mEscapeMessageBox is set, later
		// presses act like pressing OK and quit.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (this.mEscapeMessageBox != null)
			{
				this.SendBackMsg(enBoxType.OK);
			}
			else
			{
				this.ShowTuiChuBox();
			}
		}
		// Polling while the field is unfocused also catches text set from code, for example by
		// willLogin.
		if (!this.mUserNameInputField.isFocused)
		{
			this.CheckLowerCase();
		}
	}

	private void OnDestroy()
	{
		// Drops the serialized references and stops a logo download that has not finished, so the
		// coroutine no longer touches this object.
		this.mUserNameInputField = null;
		this.mPasswordInputField = null;
		this.mRemembermeToggle = null;
		this.mRegisterButton = null;
		this.mLoginButton = null;
		if (this.m_GetLogoCor != null)
		{
			base.StopCoroutine(this.m_GetLogoCor);
			this.m_GetLogoCor = null;
		}
	}

	private void OnEnable()
	{
		string languageName = UIDropDown.GetLanguageName();
		this.mSettingDropdown.mCurText.text = languageName;
		if (this.mRegisterButton != null)
		{
			// Listeners are added on each enable and removed in OnDisable, so a page that is
			// toggled on and off keeps one handler per button.
			this.mRegisterButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.HandleRegisterEvent));
		}
		if (this.mLoginButton != null)
		{
			this.mLoginButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.HandleLoginEvent));
		}
	}

	private void OnDisable()
	{
		if (this.mRegisterButton != null)
		{
			// A UnityEvent removes a listener that has the same target and method, so a new
			// delegate here matches the one added in OnEnable.
			this.mRegisterButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.HandleRegisterEvent));
		}
		if (this.mLoginButton != null)
		{
			this.mLoginButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.HandleLoginEvent));
		}
	}

	/// <summary>
	/// Given as the close callback to both embedded pages, so closing either one closes and clears
	/// both.
	/// </summary>
	public void CloseRegisterPage()
	{
		if (this.mRegisterPage != null)
		{
			this.mRegisterPage.CloseReigsterPage();
		}
		if (this.mRegisterPageOtherFace != null)
		{
			this.mRegisterPageOtherFace.CloseReigsterPage();
		}
	}

	/// <summary>
	/// Fills the fields with the new credentials and shows the wait page; the login request is sent
	/// from the coroutine.
	/// </summary>
	public void willLogin(string registerName, string registerPassword)
	{
		this.mUserNameInputField.text = registerName;
		this.mPasswordInputField.text = registerPassword;
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
		base.StartCoroutine(this.WaitTimeLogin(0f));
	}

	private IEnumerator WaitTimeLogin(float fTime)
	{
		// Even a zero wait returns on a later frame, so the wait page is pushed before this point
		// pops it and sends the request.
		yield return new WaitForSeconds(fTime);
		UGUITools.Pop(UGUITools.S_WAITPAGE);
		LMMonoSingleton<LoginManager>.GetInstance().SendLoginReq(this.mUserNameInputField.text, this.mPasswordInputField.text, true);
		yield break;
	}

	private void ShowTuiChuBox()
	{
		// The pushed object is kept in mEscapeMessageBox, and SendBackMsg handles the box's
		// buttons.
		this.mEscapeMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
		UIMessageBoxPage messageBox = this.mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
		if (messageBox != null)
		{
			messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ESCAPE_GAME), new HandleMessageBoxDelegate(this.SendBackMsg));
		}
	}

	/// <summary>
	/// OK quits the application, and CANCEL only pops the message box.
	/// </summary>
	private void SendBackMsg(enBoxType eType)
	{
		if (eType == enBoxType.OK)
		{
			Application.Quit();
		}
		if (eType == enBoxType.CANCEL)
		{
			UGUITools.Pop(UGUITools.S_MESSAGEBOX);
		}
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
	/// Adds one dropdown option per entry of GetAllLanguageList in list order; HandleChangeLanguage
	/// relies on the option index being the list index.
	/// </summary>
	public void InitLanguageSetting()
	{
		string languageName = UIDropDown.GetLanguageName();
		List<LocalizationItem> allLanguageList = LMMonoSingleton<LocManager>.GetInstance().GetAllLanguageList();
		this.mSettingDropdown.onItemEvent = new UIDropDown.HandleDropDelegate(this.HandleChangeLanguage);
		int i = 0;
		int count = allLanguageList.Count;
		while (i < count)
		{
			this.mSettingDropdown.AddOneOption(allLanguageList[i].mLanguageDes);
			// The label shows the description of the entry whose language code equals the saved
			// language name.
			if (languageName.Equals(allLanguageList[i].mLanguage))
			{
				this.mSettingDropdown.mCurText.text = allLanguageList[i].mLanguageDes;
			}
			i++;
		}
	}

	/// <summary>
	/// Saves the chosen code under LANGUAGE_TAG, raises the language-change event, refreshes every
	/// active UGUILocText, and then reports the choice to LoginManager.
	/// </summary>
	private void HandleChangeLanguage(int index)
	{
		string mLanguage = LMMonoSingleton<LocManager>.GetInstance().GetAllLanguageList()[index].mLanguage;
		PlayerPrefs.SetString(GameConfig.LANGUAGE_TAG, mLanguage);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, null);
		UGUILocText[] locTexts = UnityEngine.Object.FindObjectsOfType<UGUILocText>();
		foreach (UGUILocText uguiLocText in locTexts)
		{
			uguiLocText.changeText();
		}
		LMMonoSingleton<LoginManager>.GetInstance().SendCurChoseLanguage();
	}

	private void OnInputValueChange(string value)
	{
		// Skips the callback raised by CheckLowerCase's own assignment in the same frame, which
		// would otherwise check text that is already lower case.
		if (Time.frameCount != this.mValueChangeFrameCount)
		{
			this.CheckLowerCase();
		}
	}

	/// <summary>
	/// Lowers the case of the name field in place; for example, "Alice" becomes "alice", while a
	/// name that is already lower case is left alone.
	/// </summary>
	private void CheckLowerCase()
	{
		string userName = this.mUserNameInputField.text;
		if (userName.ToLower() != userName)
		{
			// Recorded before the assignment, because setting text raises onValueChanged at once.
			this.mValueChangeFrameCount = Time.frameCount;
			this.mUserNameInputField.text = userName.ToLower();
		}
	}

	private IEnumerator IEReadLogo()
	{
		Debug.Log("Logo load start");
		// Every logo is hidden first, so if the URL is empty or the download fails, none of them
		// is shown.
		if (this.mGLXLogoImg)
		{
			this.mGLXLogoImg.SetActive(false);
		}
		if (this.mOldLogoImg)
		{
			this.mOldLogoImg.SetActive(false);
		}
		if (this.m_URLLogo)
		{
			this.m_URLLogo.SetActive(false);
		}
		string url = PlayerPrefs.GetString(GameConfig.LOGIN_LOGOURL, string.Empty);
		// With no saved URL, the coroutine only waits one frame and then ends.
		if (string.IsNullOrEmpty(url))
		{
			yield return null;
		}
		else
		{
			using (WWW ww = new WWW(url))
			{
				yield return ww;
				// The downloaded texture is used only when the request reports no error.
				if (string.IsNullOrEmpty(ww.error) && ww.isDone)
				{
					// The sprite covers the whole texture, with its pivot at the center.
					this.m_URLLogo.GetComponent<Image>().sprite = Sprite.Create(ww.texture, new Rect(0f, 0f, ww.texture.width, ww.texture.height), new Vector2(0.5f, 0.5f));
					this.m_URLLogo.SetActive(true);
				}
			}
		}
		Debug.Log("Logo load over");
		// Cleared here so OnDestroy does not stop a coroutine that has already finished.
		this.m_GetLogoCor = null;
		yield break;
	}

	private void HandleRegisterEvent()
	{
		// When the network is not connected, the network page is pushed and a reconnect starts
		// instead of opening registration.
		if (NetworkManager.GetNetStatus() != enConnectStatus.enConnectStatus_Connected)
		{
			UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
			NetworkManager.ReConnect();
		}
		else
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
			// Without an embedded page, a page is pushed from the UI stack with no close callback.
			if (this.mRegisterPage == null)
			{
				GameObject registerPageObj = UGUITools.Push(UGUITools.S_REGISTERPAGE, false);
				if (registerPageObj != null)
				{
					UIRegisterPage registerPage = registerPageObj.GetComponent<UIRegisterPage>();
					if (registerPage != null)
					{
						registerPage.OpenRegisterPage(null);
					}
				}
			}
			else
			{
				this.mRegisterPage.gameObject.SetActive(true);
				// Restarts the BoxShow animation from its start on layer 0 each time the page
				// opens.
				this.mRegisterPage.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0f);
				this.mRegisterPage.OpenRegisterPage(new Action(this.CloseRegisterPage));
				if (this.mRegisterPageOtherFace != null)
				{
					this.mRegisterPageOtherFace.gameObject.SetActive(true);
					this.mRegisterPageOtherFace.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0f);
					this.mRegisterPageOtherFace.OpenRegisterPage(new Action(this.CloseRegisterPage));
				}
			}
		}
	}

	private void HandleLoginEvent()
	{
		// Lowers the name's case first, so the value that is checked, saved and sent is the
		// lower-case one.
		this.CheckLowerCase();
		if (NetworkManager.GetNetStatus() != enConnectStatus.enConnectStatus_Connected)
		{
			UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
			NetworkManager.ReConnect();
		}
		else
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
			string strTitle = "NOTICE";
			string tipText = string.Empty;
			if (this.mUserNameInputField == null || this.mPasswordInputField == null)
			{
				tipText = "App is Error !!!";
			}
			if (this.mUserNameInputField.text.Length <= 0 || this.mPasswordInputField.text.Length <= 0)
			{
				tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_LOGIN_USENAMENULL);
			}
			// Any message longer than one character blocks login; the empty-field message is set
			// last, so it replaces the earlier one.
			if (tipText != null && tipText.Length > 1)
			{
				this.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, strTitle, tipText, new HandleMessageBoxDelegate(this.HandleMessageBoxEvent));
			}
			else
			{
				// Credentials are saved only when the toggle is on; turning it off keeps any
				// earlier saved values.
				if (this.mRemembermeToggle.isOn)
				{
					PlayerPrefs.SetString(GameConfig.LOGIN_USERNAME, this.mUserNameInputField.text);
					PlayerPrefs.SetString(GameConfig.LOGIN_PASSWORD, this.mPasswordInputField.text);
				}
				LMMonoSingleton<LoginManager>.GetInstance().SendLoginReq(this.mUserNameInputField.text, this.mPasswordInputField.text, false);
			}
		}
	}

	/// <summary>
	/// Any button on an OK box just pops it.
	/// </summary>
	private void HandleMessageBoxEvent(enBoxType eType)
	{
		UGUITools.Pop(UGUITools.S_MESSAGEBOX);
	}
}
