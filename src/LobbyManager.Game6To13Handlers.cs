/*
 * Relays server game messages for several games to the rest of the client as local events. Each
 * handler parses the JsonMessage envelope as SC_CMD_GAME_MESSAGE and decodes the JSON string in
 * body.privatedata into a game-specific payload. It then wraps the payload in a per-game
 * event-args object, tags it with an integer command value and raises it through
 * GlobalEventNotify. Most handlers raise the shared EVENT_CMD_GAME_MSG id, so listeners tell the
 * games apart by the args class and iCmd; room-list replies and the roulette leave reply use their
 * own event ids. Six Game6 handlers pass the payload's logicSeq to ProcessLogicSeq before raising
 * their event, and a null message never raises an event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Net.Sockets;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
  
    /// <summary>
    /// Relays a Poker7 bet as a Game6 event. When jsonMsg is null the handler returns without doing
    /// anything, so listeners get no event and ProcessLogicSeq is not called.
    /// </summary>
    void HandBet_Game6(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            // Decoding takes two passes: Parse unwraps the envelope, and the game payload is a
            // second JSON document carried as a string in body.privatedata. Nothing here catches
            // exceptions, so a malformed envelope or payload throws out of the handler before any
            // event is raised.
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_SEND_BET bet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_BET>(msg.body.privatedata);

            // A new args object is built for every message. Only the payload field that matches
            // iCmd is set and the others keep their defaults, so listeners must pick the field
            // according to iCmd.
            Game6_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game6_EventArgs_GameMsg ();
            mGame1_EventArgs_GameMsg.iCmd = (int)Poker7Proto.command.SUBS_SEND_BET;
            mGame1_EventArgs_GameMsg.mSendBet = bet;
            // Called before SetEvent, so whatever it does with this sequence number has finished
            // by the time listeners receive the bet.
            ProcessLogicSeq (bet.logicSeq); 
            // Handlers for Game6, Game7, Game12 and Game13 all raise this same event id. A
            // listener has to check the args class first and only then compare iCmd against its
            // own game's command enum.
            GlobalEventNotify.GetInstance ().SetEvent (GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    ///////////////GAME6///////////
    void HandFold_Game6(JsonMessage jsonMsg)
    {
        // A fold decodes the same SC_SUBS_SEND_BET type as an ordinary bet and stores it in the
        // same mSendBet field. Only the iCmd value SUBS_SEND_BET_FOLD tells the two apart, so
        // listeners must test iCmd before treating mSendBet as a placed bet.
        if(jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_SEND_BET bet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_BET>(msg.body.privatedata);
            Game6_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game6_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)Poker7Proto.command.SUBS_SEND_BET_FOLD;
            mGame1_EventArgs_GameMsg.mSendBet = bet;
            // The logicSeq is taken from the fold payload and handled before the event, in the
            // same order as for a bet.
            ProcessLogicSeq(bet.logicSeq); 
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }

    }

    /// <summary>
    /// Relays a dealt-hand message; the payload type is SC_SUBS_SEND_HAND_CARD and it goes into
    /// mSendHandCard rather than mSendBet.
    /// </summary>
    void HandSendCard_Game6(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {

            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_SEND_HAND_CARD bet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_HAND_CARD>(msg.body.privatedata);
            Game6_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game6_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)Poker7Proto.command.SUBS_SEND_HAND_CARD;
            mGame1_EventArgs_GameMsg.mSendHandCard = bet;
             // The sequence number comes from the hand-card payload and is handled ahead of
             // SetEvent, as in the bet and fold handlers.
             ProcessLogicSeq (bet.logicSeq);
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }


    /// <summary>
    /// Relays a card-comparison result, decoded as SC_SUBS_COMP_CARDS_RES and stored in
    /// mCompCardsRes under SUBS_COMP_CARDS_RES.
    /// </summary>
    void HandCompRes_Game6(JsonMessage jsonMsg)
	{
		if (jsonMsg != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			Poker7Proto.SC_SUBS_COMP_CARDS_RES bet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);

			Game6_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game6_EventArgs_GameMsg ();
			mGame1_EventArgs_GameMsg.iCmd = (int)Poker7Proto.command.SUBS_COMP_CARDS_RES;
			mGame1_EventArgs_GameMsg.mCompCardsRes = bet;
			// The comparison payload also carries a logicSeq, and it is handled before listeners
			// run.
			ProcessLogicSeq (bet.logicSeq);
			GlobalEventNotify.GetInstance ().SetEvent (GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
		}

	}

	/// <summary>
	/// A save message decodes the same SC_SUBS_COMP_CARDS_RES type as a comparison result, but it
	/// is tagged SUBS_COMP_CARDS_SAVE and placed in mCompCardsRes2. A listener that reads
	/// mCompCardsRes for this command finds it unset.
	/// </summary>
	void HandSave_Game6(JsonMessage jsonMsg)
	{
		if (jsonMsg != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			Poker7Proto.SC_SUBS_COMP_CARDS_RES bet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);

			Game6_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game6_EventArgs_GameMsg ();
			mGame1_EventArgs_GameMsg.iCmd = (int)Poker7Proto.command.SUBS_COMP_CARDS_SAVE;
			mGame1_EventArgs_GameMsg.mCompCardsRes2 = bet;
			ProcessLogicSeq (bet.logicSeq);
			GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
		}

	}
	//////////////GAME START/////


	void HandGameStart_Game6(JsonMessage jsonMsg)
    {
        // Relays the Poker7 round start as SC_SUBS_GAME_START in mGameStart; its logicSeq is
        // handled before the event like the other round messages.
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_GAME_START bet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_GAME_START>(msg.body.privatedata);

            Game6_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game6_EventArgs_GameMsg ();
            mGame1_EventArgs_GameMsg.iCmd = (int)Poker7Proto.command.SUBS_GAME_START;
            mGame1_EventArgs_GameMsg.mGameStart = bet;
            ProcessLogicSeq (bet.logicSeq);
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }

    /// <summary>
    /// Relays the return-to-lobby reply into mBackLobby. Unlike the round messages above, this
    /// handler does not call ProcessLogicSeq, so no sequence number is consumed here.
    /// </summary>
    void HandGameLeave_Game6(JsonMessage jsonMsg)
    {

        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_ROOM_BACKLOBBY game = JsonUtility.FromJson<Poker7Proto.SC_SUBS_ROOM_BACKLOBBY>(msg.body.privatedata);

            Game6_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game6_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)Poker7Proto.command.SUBS_ROOM_BACKLOBBY;
            mGame1_EventArgs_GameMsg.mBackLobby = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a balance refresh into mRefreshBalance under SUBS_REFRESH_BALANCE. Like the leave
    /// handler, it raises the event without calling ProcessLogicSeq.
    /// </summary>
    void HandleRefreshBalance_Game6(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Poker7Proto.SC_SUBS_REFRESH_BALANCE re = JsonUtility.FromJson<Poker7Proto.SC_SUBS_REFRESH_BALANCE>(msg.body.privatedata);
            Game6_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game6_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)Poker7Proto.command.SUBS_REFRESH_BALANCE;
            mGame1_EventArgs_GameMsg.mRefreshBalance = re;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);

        }

    }
    //////////////GAME START END///

    //////////////GAME 7 START /////////
    void HandleBet_Game7(JsonMessage jsonMsg)
    {
        // Relays a roulette (RouletteProto) bet as Game7 args in mBet. No Game7 handler calls
        // ProcessLogicSeq; every payload goes straight to SetEvent.
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_SEND_BET game = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_SEND_BET;
            mGame1_EventArgs_GameMsg.mBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }

    }
    /// <summary>
    /// Relays the roulette room's return-to-lobby reply into mLeaveGame. This differs from
    /// HandleRouletteLeaveEvent, which raises its own event id with a different args class.
    /// </summary>
    void HandleLeave_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_ROOM_BACKLOBBY game = JsonUtility.FromJson<RouletteProto.SC_SUBS_ROOM_BACKLOBBY>(msg.body.privatedata);
           
            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_ROOM_BACKLOBBY;
            mGame1_EventArgs_GameMsg.mLeaveGame = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a doubled-bet reply, decoded as SC_SUBS_SEND_BET_2X and stored in m2xBet under
    /// SUBS_SEND_BET_2X.
    /// </summary>
    void Handle2xBet_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_SEND_BET_2X game = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_2X>(msg.body.privatedata);
           
            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_SEND_BET_2X;
            mGame1_EventArgs_GameMsg.m2xBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays an undo-bet reply into mUndoBet under SUBS_SEND_BET_UNDO.
    /// </summary>
    void HandleUndoBet_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_SEND_BET_UNDO game = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_UNDO>(msg.body.privatedata);
          
            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_SEND_BET_UNDO;
            mGame1_EventArgs_GameMsg.mUndoBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a repeat-bet reply. The payload and command use the name SUBS_SEND_SAME_GAME while
    /// the args field is mSameBet, so listeners match on that command value.
    /// </summary>
    void HandleSameBet_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_SEND_SAME_GAME game = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_SAME_GAME>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_SEND_SAME_GAME;
            mGame1_EventArgs_GameMsg.mSameBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }

    /// <summary>
    /// Relays a clear-bet reply into mClearBet under SUBS_SEND_BET_CLEAR.
    /// </summary>
    void HandleClearBet_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_SEND_BET_CLEAR game = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CLEAR>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_SEND_BET_CLEAR;
            mGame1_EventArgs_GameMsg.mClearBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }

    /// <summary>
    /// Relays the roulette round start into mStart. Game6 stores its start in mGameStart, so the
    /// field name depends on which args class a listener receives.
    /// </summary>
    void HandleGameStart_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_GAME_START game = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_START>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_GAME_START;
            mGame1_EventArgs_GameMsg.mStart = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }

    /// <summary>
    /// Relays a bet-confirmation reply into mConfirmBet under SUBS_SEND_BET_CONFIRM.
    /// </summary>
    void HandleConfirmBet_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_SEND_BET_CONFIRM game = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CONFIRM>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_SEND_BET_CONFIRM;
            mGame1_EventArgs_GameMsg.mConfirmBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }

    /// <summary>
    /// Relays the round result. The payload type, enum member and args field are spelled
    /// SC_SUBS_GAME_RESULET, SUBS_GAME_RESULET and mGameRes, and listeners must use those exact
    /// names.
    /// </summary>
    void HandleGameRes_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_GAME_RESULET game = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_RESULET>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_GAME_RESULET;
            mGame1_EventArgs_GameMsg.mGameRes = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays the dealing phase notice into mDealing under SUBS_GAME_DEALING.
    /// </summary>
    void HandleGameDealing_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_GAME_DEALING game = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_DEALING>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_GAME_DEALING;
            mGame1_EventArgs_GameMsg.mDealing = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }

    /// <summary>
    /// Relays the stop-betting notice into mStopBet under SUBS_GAME_STOP_BET.
    /// </summary>
    void HandleGameStopBet_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_GAME_STOP_BET game = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_STOP_BET>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_GAME_STOP_BET;
            mGame1_EventArgs_GameMsg.mStopBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a history query reply into mHistory under SUBS_QUERY_HISTORY.
    /// </summary>
    void HandQuertHistoryEvent_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_HISTORY game = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_QUERY_HISTORY;
            mGame1_EventArgs_GameMsg.mHistory = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays the roulette room-list reply. It uses its own args class and the
    /// EVENT_CMD_QUERY_ROOMLIST_GAME7 id instead of the shared game-message id, and it sets no
    /// iCmd.
    /// </summary>
    void HandQueryRoomListEvent_Game7(JsonMessage jsonMsg)
    {
      
        // Called before the null check, so it runs even when jsonMsg is null and no room-list
        // event follows.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_ROOMLIST game = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROOMLIST>(msg.body.privatedata);
            // This args class holds only the room-list payload in mQueryRoomListRes; listeners on
            // the shared game-message event never see it.
            EventArgs_QueryRoomList_Game7 mEventArgs_QueryRoomList_Game1 = new EventArgs_QueryRoomList_Game7();
            mEventArgs_QueryRoomList_Game1.mQueryRoomListRes = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME7, mEventArgs_QueryRoomList_Game1);
        }
    }
    /// <summary>
    /// Relays a row-history reply. The field is spelled mRowHistoy and the command is
    /// SUBS_QUERY_ROW_HISTORY.
    /// </summary>
    void HandleHistoryRowEvent_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_ROW_HISTORY game = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_QUERY_ROW_HISTORY;
            mGame1_EventArgs_GameMsg.mRowHistoy = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a history-detail reply into mHistoyDetail under SUBS_QUERY_HISTORY_Detail.
    /// </summary>
    void HandleHistoryDetailEvent_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_HISTORY_Detail game = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_QUERY_HISTORY_Detail;
            mGame1_EventArgs_GameMsg.mHistoyDetail = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a bet-error reply into m_BetError under SUBS_BET_ERROR.
    /// </summary>
    void HandleBetErrorEvent_Game7(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_BET_ERROR game = JsonUtility.FromJson<RouletteProto.SC_SUBS_BET_ERROR>(msg.body.privatedata);

            Game7_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game7_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_BET_ERROR;
            mGame1_EventArgs_GameMsg.m_BetError = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    ///////////////end game 7 

    ///// game 12 start///

    void HandQueryRoomListEvent_Game12(JsonMessage jsonMsg)
    {

        // Called before the null check, so it runs for a null message too, and the log line below
        // prints in either case.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        print("HandQueryRoomListEvent_Game7 ok");
        if (jsonMsg != null)
        {
            // Same two-pass decode as the game messages, but the payload is OGLOKProto's room-list
            // type.
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_QUERY_ROOMLIST game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_QUERY_ROOMLIST>(msg.body.privatedata);
            EventArgs_QueryRoomList_Game12 mEventArgs_QueryRoomList_Game2 = new EventArgs_QueryRoomList_Game12();
            mEventArgs_QueryRoomList_Game2.mQueryRoomListRes = game;
            // Raised under the Game12 room-list id with its own args class, kept apart from
            // EVENT_CMD_GAME_MSG.
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME12, mEventArgs_QueryRoomList_Game2);
        }
    }
    /// <summary>
    /// Relays the SICBOProto room-list reply for Game13 in the same shape as the Game12 handler:
    /// first the page call, then the log, then the null check and a dedicated event id.
    /// </summary>
    void HandQueryRoomListEvent_Game13(JsonMessage jsonMsg)
    {

        // Runs before the null check, so it happens whether or not a room list arrives.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        print("HandQueryRoomListEvent_Game7 ok");
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_QUERY_ROOMLIST game = JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_ROOMLIST>(msg.body.privatedata);
            EventArgs_QueryRoomList_Game13 mEventArgs_QueryRoomList_Game2 = new EventArgs_QueryRoomList_Game13();
            mEventArgs_QueryRoomList_Game2.mQueryRoomListRes = game;
            // Game13 room lists go out on their own id, EVENT_CMD_QUERY_ROOMLIST_GAME13, with args
            // class EventArgs_QueryRoomList_Game13.
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME13, mEventArgs_QueryRoomList_Game2);
        }
    }

    /// <summary>
    /// Relays the server's reply to leaving the roulette lobby under
    /// EVENT_CMD_LEAVE_ROULETTE_GAME7.
    /// </summary>
    void HandleRouletteLeaveEvent(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {

            // Unlike every other handler here, the envelope itself is parsed as
            // SC_SUBS_LEAVE_NUMBERGAME_LOBBY. There is no SC_CMD_GAME_MESSAGE step and no
            // privatedata decode.
            ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY readdata = jsonMsg.Parse<ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY>();
            EventArgs_LeaveRoulette mEventArgs_LevealobbyData1 = new EventArgs_LeaveRoulette();
            mEventArgs_LevealobbyData1.mLeaveLobby = readdata;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_LEAVE_ROULETTE_GAME7, mEventArgs_LevealobbyData1);

        }

    }

    /// <summary>
    /// Relays an OGLOKProto bet as Game12 args in mBet under SUBS_SEND_BET. Game12 handlers, like
    /// Game7 ones, raise the event without calling ProcessLogicSeq.
    /// </summary>
    void HandleBet_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_SEND_BET bet = JsonUtility.FromJson<OGLOKProto.SC_SUBS_SEND_BET>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_SEND_BET;
            mGame1_EventArgs_GameMsg.mBet = bet;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }

    }
    /// <summary>
    /// Relays a Game12 bet confirmation into mConfirmBet under OGLOKProto's SUBS_SEND_BET_CONFIRM.
    /// </summary>
    void HandleConfirmBet_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_SEND_BET_CONFIRM game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_SEND_BET_CONFIRM>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_SEND_BET_CONFIRM;
            mGame1_EventArgs_GameMsg.mConfirmBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a Game12 undo-bet reply into mUndoBet.
    /// </summary>
    void HandleUndoBet_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_SEND_BET_UNDO game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_SEND_BET_UNDO>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_SEND_BET_UNDO;
            mGame1_EventArgs_GameMsg.mUndoBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a Game12 clear-bet reply into mClearBet.
    /// </summary>
    void HandleClearBet_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_SEND_BET_CLEAR game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_SEND_BET_CLEAR>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_SEND_BET_CLEAR;
            mGame1_EventArgs_GameMsg.mClearBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a Game12 repeat-bet reply into mSameBet under SUBS_SEND_SAME_GAME.
    /// </summary>
    void HandleSameBet_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_SEND_SAME_GAME game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_SEND_SAME_GAME>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_SEND_SAME_GAME;
            mGame1_EventArgs_GameMsg.mSameBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays a Game12 doubled-bet reply into m2xBet under SUBS_SEND_BET_2X.
    /// </summary>
    void Handle2xBet_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_SEND_BET_2X game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_SEND_BET_2X>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_SEND_BET_2X;
            mGame1_EventArgs_GameMsg.m2xBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays the Game12 round result into mGameRes under OGLOKProto's SUBS_GAME_RESULET.
    /// </summary>
    void HandleCompGameRes_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_GAME_RESULET game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_GAME_RESULET>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_GAME_RESULET;
            mGame1_EventArgs_GameMsg.mGameRes = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays the Game12 round start into mStart.
    /// </summary>
    void HandleGameStart_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_GAME_START game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_GAME_START>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_GAME_START;
            mGame1_EventArgs_GameMsg.mStart = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays the Game12 stop-betting notice into mStopBet.
    /// </summary>
    void HandleGameStopBet_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_GAME_STOP_BET game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_GAME_STOP_BET>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_GAME_STOP_BET;
            mGame1_EventArgs_GameMsg.mStopBet = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays the Game12 dealing notice into mDealing.
    /// </summary>
    void HandleGameDealing_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_GAME_DEALING game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_GAME_DEALING>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_GAME_DEALING;
            mGame1_EventArgs_GameMsg.mDealing = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Relays the Game12 return-to-lobby reply into mLeaveGame under SUBS_ROOM_BACKLOBBY.
    /// </summary>
    void HandleLeave_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_ROOM_BACKLOBBY game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_ROOM_BACKLOBBY>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_ROOM_BACKLOBBY;
            mGame1_EventArgs_GameMsg.mLeaveGame = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Game12 history arrives as an SC_SUBS_QUERY_BALL_LIST payload tagged SUBS_QUERY_BALL_LIST. It
    /// is stored in mHistory, the field Game7 uses for its own history type.
    /// </summary>
    void HandQuerHistoryEvent_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_QUERY_BALL_LIST game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_QUERY_BALL_LIST>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)OGLOKProto.command.SUBS_QUERY_BALL_LIST;
            mGame1_EventArgs_GameMsg.mHistory = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }

    /// <summary>
    /// Game12 row history reuses the roulette payload type and the Request_Cmds command value
    /// rather than Game12_Cmds. Subscribers have to match it against
    /// (int)RouletteProto.command.SUBS_QUERY_ROW_HISTORY.
    /// </summary>
    void HandleHistoryRowEvent_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_ROW_HISTORY game = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_QUERY_ROW_HISTORY;
            mGame1_EventArgs_GameMsg.mRowHistoy = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// Like row history, the Game12 history detail decodes the RouletteProto payload type and is
    /// tagged with RouletteProto.command.SUBS_QUERY_HISTORY_Detail. Listeners must compare iCmd
    /// against that roulette value, not an OGLOKProto one.
    /// </summary>
    void HandleHistoryDetailEvent_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_HISTORY_Detail game = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_QUERY_HISTORY_Detail;
            mGame1_EventArgs_GameMsg.mHistoyDetail = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    /// <summary>
    /// The Game12 bet error decodes OGLOKProto's SC_SUBS_BET_ERROR into m_BetError.
    /// </summary>
    void HandleBetErrorEvent_Game12(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            OGLOKProto.SC_SUBS_BET_ERROR game = JsonUtility.FromJson<OGLOKProto.SC_SUBS_BET_ERROR>(msg.body.privatedata);

            Game12_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game12_EventArgs_GameMsg();
            // The tag is taken from RouletteProto.command, so a Game12 listener has to compare
            // iCmd against (int)RouletteProto.command.SUBS_BET_ERROR to recognise this message.
            mGame1_EventArgs_GameMsg.iCmd = (int)RouletteProto.command.SUBS_BET_ERROR;
            mGame1_EventArgs_GameMsg.m_BetError = game;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }
    }
    //game 12 end//

    //game 13 start//
    void HandleBet_Game13(JsonMessage jsonMsg)
    {
        // Relays a SICBOProto bet as Game13 args in mBet under SUBS_SEND_BET. It goes out on the
        // shared game-message id, so Game13 listeners must filter by args class before they read
        // iCmd.
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_SEND_BET bet = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET>(msg.body.privatedata);

            Game13_EventArgs_GameMsg mGame1_EventArgs_GameMsg = new Game13_EventArgs_GameMsg();
            mGame1_EventArgs_GameMsg.iCmd = (int)SICBOProto.command.SUBS_SEND_BET;
            mGame1_EventArgs_GameMsg.mBet = bet;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mGame1_EventArgs_GameMsg);
        }

    }
    //game 13 end//
}
