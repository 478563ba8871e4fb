/*
 * Routes slot-machine server messages from the network layer to the rest of the client through the
 * global event bus. The registration method ties lobby commands and per-game sub-commands, each
 * keyed by a game id, to handler methods, and the removal method detaches exactly the same set.
 * Each handler parses the incoming JsonMessage envelope and decodes the game-specific JSON string
 * inside it into a typed payload. It then wraps that payload in the game's event-args type
 * together with the command number and raises it through GlobalEventNotify. Room-list replies go
 * out on per-game event ids, while in-game messages share one game-message event that listeners
 * tell apart by args type and iCmd.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Networking;
using System;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    #region Slot Machine

    /// <summary>
    /// Subscribes this LobbyManager to every slot-machine message it handles.
    /// RemoveListernerAtSlotMachine mirrors this list entry for entry, so any handler added here
    /// needs a matching removal there with the same game id, command and method. Lobby-wide
    /// commands use AddListerner with a ClientProto command. Per-game commands use AddGSListerner
    /// with the game id string plus an integer sub-command, cast from that game's own proto enum.
    /// </summary>
    void AddListernerAtSlotMachine()
    {
        // History-detail replies for all the games handled here arrive through this one lobby
        // command and are split by game id inside HandleSingleGameGlobalMSGEvent.
        NetworkManager.AddListerner(ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG, HandleSingleGameGlobalMSGEvent);
        //17龍珠
        string gameId = DragonsGameDef.GameId;
        // The local gameId is reassigned at the top of each game block, so every AddGSListerner
        // call in a block is keyed to the id set just above it; moving a line into another block
        // silently changes which game it listens to.
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_START, HandleGameStart_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START, HandleSmallGameStart_Game17);
        // The jackpot commands (pool update, start, turnover) are registered only for game 17 in
        // this method.
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL, HandleUpdateJackpotPool_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT, HandleStartJackpot_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON, HandleJackpotTurnover_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON, HandleChoiceDragon_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_LEAVE, HandleGameLeave_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game17);
        // The three gamble commands also exist only in the game 17 block; start, select and
        // close-window each go to their own handler.
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START, HandleGambleStart_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT, HandleGambleSelect_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW, HandleGambleLeave_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game17);
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_REFRESH_BALANCE, HandleRefreshBalance_Game17);
        // For game 17 the stop-show-result command goes to the skip handler, which forwards only
        // the command number.
        NetworkManager.AddGSListerner(gameId, (int)Dragons5Proto.command.SUBS_STOP_SHOWRESULT, HandleWhileSkipEvent_Game17);

        // These two are plain lobby commands rather than game sub-commands, so they are registered
        // without a game id even though they sit inside the game 17 block.
        NetworkManager.AddListerner(ClientProto.command.CMD_LOBBY_QUERY_SOLTINFO, HandleQueryGameList_Slot);
        NetworkManager.AddListerner(ClientProto.command.CMD_LOBBY_WORD_DRAGONS5, HandQueryRoomMessageBoxEvent_Game17);


        //18
        gameId = CashCoveGameDef.GameId;
        // Game 18 registers a smaller set: no jackpot or gamble commands.
        NetworkManager.AddGSListerner(gameId, (int)CashCoveProto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game18);
        NetworkManager.AddGSListerner(gameId, (int)CashCoveProto.command.SUBS_GAME_START, HandleGameStart_Game18);
        NetworkManager.AddGSListerner(gameId, (int)CashCoveProto.command.SUBS_GAME_SMALLGAME_START, HandleSmallGameStart_Game18);

        NetworkManager.AddGSListerner(gameId, (int)CashCoveProto.command.SUBS_LEAVE, HandleGameLeave_Game18);
        NetworkManager.AddGSListerner(gameId, (int)CashCoveProto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game18);
        NetworkManager.AddGSListerner(gameId, (int)CashCoveProto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game18);
        // These two handlers are keyed by literal command values instead of CashCoveProto enum
        // members; the removal method uses the same literals, and the two places must stay in
        // step.
        NetworkManager.AddGSListerner(gameId, 17, HandleRefreshBalance_Game18);
        NetworkManager.AddGSListerner(gameId, 18, HandleWhileSkipEvent_Game18);

        //19
        gameId = SuperDragonGameDef.GameId;
        // Game 19 has no small-game start registration; only room list, start, leave, bet change,
        // auto times, balance and hold reel.
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonProto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game19);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonProto.command.SUBS_GAME_START, HandleGameStart_Game19);

        NetworkManager.AddGSListerner(gameId, (int)SuperDragonProto.command.SUBS_LEAVE, HandleGameLeave_Game19);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonProto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game19);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonProto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game19);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonProto.command.SUBS_REFRESH_BALANCE, HandleRefreshBalance_Game19);
        // For game 19 the skip handler is bound to the hold-reel sub-command, not to a
        // stop-show-result command as in game 17.
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonProto.command.SUBS_HOLD_REEL, HandleWhileSkipEvent_Game19);

        //20
        gameId = SuperDragonDeluxeGameDef.GameId;
        // Game 20 registers the same seven sub-commands as game 19, each with its own Game20
        // handler.
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game20);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_GAME_START, HandleGameStart_Game20);

        NetworkManager.AddGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_LEAVE, HandleGameLeave_Game20);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game20);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game20);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_REFRESH_BALANCE, HandleRefreshBalance_Game20);
        NetworkManager.AddGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_HOLD_REEL, HandleWhileSkipEvent_Game20);


        //21
        gameId = BirdsPartyGameDef.GameId;
        NetworkManager.AddGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game21);
        NetworkManager.AddGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_GAME_START, HandleGameStart_Game21);
        // Game 21's small-game start is handled as a free-game start, and its stop-show-result
        // command has a dedicated handler rather than a skip handler.
        NetworkManager.AddGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_GAME_SMALLGAME_START, HandleFreeGameStart_Game21);
        NetworkManager.AddGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_LEAVE, HandleGameLeave_Game21);
        NetworkManager.AddGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game21);
        NetworkManager.AddGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game21);
        NetworkManager.AddGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_REFRESH_BALANCE, HandleRefreshBalance_Game21);
        NetworkManager.AddGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_STOP_SHOWRESULT, HandleStopShowResult_Game21);


        //25 - nostrum
        gameId = NostrumSuveniroGameDef.GameId;
        // Game 25 uses a separate family of handler methods and registers only four sub-commands:
        // start, leave, room list and hold reel.
        NetworkManager.AddGSListerner(gameId, (int)NostrumProto.command.SUBS_GAME_START, HandSendBetEvent_Game25);
        NetworkManager.AddGSListerner(gameId, (int)NostrumProto.command.SUBS_LEAVE, HandLeaveGameEvent_Game25);
        NetworkManager.AddGSListerner(gameId, (int)NostrumProto.command.SUBS_QUERY_ROOMLIST, HandRoomCountryList_Game25);
        NetworkManager.AddGSListerner(gameId, (int)NostrumProto.command.SUBS_HOLD_REEL, HandSendSkipCardAni_Game25);
    }

    /// <summary>
    /// Undoes AddListernerAtSlotMachine. Each line here matches one registration there with
    /// identical game id, command and handler, so the two methods must be edited together.
    /// </summary>
    void RemoveListernerAtSlotMachine()
    {
        // The shared history-detail command is detached first, mirroring its position in the
        // registration method.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG, HandleSingleGameGlobalMSGEvent);
        //17
        string gameId = DragonsGameDef.GameId;
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_START, HandleGameStart_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START, HandleSmallGameStart_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL, HandleUpdateJackpotPool_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT, HandleStartJackpot_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON, HandleJackpotTurnover_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON, HandleChoiceDragon_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_LEAVE, HandleGameLeave_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START, HandleGambleStart_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT, HandleGambleSelect_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW, HandleGambleLeave_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_REFRESH_BALANCE, HandleRefreshBalance_Game17);
        NetworkManager.RemoveGSListerner(gameId, (int)Dragons5Proto.command.SUBS_STOP_SHOWRESULT, HandleWhileSkipEvent_Game17);

        // The two lobby commands from the game 17 block are removed here as well, using the same
        // command enums they were added with.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_LOBBY_QUERY_SOLTINFO, HandleQueryGameList_Slot);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_LOBBY_WORD_DRAGONS5, HandQueryRoomMessageBoxEvent_Game17);


        //18
        gameId = CashCoveGameDef.GameId;
        NetworkManager.RemoveGSListerner(gameId, (int)CashCoveProto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game18);
        NetworkManager.RemoveGSListerner(gameId, (int)CashCoveProto.command.SUBS_GAME_START, HandleGameStart_Game18);
        NetworkManager.RemoveGSListerner(gameId, (int)CashCoveProto.command.SUBS_GAME_SMALLGAME_START, HandleSmallGameStart_Game18);

        NetworkManager.RemoveGSListerner(gameId, (int)CashCoveProto.command.SUBS_LEAVE, HandleGameLeave_Game18);
        NetworkManager.RemoveGSListerner(gameId, (int)CashCoveProto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game18);
        NetworkManager.RemoveGSListerner(gameId, (int)CashCoveProto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game18);
        // The same literal values as in the registration, so the removal targets the exact pairs
        // that were added.
        NetworkManager.RemoveGSListerner(gameId, 17, HandleRefreshBalance_Game18);
        NetworkManager.RemoveGSListerner(gameId, 18, HandleWhileSkipEvent_Game18);

        //19
        gameId = SuperDragonGameDef.GameId;
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonProto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game19);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonProto.command.SUBS_GAME_START, HandleGameStart_Game19);

        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonProto.command.SUBS_LEAVE, HandleGameLeave_Game19);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonProto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game19);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonProto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game19);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonProto.command.SUBS_REFRESH_BALANCE, HandleRefreshBalance_Game19);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonProto.command.SUBS_HOLD_REEL, HandleWhileSkipEvent_Game19);

        //20
        gameId = SuperDragonDeluxeGameDef.GameId;
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game20);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_GAME_START, HandleGameStart_Game20);

        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_LEAVE, HandleGameLeave_Game20);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game20);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game20);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_REFRESH_BALANCE, HandleRefreshBalance_Game20);
        NetworkManager.RemoveGSListerner(gameId, (int)SuperDragonDeluxeProto.command.SUBS_HOLD_REEL, HandleWhileSkipEvent_Game20);


        //21
        gameId = BirdsPartyGameDef.GameId;
        NetworkManager.RemoveGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_QUERY_ROOMLIST, HandQueryRoomListEvent_Game21);
        NetworkManager.RemoveGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_GAME_START, HandleGameStart_Game21);
        NetworkManager.RemoveGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_GAME_SMALLGAME_START, HandleFreeGameStart_Game21);
        NetworkManager.RemoveGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_LEAVE, HandleGameLeave_Game21);
        NetworkManager.RemoveGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_BROAD_CHANGE_BET, HandleBetChange_Game21);
        NetworkManager.RemoveGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_SET_AUTO_TIMES, HandleSetAutoTimes_Game21);
        NetworkManager.RemoveGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_REFRESH_BALANCE, HandleRefreshBalance_Game21);
        NetworkManager.RemoveGSListerner(gameId, (int)BirdsPartyProto.command.SUBS_STOP_SHOWRESULT, HandleStopShowResult_Game21);


        //25 - nostrum
        gameId = NostrumSuveniroGameDef.GameId;
        // Game 25's four removals mirror its four registrations.
        NetworkManager.RemoveGSListerner(gameId, (int)NostrumProto.command.SUBS_GAME_START, HandSendBetEvent_Game25);
        NetworkManager.RemoveGSListerner(gameId, (int)NostrumProto.command.SUBS_LEAVE, HandLeaveGameEvent_Game25);
        NetworkManager.RemoveGSListerner(gameId, (int)NostrumProto.command.SUBS_QUERY_ROOMLIST, HandRoomCountryList_Game25);
        NetworkManager.RemoveGSListerner(gameId, (int)NostrumProto.command.SUBS_HOLD_REEL, HandSendSkipCardAni_Game25);
    }

    /// <summary>
    /// Splits the shared history-detail command by game. The outer message carries a game id and a
    /// nested JSON string in body.subMsg. The game id selects which proto type subMsg is decoded
    /// into and which event-args type carries it. For example, when gameId equals
    /// CashCoveGameDef.GameId, subMsg is decoded as CashCoveProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL
    /// and raised as a Game18_EventArgs_GameMsg with iCmd set to CashCove's history-detail command.
    /// A null message, or a game id that matches no branch, raises nothing.
    /// </summary>
    void HandleSingleGameGlobalMSGEvent(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            // The envelope is parsed once here; the branches below only decode its inner subMsg
            // string.
            ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG>();

            // Branches are tested in order and only the first match runs, so each supported game
            // needs its own else-if branch.
            if (mObjectMsg.body.gameId == DragonsGameDef.GameId)
            {
                Dragons5Proto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL HistoryDetail = JsonUtility.FromJson<Dragons5Proto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(mObjectMsg.body.subMsg);
                // iCmd tells listeners which field of the args is filled; here only mHistoryDetail
                // is set and the other payload fields keep their defaults.
                Game17_EventArgs_GameMsg Msg = new Game17_EventArgs_GameMsg()
                {
                    iCmd = (int)Dragons5Proto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                    mHistoryDetail = HistoryDetail
                };
                // Every game's history detail goes out on the shared game-message event, so
                // listeners must check the args type and iCmd to pick out their own game's
                // message.
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg);
            }
            else if (mObjectMsg.body.gameId == CashCoveGameDef.GameId)
            {
                CashCoveProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL HistoryDetail = JsonUtility.FromJson<CashCoveProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL>(mObjectMsg.body.subMsg);
                Game18_EventArgs_GameMsg Msg = new Game18_EventArgs_GameMsg()
                {
                    iCmd = (int)CashCoveProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                    mHistoryDetail = HistoryDetail
                };
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg);
            }
            else if (mObjectMsg.body.gameId == SuperDragonGameDef.GameId)
            {
                SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL HistoryDetail = JsonUtility.FromJson<SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(mObjectMsg.body.subMsg);
                Game19_EventArgs_GameMsg Msg = new Game19_EventArgs_GameMsg()
                {
                    iCmd = (int)SuperDragonProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                    mHistoryDetail = HistoryDetail
                };
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg);
            }
            else if (mObjectMsg.body.gameId == SuperDragonDeluxeGameDef.GameId)
            {
				SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL HistoryDetail = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(mObjectMsg.body.subMsg);
				Game20_EventArgs_GameMsg Msg = new Game20_EventArgs_GameMsg()
				{
					iCmd = (int)SuperDragonDeluxeProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
					mHistoryDetail = HistoryDetail
				};
				GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg);
            }
            else if (mObjectMsg.body.gameId == BirdsPartyGameDef.GameId)
            {
                BirdsPartyProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL HistoryDetail = JsonUtility.FromJson<BirdsPartyProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(mObjectMsg.body.subMsg);
                Game21_EventArgs_GameMsg Msg = new Game21_EventArgs_GameMsg()
                {
                    iCmd = (int)BirdsPartyProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                    mHistoryDetail = HistoryDetail
                };
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg);

            }
            else if (mObjectMsg.body.gameId == NostrumSuveniroGameDef.GameId)
            {
                SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL HistoryDetail = JsonUtility.FromJson<SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(mObjectMsg.body.subMsg);
                Game25_EventArgs_GameMsg Msg = new Game25_EventArgs_GameMsg()
                {
                    iCmd = (int)NostrumProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                    mHistoryDetail = HistoryDetail
                };
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg);
            }
            else if (mObjectMsg.body.gameId == SpecialGameDef.GameId)
            {
                // The special game is not decoded here: the whole original JsonMessage is handed
                // to HandQueryHistoryEvent_GameAll, which does its own parsing.
                HandQueryHistoryEvent_GameAll(jsonMsg);
            }
        }
    }

    #region 龙珠17
    /// <summary>
    /// Handles the room-list reply for game 17 and raises it on the game-17 room-list event instead
    /// of the shared game-message event.
    /// </summary>
    void HandQueryRoomListEvent_Game17(JsonMessage jsonMsg)
    {
        // The wait page is popped before the null check, so it closes even when the message is
        // null and nothing else is raised.
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        MonoBehaviour.print("HandQueryRoomListEvent_Game7 ok");
        if (jsonMsg != null)
        {
            // The envelope's body.privatedata is itself a JSON string, so decoding takes two
            // steps: Parse for the envelope, then JsonUtility.FromJson for the game payload.
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_QUERY_ROOMLIST _QueryRoomListRes = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_QUERY_ROOMLIST>(mObjectMsg.body.privatedata);

            EventArgs_QueryRoomList_Game17 Msg = new EventArgs_QueryRoomList_Game17()
            {
                mQueryRoomListRes = _QueryRoomListRes
            };
            // Room-list results use a per-game event id, so a listener subscribed for game 17 room
            // lists does not receive other games' lists.
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME17, Msg);
        }


    }
    /// <summary>
    /// Decodes a game 17 start message and raises it on the shared game-message event. Trace:
    /// envelope, then the privatedata string, then Dragons5Proto.SC_SUBS_GAME_START, then
    /// Game17_EventArgs_GameMsg with iCmd SUBS_GAME_START and the payload in mStart, then
    /// EVENT_CMD_GAME_MSG.
    /// </summary>
    void HandleGameStart_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_START mGameStart = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_GAME_START,
                mStart = mGameStart
            };
            // Any listener on EVENT_CMD_GAME_MSG receives this, including those for other games,
            // so filtering by args type is left to the listener.
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Same two-step decode as the start handler. Each command fills a different field of
    /// Game17_EventArgs_GameMsg, here mFreeGame, so listeners must read the field that matches iCmd
    /// and treat the rest as empty.
    /// </summary>
    void HandleSmallGameStart_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START mSmallGameStart = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START,
                mFreeGame = mSmallGameStart
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Jackpot pool update for game 17; the payload goes into mUpdateJackpotPool under iCmd
    /// SUBS_UPDATE_JACKPOT_POOL.
    /// </summary>
    void HandleUpdateJackpotPool_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL _subs_update_jackpot_pool = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL,
                mUpdateJackpotPool = _subs_update_jackpot_pool
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Jackpot start for game 17; the payload goes into mStartJackpot.
    /// </summary>
    void HandleStartJackpot_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_START_JACKPOT _subs_start_jackpot = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT,
                mStartJackpot = _subs_start_jackpot
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Jackpot turnover for game 17; the payload goes into mJackpotTurnover.
    /// </summary>
    void HandleJackpotTurnover_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON _subs_turnover_jackpot = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON,
                mJackpotTurnover = _subs_turnover_jackpot
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Small-game selection result for game 17; the payload goes into mChoiceDragon.
    /// </summary>
    void HandleChoiceDragon_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON _subs_choice_dragon = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON,
                mChoiceDragon = _subs_choice_dragon
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Leave reply for game 17; the decoded payload goes into mLeave, and a null message raises
    /// nothing.
    /// </summary>
    void HandleGameLeave_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonProto.SC_SUBS_LEAVE _subs_leave = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_LEAVE,
                mLeave = _subs_leave
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Bet-change broadcast for game 17; the payload goes into mChangeBet.
    /// </summary>
    void HandleBetChange_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET _subs_broad_change_bet = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET,
                mChangeBet = _subs_broad_change_bet
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Gamble start for game 17; the payload goes into mGambleStart.
    /// </summary>
    void HandleGambleStart_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START _subs_gamble_start = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START,
                mGambleStart = _subs_gamble_start
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Gamble selection result for game 17; the payload goes into mGambleSelect, the same field the
    /// close-window handler sets to null.
    /// </summary>
    void HandleGambleSelect_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAMBLE_SELECT _subs_gamble_select = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAMBLE_SELECT>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT,
                mGambleSelect = _subs_gamble_select
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Unlike the other handlers, this one neither checks for null nor reads the message. It always
    /// raises the close-window command with mGambleSelect explicitly null, so listeners must treat
    /// this iCmd as a signal with no payload.
    /// </summary>
    void HandleGambleLeave_Game17(JsonMessage jsonMsg)
    {
        Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
        {
            iCmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW,
            mGambleSelect = null
        };
        GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
    }

    /// <summary>
    /// Auto-play count reply for game 17; the payload goes into mAutoTimes.
    /// </summary>
    void HandleSetAutoTimes_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonProto.SC_SUBS_SET_AUTO_TIMES _subs_set_auto_times = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_SET_AUTO_TIMES,
                mAutoTimes = _subs_set_auto_times
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Balance refresh for game 17; the payload goes into mRefreshBalance.
    /// </summary>
    void HandleRefreshBalance_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonProto.SC_SUBS_REFRESH_BALANCE _subs_update_info = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_REFRESH_BALANCE>(mObjectMsg.body.privatedata);

            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_REFRESH_BALANCE,
                mRefreshBalance = _subs_update_info
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Only the command number is raised. The message content is never parsed, so every payload
    /// field of the args stays at its default and listeners react to iCmd alone. A null message
    /// still raises nothing.
    /// </summary>
    void HandleWhileSkipEvent_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            Game17_EventArgs_GameMsg Msg_In = new Game17_EventArgs_GameMsg()
            {
                iCmd = (int)Dragons5Proto.command.SUBS_STOP_SHOWRESULT
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }

    /// <summary>
    /// Shows a server-sent notice text in an OK message box. The whole JsonMessage is parsed
    /// directly as the word message, with no privatedata step.
    /// </summary>
    void HandQueryRoomMessageBoxEvent_Game17(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_SUBS_LOBBY_WORD_7POKER _SWord = jsonMsg.Parse<ClientProto.SC_SUBS_LOBBY_WORD_7POKER>();
            // A null or empty word returns before any page is pushed, so an empty box is never
            // shown.
            if (String.IsNullOrEmpty(_SWord.word) == true)
                return;

            // Push may return null and the page may lack the component; either case skips the box
            // without error.
            GameObject obj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (obj != null)
            {
                UIMessageBoxPage page = obj.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {

                    // The title comes from the localization manager and the body is the raw server
                    // text.
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), _SWord.word, delegate (enBoxType x)
                    {
                        // The callback ignores which button x was pressed and simply pops the
                        // message box page it opened.
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                    });

                }
            }
        }
    }
    #endregion

    #region 18
    /// <summary>
    /// Room-list handler for game 18, in the same order as game 17: pop the wait page even on null,
    /// decode privatedata in two steps, then raise the game-18 room-list event.
    /// </summary>
    void HandQueryRoomListEvent_Game18(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            CashCoveProto.SC_SUBS_QUERY_ROOMLIST _subs_query_roomList = JsonUtility.FromJson<CashCoveProto.SC_SUBS_QUERY_ROOMLIST>(mObjectMsg.body.privatedata);

            EventArgs_QueryRoomList_Game18 Msg = new EventArgs_QueryRoomList_Game18()
            {
                mQueryRoomListRes = _subs_query_roomList
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME18, Msg);
        }
    }

    /// <summary>
    /// Decodes a game 18 start message into CashCoveProto.SC_SUBS_GAME_START and raises it as
    /// Game18 args with the payload in mStart and iCmd SUBS_GAME_START on the shared game-message
    /// event.
    /// </summary>
    void HandleGameStart_Game18(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE mObjectMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            CashCoveProto.SC_SUBS_GAME_START mGameStart = JsonUtility.FromJson<CashCoveProto.SC_SUBS_GAME_START>(mObjectMsg.body.privatedata);

            Game18_EventArgs_GameMsg Msg_In = new Game18_EventArgs_GameMsg()
            {
                iCmd = (int)CashCoveProto.command.SUBS_GAME_START,
                mStart = mGameStart
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, Msg_In);
        }
    }
    #endregion
    #endregion
}
