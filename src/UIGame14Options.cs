/*
 * Drives the Big Two options side panel. OpenGame14BackPage checks whether the local account id
 * appears in the current room's member list, sets the sit/stand button on both the landscape and
 * portrait layouts, then slides the panel in. The close, rules and sit/stand handlers pop the
 * panel through UGUITools and may push another page or send a game-14 message. The leave-room
 * handler keeps the panel open and asks for confirmation first. Button listeners and the global
 * stand-up/sit-down subscriptions are added in OnEnable and removed in OnDisable, so they exist
 * only while the panel is active. Room and account state are read fresh from the LobbyManager and
 * LoginManager singletons on each call.
 */
using System;
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIGame14Options : MonoBehaviour
{
	[SerializeField]
	private Image mRootImage;

	[SerializeField]
	private Button mCloseButton;

	[SerializeField]
	private Button mCloseMask;

	[SerializeField]
	private Button RuleBtn;

	[SerializeField]
	private Button mStandOprButton;

	[SerializeField]
	private Button mBackToRoomButton;

	[SerializeField]
	private Image mStandOprUpImage;

	[SerializeField]
	private Image mStandOprDownImage;

	[SerializeField]
	private Text mStandOprText;

	/// <summary>
	/// Root of the landscape layout; verticalRoot holds the portrait layout, whose controls are the
	/// S-suffixed fields below.
	/// </summary>
	[SerializeField]
	private GameObject horizontalRoot;

	[SerializeField]
	private GameObject verticalRoot;

	/// <summary>
	/// Portrait counterparts of the controls above. OpenGame14BackPage updates both sets, so either
	/// layout is already correct when the orientation flips.
	/// </summary>
	[SerializeField]
	private Button mCloseButtonS;

	[SerializeField]
	private Button RuleBtnS;

	[SerializeField]
	private Button mStandOprButtonS;

	[SerializeField]
	private Button mBackToRoomButtonS;

	[SerializeField]
	private Image mStandOprUpImageS;

	[SerializeField]
	private Image mStandOprDownImageS;

	[SerializeField]
	private Text mStandOprTextS;

	private void Start()
	{
	}

	private void Update()
	{
		// This runs every frame, so rotating the device switches layouts at once. A layout is
		// hidden by scaling its Y to 0 rather than deactivating it. A square screen takes the
		// portrait branch.
		if (Screen.width > Screen.height)
		{
			horizontalRoot.transform.localScale = new Vector3(1f, 1f, 1f);
			verticalRoot.transform.localScale = new Vector3(1f, 0f, 1f);
		}
		else
		{
			horizontalRoot.transform.localScale = new Vector3(1f, 0f, 1f);
			verticalRoot.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	private void OnDestroy()
	{
		// Unsubscribes only when GetInstanceWithoutCreate returns an instance. If the panel was
		// disabled first, OnDisable has already removed these subscriptions.
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleStanUpEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleSitDownEvent);
		}
		mCloseMask = null;
		mRootImage = null;
		mCloseButton = null;
		RuleBtn = null;
		mStandOprButton = null;
		mBackToRoomButton = null;
		mStandOprUpImage = null;
		mStandOprDownImage = null;
		mStandOprText = null;
		mStandOprUpImageS = null;
		mStandOprDownImageS = null;
		mStandOprTextS = null;
	}

	private void OnEnable()
	{
		// The mask and the close button share HandleCloseEvent, so clicking outside the panel
		// closes it with the same slide-out.
		mCloseMask.onClick.AddListener(HandleCloseEvent);
		mCloseButton.onClick.AddListener(HandleCloseEvent);
		RuleBtn.onClick.AddListener(HandleRuleEvent);
		mStandOprButton.onClick.AddListener(HandleStandOprEvent);
		mBackToRoomButton.onClick.AddListener(HandleBackRoomEvent);
		// The portrait close button uses HandleCloseEventNew, which pops at once without sliding.
		// The other portrait buttons share the landscape handlers.
		mCloseButtonS.onClick.AddListener(HandleCloseEventNew);
		RuleBtnS.onClick.AddListener(HandleRuleEvent);
		mStandOprButtonS.onClick.AddListener(HandleStandOprEvent);
		mBackToRoomButtonS.onClick.AddListener(HandleBackRoomEvent);
		// Subscribed here and removed in OnDisable, so a stand-up event closes the panel only
		// while it is enabled.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleStanUpEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleSitDownEvent);
	}

	private void OnDisable()
	{
		// Each RemoveListener must pass the same method group as its AddListener in OnEnable.
		// Otherwise the old listener stays attached and fires twice after the next enable.
		mCloseMask.onClick.RemoveListener(HandleCloseEvent);
		mCloseButton.onClick.RemoveListener(HandleCloseEvent);
		RuleBtn.onClick.RemoveListener(HandleRuleEvent);
		mStandOprButton.onClick.RemoveListener(HandleStandOprEvent);
		mBackToRoomButton.onClick.RemoveListener(HandleBackRoomEvent);
		mCloseButtonS.onClick.RemoveListener(HandleCloseEventNew);
		RuleBtnS.onClick.RemoveListener(HandleRuleEvent);
		mStandOprButtonS.onClick.RemoveListener(HandleStandOprEvent);
		mBackToRoomButtonS.onClick.RemoveListener(HandleBackRoomEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleStanUpEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleSitDownEvent);
	}

	/// <summary>
	/// Called to show the panel. The player counts as seated when the account id equals some member
	/// id in roomEnterBody; the button then offers stand up, otherwise sit down.
	/// </summary>
	public void OpenGame14BackPage()
	{
		bool isSeated = false;
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		// If there is no account or no room body, isSeated stays false and the panel offers sit
		// down.
		if (accountBaseInfo != null)
		{
			string id = accountBaseInfo.id;
			SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
			if (roomEnterBody != null)
			{
				int memberCount = roomEnterBody.memberlist.Length;
				for (int i = 0; i < memberCount; i++)
				{
					RoomMember roomMember = roomEnterBody.memberlist[i];
					if (roomMember.id == id)
					{
						isSeated = true;
						break;
					}
				}
			}
		}
		if (isSeated)
		{
			mStandOprUpImage.gameObject.SetActive(true);
			mStandOprDownImage.gameObject.SetActive(false);
			mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_STAND_UP);
			mStandOprUpImageS.gameObject.SetActive(true);
			mStandOprDownImageS.gameObject.SetActive(false);
			mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_STAND_UP);
		}
		else
		{
			mStandOprUpImage.gameObject.SetActive(false);
			mStandOprDownImage.gameObject.SetActive(true);
			mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SIT_DOWN);
			mStandOprUpImageS.gameObject.SetActive(false);
			mStandOprDownImageS.gameObject.SetActive(true);
			mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SIT_DOWN);
		}
		// Slides the root to local x -418 over 0.4 s after a 0.1 s delay. The close handlers move
		// it back to -718.
		mRootImage.rectTransform.DOLocalMoveX(-418f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
			.OnComplete(delegate
			{
			});
	}

	/// <summary>
	/// Returns the lowest chair index in 0..3 that no member occupies. Example: members in chairs 0
	/// and 2 give 1. It also returns 0 when all four chairs are taken or there is no room body, so
	/// 0 alone does not prove chair 0 is free.
	/// </summary>
	private int GetEmptyChairID()
	{
		int result = 0;
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if (roomEnterBody != null)
		{
			int memberCount = roomEnterBody.memberlist.Length;
			for (int i = 0; i < 4; i++)
			{
				bool isChairTaken = false;
				for (int j = 0; j < memberCount; j++)
				{
					RoomMember roomMember = roomEnterBody.memberlist[j];
					int chair = roomMember.chair;
					if (i == chair)
					{
						isChairTaken = true;
						break;
					}
				}
				if (!isChairTaken)
				{
					result = i;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Runs on EVENT_CMD_ROOM_STANDUP from GlobalEventNotify. It slides the panel to -718 in 0.25
	/// s, against 0.3 s for the close button, and pops it when the tween completes.
	/// </summary>
	private void HandleStanUpEvent(int iEventID, object args)
	{
		mRootImage.rectTransform.DOLocalMoveX(-718f, 0.25f).SetEase(Ease.OutQuad).OnComplete(delegate
		{
			UGUITools.Pop(UGUITools.S_GAME14_BIG2Options);
		});
	}

	private void HandleSitDownEvent(int iEventID, object args)
	{
	}

	private void HandleCloseEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Close));
		// Pop waits for OnComplete, so the panel is removed only after it has slid out to x -718.
		mRootImage.rectTransform.DOLocalMoveX(-718f, 0.3f).SetEase(Ease.OutQuad).OnComplete(delegate
		{
			UGUITools.Pop(UGUITools.S_GAME14_BIG2Options);
		});
	}

	private void HandleCloseEventNew()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Close));
		UGUITools.Pop(UGUITools.S_GAME14_BIG2Options);
	}

	/// <summary>
	/// Picks one of three outcomes from the current room state. A seated player requests a
	/// stand-up, an unseated player in a full room gets a tip, and anyone else opens the buy-in
	/// page on the first free chair.
	/// </summary>
	private void HandleStandOprEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		bool isSeated = false;
		bool isRoomFull = false;
		string roomId = string.Empty;
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountBaseInfo != null)
		{
			string id = accountBaseInfo.id;
			SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
			if (roomEnterBody != null)
			{
				roomId = roomEnterBody.roomid;
				int memberCount = roomEnterBody.memberlist.Length;
				// Full means the member count equals roomInfo.maxmember, e.g. 4 members with
				// maxmember 4. A seated player in a full room still takes the stand-up branch,
				// because isSeated is tested first.
				if (memberCount == LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.maxmember)
				{
					isRoomFull = true;
				}
				for (int i = 0; i < memberCount; i++)
				{
					RoomMember roomMember = roomEnterBody.memberlist[i];
					if (roomMember.id == id)
					{
						isSeated = true;
						break;
					}
				}
			}
		}
		// The panel is popped before any branch runs, so it closes whichever outcome follows.
		UGUITools.Pop(UGUITools.S_GAME14_BIG2Options);
		string betJson = string.Empty;
		if (isSeated)
		{
			// The stand-up request is a WAIT bet with CT_INVALID and no cards. It is serialised
			// with JsonUtility and sent as SUBS_WILL_STAND_UP inside a game-14 CMD_GAME_MESSAGE,
			// after the network page is pushed.
			Big2Proto.CS_SUBS_SEND_BET betReq = new Big2Proto.CS_SUBS_SEND_BET();
			betReq.betType = Big2Proto.enTPBetState.enTPBetState_WAIT;
			betReq.playCardType = Big2Proto.enTPCardType.CT_INVALID;
			betReq.cardList = null;
			betJson = JsonUtility.ToJson(betReq);
			UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
			UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "14", (int)Big2Proto.command.SUBS_WILL_STAND_UP, betJson);
		}
		else if (isRoomFull)
		{
			GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
			if (tipsObj != null)
			{
				UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
				if (tipsPage != null)
				{
					string tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_FAIL_FULL);
					tipsPage.OpenTipsPage(tipText, 1f);
				}
			}
		}
		else
		{
			SC_CMD_ROOM_ENTER_body roomBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
			FixRoomInfo roomInfo = roomBody.roomInfo;
			// The small stake comes from parsing the room's fixRoomPrivate JSON as
			// FixRoomBig2Info. It goes to the buy-in page along with the account's coin, the room
			// id and GetEmptyChairID.
			Big2Proto.FixRoomBig2Info fixRoomBig2Info = JsonUtility.FromJson<Big2Proto.FixRoomBig2Info>(roomInfo.fixRoomPrivate);
			long coin = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
			Debug.Log("当前我的钱为++++++++++++++" + coin);
			GameObject buyInObj = UGUITools.Push(UGUITools.S_GAME14_BIG2BuyIn, GameConfig.GAME_NAME_BIG2);
			if (buyInObj != null)
			{
				UIGame14BuyIn buyInPage = buyInObj.GetComponent<UIGame14BuyIn>();
				if (buyInPage != null)
				{
					buyInPage.OpenTakeCoinPage(coin, fixRoomBig2Info.smallStake, roomId, GetEmptyChairID(), false);
				}
			}
		}
	}

	private void HandleQuickSeatEvent()
	{
		LMMonoSingleton<LobbyManager>.GetInstance().mChairId = -1;
		LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat("14", LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.roomtype, -1, -1);
	}

	private void HandleRuleEvent()
	{
		UGUITools.Pop(UGUITools.S_GAME14_BIG2Options);
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		UGUITools.Push(UGUITools.S_GAME14_BIG2Rule, GameConfig.GAME_NAME_BIG2);
	}

	/// <summary>
	/// Stores the room type in GameManager.backRoomType before asking for confirmation; nothing is
	/// sent until SendBackMsg receives OK.
	/// </summary>
	private void HandleBackRoomEvent()
	{
		Debug.LogError("BackLobbyEventHandleBackRoomEvent");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if (roomEnterBody != null)
		{
			LMMonoSingleton<GameManager>.GetInstance().backRoomType = roomEnterBody.roomInfo.roomtype;
		}
		ShowTuiChuBox();
	}

	/// <summary>
	/// Opens an OK/cancel message box with the notice title and leave-confirmation text, and
	/// SendBackMsg as its callback.
	/// </summary>
	private void ShowTuiChuBox()
	{
		GameObject msgBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
		UIMessageBoxPage msgBox = msgBoxObj.GetComponent<UIMessageBoxPage>();
		if (msgBox != null)
		{
			msgBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE), SendBackMsg);
		}
	}

	/// <summary>
	/// Message box callback. The box is popped for either choice, and only OK sends
	/// SUBS_WILL_LOBBY, carrying a PASS bet with CT_SINGLE and no cards.
	/// </summary>
	private void SendBackMsg(enBoxType eType)
	{
		UGUITools.Pop(UGUITools.S_MESSAGEBOX);
		if (eType == enBoxType.OK)
		{
			UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
			Big2Proto.CS_SUBS_SEND_BET betReq = new Big2Proto.CS_SUBS_SEND_BET();
			betReq.cardList = null;
			betReq.betType = Big2Proto.enTPBetState.enTPBetState_PASS;
			betReq.playCardType = Big2Proto.enTPCardType.CT_SINGLE;
			string data = JsonUtility.ToJson(betReq);
			UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
			UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "14", (int)Big2Proto.command.SUBS_WILL_LOBBY, data);
		}
	}

	private void StandUp()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
		Big2Proto.CS_SUBS_SEND_BET betReq = new Big2Proto.CS_SUBS_SEND_BET();
		betReq.cardList = null;
		betReq.betType = Big2Proto.enTPBetState.enTPBetState_PASS;
		betReq.playCardType = Big2Proto.enTPCardType.CT_SINGLE;
		string data = JsonUtility.ToJson(betReq);
		UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "14", (int)Big2Proto.command.SUBS_WILL_STAND_UP, data);
	}
}
