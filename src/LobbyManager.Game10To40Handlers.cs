/*
 * Decodes server game messages for several table games and republishes them as in-app events. Each
 * handler takes a JsonMessage and parses its envelope. It then decodes the inner JSON string in
 * body.privatedata (or body.subMsg for the shared history reply) into a game-specific payload and
 * wraps it in that game's EventArgs, with iCmd set to the matching sub-command. The result is
 * raised through the GlobalEventNotify singleton. Most card-game handlers pass the payload's
 * logicSeq to ProcessLogicSeq before raising the event, so that work is done before any listener
 * runs. The is-online handlers instead reply to the server, and the history handlers first pop the
 * network page.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    #region HandMessage
    #region DSPK
    /// <summary>
    /// Handles the DSPK card-show message. It decodes privatedata as an AduQProto show-card payload
    /// and posts it on the shared game-message event; no logicSeq is processed here.
    /// </summary>
    private void HandHitCardEvent_Game10(JsonMessage jsonMsg)
    {
        // A null message is dropped silently: nothing is parsed and no event is posted.
        if (jsonMsg != null)
        {
            // Two-stage decode: the envelope is parsed first, and its privatedata field is itself
            // a JSON string that the next line decodes into the typed payload.
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var hitCard =  JsonUtility.FromJson<AduQProto.SC_SUBS_SHOW_CARD>(msg.body.privatedata);
            var args = new Game10_EventArgs_GameMsg();
            // Every handler posts on the same EVENT_CMD_GAME_MSG id, so iCmd together with the
            // args type is what tells listeners which message this is.
            args.iCmd = (int)AduQProto.command.SUBS_SHOW_CARD;
            args.mHitCard = hitCard;
            // Posting through the GlobalEventNotify singleton is the only output; the handler
            // keeps no state of its own between calls.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Turns a game-history reply into an EventArgs_GameHistory holding the history strings and
    /// posts it on EVENT_CMD_QUERY_HISTORY rather than on the game-message event.
    /// </summary>
    private void HandQueryHistoryEvent_Game10(JsonMessage jsonMsg)
    {
        // This runs before the null check, so the network page is dismissed even when jsonMsg is
        // null or parsing yields null.
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
            // A null parse result skips the post entirely; the page has already been popped above.
            if ( msg != null )
            {
                var args = new EventArgs_GameHistory();
                args.historyList = new List<string>();
                args.historyList.Clear();
                // Copies entries in order: a hisList of three strings gives a three-item list in
                // the same order, and an empty hisList still posts an event carrying an empty
                // list.
                for (int i = 0; i < msg.body.hisList.Length;i++)
                {
                    args.historyList.Add(msg.body.hisList[i]);
                }
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, args);
            }
        }
    }

    #endregion

    #region FDDZ
    /// <summary>
    /// Handles the FDDZ hand-card deal using SAKONGProto types. The pattern repeats through this
    /// region: decode privatedata, fill one typed field of Game11_EventArgs_GameMsg, set iCmd, call
    /// ProcessLogicSeq, then post.
    /// </summary>
    private void HandSendHandCardEvent_Game11(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var handCard = JsonUtility.FromJson<SAKONGProto.SC_SUBS_SEND_HAND_CARD>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_SEND_HAND_CARD;
            args.mSendHandCard = handCard;
            // Called before SetEvent, so whatever ProcessLogicSeq does with this sequence value is
            // done before any listener sees the payload; moving it after the post would change
            // that order.
            ProcessLogicSeq(handCard.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the compare-cards result into mCompCardsRes, processing its logicSeq before posting.
    /// </summary>
    private void HandCompCardsResEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var compCardRes = JsonUtility.FromJson<SAKONGProto.SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_COMP_CARDS_RES;
            args.mCompCardsRes = compCardRes;
            ProcessLogicSeq(compCardRes.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays game start; logicSeq is read back through args.mGameStart, which is the same object
    /// just decoded.
    /// </summary>
    private void HandGameStartEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var start = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_START>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_GAME_START;
            args.mGameStart = start;
            ProcessLogicSeq(args.mGameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays a game-status snapshot into mGameStatus. Unlike the deal, bet and start handlers
    /// around it, this one posts without calling ProcessLogicSeq.
    /// </summary>
    private void HandGameStatusEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var gameStatus = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_STATUS>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_GAME_STATUS;
            args.mGameStatus = gameStatus;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays an add-chips message into mAddChips, processing its logicSeq before posting.
    /// </summary>
    private void HandAddChipsEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var addChips = JsonUtility.FromJson<SAKONGProto.SC_SUBS_ADD_CHIPS>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_ADD_CHIPS;
            args.mAddChips = addChips;
            ProcessLogicSeq(addChips.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays a bet message into mSendBet, processing its logicSeq first.
    /// </summary>
    private void HandSendBetEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var sendBet = JsonUtility.FromJson<SAKONGProto.SC_SUBS_SEND_BET>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_SEND_BET;
            args.mSendBet = sendBet;
            ProcessLogicSeq(sendBet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the same-game message into mSameGame under SUBS_WILL_SAME_GAME.
    /// </summary>
    private void HandSameGameEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var sameGame = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_SAME_GAME>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_WILL_SAME_GAME;
            args.mSameGame = sameGame;
            ProcessLogicSeq(sameGame.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }
    /// <summary>
    /// Relays the back-to-lobby message into mBackLobby with SUBS_WILL_LOBBY as iCmd.
    /// </summary>
    private void HandLobbyEvent_Game11(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var backLobby = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_LOBBY>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_WILL_LOBBY;
            args.mBackLobby = backLobby;
            ProcessLogicSeq(backLobby.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }
    
    /// <summary>
    /// Relays the stand-up message into mStandUp; it writes a debug log on entry before parsing.
    /// </summary>
    private void HandStadnUpEvent_Game11(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            Debug.Log("进入Standup方法");
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var standUp = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_STANDUP>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_WILL_STANDUP;
            args.mStandUp = standUp;
            ProcessLogicSeq(standUp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }
    /// <summary>
    /// Relays the stop-bet message into mStopBet, processing its logicSeq first.
    /// </summary>
    private void HandStopBetEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var stopBet = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_STOP_BET>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_GAME_STOP_BET;
            args.mStopBet = stopBet;
            ProcessLogicSeq(stopBet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the dealing message into mDealing, processing its logicSeq first.
    /// </summary>
    private void HandDealingEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var dealing = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_DEALING>(msg.body.privatedata);
            var args = new Game11_EventArgs_GameMsg();
            args.iCmd = (int)SAKONGProto.command.SUBS_GAME_DEALING;
            args.mDealing = dealing;
            ProcessLogicSeq(dealing.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Answers the server's online check instead of raising an event. The reply echoes back the
    /// received uniqueId under the same gameid and the SUBS_IS_ONLINE sub-command.
    /// </summary>
    private void HandIsOnlineEvent_Game11(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var isOnline = JsonUtility.FromJson<SAKONGProto.SC_SUBS_IS_ONLINE>(msg.body.privatedata);
            // A fresh object is built, so only uniqueId is carried over; any other fields of the
            // incoming payload go out at their default values.
            var sendIsOnline = new SAKONGProto.SC_SUBS_IS_ONLINE();
            sendIsOnline.uniqueId = isOnline.uniqueId;
            // Serialized with JsonUtility, the same serializer used to read the request, so the
            // reply body takes the same JSON form.
            string data = JsonUtility.ToJson(sendIsOnline);
            // Sent inside a CMD_GAME_MESSAGE envelope, mirroring how the request arrived; nothing
            // is posted to local listeners.
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, msg.gameid, (int)SAKONGProto.command.SUBS_IS_ONLINE, data);
        }
    }

    /// <summary>
    /// Game11 copy of the history handler, with the same behaviour, including popping the network
    /// page before any null check.
    /// </summary>
    private void HandQueryHistoryEvent_Game11(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
            if ( msg != null )
            {
                var args = new EventArgs_GameHistory();
                args.historyList = new List<string>();
                args.historyList.Clear();
                for (int i = 0; i < msg.body.hisList.Length;i++)
                {
                    args.historyList.Add(msg.body.hisList[i]);
                }
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, args);
            }
        }
    }

    #endregion

    #region BJL

    /// <summary>
    /// Handles the BJL hand-card deal with Big2Proto payload types and Game14_EventArgs_GameMsg. It
    /// follows the same decode, ProcessLogicSeq, post order as the FDDZ region.
    /// </summary>
    private void HandSendHandCardEvent_Game14(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var handCard = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_HAND_CARD>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_SEND_HAND_CARD;
            args.mSendHandCard = handCard;
            ProcessLogicSeq(handCard.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the compare-cards result into mCompCardsRes, processing its logicSeq first.
    /// </summary>
    private void HandCompCardsResEvent_Game14(JsonMessage jsonMsg)

    {
        if( jsonMsg != null )

        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var compCardRes = JsonUtility.FromJson<Big2Proto.SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_COMP_CARDS_RES;
            args.mCompCardsRes = compCardRes;
            ProcessLogicSeq(compCardRes.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays game start, reading logicSeq back through args.mGameStart.
    /// </summary>
    private void HandGameStartEvent_Game14(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var start = JsonUtility.FromJson<Big2Proto.SC_SUBS_GAME_START>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_GAME_START;
            args.mGameStart = start;
            ProcessLogicSeq(args.mGameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays game status into mGameStatus without a ProcessLogicSeq call.
    /// </summary>
    private void HandGameStatusEvent_Game14(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var gameStatus = JsonUtility.FromJson<Big2Proto.SC_SUBS_GAME_STATUS>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_GAME_STATUS;
            args.mGameStatus = gameStatus;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }
    /// <summary>
    /// Relays a bet into mSendBet, processing its logicSeq first.
    /// </summary>
    private void HandSendBetEvent_Game14(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var sendBet = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_BET>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_SEND_BET;
            args.mSendBet = sendBet;
            ProcessLogicSeq(sendBet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the bet notice into mNoticeBet, processing its logicSeq before posting.
    /// </summary>
    private void HandNoticeBetEvent_Game14(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var noticeBet = JsonUtility.FromJson<Big2Proto.SC_SUBS_NOTICE_BET>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_NOTICE_BET;
            args.mNoticeBet = noticeBet;
            ProcessLogicSeq(noticeBet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }
    
    /// <summary>
    /// Replies to the online check by echoing uniqueId back with Big2Proto's SUBS_IS_ONLINE code;
    /// no local event is raised.
    /// </summary>
    private void HandIsOnlineEvent_Game14(JsonMessage jsonMsg)
    {
        if( jsonMsg != null )
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var isOnline = JsonUtility.FromJson<Big2Proto.SC_SUBS_IS_ONLINE>(msg.body.privatedata);
            var sendIsOnline = new Big2Proto.SC_SUBS_IS_ONLINE();
            sendIsOnline.uniqueId = isOnline.uniqueId;
            string data = JsonUtility.ToJson(sendIsOnline);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, msg.gameid, (int)Big2Proto.command.SUBS_IS_ONLINE, data);
        }
    }

    /// <summary>
    /// Game14 copy of the history handler; the network page is popped first, whatever the message
    /// holds.
    /// </summary>
    private void HandQueryHistoryEvent_Game14(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
            if ( msg != null )
            {
                var args = new EventArgs_GameHistory();
                args.historyList = new List<string>();
                args.historyList.Clear();
                for (int i = 0; i < msg.body.hisList.Length;i++)
                {
                    args.historyList.Add(msg.body.hisList[i]);
                }
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, args);
            }
        }
    }

    /// <summary>
    /// Relays stand-up into mStandUp; its iCmd uses Big2Proto's SUBS_WILL_STAND_UP constant.
    /// </summary>
    private void HandStadnUpEvent_Game14(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            Debug.Log("进入Standup方法");
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var standUp = JsonUtility.FromJson<Big2Proto.SC_SUBS_WILL_STANDUP>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_WILL_STAND_UP;
            args.mStandUp = standUp;
            ProcessLogicSeq(standUp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }
    /// <summary>
    /// Relays the return-to-lobby message into mLobby under SUBS_WILL_LOBBY, processing its
    /// logicSeq first.
    /// </summary>
    private void HandReturnLobbyEvent_Game14(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            Debug.Log("进入Standup方法");
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var lobby = JsonUtility.FromJson<Big2Proto.SC_SUBS_WILL_LOBBY>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_WILL_LOBBY;
            args.mLobby = lobby;
            ProcessLogicSeq(lobby.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Decodes the payload as SC_SUBS_CANCEL_AUTOPLAY and posts it in mAutoPlay under the
    /// SUBS_CANCEL_AUTOPLAY code, processing its logicSeq first.
    /// </summary>
    private void HandAutoPlayEvent_Game14(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            Debug.Log("自动出牌");
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var autoPlay = JsonUtility.FromJson<Big2Proto.SC_SUBS_CANCEL_AUTOPLAY>(msg.body.privatedata);
            var args = new Game14_EventArgs_GameMsg();
            args.iCmd = (int)Big2Proto.command.SUBS_CANCEL_AUTOPLAY;
            args.mAutoPlay = autoPlay;
            ProcessLogicSeq(autoPlay.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    #endregion

    #region GoldenFlower
    /// <summary>
    /// Handles GoldenFlower game start with JokerPokerProto types and Game30_EventArgs_GameMsg. It
    /// is the only handler in this region that calls ProcessLogicSeq.
    /// </summary>
    private void HandGameStartEvent_Game30(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var star = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_GAME_START;
            args.mGameStart = star;
            ProcessLogicSeq(args.mGameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the hold-card message into mHoldCard without any sequence processing.
    /// </summary>
    private void HandHoldCardEvent_Game30(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var hold = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_HOLD_CARD;
            args.mHoldCard = hold;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    private void HandLeaveEvent_Game30(JsonMessage jsonMsg)
    {
    }

    private void HandIsOnlineEvent_Game30(JsonMessage jsonMsg)
    {
    }

    /// <summary>
    /// Relays the gamble selection into mSelect.
    /// </summary>
    private void HandGambleSelectEvent_Game30(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var select = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT;
            args.mSelect = select;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the gamble-select start into mSelectStart.
    /// </summary>
    private void HandGambleStartEvent_Game30(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var selectStart = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_START;
            args.mSelectStart = selectStart;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Posts a close-window notice that carries only iCmd. The message body is never parsed, so
    /// jsonMsg only has to be non-null.
    /// </summary>
    private void HandGambleCloseEvent_Game30(JsonMessage jsonMsg)
    {
        Debug.Log("接收到 退出Gamble的消息");
        if (jsonMsg != null)
        {
            // iCmd alone identifies this notice; every payload field of the args is left unset.
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Posts a SUBS_QUERY_SAVE_SCORE notice that carries only iCmd; as with the gamble close, the
    /// body is not read.
    /// </summary>
    private void HandSaveCare_Game30(JsonMessage jsonMsg)
    {
        Debug.Log("接收到 保存钱币的消息");
        if (jsonMsg != null)
        {
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_QUERY_SAVE_SCORE;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays a GM message payload into mGmMessage.
    /// </summary>
    private void HadnGambleGMEvent_Game30(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var gmMessage = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GM_MESSAGE>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_GM_MESSAGE;
            args.mGmMessage = gmMessage;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Decodes privatedata as a SuperDragonProto leave payload and posts it in mLeave under the
    /// JokerPokerProto SUBS_LEAVE code.
    /// </summary>
    private void HandBackLobbyEvent_Game30(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var leave = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_LEAVE;
            args.mLeave = leave;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }
    
    /// <summary>
    /// Handles the single-game global message used for history replies. Its envelope differs from
    /// the per-game handlers: the inner JSON is in body.subMsg, and body.subMsgId picks how it is
    /// decoded.
    /// </summary>
    private void HandQueryHistoryEvent_GameAll(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        Debug.Log("接收历史消息");
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG>();
            if (msg != null)
            {
                // A subMsgId equal to SUBS_QUERY_ROOM_GAME_LOG becomes Game30 args on the
                // game-message event. Any other id, known or not, is decoded as a history-detail
                // payload.
                if (msg.body.subMsgId == (int)JokerPokerProto.command.SUBS_QUERY_ROOM_GAME_LOG)// 游戏记录特殊处理
                {
                    // The log payload goes out under the same iCmd and mRoomGameLog field that
                    // HandRecordJokerpotEvent_Game30 uses.
                    var json = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG>(msg.body.subMsg);
                    var args = new Game30_EventArgs_GameMsg();
                    args.iCmd = (int)JokerPokerProto.command.SUBS_QUERY_ROOM_GAME_LOG;
                    args.mRoomGameLog = json;
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
                }
                else
                {
                    var json1 = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL>(msg.body.subMsg);
                    // The detail object itself, not an EventArgs_GameHistory, is passed on
                    // EVENT_CMD_QUERY_HISTORY. Listeners of that event can therefore receive
                    // either type and have to tell them apart.
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, json1);
                }
            }
        }
    }
    
    /// <summary>
    /// Relays a balance refresh. Like the history handlers it pops the network page first, even for
    /// a null message, then decodes the payload into mRefreshCoin.
    /// </summary>
    private void HandRefreshMoneyEvent_Game30(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        Debug.Log("接收钱数刷新的消息");
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // The payload type comes from SuperDragonProto, while iCmd below uses the
            // JokerPokerProto code.
            var refreshMsg = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_REFRESH_BALANCE>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_REFRESH_BALANCE;
            args.mRefreshCoin = refreshMsg;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the jackpot query result into mRefreshJackpot.
    /// </summary>
    private void HandQuerJokerpotEvent_Game30(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var refreshmsg = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_JACKPOT>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_QUERY_JACKPOT;
            args.mRefreshJackpot = refreshmsg;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Reads the log from privatedata of an ordinary game message rather than from subMsg.
    /// Listeners on the game-message event therefore cannot tell this post apart from the one made
    /// by the global-message handler.
    /// </summary>
    private void HandRecordJokerpotEvent_Game30(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Uses the same payload type and code as the log branch of HandQueryHistoryEvent_GameAll.
            var refreshmsg = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG>(msg.body.privatedata);
            var args = new Game30_EventArgs_GameMsg();
            args.iCmd = (int)JokerPokerProto.command.SUBS_QUERY_ROOM_GAME_LOG;
            args.mRoomGameLog = refreshmsg;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }
    #endregion
    
    #region EL

    /// <summary>
    /// Handles the EL leave message. It decodes a LotteryProto back-lobby payload into mBackLobby
    /// of Game40_EventArgs_GameMsg under SUBS_LEAVE, with no ProcessLogicSeq call.
    /// </summary>
    private void HandLeaveGameEvent_Game40(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var back = JsonUtility.FromJson<LotteryProto.SC_SUBS_ROOM_BACKLOBBY>(msg.body.privatedata);
            var args = new Game40_EventArgs_GameMsg();
            args.iCmd = (int)LotteryProto.command.SUBS_LEAVE;
            args.mBackLobby = back;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    /// <summary>
    /// Relays the country-list reply into mRoomList under the SUBS_QUERY_COUNTRYLISTS code.
    /// </summary>
    private void HandRoomCountryList_Game40(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            var roomList = JsonUtility.FromJson<LotteryProto.SC_SUBS_QUERY_COUNTRYLIST>(msg.body.privatedata);
            var args = new Game40_EventArgs_GameMsg();
            args.iCmd = (int)LotteryProto.command.SUBS_QUERY_COUNTRYLISTS;
            args.mRoomList = roomList;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, args);
        }
    }

    #endregion
    #endregion
}
