/*
 * Routes each server message that the lobby and its games can receive to a handler method on
 * LobbyManager, all inside the one private method AddListerner. Lobby, account, bank, transaction,
 * history and lottery messages are bound through NetworkManager.AddListerner, keyed by a
 * ClientProto.command value. In-game messages are bound through NetworkManager.AddGSListerner,
 * keyed by a game-type string plus an integer sub-code, with the numbered regions grouping those
 * pairs by type. No message is processed here; each line only pairs a key with a handler of
 * LobbyManager, and the handler bodies decide what a message does.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using SimpleJSON;
using DG.Tweening;
using Debug = UnityEngine.Debug;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
     #region Listener

        /// <summary>
        /// Registers every listener in a fixed sequence: lobby commands, bank commands, transaction
        /// commands, game-specific lobby commands, then one block of game-server sub-codes per game
        /// type, with the slot-machine registrations called between type "14" and type "30". Each
        /// handler is passed as a method group, so its signature is checked against
        /// NetworkManager's delegate type at compile time. Nothing here guards against running it
        /// twice; what a second call would do depends on how NetworkManager stores listeners.
        /// </summary>
        private void AddListerner()
        {        
           // The lobby-wide group is keyed only by ClientProto.command, so each command value
           // selects exactly one handler on this call path regardless of which game is open.
           NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_ROOMLIST,       HandQueryRoomListEvent);   
           NetworkManager.AddListerner(ClientProto.command.CMD_CHANGE_PASSWD,        HandChangePWDEvent);                  
           NetworkManager.AddListerner(ClientProto.command.CMD_CHANGE_HEAD,          HandChangeHeadEvent);            
           NetworkManager.AddListerner(ClientProto.command.CMD_CHANGE_NICKNAME,      HandChangeNickNameEvent);
           // Jackpot pushes arrive under their own command, separate from CMD_QUERY_JACKPOT
           // further down, which goes to HandJackpotQueryEvent; a pushed update and a requested
           // one therefore reach different handlers.
           NetworkManager.AddListerner(ClientProto.command.CMD_JACKPOT_PUSH,         HandJackpotPushEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_AUTO_SITDOWN,         HandAutoSitdownEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_ROOM_ENTER,           HandRoomEnterEvent);           
           NetworkManager.AddListerner(ClientProto.command.CMD_ROOM_STANDUP,         HandStandUpEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_ROOM_SITDOWN,         HandSitDownEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_ROOM_COUNTDOWN,       HandCountDownEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_ROOM_BACKLOBBY,       HandBackLobbyEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY,    HandQueryHistoryEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_ROLLING_BROADMSG,     HandRollingBroadMsgEvent);           
           // Reconnect-login and kick-relogin are two distinct commands with two handlers,
           // HandReloginEvent here and HandReloginKick below, so each case can be handled on its
           // own.
           NetworkManager.AddListerner(ClientProto.command.CMD_RECONNECT_LOGIN,      HandReloginEvent);                                                
           NetworkManager.AddListerner(ClientProto.command.CMD_CHAT,                 HandChatMsgEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_JACKPOT_WINLIST,HandQueryJackpotWinList);
           NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_JACKPOT,        HandJackpotQueryEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_KICK_RELOGIN,         HandReloginKick);            
           // The room player-count query is answered by HandPlayerCountAndJackpotPushEvent, a
           // handler distinct from HandJackpotPushEvent registered above for CMD_JACKPOT_PUSH.
           NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_ROOMPLAYERCOUNT,         HandPlayerCountAndJackpotPushEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_QUICKSEAT_INFO,         HandQuickSeatInfoMsgEvent);
           NetworkManager.AddListerner(ClientProto.command.CMD_MARQUEE_MSG,         HandMarqueeEvent);

        //BANK
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_BANK,           HandQueryBankEvent);  
        // Bank commands split into queries (deposit, bonus, withdraw, status, name length, rules)
        // and actions (insert, deposit, withdraw); each request type has its own command and its
        // own handler.
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_BANK_DEPOSIT,   HandQueryBankDepositEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_BANK_BONUS,     HandQueryBankBonusEvent);  
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_BANK_WITHDRAW,  HandQueryBankWithdrowEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_BANK_STATUS,    HandQueryBankStatusEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_BANK_NAME_LENGTH,    HandleQueryBankNameLength);
        NetworkManager.AddListerner(ClientProto.command.CMD_INSERT_BANK,          HandInsertBankEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_DOING_BANK_DEPOSIT,   HandBankDoingDepositEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_DOING_BANK_WTIHDRAW,  HandBankDoingWithdrawEvent);
        // CMD_CHANGE_PASSWD was already registered earlier in this method with HandChangePWDEvent;
        // here the same command is paired with HandChangePasswordEvent, and whether one or both
        // run depends on how NetworkManager keeps listeners for a repeated command.
        NetworkManager.AddListerner(ClientProto.command.CMD_CHANGE_PASSWD,        HandChangePasswordEvent);        

        //TRANS 
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_TRANS_ALL,               HandQueryTransEvent);
        // Transaction queries come in two sets, all and win/lose, each with a separate number-game
        // variant, so four commands map to four handlers.
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_TRANS_ALL_NUMBERGAME,    HandQueryTransNumbergameEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_TRANS_WINLOSE,           HandQueryTransWlEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME,HandQueryTransWlNumbergameEvent);
        // The balance check is grouped with the transaction queries but goes to its own handler.
        NetworkManager.AddListerner(ClientProto.command.CMD_CHECK_BALANCE,                 HandCheckBalanceEvent);

        // Per-game history and lobby message commands are top-level ClientProto commands, not
        // game-server sub-codes, which is why they use AddListerner even though their handlers
        // carry a _GameN suffix.
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_POKER7,  HandQueryHistoryEvent_Game6);
        // The message-box handler suffixes differ by game: CMD_LOBBY_WORD_7POKER uses the _Game6
        // handler, CMD_LOBBY_WORD_BIG2 the _Game14 one, and CMD_LOBBY_WORD_GAME an _AllGame
        // handler.
        NetworkManager.AddListerner(ClientProto.command.CMD_LOBBY_WORD_7POKER,  HandQueryRoomMessageBoxEvent_Game6);
        NetworkManager.AddListerner(ClientProto.command.CMD_LOBBY_QUERY_MAIL_ISREAD,  HandleQueryMailIsRead);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_BANK_RULES, HandleQueryBankRules);
        // CMD_ADD_CHIPS goes to HandleStoreBuyEvent, a separate handler from the
        // HandAddChipsEvent_GameN handlers that the game-server blocks bind to their own
        // sub-codes.
        NetworkManager.AddListerner(ClientProto.command.CMD_ADD_CHIPS,    HandleStoreBuyEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_BandarDadu, HandQueryHistoryEvent_Game8);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_BandarQ,    HandQueryHistoryEvent_Game9);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_ADUQ,       HandQueryHistoryEvent_Game10);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_SAKONG,     HandQueryHistoryEvent_Game11);
        // HandQueryRoomMessageBoxEvent_Game14 is reachable two ways: from this lobby command and
        // from game type "14", sub-code 12, so it receives both kinds of message.
        NetworkManager.AddListerner(ClientProto.command.CMD_LOBBY_WORD_BIG2, HandQueryRoomMessageBoxEvent_Game14);
        NetworkManager.AddListerner(ClientProto.command.CMD_LOBBY_WORD_GAME,HandQueryRoomMessageBoxEvent_AllGame);
          // The four lottery commands (history, winning numbers, winner details, transaction
          // detail) all feed _Game40 handlers, alongside the game type "40" sub-codes registered
          // at the end.
          NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_LOTTERY, HandQueryHistoryEvent_Game40);

          NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_WINNUMBER_LOTTERY, HandQueryNumbersEvent_Game40);

          NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_WINNUMBER_WINNER_LOTTERY, HandQueryNumbersDetailsEvent_Game40);

          NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_TRANSATION_DETAIL_LOTTERY, HandQueryTransationEvent_Game40);
        #region 4
		// Each game type is passed as a string, not an int, to AddGSListerner; the local only
		// avoids repeating the literal across its block.
		string type4 = "4";
        // A game-server listener is the pair (type, sub-code); sub-code 1 here is bound for type
        // "4" only, and the same number in another block belongs to that block's handler.
        NetworkManager.AddGSListerner(type4, 1,  HandSendHandCardEvent_Game4);  
        NetworkManager.AddGSListerner(type4, 2,  HandSendPublicCardsEvent_Game4);                    
        NetworkManager.AddGSListerner(type4, 3,  HandNoticeBetEvent_Game4);            
        NetworkManager.AddGSListerner(type4, 4,  HandSendBetEvent_Game4);   
        NetworkManager.AddGSListerner(type4, 5,  HandCompCardsResEvent_Game4);   
        // Type "4" skips sub-codes 6, 11 and 13, so this block does not bind them for this game
        // type.
        NetworkManager.AddGSListerner(type4, 7,  HandGameStartEvent_Game4); 
        NetworkManager.AddGSListerner(type4, 8,  HandGameStatusEvent_Game4);   
        NetworkManager.AddGSListerner(type4, 9,  HandPreSelectionEvent_Game4);   
        NetworkManager.AddGSListerner(type4, 10,  HandUpdatePreSelectionEvent_Game4);   
        NetworkManager.AddGSListerner(type4, 12,  HandUpdatePotListEvent_Game4);   
        NetworkManager.AddGSListerner(type4, 14,  HandAddChipsEvent_Game4);   
        NetworkManager.AddGSListerner(type4,15,HandIsOnlineEvent_Game4);
        #endregion

        #region 5
        string type5 = "5";
        // Type "5" mirrors type "4" sub-code for sub-code, from 1 to 15.
        NetworkManager.AddGSListerner(type5, 1,  HandSendHandCardEvent_Game5);        
        NetworkManager.AddGSListerner(type5, 2,  HandSendPublicCardsEvent_Game5);                      
        NetworkManager.AddGSListerner(type5, 3,  HandNoticeBetEvent_Game5);                        
        NetworkManager.AddGSListerner(type5, 4,  HandSendBetEvent_Game5);               
        NetworkManager.AddGSListerner(type5, 5,  HandCompCardsResEvent_Game5);
        NetworkManager.AddGSListerner(type5, 7,  HandGameStartEvent_Game5);
        NetworkManager.AddGSListerner(type5, 8,  HandGameStatusEvent_Game5);    
        NetworkManager.AddGSListerner(type5, 9,  HandPreSelectionEvent_Game5);     
        NetworkManager.AddGSListerner(type5, 10,  HandUpdatePreSelectionEvent_Game5);                           
        NetworkManager.AddGSListerner(type5, 12,  HandUpdatePotListEvent_Game5);        
        NetworkManager.AddGSListerner(type5, 14,  HandAddChipsEvent_Game5);                          
        NetworkManager.AddGSListerner(type5,15,HandIsOnlineEvent_Game5);  
          // Sub-code 16 exists only for type "5" within these two blocks, adding a last-card
          // handler that type "4" lacks.
          NetworkManager.AddGSListerner(type5,16,HandleLastCardEvent_Game5);    

        #endregion

        #region 6
        string type6 = "6";
        // Type "6" uses its own numbering, unrelated to types "4" and "5": for example, sub-code 4
        // is a bet here but a send-bet in type "4". The calls are listed out of numeric order;
        // each names its sub-code explicitly, so the pair, not the position, decides routing.
        NetworkManager.AddGSListerner(type6,12,HandQueryRoomListEvent_Game6);
          NetworkManager.AddGSListerner(type6,1,HandCallIn_Game6);
          NetworkManager.AddGSListerner(type6,2,HandCallOut_Game6);
          NetworkManager.AddGSListerner(type6,3,HandSetFull_Game6);
          NetworkManager.AddGSListerner(type6,4,HandBet_Game6);
          NetworkManager.AddGSListerner(type6,5,HandFold_Game6);
          NetworkManager.AddGSListerner(type6,6,HandSendCard_Game6);
          NetworkManager.AddGSListerner(type6,7,HandCompRes_Game6);
          NetworkManager.AddGSListerner(type6,9,HandGameStart_Game6);
          NetworkManager.AddGSListerner(type6,13,HandGameLeave_Game6);
            NetworkManager.AddGSListerner(type6,8,HandSave_Game6);
            NetworkManager.AddGSListerner(type6,15,HandleRefreshBalance_Game6);
        #endregion

        #region 7
        string type7 = "7";
        // Type "7" binds sub-codes 1 to 16 to a betting flow: bet, confirm, undo, same, clear, 2x,
        // stop-bet, dealing and result, plus room list, history and bet-error handlers.
        NetworkManager.AddGSListerner(type7, 1,HandleBet_Game7);
        NetworkManager.AddGSListerner(type7, 12,HandleLeave_Game7);
          NetworkManager.AddGSListerner(type7, 6,Handle2xBet_Game7);
          NetworkManager.AddGSListerner(type7, 3,HandleUndoBet_Game7);
          NetworkManager.AddGSListerner(type7, 5,HandleSameBet_Game7);
          NetworkManager.AddGSListerner(type7, 4,HandleClearBet_Game7);
          NetworkManager.AddGSListerner(type7, 8,HandleGameStart_Game7);
          NetworkManager.AddGSListerner(type7, 2,HandleConfirmBet_Game7);
          NetworkManager.AddGSListerner(type7, 7,HandleGameRes_Game7);
          NetworkManager.AddGSListerner(type7, 10,HandleGameDealing_Game7);
          NetworkManager.AddGSListerner(type7, 9,HandleGameStopBet_Game7);
          NetworkManager.AddGSListerner(type7, 13,HandQuertHistoryEvent_Game7);
          NetworkManager.AddGSListerner(type7, 11,HandQueryRoomListEvent_Game7);
          NetworkManager.AddGSListerner(type7, 14,HandleHistoryRowEvent_Game7);
          NetworkManager.AddGSListerner(type7, 15,HandleHistoryDetailEvent_Game7);
          NetworkManager.AddGSListerner(type7, 16,HandleBetErrorEvent_Game7);
          // Leaving the number-game lobby is a top-level command, so it is registered by command
          // value inside the type "7" region rather than as a sub-code.
          NetworkManager.AddListerner(ClientProto.command.CMD_LEAVE_NUMBERGAME_LOBBY,HandleRouletteLeaveEvent);
        #endregion

        #region 8
            string type8 = "8";
            // Types "8", "9", "10" and "11" share one layout for sub-codes 1 to 12, in the same
            // order: hand card, bet, same game, lobby, stand-up, compare, start, status, stop-bet,
            // dealing, add chips and online.
            NetworkManager.AddGSListerner(type8, 1,  HandSendHandCardEvent_Game8);                            
            NetworkManager.AddGSListerner(type8, 2,  HandSendBetEvent_Game8);         
            NetworkManager.AddGSListerner(type8, 3,  HandSameGameEvent_Game8);          
            NetworkManager.AddGSListerner(type8, 4,  HandLobbyEvent_Game8);       
            NetworkManager.AddGSListerner(type8, 5,  HandStadnUpEvent_Game8);   
            NetworkManager.AddGSListerner(type8, 6,  HandCompCardsResEvent_Game8);   
            NetworkManager.AddGSListerner(type8, 7,  HandGameStartEvent_Game8); 
            NetworkManager.AddGSListerner(type8, 8,  HandGameStatusEvent_Game8);   
            NetworkManager.AddGSListerner(type8, 9,  HandStopBetEvent_Game8);      
            NetworkManager.AddGSListerner(type8, 10,  HandDealingEvent_Game8);            
            NetworkManager.AddGSListerner(type8, 11,  HandAddChipsEvent_Game8);   
            NetworkManager.AddGSListerner(type8,12,HandIsOnlineEvent_Game8);
        #endregion

        #region 9
        string type9 = "9";
        NetworkManager.AddGSListerner(type9, 1,  HandSendHandCardEvent_Game9);                                  
        NetworkManager.AddGSListerner(type9, 2,  HandSendBetEvent_Game9);         
        NetworkManager.AddGSListerner(type9, 3,  HandSameGameEvent_Game9);          
        NetworkManager.AddGSListerner(type9, 4,  HandLobbyEvent_Game9);       
        NetworkManager.AddGSListerner(type9, 5,  HandStadnUpEvent_Game9);   
        NetworkManager.AddGSListerner(type9, 6,  HandCompCardsResEvent_Game9);   
        NetworkManager.AddGSListerner(type9, 7,  HandGameStartEvent_Game9); 
        NetworkManager.AddGSListerner(type9, 8,  HandGameStatusEvent_Game9);   
        NetworkManager.AddGSListerner(type9, 9,  HandStopBetEvent_Game9);      
        NetworkManager.AddGSListerner(type9, 10,  HandDealingEvent_Game9);            
        NetworkManager.AddGSListerner(type9, 11,  HandAddChipsEvent_Game9);   
        NetworkManager.AddGSListerner(type9,12,HandIsOnlineEvent_Game9);                   
        // Sub-code 13, hit card, is bound only for types "9" and "10"; types "8" and "11" stop at
        // 12.
        NetworkManager.AddGSListerner(type9,13,HandHitCardEvent_Game9);                   
        #endregion

        #region 10
        string type10 = "10";
       NetworkManager.AddGSListerner(type10, 1,  HandSendHandCardEvent_Game10);                                  
        NetworkManager.AddGSListerner(type10, 2,  HandSendBetEvent_Game10);         
        NetworkManager.AddGSListerner(type10, 3,  HandSameGameEvent_Game10);          
        NetworkManager.AddGSListerner(type10, 4,  HandLobbyEvent_Game10);       
        NetworkManager.AddGSListerner(type10, 5,  HandStadnUpEvent_Game10);   
        NetworkManager.AddGSListerner(type10, 6,  HandCompCardsResEvent_Game10);   
        NetworkManager.AddGSListerner(type10, 7,  HandGameStartEvent_Game10); 
        NetworkManager.AddGSListerner(type10, 8,  HandGameStatusEvent_Game10);   
        NetworkManager.AddGSListerner(type10, 9,  HandStopBetEvent_Game10);      
        NetworkManager.AddGSListerner(type10, 10,  HandDealingEvent_Game10);            
        NetworkManager.AddGSListerner(type10, 11,  HandAddChipsEvent_Game10);   
        NetworkManager.AddGSListerner(type10, 12,HandIsOnlineEvent_Game10);                   
        NetworkManager.AddGSListerner(type10,13,HandHitCardEvent_Game10);                   
        #endregion

        #region 11
        string type11 = "11";
        NetworkManager.AddGSListerner(type11, 1,  HandSendHandCardEvent_Game11);                                  
        NetworkManager.AddGSListerner(type11, 2,  HandSendBetEvent_Game11);         
        NetworkManager.AddGSListerner(type11, 3,  HandSameGameEvent_Game11);          
        NetworkManager.AddGSListerner(type11, 4,  HandLobbyEvent_Game11);       
        NetworkManager.AddGSListerner(type11, 5,  HandStadnUpEvent_Game11);   
        NetworkManager.AddGSListerner(type11, 6,  HandCompCardsResEvent_Game11);   
        NetworkManager.AddGSListerner(type11, 7,  HandGameStartEvent_Game11); 
        NetworkManager.AddGSListerner(type11, 8,  HandGameStatusEvent_Game11);   
        NetworkManager.AddGSListerner(type11, 9,  HandStopBetEvent_Game11);      
        NetworkManager.AddGSListerner(type11, 10,  HandDealingEvent_Game11);            
        NetworkManager.AddGSListerner(type11, 11,  HandAddChipsEvent_Game11);   
        NetworkManager.AddGSListerner(type11,12,HandIsOnlineEvent_Game11);                   
        #endregion

        #region 12
        string type12 = "12";
        // Type "12" repeats type "7"'s sub-code layout but pairs sub-code 7 with
        // HandleCompGameRes_Game12 in place of a game-result handler; sub-code 16 is the bet-error
        // handler in both.
        NetworkManager.AddGSListerner(type12, 1,HandleBet_Game12);
        NetworkManager.AddGSListerner(type12, 12,HandleLeave_Game12);
          NetworkManager.AddGSListerner(type12, 6,Handle2xBet_Game12);
          NetworkManager.AddGSListerner(type12, 3,HandleUndoBet_Game12);
          NetworkManager.AddGSListerner(type12, 5,HandleSameBet_Game12);
          NetworkManager.AddGSListerner(type12, 4,HandleClearBet_Game12);
          NetworkManager.AddGSListerner(type12, 8,HandleGameStart_Game12);
          NetworkManager.AddGSListerner(type12, 2,HandleConfirmBet_Game12);
          NetworkManager.AddGSListerner(type12, 10,HandleGameDealing_Game12);
          NetworkManager.AddGSListerner(type12, 9,HandleGameStopBet_Game12);
          NetworkManager.AddGSListerner(type12, 7,HandleCompGameRes_Game12);
          NetworkManager.AddGSListerner(type12, 13,HandQuerHistoryEvent_Game12);
          NetworkManager.AddGSListerner(type12, 11,HandQueryRoomListEvent_Game12);
          NetworkManager.AddGSListerner(type12, 14,HandleHistoryRowEvent_Game12);
          NetworkManager.AddGSListerner(type12, 15,HandleHistoryDetailEvent_Game12);
          NetworkManager.AddGSListerner(type12, 16,HandleBetErrorEvent_Game12);
        #endregion

        #region 13
        string type13 = "13";
        // Type "13" follows type "12" up to 15, then diverges: sub-code 16 is a history-ball
        // handler here, so bet error moves to 17. For example, a type "13" message with sub-code
        // 16 reaches HandleHistoryBallEvent_Game13, not the bet-error handler.
        NetworkManager.AddGSListerner(type13, 1,HandleBet_Game13);
        NetworkManager.AddGSListerner(type13, 12,HandleLeave_Game13);
          NetworkManager.AddGSListerner(type13, 6,Handle2xBet_Game13);
          NetworkManager.AddGSListerner(type13, 3,HandleUndoBet_Game13);
          NetworkManager.AddGSListerner(type13, 5,HandleSameBet_Game13);
          NetworkManager.AddGSListerner(type13, 4,HandleClearBet_Game13);
          NetworkManager.AddGSListerner(type13, 8,HandleGameStart_Game13);
          NetworkManager.AddGSListerner(type13, 2,HandleConfirmBet_Game13);
          NetworkManager.AddGSListerner(type13, 10,HandleGameDealing_Game13);
          NetworkManager.AddGSListerner(type13, 9,HandleGameStopBet_Game13);
          NetworkManager.AddGSListerner(type13, 13,HandQuerHistoryEvent_Game13);
          NetworkManager.AddGSListerner(type13, 7,HandleCompGameRes_Game13);
          NetworkManager.AddGSListerner(type13, 11,HandQueryRoomListEvent_Game13);
          NetworkManager.AddGSListerner(type13, 16,HandleHistoryBallEvent_Game13);
          NetworkManager.AddGSListerner(type13, 14,HandleHistoryRowEvent_Game13);
          NetworkManager.AddGSListerner(type13, 15,HandleHistoryDetailEvent_Game13);
          NetworkManager.AddGSListerner(type13, 17,HandleBetErrorEvent_Game13);
        #endregion
        
        #region 14
        string type14 = "14";
        // Type "14" has a layout of its own: sub-code 12 is the message box, 9 and 10 the room and
        // quick-room lists, and 11 an auto-play handler, with no overlap in meaning with other
        // blocks' numbers.
        NetworkManager.AddGSListerner(type14, 12,  HandQueryRoomMessageBoxEvent_Game14);
        NetworkManager.AddGSListerner(type14, 9,  HandQueryRoomListEvent_Game14);
        NetworkManager.AddGSListerner(type14, 10,  HandQuickRoomListEvent_Game14);
        NetworkManager.AddGSListerner(type14, 1,  HandSendHandCardEvent_Game14);
        NetworkManager.AddGSListerner(type14, 3,  HandSendBetEvent_Game14);
        NetworkManager.AddGSListerner(type14, 5,  HandGameStartEvent_Game14);
        NetworkManager.AddGSListerner(type14, 6,  HandGameStatusEvent_Game14);
        NetworkManager.AddGSListerner(type14, 15,  HandIsOnlineEvent_Game14);
        NetworkManager.AddGSListerner(type14, 4,  HandCompCardsResEvent_Game14);
        NetworkManager.AddGSListerner(type14, 2,  HandNoticeBetEvent_Game14);
        NetworkManager.AddGSListerner(type14, 7,  HandReturnLobbyEvent_Game14);
        NetworkManager.AddGSListerner(type14, 8,  HandStadnUpEvent_Game14);
        NetworkManager.AddGSListerner(type14, 11,  HandAutoPlayEvent_Game14);
        #endregion        

        // The slot-machine registrations run inside this same call, before type "30", so one call
        // to AddListerner sets up both sets.
        AddListernerAtSlotMachine();

        #region 30
        string type30 = "30";
          // Type "30" binds sub-codes 1, 2, 7, 8, 9, 12, 13, 14, 16 to 20; the gamble handlers sit
          // on 12 to 14 and 16, and the joker-pot query and record on 19 and 20.
          NetworkManager.AddGSListerner(type30,1,HandGameStartEvent_Game30);
          NetworkManager.AddGSListerner(type30,2,HandHoldCardEvent_Game30);
          NetworkManager.AddGSListerner(type30,7,HandQueryRoomListEvent_Game30);
          NetworkManager.AddGSListerner(type30,9,HandIsOnlineEvent_Game30);
          NetworkManager.AddGSListerner(type30,13,HandGambleSelectEvent_Game30);
          NetworkManager.AddGSListerner(type30,12,HandGambleStartEvent_Game30);
          NetworkManager.AddGSListerner(type30,14,HandGambleCloseEvent_Game30);
          NetworkManager.AddGSListerner(type30,17,HandSaveCare_Game30);
          NetworkManager.AddGSListerner(type30,16,HadnGambleGMEvent_Game30);
          NetworkManager.AddGSListerner(type30,8,HandBackLobbyEvent_Game30);
          NetworkManager.AddGSListerner(type30,18,HandRefreshMoneyEvent_Game30);
          NetworkManager.AddGSListerner(type30,19,HandQuerJokerpotEvent_Game30);
          NetworkManager.AddGSListerner(type30,20,HandRecordJokerpotEvent_Game30);
        #endregion

        #region 40

        string type40 = "40";
        // Type "40" binds only four sub-codes: bet, leave, room country list and refresh money.
        // Its history and number queries come through the lottery commands registered earlier.
        NetworkManager.AddGSListerner(type40, 1, HandSendBetEvent_Game40);
        NetworkManager.AddGSListerner(type40, 12, HandLeaveGameEvent_Game40);
        NetworkManager.AddGSListerner(type40, 11, HandRoomCountryList_Game40);
        NetworkManager.AddGSListerner(type40, 14, HandRefreshMoneyEvent_Game40);

        #endregion

    }

#endregion
}
