/*
 * Turns server replies for bank, transaction, mail, balance and seat changes, and in-game messages
 * for three card games, into events raised on the GlobalEventNotify singleton. Each JsonMessage
 * handler returns at once on a null message. Otherwise it parses the reply into its typed form,
 * fills one field of a new event-args object and raises one event, with nothing returned to the
 * caller. Game messages arrive wrapped in SC_CMD_GAME_MESSAGE, whose body.privatedata holds a
 * second JSON string that JsonUtility parses into the game's sub-message. Most game handlers pass
 * that sub-message's logicSeq to ProcessLogicSeq before raising the event. Apart from the
 * room-data helper rewriting mRoomEnterBody's member list and the balance handler setting the coin
 * on LoginManager, the handlers here change no shared state.
 */
using System.Collections.Generic;
using ClientProto;
using TexaspokerProto;
using DominoProto;
using UnityEngine;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
	/// <summary>
	/// Forwards the last-card notice as a game-message event tagged with the DominoProto
	/// SUBS_SHOW_LAST_CARD command. Unlike most sibling game handlers, it does not pass a logicSeq
	/// to ProcessLogicSeq.
	/// </summary>
	private void HandleLastCardEvent_Game5(JsonMessage jsonMsg)
	{
		// A null message is dropped with no event raised; every JsonMessage handler in this file
		// opens with this guard.
		if (jsonMsg == null)
		{
			return;
		}
		// The outer parse only yields the wrapper; the card data itself is still a JSON string in
		// body.privatedata.
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		// This second parse turns the nested privatedata string into the typed sub-message.
		SC_SUBS_SHOW_LAST_CARD mShowLastCard = JsonUtility.FromJson<SC_SUBS_SHOW_LAST_CARD>(msg.body.privatedata);
		MonoBehaviour.print("--------get from message last card------------");
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		// Listeners share EVENT_CMD_GAME_MSG across sub-messages, so iCmd is what tells them which
		// field of the args is filled.
		eventArgs.iCmd = (int)DominoProto.command.SUBS_SHOW_LAST_CARD;
		eventArgs.mShowLastCard = mShowLastCard;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	/// <summary>
	/// Rebuilds the room's member array with one seat removed or one member appended, then raises
	/// EVENT_CMD_UPDATE_ROOM_DATA with null args so listeners re-read mRoomEnterBody.
	/// mRoomEnterBody and its memberlist must be non-null, because Length is read first.
	/// </summary>
	private void UpdateRoomData(int iChair, RoomMember roomMember, bool bRemove)
	{
		int memberCount = this.mRoomEnterBody.memberlist.Length;
		// An array cannot grow or shrink, so the members are copied into a list for the removal or
		// append, and the list is turned back into an array at the end.
		List<RoomMember> members = new List<RoomMember>();
		for (int i = 0; i < memberCount; i++)
		{
			members.Add(this.mRoomEnterBody.memberlist[i]);
		}
		if (bRemove)
		{
			int index = -1;
			// Only the first member whose chair matches is removed. Example: chairs 0, 2, 5 with
			// iChair 2 give 0, 5. With iChair 3 nothing matches, the members stay as they were,
			// and the array is still replaced and the event still fires.
			for (int j = 0; j < members.Count; j++)
			{
				if (members[j].chair == iChair)
				{
					index = j;
					break;
				}
			}
			if (index >= 0)
			{
				members.RemoveAt(index);
			}
		}
		else
		{
			// The append does not check for a member already on the same chair, so adding to an
			// occupied chair leaves two entries with that chair. When bRemove is true, roomMember
			// is not read at all.
			members.Add(roomMember);
		}
		// A new array is assigned rather than the old one being changed, so code still holding the
		// previous array keeps the old member set.
		this.mRoomEnterBody.memberlist = members.ToArray();
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, null);
	}

	/// <summary>
	/// Wraps the chair and the stand-up body in EventArgs_StandUp and raises the room stand-up
	/// event. Nothing is parsed or checked here; the caller supplies both values.
	/// </summary>
	private void UpdateStandUp(int iChair, SC_CMD_ROOM_STANDUP_body standUpInfo)
	{
		EventArgs_StandUp eventArgs = new EventArgs_StandUp();
		eventArgs.iChairID = iChair;
		eventArgs.standUpInfo = standUpInfo;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, eventArgs);
	}

	/// <summary>
	/// Mirrors UpdateStandUp for sit-down, with its own args type and event id.
	/// </summary>
	private void UpdateSitDown(int iChair, SC_CMD_ROOM_SITDOWN_body sitdownInfo)
	{
		EventArgs_SitDown eventArgs = new EventArgs_SitDown();
		eventArgs.iChairID = iChair;
		eventArgs.sitdownInfo = sitdownInfo;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, eventArgs);
	}

	/// <summary>
	/// The bank query handlers below all raise the same EVENT_CMD_QUEYR_BANK_MSG event, and each
	/// sets only one field of a new EventArgs_QueryBank. A listener can therefore tell the reply
	/// kind by which field this code filled; this one sets mQueryBank.
	/// </summary>
	private void HandQueryBankEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_QUERY_BANK res = jsonMsg.Parse<SC_CMD_QUERY_BANK>();
		EventArgs_QueryBank eventArgs = new EventArgs_QueryBank();
		eventArgs.mQueryBank = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, eventArgs);
	}

	private void HandQueryBankBonusEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		// The bonus reply goes into mBankBonus, on the same args type and the same event as the
		// plain query.
		SC_CMD_QUERY_BANK_BONUS res = jsonMsg.Parse<SC_CMD_QUERY_BANK_BONUS>();
		EventArgs_QueryBank eventArgs = new EventArgs_QueryBank();
		eventArgs.mBankBonus = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, eventArgs);
	}

	private void HandQueryBankDepositEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		// The deposit query fills mBankDesposit; the DoingBank deposit handler further down uses a
		// field of the same name on a different args type and event.
		SC_CMD_QUERY_BANK_DEPOSIT res = jsonMsg.Parse<SC_CMD_QUERY_BANK_DEPOSIT>();
		EventArgs_QueryBank eventArgs = new EventArgs_QueryBank();
		eventArgs.mBankDesposit = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, eventArgs);
	}

	private void HandQueryBankWithdrowEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_QUERY_BANK_WITHDRAW res = jsonMsg.Parse<SC_CMD_QUERY_BANK_WITHDRAW>();
		EventArgs_QueryBank eventArgs = new EventArgs_QueryBank();
		eventArgs.mBankWithDraw = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, eventArgs);
	}

	private void HandQueryBankStatusEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		// The status reply is stored in the field named mBankHistory.
		SC_CMD_QUERY_BANK_STATUS res = jsonMsg.Parse<SC_CMD_QUERY_BANK_STATUS>();
		EventArgs_QueryBank eventArgs = new EventArgs_QueryBank();
		eventArgs.mBankHistory = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, eventArgs);
	}

	private void HandleQueryBankNameLength(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		// The name-length reply joins the same shared bank-query event through mBankNameLength.
		SC_CMD_QUERY_BANK_NAME_LENGTH res = jsonMsg.Parse<SC_CMD_QUERY_BANK_NAME_LENGTH>();
		EventArgs_QueryBank eventArgs = new EventArgs_QueryBank();
		eventArgs.mBankNameLength = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, eventArgs);
	}

	/// <summary>
	/// The insert, deposit and withdraw actions share EVENT_CMD_DOING_BANK_MSG in the same way,
	/// with one EventArgs_DoingBank field set per reply; this one sets mInsertBank.
	/// </summary>
	private void HandInsertBankEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_INSERT_BANK res = jsonMsg.Parse<SC_CMD_INSERT_BANK>();
		EventArgs_DoingBank eventArgs = new EventArgs_DoingBank();
		eventArgs.mInsertBank = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, eventArgs);
	}

	private void HandBankDoingDepositEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_DOING_BANK_DEPOSIT res = jsonMsg.Parse<SC_CMD_DOING_BANK_DEPOSIT>();
		EventArgs_DoingBank eventArgs = new EventArgs_DoingBank();
		eventArgs.mBankDesposit = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, eventArgs);
	}

	private void HandBankDoingWithdrawEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_DOING_BANK_WITHDRAW res = jsonMsg.Parse<SC_CMD_DOING_BANK_WITHDRAW>();
		EventArgs_DoingBank eventArgs = new EventArgs_DoingBank();
		eventArgs.mBankWithDraw = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, eventArgs);
	}

	/// <summary>
	/// Transaction history goes out on EVENT_CMD_QUERY_TRANS_MSG. The Numbergame twin below parses
	/// the same SC_CMD_QUERY_TRANS_ALL reply but raises EVENT_CMD_QUERY_TRANS_MSG_Game7, so which
	/// event fires depends only on which handler the reply was routed to.
	/// </summary>
	private void HandQueryTransEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_QUERY_TRANS_ALL res = jsonMsg.Parse<SC_CMD_QUERY_TRANS_ALL>();
		EventArgs_QueryTrans eventArgs = new EventArgs_QueryTrans();
		eventArgs.mQueryTrans = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_TRANS_MSG, eventArgs);
	}

	private void HandQueryTransNumbergameEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_QUERY_TRANS_ALL res = jsonMsg.Parse<SC_CMD_QUERY_TRANS_ALL>();
		EventArgs_QueryTrans eventArgs = new EventArgs_QueryTrans();
		eventArgs.mQueryTrans = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_TRANS_MSG_Game7, eventArgs);
	}

	/// <summary>
	/// The win/lose reply fills mTransWinlos instead of mQueryTrans on the same args type. It keeps
	/// the same split between the general and Game7 events as the full-history pair.
	/// </summary>
	private void HandQueryTransWlEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_QUERY_TRANS_WINLOSE res = jsonMsg.Parse<SC_CMD_QUERY_TRANS_WINLOSE>();
		EventArgs_QueryTrans eventArgs = new EventArgs_QueryTrans();
		eventArgs.mTransWinlos = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_TRANS_MSG, eventArgs);
	}

	private void HandQueryTransWlNumbergameEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_QUERY_TRANS_WINLOSE res = jsonMsg.Parse<SC_CMD_QUERY_TRANS_WINLOSE>();
		EventArgs_QueryTrans eventArgs = new EventArgs_QueryTrans();
		eventArgs.mTransWinlos = res;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_TRANS_MSG_Game7, eventArgs);
	}

	/// <summary>
	/// Stores the reported balance as the player's coin and then raises EVENT_CMD_CHANGE_HEAD_CHIPS
	/// with null args. No event-args object carries the balance itself.
	/// </summary>
	private void HandCheckBalanceEvent(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_CHECK_BALANCE res = jsonMsg.Parse<SC_CMD_CHECK_BALANCE>();
		// The coin is set before the event fires, so listeners that read it from LoginManager see
		// the new value.
		LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(res.body.balance);
		Debug.LogError("balanceGet:" + res.body.balance);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
	}

	/// <summary>
	/// The mail-read status and bank-rule handlers build their args with object initializers but
	/// follow the same parse, wrap and raise steps, each with its own args type and event.
	/// </summary>
	private void HandleQueryMailIsRead(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_SUBS_QUERY_MAIL_ISREAD res = jsonMsg.Parse<SC_SUBS_QUERY_MAIL_ISREAD>();
		EventArgs_MailIsRead userDataObject = new EventArgs_MailIsRead
		{
			mMailIsRead = res
		};
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, userDataObject);
	}

	private void HandleQueryBankRules(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_BANK_RULE res = jsonMsg.Parse<SC_CMD_BANK_RULE>();
		EventArgs_BankRule userDataObject = new EventArgs_BankRule
		{
			m_BankRule = res
		};
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_BANK_RULES, userDataObject);
	}

	/// <summary>
	/// The Game4 handlers all raise EVENT_CMD_GAME_MSG with a Game4_EventArgs_GameMsg. Most set
	/// iCmd from a literal number (1, 2, 3, 5, 7, 8, 9, 10, 12, 14), while the send-bet handler
	/// takes it from the TexaspokerProto enum.
	/// </summary>
	private void HandSendHandCardEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		// The hand-card data is the nested privatedata JSON, parsed as the TexaspokerProto type.
		TexaspokerProto.SC_SUBS_SEND_HAND_CARD mSendHandCard = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_HAND_CARD>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 1;
		eventArgs.mSendHandCard = mSendHandCard;
		// ProcessLogicSeq runs before SetEvent, so whatever it does with this sequence number is
		// done before any listener handles the event.
		this.ProcessLogicSeq(mSendHandCard.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandSendPublicCardsEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS mSendPublicCard = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 2;
		eventArgs.mSendPublicCard = mSendPublicCard;
		this.ProcessLogicSeq(mSendPublicCard.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandNoticeBetEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_NOTICE_BET mNoticeBet = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_NOTICE_BET>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 3;
		eventArgs.mNoticeBet = mNoticeBet;
		this.ProcessLogicSeq(mNoticeBet.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandSendBetEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_SEND_BET mSendBet = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_BET>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		// This handler takes its tag from the enum rather than a literal, so its iCmd follows
		// TexaspokerProto.command.SUBS_SEND_BET.
		eventArgs.iCmd = (int)TexaspokerProto.command.SUBS_SEND_BET;
		eventArgs.mSendBet = mSendBet;
		this.ProcessLogicSeq(mSendBet.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandCompCardsResEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_COMP_CARDS_RES mCompCardsRes = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 5;
		eventArgs.mCompCardsRes = mCompCardsRes;
		this.ProcessLogicSeq(mCompCardsRes.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandGameStartEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 7;
		// Parses straight into eventArgs.mGameStart and reads logicSeq back from that field, in
		// the same order as the other handlers.
		eventArgs.mGameStart = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_GAME_START>(msg.body.privatedata);
		this.ProcessLogicSeq(eventArgs.mGameStart.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	/// <summary>
	/// The status, pre-selection and update-pre-selection handlers, here and in Game5, skip
	/// ProcessLogicSeq and only raise the event.
	/// </summary>
	private void HandGameStatusEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_GAME_STATUS mGameStatus = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_GAME_STATUS>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 8;
		eventArgs.mGameStatus = mGameStatus;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandPreSelectionEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_PRE_SELECTION mPreSelection = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_PRE_SELECTION>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 9;
		eventArgs.mPreSelection = mPreSelection;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandUpdatePreSelectionEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION mUpdatePreSelection = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 10;
		eventArgs.mUpdatePreSelection = mUpdatePreSelection;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandUpdatePotListEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_UPDATE_POTLIST mUpdatePotlist = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_UPDATE_POTLIST>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 12;
		eventArgs.mUpdatePotlist = mUpdatePotlist;
		this.ProcessLogicSeq(mUpdatePotlist.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandAddChipsEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_ADD_CHIPS mAddChips = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_ADD_CHIPS>(msg.body.privatedata);
		Game4_EventArgs_GameMsg eventArgs = new Game4_EventArgs_GameMsg();
		eventArgs.iCmd = 14;
		eventArgs.mAddChips = mAddChips;
		this.ProcessLogicSeq(mAddChips.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	/// <summary>
	/// Answers an online check instead of raising an event. The query's uniqueId is copied into a
	/// CS_SUBS_IS_ONLINE reply, serialized to JSON and sent back under CMD_GAME_MESSAGE for the
	/// same game id with sub-command 15.
	/// </summary>
	private void HandIsOnlineEvent_Game4(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_IS_ONLINE onlineQuery = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_IS_ONLINE>(msg.body.privatedata);
		TexaspokerProto.CS_SUBS_IS_ONLINE reply = new TexaspokerProto.CS_SUBS_IS_ONLINE();
		// The reply carries only the uniqueId taken from the query, which ties the answer to that
		// query.
		reply.uniqueId = onlineQuery.uniqueId;
		string replyJson = JsonUtility.ToJson(reply);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, msg.gameid, 15, replyJson);
	}

	/// <summary>
	/// The Game5 handlers mirror the Game4 ones, but they take iCmd from DominoProto.command and
	/// use sub-message types written without a namespace, which resolve through the imported
	/// namespaces.
	/// </summary>
	private void HandSendHandCardEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_SEND_HAND_CARD mSendHandCard = JsonUtility.FromJson<SC_SUBS_SEND_HAND_CARD>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_SEND_HAND_CARD;
		eventArgs.mSendHandCard = mSendHandCard;
		this.ProcessLogicSeq(mSendHandCard.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandSendPublicCardsEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_SEND_PUBLIC_CARDS mSendPublicCard = JsonUtility.FromJson<SC_SUBS_SEND_PUBLIC_CARDS>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_SEND_PUBLIC_CARDS;
		eventArgs.mSendPublicCard = mSendPublicCard;
		this.ProcessLogicSeq(mSendPublicCard.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandNoticeBetEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_NOTICE_BET mNoticeBet = JsonUtility.FromJson<SC_SUBS_NOTICE_BET>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_NOTICE_BET;
		eventArgs.mNoticeBet = mNoticeBet;
		this.ProcessLogicSeq(mNoticeBet.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandSendBetEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_SEND_BET mSendBet = JsonUtility.FromJson<SC_SUBS_SEND_BET>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_SEND_BET;
		eventArgs.mSendBet = mSendBet;
		this.ProcessLogicSeq(mSendBet.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandCompCardsResEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_COMP_CARDS_RES mCompCardsRes = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_COMP_CARDS_RES;
		eventArgs.mCompCardsRes = mCompCardsRes;
		this.ProcessLogicSeq(mCompCardsRes.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandGameStartEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_GAME_START;
		// As in Game4, the start data is parsed into the args field and its logicSeq is read from
		// there before the event is raised.
		eventArgs.mGameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(msg.body.privatedata);
		this.ProcessLogicSeq(eventArgs.mGameStart.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandGameStatusEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_GAME_STATUS mGameStatus = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_GAME_STATUS;
		eventArgs.mGameStatus = mGameStatus;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandPreSelectionEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_PRE_SELECTION mPreSelection = JsonUtility.FromJson<SC_SUBS_PRE_SELECTION>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_PRE_SELECTION;
		eventArgs.mPreSelection = mPreSelection;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandUpdatePreSelectionEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_UPDATE_PRESELECTION mUpdatePreSelection = JsonUtility.FromJson<SC_SUBS_UPDATE_PRESELECTION>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_UPDATE_PRESELECTION;
		eventArgs.mUpdatePreSelection = mUpdatePreSelection;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	private void HandUpdatePotListEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_UPDATE_POTLIST mUpdatePotlist = JsonUtility.FromJson<SC_SUBS_UPDATE_POTLIST>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_UPDATE_POTLIST;
		eventArgs.mUpdatePotlist = mUpdatePotlist;
		this.ProcessLogicSeq(mUpdatePotlist.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	/// <summary>
	/// This Game5 handler parses the add-chips data as the TexaspokerProto type while tagging it
	/// with the DominoProto SUBS_ADD_CHIPS command.
	/// </summary>
	private void HandAddChipsEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		TexaspokerProto.SC_SUBS_ADD_CHIPS mAddChips = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_ADD_CHIPS>(msg.body.privatedata);
		Game5_EventArgs_GameMsg eventArgs = new Game5_EventArgs_GameMsg();
		eventArgs.iCmd = (int)DominoProto.command.SUBS_ADD_CHIPS;
		eventArgs.mAddChips = mAddChips;
		this.ProcessLogicSeq(mAddChips.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	/// <summary>
	/// Echoes the query's uniqueId back and raises no event. The reply is built from the same
	/// SC_SUBS_IS_ONLINE type it parsed and is sent for the same game id with the DominoProto
	/// SUBS_IS_ONLINE sub-command.
	/// </summary>
	private void HandIsOnlineEvent_Game5(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		SC_SUBS_IS_ONLINE onlineQuery = JsonUtility.FromJson<SC_SUBS_IS_ONLINE>(msg.body.privatedata);
		SC_SUBS_IS_ONLINE reply = new SC_SUBS_IS_ONLINE();
		reply.uniqueId = onlineQuery.uniqueId;
		string replyJson = JsonUtility.ToJson(reply);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, msg.gameid, (int)DominoProto.command.SUBS_IS_ONLINE, replyJson);
	}

	/// <summary>
	/// The Game6 handlers use Poker7Proto types written with their full namespace, and set iCmd to
	/// the literals 1, 2 and 3.
	/// </summary>
	private void HandCallIn_Game6(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		Poker7Proto.SC_SUBS_CALL_IN mCallIn = JsonUtility.FromJson<Poker7Proto.SC_SUBS_CALL_IN>(msg.body.privatedata);
		Game6_EventArgs_GameMsg eventArgs = new Game6_EventArgs_GameMsg();
		eventArgs.iCmd = 1;
		eventArgs.mCallIn = mCallIn;
		this.ProcessLogicSeq(mCallIn.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	/// <summary>
	/// Parses the same SC_SUBS_CALL_IN type and fills the same mCallIn field as HandCallIn_Game6.
	/// Only iCmd 2 instead of 1 tells listeners that the message was routed here.
	/// </summary>
	private void HandCallOut_Game6(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		Poker7Proto.SC_SUBS_CALL_IN mCallIn = JsonUtility.FromJson<Poker7Proto.SC_SUBS_CALL_IN>(msg.body.privatedata);
		Game6_EventArgs_GameMsg eventArgs = new Game6_EventArgs_GameMsg();
		eventArgs.iCmd = 2;
		eventArgs.mCallIn = mCallIn;
		this.ProcessLogicSeq(mCallIn.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}

	/// <summary>
	/// Fills mSendFull with iCmd 3 and, like the other Game6 handlers, passes the logicSeq to
	/// ProcessLogicSeq before raising the event.
	/// </summary>
	private void HandSetFull_Game6(JsonMessage jsonMsg)
	{
		if (jsonMsg == null)
		{
			return;
		}
		SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
		Poker7Proto.SC_SUBS_SET_FULL mSendFull = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SET_FULL>(msg.body.privatedata);
		Game6_EventArgs_GameMsg eventArgs = new Game6_EventArgs_GameMsg();
		eventArgs.iCmd = 3;
		eventArgs.mSendFull = mSendFull;
		this.ProcessLogicSeq(mSendFull.logicSeq);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
	}
}
