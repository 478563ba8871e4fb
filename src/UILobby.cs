/*
 * Runs the lobby screen. Awake publishes the static instance. Start styles the game tiles and sets
 * which buttons and download widgets show, from LoginManager and GameManager state; it then
 * subscribes to jackpot and unread-mail events, reopens the room list the player came back to, and
 * shows any pending back-to-lobby tip. Update handles Escape, which closes an open room page or
 * asks to leave, and polls the balance every 11 s and the jackpot every 10 s. Room pages are
 * pushed through UGUITools and kept in the page fields, which the close methods set back to null.
 * The seven poker and number games download as asset bundles whose finish and progress callbacks
 * drive the tile widgets and the isHave/IsLoading flags that gate their rooms; the bandar games go
 * through UIDoItemDownScp instead.
 */
using System;
using System.Collections.Generic;
using com.CalriTia.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.SceneManagement;

public class UILobby : MonoBehaviour
{
	/// <summary>
	/// Start passes the first three flags to the Change* methods to pick each tile's live or
	/// coming-soon look. The Open*RoomPage methods return false when the matching flag is false,
	/// and all the bandar openers check isShowNumberGame too. Only Texas has no such flag.
	/// </summary>
	bool isShowDomino = true;
	bool isShowSeven = true;
	bool isShowNumberGame = true;
	/// <summary>
	/// These four are recomputed by ControlGameItemShow from LoginManager.GameId; a false value
	/// there destroys the matching tile.
	/// </summary>
	bool isShowTexas2 = true;
	bool isShowSeven2 = true;
	bool isShowDomin2 = true;
	bool isShowNumberGame2 = true;

	/// <summary>
	/// Set to true by FindGameLocalHave when the game is in the local list, and set by the download
	/// finish callbacks. When true, OpenDownShow removes the download widgets and the Open*RoomPage
	/// methods load the room prefab instead of offering a download.
	/// </summary>
	bool isHaveNumberGame = false;
	bool isHaveSevenPoker = false;

	/// <summary>
	/// OnEnable adds and OnDisable removes click listeners on these buttons without null checks,
	/// except for mShareInviteCodeButton, so the others must be assigned in the inspector.
	/// </summary>
	[SerializeField]
	Button mMailButton;
	[SerializeField]
	Button mTutorialButton;
	[SerializeField]
	Button mSettingButton;
	[SerializeField]
	Button mHistoryButton;
	[SerializeField]
	Button mJackpotButton;
	[SerializeField]
	Button mCashierButton;
	[SerializeField]
	Button mTransactionButton;
	[SerializeField]
	Button mShareInviteCodeButton;

	/// <summary>
	/// Every place in this class that touches the broadcast object hides it, when a room page opens
	/// or closes.
	/// </summary>
	[SerializeField]
	GameObject mBroadcast;
    /// <summary>
    /// Although serialized, this is assigned at runtime by OpenRoomPage and set to null by both
    /// close methods. Update treats a live reference as "Texas room open": it routes Escape and
    /// pauses jackpot polling.
    /// </summary>
    [SerializeField]
    GameObject mRoomPage;
	/// <summary>
	/// Holds the pushed domino page, with the same role in Update as mRoomPage: Escape routing, and
	/// jackpot polling is skipped while it is set.
	/// </summary>
	[SerializeField]
	GameObject mDuononoRoomPage;
	/// <summary>
	/// Holds the pushed seven poker page. Escape checks it, but jackpot polling does not.
	/// </summary>
	[SerializeField]
	GameObject mSevenRoomPage;
    /// <summary>
    /// Set by OpenNumberGameRoomPage and reset only by CloseRoomPage; Update does not look at it.
    /// </summary>
    [SerializeField]
    GameObject mNumberGamePage;
    /// <summary>
    /// Shared by all the bandar openers, whichever page they push; CloseRoomPage resets it.
    /// </summary>
    [SerializeField]
    GameObject mBandarDaDuPage;
    [SerializeField]
    Text mJackpotNameText;
    [SerializeField]
    Text mJackpotVlaueText;
    [SerializeField]
    GameObject mOpenRoomBtnFather;
    [SerializeField]
    GameObject mOpenRoomJustOneFather;
    /// <summary>
    /// Start shows or hides this cashier container from LoginManager, and store mode forces it
    /// visible.
    /// </summary>
    [SerializeField]
    GameObject mCachierFather;
    /// <summary>
    /// Start destroys this button when the server game list has no entry with id "1000".
    /// </summary>
    [SerializeField]  
    GameObject mLiveStreamGameBtn;

    /// <summary>
    /// The game tiles. ChangeState edits their images, particles and title texts,
    /// ControlGameItemShow may destroy them, and OpenDownShow and the download callbacks start or
    /// stop their particle systems.
    /// </summary>
    [SerializeField]
    GameObject mDominoSelectGo = null;
    [SerializeField]
    GameObject mSevenSelectGo = null;
    [SerializeField]
    GameObject mTexasSelectGo = null;                  
    [SerializeField]
    GameObject mNumberSelectGO = null;
    [SerializeField]
    GameObject mBandarDaDuSelectGo = null;

    /// <summary>
    /// ControlGameItemShow sets the layout spacing from mSpacing and the centred start page.
    /// mSpacing needs index 0 when there is no GameId list and index 1 when exactly one tile is
    /// removed.
    /// </summary>
    [SerializeField]
    HorizontalLayoutGroup mHLG = null;
    [SerializeField]
    CenterViewPanel mCVP = null;
    [SerializeField]
    int[] mSpacing = null;

    #region NumberGame Download
    // NumberGame下载按钮
    [SerializeField]
    Image mNumbergameDownloadBtnImg;
    // NumberGame下载进度
    [SerializeField]
    Image mNumbergameProgressBarImg;
    // NumberGame下载进度数值
    [SerializeField]
    Text mNumbergameProgressBarText;

    /// <summary>
    /// 值类型，标记是否在下载
    /// </summary>
    bool IsNumberGameLoading = false;
    #endregion

    #region SevenPoker Download
    // SevenPoker下载按钮
    [SerializeField]
    Image mSevenDownloadBtnImg;
    // SevenPoker下载进度
    [SerializeField]
    Image mSevenProgressBarImg;
    // SevenPoker下载进度数值
    [SerializeField]
    Text mSevenProgressBarText;
    /// <summary>
    /// 值类型，标记是否在下载
    /// </summary>
    bool IsSevenPokerLoading = false;
    #endregion


    DownLoadProgress DownloadProgressNumberGame = null;           // 缓存下载进度信息
    DownLoadProgress DownloadProgressSevenPoker = null;           // 缓存下载进度信息

    /// <summary>
    /// InitDoItemDownScp initialises the UIDoItemDownScp components under this root; with a null
    /// root that step is skipped.
    /// </summary>
    [SerializeField]
    GameObject mGameIconRoot;

	/// <summary>
	/// 下载游戏按钮,游戏游戏名字，进度条
	/// </summary>
	/// <param name="isHaveGame"></param>
	void OpenDownShow(bool isHaveGame,Image btnImg,Image progressBarImg,GameObject selectGo){
		// Not installed: show the download button, hide the progress bar's parent container and
		// stop the tile's particles so it looks idle until downloaded.
		if (!isHaveGame) {
			btnImg.gameObject.SetActive (true);
			//0->try to download
			progressBarImg.transform.parent.gameObject.SetActive (false);
			ParticleSystem ps = selectGo.GetComponentInChildren<ParticleSystem> ();
			if (ps != null && !ps.isStopped) {
				ps.Stop ();
			}
		} else {
			//2->done
			Destroy (btnImg.gameObject);
			Destroy (progressBarImg.transform.parent.gameObject);
			ParticleSystem ps = selectGo.GetComponentInChildren<ParticleSystem> ();
			if (ps != null && ps.isStopped) {
				ps.Play ();
			}
		}
	}

	void ShowDownloadButton () {
		// A tile without a download button image is skipped. This runs after FindGameLocalHave in
		// Start, so the isHave flags are already set.
		if (mNumbergameDownloadBtnImg) {
			OpenDownShow (isHaveNumberGame, mNumbergameDownloadBtnImg, mNumbergameProgressBarImg, mNumberSelectGO);
		}
		if (mSevenDownloadBtnImg) {
			OpenDownShow (isHaveSevenPoker, mSevenDownloadBtnImg, mSevenProgressBarImg, mSevenSelectGo);
		}
	}

	void Start ()
	{
		LMMonoSingleton<SoundManager>.GetInstance ().PlayBG (SoundConfig.BGM);

        // The tiles are styled first. ShowDownloadButton needs FindGameLocalHave's flags. The
        // *InStart calls come after it, so a download still running from before hides the button
        // again and shows the progress bar that ShowDownloadButton just hid.
        ChangeDomino(isShowDomino);
        ChangeSevenPoker(isShowSeven);
        ChangeNumberGame(isShowNumberGame);
        FindGameLocalHave();
		ShowDownloadButton ();
		NumerGameInStart ();
		SevenPokerInStart ();
		// The bandar download components are initialised before ControlGameItemShow runs, so they
		// are set up even on tiles that may be destroyed next.
		InitDoItemDownScp ();

        // Tiles not in the account's GameId list are destroyed here, after they were styled above.
        ControlGameItemShow();

        // Three skin modes hide the jackpot and tutorial buttons. Those buttons are null-checked
        // here but not in the store-mode block further down.
        if (LMMonoSingleton<LoginManager>.GetInstance().IsSkin11Copy || LoginManager.IsSkin5 || LoginManager.IsSkin6)
        {
            if (mJackpotButton != null)
            {
                mJackpotButton.gameObject.SetActive(false);
            }
            if (mTutorialButton != null)
            {
                mTutorialButton.gameObject.SetActive(false);
            }
        }

        // The cashier container follows LoginManager's lobby-only flag, but the store check just
        // below can still turn it on when that flag is false.
        if (LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashierOnlyForLobby())
        {
            mCachierFather.gameObject.SetActive(true);
        }
        else
        {
            mCachierFather.gameObject.SetActive(false);
        }


        //商城要在左上角出现
		if (LMMonoSingleton<LoginManager>.GetInstance ().IsShowStore) {
			mCachierFather.gameObject.SetActive (true);
		}
        // The live stream button stays only if the game list contains id "1000". With no game list
        // body at all, it is kept.
        SC_CMD_GAMELIST_body body = LMMonoSingleton<LoginManager>.GetInstance().GetGameListBody();
        if (body != null)
        {
            bool bIsHaveVip = false;
            for (int i = 0; i < body.gamelist.Length; i++)
            {
                if (body.gamelist[i].gameid == "1000")//vip
                {
                    bIsHaveVip = true;
                    break;
                }
            }
            if (!bIsHaveVip)
            {
                if (mLiveStreamGameBtn != null)
                {
                    Destroy(mLiveStreamGameBtn);
                }
            }
        }

		AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		// Both subscriptions are removed in OnDestroy. The mail event is answered by
		// HandleQueryMailReadEvent after SendQueryMailRead sends its query.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, HandleJackpotPushEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD,HandleQueryMailReadEvent);
        // A jackpot query is sent right away below, so Update's first repeat comes 10 s later; the
        // first balance check fires at 11 s. Both times are in Time.time seconds.
        mNextQueryJeackPotTime = UnityEngine.Time.time + 10;
        mNextCheckBalanceTime = UnityEngine.Time.time + 11;
		LMMonoSingleton<LobbyManager>.GetInstance().SendQueryJackPot();
		
		Debug.Log("<color=#00ff00> is show store is "+LMMonoSingleton<LoginManager>.GetInstance ().IsShowStore+"</color>");
		// Store mode hides the transaction, mail, tutorial and jackpot buttons. These are
		// dereferenced without the null checks used above.
		if (LMMonoSingleton<LoginManager>.GetInstance ().IsShowStore) {
			mTransactionButton.gameObject.SetActive(false);
			mMailButton.gameObject.SetActive (false);
			mTutorialButton.gameObject.SetActive (false);
			mJackpotButton.gameObject.SetActive(false);
        }

        if ( accountInfo != null ) {

            //  名字是空的，那么表示是第一次进游戏，应该弹出输入姓名的界面
            if ( accountInfo.name == null || accountInfo.name.Equals( string.Empty ) ) {
				Debug.LogError ("startPage");
                GameObject go = UGUITools.Push( UGUITools.S_INPUTNAMEPAGE, false );
                if ( go != null ) {
                    UIInputNamePage page = go.GetComponent<UIInputNamePage>();
                    if ( page != null ) {
                        page.OpenInputNamePage();
                    }
                }
                // Returning here skips reopening a room page, the mail query, the back-to-lobby
                // tip and clearing the message queue, so a first-time player sees only the name
                // page.
                return;
            }
        }

#region change: 自动打开原游戏界面                                                                             
		// GameManager.func records which room list the player came back from, and each branch
		// reopens that list with backRoomType less 2. Only the fallback branch queries unread mail
		// here; OpenSevenRoomPage and OpenNumberGameRoomPage send it themselves on success, and
		// the Texas and domino openers do not.
		if (GameManager.GetInstance ().func == enFunc.enFunc_RoomPage) {
			OpenRoomPage(GameManager.GetInstance().backRoomType - 2);//大厅消息推送服务，那个房间类型自动减掉了2
		} else if (GameManager.GetInstance ().func == enFunc.enFunc_DominoPage) {
			OpenDominoRoomPage (GameManager.GetInstance ().backRoomType - 2);
		} else if (GameManager.GetInstance ().func == enFunc.enFunc_SevenPage) {
			OpenSevenRoomPage (GameManager.GetInstance ().backRoomType - 2);
		} else if (GameManager.GetInstance ().func == enFunc.enFunc_NumbergamePage) {
			OpenNumberGameRoomPage (GameManager.GetInstance ().backRoomType - 2);
		} else {
			SendQueryMailRead ();
		}
#endregion

		Debug.LogError("backReason:"+LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo);
		// A non-empty back-to-lobby reason is shown once as a tips page and then cleared, so the
		// next Start does not show it again.
		if (LMMonoSingleton<LobbyManager>.GetInstance ().mBackLobbyInfo != null&&String.Empty!=LMMonoSingleton<LobbyManager>.GetInstance ().mBackLobbyInfo) {
			GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE,false);
			
			if ( go != null ) {
				UITipsPage page = go.GetComponent<UITipsPage>();
				if ( page != null ) {
					Debug.LogError ("backReason222:" + LMMonoSingleton<LobbyManager>.GetInstance ().mBackLobbyInfo);
					page.OpenTipsPage( LMMonoSingleton<LobbyManager>.GetInstance ().mBackLobbyInfo,1);
				}
			}
			LMMonoSingleton<LobbyManager> .GetInstance ().mBackLobbyInfo = String.Empty;
		}

		// Any messages still queued in LobbyManager are discarded each time the lobby starts.
		LMMonoSingleton<LobbyManager> .GetInstance().msgQueue.Clear();
    }

    /// <summary>
    /// PC端返回键盘监听事件
    /// </summary>
    void Update()
    {
        // Unity's equality makes a destroyed page test as false, so only live page references
        // count as open. Every branch pops the overlays that can sit on a room page, then
        // CloseRoomPageWithoutLeaveMessage pops all three room pages. Only the Texas, domino and
        // seven pages are checked; any other state falls through to the exit prompt.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mRoomPage)//当前打开了Texas那张界面
            {
                UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
                UGUITools.Pop(UGUITools.S_QUICKSEATPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE_GARTARO);
                CloseRoomPageWithoutLeaveMessage();
            }
            else if (mDuononoRoomPage)//当前打开了Duononode那张界面
            {
                UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
                UGUITools.Pop(UGUITools.S_QUICKSEATPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE_GARTARO);
                CloseRoomPageWithoutLeaveMessage();
            }
            else if (mSevenRoomPage)//当前打开了7张那张界面
            {
                UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
                UGUITools.Pop(UGUITools.S_QUICKSEATPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE_GARTARO);
                CloseRoomPageWithoutLeaveMessage();
            }
            else//当前在大厅
            {
                // mEscapeMessageBox is set by ShowTuiChuBox, so a second Escape does not stack
                // another box while the reference is live.
                if (mEscapeMessageBox == null)
                {
                    ShowTuiChuBox();
                }
            }
        }


        // The balance is polled every 11 s whatever page is open.
        if (UnityEngine.Time.time > mNextCheckBalanceTime)//每隔一段时间查一次余额
        {
            mNextCheckBalanceTime = UnityEngine.Time.time + 11;
            LMMonoSingleton<LobbyManager>.GetInstance().SendCheckBalance();
        }
        /*每隔一段时间查询一次JackPot*/
        if (UnityEngine.Time.time > mNextQueryJeackPotTime && !mRoomPage && !mDuononoRoomPage)
        {
            mNextQueryJeackPotTime = UnityEngine.Time.time + 10;
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryJackPot();
        }
    }

    /// <summary>
    /// Store mode never sends the query. Otherwise a command object is serialised to JSON and sent
    /// through NetworkManager. The answer arrives through the EVENT_CMD_QUERY_MAIL_ISREAD
    /// subscription made in Start.
    /// </summary>
    void SendQueryMailRead()
    {
        if (LMMonoSingleton<LoginManager>.GetInstance().IsSkin11Copy)
        {
        }

        //商城要求不查询邮件
        if (LMMonoSingleton<LoginManager>.GetInstance().IsShowStore)
        {
            return;
        }
		CS_SUBS_QUERY_MAIL_ISREAD body = new CS_SUBS_QUERY_MAIL_ISREAD ();
		// The reply to the unread mail query comes back as Event_Query_Mail_IsRead.
		body.cmd = (int)ClientProto.command.CMD_LOBBY_QUERY_MAIL_ISREAD;
		string strBodyJson = JsonUtility.ToJson (body);
		NetworkManager.Send (strBodyJson,false);
    }

    void HandleQueryMailReadEvent(int iEventID, object args)
    {
        // The cast assumes the notifier passes EventArgs_MailIsRead for this event. With no unread
        // mail, nothing is shown.
        EventArgs_MailIsRead arg = (EventArgs_MailIsRead)args;
        if (arg.mMailIsRead.isHaveUnreadMail)
        {
            GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX,false);
            if (go)
            {
                UIMessageBoxPage _uiMessageBoxPage = go.GetComponent<UIMessageBoxPage>();
                // The unread count is formatted into the localised content template. Answering the
                // box goes through QueryMailCallBack.
                _uiMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_READ_CLOSE,
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_UNREAD_MESSAGE_TITLE),
                    string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_UNREAD_MESSAGE_CONTENT), arg.mMailIsRead.unreadMailCount), QueryMailCallBack);
            }
        }
    }

    void QueryMailCallBack(enBoxType eType)
    {
        // OK opens the mail page and then pops the box; Cancel only pops it. Any other button type
        // leaves the box on screen.
        switch (eType)
        {
            case enBoxType.OK:
                HandleMailEvent();
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                break;
            case enBoxType.CANCEL:
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                break;
            default:
                break;
        }
    }

    void ShowTuiChuBox()
    {
        // The pushed box is kept in mEscapeMessageBox so Update can tell one is already open.
        // Confirming goes through SendBackMsg.
        mEscapeMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        UIMessageBoxPage _uiMessageBoxPage = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if ( _uiMessageBoxPage != null ) {
            _uiMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ESCAPE_LOBBY), SendBackMsg);
        }
    }

    /// <summary>
    /// 处理Jackpot更新的事件
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandleJackpotPushEvent(int iEventID, object args)
    {
        EventArgs_JackpotPush arg = (EventArgs_JackpotPush)args;
        SC_CMD_JACKPOT_PUSH jackPotPushRes = arg.mJackpotPushRes;
        // Values above 999999999 are clamped before formatting: a pushed 1234567890 shows as the
        // thousands-separated form of 999999999. Name and value are written only when their Text
        // references exist.
        long iJackPot = jackPotPushRes.body.coin;

        if (iJackPot > 999999999)
        {
            iJackPot = 999999999;
        }
        string strJackPot = MoneyConvert.GetThousandsSeparator(iJackPot);

        string strJackPotName = jackPotPushRes.body.name;
        if (mJackpotNameText != null)
        {
            mJackpotNameText.text = strJackPotName;
        }
        if (mJackpotVlaueText != null)
        {
            mJackpotVlaueText.text = strJackPot;
        }
    }

    void SendBackMsg(enBoxType eType)
    {
        // The box is popped for either answer; only OK leaves the lobby by switching the state
        // machine to CStateLogin.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (eType == enBoxType.OK)
        {
            CStateMachine.ChangeState("CStateLogin", false);
        }
    }

    /// <summary>
    /// Escape's close path. It pops only the Texas, domino and seven pages and clears those three
    /// references, whereas CloseRoomPage also pops the number, bandar and other game pages. Both
    /// query unread mail again afterwards.
    /// </summary>
    public void CloseRoomPageWithoutLeaveMessage()
    {
        if (mBroadcast != null)
        {
            mBroadcast.SetActive(false);
        }
        UGUITools.Pop(UGUITools.S_ROOMPAGE_TEXAS);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_DOMINO);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_SEVENPOKER);

        mRoomPage = null;
        mDuononoRoomPage = null;
        mSevenRoomPage = null;
        SendQueryMailRead();
    }

    /// <summary>
    /// Pops every game page this lobby can open and clears all five page references, so Update sees
    /// the lobby as idle for Escape and jackpot polling.
    /// </summary>
    public void CloseRoomPage()
    {
        if (mBroadcast != null)
        {
            mBroadcast.SetActive(false);
        }
        UGUITools.Pop(UGUITools.S_ROOMPAGE_TEXAS);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_DOMINO);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_SEVENPOKER);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_NUMBERGAME);
        UGUITools.Pop(UGUITools.S_GAME8_BANDERDADUPAGE);
        UGUITools.Pop(UGUITools.S_GAME9_BANDERQPAGE);
        UGUITools.Pop(UGUITools.S_GAME10_BANDERPAGE);
        UGUITools.Pop(UGUITools.S_GAME11_WELMETORPAGE);
        UGUITools.Pop(UGUITools.S_GAME14_BIG2PAGE);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_SLOTMACHINE);
        mRoomPage = null;
        mDuononoRoomPage = null;
        mSevenRoomPage = null;
        mNumberGamePage = null;
        mBandarDaDuPage = null;
        SendQueryMailRead();
    }
    /// <summary>
    /// Package name used by IsInstallApp and StartOpenApp. OpenDownLoadOldApk overwrites it with
    /// the package parsed from the game list, and the value persists across lobby instances because
    /// the field is static.
    /// </summary>
    static string oldApkPackageName = "net.dalmerix";
	public void OpenDownLoadOldApk()
	{
        SC_CMD_GAMELIST_body body = LMMonoSingleton<LoginManager>.GetInstance().GetGameListBody();
        string strLink = string.Empty;
        if (body != null)
        {
            for (int i = 0; i < body.gamelist.Length; i++)
            {
                if (body.gamelist[i].gameid == "1000")//vip
                {
                    // The "1000" entry's name holds a package and a link split at the first colon.
                    // Everything after that colon is kept, so a name "p.q:x:y" gives package "p.q"
                    // and link "x:y".
                    string strApkPackageName = body.gamelist[i].name.Substring(0, body.gamelist[i].name.IndexOf(':'));
                    string strApkLink = body.gamelist[i].name.Substring(body.gamelist[i].name.IndexOf(':') + 1);
                    Debug.LogError("DOwnLinK:" + strApkPackageName + ":" + strApkLink);
                    oldApkPackageName = strApkPackageName;
                    strLink = strApkLink;
                    break;
                }
            }
        }
		Debug.LogError ("appId:"+oldApkPackageName+":LINK:"+strLink);
		GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX,false);
		UIMessageBoxPage _uiMessageBoxPage = go.GetComponent<UIMessageBoxPage>();
		// Both arguments are the same package name. The result picks the OK label, the content
		// text and which callback the box runs.
		bool isAppHasExist = IsInstallApp(oldApkPackageName, oldApkPackageName);
		if ( _uiMessageBoxPage != null ) {
			UGUILocText OKButtonText = _uiMessageBoxPage.mSingleOkButton.transform.Find("Text").GetComponent<UGUILocText>();
			OKButtonText.SetLocId(isAppHasExist ? enLanguage.KEY_OPEN : enLanguage.KEY_DOWNLOAD);
			string strContent = LMMonoSingleton<LocManager>.GetInstance().GetText(isAppHasExist ? enLanguage.KEY_OLD_APP_EXIST_TEXT : enLanguage.KEY_OLD_APP_DOWNLOAD_TEXT);
			if (!isAppHasExist) {
				// Only the download text gets {LINK} replaced with the parsed link; the
				// already-installed text is used as is.
				strContent = strContent.Replace("{LINK}", strLink);
			}
			if (isAppHasExist){//有此游戏
				_uiMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
					LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), 
					strContent, StartOpenApp);
			}
			else{//没有此游戏
				_uiMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
					LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), 
					strContent, StartOpenLink);
			}
		}
	}



	/// <summary>
	/// Re-reads the game list rather than keeping OpenDownLoadOldApk's link, and opens the link
	/// part of the "1000" entry with the system URL handler. OK is the only answer that acts.
	/// </summary>
	void StartOpenLink(enBoxType eType){
		if (eType == enBoxType.OK)
		{
			//打开链接
			SC_CMD_GAMELIST_body body = LMMonoSingleton<LoginManager>.GetInstance().GetGameListBody();
			string strLink = string.Empty;
			if (body != null)
			{
				for (int i = 0; i < body.gamelist.Length; i++)
				{
					if (body.gamelist[i].gameid == "1000")//vip
					{
						string strApkPackageName = body.gamelist[i].name.Substring(0, body.gamelist[i].name.IndexOf(':'));
						string strApkLink = body.gamelist[i].name.Substring(body.gamelist[i].name.IndexOf(':') + 1);
						UnityEngine.Application.OpenURL(strApkLink);//打开链接
						break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Launches whatever package name OpenDownLoadOldApk last stored.
	/// </summary>
	void StartOpenApp(enBoxType eType){
		if (eType == enBoxType.OK)
		{
			openPackage(oldApkPackageName);
		}
	}
    ///<summary>
    ///判断手机上是否安装有相应的应用程序
    ///</summary>
    ///<param name="packageAndroidName">ANDROID包名</param>
    ///<param name="packageIOSName">IOS应用名</param>
    ///<returns>true：安装，false：没安装</returns>
    public static bool IsInstallApp(string packageAndroidName,string packageIOSName)
    {
        // Asks Android's PackageManager for a launch intent for the package; a non-null intent
        // counts as installed. Any exception from the Java bridge, in the lookup or around it, is
        // swallowed and reported as not installed.
        try
        {
            using (AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity"))
                {
                    using (AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager"))
                    {
                        AndroidJavaObject intent = null;
                        try
                        {
                            intent = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", packageAndroidName);
                        }
                        catch (System.Exception)
                        {

                        }
                        if (intent == null)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
        }
        catch (System.Exception)
        {

        }
        return false;

    }

    //根据包名启动app
    public void openPackage(string pkgName)
    {
        // Same lookup as IsInstallApp, but exceptions are not caught here. A null intent launches
        // nothing.
        using (AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager"))
                {
                    using (AndroidJavaObject intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", pkgName))
                    {
                        if (intent != null)
                        {
                            currentActivity.Call("startActivity", intent);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pushes the Texas page and opens it with game id "4". It checks no show flag or download
    /// state and returns true unless the push or component lookup throws.
    /// </summary>
    public bool OpenRoomPage(int roomTypeIndex)
    {
        mRoomPage = UGUITools.Push(UGUITools.S_ROOMPAGE_TEXAS, false);
        mRoomPage.GetComponent<UIRoomPage>().OpenRoomPage("4", roomTypeIndex);
        return true;
    }

    /// <summary>
    /// Returns false when domino is hidden. roomTypeIndex is not passed on; the page is opened with
    /// game id "5".
    /// </summary>
    public bool OpenDominoRoomPage(int roomTypeIndex)
    {
        if (!isShowDomino)
        {
            return false;
        }
		mDuononoRoomPage = UGUITools.Push(UGUITools.S_ROOMPAGE_DOMINO, false);
		mDuononoRoomPage.GetComponent<UIRoomDuominoPage>().OpenRoomPage("5");
        return true;
    }

	public bool OpenSevenRoomPage(int roomTypeIndex)
	{
        if (!isShowSeven)
        {
            return false;
        }
        if (!isShowSeven)
        {
            return false;
        }
        // While the bundle is downloading, the method returns false with no prompt, so repeated
        // taps do nothing until the finish callback clears the flag.
        if (IsSevenPokerLoading)
        {
            return false;
        }
        if (isHaveSevenPoker)
        {
            GameObject prfUISevenRoom = null;
			if (prfUISevenRoom == null) {
				// The room prefab comes from the seven poker asset bundle, not from UGUITools' own
				// lookup by name. If it cannot be loaded, control falls through to the download
				// prompt below.
				prfUISevenRoom = AssetBundleManager.GetAssetObject (enResType.enResType_Prefab, UGUITools.S_ROOMPAGE_SEVENPOKER, GameConfig.GAME_NAME_SEVENPOKER) as GameObject;
			}
            if (prfUISevenRoom != null)
            {
                prfUISevenRoom = UGUITools.Push(prfUISevenRoom);
                if (mBroadcast != null)
                {
                    mBroadcast.SetActive(false);
                }
                mSevenRoomPage = prfUISevenRoom;
				// Opens with game id "6" and true. A successful open also hides the broadcast and
				// queries unread mail again.
				prfUISevenRoom.GetComponent<UIRoomSevenPage>().OpenRoomPage("6", true);
				SendQueryMailRead();
                return true;
            }
  
        }
        // Reached when the game is not installed or its prefab failed to load. OK on this prompt
        // starts the download in SevenPokerDownloadCallBack, and false is returned either way.
        GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (go)
        {
            UIMessageBoxPage _uiMessageBoxPage = go.transform.GetComponent<UIMessageBoxPage>();
            _uiMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                     LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_DOWNLOAD_PROMPT_TITLE),
                     LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_DOWNLOAD_PROMPT_CONTENT_SEVENPOKER),
                      SevenPokerDownloadCallBack
            );
        }
        return false;
    }

    public bool OpenNumberGameRoomPage(int roomTypeIndex)
    {
        if (!isShowNumberGame)
        {
            return false;
        }
        if (IsNumberGameLoading)
        {
            return false;
        }
        // Installed: load the roulette room prefab from the number game bundle, push it, hide the
        // broadcast, open it as "7" and query mail. Otherwise fall through to the download prompt.
        if (isHaveNumberGame)
        {
            GameObject prfUINumberGameRoom = null;
            if (prfUINumberGameRoom == null)
            {
                prfUINumberGameRoom = AssetBundleManager.GetAssetObject(enResType.enResType_Prefab, UGUITools.S_ROOMPAGE_NUMBERGAME, GameConfig.GAME_NAME_NUMBERGAME) as GameObject;
            }
            if (prfUINumberGameRoom != null)
            {
                prfUINumberGameRoom = UGUITools.Push(prfUINumberGameRoom);
                if (mBroadcast != null)
                {
                    mBroadcast.SetActive(false);
                }
                mNumberGamePage = prfUINumberGameRoom;
                prfUINumberGameRoom.GetComponent<UIRoomCasinoRoulettePage>().OpenRoomPage("7");
				SendQueryMailRead();
                return true;
            }

        }
        GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (go)
        {
            string strContent = LMMonoSingleton<LocManager>.GetInstance().GetText (enLanguage.KEY_DOWNLOAD_PROMPT_CONTENT_NUMBERGAME);
            // {CM} and {HC} in the localised prompt become a comma and a line break: "A{CM}
            // B{HC}C" reads "A, B", then "C" on the next line.
            strContent = strContent.Replace("{CM}", ",").Replace("{HC}", "\n");
            UIMessageBoxPage _uiMessageBoxPage = go.transform.GetComponent<UIMessageBoxPage>();
            _uiMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                     LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_DOWNLOAD_PROMPT_TITLE),
                     strContent,
                      NumberGameDownloadCallBack
            );
        }
        return false;
    }

    /// <summary>
    /// Gated by isShowNumberGame. CheckAndDoDownload returns true when the tile's download
    /// component takes over, and then no page opens. Otherwise the DaDu page is pushed from the
    /// bandar bundle and opened as "8".
    /// </summary>
    public bool OpenDaDuGameRoomPage(int roomTypeIndex)
    {
        if (!isShowNumberGame)
        {
            return false;
        }


        string s8 = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARDADU);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BANDARDADU, s8, mBandarDaDuSelectGo))
        {
            return false;
        }

        mBandarDaDuPage = UGUITools.Push(UGUITools.S_GAME8_BANDERDADUPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (mBandarDaDuPage != null)
        {
            mBandarDaDuPage.GetComponent<UIRoomBanderDaDuPage>().OpenRoomPage("8");
            return true;
        }
        return false;

    }

    public bool OpenQGameRoomPage(int roomTypeIndex)
    {
        if (!isShowNumberGame)
        {
            return false;
        }


        // Same checks and bundle as the DaDu opener, with the Q prompt text and the S_GAME9 page
        // opened as "9". The page is also kept in mBandarDaDuPage, so CloseRoomPage's reset covers
        // it.
        string s9 = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARQ);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BANDARDADU, s9, mBandarDaDuSelectGo))
        {
            return false;
        }

        mBandarDaDuPage = UGUITools.Push(UGUITools.S_GAME9_BANDERQPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (mBandarDaDuPage != null)
        {
            mBandarDaDuPage.GetComponent<UIRoomBanderQPage>().OpenRoomPage("9");
            return true;
        }
        return false;

    }

    public bool OpenADUQGameRoomPage(int roomTypeIndex)
    {
        if (!isShowNumberGame)
        {
            return false;
        }


        // Same prompt text, bundle, page and id "8" as OpenDaDuGameRoomPage.
        string s8 = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARDADU);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BANDARDADU, s8, mBandarDaDuSelectGo))
        {
            return false;
        }

        mBandarDaDuPage = UGUITools.Push(UGUITools.S_GAME8_BANDERDADUPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (mBandarDaDuPage != null)
        {
            mBandarDaDuPage.GetComponent<UIRoomBanderDaDuPage>().OpenRoomPage("8");
            return true;
        }
        return false;

    }

    /// <summary>
    /// 打开游戏界面
    /// </summary>
    /// <param name="roomTypeIndex"></param>
    public bool OpenSKGameRoomPage(int roomTypeIndex)
    {
        if (!isShowNumberGame)
        {
            return false;
        }



        // Like OpenDaDuGameRoomPage, this uses the DaDu prompt, the bandar bundle and the S_GAME8
        // page opened as "8".
        string s8 = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARDADU);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BANDARDADU, s8, mBandarDaDuSelectGo))
        {
            return false;
        }

        mBandarDaDuPage = UGUITools.Push(UGUITools.S_GAME8_BANDERDADUPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (mBandarDaDuPage != null)
        {
            mBandarDaDuPage.GetComponent<UIRoomBanderDaDuPage>().OpenRoomPage("8");
            return true;
        }
        return false;

    }

    //根据房间类型打开对应的房间页面
    public void OpenRoomPageByRoomIndex(string roomTypeIndex)
    {
        // Maps the string ids used in this class ("4" Texas, "5" domino, "6" seven, "7" number
        // game, "8" bandar) to their openers, passing -10 as roomTypeIndex. "100" shows the
        // external app box and never counts as success. Unknown ids do nothing.
        bool isOperateSuc = false;
        if (roomTypeIndex == "4")
        {
            isOperateSuc = OpenRoomPage(-10);
        }
        else if (roomTypeIndex == "5")
        {
            isOperateSuc = OpenDominoRoomPage(-10);
        }
        else if (roomTypeIndex == "100")
        {
            OpenDownLoadOldApk();
        }
		else if (roomTypeIndex == "6")
		{
			isOperateSuc = OpenSevenRoomPage(-10);
		}
        else if (roomTypeIndex == "7")
        {
            isOperateSuc = OpenNumberGameRoomPage(-10);
        }
        else if (roomTypeIndex == "8")
        {
            isOperateSuc = OpenDaDuGameRoomPage(-10);
        }
        // After a successful open, the broadcast is hidden and mail queried again; for "6" and "7"
        // the openers have already done both.
        if (isOperateSuc)
        {
            if (mBroadcast != null)
            {
                mBroadcast.SetActive(false);
            }
            SendQueryMailRead();
        }
    }

    void OnDestroy()
    {
		// Detaches this lobby's callbacks from both bundle downloads, so a download that finishes
		// later does not call into a destroyed lobby.
		AssetBundleManager.RemoveEvent(GameConfig.GAME_NAME_SEVENPOKER, OnAssetBundleInitFinishSevenPoker, OnAssetBundleProgressSevenPoker);
        AssetBundleManager.RemoveEvent(GameConfig.GAME_NAME_NUMBERGAME, OnAssetBundleInitFinishNumberGame, OnAssetBundleProgressNumberGame);
		
        // GetInstanceWithoutCreate avoids creating a notifier during teardown just to unsubscribe
        // from it.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, HandleJackpotPushEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, HandleQueryMailReadEvent);
        }

        mMailButton = null;
        mTutorialButton = null;
        mSettingButton = null;
        mHistoryButton = null;
        mJackpotButton = null;
        mCashierButton = null;
        mTransactionButton = null;
        mShareInviteCodeButton = null;
    }

    /// <summary>
    /// Each AddListener here is matched by a RemoveListener in OnDisable, so disabling and
    /// re-enabling the lobby does not register handlers twice.
    /// </summary>
    void OnEnable()
    {
        mMailButton.onClick.AddListener(HandleMailEvent);
        mTutorialButton.onClick.AddListener(HandleTutorialEvent);
        mSettingButton.onClick.AddListener(HandleSettingEvent);
        mHistoryButton.onClick.AddListener(HandleHistoryEvent);
        mJackpotButton.onClick.AddListener(HandleJackpotEvent);
        mCashierButton.onClick.AddListener(HandleCashierEvent);
        mTransactionButton.onClick.AddListener(HandleTransactionEvent);

        if (mShareInviteCodeButton != null)
        {
            mShareInviteCodeButton.onClick.AddListener(HandleShareInviteCodeEvent);
        }
    }

    void OnDisable()
    {
        mMailButton.onClick.RemoveListener(HandleMailEvent);
        mTutorialButton.onClick.RemoveListener(HandleTutorialEvent);
        mSettingButton.onClick.RemoveListener(HandleSettingEvent);
        mHistoryButton.onClick.RemoveListener(HandleHistoryEvent);
        mJackpotButton.onClick.RemoveListener(HandleJackpotEvent);
        mCashierButton.onClick.RemoveListener(HandleCashierEvent);
        mTransactionButton.onClick.RemoveListener(HandleTransactionEvent);

        if (mShareInviteCodeButton != null)
        {
            mShareInviteCodeButton.onClick.RemoveListener(HandleShareInviteCodeEvent);
        }
    }

    void HandleMailEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("邮件");

        GameObject go = UGUITools.Push(UGUITools.S_MAILPAGE, false);
        if (go != null)
        {
            // In vertical mode the same pushed object is read for the vertical mail page
            // component; a missing component is skipped.
            if (LoginManager.IsVerticalMode)
            {
                UIMailPageForVertical page = go.GetComponent<UIMailPageForVertical>();
                if (page != null)
                {
                    page.OpenMailPage();
                }
            }
            else
            {
                UIMailPage page = go.GetComponent<UIMailPage>();
                if (page != null)
                {
                    page.OpenMailPage();
                }
            }
        }
    }

    void HandleTutorialEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("教程");

        GameObject go = UGUITools.Push(UGUITools.S_TUTORIALPAGE, false);
        if (go != null)
        {
            UITutorialPage page = go.GetComponent<UITutorialPage>();
            if (page != null)
            {
                page.OpenTutorialPage();
            }
        }
    }

    void HandleSettingEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("设置");

        GameObject go = UGUITools.Push(UGUITools.S_SETTINGPAGE, false);
        if (go != null)
        {
            UISettingPage page = go.GetComponent<UISettingPage>();
            if (page != null)
            {
                page.OpenSettingPage();
            }
        }
    }

    void HandleHistoryEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("历史回放");

        GameObject go = UGUITools.Push(UGUITools.S_HISTORYPAGE, false);
        if (go != null)
        {
            UIHistoryPage page = go.GetComponent<UIHistoryPage>();
            if (page != null)
            {
                page.OpenHistoryPage();
            }
        }
    }

    void HandleJackpotEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("Jackpot");

        GameObject go = UGUITools.Push(UGUITools.S_JACKPOTPAGE, false);
        if (go != null)
        {
            UIJackpotPage page = go.GetComponent<UIJackpotPage>();
            if (page != null)
            {
                page.OpenJackpotPage();
            }
        }
    }

    void HandleCashierEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("现金兑换");
		// Builds other than the live app id, and Windows players, use the standard bank page. The
		// live app on mobile uses the gartaro page.
		if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID||UnityEngine.Application.platform ==RuntimePlatform.WindowsPlayer) {
			GameObject go = UGUITools.Push (UGUITools.S_BANKPAGE, false);
			if (go != null) {
				// IsBankRequireRule selects the vertical bank page, whose OpenBankPage takes a
				// fourth false argument; otherwise the standard page is used.
				if (LoginManager.IsBankRequireRule) {
					UIBankPageForVertical page = go.GetComponent<UIBankPageForVertical> ();
					if (page != null) {
						page.OpenBankPage (false,true,string.Empty,false);
					}
				} else {
					UIBankPage page = go.GetComponent<UIBankPage> ();
					if (page != null) {
						page.OpenBankPage (false,true,string.Empty);
					}
				}
			}
		} else {
			GameObject go = UGUITools.Push (UGUITools.S_BANKPAGE_GARTARO, false);
			if (go != null) {
				UIBankGartaroPage page = go.GetComponent<UIBankGartaroPage> ();
				if (page != null) {
					page.OpenBankPage (false,true,string.Empty);
				}
			}
		}
    }

    void HandleTransactionEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("银行存取记录");

        GameObject go = UGUITools.Push(UGUITools.S_BANKRECORDPAGE, false);
        if (go != null)
        {
            UIBankRecordPage page = go.GetComponent<UIBankRecordPage>();
            if (page != null)
            {
                // The record page is told it was opened from the lobby.
                page.OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType.Lobby);
            }
        }
    }

    void HandleShareInviteCodeEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("分享邀请码");

        GameObject go = UGUITools.Push(UGUITools.S_BOUNSPAGE, false);
        if (go != null)
        {
            UIBonusPage page = go.GetComponent<UIBonusPage>();
            if (page != null)
            {
                page.OpenBonusPage();
            }
        }
    }

    /// <summary>
    /// Each of these three styles one tile through ChangeState; Start calls them with the isShow
    /// flags.
    /// </summary>
    public void ChangeDomino(bool isShow)
    {
        ChangeState(mDominoSelectGo, isShow);
    }

    public void ChangeSevenPoker(bool isShow)
    {
        ChangeState(mSevenSelectGo, isShow);
    }

    public void ChangeNumberGame(bool isShow)
    {
        ChangeState(mNumberSelectGO, isShow);
    }

    /// <summary>
    /// Expects a tile with at least two Image children (the live and coming-soon art), a
    /// ParticleSystem, and a child named "Title" whose Text carries UGUILocText and has a Text
    /// child. A missing piece throws, and the error is logged with the tile name, leaving the steps
    /// already done in place.
    /// </summary>
    void ChangeState(GameObject target, bool isShow)
    {
        try
        {
            if(target.GetComponentsInChildren<Image>().Length>=2){
                // Both branches set the images the same way: image 0 shows when isShow is true and
                // image 1 when it is false.
                if (isShow)//正式版
                {
                    target.GetComponentsInChildren<Image>()[0].enabled = isShow;
                    target.GetComponentsInChildren<Image>()[1].enabled = !isShow;
                }
                else//即将上线
                {
                    target.GetComponentsInChildren<Image>()[0].enabled = isShow;
                    target.GetComponentsInChildren<Image>()[1].enabled = !isShow;
                }
			}

			if (isShow) {
				ParticleSystem ps = target.GetComponentInChildren<ParticleSystem> ();
				if (ps != null) {
					ps.Play ();
				}
			} else {
				ParticleSystem ps = target.GetComponentInChildren<ParticleSystem> ();
				if (ps != null) {
					ps.Stop();
				}
			}
          

            // On live tiles the second Text is hidden except on the tile named "6", which gets a
            // second name line; tiles "5" and "7" get their own name keys. With fewer than two
            // Text children the method returns early and skips the changeText calls.
            if (isShow)
            {
                Text[] titleArry = target.GetComponentsInChildren<Text>();
                if (titleArry == null || titleArry.Length < 2)
                {
                    return;
                }
                titleArry[1].enabled = false;
                if (target.name == "5")
                {
                    target.GetComponentInChildren<UGUILocText>().locType = enLanguage.KEY_GAME5_GAME_NAME_UP;
                }
                else if (target.name == "6")
                {
                    target.GetComponentInChildren<UGUILocText>().locType = enLanguage.KEY_GAME6_GAMENAME;
                    titleArry[1].enabled = true;
                    titleArry[1].GetComponent<UGUILocText>().locType = enLanguage.KEY_GAME6_GAMENAME_DOWN;
                }
                else if (target.name == "7")
                {
                    target.GetComponentInChildren<UGUILocText>().locType = enLanguage.KEY_GAME7_GAME_NAME;
                }
                
            }
            else
            {
                // Coming-soon tiles put the coming-soon keys on Title and on its first child,
                // which is made visible.
                Text GameTitle = target.transform.Find("Title").GetComponent<Text>();
                GameTitle.GetComponent<UGUILocText>().locType = enLanguage.KEY_LOBBY_COME_SOON_UP;
                GameTitle.transform.GetChild(0).GetComponent<Text>().enabled = true;
                GameTitle.transform.GetChild(0).GetComponent<UGUILocText>().locType = enLanguage.KEY_LOBBY_COME_SOON_DOWN;
            }

            // changeText applies the locType just set on the first two UGUILocText under Title, so
            // the new keys show at once.
            target.transform.Find("Title").GetComponentsInChildren<UGUILocText>()[0].changeText();
            target.transform.Find("Title").GetComponentsInChildren<UGUILocText>()[1].changeText();
        }
        catch (Exception e)
        {
            Debug.LogError("set text error at lobby " + target.name + " " + e.Message);
        }
    }

	/// <summary>
	/// With no GameId list, every tile stays, spacing is mSpacing[0] and the start page is 1.
	/// Otherwise every tile whose id (4 Texas, 5 domino, 6 seven, 7 number) is missing from the
	/// list is destroyed and counted.
	/// </summary>
	void ControlGameItemShow(){
        if (LMMonoSingleton<LoginManager>.GetInstance().GameId == null || LMMonoSingleton<LoginManager>.GetInstance().GameId.Length < 1)
        {
            mHLG.spacing = mSpacing[0];
            mCVP.initPageIndex = 1;
        }
        else
        {
            isShowTexas2 = false;
            isShowDomin2 = false;
            isShowSeven2 = false;
            isShowNumberGame2 = false;
            for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().GameId.Length; i++)
            {
                if (LMMonoSingleton<LoginManager>.GetInstance().GameId[i] == 4)
                {
                    isShowTexas2 = true;
                }
                else
                if (LMMonoSingleton<LoginManager>.GetInstance().GameId[i] == 5)
                {
                    isShowDomin2 = true;
                }
                else
                if (LMMonoSingleton<LoginManager>.GetInstance().GameId[i] == 6)
                {
                    isShowSeven2 = true;
                }
                else
                if (LMMonoSingleton<LoginManager>.GetInstance().GameId[i] == 7)
                {
                    isShowNumberGame2 = true;
                }
            }
            
            int count = 0;
            if (!isShowTexas2)
            {
                Destroy(mTexasSelectGo);
                ++count;
            }
            if (!isShowDomin2)
            {
                Destroy(mDominoSelectGo);
                ++count;
            }
            if (!isShowSeven2)
            {
                Destroy(mSevenSelectGo);
                ++count;
            }
            if (!isShowNumberGame2)
            {
                Destroy(mNumberSelectGO);
                ++count;
            }

            // Exactly one removed tile gives mSpacing[1] and start page 0. Any other count gives
            // zero spacing and GameId.Length / 2: GameId {4,5,7} removes only the seven tile,
            // while {4,5} removes two and starts at page 1.
            if (count == 1)
            {
                mHLG.spacing = mSpacing[1];
                mCVP.initPageIndex = 0;
            }
            else
            {
                mHLG.spacing = 0;
                mCVP.initPageIndex = LMMonoSingleton<LoginManager>.GetInstance().GameId.Length / 2;
            }
        }
	}

	void NumerGameInStart() {
		// Checks for a number game download already under way and passes this lobby's finish and
		// progress callbacks with the query.
		bool isHaveLoading = AssetBundleManager.HaveDownLoadProgress (GameConfig.GAME_NAME_NUMBERGAME, OnAssetBundleInitFinishNumberGame, OnAssetBundleProgressNumberGame);
		Debug.Log (" DownloadProgress "+isHaveLoading);
		// If a download is under way, the button is hidden and the bar shows 0% until the next
		// progress callback, and IsNumberGameLoading blocks opening the room.
		if (isHaveLoading) {
			if (mNumbergameDownloadBtnImg) {
				mNumbergameDownloadBtnImg.gameObject.SetActive(false);
			}
			if (mNumbergameProgressBarImg) {
				mNumbergameProgressBarImg.transform.parent.gameObject.SetActive(true);	
				mNumbergameProgressBarImg.fillAmount = 0;
			}
			if (mNumbergameProgressBarText) {
				mNumbergameProgressBarText.text = string.Format ("{0}%", 0);
			}
			IsNumberGameLoading = true;
		} else {
			Debug.Log ("cur not down load");
		}
	}

    /// <summary>
    /// Callback sent when an asset bundles finished initializing.
    /// </summary>
    protected void OnAssetBundleInitFinishNumberGame(bool bOK, string strErrMsg) {
        // The loading flag is cleared before either outcome is handled.
        DownloadProgressNumberGame = null;
        IsNumberGameLoading = false;
        Debug.Log("This is numbergame finish now!");
        // 正常下载完成了
        if (bOK) {
            // On success the download widgets are destroyed after half a second and their fields
            // set to null, so later progress callbacks return early. The tile's particles then
            // start, a success tip shows and isHaveNumberGame becomes true.
            if (mNumbergameProgressBarImg != null) {
                if (mNumbergameDownloadBtnImg != null) {
                    GameObject.Destroy(mNumbergameDownloadBtnImg.gameObject, 0.5f);
                }
                GameObject.Destroy(mNumbergameProgressBarImg.transform.parent.gameObject, 0.5f);
                mNumbergameDownloadBtnImg = null;
                mNumbergameProgressBarImg = null;
                mNumbergameProgressBarText = null;
                DownloadProgressNumberGame = null;
                ParticleSystem ps = mNumberSelectGO.GetComponentInChildren<ParticleSystem> ();
                if (ps != null && ps.isStopped) {
                    ps.Play ();
                }
            }

            GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE, false);

            if (go) {
                UITipsPage _uiTipsPage = go.GetComponent<UITipsPage>();
                _uiTipsPage.OpenTipsPage("game download success!!!", 1);
            }
            isHaveNumberGame = true;
        }
        // 未完成下载
        else {

            // On failure the button returns, the bar resets to 0% and hides, and the partial
            // download is deleted through AssetBundleManager. The retry tip shows only when an
            // error message came with the failure.
            if (mNumbergameDownloadBtnImg) {
                mNumbergameDownloadBtnImg.gameObject.SetActive(true);
            }
            if (mNumbergameProgressBarImg) {
                mNumbergameProgressBarImg.fillAmount = 0;
            }
            if (mNumbergameProgressBarText) {
                mNumbergameProgressBarText.text = string.Format("{0}%", 0);
            }
            if (mNumbergameProgressBarImg) {
                mNumbergameProgressBarImg.transform.parent.gameObject.SetActive(false);
            }
            AssetBundleManager.DeleteDownload(GameConfig.GAME_NAME_NUMBERGAME);

            Debug.Log("OnAssetBundleInitFinish Failed : " + strErrMsg);

            if (!string.IsNullOrEmpty(strErrMsg)) {
                GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                UITipsPage page = go.GetComponent<UITipsPage>();
                page.OpenTipsPage("Sorry. Game download failed. Please try again.", 3);
            }
            isHaveNumberGame = false;
        }
    }

    /// <summary>
    /// Callback sent to report progress updates.
    /// </summary>
    protected void OnAssetBundleProgressNumberGame(float process) {
        // Updates are ignored once the widgets are gone. The percentage rounds up: 0.421 shows 43%
        // and 0.001 shows 1%. The log is written only on every 30th frame.
        if (mNumbergameProgressBarImg == null || mNumbergameProgressBarText == null) {
            return;
        }
        if (Time.frameCount % 30 == 0) {
            Debug.Log("<color=#00ff00ff>dowload process count is </color>" + process);
        }

        mNumbergameProgressBarImg.fillAmount = process;
        mNumbergameProgressBarText.text = Mathf.CeilToInt(process * 100).ToString() + "%";

        // The loading flag is set again on each update, so a download reported here still blocks
        // OpenNumberGameRoomPage.
        IsNumberGameLoading = true;
    }

	/// <summary>
	/// Seven poker counterpart of NumerGameInStart: if a download is already under way, the button
	/// is hidden, the bar shows 0% and the room is blocked.
	/// </summary>
	void SevenPokerInStart() {
		bool isHaveLoading = AssetBundleManager.HaveDownLoadProgress (GameConfig.GAME_NAME_SEVENPOKER, OnAssetBundleInitFinishSevenPoker, OnAssetBundleProgressSevenPoker);
		if (isHaveLoading) {
			if (mSevenDownloadBtnImg) {
				mSevenDownloadBtnImg.gameObject.SetActive(false);
			}
			if (mSevenProgressBarImg) {
				mSevenProgressBarImg.transform.parent.gameObject.SetActive(true);	
				mSevenProgressBarImg.fillAmount = 0;
			}
			if (mSevenProgressBarText) {
				mSevenProgressBarText.text = string.Format ("{0}%", 0);
			}
			IsSevenPokerLoading = true;
		} else {
			Debug.Log ("cur not down load");
		}
	}

    /// <summary>
    /// Callback sent when an asset bundles finished initializing.
    /// </summary>
    protected void OnAssetBundleInitFinishSevenPoker(bool bOK, string strErrMsg) {
        Debug.Log("This is sevenpoker now!");
        DownloadProgressSevenPoker = null;
        IsSevenPokerLoading = false;
        // 完成下载了
        if (bOK) {
            // Same as the number game handler, except the widgets are also hidden at once before
            // their delayed destroy, and the loading flag is cleared a second time.
            if (mSevenProgressBarImg != null) {
                if (mSevenDownloadBtnImg != null) {
                    mSevenDownloadBtnImg.gameObject.SetActive(false);
                    GameObject.Destroy(mSevenDownloadBtnImg.gameObject, 0.5f);
                }
                mSevenProgressBarImg.transform.parent.gameObject.SetActive(false);
                GameObject.Destroy(mSevenProgressBarImg.transform.parent.gameObject, 0.5f);
                mSevenDownloadBtnImg = null;
                mSevenProgressBarImg = null;
                mSevenProgressBarText = null;
                ParticleSystem ps = mSevenSelectGo.GetComponentInChildren<ParticleSystem> ();
                if (ps != null && ps.isStopped) {
                    ps.Play ();
                }
            }

            IsSevenPokerLoading = false;

            GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE, false);

            if (go) {
                UITipsPage _uiTipsPage = go.GetComponent<UITipsPage>();
                _uiTipsPage.OpenTipsPage("game download success!!!", 1);
            }
            isHaveSevenPoker = true;
        }
        // 未完成下载
        else {

            // Failure restores the download button, resets the bar to 0% and hides it, and deletes
            // the partial seven poker download. The retry tip shows only when there is an error
            // message.
            if (mSevenDownloadBtnImg) {
                mSevenDownloadBtnImg.gameObject.SetActive(true);
            }
            if (mSevenProgressBarImg) {
                mSevenProgressBarImg.fillAmount = 0;
            }
            if (mSevenProgressBarText) {
                mSevenProgressBarText.text = string.Format("{0}%", 0);
            }
            if (mSevenProgressBarImg) {
                mSevenProgressBarImg.transform.parent.gameObject.SetActive(false);
            }
            IsSevenPokerLoading = false;
            AssetBundleManager.DeleteDownload(GameConfig.GAME_NAME_SEVENPOKER);

            Debug.Log("OnAssetBundleInitFinish Failed : " + strErrMsg);

            if (!string.IsNullOrEmpty(strErrMsg)) {
                GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                UITipsPage page = go.GetComponent<UITipsPage>();
                page.OpenTipsPage("Sorry. Game download failed. Please try again.", 3);
            }
            isHaveSevenPoker = false;
        }
    }

    /// <summary>
    /// Callback sent to report progress updates.
    /// </summary>
    protected void OnAssetBundleProgressSevenPoker(float process) {
        // Same as the number game progress handler: rounded-up percentage, logging every 30th
        // frame, and the loading flag set again.
        if (mSevenProgressBarImg == null || mSevenProgressBarText == null) {
            return;
        }
        if (Time.frameCount % 30 == 0) {
            Debug.Log("dowload process count is " + process);
        }


        mSevenProgressBarImg.fillAmount = process;
        mSevenProgressBarText.text = Mathf.CeilToInt(process * 100).ToString() + "%";

        IsSevenPokerLoading = true;
    }

    void NumberGameDownloadCallBack(enBoxType type)
    {
        // The box is popped for any answer, and Cancel does nothing more.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (type == enBoxType.CANCEL)
        {

        }
        else if (type == enBoxType.OK)
        {
            // Both URL arguments are the login's DownloadURL, as for the seven card pack.
            string testURL = LMMonoSingleton<LoginManager>.GetInstance().DownloadURL;
			// OK starts the bundle download with this lobby's callbacks, then switches the tile at
			// once to a 0% bar and the loading state, before the first progress update arrives.
			AssetBundleManager.InitlizeAssetBundle (GameConfig.GAME_NAME_NUMBERGAME, testURL, LMMonoSingleton<LoginManager>.GetInstance().DownloadURL, OnAssetBundleInitFinishNumberGame, OnAssetBundleProgressNumberGame);

			if (mNumbergameDownloadBtnImg) {
				mNumbergameDownloadBtnImg.gameObject.SetActive(false);
			}
			if (mNumbergameProgressBarImg) {
				mNumbergameProgressBarImg.transform.parent.gameObject.SetActive(true);
				mNumbergameProgressBarImg.fillAmount = 0;
			}
			if (mNumbergameProgressBarText) {
				mNumbergameProgressBarText.text = string.Format ("{0}%", 0);
			}
			IsNumberGameLoading = true;
        }
    }

    void SevenPokerDownloadCallBack(enBoxType type)
    {
        // Same flow as NumberGameDownloadCallBack, for the seven poker bundle and widgets.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (type == enBoxType.CANCEL)
        {

        }
        else if (type == enBoxType.OK)
        {
			AssetBundleManager.InitlizeAssetBundle (GameConfig.GAME_NAME_SEVENPOKER, LMMonoSingleton<LoginManager>.GetInstance().DownloadURL, LMMonoSingleton<LoginManager>.GetInstance().DownloadURL, OnAssetBundleInitFinishSevenPoker, OnAssetBundleProgressSevenPoker);
			
			if (mSevenDownloadBtnImg) {
				mSevenDownloadBtnImg.gameObject.SetActive(false);
			}
			if (mSevenProgressBarImg) {
				mSevenProgressBarImg.transform.parent.gameObject.SetActive(true);
				mSevenProgressBarImg.fillAmount = 0;
			}
			if (mSevenProgressBarText) {
				mSevenProgressBarText.text = string.Format ("{0}%", 0);
			}
			IsSevenPokerLoading = true;
        }
    }

    /// <summary>
    /// 检查并进行下载
    /// </summary>
    /// <param name="gameName"></param>
    /// <param name="contentShowText"></param>
    /// <param name="targets"></param>
    /// <returns>是否有下载</returns>
    bool CheckAndDoDownload(string gameName, string contentShowText, params GameObject[] targets) {
        // Collects the UIDoItemDownScp components of the targets, skipping targets without one.
        // Only the first component decides. If it reports a download is needed and TryDownload
        // returns true, the method returns true, and the callback handed to TryDownload asks the
        // other components to sync their progress. With no component, or if either check fails, it
        // returns false and the caller opens the page.
        if (targets != null)
        {
            List<UIDoItemDownScp> didScps = new List<UIDoItemDownScp>();
            for (int i = 0; i < targets.Length; i++)
            {
                UIDoItemDownScp scp = targets[i].GetComponent<UIDoItemDownScp>();
                if (scp != null)
                {
                    didScps.Add(scp);
                }
            }
            if (didScps.Count > 0 && didScps[0].CheckDownload())
            {
                if (didScps[0].TryDownload(contentShowText, () =>
                {
                    for (int j = 1; j < didScps.Count; j++)
                    {
                        didScps[j].TrySyncDownloadProgress();
                    }
                }))
                {
                    return true;
                }
            }
        }
        return false;
    }
    void InitDoItemDownScp() {
        if (mGameIconRoot != null) {
            // Called once from Start. GetComponentsInChildren is used without includeInactive, so
            // components on inactive objects are not initialised.
            UIDoItemDownScp[] scpArray = mGameIconRoot.GetComponentsInChildren<UIDoItemDownScp>();
            foreach (var sss in scpArray) {
                sss.Init();
            }
        }
    }
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static UILobby GetInstance()
    {
        // Returns the lobby most recently set in Awake, or null before any lobby has woken.
        return _instance;
    }

    #region 游戏下载相关


    void FindGameLocalHave()
    {
        // Sets the installed flags from GameManager's local game list: "7" marks the number game
        // and "6" seven poker. The loop only sets flags to true and never clears them.
        string[] gameArray = LMMonoSingleton<GameManager>.GetInstance().LocalGameList;
        for (int i = 0; i < gameArray.Length; ++i)
        {
            Debug.Log("!!!!!!game have " + gameArray[i]);
            if (gameArray[i] == "7")
            {
                isHaveNumberGame = true;
            }
            else if (gameArray[i] == "6")
            {
                isHaveSevenPoker = true;
            }
        }
    }

    #endregion

    void Awake()
    {
        // On the live app id, except on Windows players, the mail button is hidden. This is the
        // same condition under which HandleCashierEvent picks the gartaro bank page.
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && UnityEngine.Application.platform != RuntimePlatform.WindowsPlayer)
        {
            mMailButton.gameObject.SetActive(false);
        }

        if (!LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier())
        {
        }

        // Published in Awake, so GetInstance works before Start has run.
        _instance = this;
    }
    static UILobby _instance = null;
    /// <summary>
    /// Next Time.time, in seconds, at which Update sends a jackpot query or balance check. Start
    /// sets them and Update moves them forward after each send.
    /// </summary>
    float mNextQueryJeackPotTime;
    float mNextCheckBalanceTime;
    /// <summary>
    /// 电脑端Escape键弹出的Message框，用来记录是否已经打开了Message框，因为只能通过退出键来key掉它
    /// </summary>
    GameObject mEscapeMessageBox = null;
}
