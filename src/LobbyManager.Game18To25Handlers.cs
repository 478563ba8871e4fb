/*
 * Turns server replies for several slot games into client events. Each game handler takes a
 * JsonMessage and parses it as the shared SC_CMD_GAME_MESSAGE envelope. It then deserializes the
 * envelope's body.privatedata string with JsonUtility into a game-specific reply type and raises
 * it through the GlobalEventNotify singleton. In-game replies go out under EVENT_CMD_GAME_MSG,
 * wrapped in a per-game args class whose iCmd field tells listeners which payload field was
 * filled; room-list and slot game-list replies use their own event ids. The one sender at the end
 * builds the slot game-list query that HandleQueryGameList_Slot's reply type answers.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 发消息给server,接收server消息
/// </summary>
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{

    /// <summary>
    /// Game18 small-game start: the payload is read as CashCoveProto.SC_SUBS_GAME_SMALLGAME_START
    /// and stored in mFreeGame. iCmd is set to CashCoveProto SUBS_GAME_SMALLGAME_START, so a
    /// listener that switches on iCmd knows mFreeGame is the field to read.
    /// </summary>
    private void HandleSmallGameStart_Game18(JsonMessage jsonMsg)
    {
        // A null message is dropped without raising any event, so a listener waiting for this
        // reply simply hears nothing; the same guard opens every handler below.
        if (jsonMsg != null)
        {
            // Decoding takes two stages: the outer JSON is the common game-message envelope, and
            // body.body.privatedata is a second JSON string whose shape depends on the game and
            // command. If body.body is null, this line's successor throws before any event is
            // raised.
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // JsonUtility fills only the fields present in privatedata, and any missing field
            // keeps its default value, so a partial payload still produces an object.
            CashCoveProto.SC_SUBS_GAME_SMALLGAME_START cs = JsonUtility.FromJson<CashCoveProto.SC_SUBS_GAME_SMALLGAME_START>(body.body.privatedata);
            Game18_EventArgs_GameMsg eventArgs = new Game18_EventArgs_GameMsg() { iCmd = (int)CashCoveProto.command.SUBS_GAME_SMALLGAME_START, mFreeGame = cs };

            // Every in-game handler in this class raises this same event id, so listeners must
            // tell messages apart by the args class (Game18, Game19, and so on) and then by iCmd.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game18 leave reply: the payload type is SuperDragonProto.SC_SUBS_LEAVE, while the command
    /// code comes from CashCoveProto. A listener matches iCmd against CashCoveProto SUBS_LEAVE and
    /// reads mLeave.
    /// </summary>
    private void HandleGameLeave_Game18(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_LEAVE rls = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(body.body.privatedata);
            Game18_EventArgs_GameMsg eventArgs = new Game18_EventArgs_GameMsg() { iCmd = (int)CashCoveProto.command.SUBS_LEAVE, mLeave = rls };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game18 bet-change broadcast: the payload is decoded as
    /// SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET into mChangeBet, tagged with CashCoveProto
    /// SUBS_BROAD_CHANGE_BET.
    /// </summary>
    private void HandleBetChange_Game18(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET cs = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET>(body.body.privatedata);
            Game18_EventArgs_GameMsg eventArgs = new Game18_EventArgs_GameMsg() { iCmd = (int)CashCoveProto.command.SUBS_BROAD_CHANGE_BET, mChangeBet = cs };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game18 auto-spin count reply: the payload is decoded as
    /// SuperDragonProto.SC_SUBS_SET_AUTO_TIMES into mAutoTimes, tagged with CashCoveProto
    /// SUBS_SET_AUTO_TIMES.
    /// </summary>
    private void HandleSetAutoTimes_Game18(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_SET_AUTO_TIMES autoTimes = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(body.body.privatedata);
            Game18_EventArgs_GameMsg eventArgs = new Game18_EventArgs_GameMsg() { iCmd = (int)CashCoveProto.command.SUBS_SET_AUTO_TIMES, mAutoTimes = autoTimes };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }


    /// <summary>
    /// Game18 balance refresh: the payload is decoded as SuperDragonProto.SC_SUBS_REFRESH_BALANCE
    /// into mRefreshBalance, tagged with CashCoveProto SUBS_REFRESH_BALANCE.
    /// </summary>
    private void HandleRefreshBalance_Game18(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_REFRESH_BALANCE args = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_REFRESH_BALANCE>(body.body.privatedata);
            Game18_EventArgs_GameMsg eventArgs = new Game18_EventArgs_GameMsg() {
                iCmd = (int)CashCoveProto.command.SUBS_REFRESH_BALANCE,
                mRefreshBalance = args
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }


    /// <summary>
    /// Unlike the other Game18 handlers, this one never parses the envelope, so no payload field is
    /// set and only iCmd = CashCoveProto SUBS_STOP_SHOWRESULT reaches listeners. Any non-null
    /// message, even one with a malformed body, raises the event.
    /// </summary>
    private void HandleWhileSkipEvent_Game18(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            Game18_EventArgs_GameMsg eventArgs = new Game18_EventArgs_GameMsg() { iCmd = (int)CashCoveProto.command.SUBS_STOP_SHOWRESULT };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// S_WAITPAGE is popped before the null check. The waiting overlay is therefore removed even
    /// when the reply is null and no room-list event follows.
    /// </summary>
    private void HandQueryRoomListEvent_Game19(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_QUERY_ROOMLIST res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_QUERY_ROOMLIST>(body.body.privatedata);
            // The room-list args get only mQueryRoomListRes and are raised under
            // EVENT_CMD_QUERY_ROOMLIST_GAME19 rather than the shared game-message event.
            EventArgs_QueryRoomList_Game19 eventArgs = new EventArgs_QueryRoomList_Game19() { mQueryRoomListRes = res };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME19, eventArgs);
        }
    }

    /// <summary>
    /// Game19 start reply: both the payload type and the command code come from SuperDragonProto,
    /// and the decoded result goes into mStart.
    /// </summary>
    private void HandleGameStart_Game19(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_GAME_START res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_GAME_START>(body.body.privatedata);
            Game19_EventArgs_GameMsg eventArgs = new Game19_EventArgs_GameMsg() { iCmd = (int)SuperDragonProto.command.SUBS_GAME_START, mStart = res };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }



    /// <summary>
    /// Game19 leave reply: the payload is decoded as SuperDragonProto.SC_SUBS_LEAVE into mLeave,
    /// tagged with SuperDragonProto SUBS_LEAVE.
    /// </summary>
    private void HandleGameLeave_Game19(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {

            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_LEAVE res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(body.body.privatedata);
            Game19_EventArgs_GameMsg eventArgs = new Game19_EventArgs_GameMsg() { iCmd = (int)SuperDragonProto.command.SUBS_LEAVE, mLeave = res };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game19 bet-change broadcast: the payload is decoded into mChangeBet, tagged with
    /// SuperDragonProto SUBS_BROAD_CHANGE_BET.
    /// </summary>
    private void HandleBetChange_Game19(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET argv = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET>(body.body.privatedata);

            Game19_EventArgs_GameMsg eventArgs = new Game19_EventArgs_GameMsg() { iCmd = (int)SuperDragonProto.command.SUBS_BROAD_CHANGE_BET, mChangeBet = argv };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game19 auto-spin count reply: the payload goes into mAutoTimes, tagged with SuperDragonProto
    /// SUBS_SET_AUTO_TIMES.
    /// </summary>
    private void HandleSetAutoTimes_Game19(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_SET_AUTO_TIMES autoTimes = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(body.body.privatedata);

            Game19_EventArgs_GameMsg eventArgs = new Game19_EventArgs_GameMsg() { iCmd = (int)SuperDragonProto.command.SUBS_SET_AUTO_TIMES, mAutoTimes = autoTimes };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }


    /// <summary>
    /// Game19 balance refresh: the payload goes into mRefreshBalance, tagged with SuperDragonProto
    /// SUBS_REFRESH_BALANCE.
    /// </summary>
    private void HandleRefreshBalance_Game19(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_REFRESH_BALANCE args = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_REFRESH_BALANCE>(body.body.privatedata);
            Game19_EventArgs_GameMsg eventArgs = new Game19_EventArgs_GameMsg() {
                iCmd = (int)SuperDragonProto.command.SUBS_REFRESH_BALANCE,
                mRefreshBalance = args
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Despite sharing a name with HandleWhileSkipEvent_Game18, this handler does decode a payload.
    /// It reads SC_SUBS_HOLD_REEL into mHoldReel and tags it with SUBS_HOLD_REEL, not
    /// SUBS_STOP_SHOWRESULT.
    /// </summary>
    private void HandleWhileSkipEvent_Game19(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_HOLD_REEL res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_HOLD_REEL>(body.body.privatedata);
            Game19_EventArgs_GameMsg eventArgs = new Game19_EventArgs_GameMsg() { iCmd = (int)SuperDragonProto.command.SUBS_HOLD_REEL, mHoldReel = res };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game20 room list follows the same steps as Game19, including popping S_WAITPAGE before the
    /// null check, but it wraps the result in EventArgs_QueryRoomList_Game20.
    /// </summary>
    private void HandQueryRoomListEvent_Game20(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_QUERY_ROOMLIST res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_QUERY_ROOMLIST>(body.body.privatedata);
            EventArgs_QueryRoomList_Game20 eventArgs = new EventArgs_QueryRoomList_Game20() { mQueryRoomListRes = res };
            // The event id is EVENT_CMD_QUERY_ROOMLIST_GAME19, the same one Game19 and Game21 use,
            // so a listener on it can receive args of any of those three classes.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME19, eventArgs);
        }
    }

    /// <summary>
    /// Game20 start reply: both the payload type and the command code come from
    /// SuperDragonDeluxeProto, and the decoded result goes into mStart.
    /// </summary>
    private void HandleGameStart_Game20(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonDeluxeProto.SC_SUBS_GAME_START res = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_GAME_START>(body.body.privatedata);
            Game20_EventArgs_GameMsg eventArgs = new Game20_EventArgs_GameMsg() { iCmd = (int)SuperDragonDeluxeProto.command.SUBS_GAME_START, mStart = res };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game20 leave reply: the payload is decoded as SuperDragonDeluxeProto.SC_SUBS_LEAVE into
    /// mLeave, tagged with the Deluxe SUBS_LEAVE code.
    /// </summary>
    private void HandleGameLeave_Game20(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {

            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonDeluxeProto.SC_SUBS_LEAVE res = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_LEAVE>(body.body.privatedata);
            Game20_EventArgs_GameMsg eventArgs = new Game20_EventArgs_GameMsg() { iCmd = (int)SuperDragonDeluxeProto.command.SUBS_LEAVE, mLeave = res };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game20 bet-change broadcast: the Deluxe SC_SUBS_BROAD_CHANGE_BET payload goes into
    /// mChangeBet.
    /// </summary>
    private void HandleBetChange_Game20(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET argv = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET>(body.body.privatedata);

            Game20_EventArgs_GameMsg eventArgs = new Game20_EventArgs_GameMsg() { iCmd = (int)SuperDragonDeluxeProto.command.SUBS_BROAD_CHANGE_BET, mChangeBet = argv };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game20 auto-spin count: the payload type is SuperDragonProto.SC_SUBS_SET_AUTO_TIMES, while
    /// iCmd comes from SuperDragonDeluxeProto. Both must stay in step with what the Game20 args
    /// field mAutoTimes accepts.
    /// </summary>
    private void HandleSetAutoTimes_Game20(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        
        {
            
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_SET_AUTO_TIMES autoTimes = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(body.body.privatedata);

            Game20_EventArgs_GameMsg eventArgs = new Game20_EventArgs_GameMsg() { iCmd = (int)SuperDragonDeluxeProto.command.SUBS_SET_AUTO_TIMES, mAutoTimes = autoTimes };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }
    /// <summary>
    /// Game20 balance refresh: the payload is decoded as SuperDragonProto.SC_SUBS_REFRESH_BALANCE
    /// and tagged with the Deluxe SUBS_REFRESH_BALANCE code.
    /// </summary>
    private void HandleRefreshBalance_Game20(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_REFRESH_BALANCE args = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_REFRESH_BALANCE>(body.body.privatedata);
            Game20_EventArgs_GameMsg eventArgs = new Game20_EventArgs_GameMsg() {
                iCmd = (int)SuperDragonDeluxeProto.command.SUBS_REFRESH_BALANCE,
                mRefreshBalance = args
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game20 hold-reel reply: the payload is decoded as the Deluxe SC_SUBS_HOLD_REEL into
    /// mHoldReel.
    /// </summary>
    private void HandleWhileSkipEvent_Game20(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonDeluxeProto.SC_SUBS_HOLD_REEL res = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_HOLD_REEL>(body.body.privatedata);
            Game20_EventArgs_GameMsg eventArgs = new Game20_EventArgs_GameMsg() { iCmd = (int)SuperDragonDeluxeProto.command.SUBS_HOLD_REEL, mHoldReel = res };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game21 room list uses the same decode, wait-page pop and GAME19 event id as the Game19 and
    /// Game20 versions, wrapped in EventArgs_QueryRoomList_Game21.
    /// </summary>
    private void HandQueryRoomListEvent_Game21(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_QUERY_ROOMLIST res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_QUERY_ROOMLIST>(body.body.privatedata);
            EventArgs_QueryRoomList_Game21 eventArgs = new EventArgs_QueryRoomList_Game21() { mQueryRoomListRes = res };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME19, eventArgs);
        }
    }

    /// <summary>
    /// Game21 start reply: both the payload type and the command code come from BirdsPartyProto,
    /// and the decoded result goes into mStart.
    /// </summary>
    private void HandleGameStart_Game21(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BirdsPartyProto.SC_SUBS_GAME_START res = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_START>(body.body.privatedata);
            Game21_EventArgs_GameMsg eventArgs = new Game21_EventArgs_GameMsg() { iCmd = (int)BirdsPartyProto.command.SUBS_GAME_START, mStart = res };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }


    /// <summary>
    /// Game21 free-game start: the payload is decoded as
    /// BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START into mFreeStart, whereas the Game18 small-game
    /// handler uses a field named mFreeGame.
    /// </summary>
    private void HandleFreeGameStart_Game21(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START res = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START>(body.body.privatedata);
            Game21_EventArgs_GameMsg eventArgs = new Game21_EventArgs_GameMsg() { iCmd= (int)BirdsPartyProto.command.SUBS_GAME_SMALLGAME_START, mFreeStart = res };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game21 leave reply: the payload type is SuperDragonProto.SC_SUBS_LEAVE, while the command
    /// code is BirdsPartyProto SUBS_LEAVE.
    /// </summary>
    private void HandleGameLeave_Game21(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {

            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_LEAVE res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(body.body.privatedata);
            Game21_EventArgs_GameMsg eventArgs = new Game21_EventArgs_GameMsg() { iCmd = (int)BirdsPartyProto.command.SUBS_LEAVE, mLeave = res };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// Game21 bet-change broadcast: the payload is decoded with the SuperDragonProto type into
    /// mChangeBet, tagged with the BirdsPartyProto code.
    /// </summary>
    private void HandleBetChange_Game21(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET argv = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET>(body.body.privatedata);
            Game21_EventArgs_GameMsg eventArgs = new Game21_EventArgs_GameMsg() { iCmd = (int)BirdsPartyProto.command.SUBS_BROAD_CHANGE_BET, mChangeBet = argv };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }


    /// <summary>
    /// Game21 auto-spin count: the payload is decoded with the SuperDragonProto type into
    /// mAutoTimes, tagged with the BirdsPartyProto code.
    /// </summary>
    private void HandleSetAutoTimes_Game21(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_SET_AUTO_TIMES autoTimes = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(body.body.privatedata);

            Game21_EventArgs_GameMsg eventArgs = new Game21_EventArgs_GameMsg() { iCmd = (int)BirdsPartyProto.command.SUBS_SET_AUTO_TIMES, mAutoTimes = autoTimes };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }


    /// <summary>
    /// Game21 balance refresh: the payload is decoded with the SuperDragonProto type into
    /// mRefreshBalance, tagged with the BirdsPartyProto code.
    /// </summary>
    private void HandleRefreshBalance_Game21(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_REFRESH_BALANCE args = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_REFRESH_BALANCE>(body.body.privatedata);
            Game21_EventArgs_GameMsg eventArgs = new Game21_EventArgs_GameMsg() {
                iCmd = (int)BirdsPartyProto.command.SUBS_REFRESH_BALANCE,
                mRefreshBalance = args
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// The raised args carry only iCmd = BirdsPartyProto SUBS_STOP_SHOWRESULT, and no payload field
    /// is filled.
    /// </summary>
    private void HandleStopShowResult_Game21(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Game21_EventArgs_GameMsg eventArgs = new Game21_EventArgs_GameMsg() { iCmd = (int)BirdsPartyProto.command.SUBS_STOP_SHOWRESULT};

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }


    /// <summary>
    /// Game25 start reply: fields are assigned after construction instead of in an initializer,
    /// with the same effect. mStart holds the NostrumProto start payload.
    /// </summary>
    private void HandSendBetEvent_Game25(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            NostrumProto.SC_SUBS_GAME_START res = JsonUtility.FromJson<NostrumProto.SC_SUBS_GAME_START>(body.body.privatedata);
            Game25_EventArgs_GameMsg eventArgs = new Game25_EventArgs_GameMsg();
            eventArgs.iCmd = (int)NostrumProto.command.SUBS_GAME_START;
            eventArgs.mStart = res;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }
    /// <summary>
    /// Game25 leave reply: the payload is decoded as SuperDragonProto.SC_SUBS_LEAVE into mLeave,
    /// tagged with NostrumProto SUBS_LEAVE.
    /// </summary>
    private void HandLeaveGameEvent_Game25(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_LEAVE res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(body.body.privatedata);
            Game25_EventArgs_GameMsg eventArgs = new Game25_EventArgs_GameMsg();
            eventArgs.iCmd = (int)NostrumProto.command.SUBS_LEAVE;
            eventArgs.mLeave = res;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }
    /// <summary>
    /// Game25 room list: unlike the Game19 to Game21 versions, this handler does not pop
    /// S_WAITPAGE, and it raises its own event, EVENT_CMD_QUERY_ROOMLIST_GAME25.
    /// </summary>
    private void HandRoomCountryList_Game25(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_QUERY_ROOMLIST res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_QUERY_ROOMLIST>(body.body.privatedata);

            EventArgs_QueryRoomList_Game25 eventArgs = new EventArgs_QueryRoomList_Game25() { mQueryRoomListRes = res };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME25, eventArgs);
        }
    }
    /// <summary>
    /// Game25 hold-reel reply: the payload is decoded as SuperDragonProto.SC_SUBS_HOLD_REEL into
    /// mHoldReel, tagged with NostrumProto SUBS_HOLD_REEL.
    /// </summary>
    private void HandSendSkipCardAni_Game25(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE body = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_HOLD_REEL res = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_HOLD_REEL>(body.body.privatedata);
            Game25_EventArgs_GameMsg eventArgs = new Game25_EventArgs_GameMsg();
            eventArgs.iCmd = (int)NostrumProto.command.SUBS_HOLD_REEL;
            eventArgs.mHoldReel = res;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);//执行监听
        }
    }

    /// <summary>
    /// The slot game list is not wrapped in the game-message envelope. The whole message is parsed
    /// as SC_CMD_LOBBY_QUERY_SOLTINFO, and only body.soltList is passed on, so a null body throws
    /// before the event is raised.
    /// </summary>
    private void HandleQueryGameList_Slot(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_LOBBY_QUERY_SOLTINFO res = jsonMsg.Parse<ClientProto.SC_CMD_LOBBY_QUERY_SOLTINFO>();

            EventArgs_QueryGameList_Slot eventArgs = new EventArgs_QueryGameList_Slot() { mSlotGameList = res.body.soltList };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_GAMELIST_SLOT, eventArgs);//执行监听
        }
    }


    /// <summary>
    /// Sends the slot game-list query. The request carries only the cmd field; it is the
    /// counterpart of the SC_CMD_LOBBY_QUERY_SOLTINFO reply read by HandleQueryGameList_Slot.
    /// </summary>
    internal void SendQueryGameList_Slot()
    {
        ClientProto.CS_CMD_LOBBY_QUERY_SOLTINFO reqBody = new ClientProto.CS_CMD_LOBBY_QUERY_SOLTINFO() {

            cmd = (int)ClientProto.command.CMD_LOBBY_QUERY_SOLTINFO
        };
        // JsonUtility serializes the request's serializable fields into the JSON text that
        // NetworkManager sends.
        string jsonReq = JsonUtility.ToJson(reqBody);
        // The send returns without waiting; any reply comes back later as a separate message.
        NetworkManager.Send(jsonReq, false);
    }

}
