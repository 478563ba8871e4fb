/*
 * Unregisters every lobby and in-game network handler that the LobbyManager singleton owns, so
 * that none of them is invoked after this runs. Handlers are removed through two channels.
 * NetworkManager.RemoveListerner takes a ClientProto.command value for lobby, bank, history and
 * mail messages. NetworkManager.RemoveGSListerner takes a string game key plus an integer sub-id
 * for the "gs" room messages. Each game is handled as a block under its own key string, and
 * slot-machine handlers are passed to RemoveListernerAtSlotMachine partway through.
 * RemoveListerner returns nothing and reads or writes no field of this class.
 */
using UnityEngine;

/// <summary>
/// Lobby类， 大厅下发的协议， 真人房间下发的协议(封包命令字段为gs）
/// </summary>
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    //移除回调
    private void RemoveListerner()
    {
        // Each command-channel call pairs one command with one handler method. A command can
        // therefore appear more than once when several handlers were bound to it, and each pairing
        // has to be removed with its own call.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_ROOMLIST, HandQueryRoomListEvent);
        // CMD_CHANGE_PASSWD is removed here with HandChangePWDEvent and again further down with
        // HandChangePasswordEvent. Dropping either call would leave that handler attached to the
        // same command.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_CHANGE_PASSWD, HandChangePWDEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_CHANGE_HEAD, HandChangeHeadEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_CHANGE_NICKNAME, HandChangeNickNameEvent);
        // The jackpot push handler is separate from HandPlayerCountAndJackpotPushEvent below,
        // which is tied to CMD_QUERY_ROOMPLAYERCOUNT. Removing one does not detach the other.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_JACKPOT_PUSH, HandJackpotPushEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_AUTO_SITDOWN, HandAutoSitdownEvent);
        // These five room-lifecycle commands (enter, stand up, sit down, countdown, back to lobby)
        // are detached together. After this point, room-state changes from the server reach none
        // of these lobby handlers.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_ROOM_ENTER, HandRoomEnterEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_ROOM_STANDUP, HandStandUpEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_ROOM_SITDOWN, HandSitDownEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_ROOM_COUNTDOWN, HandCountDownEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_ROOM_BACKLOBBY, HandBackLobbyEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY, HandQueryHistoryEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_ROLLING_BROADMSG, HandRollingBroadMsgEvent);
        // The reconnect-login handler and the kick handler a few lines below are distinct
        // pairings, CMD_RECONNECT_LOGIN and CMD_KICK_RELOGIN. Each must be removed for its own
        // command.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_RECONNECT_LOGIN, HandReloginEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_CHAT, HandChatMsgEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_JACKPOT_WINLIST, HandQueryJackpotWinList);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_JACKPOT, HandJackpotQueryEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_KICK_RELOGIN, HandReloginKick); //踢人
        // The handler name carries both player count and jackpot push, but it is detached only
        // from CMD_QUERY_ROOMPLAYERCOUNT here.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_ROOMPLAYERCOUNT,
            HandPlayerCountAndJackpotPushEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_QUICKSEAT_INFO, HandQuickSeatInfoMsgEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_MARQUEE_MSG, HandMarqueeEvent); //广播
        //银行相关
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_BANK, HandQueryBankEvent); //请求银行数据
        // The bank group covers deposit, bonus, withdraw, status, name length, account insert, and
        // the two in-progress deposit and withdraw pushes. The bank-status query itself
        // (CMD_QUERY_BANK) is removed just above this group.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_BANK_DEPOSIT, HandQueryBankDepositEvent); //请求银行存款
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_BANK_BONUS, HandQueryBankBonusEvent); //请求存款返点
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_BANK_WITHDRAW, HandQueryBankWithdrowEvent); //请求取款
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_BANK_STATUS, HandQueryBankStatusEvent); //请求客户端银行状态
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_BANK_NAME_LENGTH, HandleQueryBankNameLength); //请求银行名称长度
        NetworkManager.RemoveListerner(ClientProto.command.CMD_INSERT_BANK, HandInsertBankEvent); //添加银行账户回调
        NetworkManager.RemoveListerner(ClientProto.command.CMD_DOING_BANK_DEPOSIT, HandBankDoingDepositEvent); //下玩家开始存款
        NetworkManager.RemoveListerner(ClientProto.command.CMD_DOING_BANK_WTIHDRAW, HandBankDoingWithdrawEvent); //下发玩家开始取款
        // This is the second removal on CMD_CHANGE_PASSWD, this time for the withdrawal-password
        // handler. The first one is near the top of the method.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_CHANGE_PASSWD, HandChangePasswordEvent); //游戏提款密码

        // Transaction history comes in two pairs, all and win/lose. Each pair has a plain command
        // and a NUMBERGAME command, so four separate handlers are detached.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_TRANS_ALL, HandQueryTransEvent); //请求所有交易历史
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_TRANS_ALL_NUMBERGAME, HandQueryTransNumbergameEvent); //请求所有交易历史Numbergame
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_TRANS_WINLOSE, HandQueryTransWlEvent); //请求输赢交易历史
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME,
            HandQueryTransWlNumbergameEvent); //请求输赢交易历史Numbergame
        // The balance-check handler is detached on the command channel. Several games below also
        // detach their own balance or money refresh handlers under their GS keys.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_CHECK_BALANCE, HandCheckBalanceEvent);
        //7wins

        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_POKER7,
            HandQueryHistoryEvent_Game6); //历史记录
        // The 7-poker announcement and the history command above belong to game 6 but use the
        // command channel, not the "6" GS key. They are removed here instead of in the SevenWins
        // block.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_LOBBY_WORD_7POKER,
            HandQueryRoomMessageBoxEvent_Game6); //公告

        // The history handlers for games 8, 9 and 11 are removed on dedicated commands, separately
        // from those games' GS blocks further down.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_BandarDadu,
            HandQueryHistoryEvent_Game8); //历史记录
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_BandarQ,
            HandQueryHistoryEvent_Game9); //历史记录

        //历史记录
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_SAKONG,
            HandQueryHistoryEvent_Game11);

        // HandQueryRoomMessageBoxEvent_Game14 is removed here under CMD_LOBBY_WORD_BIG2. It is
        // removed again later under GS key "14" with sub-id 12, so the same method has two
        // registrations to clear.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_LOBBY_WORD_BIG2,
            HandQueryRoomMessageBoxEvent_Game14); //公告
        // This message-box handler has no game suffix and is tied to the general
        // CMD_LOBBY_WORD_GAME command, not to any single game key.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_LOBBY_WORD_GAME, HandQueryRoomMessageBoxEvent_AllGame); //公告
        // Mail read-state, bank rules and store purchase results are three independent lobby
        // commands, each with its own single handler.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_LOBBY_QUERY_MAIL_ISREAD,
            HandleQueryMailIsRead); //询问消息箱是否已读
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_BANK_RULES, HandleQueryBankRules); //询问银行的规则
        NetworkManager.RemoveListerner(ClientProto.command.CMD_ADD_CHIPS, HandleStoreBuyEvent); //商城购买成功消息
        // These four Lottery handlers (history, winning numbers, winner details, transaction
        // details) use the command channel. The Lottery GS key "40" at the end of the method
        // detaches a separate set of four handlers.
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_GAMEHISTORY_LOTTERY,
            HandQueryHistoryEvent_Game40); //Lottery历史记录
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_WINNUMBER_LOTTERY,
            HandQueryNumbersEvent_Game40); //Lottery幸运号码历史数据
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_WINNUMBER_WINNER_LOTTERY,
            HandQueryNumbersDetailsEvent_Game40); //Lottery幸运号码历史数据中获奖者详情数据
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_TRANSATION_DETAIL_LOTTERY,
            HandQueryTransationEvent_Game40); //Lottery用户的交易详情记录

        //Dragon Tiger
        string DragonTigerKey = "4";

        // GS calls take the game key as a string, here "4", plus a sub-id. A sub-id means
        // something only within its key. For example, 12 is the pot list under "4" and "5", the
        // online list under "8" to "11", and the leave handler under "7", "12", "13" and "40".
        NetworkManager.RemoveGSListerner(DragonTigerKey, 1, HandSendHandCardEvent_Game4); //通知自己手中2张牌
        NetworkManager.RemoveGSListerner(DragonTigerKey, 2,
            HandSendPublicCardsEvent_Game4); //通知所有人的公共牌
        NetworkManager.RemoveGSListerner(DragonTigerKey, 3, HandNoticeBetEvent_Game4); //通知下注信息
        NetworkManager.RemoveGSListerner(DragonTigerKey, 4, HandSendBetEvent_Game4); //通知下注筹码
        NetworkManager.RemoveGSListerner(DragonTigerKey, 5,
            HandCompCardsResEvent_Game4); //通知牌型比较结果
        // The Dragon Tiger block removes sub-ids 1 to 5, 7 to 10, 12, 14 and 15, and no handler is
        // removed here for 6, 11 or 13.
        NetworkManager.RemoveGSListerner(DragonTigerKey, 7,
            HandGameStartEvent_Game4); //牌靴开始
        NetworkManager.RemoveGSListerner(DragonTigerKey, 8,
            HandGameStatusEvent_Game4); //当前游戏消息
        NetworkManager.RemoveGSListerner(DragonTigerKey, 9,
            HandPreSelectionEvent_Game4); //通知预选下注投注额
        NetworkManager.RemoveGSListerner(DragonTigerKey, 10,
            HandUpdatePreSelectionEvent_Game4); //更改预制投注信息-新的预制投注手动更改
        NetworkManager.RemoveGSListerner(DragonTigerKey, 12,
            HandUpdatePotListEvent_Game4); //当前牌靴游戏历史
        NetworkManager.RemoveGSListerner(DragonTigerKey, 14,
            HandAddChipsEvent_Game4); //添加筹码
        NetworkManager.RemoveGSListerner(DragonTigerKey, 15,
            HandIsOnlineEvent_Game4); //在线玩家列表

        //Baccarat
        string Baccarat = "5";

        // Baccarat under key "5" removes the same sub-ids with the same meanings as Dragon Tiger.
        // It adds sub-id 16 for the last-five-cards handler.
        NetworkManager.RemoveGSListerner(Baccarat, 1,
            HandSendHandCardEvent_Game5); //通知自己手中2张牌
        NetworkManager.RemoveGSListerner(Baccarat, 2,
            HandSendPublicCardsEvent_Game5); //通知所有人的公共牌
        NetworkManager.RemoveGSListerner(Baccarat, 3, HandNoticeBetEvent_Game5); //通知下注信息
        NetworkManager.RemoveGSListerner(Baccarat, 4, HandSendBetEvent_Game5); //通知下注筹码
        NetworkManager.RemoveGSListerner(Baccarat, 5,
            HandCompCardsResEvent_Game5); //通知牌型比较结果
        NetworkManager.RemoveGSListerner(Baccarat, 7,
            HandGameStartEvent_Game5); //牌靴开始
        NetworkManager.RemoveGSListerner(Baccarat, 8,
            HandGameStatusEvent_Game5); //当前游戏消息
        NetworkManager.RemoveGSListerner(Baccarat, 9,
            HandPreSelectionEvent_Game5); //通知预选下注投注额
        NetworkManager.RemoveGSListerner(Baccarat, 10,
            HandUpdatePreSelectionEvent_Game5); //更改预制投注信息-新的预制投注手动更改
        NetworkManager.RemoveGSListerner(Baccarat, 12,
            HandUpdatePotListEvent_Game5); //当前牌靴游戏历史
        NetworkManager.RemoveGSListerner(Baccarat, 14,
            HandAddChipsEvent_Game5); //添加筹码
        NetworkManager.RemoveGSListerner(Baccarat, 15,
            HandIsOnlineEvent_Game5); //在线玩家列表
        NetworkManager.RemoveGSListerner(Baccarat, 16,
            HandleLastCardEvent_Game5); //后五张牌信息

        //7Wins
        string SevenWins = "6";

        // SevenWins under key "6" removes 1 to 9, 12, 13 and 15. The calls are not in numeric
        // order: 12 (room list) comes first and 8 (save) comes after 13. Sub-ids 10, 11 and 14
        // have no handler removed here.
        NetworkManager.RemoveGSListerner(SevenWins, 12,
            HandQueryRoomListEvent_Game6); //房间列表
        NetworkManager.RemoveGSListerner(SevenWins, 1, HandCallIn_Game6); //CallIn
        NetworkManager.RemoveGSListerner(SevenWins, 2, HandCallOut_Game6); //CallOut
        NetworkManager.RemoveGSListerner(SevenWins, 3, HandSetFull_Game6); //SetFull
        NetworkManager.RemoveGSListerner(SevenWins, 4, HandBet_Game6); //下注
        NetworkManager.RemoveGSListerner(SevenWins, 5, HandFold_Game6); //弃牌
        NetworkManager.RemoveGSListerner(SevenWins, 6, HandSendCard_Game6); //发牌
        NetworkManager.RemoveGSListerner(SevenWins, 7, HandCompRes_Game6); //结果
        NetworkManager.RemoveGSListerner(SevenWins, 9, HandGameStart_Game6); //游戏开始
        NetworkManager.RemoveGSListerner(SevenWins, 13, HandGameLeave_Game6); //离开房间
        NetworkManager.RemoveGSListerner(SevenWins, 8, HandSave_Game6); //SAVE
        // Sub-id 15 under "6" is the balance refresh, whereas under "4" and "5" the same number is
        // the online-player list.
        NetworkManager.RemoveGSListerner(SevenWins, 15, HandleRefreshBalance_Game6); //新的玩家发送余额
        //7Wins2
        string SevenWinsNew = "7";

        // The game 7 block removes one handler for every sub-id from 1 to 16. In this block, 16 is
        // the bet-error handler and 14 and 15 are history row and history detail.
        NetworkManager.RemoveGSListerner(SevenWinsNew, 1, HandleBet_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 12, HandleLeave_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 6, Handle2xBet_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 3, HandleUndoBet_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 5, HandleSameBet_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 4, HandleClearBet_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 8, HandleGameStart_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 2,
            HandleConfirmBet_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 7, HandleGameRes_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 10,
            HandleGameDealing_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 9,
            HandleGameStopBet_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 13,
            HandQuertHistoryEvent_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 11,
            HandQueryRoomListEvent_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 14,
            HandleHistoryRowEvent_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 15,
            HandleHistoryDetailEvent_Game7);
        NetworkManager.RemoveGSListerner(SevenWinsNew, 16,
            HandleBetErrorEvent_Game7);

        // Leaving the Roulette number-game lobby is a command-channel message placed between GS
        // blocks. It is not part of the Roulette GS block under key "13".
        NetworkManager.RemoveListerner(ClientProto.command.CMD_LEAVE_NUMBERGAME_LOBBY,
            HandleRouletteLeaveEvent); //离开房间Roulette

        //Bandar Dadu
        string BandarDadu = "8";

        // Bandar Dadu under key "8" removes sub-ids 1 to 12. Here 4 and 5 are the lobby and
        // stand-up handlers, and 11 and 12 are add-chips and online list, unlike Dragon Tiger's 14
        // and 15.
        NetworkManager.RemoveGSListerner(BandarDadu, 1,
            HandSendHandCardEvent_Game8); //通知自己手中3张牌
        NetworkManager.RemoveGSListerner(BandarDadu, 2, HandSendBetEvent_Game8); //通知下注筹码
        NetworkManager.RemoveGSListerner(BandarDadu, 3,
            HandSameGameEvent_Game8); //通知是否连续下注
        NetworkManager.RemoveGSListerner(BandarDadu, 4, HandLobbyEvent_Game8);
        NetworkManager.RemoveGSListerner(BandarDadu, 5, HandStadnUpEvent_Game8);
        NetworkManager.RemoveGSListerner(BandarDadu, 6,
            HandCompCardsResEvent_Game8); //通知牌型比较结果
        NetworkManager.RemoveGSListerner(BandarDadu, 7,
            HandGameStartEvent_Game8); //牌靴开始
        NetworkManager.RemoveGSListerner(BandarDadu, 8,
            HandGameStatusEvent_Game8); //当前游戏消息
        NetworkManager.RemoveGSListerner(BandarDadu, 9,
            HandStopBetEvent_Game8); //通知停止下注
        NetworkManager.RemoveGSListerner(BandarDadu, 10,
            HandDealingEvent_Game8); //通知开奖结果
        NetworkManager.RemoveGSListerner(BandarDadu, 11,
            HandAddChipsEvent_Game8); //添加筹码
        NetworkManager.RemoveGSListerner(BandarDadu, 12,
            HandIsOnlineEvent_Game8); //在线玩家列表

        //Bandar Q
        string BandarQ = "9";

        // Bandar Q under key "9" uses the same 1 to 12 layout as Bandar Dadu and adds sub-id 13
        // for the hit-card handler.
        NetworkManager.RemoveGSListerner(BandarQ, 1,
            HandSendHandCardEvent_Game9); //通知自己手中3张牌
        NetworkManager.RemoveGSListerner(BandarQ, 2, HandSendBetEvent_Game9); //通知下注筹码
        NetworkManager.RemoveGSListerner(BandarQ, 3, HandSameGameEvent_Game9); //通知是否连续下注
        NetworkManager.RemoveGSListerner(BandarQ, 4, HandLobbyEvent_Game9);
        NetworkManager.RemoveGSListerner(BandarQ, 5, HandStadnUpEvent_Game9);
        NetworkManager.RemoveGSListerner(BandarQ, 6,
            HandCompCardsResEvent_Game9); //通知牌型比较结果
        NetworkManager.RemoveGSListerner(BandarQ, 7, HandGameStartEvent_Game9); //牌靴开始
        NetworkManager.RemoveGSListerner(BandarQ, 8, HandGameStatusEvent_Game9); //当前游戏消息
        NetworkManager.RemoveGSListerner(BandarQ, 9, HandStopBetEvent_Game9); //通知停止下注
        NetworkManager.RemoveGSListerner(BandarQ, 10, HandDealingEvent_Game9); //通知开奖结果
        NetworkManager.RemoveGSListerner(BandarQ, 11, HandAddChipsEvent_Game9); //添加筹码
        NetworkManager.RemoveGSListerner(BandarQ, 12, HandIsOnlineEvent_Game9); //在线玩家列表
        NetworkManager.RemoveGSListerner(BandarQ, 13, HandHitCardEvent_Game9); //要牌消息

        //Knockout
        string Knockout = "10";

        // Knockout under key "10" repeats Bandar Q's layout exactly: sub-ids 1 to 12 plus 13 for
        // hit card.
        NetworkManager.RemoveGSListerner(Knockout, 1,
            HandSendHandCardEvent_Game10); //通知自己手中3张牌
        NetworkManager.RemoveGSListerner(Knockout, 2, HandSendBetEvent_Game10); //通知下注筹码
        NetworkManager.RemoveGSListerner(Knockout, 3,
            HandSameGameEvent_Game10); //通知是否连续下注
        NetworkManager.RemoveGSListerner(Knockout, 4, HandLobbyEvent_Game10);
        NetworkManager.RemoveGSListerner(Knockout, 5, HandStadnUpEvent_Game10);
        NetworkManager.RemoveGSListerner(Knockout, 6,
            HandCompCardsResEvent_Game10); //通知牌型比较结果
        NetworkManager.RemoveGSListerner(Knockout, 7,
            HandGameStartEvent_Game10); //牌靴开始
        NetworkManager.RemoveGSListerner(Knockout, 8,
            HandGameStatusEvent_Game10); //当前游戏消息
        NetworkManager.RemoveGSListerner(Knockout, 9,
            HandStopBetEvent_Game10); //通知停止下注
        NetworkManager.RemoveGSListerner(Knockout, 10,
            HandDealingEvent_Game10); //通知开奖结果
        NetworkManager.RemoveGSListerner(Knockout, 11,
            HandAddChipsEvent_Game10); //添加筹码
        NetworkManager.RemoveGSListerner(Knockout, 12,
            HandIsOnlineEvent_Game10); //在线玩家列表
        NetworkManager.RemoveGSListerner(Knockout, 13, HandHitCardEvent_Game10); //要牌消息

        //SAKONG
        string SAKONG = "11";

        // SAKONG under key "11" matches Bandar Dadu's 1 to 12 layout with no sub-id 13.
        NetworkManager.RemoveGSListerner(SAKONG, 1,
            HandSendHandCardEvent_Game11); //通知自己手中3张牌
        NetworkManager.RemoveGSListerner(SAKONG, 2, HandSendBetEvent_Game11); //通知下注筹码
        NetworkManager.RemoveGSListerner(SAKONG, 3, HandSameGameEvent_Game11); //通知是否连续下注
        NetworkManager.RemoveGSListerner(SAKONG, 4, HandLobbyEvent_Game11);
        NetworkManager.RemoveGSListerner(SAKONG, 5, HandStadnUpEvent_Game11);
        NetworkManager.RemoveGSListerner(SAKONG, 6, HandCompCardsResEvent_Game11); //通知牌型比较结果
        NetworkManager.RemoveGSListerner(SAKONG, 7, HandGameStartEvent_Game11); //牌靴开始
        NetworkManager.RemoveGSListerner(SAKONG, 8, HandGameStatusEvent_Game11); //当前游戏消息
        NetworkManager.RemoveGSListerner(SAKONG, 9, HandStopBetEvent_Game11); //通知停止下注
        NetworkManager.RemoveGSListerner(SAKONG, 10, HandDealingEvent_Game11); //通知开奖结果
        NetworkManager.RemoveGSListerner(SAKONG, 11, HandAddChipsEvent_Game11); //添加筹码
        NetworkManager.RemoveGSListerner(SAKONG, 12, HandIsOnlineEvent_Game11); //在线玩家列表
        //SevenUp
        string SevenUp = "12";

        // SevenUp under key "12" covers sub-ids 1 to 16 like game 7, but one name differs: sub-id
        // 7 here is HandleCompGameRes, where game 7 uses HandleGameRes.
        NetworkManager.RemoveGSListerner(SevenUp, 1, HandleBet_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 12, HandleLeave_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 6, Handle2xBet_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 3, HandleUndoBet_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 5, HandleSameBet_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 4, HandleClearBet_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 8, HandleGameStart_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 2, HandleConfirmBet_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 10, HandleGameDealing_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 9, HandleGameStopBet_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 13, HandQuerHistoryEvent_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 7, HandleCompGameRes_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 11, HandQueryRoomListEvent_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 14, HandleHistoryRowEvent_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 15, HandleHistoryDetailEvent_Game12);
        NetworkManager.RemoveGSListerner(SevenUp, 16, HandleBetErrorEvent_Game12);
        //Roulette
        string Roulette = "13";

        // Roulette under key "13" extends the 1 to 16 layout to 17. Sub-id 16 is the ball-history
        // handler and 17 the bet-error handler, so the bet-error number here is one higher than
        // under "7" and "12".
        NetworkManager.RemoveGSListerner(Roulette, 1, HandleBet_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 12, HandleLeave_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 6, Handle2xBet_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 3, HandleUndoBet_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 5, HandleSameBet_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 4, HandleClearBet_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 8, HandleGameStart_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 2, HandleConfirmBet_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 10, HandleGameDealing_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 9, HandleGameStopBet_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 13, HandQuerHistoryEvent_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 7, HandleCompGameRes_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 11, HandQueryRoomListEvent_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 16, HandleHistoryBallEvent_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 14, HandleHistoryRowEvent_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 15, HandleHistoryDetailEvent_Game13);
        NetworkManager.RemoveGSListerner(Roulette, 17, HandleBetErrorEvent_Game13);

        //魔王元素
        string Element = "14";

        // Element under key "14" removes sub-ids 1 to 12 and 15, and none for 13 or 14. Its sub-id
        // 12 handler is the message-box method also removed earlier under CMD_LOBBY_WORD_BIG2.
        NetworkManager.RemoveGSListerner(Element, 12,
            HandQueryRoomMessageBoxEvent_Game14); //公告
        NetworkManager.RemoveGSListerner(Element, 9,
            HandQueryRoomListEvent_Game14); //房间列表
        NetworkManager.RemoveGSListerner(Element, 10,
            HandQuickRoomListEvent_Game14); //快速房间列表
        NetworkManager.RemoveGSListerner(Element, 1,
            HandSendHandCardEvent_Game14); //通知自己手中牌
        NetworkManager.RemoveGSListerner(Element, 3, HandSendBetEvent_Game14); //通知下注筹码
        NetworkManager.RemoveGSListerner(Element, 5,
            HandGameStartEvent_Game14); //局游戏开始
        NetworkManager.RemoveGSListerner(Element, 6,
            HandGameStatusEvent_Game14); //当前状态
        NetworkManager.RemoveGSListerner(Element, 15,
            HandIsOnlineEvent_Game14); //在线玩家列表
        NetworkManager.RemoveGSListerner(Element, 4,
            HandCompCardsResEvent_Game14); //结果
        NetworkManager.RemoveGSListerner(Element, 2,
            HandNoticeBetEvent_Game14); //下注通知
        NetworkManager.RemoveGSListerner(Element, 7,
            HandReturnLobbyEvent_Game14); //返回大厅
        // Sub-ids 8 and 11 under "14" are the stand-up and auto-play handlers, the last two
        // Element pairings removed.
        NetworkManager.RemoveGSListerner(Element, 8, HandStadnUpEvent_Game14);
        NetworkManager.RemoveGSListerner(Element, 11, HandAutoPlayEvent_Game14);

        //老虎机
        RemoveListernerAtSlotMachine();

        //龙王金花
        string DragonFlower = "30";

        // DragonFlower under key "30" removes sub-ids 1, 2, 7, 8, 9, 12, 13, 14, 16, 17, 18, 19
        // and 20, with nothing for 3 to 6, 10, 11 or 15. Gamble start, select and close are 12, 13
        // and 14.
        NetworkManager.RemoveGSListerner(DragonFlower, 1,
            HandGameStartEvent_Game30); //游戏开始
        NetworkManager.RemoveGSListerner(DragonFlower, 2,
            HandHoldCardEvent_Game30); //玩家下注，和服务器返回
        NetworkManager.RemoveGSListerner(DragonFlower, 7,
            HandQueryRoomListEvent_Game30); //房间
        NetworkManager.RemoveGSListerner(DragonFlower, 9,
            HandIsOnlineEvent_Game30); //玩家列表
        NetworkManager.RemoveGSListerner(DragonFlower, 13,
            HandGambleSelectEvent_Game30); //玩家选择猜大小，和服务器返回
        NetworkManager.RemoveGSListerner(DragonFlower, 12,
            HandGambleStartEvent_Game30); //环节1,猜大小开始
        NetworkManager.RemoveGSListerner(DragonFlower, 14,
            HandGambleCloseEvent_Game30); //环节1,猜大小结束
        // Sub-id 17 is the per-round balance save and 18 the money refresh. They are separate
        // handlers under the same key, so both need removing.
        NetworkManager.RemoveGSListerner(DragonFlower, 17,
            HandSaveCare_Game30); //回合2,每一大局保存余额
        NetworkManager.RemoveGSListerner(DragonFlower, 16, HadnGambleGMEvent_Game30); //后台gm
        NetworkManager.RemoveGSListerner(DragonFlower, 8,
            HandBackLobbyEvent_Game30); //返回大厅
        NetworkManager.RemoveGSListerner(DragonFlower, 18,
            HandRefreshMoneyEvent_Game30); //刷新余额
        NetworkManager.RemoveGSListerner(DragonFlower, 19,
            HandQuerJokerpotEvent_Game30); //查询奖池金额
        // Sub-id 20 is the jackpot-award handler and 19 the jackpot-amount query, each detached on
        // its own.
        NetworkManager.RemoveGSListerner(DragonFlower, 20,
            HandRecordJokerpotEvent_Game30); //爆奖事件

        //Lottery
        string Lottery = "40";

        // Lottery under key "40" removes only four GS handlers: 1 bet, 11 room list, 12 leave and
        // 14 money refresh. Its other four handlers are on the command channel earlier in the
        // method.
        NetworkManager.RemoveGSListerner(Lottery, 1, HandSendBetEvent_Game40); //下注请求
        NetworkManager.RemoveGSListerner(Lottery, 12, HandLeaveGameEvent_Game40); //离开房间请求
        NetworkManager.RemoveGSListerner(Lottery, 11, HandRoomCountryList_Game40); //房间数据列表
        // This is the final removal. Once it runs, no handler listed in this method remains
        // detached only partially for either channel.
        NetworkManager.RemoveGSListerner(Lottery, 14, HandRefreshMoneyEvent_Game40); //获取最新余额
    }
}
