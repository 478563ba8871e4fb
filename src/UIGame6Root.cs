/*
 * Drives one seven-card poker table screen: it builds the table from the room-enter data, keeps
 * local balances and a logic sequence number, sends the player's actions as game messages, and
 * redraws the two card views (card mode and sport mode) from server replies. MyStart subscribes to
 * three global events and wires buttons and result callbacks; OnDestroy undoes the subscriptions.
 * Incoming game messages first pass a sequence check in HandleGameMessageEvent, which asks the
 * server to restore the game when the sequence jumps too far, and only then reach the Process
 * handlers. Every visual change is applied to both mCardPoker and mSprotPoker so either mode can
 * be shown. Running coroutines are tracked in fields so StopAnimation can cancel them before each
 * new state is drawn.
 */
using System.Collections;
using ClientProto;
using Game6;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;

public class UIGame6Root : MonoBehaviour
{
	/// <summary>
	/// Placeholder tokens in the localized scale text; MyStart replaces them with mCoinToCash and
	/// "1".
	/// </summary>
	private readonly string INFO_CASH = "{CASH}";

	private readonly string INFO_CHIPS = "{CHIPS}";

	/// <summary>
	/// Last full value sent to the edit page; SetFulValue keeps it at 1 or more by mapping 0 to 1.
	/// </summary>
	private int CurFulVal = 1;

	/// <summary>
	/// Gates ProcessCallInChips: only while true does a non-zero call-in show the bet/fold buttons
	/// again. It is set true when cards are dealt or a betting round opens, and false once a bet or
	/// result arrives.
	/// </summary>
	private bool IsStart = true;

	/// <summary>
	/// True when win effect clips may pause background music; toggled by the win effect button and
	/// read every frame by ControllerSoundAtUpdate.
	/// </summary>
	private bool IsPlayBGEffectSound = true;

	public GameState mCurGameState = GameState.Player;

	/// <summary>
	/// Seconds between frames of the idle wait animation, and the delay before the first frame.
	/// </summary>
	private float waitTime = 1f;

	/// <summary>
	/// Prefix lengths shown by IEWaitAnimation in turn: 1 to 7 cards, then 0, then again from 1.
	/// </summary>
	private int[] tempIndex = new int[8]
	{
		1,
		2,
		3,
		4,
		5,
		6,
		7,
		0
	};

	/// <summary>
	/// Handles of running coroutines, kept so StopAnimation and DestoryAnimator can stop them; the
	/// "2" handles belong to the sport-mode view.
	/// </summary>
	private Coroutine WaitAniCor;

	private Coroutine ShowCardCor;

	private Coroutine ShowCardCor2;

	private Coroutine SelecCardCor;

	private Coroutine SelecCardCor2;

	private Coroutine EndWinCor;

	[SerializeField]
	private Button mRulerButton;

	[SerializeField]
	private Button mExitButton;

	[SerializeField]
	private Button mSprotButton;

	[SerializeField]
	private Button mWinEffectButton;

	[SerializeField]
	private Button mCashierButton;

	[SerializeField]
	private Button mStopWinButoon;

	[SerializeField]
	private Text mRoomIdText;

	[SerializeField]
	private Text mPlayerNameText;

	[SerializeField]
	private Text mUniqueIdText;

	[SerializeField]
	private Text mTishiText;

	[SerializeField]
	private Text mViewModeText;

	[SerializeField]
	private Animator mExitAni;

	[SerializeField]
	private UIGame6Poker mCardPoker;

	[SerializeField]
	private UIGame6Poker mSprotPoker;

	[SerializeField]
	private GameObject mCardPokerRoot;

	[SerializeField]
	private GameObject mSprotPokerRoot;

	[SerializeField]
	private UIGame6Chips mGameChips;

	[SerializeField]
	private UIGame6UserBar mUserBar;

	[SerializeField]
	private UIGame6ResultControl mGameResulet;

	[SerializeField]
	private Sprite[] mLYMNumAry;

	[SerializeField]
	private Sprite[] mLYMManAry;

	[SerializeField]
	private Sprite mLYMBtnCardSpt;

	[SerializeField]
	private Sprite mLYMBtnManSpt;

	[SerializeField]
	private AudioSource mEffectAudioSource;

	[SerializeField]
	private AudioClip m4kAudioClip;

	[SerializeField]
	private AudioClip m5kAudioClip;

	[SerializeField]
	private AudioClip mRoyalFlushAudioClip;

	[SerializeField]
	private AudioClip mStrFlushAudioClip;

	[SerializeField]
	private Sprite mWinEffectBGPlaySprite;

	[SerializeField]
	private Sprite mWinEffectBGMuteSprite;

	[SerializeField]
	private Sprite[] mAllCardsSpt;

	private long mCurBonusCount;

	private int mCurState;

	/// <summary>
	/// Set once a result is being counted or saved; StopWin sends its request only while this is
	/// true and the local user is the seated player.
	/// </summary>
	private bool IsCountWin;

	/// <summary>
	/// Seat data of the player at the table, taken from room data or a game-start message; its
	/// playerid decides Player, Watcher or NoPlayer.
	/// </summary>
	private ChairStatus CurPlayerInfo;

	/// <summary>
	/// Which card view is on screen; ChangeSportMode flips it.
	/// </summary>
	private enGameType CurGameType;

	/// <summary>
	/// Cards currently on the table; replaced by dealt cards, show animations and comparison
	/// results.
	/// </summary>
	public int[] CurCard;

	/// <summary>
	/// Set in Awake and returned by GetInstance; it is not cleared on destroy.
	/// </summary>
	private static UIGame6Root _instance;

	/// <summary>
	/// CARD shows mCardPokerRoot and SPROT shows mSprotPokerRoot.
	/// </summary>
	internal enum enGameType
	{
		CARD,
		SPROT
	}

	/// <summary>
	/// Player is the local account in the seat, Watcher is someone else seated, NoPlayer means the
	/// seat's playerid is null.
	/// </summary>
	public enum GameState
	{
		NoPlayer,
		Player,
		Watcher
	}

	public long mCurCashCount { get; set; }

	public long mCurChipsCount { get; set; }

	public int mCurBlindCount { get; private set; }

	public int mCoinToCash { get; private set; }

	public int mCoinInCoin { get; private set; }

	/// <summary>
	/// Sequence number matched against each incoming game message; set to -1 while a restore is
	/// requested and bumped by AfterPlayerClick.
	/// </summary>
	public int mLogicSeq { get; private set; }

	public int mUniqueId { get; private set; }

	/// <summary>
	/// Copy of the server's mWinGet array, filled by SetRoomInfo and handed to
	/// mGameChips.SetJappyValue in InitRoom.
	/// </summary>
	public int[] CurJpGet { get; private set; }

	/// <summary>
	/// Copy of the player's bet list; ProcessSaveEvent redraws chips from it.
	/// </summary>
	public int[] CurBetLst { get; private set; }

	public int[] CurMirinGet { get; private set; }

	public string mGameId { get; private set; }

	public string mRoomId { get; private set; }

	/// <summary>
	/// Card sprites set in the inspector, exposed read-only to other scripts.
	/// </summary>
	public Sprite[] AllCardsSpt
	{
		get
		{
			return mAllCardsSpt;
		}
	}

	public static UIGame6Root GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// Registers the instance first so GetInstance works for scripts that run after this Awake,
	/// then picks the starting screen orientation.
	/// </summary>
	private void Awake()
	{
		_instance = this;
		if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else
		{
			Screen.orientation = ScreenOrientation.AutoRotation;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortraitUpsideDown = false;
		}
	}

	/// <summary>
	/// Sets up the screen and must run before the table is used. The result callbacks are assigned
	/// before SetRoomInfo because SetRoomInfo can reach mGameResulet.SetResultData when the room is
	/// already comparing cards. The cashier button is hidden whenever IsShowStore is true, whatever
	/// GetIsShowCashier returned. The message queue is cleared so messages queued before the room
	/// was built are dropped. For example, with coinToCash 100 the tip reads the scale text with
	/// {CASH} as "100" and {CHIPS} as "1". CurGameType is set to SPROT only so the ChangeSportMode
	/// call flips it and the screen opens in CARD mode.
	/// </summary>
	public void MyStart()
	{
		IsPlayBGEffectSound = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortraitUpsideDown = false;
		LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_BG), true);
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_GAME_IN));
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
		AddButtonListener();
		mGameResulet.mMurniWin = SetMurniWin;
		mGameResulet.mJpWin = SetJappyValueJump;
		mGameResulet.mFullWin = SetFulWin;
		mGameResulet.mOnlyWin = SetOnluWin;
		mGameResulet.OnShowCard = SetAllCardShow;
		mGameResulet.mShadowWin = SetShadowWin;
		mCashierButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier());
		if (LMMonoSingleton<LoginManager>.GetInstance().IsShowStore)
		{
			mCashierButton.gameObject.SetActive(false);
		}
		SetRoomInfo();
		LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
		ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_INFO_SCALE).Replace(INFO_CASH, mCoinToCash.ToString()).Replace(INFO_CHIPS, "1"));
		CurGameType = enGameType.SPROT;
		ChangeSportMode();
	}

	/// <summary>
	/// Result callback for showing the full hand: passes false to StopAnimation so mGameResulet,
	/// whose OnShowCard leads here, keeps running; then both views show all cards face up and
	/// highlight keyCard.
	/// </summary>
	private void SetAllCardShow(int[] card, int[] keyCard)
	{
		StopAnimation(false);
		mCardPoker.GetPokerFromServer(card, false);
		mSprotPoker.GetPokerFromServer(card, false);
		mCardPoker.ShowLastThreeCard(true);
		mSprotPoker.ShowLastThreeCard(true);
		SetSelectCard(keyCard);
	}

	/// <summary>
	/// Mirrors MyStart: unsubscribes the same three events and removes the button listeners. The
	/// WithoutCreate checks act only on singletons that still exist, so teardown does not create
	/// new ones.
	/// </summary>
	private void OnDestroy()
	{
		if (LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
		}
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
		}
		RemoveButtonListener();
		DestroyText();
		DestoryAnimator();
	}

	/// <summary>
	/// Escape opens the same exit box as the exit button. Off Windows, a tilt past 0.8 g on x
	/// selects the vertical layout and on y the horizontal one; if both pass in one frame, the y
	/// call runs last. Sound balancing runs every frame.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ShowTuiChuBox();
		}
		if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
		{
			if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
			{
				LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.VerticalScreen);
			}
			if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
			{
				LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.HorizontalScreen);
			}
		}
		ControllerSoundAtUpdate();
	}

	/// <summary>
	/// Closes the tips, full-edit, chips and network pages, so each new game state starts with no
	/// dialog left open.
	/// </summary>
	private void PopAllPage()
	{
		UGUITools.Pop(UIGame6Config.S_GAME6_TIPSPAGE);
		UGUITools.Pop(UIGame6Config.S_GAME6_EDITFULPAGE);
		UGUITools.Pop(UIGame6Config.S_GAME6_CHIPSPAGE);
		UGUITools.Pop(UGUITools.S_NETWORKPAGE);
	}

	private void AddEventListener()
	{
	}

	/// <summary>
	/// Listeners are paired with RemoveButtonListener, which removes the same delegates.
	/// </summary>
	private void AddButtonListener()
	{
		mRulerButton.onClick.AddListener(ShowRulerPage);
		mSprotButton.onClick.AddListener(ChangeSportMode);
		mWinEffectButton.onClick.AddListener(HandleBGEffertControllerButtonClick);
		mExitButton.onClick.AddListener(ShowTuiChuBox);
		mCashierButton.onClick.AddListener(HandleCashierEvent);
		mStopWinButoon.onClick.AddListener(StopWin);
	}

	/// <summary>
	/// Nulls each button after removing its listener, so on this instance neither this method nor
	/// AddButtonListener can run again without null references.
	/// </summary>
	private void RemoveButtonListener()
	{
		mRulerButton.onClick.RemoveListener(ShowRulerPage);
		mRulerButton = null;
		mSprotButton.onClick.RemoveListener(ChangeSportMode);
		mSprotButton = null;
		mWinEffectButton.onClick.RemoveListener(HandleBGEffertControllerButtonClick);
		mWinEffectButton = null;
		mExitButton.onClick.RemoveListener(ShowTuiChuBox);
		mExitButton = null;
		mCashierButton.onClick.RemoveListener(HandleCashierEvent);
		mCashierButton = null;
		mStopWinButoon.onClick.RemoveListener(StopWin);
		mStopWinButoon = null;
	}

	private void DestroyText()
	{
		mRoomIdText = null;
		mPlayerNameText = null;
		mUniqueIdText = null;
	}

	private void DestoryGameobject()
	{
		mCardPoker = null;
		mSprotPoker = null;
		mGameChips = null;
	}

	/// <summary>
	/// Teardown version of StopAnimation: it also drops mExitAni but does not stop mGameResulet or
	/// reset the shadow bonus.
	/// </summary>
	private void DestoryAnimator()
	{
		mExitAni = null;
		if (WaitAniCor != null)
		{
			StopCoroutine(WaitAniCor);
		}
		WaitAniCor = null;
		if (ShowCardCor != null)
		{
			StopCoroutine(ShowCardCor);
		}
		ShowCardCor = null;
		if (ShowCardCor2 != null)
		{
			StopCoroutine(ShowCardCor2);
		}
		ShowCardCor2 = null;
		if (SelecCardCor != null)
		{
			StopCoroutine(SelecCardCor);
		}
		SelecCardCor = null;
		if (SelecCardCor2 != null)
		{
			StopCoroutine(SelecCardCor2);
		}
		SelecCardCor2 = null;
		if (EndWinCor != null)
		{
			StopCoroutine(EndWinCor);
		}
		EndWinCor = null;
	}

	/// <summary>
	/// Rebuilds the whole table from LobbyManager's stored room data after stopping animations and
	/// closing dialogs.
	/// </summary>
	private void UpdateRoom()
	{
		StopAnimation();
		PopAllPage();
		SetRoomInfo();
	}

	/// <summary>
	/// Resets the table from the CurPlayerInfo, CurJpGet and room fields already stored, without
	/// parsing room data again; HandleGameWaite and HandleGameStart call it after a game-start
	/// message has replaced CurPlayerInfo.
	/// </summary>
	private void InitRoom()
	{
		StopAnimation();
		PopAllPage();
		mStopWinButoon.gameObject.SetActive(false);
		IsCountWin = false;
		mTishiText.gameObject.SetActive(false);
		CurCard = CurPlayerInfo.holeCards;
		mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_INFO_ROOM) + " " + mRoomId;
		mPlayerNameText.text = CurPlayerInfo.playerNickName;
		mUniqueIdText.text = UIGame6Config.GetPeriodeStr(mUniqueId);
		if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
		{
			mCurGameState = GameState.Player;
			mViewModeText.gameObject.SetActive(false);
		}
		else
		{
			mCurGameState = GameState.Watcher;
			mViewModeText.gameObject.SetActive(true);
		}
		mGameChips.SetJappyValue(CurJpGet);
		mCardPoker.Init(CurPlayerInfo.holeCards, false);
		mSprotPoker.Init(CurPlayerInfo.holeCards, false);
		mGameChips.Init(true);
		mUserBar.Init(mCurGameState, true);
		SetFulValue(CurPlayerInfo.fullSet);
	}

	/// <summary>
	/// Plays each SevenPoker sound from GAME_IN to JIPPY_LOOP, one every 5 seconds, by incrementing
	/// the enum. It only ends if JIPPY_LOOP comes after GAME_IN in that enum.
	/// </summary>
	private IEnumerator IEPlayerAllSound()
	{
		enSound_SevenPoker curType = enSound_SevenPoker.SevenPoker_GAME_IN;
		while (true)
		{
			string name = LMMonoSingleton<LocManager>.GetInstance().GetSoundName(curType);
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(name);
			print("cur sound is " + name);
			yield return new WaitForSeconds(5f);
			if (curType == enSound_SevenPoker.SevenPoker_JIPPY_LOOP)
			{
				break;
			}
			curType++;
		}
		Debug.LogError("sound end");
	}

	/// <summary>
	/// Waiting-for-start state: clears sounds, resets the table and loops the idle card animation,
	/// with the fold/bet bar in its waiting layout and the full button hidden.
	/// </summary>
	private void HandleGameWaite()
	{
		LMMonoSingleton<SoundManager>.GetInstance().StopSound();
		InitRoom();
		PlayWaitAnimation();
		mUserBar.ShowCoinButton(false, false, 1);
		mUserBar.ShowBetFoldButton(true);
		mUserBar.ShowFulButton(false);
	}

	/// <summary>
	/// Start of a betting round: shows the credit value, the logo on both views and the full
	/// button, and clears any shadow bonus left from the previous hand.
	/// </summary>
	private void HandleGameStart()
	{
		LMMonoSingleton<SoundManager>.GetInstance().StopSound();
		InitRoom();
		mGameChips.SetTFCrditValue(mCurChipsCount, false);
		mUserBar.SetGameStart();
		mUserBar.ShowCoinButton(false, true, 2);
		mUserBar.ShowBetFoldButton(false, true, true);
		mUserBar.ShowFulButton(true);
		mCardPoker.ShowLogo(true);
		mSprotPoker.ShowLogo(true);
		mGameChips.SetShadowBonusValue(0L);
	}

	private void HandleShowBetAndFold()
	{
		mUserBar.ShowBetFoldButton(false, true, true, true);
	}

	/// <summary>
	/// Sends sub-command 14 with an empty full request, only while a win is being counted and the
	/// local user is the seated player; the button is shown only in that case by ProcessSaveEvent.
	/// </summary>
	private void StopWin()
	{
		if (IsCountWin && mCurGameState == GameState.Player)
		{
			CS_SUBS_SET_FULL setFullReq = new CS_SUBS_SET_FULL();
			string bodyJson = JsonUtility.ToJson(setFullReq);
			UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, 14, bodyJson);
		}
	}

	/// <summary>
	/// Sends the chosen full value as sub-command 3; the reply, handled by ProcessSetFull, closes
	/// the edit page and stores the value.
	/// </summary>
	public void SendFulText(int card)
	{
		CS_SUBS_SET_FULL setFullReq = new CS_SUBS_SET_FULL();
		setFullReq.card = card;
		string bodyJson = JsonUtility.ToJson(setFullReq);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, 3, bodyJson);
	}

	/// <summary>
	/// Sends the current chip count and the multiplier as sub-command 2. It uses the same body as
	/// SendCoinIn; replies with command 1 or 2 both go to ProcessCallInChips.
	/// </summary>
	public void SendCoinOut(int beishu)
	{
		CS_SUBS_CALL_IN callInReq = new CS_SUBS_CALL_IN();
		callInReq.nowCoin = mCurChipsCount;
		callInReq.callCoinCount = beishu;
		string bodyJson = JsonUtility.ToJson(callInReq);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, 2, bodyJson);
		print("call out + " + bodyJson);
	}

	public void SendCoinIn(int beishu)
	{
		CS_SUBS_CALL_IN callInReq = new CS_SUBS_CALL_IN();
		callInReq.nowCoin = mCurChipsCount;
		callInReq.callCoinCount = beishu;
		string bodyJson = JsonUtility.ToJson(callInReq);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, 1, bodyJson);
		print("call in + " + bodyJson);
	}

	/// <summary>
	/// Returns false and sends nothing when chips are below the blind, for example 50 chips at a
	/// blind of 100. Otherwise it sends the bet and runs AfterPlayerClick, which hides the buttons
	/// and advances mLogicSeq for the expected reply.
	/// </summary>
	public bool SendBet(int betType)
	{
		if (mCurChipsCount < mCurBlindCount)
		{
			return false;
		}
		print(System.DateTime.Now.Second + ":" + System.DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
		CS_SUBS_SEND_BET betReq = new CS_SUBS_SEND_BET();
		betReq.betType = betType;
		string bodyJson = JsonUtility.ToJson(betReq);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, (int)Poker7Proto.command.SUBS_SEND_BET, bodyJson);
		AfterPlayerClick();
		return true;
	}

	/// <summary>
	/// Same message as SendBet but with no blind check, so a fold can always be sent.
	/// </summary>
	public bool SendFold(int betType)
	{
		CS_SUBS_SEND_BET betReq = new CS_SUBS_SEND_BET();
		betReq.betType = betType;
		string bodyJson = JsonUtility.ToJson(betReq);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, (int)Poker7Proto.command.SUBS_SEND_BET, bodyJson);
		AfterPlayerClick();
		return true;
	}

	/// <summary>
	/// Sends an empty bet body under SUBS_COMP_CARDS_SAVE; the reply is drawn by ProcessSaveEvent.
	/// </summary>
	public void SendSave()
	{
		print("----------------------------send save-----------------------------");
		CS_SUBS_SEND_BET betReq = new CS_SUBS_SEND_BET();
		string bodyJson = JsonUtility.ToJson(betReq);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, (int)Poker7Proto.command.SUBS_COMP_CARDS_SAVE, bodyJson);
	}

	/// <summary>
	/// Shows the wait page, which ProcessRefeshBanlace closes when the balance reply comes back.
	/// </summary>
	public void SendRefreshEvent()
	{
		UGUITools.Push(UGUITools.S_WAITPAGE);
		SC_SUBS_REFRESH_BALANCE refreshBalanceReq = new SC_SUBS_REFRESH_BALANCE();
		string bodyJson = JsonUtility.ToJson(refreshBalanceReq);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, (int)Poker7Proto.command.SUBS_REFRESH_BALANCE, bodyJson);
	}

	/// <summary>
	/// A value of 2 sends a coin-out of 1; any other value sends a coin-in of 1.
	/// </summary>
	public void BuyChips(int isBuyChips)
	{
		if (isBuyChips == 2)
		{
			OpenBuyChips(mCoinToCash, mCoinInCoin, mCurChipsCount, isBuyChips);
		}
		else
		{
			OpenBuyChips(mCoinToCash, mCoinInCoin, mCurCashCount, isBuyChips);
		}
	}

	public void FullHose()
	{
		OpenFulHouse();
	}

	public int GetLogicSeq()
	{
		return mLogicSeq;
	}

	public void ShowSave()
	{
		mUserBar.ShowSaveButton();
	}

	/// <summary>
	/// Maps a server card id to sport-mode images through UIGame6Config. An index outside its
	/// sprite array leaves that output null, while numCol always comes from the config call.
	/// </summary>
	public void GetSprotCardSpt(int iServerPokerID, out Sprite bkgImg, out Sprite numImg, out Color numCol)
	{
		bkgImg = null;
		numImg = null;
		int numIndex;
		int manIndex;
		UIGame6Config.GetSportModeImage(iServerPokerID, out numIndex, out manIndex, out numCol);
		if (0 <= numIndex && numIndex < mLYMNumAry.Length)
		{
			numImg = mLYMNumAry[numIndex];
		}
		if (0 <= manIndex && manIndex < mLYMManAry.Length)
		{
			bkgImg = mLYMManAry[manIndex];
		}
	}

	/// <summary>
	/// Cancels every tracked coroutine and clears its handle so a new one can start cleanly, and
	/// zeroes the shadow bonus display. The null checks allow calls during teardown, after fields
	/// may be cleared.
	/// </summary>
	private void StopAnimation(bool isStopResulet = true)
	{
		if (mGameResulet != null && isStopResulet)
		{
			mGameResulet.Stop();
		}
		if (WaitAniCor != null)
		{
			StopCoroutine(WaitAniCor);
			WaitAniCor = null;
		}
		if (ShowCardCor != null)
		{
			StopCoroutine(ShowCardCor);
			ShowCardCor = null;
		}
		if (ShowCardCor2 != null)
		{
			StopCoroutine(ShowCardCor2);
			ShowCardCor2 = null;
		}
		if (SelecCardCor != null)
		{
			StopCoroutine(SelecCardCor);
			SelecCardCor = null;
		}
		if (SelecCardCor2 != null)
		{
			StopCoroutine(SelecCardCor2);
			SelecCardCor2 = null;
		}
		if (EndWinCor != null)
		{
			StopCoroutine(EndWinCor);
			EndWinCor = null;
		}
		if (mGameChips != null)
		{
			mGameChips.SetShadowBonusValue(0L);
		}
	}

	/// <summary>
	/// Closes any open tips page first, so a new tip replaces the old one instead of stacking.
	/// </summary>
	public void ShowTips(string strContent)
	{
		UGUITools.Pop(UIGame6Config.S_GAME6_TIPSPAGE);
		GameObject tipsObj = UGUITools.Push(UIGame6Config.S_GAME6_TIPSPAGE);
		if (tipsObj)
		{
			UIGame6TipsPage tipsPage = tipsObj.GetComponent<UIGame6TipsPage>();
			if (tipsPage)
			{
				tipsPage.OpenTipsPage(strContent);
			}
		}
	}

	/// <summary>
	/// Stops running animations before both views draw the new cards with animation, then swaps the
	/// bar to bet/fold and hides the full button.
	/// </summary>
	private void GetCardFromServer(params int[] cardList)
	{
		StopAnimation();
		mCardPoker.GetPokerFromServer(cardList, true);
		mSprotPoker.GetPokerFromServer(cardList, true);
		mUserBar.ShowBetFoldButton(false, true, true, true);
		mUserBar.ShowFulButton(false);
	}

	/// <summary>
	/// Starts the win-card highlight on both views; the handles let StopAnimation cancel them.
	/// </summary>
	private void SetSelectCard(params int[] cards)
	{
		SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cards));
		SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cards));
	}

	private void SendChipsFromServer(params int[] chips)
	{
	}

	/// <summary>
	/// Decodes a card id into rank and suit by range: 1–13 D, 17–29 H, 33–45 C, 49–61 S, with rank
	/// equal to the offset within the range. For example, 20 gives rank 4 and suit H and loads
	/// "Poker/4H". Ids outside these ranges return null without touching Resources.
	/// </summary>
	public static Sprite GetPokerSprite(int iServerPokerID)
	{
		Sprite result = null;
		int rank = 0;
		string suit = string.Empty;
		if (iServerPokerID >= 1 && iServerPokerID <= 13)
		{
			rank = iServerPokerID;
			suit = "D";
		}
		else if (iServerPokerID >= 17 && iServerPokerID <= 29)
		{
			rank = iServerPokerID - 16;
			suit = "H";
		}
		else if (iServerPokerID >= 33 && iServerPokerID <= 45)
		{
			rank = iServerPokerID - 32;
			suit = "C";
		}
		else if (iServerPokerID >= 49 && iServerPokerID <= 61)
		{
			rank = iServerPokerID - 48;
			suit = "S";
		}
		if (rank == 0 || suit.Length == 0)
		{
			return null;
		}
		result = Resources.Load("Poker/" + rank + suit, typeof(Sprite)) as Sprite;
		return result;
	}

	private void OpenBuyChips(int bili, int oneCashCoin, long allCount, int isBuyChips)
	{
		if (isBuyChips == 2)
		{
			SendCoinOut(1);
		}
		else
		{
			SendCoinIn(1);
		}
	}

	private void OpenFulHouse()
	{
		GameObject fulPageObj = UGUITools.Push(UIGame6Config.S_GAME6_EDITFULPAGE);
		if (fulPageObj)
		{
			UIGame6EditFULPage fulPage = fulPageObj.GetComponent<UIGame6EditFULPage>();
			if (fulPage)
			{
				fulPage.OpenEidtFULPage(CurFulVal);
			}
		}
	}

	private void SendCoinOutMessage(enBoxType type)
	{
		UGUITools.Pop(UIGame6Config.S_GAME6_TISHIPAGE);
		if (type == enBoxType.OK)
		{
			SendCoinOut(1);
		}
	}

	/// <summary>
	/// Jackpot callback from mGameResulet. A cardType of 0 counts as 1 before both types become
	/// chip enum values as 10 minus the type; for example, cardType 7 and jpCardType 9 give values
	/// 3 and 1. The effect sound for the end value plays when the chip jackpot animation calls
	/// back.
	/// </summary>
	private void SetJappyValueJump(int cardType, int jpCardType, long winValue)
	{
		mCardPoker.ShowWinImg();
		mSprotPoker.ShowWinImg();
		print("jppy win");
		cardType = ((cardType == 0) ? 1 : cardType);
		UIGame6Chips.enJoppyType start = (UIGame6Chips.enJoppyType)(10 - cardType);
		UIGame6Chips.enJoppyType end = (UIGame6Chips.enJoppyType)(10 - jpCardType);
		mGameChips.PlayJappyBonus(start, end, winValue, delegate
		{
			PlayLeft4WinEffectSound(end);
		});
	}

	private void SetMurniWin(long value, int cardType, long totalWin)
	{
		mCardPoker.ShowWinImg();
		mSprotPoker.ShowWinImg();
		mGameChips.SetMurinWin(value, cardType, totalWin);
	}

	/// <summary>
	/// Picks a voice line from 10 minus cardType (0 royal flush, 1 five of a kind, 2 straight
	/// flush, 3 four of a kind); other values play no voice. The same value then selects the effect
	/// clip, which also plays only for those four.
	/// </summary>
	private void SetOnluWin(long value, int cardType)
	{
		if (10 - cardType == 0)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CARDTYPE_ROYALFLUSH));
		}
		else if (10 - cardType == 1)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CARDTYPE_5OFKIND));
		}
		else if (10 - cardType == 2)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CARDTYPE_STRAIGHTFLUSH));
		}
		else if (10 - cardType == 3)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CARDTYPE_4OFKIND));
		}
		PlayLeft4WinEffectSound((UIGame6Chips.enJoppyType)(10 - cardType));
		mGameChips.SetOnlyWin(value, cardType);
	}

	/// <summary>
	/// Only these four hand types have effect clips; any other type plays nothing.
	/// </summary>
	private void PlayLeft4WinEffectSound(UIGame6Chips.enJoppyType winType)
	{
		if (winType == UIGame6Chips.enJoppyType.RoyalFlush)
		{
			PlayEffectSound(mRoyalFlushAudioClip);
		}
		else if (winType == UIGame6Chips.enJoppyType.FiveOfKind)
		{
			PlayEffectSound(m5kAudioClip);
		}
		else if (winType == UIGame6Chips.enJoppyType.StraightFlush)
		{
			PlayEffectSound(mStrFlushAudioClip);
		}
		else if (winType == UIGame6Chips.enJoppyType.FourOfKind)
		{
			PlayEffectSound(m4kAudioClip);
		}
	}

	private void SetFulWin(long value)
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_FUL_GOLD));
		mCardPoker.ShowFulWin();
		mSprotPoker.ShowFulWin();
		mGameChips.SetFullWin(value);
	}

	private void SetShadowWin(long value)
	{
		mGameChips.SetShadowWin(value);
	}

	/// <summary>
	/// With no cards given, it uses a fixed seven-card set, which IEWaitAnimation needs because it
	/// copies up to seven entries.
	/// </summary>
	private void PlayWaitAnimation(params int[] cardShow)
	{
		if (cardShow.Length == 0)
		{
			cardShow = new int[7] { 66, 1, 65, 2, 13, 61, 45 };
		}
		WaitAniCor = StartCoroutine(IEWaitAnimation(cardShow));
	}

	/// <summary>
	/// Every waitTime seconds it shows the next prefix of cardShow on both views, cycling through
	/// tempIndex. For example, frames show 1, 2 … 7 cards, then none, then 1 again. It runs until
	/// StopAnimation stops WaitAniCor.
	/// </summary>
	private IEnumerator IEWaitAnimation(int[] cardShow)
	{
		int[] tempCard = null;
		int index = 0;
		yield return new WaitForSeconds(waitTime);
		while (true)
		{
			int tempI = tempIndex[index++];
			index %= tempIndex.Length;
			tempCard = new int[tempI];
			System.Array.Copy(cardShow, tempCard, tempI);
			mCardPoker.ShowPokerAni(tempCard);
			mSprotPoker.ShowPokerAni(tempCard);
			yield return new WaitForSeconds(waitTime);
		}
	}

	/// <summary>
	/// Restarts the deal animation on both views. With fewer or more than seven cards the bet/fold
	/// buttons appear at once; with exactly seven, each view's completion callback sets the hand
	/// and turns up the last three cards instead.
	/// </summary>
	public void ShowCardAnimation(float speed, params int[] cardShow)
	{
		CurCard = cardShow;
		if (ShowCardCor != null)
		{
			StopCoroutine(ShowCardCor);
		}
		ShowCardCor = null;
		if (ShowCardCor2 != null)
		{
			StopCoroutine(ShowCardCor2);
		}
		ShowCardCor2 = null;
		if (cardShow.Length != 7)
		{
			mUserBar.ShowBetFoldButtonAfterSendCard();
		}
		ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni2(cardShow, speed, delegate
		{
			if (cardShow.Length != 7)
			{
				return;
			}
			mCardPoker.SetHandCard(cardShow);
			mCardPoker.ShowLastThreeCard(true);
		}));
		ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni2(cardShow, speed, delegate
		{
			if (cardShow.Length != 7)
			{
				return;
			}
			mSprotPoker.SetHandCard(cardShow);
			mSprotPoker.ShowLastThreeCard(true);
		}));
	}

	/// <summary>
	/// Maps server win-type codes, with or without an m prefix or f suffix, to effect clips. Null,
	/// empty or unlisted codes play nothing.
	/// </summary>
	internal void PlayOtherWinPlaySound(string winType)
	{
		if (string.IsNullOrEmpty(winType))
		{
			return;
		}
		if (winType.CompareTo("mROYAL") == 0 || winType.CompareTo("mROYALf") == 0 || winType.CompareTo("ROYAL") == 0 || winType.CompareTo("ROYALf") == 0)
		{
			PlayLeft4WinEffectSound(UIGame6Chips.enJoppyType.RoyalFlush);
		}
		else if (winType.CompareTo("5K") == 0 || winType.CompareTo("5Kf") == 0)
		{
			PlayLeft4WinEffectSound(UIGame6Chips.enJoppyType.FiveOfKind);
		}
		else if (winType.CompareTo("mSTR") == 0 || winType.CompareTo("mSTRf") == 0 || winType.CompareTo("STR") == 0 || winType.CompareTo("STRf") == 0)
		{
			PlayLeft4WinEffectSound(UIGame6Chips.enJoppyType.StraightFlush);
		}
		else if (winType.CompareTo("m4K") == 0 || winType.CompareTo("m4Kf") == 0 || winType.CompareTo("4K") == 0 || winType.CompareTo("4Kf") == 0)
		{
			PlayLeft4WinEffectSound(UIGame6Chips.enJoppyType.FourOfKind);
		}
	}

	private void SetFulValue(int fulValue)
	{
		fulValue = ((fulValue == 0) ? 1 : fulValue);
		CurFulVal = fulValue;
		mGameChips.SetFulShow(fulValue);
	}

	/// <summary>
	/// Parses the room-enter body from LobbyManager into the table state and returns early if none
	/// is stored. The private room JSON becomes PveRoomPoker7Info, whose blind, rates, sequence,
	/// seat and jackpot data are copied into fields. Cash comes from the seat's allPacketJetton, or
	/// the account coin when that is 0. The seat's playerid, compared with the login account id,
	/// picks Player, NoPlayer or Watcher. The game status then picks the screen layout: waiting,
	/// first bet, comparison (replayed through ProcessCompCardsRes), save (replayed through
	/// ProcessSaveEvent), or the default bet/fold bar.
	/// </summary>
	private void SetRoomInfo()
	{
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if (roomEnterBody == null)
		{
			return;
		}
		FixRoomInfo roomInfo = roomEnterBody.roomInfo;
		if (roomInfo == null)
		{
			Debug.LogError("RoomInfo is null !!");
		}
		string fixRoomPrivate = roomInfo.fixRoomPrivate;
		if (fixRoomPrivate == null)
		{
			Debug.LogError("fixRoomPrivate is null !!");
		}
		PveRoomPoker7Info pveRoomPoker7Info = JsonUtility.FromJson<PveRoomPoker7Info>(fixRoomPrivate);
		mCurBlindCount = pveRoomPoker7Info.blind;
		mCoinToCash = pveRoomPoker7Info.coinToCash;
		mCoinInCoin = pveRoomPoker7Info.callInCoin;
		mLogicSeq = pveRoomPoker7Info.gameStatus.logicSeq;
		CurPlayerInfo = pveRoomPoker7Info.gameStatus.nowPlayer;
		mUniqueId = pveRoomPoker7Info.gameStatus.gameUniqueId;
		mGameId = roomEnterBody.gameid;
		mRoomId = roomEnterBody.roomid;
		CurCard = CurPlayerInfo.holeCards;
		mCurChipsCount = CurPlayerInfo.totalJetton;
		if (CurPlayerInfo.allPacketJetton == 0)
		{
			mCurCashCount = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
		}
		else
		{
			mCurCashCount = CurPlayerInfo.allPacketJetton;
		}
		// Copies each mWinGet value into a new array rather than keeping the parsed one.
		CurJpGet = new int[pveRoomPoker7Info.gameStatus.mWinGet.Length];
		for (int i = 0; i < pveRoomPoker7Info.gameStatus.mWinGet.Length; i++)
		{
			CurJpGet[i] = pveRoomPoker7Info.gameStatus.mWinGet[i];
		}
		// CurBetLst keeps its previous contents when the seat has no bet list.
		if (pveRoomPoker7Info.gameStatus.nowPlayer.betLists != null)
		{
			CurBetLst = new int[pveRoomPoker7Info.gameStatus.nowPlayer.betLists.Length];
			for (int j = 0; j < CurBetLst.Length; j++)
			{
				CurBetLst[j] = pveRoomPoker7Info.gameStatus.nowPlayer.betLists[j];
			}
		}
		mStopWinButoon.gameObject.SetActive(false);
		mTishiText.gameObject.SetActive(false);
		mViewModeText.gameObject.SetActive(false);
		mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_INFO_ROOM) + " " + mRoomId;
		mPlayerNameText.text = CurPlayerInfo.playerNickName;
		mUniqueIdText.text = UIGame6Config.GetPeriodeStr(mUniqueId);
		if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
		{
			mCurGameState = GameState.Player;
			mGameChips.ShowCash();
		}
		else if (CurPlayerInfo.playerid == null)
		{
			mCurGameState = GameState.NoPlayer;
			mTishiText.gameObject.SetActive(true);
			mGameChips.HideCash();
		}
		else
		{
			mGameChips.HideCash();
			mCurGameState = GameState.Watcher;
			mViewModeText.gameObject.SetActive(true);
			ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_INFO_PALYING));
		}
		mCardPoker.Init(CurPlayerInfo.holeCards, false);
		mSprotPoker.Init(CurPlayerInfo.holeCards, false);
		mGameChips.Init(true);
		mGameChips.SetChipsInfo(pveRoomPoker7Info.gameStatus);
		mGameChips.SetTFBetValue(mCoinToCash.ToString());
		mUserBar.Init(mCurGameState, true);
		if (pveRoomPoker7Info.gameStatus.gameStatus == enGameState.enGameState_waitStart)
		{
			IsStart = false;
			PlayWaitAnimation();
			mGameChips.HideCash();
			mUserBar.ShowCoinButton(false, false, 1);
			mUserBar.ShowBetFoldButton(true);
			mUserBar.ShowFulButton(false);
		}
		else if (pveRoomPoker7Info.gameStatus.gameStatus == enGameState.enGameState_waitBet_1)
		{
			IsStart = true;
			mUserBar.ShowCoinButton(false, true, 2);
			mUserBar.ShowBetFoldButton(false, true, true);
			mUserBar.ShowFulButton(true);
			mCardPoker.ShowLogo(true);
			mSprotPoker.ShowLogo(true);
		}
		else if (pveRoomPoker7Info.gameStatus.gameStatus == enGameState.enGameState_CompareCard)
		{
			// A comparison in progress: cards and chip count come from the stored result, and
			// ProcessCompCardsRes is told to show the cards.
			CurCard = pveRoomPoker7Info.gameStatus.gameResult.cardList;
			mCurChipsCount = pveRoomPoker7Info.gameStatus.gameResult.nowPlayer.totalJetton;
			mUserBar.ShowCoinButton(false, false, 3);
			SC_SUBS_GAME_STATUS gameStatus = pveRoomPoker7Info.gameStatus;
			mGameChips.SetChipsCount(enGameState.enGameState_waitBet_3, false, gameStatus.nowPlayer.betLists);
			mGameChips.SetTFCrditValue(gameStatus.gameResult.nowPlayer.totalJetton, false);
			ProcessCompCardsRes(gameStatus.gameResult, true);
		}
		else if (pveRoomPoker7Info.gameStatus.gameStatus == enGameState.enGameState_CompareCard_2)
		{
			CurCard = pveRoomPoker7Info.gameStatus.gameResult.cardList;
			mCurChipsCount = pveRoomPoker7Info.gameStatus.gameResult.nowPlayer.totalJetton;
			mUserBar.ShowCoinButton(false, false, 3);
			SC_SUBS_GAME_STATUS gameStatus = pveRoomPoker7Info.gameStatus;
			mGameChips.SetChipsCount(enGameState.enGameState_waitBet_3, false, gameStatus.nowPlayer.betLists);
			mGameChips.SetTFCrditValue(gameStatus.gameResult.nowPlayer.totalJetton, false);
			ProcessSaveEvent(gameStatus.gameResult);
		}
		else
		{
			IsStart = true;
			mUserBar.ShowCoinButton(false, false, 3);
			mUserBar.ShowBFButton();
			mUserBar.ShowFulButton(false);
		}
		// The reconnect flag is cleared after the tip, so the next rebuild does not repeat it.
		if (roomEnterBody.isReconnect)
		{
			ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_REVERT_OVER));
			roomEnterBody.isReconnect = false;
		}
		// With an empty seat the full value comes from the game status; otherwise it comes from
		// the seat.
		if (CurPlayerInfo.playerid == null)
		{
			SetFulValue(pveRoomPoker7Info.gameStatus.fullSet);
		}
		else
		{
			SetFulValue(CurPlayerInfo.fullSet);
		}
	}

	/// <summary>
	/// Exit confirmation handler: always closes the box, and only on OK shows the network page and
	/// sends the back-to-lobby command. ProcessBackLobby closes that page when the server refuses.
	/// </summary>
	private void SendBackMsg(enBoxType eType)
	{
		UGUITools.Pop(UIGame6Config.S_GAME6_TISHIPAGE);
		if (eType == enBoxType.OK)
		{
			LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_SevenPage;
			LMMonoSingleton<GameManager>.GetInstance().gameID = mGameId;
			UGUITools.Push(UGUITools.S_NETWORKPAGE);
			CS_CMD_ROOM_BACKLOBBY backLobbyReq = new CS_CMD_ROOM_BACKLOBBY();
			backLobbyReq.cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY;
			string msg = JsonUtility.ToJson(backLobbyReq);
			NetworkManager.Send(msg);
		}
	}

	/// <summary>
	/// Outside the app id NORMAL_APP_LIVE_ID, or on the Windows player, it opens the regular bank
	/// page, vertical or not depending on IsBankRequireRule; otherwise it opens the Gartaro bank
	/// page. Each opens with the current room id.
	/// </summary>
	private void HandleCashierEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
		print("cashier button click");
		if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			GameObject bankObj = UGUITools.Push(UGUITools.S_BANKPAGE);
			if (null != bankObj)
			{
				if (LoginManager.IsBankRequireRule)
				{
					UIBankPageForVertical verticalBankPage = bankObj.GetComponent<UIBankPageForVertical>();
					if (null != verticalBankPage)
					{
						verticalBankPage.OpenBankPage(true, false, mRoomId);
					}
				}
				else
				{
					UIBankPage bankPage = bankObj.GetComponent<UIBankPage>();
					if (null != bankPage)
					{
						bankPage.OpenBankPage(true, false, mRoomId);
					}
				}
			}
		}
		else
		{
			GameObject gartaroBankObj = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO);
			if (null != gartaroBankObj)
			{
				UIBankGartaroPage gartaroBankPage = gartaroBankObj.GetComponent<UIBankGartaroPage>();
				if (null != gartaroBankPage)
				{
					gartaroBankPage.OpenBankPage(true, false, mRoomId);
				}
			}
		}
	}

	/// <summary>
	/// Records this game in GameManager before asking, so the return to lobby knows which game it
	/// came from.
	/// </summary>
	private void ShowTuiChuBox()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
		LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_SevenPage;
		LMMonoSingleton<GameManager>.GetInstance().gameID = mGameId;
		ShowTishiPage(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ESCAPE_TABLE), SendBackMsg);
	}

	private void ShowTishiPage(enMessageBoxType type, string title, string content, HandleMessageBoxDelegate delage)
	{
		GameObject tishiObj = UGUITools.Push(UIGame6Config.S_GAME6_TISHIPAGE);
		UIGame6TishiPage tishiPage = tishiObj.GetComponent<UIGame6TishiPage>();
		if (tishiPage)
		{
			tishiPage.OpenMessageBox(type, title, content, delage);
		}
	}

	private void ShowRulerPage()
	{
		UGUITools.Push(UIGame6Config.S_GAME6_RULERPAGE);
	}

	/// <summary>
	/// Flips between the two views and sets the button icon to the other mode. The icon is the
	/// second Image found under the button, in the order GetComponentsInChildren returns them.
	/// </summary>
	private void ChangeSportMode()
	{
		if (CurGameType == enGameType.CARD)
		{
			mSprotPokerRoot.SetActive(true);
			mCardPokerRoot.SetActive(false);
			mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
			CurGameType = enGameType.SPROT;
		}
		else if (CurGameType == enGameType.SPROT)
		{
			mSprotPokerRoot.SetActive(false);
			mCardPokerRoot.SetActive(true);
			mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
			CurGameType = enGameType.CARD;
		}
	}

	/// <summary>
	/// Toggles win-effect sound: muting also unpauses background music if a clip is playing, and
	/// unmuting pauses it again. ControllerSoundAtUpdate then keeps the music consistent each
	/// frame.
	/// </summary>
	private void HandleBGEffertControllerButtonClick()
	{
		if (IsPlayBGEffectSound)
		{
			IsPlayBGEffectSound = false;
			mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
			mEffectAudioSource.mute = true;
			if (mEffectAudioSource.isPlaying)
			{
				LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
			}
		}
		else
		{
			IsPlayBGEffectSound = true;
			mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
			mEffectAudioSource.mute = false;
			if (mEffectAudioSource.isPlaying)
			{
				LMMonoSingleton<SoundManager>.GetInstance().PauseBG();
			}
		}
	}

	/// <summary>
	/// Background music is paused only when effects are enabled, so a muted clip does not silence
	/// the music.
	/// </summary>
	private void PlayEffectSound(AudioClip effectClip)
	{
		if (IsPlayBGEffectSound)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PauseBG();
		}
		mEffectAudioSource.clip = effectClip;
		mEffectAudioSource.Play();
	}

	private void StopEffectSound()
	{
		LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
		mEffectAudioSource.Stop();
		mEffectAudioSource.clip = null;
	}

	/// <summary>
	/// Runs every frame: with effects enabled, background music stays paused while a clip plays and
	/// resumes once it stops; with effects disabled, the music is always resumed.
	/// </summary>
	private void ControllerSoundAtUpdate()
	{
		if (mEffectAudioSource == null)
		{
			return;
		}
		if (IsPlayBGEffectSound)
		{
			if (mEffectAudioSource.isPlaying)
			{
				if (LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying())
				{
					LMMonoSingleton<SoundManager>.GetInstance().PauseBG();
				}
			}
			else if (!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying())
			{
				LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
			}
		}
		else if (!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying())
		{
			LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
		}
	}

	private void HandleUpdateRoomDataEvent(int iEventID, object args)
	{
		Debug.Log("==========HandleUpdateRoomDataEvent=========");
		UpdateRoom();
	}

	/// <summary>
	/// Two passes. The first checks the message's logicSeq for the listed commands and returns if a
	/// restore was requested, so stale messages are not drawn; commands not listed there skip the
	/// check. The second dispatches to the matching Process handler.
	/// </summary>
	private void HandleGameMessageEvent(int iEventID, object args)
	{
		Game6_EventArgs_GameMsg game6_EventArgs_GameMsg = (Game6_EventArgs_GameMsg)args;
		bool needRevert = false;
		switch (game6_EventArgs_GameMsg.iCmd)
		{
		case 1:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mCallIn.logicSeq);
			break;
		case 3:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mSendFull.logicSeq);
			break;
		case (int)Poker7Proto.command.SUBS_SEND_BET:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mSendBet.logicSeq);
			break;
		case (int)Poker7Proto.command.SUBS_SEND_HAND_CARD:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mSendHandCard.logicSeq);
			break;
		case (int)Poker7Proto.command.SUBS_COMP_CARDS_RES:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mCompCardsRes.logicSeq);
			break;
		case (int)Poker7Proto.command.SUBS_GAME_START:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mGameStart.logicSeq);
			break;
		case 10:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mGameStatus.logicSeq);
			break;
		case (int)Poker7Proto.command.SUBS_COMP_CARDS_SAVE:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mCompCardsRes2.logicSeq);
			break;
		case (int)Poker7Proto.command.SUBS_REFRESH_BALANCE:
			needRevert = ProcessNeedRevertGame(game6_EventArgs_GameMsg.mRefreshBalance.logicSeq);
			break;
		}
		if (needRevert)
		{
			return;
		}
		switch (game6_EventArgs_GameMsg.iCmd)
		{
		case 1:
			ProcessCallInChips(game6_EventArgs_GameMsg.mCallIn);
			break;
		case 2:
			ProcessCallInChips(game6_EventArgs_GameMsg.mCallIn);
			break;
		case 3:
			ProcessSetFull(game6_EventArgs_GameMsg.mSendFull);
			break;
		case (int)Poker7Proto.command.SUBS_SEND_BET:
			ProcessBet(game6_EventArgs_GameMsg.mSendBet);
			break;
		case (int)Poker7Proto.command.SUBS_SEND_BET_FOLD:
			ProcessBet(game6_EventArgs_GameMsg.mSendBet);
			break;
		case (int)Poker7Proto.command.SUBS_SEND_HAND_CARD:
			ProcessSendCard(game6_EventArgs_GameMsg.mSendHandCard);
			break;
		case (int)Poker7Proto.command.SUBS_COMP_CARDS_RES:
			ProcessCompCardsRes(game6_EventArgs_GameMsg.mCompCardsRes);
			break;
		case (int)Poker7Proto.command.SUBS_GAME_START:
			ProcessGameStart(game6_EventArgs_GameMsg.mGameStart);
			break;
		case (int)Poker7Proto.command.SUBS_ROOM_BACKLOBBY:
			ProcessBackLobby(game6_EventArgs_GameMsg.mBackLobby);
			break;
		case (int)Poker7Proto.command.SUBS_COMP_CARDS_SAVE:
			ProcessSaveEvent(game6_EventArgs_GameMsg.mCompCardsRes2);
			break;
		case (int)Poker7Proto.command.SUBS_REFRESH_BALANCE:
			ProcessRefeshBanlace(game6_EventArgs_GameMsg.mRefreshBalance);
			break;
		}
	}

	/// <summary>
	/// A nowCoin of 0 plays the take-out sound; a non-zero value during an open round brings back
	/// the bet/fold buttons. Both chip and cash counts are then replaced by the server values.
	/// </summary>
	private void ProcessCallInChips(SC_SUBS_CALL_IN callIn)
	{
		if (callIn.nowCoin == 0L)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CHIPS_TAKEOUT));
		}
		else if (IsStart)
		{
			mUserBar.ShowBFButton();
		}
		UGUITools.Pop(UGUITools.S_NETWORKPAGE);
		mCurChipsCount = callIn.nowCoin;
		mCurCashCount = callIn.allPacketJetton;
		mGameChips.SetTFCrditValue(callIn.nowCoin);
		mGameChips.SetCash(callIn.allPacketJetton);
	}

	private void ProcessSetFull(SC_SUBS_SET_FULL setFul)
	{
		UGUITools.Pop(UGUITools.S_NETWORKPAGE);
		UGUITools.Pop(UIGame6Config.S_GAME6_EDITFULPAGE);
		SetFulValue(setFul.card);
	}

	/// <summary>
	/// Any bet reply resets animations and chips and ends the round. Only betType 5 carries new
	/// balances, chip counts and prize values to display.
	/// </summary>
	private void ProcessBet(SC_SUBS_SEND_BET bet)
	{
		CurBetLst = new int[bet.betLists.Length];
		for (int i = 0; i < CurBetLst.Length; i++)
		{
			CurBetLst[i] = bet.betLists[i];
		}
		StopAnimation();
		mCardPoker.StopCardAnimator();
		mSprotPoker.StopCardAnimator();
		mGameChips.Init();
		IsStart = false;
		UGUITools.Pop(UGUITools.S_NETWORKPAGE);
		if (bet.betType == 5)
		{
			mCurChipsCount = bet.totalJetton;
			mCurCashCount = bet.allPacketJetton;
			mGameChips.SetTFCrditValue(bet.totalJetton);
			mGameChips.SetCash(bet.allPacketJetton, false);
			mGameChips.SetChipsCount((enGameState)bet.mGameState, true, bet.betLists);
			mGameChips.SetChipsPrize(bet.murniWinGet);
		}
	}

	/// <summary>
	/// Starts a new hand: closes dialogs, re-derives Player or Watcher from the seat id, and plays
	/// the deal animation at speed 6.5 on the cards received.
	/// </summary>
	private void ProcessSendCard(SC_SUBS_SEND_HAND_CARD cards)
	{
		StopAnimation();
		mCardPoker.StopCardAnimator();
		mSprotPoker.StopCardAnimator();
		PopAllPage();
		IsCountWin = false;
		mTishiText.gameObject.SetActive(false);
		CurCard = cards.cardList;
		if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
		{
			mCurGameState = GameState.Player;
		}
		else
		{
			mCurGameState = GameState.Watcher;
		}
		IsStart = true;
		ShowCardAnimation(6.5f, cards.cardList);
		mUserBar.ShowFulButton(false);
	}

	/// <summary>
	/// Resets both views to CurCard, then hands the result to mGameResulet, which calls the win
	/// callbacks set in MyStart. winSum adds jackpot, murni, normal, full and shadow wins; when it
	/// is 0 or less, IsCountWin is set.
	/// </summary>
	private void ProcessCompCardsRes(SC_SUBS_COMP_CARDS_RES res, bool isShowCard = false)
	{
		StopAnimation();
		PopAllPage();
		mUserBar.ShowFulButton(false);
		IsStart = false;
		long winSum = res.nowPlayer.jpWin + res.nowPlayer.murniWin + res.nowPlayer.winJetton + res.nowPlayer.fullWin + res.nowPlayer.shadowWin;
		mCurChipsCount = res.nowPlayer.totalJetton;
		IsCountWin = false;
		mCardPoker.Init(CurCard, false);
		mSprotPoker.Init(CurCard, false);
		mGameChips.Init();
		mUserBar.ShowBetFoldButton(false, false, false, false);
		if (winSum <= 0)
		{
			IsCountWin = true;
			mUserBar.ShowBetFoldButton(false, false, false, false);
		}
		mGameResulet.SetResultData(res, this, isShowCard);
	}

	/// <summary>
	/// Replaces the seat data and game id, then branches on status: waiting shows the idle
	/// animation with zero credit, first bet opens the round, and anything else rebuilds from
	/// stored room data.
	/// </summary>
	private void ProcessGameStart(SC_SUBS_GAME_START start)
	{
		CurPlayerInfo = start.nowPlayer;
		mCurChipsCount = start.nowPlayer.totalJetton;
		mUniqueId = start.gameUniqueId;
		mGameChips.SetChipsPrize(start.murniWinGet);
		if (start.gameStatus == enGameState.enGameState_waitStart)
		{
			HandleGameWaite();
			mGameChips.SetTFCrditValue(0L, false);
		}
		else if (start.gameStatus == enGameState.enGameState_waitBet_1)
		{
			IsStart = true;
			HandleGameStart();
		}
		else
		{
			IsStart = true;
			CurPlayerInfo = start.nowPlayer;
			UpdateRoom();
		}
	}

	/// <summary>
	/// A refused request closes the network page and shows the reason. A success is acted on only
	/// when the leaving player is the local account; it updates the coin, and from the game state
	/// moves to home with the reason text and restores orientation.
	/// </summary>
	private void ProcessBackLobby(SC_SUBS_ROOM_BACKLOBBY backLobby)
	{
		if (!backLobby.result)
		{
			UGUITools.Pop(UGUITools.S_NETWORKPAGE);
			GameManager.ShowReasonType(backLobby.reason, GameManager.enMessageType.enType_Tip);
		}
		else
		{
			if (!(backLobby.levelPlayerId == LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id))
			{
				return;
			}
			if (backLobby.jetton > -999999999)
			{
				LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(backLobby.jetton);
			}
			if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
			{
				com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
				LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = string.Empty;
				LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(backLobby.reason);
				Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo + ":");
				if (LoginManager.IsVerticalMode)
				{
					if (LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen)
					{
						if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
						{
							Screen.orientation = ScreenOrientation.LandscapeLeft;
						}
					}
					else
					{
						Screen.orientation = ScreenOrientation.Portrait;
					}
				}
			}
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_GAME_OUT));
		}
	}

	/// <summary>
	/// On a reconnect whose non-zero sequence equals the local one, the table already matches the
	/// server, so the rebuild is skipped; otherwise the room is rebuilt.
	/// </summary>
	private void HandleRoomRevertEvent(int iEventId, object args)
	{
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if (roomEnterBody == null)
		{
			return;
		}
		if (roomEnterBody.isReconnect)
		{
			FixRoomInfo roomInfo = roomEnterBody.roomInfo;
			PveRoomPoker7Info pveRoomPoker7Info = JsonUtility.FromJson<PveRoomPoker7Info>(roomInfo.fixRoomPrivate);
			if (pveRoomPoker7Info.gameStatus.logicSeq != 0 && pveRoomPoker7Info.gameStatus.logicSeq == mLogicSeq)
			{
				return;
			}
		}
		UpdateRoom();
	}

	private void ProcessRefeshBanlace(SC_SUBS_REFRESH_BALANCE refb)
	{
		UGUITools.Pop(UGUITools.S_WAITPAGE);
		mCurCashCount = refb.allPacketJetton;
		mGameChips.SetCash(refb.allPacketJetton, false);
	}

	/// <summary>
	/// Draws a saved result without mGameResulet. It adds winSum to the local chip count, marks the
	/// win as counting, highlights the key cards, sets each win panel that is above zero, then
	/// plays the end sequence in IEEndWin. Only the seated player gets the stop-win button.
	/// </summary>
	private void ProcessSaveEvent(SC_SUBS_COMP_CARDS_RES res)
	{
		if (mCurGameState == GameState.Player)
		{
			mStopWinButoon.gameObject.SetActive(true);
		}
		StopAnimation();
		PopAllPage();
		LMMonoSingleton<SoundManager>.GetInstance().StopSound();
		mUserBar.ShowFulButton(false);
		IsStart = false;
		long winSum = res.nowPlayer.jpWin + res.nowPlayer.murniWin + res.nowPlayer.winJetton + res.nowPlayer.fullWin + res.nowPlayer.shadowWin;
		mCurChipsCount += winSum;
		IsCountWin = true;
		mGameChips.Init();
		mGameChips.SetChipsCount(enGameState.enGameState_sendCard_4, false, CurBetLst);
		mUserBar.Init(GameState.Watcher, false);
		mCardPoker.StopCardAnimator();
		mSprotPoker.StopCardAnimator();
		mCardPoker.ShowLastThreeCard(false);
		mSprotPoker.ShowLastThreeCard(false);
		SetSelectCard(res.ShowKeyCard);
		mUserBar.ShowBetFoldButton(false, false);
		if (res.nowPlayer.jpWin > 0)
		{
			mGameChips.SetJappyValue(10 - res.cardType);
		}
		if (res.nowPlayer.shadowWin > 0)
		{
			mGameChips.SetShadowBonusValue(res.nowPlayer.shadowWin);
		}
		if (res.nowPlayer.murniWin > 0)
		{
			mGameChips.SetMurinWin(res.nowPlayer.murniWin, res.cardType, res.nowPlayer.winJetton);
		}
		if (res.nowPlayer.winJetton > 0)
		{
			mGameChips.SetValueRed(10 - res.cardType, res.nowPlayer.winJetton);
		}
		LMMonoSingleton<SoundManager>.GetInstance().StopSound();
		PlayWinSound(winSum);
		EndWinCor = StartCoroutine(IEEndWin(res));
	}

	/// <summary>
	/// Totals above 100000 use the big-win sound; everything else, including 0, uses the normal
	/// one.
	/// </summary>
	private void PlayWinSound(long value)
	{
		bool isBigWin = value > 100000;
		if (isBigWin)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_GAME_WIN_BIG));
		}
		else
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_GAME_WIN));
		}
	}

	/// <summary>
	/// Plays the end animations in order: jackpot, full, murni, shadow, then normal win, each
	/// waiting as long as mGameChips says. A jackpot folds winJetton into its amount and zeroes it,
	/// so the later normal-win stage is skipped. cardType 0 is stored back into res as 1.
	/// </summary>
	private IEnumerator IEEndWin(SC_SUBS_COMP_CARDS_RES res)
	{
		if (res.nowPlayer.jpWin > 0)
		{
			print("jppy win");
			res.cardType = ((res.cardType == 0) ? 1 : res.cardType);
			UIGame6Chips.enJoppyType end = (UIGame6Chips.enJoppyType)(10 - res.cardType);
			UIGame6Chips.enJoppyType enJoppyType = (UIGame6Chips.enJoppyType)(10 - res.jPCardType);
			float waitTime = mGameChips.EndJappyWin(end, enJoppyType, res.nowPlayer.jpWin + res.nowPlayer.winJetton);
			res.nowPlayer.winJetton = 0L;
			yield return new WaitForSeconds(waitTime);
		}
		if (res.nowPlayer.fullWin > 0)
		{
			mCardPoker.ShowFulWin();
			mSprotPoker.ShowFulWin();
			float waitTime = mGameChips.EndFullWIn(res.nowPlayer.fullWin);
			yield return new WaitForSeconds(waitTime);
		}
		if (res.nowPlayer.murniWin > 0)
		{
			mCardPoker.ShowWinImg();
			mSprotPoker.ShowWinImg();
			float waitTime = mGameChips.EndMurinWin(res.nowPlayer.murniWin, res.cardType, res.nowPlayer.winJetton);
			yield return new WaitForSeconds(waitTime);
		}
		if (res.nowPlayer.shadowWin > 0)
		{
			float waitTime = mGameChips.EndShadowWin(res.nowPlayer.shadowWin);
			yield return new WaitForSeconds(waitTime);
		}
		if (res.nowPlayer.winJetton > 0)
		{
			float waiteTime = mGameChips.EndOnlyWin(res.nowPlayer.winJetton, res.cardType);
			yield return new WaitForSeconds(waiteTime);
		}
		yield return null;
	}

	/// <summary>
	/// Accepts a sequence equal to the local one or up to two ahead. For example, with mLogicSeq 5,
	/// values 5, 6 and 7 pass and become the new local value, while 8 or 4 set it to -1, push back
	/// the heartbeat by 2 s and request a restore. At -1, only -1, 0 and 1 pass.
	/// </summary>
	private bool ProcessNeedRevertGame(int iLogicSeq)
	{
		Debug.LogError("ISEQ:" + iLogicSeq + ":" + mLogicSeq);
		if (mLogicSeq != iLogicSeq && mLogicSeq != iLogicSeq - 1 && mLogicSeq != iLogicSeq - 2)
		{
			Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
			mLogicSeq = -1;
			NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
			NetworkManager.SendRevertGame();
			return true;
		}
		mLogicSeq = iLogicSeq;
		return false;
	}

	/// <summary>
	/// Counts the player's own action ahead of the reply, so the reply's sequence stays within the
	/// two-step window, and sends the heartbeat at once.
	/// </summary>
	private void AfterPlayerClick()
	{
		mUserBar.HideBFButton();
		mLogicSeq++;
		NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup);
	}
}
