/*
 * Drives the table screen of a six-seat banker game. Room events from GlobalEventNotify feed the
 * UIGame11Player seat views, and game messages pass through a logic-sequence check before their
 * handlers update bets, countdowns, card reveals and results. MyStart subscribes first and then
 * builds the table from LobbyManager's room-enter body through UpdateRoomInfo, which can also
 * restore a round already in progress. Fields such as index, myChair, isPlay and gameState are
 * shared between the message handlers, the per-frame timers in Update and delayed coroutines.
 * StopAllCoroutines at round start and on room refresh cancels any reveal still pending. The
 * stand-up, repeat-bet and back-to-lobby buttons only send requests, and their on/off look changes
 * when the server's reply for the local chair arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using GameBD;
using SAKONGProto;
using betSure = AduQProto.betSure;
using enGameState = DaduProto.enGameState;
using enHistoryWinShortType = DaduProto.enHistoryWinShortType;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Many widgets come in pairs, a plain one and a _v one. The code writes both with the same data,
/// and for the peek view it picks one by the rotation of renRoom.
/// </summary>
public class UIGame11Root : MonoBehaviour
{
	[SerializeField]
	private Text roomNum;

	[SerializeField]
	private Text minStakes;

	[SerializeField]
	private Text maxStakes;

	[SerializeField]
	private Text roomNum_v;

	[SerializeField]
	private Text minStakes_v;

	[SerializeField]
	private Text maxStakes_v;

	[SerializeField]
	private Text pGameNum;

	[SerializeField]
	private Text myStakes;

	[SerializeField]
	private Button renRoom;

	[SerializeField]
	private Button rules;

	[SerializeField]
	private Button history;

	[SerializeField]
	private Button history_v;

	[SerializeField]
	private Button standUp;

	[SerializeField]
	private Button sameGame;

	/// <summary>
	/// History badges, picked by RefresHis: 0 for a round not played, 1 for banker-and-player win,
	/// 2 for banker win, 3 for player win.
	/// </summary>
	[SerializeField]
	private Sprite[] hisRecord;

	/// <summary>
	/// Digit sprites 0 to 9 for the betting countdown; TimeDown uses redTimeCD instead once the
	/// count is 3 or less.
	/// </summary>
	[SerializeField]
	private Sprite[] times;

	/// <summary>
	/// Seat views. ProcessPlayerLayout copies this array into curTableS, and several loops index
	/// seats 0 to 5 directly, so at least six entries are needed.
	/// </summary>
	[SerializeField]
	private UIGame11Player[] tab9;

	/// <summary>
	/// Tip images picked by ShowTipText: 0 is the default, 1 is used when a lone player could be
	/// banker, 2 is shown after betting stops while a banker exists.
	/// </summary>
	[SerializeField]
	private Sprite[] Tips;

	[SerializeField]
	private GameObject timePg;

	/// <summary>
	/// Button looks: 0 for a disabled button, 1 for a toggle that is off, 2 for a toggle that is
	/// on.
	/// </summary>
	[SerializeField]
	private Sprite[] btnDelay;

	[SerializeField]
	private GameObject contentHis;

	[SerializeField]
	private GameObject contentHis_v;

	[SerializeField]
	private GameObject ImgWin;

	[SerializeField]
	private GameObject TipsImg;

	[SerializeField]
	private GameObject tipsPage;

	[SerializeField]
	private GameObject TipsTime;

	[SerializeField]
	private GameObject CuoPai;

	[SerializeField]
	private GameObject CuoPai_v;

	[SerializeField]
	private GameObject mask;

	/// <summary>
	/// Digit sprites 0 to 9 for the dealing countdown drawn by CDDown.
	/// </summary>
	[SerializeField]
	private Sprite[] CD;

	[SerializeField]
	public Sprite[] redTimeCD;

	[SerializeField]
	private Image TimeCD;

	[SerializeField]
	private Button ShowCard;

	[SerializeField]
	private Sprite[] See;

	/// <summary>
	/// Card faces in four blocks of 13; GetPokerSprite maps server card ids onto indexes 0 to 51.
	/// </summary>
	[SerializeField]
	private Sprite[] poker;

	[SerializeField]
	private UIBandarLiveStream m_LiveStream;

	[SerializeField]
	public GameObject mHistoryObj;

	[SerializeField]
	private UIGameWhirlManager mWhirlMgScp;

	[SerializeField]
	private Button SHSwitch;

	/// <summary>
	/// Last accepted server logic sequence. ProcessNeedRevertGame sets it to -1 after asking for a
	/// revert, and UpdateRoomInfo reloads it from the room snapshot.
	/// </summary>
	private int mLogicSeq;

	private bool isShu;

	/// <summary>
	/// When true, the local player's third card is shown in the peek view during the reveal; the
	/// ShowCard button toggles it.
	/// </summary>
	private bool cardDis = true;

	/// <summary>
	/// Chair indexes currently occupied, with no duplicates; used for sit-button visibility and the
	/// banker checks.
	/// </summary>
	private List<int> tablePeople = new List<int>();

	/// <summary>
	/// Chairs whose bet was already drawn in this betting phase, so the stop-bet handler redraws
	/// them with the extra false flag; cleared at stop bet.
	/// </summary>
	private List<int> betPeople = new List<int>();

	private UIGame11Player[] curTableS;

	/// <summary>
	/// Remaining seconds, shared by both countdowns: TimeDown (betting) and CDDown (dealing) read
	/// and decrement the same value, and each resets it to 9 when it drops below zero.
	/// </summary>
	public int index = 9;

	/// <summary>
	/// While true, TimeDown runs the betting countdown each frame.
	/// </summary>
	private bool gameStar;

	/// <summary>
	/// Seconds gathered since the last betting-countdown tick.
	/// </summary>
	private float time;

	/// <summary>
	/// Chip amount taken from the latest sit-down, the local seat on room entry, or the local
	/// result row.
	/// </summary>
	private long tableMoney;

	/// <summary>
	/// Local player's chair index, or -1 when not seated.
	/// </summary>
	private int myChair = -1;

	/// <summary>
	/// Repeat-bet flag. When it is set, ProcessGameStart does not open the stake page for the local
	/// player.
	/// </summary>
	private bool sameGameBet;

	private bool breakRoom;

	private int minCoin;

	private int maxCoin;

	/// <summary>
	/// Table chips a seat needs to count as banker-capable (bandarBuyIn); read by ShowTipFont and
	/// BandarEngh and passed to the take-coin page.
	/// </summary>
	private int banderBuy;

	/// <summary>
	/// Chair of this round's banker from the game-start or status message, or -1 when there is
	/// none.
	/// </summary>
	private int bandarId = -1;

	/// <summary>
	/// The local player's three card values, stored during the reveal so ShowEndCard can animate
	/// them.
	/// </summary>
	private int[] myNum = new int[3];

	private int roomId1;

	/// <summary>
	/// Room capacity from roomInfo.maxmember; seat layout still uses six views.
	/// </summary>
	private int curMaxTable;

	private bool isSite;

	private bool isPlay;

	/// <summary>
	/// Set once ShowTipFont sees two or more players with a banker-capable seat; BandarEngh returns
	/// false while it is set.
	/// </summary>
	private bool roomPlya;

	/// <summary>
	/// While true, CDDown runs the dealing countdown.
	/// </summary>
	private bool tipsCD;

	/// <summary>
	/// Tracks the Escape key for a seated player: the first press sends stand-up, the next sends
	/// back-to-lobby, then it alternates.
	/// </summary>
	private bool btnState;

	private enGameState gameState;

	private static UIGame11Root _instance;

	/// <summary>
	/// Seconds gathered since the last dealing-countdown tick.
	/// </summary>
	private float timeCD;

	/// <summary>
	/// Update does nothing until MyStart sets this, so no timer or key runs before the room data is
	/// laid out.
	/// </summary>
	private bool canDoUpdate;

	private float canRotateScreenTime;

	/// <summary>
	/// Scratch list ShowNum uses to build one seat's three values.
	/// </summary>
	private List<int> sieveNums = new List<int>();

	/// <summary>
	/// Returns the instance stored by the latest Awake, or null before any Awake has run.
	/// </summary>
	public static UIGame11Root GetInstance()
	{
		return _instance;
	}

	private void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Must run after Awake. It subscribes before UpdateRoomInfo so that room and game events
	/// arriving during the first layout are not missed, then draws the lobby button in its off
	/// look.
	/// </summary>
	public void MyStart()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_BG));
		LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_WelmeTor;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
		m_LiveStream.MyStart();
		UpdateRoomInfo();
		renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
		// Grey text colour paired with sprite 1, the off look used for every toggle button here.
		renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
		canDoUpdate = true;
		canRotateScreenTime = Time.time + 0.5f;
	}

	/// <summary>
	/// Per frame: advances both countdowns, handles Escape and the Q/W orientation keys, and keeps
	/// the open peek view matching the screen rotation.
	/// </summary>
	private void Update()
	{
		if (!canDoUpdate)
		{
			return;
		}
		TimeDown();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// A seated player first asks to stand up and then, on a second Escape, to leave; a
			// spectator asks to leave at once.
			if (isSite)
			{
				if (!btnState)
				{
					StandUp();
					btnState = true;
				}
				else
				{
					HandleBackRoomEvent();
					btnState = false;
				}
			}
			else
			{
				HandleBackRoomEvent();
			}
		}
		// The Q and W keys change orientation directly without touching isShu, so the next
		// OnClickHS may request the orientation already shown.
		if (Input.GetKeyDown(KeyCode.Q))
		{
			mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen);
		}
		if (Input.GetKeyDown(KeyCode.W))
		{
			mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen);
		}
		CDDown();
		// Runs only while a peek view is open: the rotation of renRoom about z shows the
		// orientation, below 45 degrees for the plain view and from 45 degrees for the _v view.
		if (CuoPai.activeSelf || CuoPai_v.activeSelf)
		{
			if (renRoom.transform.rotation.eulerAngles.z < 45f)
			{
				CuoPai.SetActive(value: true);
				CuoPai_v.SetActive(value: false);
			}
			else if (renRoom.transform.rotation.eulerAngles.z >= 45f)
			{
				CuoPai_v.SetActive(value: true);
				CuoPai.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Shows the local seat's cards face up and animates the values stored in myNum; does nothing
	/// when not seated.
	/// </summary>
	public void ShowEndCard()
	{
		if (myChair != -1)
		{
			curTableS[myChair].ShowCard(2);
			curTableS[myChair].ShowSieveAni(myNum);
		}
	}

	/// <summary>
	/// Dealing countdown: draws index as one or two digit sprites, ticks it down once per gathered
	/// second, and hides TipsTime when it goes below zero.
	/// </summary>
	private void CDDown()
	{
		if (tipsCD)
		{
			timeCD += Time.deltaTime;
			// Two digits: for 12 the main image shows CD[1] and child ImCD1 shows CD[2], and the
			// group shifts to x 13; a single digit hides ImCD1 and sits at x 24.
			if (index >= 10)
			{
				TimeCD.sprite = CD[index / 10];
				TimeCD.transform.Find("ImCD1").gameObject.SetActive(value: true);
				TimeCD.transform.Find("ImCD1").GetComponent<Image>().sprite = CD[index % 10];
				TimeCD.transform.localPosition = new Vector3(13f, 2.5f, 0f);
			}
			else
			{
				TimeCD.transform.Find("ImCD1").gameObject.SetActive(value: false);
				TimeCD.sprite = CD[index];
				TimeCD.transform.localPosition = new Vector3(24f, 2.5f, 0f);
			}
			if (timeCD >= 1f)
			{
				timeCD = 0f;
				index--;
			}
			if (index < 0)
			{
				tipsCD = false;
				index = 9;
				TipsTime.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Betting countdown: redraws the digits from index every frame, ticks once per gathered
	/// second, and ends the countdown when index goes below zero.
	/// </summary>
	private void TimeDown()
	{
		if (gameStar)
		{
			time += Time.deltaTime;
			// The units digit uses red sprites at 3 or less; at 15 the units image gets times[5],
			// Img1 gets times[1], and the units image moves to x 22.5 to make room.
			if (index <= 3)
			{
				timePg.transform.Find("Img").GetComponent<Image>().sprite = redTimeCD[index % 10];
			}
			else
			{
				timePg.transform.Find("Img").GetComponent<Image>().sprite = times[index % 10];
			}
			if (index >= 10)
			{
				timePg.transform.Find("Img1").gameObject.SetActive(value: true);
				timePg.transform.Find("Img1").GetComponent<Image>().sprite = times[index / 10];
				timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(22.5f, -4.5f);
			}
			else
			{
				timePg.transform.Find("Img1").gameObject.SetActive(value: false);
				timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -4.5f);
			}
			// Compares with more than 1 s, so a tick happens on the first frame past one second
			// and the extra fraction is discarded; the tick sound plays for the new values 3 down
			// to 0.
			if (time > 1f)
			{
				time = 0f;
				Debug.Log("当前倒计时为" + index);
				index--;
				if (index <= 3 && index >= 0)
				{
					LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_TIME));
				}
			}
			if (index < 0)
			{
				gameStar = false;
				index = 9;
			}
		}
	}

	/// <summary>
	/// Adds click listeners each time the object is enabled; OnDisable removes the same delegates,
	/// so enable and disable cycles do not stack handlers.
	/// </summary>
	private void OnEnable()
	{
		renRoom.onClick.AddListener(HandleBackRoomEvent);
		rules.onClick.AddListener(OpenRules);
		history.onClick.AddListener(OpenHistory);
		history_v.onClick.AddListener(OpenHistory);
		sameGame.onClick.AddListener(SameGame);
		standUp.onClick.AddListener(StandUp);
		ShowCard.onClick.AddListener(ShowCardDomino);
		SHSwitch.onClick.AddListener(OnClickHS);
	}

	private void OnDisable()
	{
		renRoom.onClick.RemoveListener(HandleBackRoomEvent);
		rules.onClick.RemoveListener(OpenRules);
		history.onClick.RemoveListener(OpenHistory);
		history_v.onClick.RemoveListener(OpenHistory);
		sameGame.onClick.RemoveListener(SameGame);
		standUp.onClick.RemoveListener(StandUp);
		ShowCard.onClick.RemoveListener(ShowCardDomino);
		SHSwitch.onClick.RemoveListener(OnClickHS);
	}

	/// <summary>
	/// Unsubscribes only if GetInstanceWithoutCreate reports an existing notifier, so teardown does
	/// not request a new one.
	/// </summary>
	private void OnDestroy()
	{
		renRoom = null;
		rules = null;
		history = null;
		history_v = null;
		m_LiveStream = null;
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
		}
	}

	/// <summary>
	/// Handles a seat being vacated after the sequence check: removes the chair from tablePeople,
	/// resets that seat, and when the seat held the local account name, clears myChair and switches
	/// the buttons to spectator mode.
	/// </summary>
	private void HandleUpdateStandUpEvent(int iEventID, object args)
	{
		Debug.Log(" ========================== BandarDAdu UpdataSit ==========================");
		int masterChairIDReal = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
		EventArgs_StandUp standUpArgs = (EventArgs_StandUp)args;
		if (!ProcessNeedRevertGame(standUpArgs.standUpInfo.logicSeq))
		{
			// This local index is the chair that stood up; it hides the countdown field of the
			// same name inside this method.
			int index = standUpArgs.iChairID;
			AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
			curTableS[index].ShowWait(show: false);
			if (tablePeople.Contains(index))
			{
				tablePeople.Remove(index);
			}
			Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前站起来的座位号为" + index);
			// The local player is recognised by comparing the account name with the name stored on
			// the seat, before InitChair clears it.
			if (accountBaseInfo.name == curTableS[index].mName)
			{
				Debug.Log("我站起来了++++++++++++++++++++");
				myChair = -1;
				Debug.Log("当前我的钱为" + accountBaseInfo.coin);
				Debug.Log("当前桌子上的钱为" + tableMoney);
				myStakes.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin);
				UpdateSitBtn(sit: false);
				isSite = false;
			}
			else
			{
				Debug.Log("别人站起来了++++++++++++++++++++");
			}
			Debug.Log("座位号为" + index);
			// Resetting with an empty room id clears the seat, which ShowTipFont then counts as
			// having no chips.
			curTableS[index].InitChair(string.Empty, index);
			UpdateSiteState(isSite);
			ShowTipFont();
			// A positive numeric reason sent for LobbyManager's master chair is used as a
			// localisation key and shown as a tip; an empty or missing reason skips this.
			if (standUpArgs.standUpInfo.reason != null && standUpArgs.standUpInfo.reason.Length > 0 && standUpArgs.standUpInfo.chair == masterChairIDReal && int.Parse(standUpArgs.standUpInfo.reason) > 0)
			{
				Debug.Log("坐不下去的原因" + standUpArgs.standUpInfo.reason);
				ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)int.Parse(standUpArgs.standUpInfo.reason)));
			}
		}
	}

	public void ShowTips(string strMsg)
	{
		if (tipsPage != null)
		{
			tipsPage.GetComponent<UIGameBDPrompt>().Show(strMsg);
		}
	}

	/// <summary>
	/// Any room data change triggers a full rebuild through UpdateRoomInfo.
	/// </summary>
	private void HandleUpdateRoomDataEvent(int iEventID, object args)
	{
		UpdateRoomInfo();
	}

	/// <summary>
	/// Two passes: the first switch runs the sequence check for the message's command, and only if
	/// no revert was requested does the second switch call the handler. Commands outside both
	/// switches leave needRevert false and are ignored.
	/// </summary>
	private void HandleGameMessageEvent(int iEventID, object args)
	{
		Debug.Log(args.ToString());
		Game11_EventArgs_GameMsg game11_EventArgs_GameMsg = (Game11_EventArgs_GameMsg)args;
		Debug.Log(game11_EventArgs_GameMsg);
		bool needRevert = false;
		Debug.Log("显示当前的CMD" + game11_EventArgs_GameMsg.iCmd);
		switch (game11_EventArgs_GameMsg.iCmd)
		{
		case (int)SAKONGProto.command.SUBS_ADD_CHIPS:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mAddChips.logicSeq);
			break;
		case (int)SAKONGProto.command.SUBS_GAME_START:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mGameStart.logicSeq);
			break;
		case (int)SAKONGProto.command.SUBS_SEND_HAND_CARD:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mSendHandCard.logicSeq);
			break;
		case (int)SAKONGProto.command.SUBS_COMP_CARDS_RES:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mCompCardsRes.logicSeq);
			break;
		case (int)SAKONGProto.command.SUBS_WILL_LOBBY:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mBackLobby.logicSeq);
			break;
		case (int)SAKONGProto.command.SUBS_WILL_SAME_GAME:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mSameGame.logicSeq);
			break;
		case (int)SAKONGProto.command.SUBS_WILL_STANDUP:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mStandUp.logicSeq);
			break;
		case (int)SAKONGProto.command.SUBS_SEND_BET:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mSendBet.logicSeq);
			Debug.Log("发送赌注后接收赌注" + needRevert);
			break;
		case (int)SAKONGProto.command.SUBS_GAME_STOP_BET:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mStopBet.logicSeq);
			break;
		case (int)SAKONGProto.command.SUBS_GAME_DEALING:
			needRevert = ProcessNeedRevertGame(game11_EventArgs_GameMsg.mDealing.logicSeq);
			break;
		}
		if (!needRevert)
		{
			switch (game11_EventArgs_GameMsg.iCmd)
			{
			case (int)SAKONGProto.command.SUBS_ADD_CHIPS:
				ProcessAddChips(game11_EventArgs_GameMsg.mAddChips);
				break;
			case (int)SAKONGProto.command.SUBS_GAME_START:
				ProcessGameStart(game11_EventArgs_GameMsg.mGameStart);
				break;
			case (int)SAKONGProto.command.SUBS_SEND_HAND_CARD:
				ProcessSendHandCard(game11_EventArgs_GameMsg.mSendHandCard);
				break;
			case (int)SAKONGProto.command.SUBS_GAME_DEALING:
				ProcessSieveDealing(game11_EventArgs_GameMsg.mDealing);
				break;
			case (int)SAKONGProto.command.SUBS_COMP_CARDS_RES:
				ProcessCompCardsRes(game11_EventArgs_GameMsg.mCompCardsRes);
				break;
			case (int)SAKONGProto.command.SUBS_WILL_LOBBY:
				ProcessLobby(game11_EventArgs_GameMsg.mBackLobby);
				break;
			case (int)SAKONGProto.command.SUBS_WILL_SAME_GAME:
				ProcessSameGame(game11_EventArgs_GameMsg.mSameGame);
				break;
			case (int)SAKONGProto.command.SUBS_WILL_STANDUP:
				ProcessStandUp(game11_EventArgs_GameMsg.mStandUp);
				break;
			case (int)SAKONGProto.command.SUBS_SEND_BET:
				ProcessSendBet(game11_EventArgs_GameMsg.mSendBet);
				break;
			case (int)SAKONGProto.command.SUBS_GAME_STOP_BET:
				ProcessShowOtherBet(game11_EventArgs_GameMsg.mStopBet);
				break;
			}
		}
	}

	/// <summary>
	/// Accepts a message whose sequence equals the stored one or is one or two ahead, and stores
	/// it. With 10 stored, 10, 11 and 12 pass, but 9 or 13 sets the stored value to -1, delays the
	/// next heartbeat by 2 s and requests a revert; true tells the caller to drop the message.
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
	/// Round start: cancels coroutines left from the last round, clears leftover visuals, starts
	/// the betting countdown, shows history and seat masks, then with a banker draws the banker
	/// badge, the bets already placed and, for a seated non-banker without repeat bet, the stake
	/// page.
	/// </summary>
	private void ProcessGameStart(SC_SUBS_GAME_START gameStart)
	{
		Debug.Log("游戏开始");
		StopAllCoroutines();
		HiddenData();
		pGameNum.text = ":" + gameStart.gameUniqueId;
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_START));
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		// waitTime is in milliseconds: 15000 starts the countdown at 15.
		index = gameStart.waitTime / 1000;
		Debug.Log("当前倒计时从" + index + "开始");
		timePg.SetActive(value: true);
		gameStar = true;
		RefresHis(gameStart.shortHistory);
		ShowMask(gameStart.playerIdList);
		bandarId = gameStart.button;
		// A button of -1 means no banker this round: no betting state is entered and nobody plays.
		if (gameStart.button == -1)
		{
			Debug.Log("当前没有Bander 无人参加游戏");
			isPlay = false;
			for (int i = 0; i < 6; i++)
			{
				curTableS[i].ShowBander(show: false);
			}
			return;
		}
		gameState = enGameState.enGameState_bet;
		Debug.Log("游戏开始++++++++++++++玩家下注");
		Debug.Log("当前Bander的座位号为" + gameStart.button);
		BanderTween(gameStart.button);
		Debug.Log("当前的座位有" + gameStart.playerIdList.Length);
		for (int j = 0; j < gameStart.playerIdList.Length; j++)
		{
			if (gameStart.playerIdList[j].bet > 0)
			{
				// Recording the chair here marks its bet as already drawn for the stop-bet
				// handler.
				betPeople.Add(gameStart.playerIdList[j].charId);
				curTableS[gameStart.playerIdList[j].charId].ShowMoneyData(show: true, gameStart.playerIdList[j].bet, gameStart.playerIdList[j].jetton);
			}
		}
		// With repeat betting on, the stake page is not opened; myChair and isPlay are still set
		// below.
		if (sameGameBet)
		{
			Debug.Log("我点击了自动下注");
		}
		// Sets myChair and isPlay from the player list even when the stake page is not opened.
		for (int k = 0; k < gameStart.playerIdList.Length; k++)
		{
			if (gameStart.playerIdList[k].playerid == accountBaseInfo.id)
			{
				myChair = gameStart.playerIdList[k].charId;
				isPlay = true;
				Debug.Log("自己的座位号为" + myChair);
				if (!sameGameBet && gameStart.button != gameStart.playerIdList[k].charId)
				{
					Debug.Log("当前我拿上桌子的钱为" + gameStart.playerIdList[k].jetton);
					StartCoroutine(ShowStakesPage(gameStart.playerIdList[k].charId, gameStart.playerIdList[k].jetton));
				}
				break;
			}
		}
	}

	/// <summary>
	/// Waits one second and opens the stake page only if the state is still betting; a stop-bet
	/// arriving during the wait sets gameState from the server, and the page stays closed if that
	/// state is not betting. The remaining seconds in index at that moment are passed along.
	/// </summary>
	private IEnumerator ShowStakesPage(int chairId, long jetton)
	{
		yield return new WaitForSeconds(1f);
		if (gameState == enGameState.enGameState_bet)
		{
			curTableS[chairId].ShowStakes(minCoin, maxCoin, jetton, index);
		}
	}

	/// <summary>
	/// Finds the first seat that currently holds the active dealer marker, clears the marker on
	/// every seat, then asks the new banker seat to show it, starting from that old marker
	/// transform when one was found and from null otherwise.
	/// </summary>
	private void BanderTween(int bander)
	{
		int activeIndex = -1;
		Transform activeDTransform = null;
		for (int i = 0; i < curTableS.Length; i++)
		{
			activeDTransform = curTableS[i].FindActiveDTransform();
			if (activeDTransform != null)
			{
				activeIndex = i;
				break;
			}
		}
		for (int j = 0; j < curTableS.Length; j++)
		{
			curTableS[j].SetDPlayer(false, null);
		}
		if (activeIndex >= 0)
		{
			curTableS[bander].SetDPlayer(true, activeDTransform).OnComplete(delegate
			{
			});
		}
		else
		{
			curTableS[bander].SetDPlayer(true, null).OnComplete(delegate
			{
			});
		}
	}

	/// <summary>
	/// Draws another seat's bet as it arrives; a zero bet or a negative chair is ignored, and the
	/// chair goes into betPeople.
	/// </summary>
	private void ProcessSendBet(SC_SUBS_SEND_BET addBet)
	{
		Debug.Log("接收其他人的赌注");
		if (addBet.betCount == 0)
		{
			return;
		}
		if (addBet.iCharId > -1)
		{
			Debug.Log("当前座位ID为" + addBet.iCharId + "赌注为" + addBet.betCount + "我还剩下的钱为" + addBet.allPacketJetton);
			betPeople.Add(addBet.iCharId);
			curTableS[addBet.iCharId].ShowMoneyData(show: true, addBet.betCount, addBet.totalJetton);
		}
	}

	/// <summary>
	/// End of betting: closes the stake page, stores the server state, moves cards on all seats and
	/// redraws each positive bet. For the local chair it may open the take-coin page and then
	/// updates the stored coin from allPacketJetton.
	/// </summary>
	private void ProcessShowOtherBet(SC_SUBS_GAME_STOP_BET mStopBet)
	{
		Debug.Log("接收所有人的赌注成功");
		UGUITools.Pop(UGUITools.S_GAME11_UIBDSKSTAKES);
		if (bandarId != -1)
		{
			ShowTipText(show: true, 2);
		}
		gameState = mStopBet.gameStatus;
		Debug.Log("此时应该是停止下注状态" + gameState);
		for (int i = 0; i < curTableS.Length; i++)
		{
			curTableS[i].MoveCard();
		}
		betSure[] chairBetSure = mStopBet.chairBetSure;
		foreach (betSure betSure in chairBetSure)
		{
			// A zero bet means that chair took no part in the round, so it is not drawn.
			if (betSure.bet <= 0)
			{
				Debug.Log("赌注为0 出现两次以上这个消息就说明玩家没有参加游戏");
				continue;
			}
			Debug.Log("其他人的赌注为" + betSure.bet);
			if (!betPeople.Contains(betSure.charId))
			{
				curTableS[betSure.charId].ShowMoneyData(show: true, betSure.bet, betSure.totalJetton);
			}
			else
			{
				curTableS[betSure.charId].ShowMoneyData(true, betSure.bet, betSure.totalJetton, false);
			}
			if (betSure.charId != myChair)
			{
				continue;
			}
			// Opens the take-coin page when the table chips left after the bet fall below the room
			// minimum: totalJetton 5000, bet 4000, minCoin 2000 leaves 1000, so it opens, offering
			// the wallet remainder allPacketJetton minus totalJetton.
			if (betSure.totalJetton - betSure.bet < minCoin)
			{
				GameObject tipObj = UGUITools.Push(UGUITools.S_GAME11_UIBDSKTip, GameConfig.GAME_NAME_BANDARDADU);
				if (tipObj != null)
				{
					UIBandarSaKongTip tipPage = tipObj.GetComponent<UIBandarSaKongTip>();
					if (tipPage != null)
					{
						tipPage.OpenTakeCoinPage(betSure.allPacketJetton - betSure.totalJetton, minCoin, banderBuy, roomId1, myChair);
					}
				}
			}
			Debug.Log("我的座位是" + myChair + "当前下发的座位是" + betSure.charId + "我拿上桌子的赌注" + betSure.totalJetton + "我的押注" + betSure.bet);
			Debug.Log("接收自己的赌注成功");
			LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(betSure.allPacketJetton);
		}
		betPeople.Clear();
	}

	/// <summary>
	/// Applies a top-up for the local chair only: with addToJetton 8000 and bet 2000 the seat gains
	/// 6000, and a wallet of 20000 shows 12000 left. The buy page closes for any chair's message.
	/// </summary>
	private void ProcessAddChips(SAKONGProto.SC_SUBS_ADD_CHIPS addChips)
	{
		Debug.Log("接收我新添加的筹码");
		if (myChair == addChips.iCharId)
		{
			curTableS[myChair].AddChips(addChips.addToJetton - addChips.bet);
			Debug.Log("当前我接收的筹码为" + addChips.addToJetton + "添加前我所有的筹码" + addChips.allPacketJetton + "当前我的押注为" + addChips.bet);
			long walletLeft = addChips.allPacketJetton - addChips.addToJetton;
			myStakes.text = MoneyConvert.GetThousandsSeparator(walletLeft);
			LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(walletLeft);
		}
		UGUITools.Pop(UGUITools.S_GAME11_UIBDSKBUY);
	}

	private void ProcessSieveDealing(SC_SUBS_GAME_DEALING mDeling)
	{
		Debug.Log("等待接收卡牌信息");
		// This sets the same index that the betting countdown uses, so the betting countdown is
		// stopped; the timer resets it to 9 when it runs out.
		gameStar = false;
		tipsCD = true;
		// waitTime is in milliseconds: 10000 starts the dealing countdown at 10.
		index = mDeling.waitTime / 1000;
	}

	/// <summary>
	/// Receives all hands as one flat list, three values per seat, so seat i reads entries i*3 to
	/// i*3+2 and the loop needs at least 18 entries. Each seat's cards are set and shown in state
	/// 0, then CardShow runs the reveal.
	/// </summary>
	private void ProcessSendHandCard(SC_SUBS_SEND_HAND_CARD sendHandCard)
	{
		Debug.Log("已经接收到卡牌信息");
		if (bandarId != -1)
		{
			ShowTipText(show: false);
		}
		timePg.SetActive(value: false);
		if (sendHandCard.cardList.Length > 0)
		{
			Debug.Log("当前筛子一值为" + sendHandCard.cardList[0] + "二值为" + sendHandCard.cardList[1] + "三值为" + sendHandCard.cardList[1]);
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					curTableS[i].SetCard(sendHandCard.cardList[i * 3 + j]);
				}
				curTableS[i].ShowCard(0);
			}
			StartCoroutine(CardShow(sendHandCard.cardList));
		}
		else
		{
			Debug.LogError("筛子没收到值");
		}
	}

	/// <summary>
	/// Results: closes the peek views and, per result row, shows the win or loss amounts and the
	/// win badge on seat CharId. When the local player wins, the win image, sound and coin update
	/// run, and the loop continues early, which skips ShowWin and the hole-card animation for that
	/// row. Visuals clear 5.5 s later.
	/// </summary>
	private void ProcessCompCardsRes(SC_SUBS_COMP_CARDS_RES compCardsRes)
	{
		Debug.Log("进入卡牌比较页面");
		CuoPai.SetActive(value: false);
		CuoPai_v.SetActive(value: false);
		Debug.Log("当前的玩家数量为" + compCardsRes.AllPlayerCmpRes.Length);
		if (compCardsRes.AllPlayerCmpRes.Length > 0)
		{
			CmpPlayer[] allPlayerCmpRes = compCardsRes.AllPlayerCmpRes;
			for (int i = 0; i < allPlayerCmpRes.Length; i++)
			{
				CmpPlayer cmpPlayer = allPlayerCmpRes[i];
				curTableS[i].ShowCard(2);
				Debug.Log("座位号为" + cmpPlayer.CharId + "得的人当前下了多少注" + cmpPlayer.bet + "当前赢得钱" + cmpPlayer.winJetton + "当前输的钱\u3000" + cmpPlayer.feeJetton + "当前拿上桌子的筹码" + cmpPlayer.totalJetton);
				if (cmpPlayer.winJetton > 0)
				{
					curTableS[cmpPlayer.CharId].ShowWinOrLoss(true, cmpPlayer.winJetton, 0L, cmpPlayer.totalJetton, cmpPlayer.bet);
					if (cmpPlayer.playerid == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
					{
						ImgWin.SetActive(value: true);
						LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_WIN));
						tableMoney = cmpPlayer.totalJetton;
						LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(cmpPlayer.allPacketJetton);
						Debug.Log("玩家当前的钱数为" + cmpPlayer.allPacketJetton);
						continue;
					}
					else
					{
						curTableS[cmpPlayer.CharId].ShowWin(true);
					}
				}
				else
				{
					curTableS[cmpPlayer.CharId].ShowWin(false);
					curTableS[cmpPlayer.CharId].ShowWinOrLoss(false, 0L, cmpPlayer.winJetton, cmpPlayer.totalJetton, cmpPlayer.bet);
					if (cmpPlayer.playerid == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
					{
						tableMoney = cmpPlayer.totalJetton;
						LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(cmpPlayer.allPacketJetton);
						Debug.Log("玩家当前的钱数为" + cmpPlayer.allPacketJetton);
					}
				}
				if (cmpPlayer.holeCards.Length > 0)
				{
					curTableS[cmpPlayer.CharId].ShowSieveAni(cmpPlayer.holeCards);
				}
			}
			// Only the first row is checked: no hole cards there shows the network-problem tip.
			if (compCardsRes.AllPlayerCmpRes[0].holeCards.Length <= 0)
			{
				ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_NETPROBLEM));
			}
		}
		StartCoroutine(InitPlayer(5.5f));
	}

	private IEnumerator InitPlayer(float time)
	{
		yield return new WaitForSeconds(time);
		HiddenData();
	}

	/// <summary>
	/// Clears the round's leftovers: win image, both peek views, the mask and every seat's dice.
	/// </summary>
	private void HiddenData()
	{
		Debug.Log("隐藏多余UI");
		ImgWin.SetActive(value: false);
		CuoPai.SetActive(value: false);
		CuoPai_v.SetActive(value: false);
		mask.SetActive(value: false);
		for (int i = 0; i < curTableS.Length; i++)
		{
			curTableS[i].HiddenSieves();
		}
	}

	/// <summary>
	/// Card reveal: after 0.5 s each seat turns to card state 1. When the local player is seated,
	/// playing and has peek enabled, the peek view for the third card opens in the current
	/// orientation and the three values go into myNum. After 7.5 s the peeks close, all cards turn
	/// to state 2 and ShowNum animates the values.
	/// </summary>
	private IEnumerator CardShow(int[] card)
	{
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < 6; i++)
		{
			Debug.Log("当前我的座位号为" + myChair + "出现偷看界面当前座位总数为" + card.Length);
			curTableS[i].ShowCard(1);
			if (myChair != -1 && isPlay && cardDis)
			{
				TipsTime.SetActive(value: true);
				// Both peek views get the same card so either can be shown if the orientation
				// changes while it is open.
				CuoPai.transform.Find("Canvas/CuoPaiShowPuKe").GetComponent<PuKeCuoManager>().Show(card[myChair * 3 + 2]);
				CuoPai_v.transform.Find("Canvas/CuoPaiShowPuKe").GetComponent<PuKeCuoManagerv>().Show(card[myChair * 3 + 2]);
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_PLAYRSELF));
				if (renRoom.transform.rotation.eulerAngles.z < 45f)
				{
					CuoPai.SetActive(value: true);
				}
				else if (renRoom.transform.rotation.eulerAngles.z >= 45f)
				{
					CuoPai_v.SetActive(value: true);
				}
				mask.SetActive(value: true);
				myNum[0] = card[myChair * 3];
				myNum[1] = card[myChair * 3 + 1];
				myNum[2] = card[myChair * 3 + 2];
			}
		}
		yield return new WaitForSeconds(7.5f);
		CuoPai.SetActive(value: false);
		CuoPai_v.SetActive(value: false);
		mask.SetActive(value: false);
		for (int j = 0; j < 6; j++)
		{
			curTableS[j].ShowCard(2);
		}
		StartCoroutine(ShowNum(card));
	}

	/// <summary>
	/// Server reply to the local stand-up request: closes the waiting page and draws the stand-up
	/// button on or off; when on, it shows a tip and draws the lobby button off.
	/// </summary>
	private void ProcessStandUp(SC_SUBS_WILL_STANDUP StandUp)
	{
		if (StandUp.iCharId == myChair)
		{
			UGUITools.Pop(UGUITools.S_NETWORKPAGE);
			if (StandUp.willStandUp)
			{
				standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
				standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
				ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_STANDUP));
				BoolLobby(isLobby: false);
			}
			else
			{
				standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
				standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
			}
		}
	}

	/// <summary>
	/// Only redraws the stand-up button; no request is sent.
	/// </summary>
	private void BoolStand(bool isStand)
	{
		if (isStand)
		{
			standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
			standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
		}
		else
		{
			standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
			standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
		}
	}

	/// <summary>
	/// Server reply to the local back-to-lobby request: closes the waiting page and draws the lobby
	/// button on or off; when on, it shows a tip and draws the stand-up button off.
	/// </summary>
	private void ProcessLobby(SC_SUBS_WILL_LOBBY lobby)
	{
		if (lobby.iCharId == myChair)
		{
			UGUITools.Pop(UGUITools.S_NETWORKPAGE);
			if (lobby.willLobby)
			{
				renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
				renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
				ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_LOBBY));
				BoolStand(isStand: false);
			}
			else
			{
				renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
				renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
			}
		}
	}

	/// <summary>
	/// Only redraws the back-to-lobby button; no request is sent.
	/// </summary>
	private void BoolLobby(bool isLobby)
	{
		if (isLobby)
		{
			renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
			renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
		}
		else
		{
			renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
			renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
		}
	}

	/// <summary>
	/// Server reply to the local repeat-bet request: redraws the button and stores sameGameBet,
	/// which the next ProcessGameStart reads.
	/// </summary>
	private void ProcessSameGame(SC_SUBS_WILL_SAME_GAME SameGame)
	{
		if (SameGame.iCharId == myChair)
		{
			UGUITools.Pop(UGUITools.S_NETWORKPAGE);
			if (SameGame.willSameGame)
			{
				this.sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
				this.sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
				sameGameBet = true;
			}
			else
			{
				this.sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
				this.sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
				sameGameBet = false;
			}
		}
	}

	/// <summary>
	/// Only redraws the repeat-bet button; no request is sent.
	/// </summary>
	private void BoolSame(bool same)
	{
		if (same)
		{
			sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
			sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
		}
		else
		{
			sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
			sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
		}
	}

	/// <summary>
	/// Rebuilds on room entry unless it is a reconnect whose snapshot sequence is non-zero and
	/// equal to the stored one; a reconnect at sequence 42 with 42 stored keeps the current screen.
	/// </summary>
	private void HandleRoomRevertEvent(int iEventId, object args)
	{
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if (roomEnterBody == null)
		{
			return;
		}
		FixRoomInfo roomInfo = roomEnterBody.roomInfo;
		FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
		if (!roomEnterBody.isReconnect || fixRoomTexasInfo.gameStatus.logicSeq == 0 || fixRoomTexasInfo.gameStatus.logicSeq != mLogicSeq)
		{
			UpdateRoomInfo();
		}
	}

	/// <summary>
	/// Full rebuild from LobbyManager's room-enter body: stops coroutines and the dealing
	/// countdown, fills room labels and limits, reloads the sequence and countdown, then lays out
	/// seats before HiddenData and ProcessGameStatus, both of which loop over curTableS, which the
	/// layout sets.
	/// </summary>
	private void UpdateRoomInfo()
	{
		StopAllCoroutines();
		TipsTime.SetActive(value: false);
		tipsCD = false;
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if (roomEnterBody == null)
		{
			return;
		}
		UGUITools.Pop(UGUITools.S_GAME11_UIBDSKBUY);
		if (roomEnterBody.isReconnect)
		{
			Debug.Log("显示断线重连++++");
			ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_REVERT_OVER));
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
		FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(fixRoomPrivate);
		if (fixRoomTexasInfo == null)
		{
			Debug.LogError("fixRoomTexasInfo is null !!");
		}
		roomNum.text = "<color=#FFDE00>" + GetRoomType((enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
		roomNum_v.text = "<color=#FFDE00>" + GetRoomType((enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
		minStakes.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.minGold);
		minStakes_v.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.minGold);
		// The gold limits are cast to int for the stake page and the minimum check.
		minCoin = (int)fixRoomTexasInfo.minGold;
		maxStakes.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.maxGold);
		maxStakes_v.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.maxGold);
		maxCoin = (int)fixRoomTexasInfo.maxGold;
		banderBuy = fixRoomTexasInfo.bandarBuyIn;
		pGameNum.text = ":" + fixRoomTexasInfo.gameStatus.gameUniqueId;
		mLogicSeq = fixRoomTexasInfo.gameStatus.logicSeq;
		Debug.Log("当前赋值 的数字为" + mLogicSeq);
		index = roomEnterBody.countDownTime;
		gameStar = roomEnterBody.isCountDownStart;
		m_LiveStream.OnPathPrepared(fixRoomTexasInfo.gameStatus.vedioAddress, true);
		ProcessPlayerLayout(roomEnterBody);
		HiddenData();
		Debug.LogError("isContDownStart:" + roomEnterBody.isCountDownStart);
		ProcessGameStatus(fixRoomTexasInfo.gameStatus, roomEnterBody.isCountDownStart);
	}

	/// <summary>
	/// Restores the screen for the round phase stored in the snapshot, 0 to 5. Betting reopens the
	/// stake page for a seated non-banker who has not bet; later phases draw masks, chips and cards
	/// in the state the phase implies.
	/// </summary>
	private void ProcessGameStatus(SC_SUBS_GAME_STATUS gameStatus, bool isF)
	{
		enHistoryWinShortType[] shortHistory = gameStatus.shortHistory;
		RefresHis(shortHistory);
		ChairStatus[] chairStatusList = gameStatus.chairStatusList;
		CmpPlayer[] allPlayerCmpRes = gameStatus.lastResult.AllPlayerCmpRes;
		switch (gameStatus.gameStatus)
		{
		case 0:
			Debug.Log("等待下注界面");
			ShowMask(chairStatusList);
			break;
		case 1:
			Debug.Log("进入下注阶段===========");
			// curOpRemainSec is read as milliseconds here: 12000 sets index to 12.
			index = gameStatus.curOpRemainSec / 1000;
			Debug.Log("当前剩余时间为" + index);
			gameStar = true;
			timePg.SetActive(value: true);
			bandarId = gameStatus.button;
			if (myChair > -1 && chairStatusList[myChair].bet == 0L && myChair != bandarId)
			{
				curTableS[myChair].ShowStakes(minCoin, maxCoin, chairStatusList[myChair].jetton, index);
			}
			ShowMask(chairStatusList);
			ShowJetton(chairStatusList, gameStatus);
			break;
		case 2:
			ShowMask(chairStatusList);
			ShowJetton(chairStatusList, gameStatus);
			Debug.Log("进入筛子转动页面");
			timePg.SetActive(value: false);
			for (int k = 0; k < curTableS.Length; k++)
			{
				curTableS[k].MoveCard();
			}
			break;
		case 3:
			for (int j = 0; j < curTableS.Length; j++)
			{
				curTableS[j].MoveCard();
			}
			ShowMask(chairStatusList);
			ShowJetton(chairStatusList, gameStatus);
			Debug.Log("显示各个卡片的转动结果==========");
			break;
		case 4:
			ShowMask(chairStatusList);
			ShowJetton(chairStatusList, gameStatus);
			for (int l = 0; l < curTableS.Length; l++)
			{
				curTableS[l].MoveCard();
			}
			for (int m = 0; m < curTableS.Length; m++)
			{
				for (int n = 0; n < 3; n++)
				{
					curTableS[m].SetCard(chairStatusList[m].cardList[n]);
				}
				curTableS[m].ShowCard(0);
				curTableS[m].ShowCard(1);
			}
			// Elapsed is curOpAllSce minus curOpRemainSec. At 16 or more all results show at once.
			// Under 8, the peek view reopens and ShowPoker waits that elapsed value before closing
			// it. From 8 to 15 the values are revealed at once, one seat per second.
			if (gameStatus.curOpAllSce - gameStatus.curOpRemainSec >= 16)
			{
				for (int seat = 0; seat < 6; seat++)
				{
					curTableS[seat].ShowSieveAni(chairStatusList[seat].cardList);
					curTableS[seat].ShowCard(2);
				}
			}
			else if (gameStatus.curOpAllSce - gameStatus.curOpRemainSec < 8)
			{
				if (myChair != -1 && isPlay && cardDis)
				{
					if (renRoom.transform.rotation.eulerAngles.z < 45f)
					{
						CuoPai.SetActive(value: true);
					}
					else if (renRoom.transform.rotation.eulerAngles.z >= 45f)
					{
						CuoPai_v.SetActive(value: true);
					}
					mask.SetActive(value: true);
				}
				StartCoroutine(ShowPoker(allPlayerCmpRes, gameStatus.curOpAllSce - gameStatus.curOpRemainSec));
			}
			else
			{
				StartCoroutine(ShowPoker(allPlayerCmpRes, 0f));
			}
			break;
		case 5:
			for (int i = 0; i < curTableS.Length; i++)
			{
				curTableS[i].MoveCard();
				// Every seat's three cards are set and then shown with states 0, 1 and 2 in turn,
				// ending face up.
				for (int cardIndex = 0; cardIndex < 3; cardIndex++)
				{
					curTableS[i].SetCard(chairStatusList[i].cardList[cardIndex]);
					curTableS[i].ShowCard(cardIndex);
				}
			}
			ShowMask(chairStatusList);
			ShowJetton(chairStatusList, gameStatus, isEnd: true);
			CuoPai.SetActive(value: false);
			CuoPai_v.SetActive(value: false);
			mask.SetActive(value: false);
			Debug.Log("进入结算状态 让每个玩家都和Bander 比较大小");
			if (gameStatus.lastResult.AllPlayerCmpRes.Length > 0)
			{
				for (int resIndex = 0; resIndex < allPlayerCmpRes.Length; resIndex++)
				{
					if (allPlayerCmpRes[resIndex].winJetton > 0)
					{
						Debug.Log("当前 赢家筹码为" + allPlayerCmpRes[resIndex].feeJetton);
						Debug.Log("当前 赢家筹码为" + allPlayerCmpRes[resIndex].bet);
						curTableS[allPlayerCmpRes[resIndex].CharId].ShowWinOrLoss(true, allPlayerCmpRes[resIndex].winJetton, 0L, allPlayerCmpRes[resIndex].totalJetton, allPlayerCmpRes[resIndex].bet);
					}
					else
					{
						Debug.Log("当前输家筹码为" + allPlayerCmpRes[resIndex].feeJetton);
						Debug.Log("当前输家筹码为" + allPlayerCmpRes[resIndex].bet);
						curTableS[allPlayerCmpRes[resIndex].CharId].ShowWinOrLoss(false, 0L, allPlayerCmpRes[resIndex].winJetton, allPlayerCmpRes[resIndex].totalJetton, allPlayerCmpRes[resIndex].bet);
					}
					curTableS[resIndex].ShowSieveAni(chairStatusList[resIndex].cardList);
				}
			}
			// Same delayed clear-up as after a live result.
			StartCoroutine(InitPlayer(5.5f));
			break;
		}
	}

	/// <summary>
	/// Reveals seat values one second apart, seats 0 to 5 in order. ToArray hands each seat its own
	/// array, so clearing the list after the wait does not change what the seat received.
	/// </summary>
	private IEnumerator ShowNum(int[] chairState)
	{
		for (int i = 0; i < 6; i++)
		{
			sieveNums.Add(chairState[i * 3]);
			sieveNums.Add(chairState[i * 3 + 1]);
			sieveNums.Add(chairState[i * 3 + 2]);
			curTableS[i].ShowSieveAni(sieveNums.ToArray());
			yield return new WaitForSeconds(1f);
			sieveNums.Clear();
		}
	}

	/// <summary>
	/// When time is positive, waits that many seconds and closes the peek views; then reveals up to
	/// six result rows, one per second, each on seat i.
	/// </summary>
	private IEnumerator ShowPoker(CmpPlayer[] chairState, float time)
	{
		if (time > 0f)
		{
			yield return new WaitForSeconds(time);
			CuoPai.SetActive(value: false);
			CuoPai_v.SetActive(value: false);
			mask.SetActive(value: false);
		}
		for (int i = 0; i < 6 && i < chairState.Length; i++)
		{
			curTableS[i].ShowSieveAni(chairState[i].holeCards);
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Sit-down after the sequence check. A negative chair shows a failure box. Another player gets
	/// a wait label and mask by isPlaying. For the local player it sets myChair and isPlay,
	/// switches to seated buttons and, if already playing, enters betting and opens the stake page
	/// after one second.
	/// </summary>
	private void HandleUpdateSitdownEvent(int iEventID, object args)
	{
		EventArgs_SitDown sitDownArgs = (EventArgs_SitDown)args;
		if (ProcessNeedRevertGame(sitDownArgs.sitdownInfo.logicSeq))
		{
			return;
		}
		int iChairID = sitDownArgs.iChairID;
		if (iChairID < 0)
		{
			GameObject msgBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
			if (msgBoxObj != null)
			{
				UIMessageBoxPage msgBox = msgBoxObj.GetComponent<UIMessageBoxPage>();
				if (msgBox != null)
				{
					msgBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_CONTENT), HandleSitdownMessageBoxEvent);
				}
			}
			return;
		}
		RoomMember member = sitDownArgs.sitdownInfo.member;
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		tableMoney = member.jetton;
		if (member.id != accountBaseInfo.id)
		{
			Debug.Log("别人坐下了++++++++++++++++++++");
			bool isPlaying = sitDownArgs.sitdownInfo.isPlaying;
			curTableS[sitDownArgs.iChairID].ShowWait(!isPlaying);
			curTableS[sitDownArgs.iChairID].HiddenMask(!isPlaying);
			curTableS[sitDownArgs.iChairID].InitPlayerHead(member, false);
		}
		else
		{
			UGUITools.Pop(UGUITools.S_GAME11_UIBDSKBUY);
			myChair = iChairID;
			isPlay = sitDownArgs.sitdownInfo.isPlaying;
			Debug.Log("当前坐下时是否可以加入游戏" + isPlay);
			curTableS[sitDownArgs.iChairID].ShowWait(!isPlay);
			curTableS[sitDownArgs.iChairID].HiddenMask(!isPlay);
			// Wallet shown is the account coin minus the chips just taken to the table.
			myStakes.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin - tableMoney);
			Debug.Log("我坐下了++++++++++++++++++++");
			UpdateSitBtn(sit: true);
			isSite = true;
			curTableS[sitDownArgs.iChairID].InitPlayerHead(member, true);
			if (isPlay)
			{
				gameState = enGameState.enGameState_bet;
				StartCoroutine(ShowStakesPage(sitDownArgs.iChairID, member.jetton));
			}
		}
		// Adding only when absent keeps tablePeople free of duplicates on repeated sit events.
		if (!tablePeople.Contains(iChairID))
		{
			tablePeople.Add(iChairID);
		}
		Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前坐下的座位号为" + iChairID);
		Debug.Log("座位号为" + iChairID);
		curTableS[sitDownArgs.iChairID].ShowMoneyData(isPlay, 0L, tableMoney);
		UpdateSiteState(isSite);
		ShowTipFont();
	}

	/// <summary>
	/// Returns a localised room-size label, or an empty string for any other type.
	/// </summary>
	private string GetRoomType(enRoomType roomType)
	{
		string result = string.Empty;
		switch (roomType)
		{
		case enRoomType.enRoomType_Smallest:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
			break;
		case enRoomType.enRoomType_Small:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
			break;
		case enRoomType.enRoomType_Medium:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
			break;
		case enRoomType.enRoomType_Large:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
			break;
		case enRoomType.enRoomType_VIP:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
			break;
		}
		return result;
	}

	private void HandleSitdownMessageBoxEvent(enBoxType eType)
	{
		UGUITools.Pop(UGUITools.S_MESSAGEBOX);
	}

	/// <summary>
	/// Always uses tab9 and six seats; maxmember only sets curMaxTable for the sit and banker
	/// checks.
	/// </summary>
	private void ProcessPlayerLayout(SC_CMD_ROOM_ENTER_body roomEnterBody)
	{
		if (roomEnterBody != null)
		{
			FixRoomInfo roomInfo = roomEnterBody.roomInfo;
			RoomMember[] memberlist = roomEnterBody.memberlist;
			curMaxTable = roomInfo.maxmember;
			curTableS = tab9;
			TableData(6, memberlist, roomInfo.roomId);
		}
	}

	/// <summary>
	/// Resets every seat, then for each seat whose status is set, adds it to tablePeople and fills
	/// its head from the member on that chair, marking the local account. chairStatusList needs at
	/// least as many entries as there are seat views. IsWatch then picks spectator or seated
	/// buttons.
	/// </summary>
	private void TableData(int tableNum, RoomMember[] member, string roomId)
	{
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomEnterBody.roomInfo.fixRoomPrivate);
		ChairStatus[] chairStatusList = fixRoomTexasInfo.gameStatus.chairStatusList;
		tablePeople.Clear();
		Debug.Log("当前的椅子数为" + chairStatusList.Length);
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		for (int i = 0; i < curTableS.Length; i++)
		{
			curTableS[i].InitChair(roomId, i);
			Debug.Log("i  " + i);
			if (!chairStatusList[i].bIsSet)
			{
				continue;
			}
			tablePeople.Add(i);
			for (int j = 0; j < member.Length; j++)
			{
				if (chairStatusList[i].charId == member[j].chair)
				{
					if (accountBaseInfo.id == member[j].id)
					{
						curTableS[chairStatusList[i].charId].InitPlayerHead(member[j], true);
					}
					else
					{
						curTableS[chairStatusList[i].charId].InitPlayerHead(member[j], false);
					}
					break;
				}
			}
		}
		Debug.Log("当前座位上的人数为" + tablePeople.Count);
		ShowTipFont();
		myStakes.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin);
		if (IsWatch())
		{
			standUp.GetComponent<Image>().sprite = btnDelay[0];
			standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
			standUp.enabled = false;
			sameGame.GetComponent<Image>().sprite = btnDelay[0];
			sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
			sameGame.enabled = false;
			UpdateSiteState(isSit: false);
		}
		else
		{
			standUp.enabled = true;
			standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
			standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
			sameGame.enabled = true;
			sameGame.GetComponent<Image>().sprite = btnDelay[1];
			sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
			UpdateSiteState(isSit: true);
		}
	}

	/// <summary>
	/// Counts seats holding chips and checks whether any holds at least banderBuy. Two or more
	/// players with no such seat show tip 0, and with one they hide the tip and set roomPlya. A
	/// single player sees tip 1 if banker-capable, else tip 0; no players hides it. Example:
	/// banderBuy 10000 with seats at 12000 and 3000 hides the tip.
	/// </summary>
	private void ShowTipFont()
	{
		int playerCount = 0;
		bool canBeBander = false;
		for (int i = 0; i < curTableS.Length; i++)
		{
			if (curTableS[i].curJetton > 0)
			{
				playerCount++;
			}
		}
		for (int j = 0; j < curTableS.Length; j++)
		{
			if (curTableS[j].curJetton >= banderBuy)
			{
				canBeBander = true;
				break;
			}
		}
		Debug.Log("当前玩家的人数为" + playerCount + "当前是否有Bandar" + canBeBander);
		if (playerCount >= 2 && !canBeBander)
		{
			ShowTipText(show: true);
			Debug.Log("玩家人数》2  等待bander");
		}
		else if (playerCount >= 2 && canBeBander)
		{
			ShowTipText(show: false);
			roomPlya = true;
		}
		if (playerCount == 1)
		{
			if (canBeBander)
			{
				ShowTipText(show: true, 1);
				Debug.Log("只有自己一个玩家 顺便进来一个玩家");
			}
			else
			{
				ShowTipText(show: true);
				Debug.Log("只有自己一个玩家 等待其他玩家成为Bander");
			}
		}
		if (playerCount <= 0)
		{
			ShowTipText(show: false);
		}
	}

	/// <summary>
	/// Returns true when the local account is not in the member list. When it is found, also
	/// restores myChair, wallet, table chips, stored coin, isPlay and the three toggle buttons from
	/// that chair's status.
	/// </summary>
	private bool IsWatch()
	{
		bool result = true;
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomEnterBody.roomInfo.fixRoomPrivate);
		ChairStatus[] chairStatusList = fixRoomTexasInfo.gameStatus.chairStatusList;
		if (accountBaseInfo != null && roomEnterBody != null)
		{
			string id = accountBaseInfo.id;
			myChair = -1;
			isPlay = false;
			for (int i = 0; i < roomEnterBody.memberlist.Length; i++)
			{
				RoomMember roomMember = roomEnterBody.memberlist[i];
				if (roomMember.id == id)
				{
					myChair = roomMember.chair;
					Debug.Log("我的座位为++++++++++++++++" + myChair);
					result = false;
					Debug.Log("当前我的筹码为" + roomMember.jetton);
					Debug.Log("当前我钱包的钱为" + chairStatusList[roomMember.chair].allPacketJetton);
					// Wallet shown is total coin minus table chips: 50000 with 10000 on the table
					// shows 40000.
					myStakes.text = MoneyConvert.GetThousandsSeparator(chairStatusList[roomMember.chair].allPacketJetton - roomMember.jetton);
					tableMoney = roomMember.jetton;
					LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(chairStatusList[roomMember.chair].allPacketJetton);
					sameGameBet = chairStatusList[roomMember.chair].willSameGame;
					bool isStand = chairStatusList[roomMember.chair].willStandUp;
					breakRoom = chairStatusList[roomMember.chair].willLobby;
					isPlay = chairStatusList[roomMember.chair].isPlaying;
					Debug.Log("断线重连后各个按钮状态为  坐下" + isSite + "返回房间" + breakRoom + "是否在游戏中" + isPlay);
					BoolStand(isStand);
					BoolLobby(breakRoom);
					BoolSame(sameGameBet);
					break;
				}
			}
		}
		return result;
	}

	private void OpenRules()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
		UGUITools.Push(UGUITools.S_GAME11_UIBDSKRULE, GameConfig.GAME_NAME_BANDARDADU);
	}

	private void OpenHistory()
	{
		Debug.LogError("ClickOpenHistory:" + Time.realtimeSinceStartup);
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
		mHistoryObj.SetActive(value: true);
		mHistoryObj.GetComponent<UIGame11History>().OpenHistory();
	}

	/// <summary>
	/// Shows up to nine newest history badges in both lists; slots past the shown count keep their
	/// previous state, and contentHis needs at least that many children.
	/// </summary>
	private void RefresHis(enHistoryWinShortType[] his)
	{
		int shownCount = 0;
		shownCount = ((his.Length < 9) ? his.Length : 9);
		for (int i = 0; i < shownCount; i++)
		{
			contentHis.transform.GetChild(i).gameObject.SetActive(value: true);
			contentHis_v.transform.GetChild(i).gameObject.SetActive(value: true);
			switch (his[i])
			{
			case enHistoryWinShortType.enWinShort_bandarWin:
				contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
				contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
				break;
			case enHistoryWinShortType.enWinShort_bandarPlayerWin:
				contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
				contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
				break;
			case enHistoryWinShortType.enWinShort_PlayerWin:
				contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
				contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
				break;
			case enHistoryWinShortType.enWinShort_notPlay:
				contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
				contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
				break;
			}
		}
	}

	/// <summary>
	/// Sends the repeat-bet request with an empty bet body and shows the waiting page;
	/// ProcessSameGame closes it when the reply for this chair arrives.
	/// </summary>
	private void SameGame()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
		CS_SUBS_SEND_BET send = new CS_SUBS_SEND_BET
		{
			betCount = 0L
		};
		string gameMsg = JsonUtility.ToJson(send);
		UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "11", (int)SAKONGProto.command.SUBS_WILL_SAME_GAME, gameMsg);
	}

	/// <summary>
	/// Sends the stand-up request the same way; ProcessStandUp closes the waiting page.
	/// </summary>
	private void StandUp()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
		CS_SUBS_SEND_BET send = new CS_SUBS_SEND_BET
		{
			betCount = 0L
		};
		string gameMsg = JsonUtility.ToJson(send);
		UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "11", (int)SAKONGProto.command.SUBS_WILL_STANDUP, gameMsg);
	}

	/// <summary>
	/// Remembers the room type in GameManager, marks breakRoom and sends the back-to-lobby request;
	/// ProcessLobby closes the waiting page. StopCoroutine with a string stops only coroutines
	/// started by that same method name.
	/// </summary>
	private void HandleBackRoomEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
		Debug.LogError("BackLobbyEventHandleBackRoomEvent");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		StopCoroutine("BackLobby");
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if (roomEnterBody != null)
		{
			LMMonoSingleton<GameManager>.GetInstance().backRoomType = roomEnterBody.roomInfo.roomtype;
		}
		breakRoom = true;
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		CS_SUBS_SEND_BET send = new CS_SUBS_SEND_BET
		{
			betCount = 0L
		};
		string gameMsg = JsonUtility.ToJson(send);
		UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "11", (int)SAKONGProto.command.SUBS_WILL_LOBBY, gameMsg);
	}

	/// <summary>
	/// ichair is treated as one-based against tablePeople: with chair 0 occupied, IsHavePlayer(1)
	/// is true. The myChair check compares ichair without that offset, and negative input returns
	/// false.
	/// </summary>
	public bool IsHavePlayer(int ichair)
	{
		if (ichair == myChair)
		{
			return false;
		}
		if (ichair < 0)
		{
			return false;
		}
		if (tablePeople == null)
		{
			return false;
		}
		for (int i = 0; i < tablePeople.Count; i++)
		{
			if (tablePeople[i] + 1 == ichair && tablePeople[i] + 1 > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only for a player who is not seated and while roomPlya is unset, when at most one seat
	/// is free and coin is below banderBuy: capacity 6, five seated and 5000 against 10000 gives
	/// true.
	/// </summary>
	public bool BandarEngh(long coin)
	{
		if (myChair != -1 || roomPlya)
		{
			return false;
		}
		if (tablePeople.Count >= curMaxTable - 1 && coin < banderBuy)
		{
			return true;
		}
		return false;
	}

	public int GetLogicSeq()
	{
		return mLogicSeq;
	}

	/// <summary>
	/// Stores isSit. Seated, every seat gets false; standing, a seat gets true only if it is empty
	/// and tablePeople is below curMaxTable.
	/// </summary>
	private void UpdateSiteState(bool isSit)
	{
		isSite = isSit;
		for (int i = 0; i < curTableS.Length; i++)
		{
			if (isSit)
			{
				Debug.Log("我是坐下的");
				curTableS[i].HiddenOtherSit(false);
				continue;
			}
			Debug.Log("我没有坐下");
			if (tablePeople.Contains(i) || tablePeople.Count >= curMaxTable)
			{
				Debug.Log("当前的最大人数为" + curMaxTable + "当前已经坐了" + tablePeople.Count + "人");
				curTableS[i].HiddenOtherSit(false);
			}
			else
			{
				curTableS[i].HiddenOtherSit(true);
			}
		}
	}

	/// <summary>
	/// Seated enables stand-up and repeat-bet in their off look; not seated disables both with the
	/// greyed sprite 0.
	/// </summary>
	private void UpdateSitBtn(bool sit)
	{
		if (sit)
		{
			standUp.enabled = true;
			standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
			standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
			sameGame.enabled = true;
			sameGame.GetComponent<Image>().sprite = btnDelay[1];
			sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
		}
		else
		{
			standUp.GetComponent<Image>().sprite = btnDelay[0];
			standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
			standUp.enabled = false;
			sameGame.GetComponent<Image>().sprite = btnDelay[0];
			sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
			sameGame.enabled = false;
		}
	}

	/// <summary>
	/// Masks every seat, then for each set chair status unmasks a playing chair or keeps the mask
	/// and shows the wait label; chairState must not be null.
	/// </summary>
	private void ShowMask(ChairStatus[] chairState = null)
	{
		for (int i = 0; i < curTableS.Length; i++)
		{
			curTableS[i].HiddenMask(show: true);
		}
		Debug.Log("当前座位的玩家个数" + chairState.Length);
		for (int j = 0; j < chairState.Length; j++)
		{
			if (chairState[j].bIsSet)
			{
				if (chairState[j].isPlaying)
				{
					curTableS[chairState[j].charId].HiddenMask(show: false);
					curTableS[chairState[j].charId].ShowWait(show: false);
				}
				else
				{
					curTableS[chairState[j].charId].HiddenMask(show: true);
					curTableS[chairState[j].charId].ShowWait(show: true);
				}
			}
		}
	}

	/// <summary>
	/// For each set chair: not playing shows the wait state on seat i. Playing picks the seat
	/// matching charId, hides the banker's bet and shows the banker badge there, and draws the bet
	/// for others; isEnd is passed through to the seat.
	/// </summary>
	private void ShowJetton(ChairStatus[] chairState, SC_SUBS_GAME_STATUS gameStatus, bool isEnd = false)
	{
		for (int i = 0; i < chairState.Length; i++)
		{
			if (!chairState[i].bIsSet)
			{
				continue;
			}
			Debug.Log("当前座位" + chairState[i].charId + "有人+++++++++++");
			if (!chairState[i].isPlaying)
			{
				curTableS[i].ShowWait(show: true);
				curTableS[i].HiddenMask(show: true);
				curTableS[i].ShowBander(show: false);
				continue;
			}
			Debug.Log("当前座位有玩家下注 座位为" + chairState[i].charId);
			for (int j = 0; j < curTableS.Length; j++)
			{
				if (j == chairState[i].charId)
				{
					curTableS[j].ShowWait(show: false);
					curTableS[j].HiddenMask(show: false);
					Debug.Log("Bander为" + gameStatus.button);
					if (j == gameStatus.button)
					{
						Debug.Log("当前座位" + j + "是Bander");
						curTableS[j].ShowMoneyData(false, 0L, chairState[i].jetton, true, isEnd);
						curTableS[j].ShowBander(show: true);
					}
					else
					{
						curTableS[j].ShowMoneyData(true, chairState[i].bet, chairState[i].jetton, true, isEnd);
						curTableS[j].ShowBander(show: false);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// This index parameter selects a Tips sprite and hides the countdown field of the same name.
	/// </summary>
	private void ShowTipText(bool show, int index = 0)
	{
		TipsImg.transform.Find("Image").GetComponent<Image>().sprite = Tips[index];
		TipsImg.SetActive(show);
	}

	/// <summary>
	/// Toggles whether the peek view opens on the next reveal; a peek already open is left as is.
	/// </summary>
	private void ShowCardDomino()
	{
		if (cardDis)
		{
			cardDis = false;
			ShowCard.GetComponent<Image>().sprite = See[1];
		}
		else
		{
			cardDis = true;
			ShowCard.GetComponent<Image>().sprite = See[0];
		}
	}

	/// <summary>
	/// Maps four id blocks of 13 onto the 52 sprites: 1 to 13 go to 0 to 12, 17 to 29 to 13 to 25,
	/// 33 to 45 to 26 to 38, and 49 to 61 to 39 to 51. Id 20 gives rank 4 and poker[16]; any other
	/// id logs and returns null.
	/// </summary>
	public Sprite GetPokerSprite(int iServerPokerID)
	{
		int rank = 0;
		if (iServerPokerID >= 1 && iServerPokerID <= 13)
		{
			rank = iServerPokerID;
			return poker[rank - 1];
		}
		if (iServerPokerID >= 17 && iServerPokerID <= 29)
		{
			rank = iServerPokerID - 16;
			return poker[rank + 12];
		}
		if (iServerPokerID >= 33 && iServerPokerID <= 45)
		{
			rank = iServerPokerID - 32;
			return poker[rank + 25];
		}
		if (iServerPokerID >= 49 && iServerPokerID <= 61)
		{
			rank = iServerPokerID - 48;
			return poker[rank + 38];
		}
		Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + iServerPokerID);
		return null;
	}

	/// <summary>
	/// Flips isShu and asks the whirl manager for the matching orientation.
	/// </summary>
	private void OnClickHS()
	{
		if (isShu)
		{
			isShu = false;
			mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen);
		}
		else
		{
			isShu = true;
			mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen);
		}
	}
}
