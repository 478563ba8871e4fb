/*
 * Handles login, registration and the first server replies, and works out which app build is
 * running. On first use the app identifier is matched against fixed ids and a table of
 * comma-separated id groups. The result is a cached EnPackageName that drives the skin flags, the
 * store id prefix and the routing after login. Send methods build request objects, serialize them
 * with JsonUtility and push a wait or network page. The handlers registered in Init pop those
 * pages and store the account, game list and server list for other code to read. Init must run
 * before replies arrive, because it is the only place that registers the handlers.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using com.CalriTia.StateMachine;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A single instance is reached through LMMonoSingleton&lt;LoginManager&gt;.GetInstance(). Instance
/// fields hold the last login and list replies, while package and skin detection is static and
/// shared by all callers.
/// </summary>
public sealed class LoginManager : LMMonoSingleton<LoginManager>
{
	/// <summary>
	/// Resolves the build variant from Application.identifier in priority order: a NORMAL_APP_ID
	/// entry, then NORMAL_APP_LIVE_ID, then a packageName group, then a fallback to Normal. As a
	/// side effect it fills _fixedIdForStoreUse, so callers should go through PackageNameIndex
	/// rather than read that field first.
	/// </summary>
	private static LoginManager.EnPackageName GetPackageNameIndex()
	{
		LoginManager.EnPackageName enPackageName = LoginManager.EnPackageName.None;
		string identifier = Application.identifier;
		for (int i = 0; i < LoginManager.NORMAL_APP_ID.Length; i++)
		{
			if (identifier.CompareTo(LoginManager.NORMAL_APP_ID[i]) == 0)
			{
				enPackageName = LoginManager.EnPackageName.Normal;
				LoginManager._fixedIdForStoreUse = LoginManager.NORMAL_APP_ID[i];
				break;
			}
		}
		if (enPackageName == LoginManager.EnPackageName.None && identifier.CompareTo(LoginManager.NORMAL_APP_LIVE_ID) == 0)
		{
			enPackageName = LoginManager.EnPackageName.Normal_Live;
			LoginManager._fixedIdForStoreUse = LoginManager.NORMAL_APP_LIVE_ID;
		}
		// Each packageName entry is a comma-separated group of identifiers for one variant, and a
		// match on any identifier in the group selects that entry. The null check on packageName
		// guards only the static array itself.
		if (enPackageName == LoginManager.EnPackageName.None && LoginManager.packageName != null)
		{
			int num = Array.FindIndex<string>(LoginManager.packageName, (string x) =>
			{
				string[] ids = x.Split(new char[]
				{
					','
				});
				if (ids == null)
				{
					return false;
				}
				for (int j = 0; j < ids.Length; j++)
				{
					if (ids[j].CompareTo(Application.identifier) == 0)
					{
						return true;
					}
				}
				return false;
			});
			if (0 <= num && num < LoginManager.packageName.Length)
			{
				// The array position maps to an enum value by adding one, since Normal is 0. Index
				// 0 gives Huanpi_1, index 16 gives Huanpi_11_COPY and index 24 gives Huanpi_24.
				// The first id of the matched group becomes the store prefix.
				enPackageName = (LoginManager.EnPackageName)(1 + num);
				LoginManager._fixedIdForStoreUse = LoginManager.packageName[num].Split(new char[]
				{
					','
				})[0];
			}
		}
		// If no identifier matches, the build is treated as Normal, so this method never returns
		// None.
		if (enPackageName == LoginManager.EnPackageName.None)
		{
			enPackageName = LoginManager.EnPackageName.Normal;
			LoginManager._fixedIdForStoreUse = LoginManager.NORMAL_APP_ID[0];
		}
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"------get huanpi name is :::::  ",
			(int)enPackageName,
			" ",
			enPackageName.ToString()
		}));
		return enPackageName;
	}

	internal bool IsUseStore3;

	public AudioClip BGMLobbyClip { get; private set; }

	public AudioClip BGMGameClip { get; private set; }

	/// <summary>
	/// Resets GameManager to its default function with firstLogin set, switches the state machine
	/// to CStateHome, and then asks whether the player is still in a fixed room for game id "4".
	/// HandQueryCurrentRoomEvent handles the reply and re-enters that room if the player is still
	/// in it.
	/// </summary>
	public void GoToLobby()
	{
		LMMonoSingleton<GameManager>.GetInstance().firstLogin = true;
		LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_Default;
		CStateMachine.ChangeState("CStateHome", false);
		LMMonoSingleton<LoginManager>.GetInstance().SendQueryInRoomReq("4");
	}

	/// <summary>
	/// Lazy cache that uses None as the "not computed" marker. GetPackageNameIndex never returns
	/// None, so the lookup runs once per process and its result stays fixed.
	/// </summary>
	private static LoginManager.EnPackageName PackageNameIndex
	{
		get
		{
			if (LoginManager._packageNameIndex == LoginManager.EnPackageName.None)
			{
				LoginManager._packageNameIndex = LoginManager.GetPackageNameIndex();
			}
			return LoginManager._packageNameIndex;
		}
	}

	internal bool IsNeedNewVerison { get; private set; }

	internal string UpdateURL
	{
		get
		{
			return this.updateUrl;
		}
	}

	internal string DownloadURL { get; set; }

	/// <summary>
	/// Reading PackageNameIndex first ensures _fixedIdForStoreUse has been filled. The index is
	/// never None, so this in effect always returns that field.
	/// </summary>
	public string GetProductIdsPrefixByPackageId
	{
		get
		{
			if (LoginManager.PackageNameIndex != LoginManager.EnPackageName.None)
			{
				return LoginManager._fixedIdForStoreUse;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// True for enum values 1 through 25, which is any build matched through the packageName table.
	/// It is false for Normal and Normal_Live, and End is the exclusive upper bound.
	/// </summary>
	public bool IsNameInPackageName
	{
		get
		{
			return LoginManager.EnPackageName.Huanpi_1 <= LoginManager.PackageNameIndex && LoginManager.PackageNameIndex < LoginManager.EnPackageName.End;
		}
	}

	public bool IsSkin11Copy
	{
		get
		{
			return LoginManager.IsSkin11CopyJudgmentMethod();
		}
	}

	public int[] GameId { get; private set; }

	internal int[] NewIconGameId { get; private set; }

	internal int CenterGameId { get; private set; }

	public bool IsShowStore { get; private set; }

	internal bool IsUseStore2 { get; private set; }

	public bool GetIsShowCashierOnlyForLobby()
	{
		return this._isShowCashier;
	}

	/// <summary>
	/// Evaluates to _isShowCashier in every case. IsSkin11Copy is only read when _isShowCashier is
	/// already true.
	/// </summary>
	public bool GetIsShowCashier()
	{
		return (this._isShowCashier && this.IsSkin11Copy) || this._isShowCashier;
	}

	public bool GetIsShowChat()
	{
		return this._isShowChat;
	}

	public bool GetIsShowChatGame5()
	{
		return this._isShowChatGame5;
	}

	/// <summary>
	/// Each skin check compares the cached PackageNameIndex against a single enum value.
	/// </summary>
	private static bool IsSkin5JudgmentMethod()
	{
		return LoginManager.PackageNameIndex == LoginManager.EnPackageName.Huanpi_5;
	}

	private static bool IsSkin6JudgmentMethod()
	{
		return LoginManager.PackageNameIndex == LoginManager.EnPackageName.Huanpi_6;
	}

	private static bool IsSkin12JudgmentMethod()
	{
		return LoginManager.PackageNameIndex == LoginManager.EnPackageName.Huanpi_12;
	}

	private static bool IsSkin15JudgmentMethod()
	{
		return LoginManager.PackageNameIndex == LoginManager.EnPackageName.Huanpi_15;
	}

	private static bool IsSkin16JudgmentMethod()
	{
		return LoginManager.PackageNameIndex == LoginManager.EnPackageName.Huanpi_16;
	}

	private static bool IsSkin11JudgmentMethod()
	{
		return LoginManager.PackageNameIndex == LoginManager.EnPackageName.Huanpi_11;
	}

	private static bool IsSkin11CopyJudgmentMethod()
	{
		return LoginManager.PackageNameIndex == LoginManager.EnPackageName.Huanpi_11_COPY;
	}

	/// <summary>
	/// Public, unlike the private checks, and true only when the index is Huanpi_22.
	/// </summary>
	public static bool IsSkin23()
	{
		return LoginManager.PackageNameIndex == LoginManager.EnPackageName.Huanpi_22;
	}

	/// <summary>
	/// Clears the register credentials and the cached server replies, then registers the network
	/// handlers. It also recomputes the static skin flags from PackageNameIndex. Call it before
	/// sending any request whose reply must be handled.
	/// </summary>
	public void Init()
	{
		this.mRegisterUsername = null;
		this.mRegisterPassword = null;
		this.mAccountBaseInfo = null;
		this.mGameListBody = null;
		this.mServerListBody = null;
		this.AddListerner();
		// The static IsSkin flags snapshot the package checks so other code can read them without
		// calling the private methods.
		LoginManager.IsSkin5 = LoginManager.IsSkin5JudgmentMethod();
		LoginManager.IsSkin6 = LoginManager.IsSkin6JudgmentMethod();
		if (LoginManager.IsSkin5JudgmentMethod() || LoginManager.IsSkin6JudgmentMethod() || LoginManager.IsSkin12JudgmentMethod() || LoginManager.IsSkin15JudgmentMethod() || LoginManager.IsSkin16JudgmentMethod())
		{
			LoginManager.IsVerticalMode = true;
		}
		else
		{
			LoginManager.IsVerticalMode = false;
		}
		LoginManager.IsVerticalMode = true;
		if (LoginManager.IsSkin12JudgmentMethod())
		{
			LoginManager.IsSkin12 = true;
		}
		else
		{
			LoginManager.IsSkin12 = false;
		}
		if (LoginManager.IsSkin11JudgmentMethod())
		{
			LoginManager.IsSkin11 = true;
		}
		else
		{
			LoginManager.IsSkin11 = false;
		}
		LoginManager.IsBankRequireRule = true;
		// Huanpi_17 through Huanpi_24 are enum values 18 to 25, which come from packageName
		// indices 17 to 24.
		if (LoginManager.EnPackageName.Huanpi_17 <= LoginManager.PackageNameIndex && LoginManager.PackageNameIndex <= LoginManager.EnPackageName.Huanpi_24)
		{
			this.IsUseStore2 = true;
		}
		else
		{
			this.IsUseStore2 = false;
		}
	}

	/// <summary>
	/// Stores the time of the latest frame so OnApplicationFocus can measure how long frames
	/// stopped while the app was away.
	/// </summary>
	private void Update()
	{
		this.focusTime = Time.realtimeSinceStartup;
	}

	private void OnApplicationFocus(bool hasFocus)
	{
		Debug.LogError(string.Concat(new object[]
		{
			"applicationFocus:",
			hasFocus,
			":",
			this.focusTime,
			":",
			Time.realtimeSinceStartup
		}));
		// Shows the network page on regaining focus only when more than 200 seconds have passed
		// since the last recorded frame and the login state is not active. For example, with
		// focusTime 100 and a current time of 350, the gap is 250 and the page is pushed. The
		// initial -1 skips any focus event that comes before the first Update.
		if (hasFocus && this.focusTime > 0f && Time.realtimeSinceStartup - this.focusTime > 200f && CStateMachine.GetCurrentState() != "CStateLogin")
		{
			UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		}
	}

	private void OnDestroy()
	{
		this.RemoveListerner();
	}

	/// <summary>
	/// Maps the seven server commands to their handlers. Init calls this method, and OnDestroy
	/// undoes it through RemoveListerner.
	/// </summary>
	private void AddListerner()
	{
		NetworkManager.AddListerner(ClientProto.command.CMD_REGISTER, new NetworkManager.JsonMessageDelegate(this.HandRegisterEvent));
		NetworkManager.AddListerner(ClientProto.command.CMD_LOGIN, new NetworkManager.JsonMessageDelegate(this.HandLoginEvent));
		NetworkManager.AddListerner(ClientProto.command.CMD_GAMELIST, new NetworkManager.JsonMessageDelegate(this.HandGameListEvent));
		NetworkManager.AddListerner(ClientProto.command.CMD_SERVERLIST, new NetworkManager.JsonMessageDelegate(this.HandServerListEvent));
		NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_CURRENTFIXROOM, new NetworkManager.JsonMessageDelegate(this.HandQueryCurrentRoomEvent));
		NetworkManager.AddListerner(ClientProto.command.CMD_ASSET_CHG, new NetworkManager.JsonMessageDelegate(this.HandAssetChangeEvent));
		NetworkManager.AddListerner(ClientProto.command.CMD_GET_URL_AD, new NetworkManager.JsonMessageDelegate(this.HandGetUrlAds));
	}

	/// <summary>
	/// Mirrors AddListerner command by command, building delegates for the same handler methods on
	/// this instance.
	/// </summary>
	private void RemoveListerner()
	{
		NetworkManager.RemoveListerner(ClientProto.command.CMD_REGISTER, new NetworkManager.JsonMessageDelegate(this.HandRegisterEvent));
		NetworkManager.RemoveListerner(ClientProto.command.CMD_LOGIN, new NetworkManager.JsonMessageDelegate(this.HandLoginEvent));
		NetworkManager.RemoveListerner(ClientProto.command.CMD_GAMELIST, new NetworkManager.JsonMessageDelegate(this.HandGameListEvent));
		NetworkManager.RemoveListerner(ClientProto.command.CMD_SERVERLIST, new NetworkManager.JsonMessageDelegate(this.HandServerListEvent));
		NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_CURRENTFIXROOM, new NetworkManager.JsonMessageDelegate(this.HandQueryCurrentRoomEvent));
		NetworkManager.RemoveListerner(ClientProto.command.CMD_ASSET_CHG, new NetworkManager.JsonMessageDelegate(this.HandAssetChangeEvent));
		NetworkManager.RemoveListerner(ClientProto.command.CMD_GET_URL_AD, new NetworkManager.JsonMessageDelegate(this.HandGetUrlAds));
	}

	public ClientProto.AccountBaseInfo GetAccountBaseInfo()
	{
		return this.mAccountBaseInfo;
	}

	/// <summary>
	/// mAccountBaseInfo is null until a successful login reply, because Init clears it, so calling
	/// this method earlier throws.
	/// </summary>
	public void SetMyCoin(long jetton)
	{
		Debug.LogError("SetAllCoin:" + jetton);
		this.mAccountBaseInfo.coin = jetton;
	}

	public ClientProto.SC_CMD_GAMELIST_body GetGameListBody()
	{
		return this.mGameListBody;
	}

	public ClientProto.SC_CMD_SERVERLIST_body GetServerListBody()
	{
		return this.mServerListBody;
	}

	public void SetGameBGM(AudioClip lobbyBGM, AudioClip gameBGM)
	{
		this.BGMLobbyClip = lobbyBGM;
		this.BGMGameClip = gameBGM;
	}

	/// <summary>
	/// The wait page pushed here is popped by HandLoginEvent only on failure. On success it stays
	/// up until HandGameListEvent pops it.
	/// </summary>
	public void SendLoginReq(string username, string password, bool isLoginTwice = false)
	{
		Debug.LogError("APPiD:" + Application.identifier);
		// Clearing roomEnterBody makes the later game-list routing go to the lobby unless
		// something sets a room again before that reply arrives.
		LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody = null;
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
		ClientProto.CS_CMD_LOGIN cs_CMD_LOGIN = new ClientProto.CS_CMD_LOGIN();
		cs_CMD_LOGIN.cmd = (int)ClientProto.command.CMD_LOGIN;
		cs_CMD_LOGIN.body = new ClientProto.CS_CMD_LOGIN_body();
		cs_CMD_LOGIN.body.account = username;
		cs_CMD_LOGIN.body.password = password;
		cs_CMD_LOGIN.body.version = LoginManager.version;
		cs_CMD_LOGIN.body.isLoginTwice = isLoginTwice;
		cs_CMD_LOGIN.body.deviceToken = Boot.GetInstance().deviceToken;
		// A Windows player build reports the first NORMAL_APP_ID instead of its own identifier.
		// The register and ad requests use the same rule.
		cs_CMD_LOGIN.body.appId = ((Application.platform != RuntimePlatform.WindowsPlayer) ? Application.identifier : LoginManager.NORMAL_APP_ID[0]);
		cs_CMD_LOGIN.body.website = LoginManager.isDownLoadFromWebSite;
		cs_CMD_LOGIN.body.media = "android";
		cs_CMD_LOGIN.body.language = UIDropDown.GetLanguageType();
		Debug.LogError("loginReq.body.deviceToken:" + cs_CMD_LOGIN.body.deviceToken);
		NetworkManager.Send(JsonUtility.ToJson(cs_CMD_LOGIN), false);
	}

	/// <summary>
	/// The network page pushed here is popped by HandGetUrlAds.
	/// </summary>
	public void SendGetUrlAd()
	{
		LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody = null;
		UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		ClientProto.CS_GET_URL_AD cs_GET_URL_AD = new ClientProto.CS_GET_URL_AD();
		cs_GET_URL_AD.cmd = (int)ClientProto.command.CMD_GET_URL_AD;
		cs_GET_URL_AD.appId = ((Application.platform != RuntimePlatform.WindowsPlayer) ? Application.identifier : LoginManager.NORMAL_APP_ID[0]);
		NetworkManager.Send(JsonUtility.ToJson(cs_GET_URL_AD), false);
	}

	/// <summary>
	/// The credentials are kept in fields because the register reply does not carry them, and
	/// HandRegisterEvent needs them to save and log in.
	/// </summary>
	public void SendRegisterReq(string username, string password, string email, string phone)
	{
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
		this.mRegisterUsername = username;
		this.mRegisterPassword = password;
		ClientProto.CS_CMD_REGISTER cs_CMD_REGISTER = new ClientProto.CS_CMD_REGISTER();
		cs_CMD_REGISTER.cmd = (int)ClientProto.command.CMD_REGISTER;
		cs_CMD_REGISTER.body = new ClientProto.CS_CMD_REGISTER_body();
		cs_CMD_REGISTER.body.account = username;
		cs_CMD_REGISTER.body.password = password;
		cs_CMD_REGISTER.body.email = email;
		cs_CMD_REGISTER.body.phone = phone;
		cs_CMD_REGISTER.body.website = LoginManager.isDownLoadFromWebSite;
		cs_CMD_REGISTER.body.appid = ((Application.platform != RuntimePlatform.WindowsPlayer) ? Application.identifier : LoginManager.NORMAL_APP_ID[0]);
		cs_CMD_REGISTER.body.version = LoginManager.version;
		cs_CMD_REGISTER.body.media = "android";
		cs_CMD_REGISTER.body.language = UIDropDown.GetLanguageType();
		NetworkManager.Send(JsonUtility.ToJson(cs_CMD_REGISTER), false);
	}

	/// <summary>
	/// The wait page is popped by HandQueryCurrentRoomEvent.
	/// </summary>
	public void SendQueryInRoomReq(string strGameID)
	{
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
		ClientProto.CS_CMD_QUERY_CURRENTFIXROOM cs_CMD_QUERY_CURRENTFIXROOM = new ClientProto.CS_CMD_QUERY_CURRENTFIXROOM();
		cs_CMD_QUERY_CURRENTFIXROOM.cmd = (int)ClientProto.command.CMD_QUERY_CURRENTFIXROOM;
		cs_CMD_QUERY_CURRENTFIXROOM.body = new ClientProto.CS_CMD_QUERY_CURRENTFIXROOM_body();
		cs_CMD_QUERY_CURRENTFIXROOM.body.gameid = strGameID;
		NetworkManager.Send(JsonUtility.ToJson(cs_CMD_QUERY_CURRENTFIXROOM), false);
	}

	/// <summary>
	/// Sent without pushing a page, so no reply handler has to pop one.
	/// </summary>
	public void SendCurChoseLanguage()
	{
		ClientProto.CS_LANGUAGE_CHOOSE cs_CMD_LANGUAGE_CHOOSE = new ClientProto.CS_LANGUAGE_CHOOSE(){
			cmd = (int)ClientProto.command.CMD_QUERY_CHOOSE_LANGUAGE,
			language = UIDropDown.GetLanguageType()
		};
		NetworkManager.Send(JsonUtility.ToJson(cs_CMD_LANGUAGE_CHOOSE), false);
	}

	private void HandRegisterEvent(JsonMessage jsonMsg)
	{
		// The wait page is popped before the null check, so it closes even for a null message.
		UGUITools.Pop(UGUITools.S_WAITPAGE);
		if (jsonMsg != null)
		{
			ClientProto.SC_CMD_REGISTER sc_CMD_REGISTER = jsonMsg.Parse<ClientProto.SC_CMD_REGISTER>();
			if (sc_CMD_REGISTER.body.result)
			{
				GameObject tipsPageObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
				if (tipsPageObj != null)
				{
					UITipsPage tipsPage = tipsPageObj.GetComponent<UITipsPage>();
					if (tipsPage != null)
					{
						int closeDelaySeconds = 1;
						tipsPage.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_SUCCESS), closeDelaySeconds);
					}
				}
				UGUITools.Pop(UGUITools.S_REGISTERPAGE);
				// The registered credentials are saved to PlayerPrefs and handed to the login
				// page, so the user goes from registering to logging in without typing them again.
				PlayerPrefs.SetString(GameConfig.LOGIN_USERNAME, this.mRegisterUsername);
				PlayerPrefs.SetString(GameConfig.LOGIN_PASSWORD, this.mRegisterPassword);
				UILoginPage.GetInstance().willLogin(this.mRegisterUsername, this.mRegisterPassword);
				UILoginPage.GetInstance().CloseRegisterPage();
			}
			else
			{
				GameManager.ShowReasonType(sc_CMD_REGISTER.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
			}
		}
	}

	/// <summary>
	/// Opens updateUrl, which HandLoginEvent set just before it showed this message box.
	/// </summary>
	private void HandleMessageBoxDownloadNewVersionEvent(enBoxType eType)
	{
		UGUITools.Pop(UGUITools.S_MESSAGEBOX);
		Application.OpenURL(this.updateUrl);
	}

	private void HandleMessageBoxEvent(enBoxType eType)
	{
		UGUITools.Pop(UGUITools.S_MESSAGEBOX);
	}

	/// <summary>
	/// On success this handler only stores the login data and does not change state. The move to
	/// lobby or game follows when the game-list reply reaches HandGameListEvent.
	/// </summary>
	private void HandLoginEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg != null)
		{
			ClientProto.SC_CMD_LOGIN sc_CMD_LOGIN = JsonUtility.FromJson<ClientProto.SC_CMD_LOGIN>(jsonMsg.strMsg);
			// DownloadURL is taken from the reply whether the login succeeded or failed.
			this.DownloadURL = sc_CMD_LOGIN.body.gameDownloadUrlBase;
			if (sc_CMD_LOGIN.body.result)
			{
				this.mAccountBaseInfo = sc_CMD_LOGIN.body.data;
				this._isShowCashier = sc_CMD_LOGIN.body.isShowCashier;
				this._isShowChat = sc_CMD_LOGIN.body.isShowChat;
				this._isShowChatGame5 = sc_CMD_LOGIN.body.isShowChat_game5;
				this.GameId = sc_CMD_LOGIN.body.gameId;
				this.IsShowStore = sc_CMD_LOGIN.body.isChips;
				this.NewIconGameId = sc_CMD_LOGIN.body.newIconGameId;
				this.CenterGameId = sc_CMD_LOGIN.body.centerGameId;
				UnityEngine.PlayerPrefs.SetString(GameConfig.LOGIN_LOGOURL, sc_CMD_LOGIN.body.logoUrl);
				// The chips flag is kept in PlayerPrefs as VAL_TRUE or VAL_FALSE, alongside the
				// logo URL.
				UnityEngine.PlayerPrefs.SetInt(GameConfig.LOGIN_ISCHIPS, (!this.IsShowStore) ? GameConfig.VAL_FALSE : GameConfig.VAL_TRUE);
			}
			else
			{
				UGUITools.Pop(UGUITools.S_WAITPAGE);
				GameObject msgBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
				if (msgBoxObj != null)
				{
					UIMessageBoxPage messageBox = msgBoxObj.GetComponent<UIMessageBoxPage>();
					if (messageBox != null)
					{
						// For error code "329" the reply's updateUrl is kept, and an OK box with
						// the old-version text opens that URL when confirmed.
						if (sc_CMD_LOGIN.body.errmsg == "329")
						{
							Debug.LogError("loginRes.body.updateUrl:" + sc_CMD_LOGIN.body.updateUrl);
							this.updateUrl = sc_CMD_LOGIN.body.updateUrl;
							messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_VERSION_IS_OLD), new HandleMessageBoxDelegate(this.HandleMessageBoxDownloadNewVersionEvent));
						}
						else
						{
							// For any other error, the box pushed above is popped again and
							// GameManager.ShowReasonType reports errmsg instead.
							UGUITools.Pop(UGUITools.S_MESSAGEBOX);
							GameManager.ShowReasonType(sc_CMD_LOGIN.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
						}
					}
				}
				Debug.LogError("Login Account Failed !!! Error Msg : " + sc_CMD_LOGIN.body.errmsg);
			}
		}
	}

	/// <summary>
	/// Pops both the network page and, when parsing succeeds, the login wait page. It then stores
	/// the game list and chooses the next screen.
	/// </summary>
	private void HandGameListEvent(JsonMessage jsonMsg)
	{
		UGUITools.Pop(UGUITools.S_NETWORKPAGE);
		if (jsonMsg != null)
		{
			ClientProto.SC_CMD_GAMELIST sc_CMD_GAMELIST = JsonUtility.FromJson<ClientProto.SC_CMD_GAMELIST>(jsonMsg.strMsg);
			if (sc_CMD_GAMELIST != null)
			{
				UGUITools.Pop(UGUITools.S_WAITPAGE);
				this.mGameListBody = sc_CMD_GAMELIST.body;
				// Routing: with the cashier hidden, or on the live identifier outside Windows, it
				// enters CStateGame if a room body is pending and otherwise goes to the lobby.
				// With the store shown or skin 12, 11, 5, 6, 15 or 16 it goes to the lobby. In all
				// other cases it opens the announcement page with null content.
				if (!this.GetIsShowCashierOnlyForLobby())
				{
					if (LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody != null)
					{
						CStateMachine.ChangeState("CStateGame", false);
					}
					else
					{
						LMMonoSingleton<LoginManager>.GetInstance().GoToLobby();
					}
				}
				else if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
				{
					if (LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody != null)
					{
						CStateMachine.ChangeState("CStateGame", false);
					}
					else
					{
						LMMonoSingleton<LoginManager>.GetInstance().GoToLobby();
					}
				}
				else if (this.IsShowStore || LoginManager.IsSkin12JudgmentMethod() || LoginManager.IsSkin11JudgmentMethod() || LoginManager.IsSkin5JudgmentMethod() || LoginManager.IsSkin6JudgmentMethod() || LoginManager.IsSkin15JudgmentMethod() || LoginManager.IsSkin16JudgmentMethod())
				{
					LMMonoSingleton<LoginManager>.GetInstance().GoToLobby();
				}
				else
				{
					this.ProccessAnnouncement(null);
				}
			}
			else
			{
				Debug.LogError("Actor is not create !!!");
			}
		}
	}

	/// <summary>
	/// Pushes the announcement page and passes strContent through. The only shown caller passes
	/// null.
	/// </summary>
	private void ProccessAnnouncement(string strContent)
	{
		GameObject announcementObj = UGUITools.Push(UGUITools.S_ANNOUNCEMENTPAGE, false);
		if (announcementObj != null)
		{
			UIAnnouncementPage announcementPage = announcementObj.GetComponent<UIAnnouncementPage>();
			if (announcementPage != null)
			{
				announcementPage.OpenAnnouncementPage(strContent);
			}
		}
	}

	/// <summary>
	/// Stores the server list for GetServerListBody. It does not pop any page and does not change
	/// state.
	/// </summary>
	private void HandServerListEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg != null)
		{
			ClientProto.SC_CMD_SERVERLIST sc_CMD_SERVERLIST = JsonUtility.FromJson<ClientProto.SC_CMD_SERVERLIST>(jsonMsg.strMsg);
			if (sc_CMD_SERVERLIST != null)
			{
				this.mServerListBody = sc_CMD_SERVERLIST.body;
			}
			else
			{
				Debug.LogError("Actor is not create !!!");
			}
		}
	}

	private void HandQueryCurrentRoomEvent(JsonMessage jsonMsg)
	{
		UGUITools.Pop(UGUITools.S_WAITPAGE);
		if (jsonMsg != null)
		{
			ClientProto.SC_CMD_QUERY_CURRENTFIXROOM sc_CMD_QUERY_CURRENTFIXROOM = JsonUtility.FromJson<ClientProto.SC_CMD_QUERY_CURRENTFIXROOM>(jsonMsg.strMsg);
			if (sc_CMD_QUERY_CURRENTFIXROOM != null && sc_CMD_QUERY_CURRENTFIXROOM.body != null && sc_CMD_QUERY_CURRENTFIXROOM.body.isInRoom)
			{
				string gameid = sc_CMD_QUERY_CURRENTFIXROOM.body.gameid;
				string roomid = sc_CMD_QUERY_CURRENTFIXROOM.body.roomid;
				// Re-enters the reported game and room, passing -1 as the third argument to
				// LobbyManager.SendRoomEnter.
				LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(gameid, roomid, -1L);
			}
		}
	}

	private void HandGetUrlAds(JsonMessage jsonMsg)
	{
		UGUITools.Pop(UGUITools.S_NETWORKPAGE);
		if (jsonMsg != null)
		{
			ClientProto.SC_GET_URL_AD sc_GET_URL_AD = JsonUtility.FromJson<ClientProto.SC_GET_URL_AD>(jsonMsg.strMsg);
			// The flag is set as soon as any reply arrives, even when no ad is shown.
			LoginManager.isGetAdUrl = true;
			// The ad page opens only when the server marks it shown and sends a non-empty url.
			if (sc_GET_URL_AD.isShow && sc_GET_URL_AD.url != null && sc_GET_URL_AD.url != string.Empty)
			{
				GameObject urlAdsObj = UGUITools.Push(UGUITools.S_URLADS, false);
				if (urlAdsObj != null)
				{
					UIUrlAds urlAds = urlAdsObj.GetComponent<UIUrlAds>();
					urlAds.OpenPage(sc_GET_URL_AD.url);
				}
			}
		}
	}

	private void HandAssetChangeEvent(JsonMessage jsonMsg)
	{
	}

	/// <summary>
	/// These static flags are written by Init from the package checks and read elsewhere without
	/// recomputing them.
	/// </summary>
	public static bool IsSkin5 = false;

	public static bool IsSkin6 = false;

	public static bool IsVerticalMode = false;

	public static bool IsSkin12 = false;

	public static bool IsSkin11 = false;

	/// <summary>
	/// Init sets this flag to true on every call.
	/// </summary>
	public static bool IsBankRequireRule = true;

	public static bool IsOpenDomino = false;

	public static bool IsOpen7Poker = false;

	public static bool isGetAdUrl = false;

	public static bool isDuoMiNo = false;

	public string mBackLoginReason = string.Empty;

	/// <summary>
	/// The client version is sent in both the login and register request bodies.
	/// </summary>
	public static int version = 219;

	/// <summary>
	/// Sent as the website field in the login and register requests.
	/// </summary>
	public static bool isDownLoadFromWebSite = true;

	/// <summary>
	/// The first entry serves as the Windows player appId and as the fallback store prefix.
	/// </summary>
	public static string[] NORMAL_APP_ID = new string[]
	{
		"com.psnwer.nsp"
	};

	/// <summary>
	/// Matched after NORMAL_APP_ID and before packageName. HandGameListEvent also checks it for
	/// routing.
	/// </summary>
	public static string NORMAL_APP_LIVE_ID = "com.CalriTia.THGameLive";

	/// <summary>
	/// Entry order is significant because each position maps to an EnPackageName value by adding
	/// one. Adding, removing or reordering entries shifts every later variant and the Huanpi_17 to
	/// Huanpi_24 store range.
	/// </summary>
	private static string[] packageName = new string[]
	{
		"com.spi.soer,com.qlxq.lxgk,com.fixbig.fix,com.fixbig.fix2",
		"com.cjscm.bcwo,com.hunsan.pr,com.erskin.er,com.erskin.er2",
		"com.acpae.oer,com.haixing.bucuo,com.haixing.bucuo2",
		"com.mamin.sgcba,com.puset.bli,com.shangpin.hong,com.shangpin.hong2",
		"com.tangkas.eig,com.tangkas.eig2",
		"com.kuafen.ideb,com.fengkuang.bbb,com.fengkuang.bbb2",
		"com.sqq.be4,com.verydd.nnn,com.verydd.nnn2",
		"com.eighter.eiger,com.eighter.eiger2",
		"com.giu.lakg,com.ggg.hong,com.ggg.hong2",
		"com.chidouzi.chi,com.chidouzi.chi2",
		"com.huifeng.sss",
		"com.sonyoutu.bbd2222",
		"com.pabu.dsfz,com.sgp.swd,com.sgp.swd2",
		"com.willfine.fun,com.willfine.fun2",
		"com.roul.ette,com.roul.tte",
		"com.sixten.spl,com.sixten.spl2",
		"com.sonyoutu.bbd",
		"com.svtm.fegw,com.svtm.fegw2",
		"com.edwcs.fced,com.edwcs.fced2",
		"net.hawkeagle.game,com.ndcb.fgcw,com.ndcb.fgcw2",
		"com.ttneg.fxg,com.ttneg.fxg2",
		"net.games.mkv,com.dssg.cceg,com.dssg.cceg2",
		"com.wtgtc.hgtc,com.wttc.hghs,com.wttc.hghs2",
		"com.ecwt.begc,com.ecwt.begc2",
		"com.wtca.gctw,com.wtca.gctw2"
	};

	/// <summary>
	/// Written only inside GetPackageNameIndex and read through GetProductIdsPrefixByPackageId.
	/// </summary>
	private static string _fixedIdForStoreUse = string.Empty;

	private static LoginManager.EnPackageName _packageNameIndex = LoginManager.EnPackageName.None;

	/// <summary>
	/// Holds the last register attempt's username for the register handler to use.
	/// </summary>
	private string mRegisterUsername;

	private string mRegisterPassword;

	public ClientProto.AccountBaseInfo mAccountBaseInfo;

	public ClientProto.SC_CMD_GAMELIST_body mGameListBody;

	public ClientProto.SC_CMD_SERVERLIST_body mServerListBody;

	private bool _isShowChat;

	private bool _isShowChatGame5;

	/// <summary>
	/// Defaults to true, so before any login reply the cashier is treated as shown.
	/// </summary>
	private bool _isShowCashier = true;

	private static bool isOpenDuomile = false;

	/// <summary>
	/// The -1 start value means no frame has been recorded yet.
	/// </summary>
	public float focusTime = -1f;

	/// <summary>
	/// Set only when a login fails with error code "329".
	/// </summary>
	private string updateUrl = string.Empty;

	private enum EnPackageName
	{
		/// <summary>
		/// None is int.MinValue and marks the cache as not yet resolved. Normal_Live is -1 and
		/// Normal is 0. Huanpi_11_COPY sits between Huanpi_16 and Huanpi_17, taking value 17.
		/// </summary>
		None = -2147483648,
		Normal_Live = -1,
		Normal,
		Huanpi_1,
		Huanpi_2,
		Huanpi_3,
		Huanpi_4,
		Huanpi_5,
		Huanpi_6,
		Huanpi_7,
		Huanpi_8,
		Huanpi_9,
		Huanpi_10,
		Huanpi_11,
		Huanpi_12,
		Huanpi_13,
		Huanpi_14,
		Huanpi_15,
		Huanpi_16,
		Huanpi_11_COPY,
		Huanpi_17,
		Huanpi_18,
		Huanpi_19,
		Huanpi_20,
		Huanpi_21,
		Huanpi_22,
		Huanpi_23,
		Huanpi_24,
		End
	}
}
