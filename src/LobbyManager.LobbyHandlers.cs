/*
 * Handles server replies and pushes for the lobby. Each Hand method takes a JsonMessage and parses
 * it into its protocol type. It then either updates state held here or on LoginManager, or
 * re-raises the data through GlobalEventNotify under a GlobalEventDef key for UI code. Many
 * handlers first pop the network or wait page shown while a request was pending. The re-login,
 * back-to-lobby, kick and room-enter handlers move CStateMachine between "CStateLogin",
 * "CStateHome" and "CStateGame" by string name, and sit-down and stand-up replies pass their
 * logicSeq through ProcessLogicSeq.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientProto;
using com.CalriTia.StateMachine;
using Poker7Proto;
using Big2Proto;
using JokerPokerProto;

public partial class LobbyManager : LMMonoSingleton<LobbyManager> {

    /// <summary>
    /// Builds the room player-count query, with cmd set to CMD_QUERY_ROOMPLAYERCOUNT and the room
    /// type cast to int for the body field, then serializes it with JsonUtility and sends the JSON
    /// text. Its reply type, SC_CMD_QUERY_ROOM_PLAYER_COUNT, is the one
    /// HandPlayerCountAndJackpotPushEvent parses.
    /// </summary>
    public void SendQueryPlayerCountAndJackPot(string strGameID, enRoomType roomType) {
        ClientProto.CS_CMD_QUERY_ROOM_PLAYER_COUNT cs = new ClientProto.CS_CMD_QUERY_ROOM_PLAYER_COUNT();
        cs.cmd = (int)ClientProto.command.CMD_QUERY_ROOMPLAYERCOUNT;
        cs.body = new ClientProto.CS_CMD_QUERY_ROOM_PLAYER_COUNT_body();
        cs.body.gameid = strGameID;
        cs.body.roomtype = (int)roomType;

        string sendData = JsonUtility.ToJson(cs);
        NetworkManager.Send(sendData, false);
    }

    /// <summary>
    /// The quick-seat body is stored in mQuickSeatInfo before the event is raised with null args,
    /// so listeners must read the field rather than the event payload.
    /// </summary>
    private void HandQuickSeatInfoMsgEvent(JsonMessage jsonMsg) {

        Debug.LogError("HandQuickSeatInfoMsgEvent");
        if (jsonMsg != null) {
            SC_CMD_QUICKSEAT_INFO info = jsonMsg.Parse<SC_CMD_QUICKSEAT_INFO>();
            if (info != null) {

                mQuickSeatInfo = info.body;
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_QUICKSEAT_INFO, null);
            }
        }
    }
    /// <summary>
    /// Chat goes only to the first game root whose singleton instance is non-null, checked in the
    /// order 4, 5, 14, then RootForIxlaRio. If none exists, the message is dropped.
    /// </summary>
    private void HandChatMsgEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_CHAT info = jsonMsg.Parse<SC_CMD_CHAT>();
            if (info != null) {
                if (UIGame4Root.GetInstance() != null) {
                    UIGame4Root.GetInstance().ShowChatMsg(info);
                }
                else if (UIGame5Root.GetInstance() != null) {
                    UIGame5Root.GetInstance().ShowChatMsg(info);
                }
                else if (UIGame14Root.GetInstance() != null) {
                    UIGame14Root.GetInstance().ShowChatMsg(info);
                }
                else if (RootForIxlaRio.GetInstance() != null) {
                    RootForIxlaRio.GetInstance().ShowChatMsg(info);
                }
            }
        }
    }

    /// <summary>
    /// The broadcast text is only appended to mMsgQueue; nothing in this method displays it.
    /// </summary>
    private void HandRollingBroadMsgEvent(JsonMessage jsonMsg) {

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        if (jsonMsg != null) {
            SC_CMD_ROLLING_BROADMSG info = jsonMsg.Parse<SC_CMD_ROLLING_BROADMSG>();
            if (info != null) {
                mMsgQueue.Enqueue(info.body.msg);
            }
        }
    }

    /// <summary>
    /// SetReconnectBack runs before the reply is parsed, so it happens whatever the result is. The
    /// network page is popped only while in the game state.
    /// </summary>
    private void HandReloginEvent(JsonMessage jsonMsg) {
        NetworkManager.SetReconnectBack();
        if (CStateMachine.GetCurrentState() == "CStateGame") {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        }
 
        Debug.LogError("HandReloginEvent");
        if ( jsonMsg != null ) {
            SC_CMD_RECONNECT_LOGIN info = jsonMsg.Parse<SC_CMD_RECONNECT_LOGIN>();
            if ( info != null ) {
                if ( info.body.result ) {
                    // A successful re-login returns to home only when the server reports
                    // isBindServer false while the client is in the game state; in every other
                    // success case the current state is kept.
                    if ( info.body.isBindServer == false && CStateMachine.GetCurrentState() == "CStateGame" ) {
                        CStateMachine.ChangeState("CStateHome", false);
                        //返回大厅
                    }
                }
                else {

                    // A failed re-login moves to login unless the client is already there, so the
                    // login state is not entered twice.
                    if ( CStateMachine.GetCurrentState() != "CStateLogin" ) {

                        //提交了错误的重连信息
                        CStateMachine.ChangeState("CStateLogin", false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies hisList element by element into a fresh list and raises EVENT_CMD_QUERY_HISTORY with
    /// it.
    /// </summary>
    private void HandQueryHistoryEvent(JsonMessage jsonMsg) {

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if (jsonMsg != null) {
            SC_CMD_QUERY_GAMEHISTORY info = jsonMsg.Parse<SC_CMD_QUERY_GAMEHISTORY>();
            if (info != null) {
                EventArgs_GameHistory eventArgs = new EventArgs_GameHistory();
                eventArgs.historyList = new List<string>();
                eventArgs.historyList.Clear();
                for ( int i = 0; i < info.body.hisList.Length; i++ ) {
                    eventArgs.historyList.Add(info.body.hisList[i]);
                }
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, eventArgs);
            }
            else {
            }
        }
    }

    /// <summary>
    /// Same steps as HandQueryHistoryEvent and the same event key, so history listeners cannot tell
    /// which handler fired.
    /// </summary>
    private void HandQueryHistoryEvent_Game6(JsonMessage jsonMsg) {

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if (jsonMsg != null) {
            SC_CMD_QUERY_GAMEHISTORY info = jsonMsg.Parse<SC_CMD_QUERY_GAMEHISTORY>();
            if (info != null) {

                EventArgs_GameHistory eventArgs = new EventArgs_GameHistory();
                eventArgs.historyList = new List<string>();
                eventArgs.historyList.Clear();
                for (int i = 0; i < info.body.hisList.Length; i++) {
                    eventArgs.historyList.Add(info.body.hisList[i]);
                }
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, eventArgs);
            }
            else {
            }
        }
    }

    /// <summary>
    /// A reply with result false does nothing beyond popping the network page.
    /// </summary>
    private void HandBackLobbyEvent(JsonMessage jsonMsg) {

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        
        if ( jsonMsg != null ) {
            SC_CMD_ROOM_BACKLOBBY info = jsonMsg.Parse<SC_CMD_ROOM_BACKLOBBY>();
            Debug.LogError("backReason:" + info.body.result + ":" + info.body.reason);
            if ( info.body.result ) {
                // The coin is updated only for jetton values above -999999999. For example, 5000
                // is written through SetMyCoin, while -999999999 or lower leaves the stored coin
                // unchanged.
                if (info.body.jetton > -999999999) {
                    LoginManager.GetInstance().SetMyCoin(info.body.jetton);
                }
                // The localized back-to-lobby text is stored only when leaving the game state; in
                // any other state only the coin update applies.
                if (CStateMachine.GetCurrentState() == "CStateGame") {
                    CStateMachine.ChangeState("CStateHome", false);

                    //返回大厅
                    LobbyManager.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(info.body.reason);
                    Debug.LogError("backReason444:" + LobbyManager.GetInstance().mBackLobbyInfo + ":");
                }
            }
            else {
            }
        }
    }

    /// <summary>
    /// Forwards isCancel, time and logicSeq unchanged. Unlike the sit-down and stand-up replies,
    /// this path does not call ProcessLogicSeq, so countdowns never move mLogicSeq.
    /// </summary>
    private void HandCountDownEvent(JsonMessage jsonMsg) {

        if ( jsonMsg != null ) {
            SC_CMD_ROOM_COUNTDOWN info = jsonMsg.Parse<SC_CMD_ROOM_COUNTDOWN>();
            if ( info != null ) {
                bool bIsCancel = info.body.isCancel;
                int iTime = info.body.time;

                EventArgs_RoomCountDown eventArgs;
                eventArgs = new EventArgs_RoomCountDown();
                eventArgs.bIsCancel = bIsCancel;
                eventArgs.iTime = iTime;
                eventArgs.iLogicSeq = info.body.logicSeq;
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_ROOM_COUNTDOWN, eventArgs);
            }
        }
    }

    /// <summary>
    /// On success, ProcessLogicSeq runs before UpdateSitDown receives the chair and body. On
    /// failure, UpdateSitDown gets -1 and null.
    /// </summary>
    private void HandSitDownEvent(JsonMessage jsonMsg) {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if ( jsonMsg != null ) {
            SC_CMD_ROOM_SITDOWN info = jsonMsg.Parse<SC_CMD_ROOM_SITDOWN>();
            if ( info.body.result) {
                int mIndex = info.body.chair;
                ProcessLogicSeq(info.body.logicSeq);

                ClientProto.RoomMember m_PLayerData = info.body.member;
                UpdateSitDown(mIndex, info.body);

            }
            else {
                UpdateSitDown(-1, null);
            }
        }

        // Raised on every path, including a null jsonMsg, so listeners refresh seats even when
        // nothing changed.
        GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_UPDATE_SITDOWN, null);
    }

    /// <summary>
    /// Like HandSitDownEvent, but a failed reply makes no update at all; EVENT_CMD_UPDATE_STANDUP
    /// is still raised on every path.
    /// </summary>
    private void HandStandUpEvent(JsonMessage jsonMsg) {

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if ( jsonMsg != null ) {
            SC_CMD_ROOM_STANDUP info = jsonMsg.Parse<SC_CMD_ROOM_STANDUP>();
            if ( info.body.result ) {
                int mIndex = info.body.chair;
                ProcessLogicSeq(info.body.logicSeq);
                bool isSpectator = info.body.isSpectator;
                UpdateStandUp(mIndex, info.body);
            }
            else {

            }
        }
        GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_UPDATE_STANDUP, null);
    }

    /// <summary>
    /// Pops the wait page rather than the network page and hands the whole parsed reply, not just
    /// its body, to listeners.
    /// </summary>
    private void HandQueryRoomListEvent(JsonMessage jsonMsg) {

        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if ( jsonMsg != null ) {
            SC_CMD_QUERY_ROOMLIST info = jsonMsg.Parse<SC_CMD_QUERY_ROOMLIST>();
                EventArgs_QueryRoomList eventArgs;
                eventArgs = new EventArgs_QueryRoomList();
                eventArgs.mQueryRoomListRes = info;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, eventArgs);            
        }
    }

    /// <summary>
    /// Two-stage parse: the outer SC_CMD_GAME_MESSAGE carries body.privatedata as a JSON string,
    /// which is parsed again into the Poker7Proto room list.
    /// </summary>
    private void HandQueryRoomListEvent_Game6(JsonMessage jsonMsg) {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE info = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_QUERY_ROOMLIST body = JsonUtility.FromJson<Poker7Proto.SC_SUBS_QUERY_ROOMLIST>(info.body.privatedata);
            EventArgs_QueryRoomList_Game6 eventArgs = new EventArgs_QueryRoomList_Game6() {
                mQueryRoomListRes = body
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME6, eventArgs);
        }
    }

    /// <summary>
    /// This message is parsed directly as SC_SUBS_LOBBY_WORD_7POKER, with no game-message wrapper,
    /// and only its word string is sent as the event payload.
    /// </summary>
    private void HandQueryRoomMessageBoxEvent_Game6(JsonMessage jsonMsg) {

        if (jsonMsg != null) {
            SC_SUBS_LOBBY_WORD_7POKER info = jsonMsg.Parse<SC_SUBS_LOBBY_WORD_7POKER>();
            string mSC_CMD_LOBBY_WORD = info.word;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, mSC_CMD_LOBBY_WORD);
        }
    }

    /// <summary>
    /// Same two-stage privatedata parse as the Game6 version, but into the Big2Proto room list type
    /// and raised under the GAME14 key.
    /// </summary>
    private void HandQueryRoomListEvent_Game14(JsonMessage jsonMsg) {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if (jsonMsg != null)
        {
            SC_CMD_GAME_MESSAGE info = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_QUERY_ROOMLIST body = JsonUtility.FromJson<Big2Proto.SC_SUBS_QUERY_ROOMLIST>(info.body.privatedata);
            EventArgs_QueryRoomList_Game14 eventArgs = new EventArgs_QueryRoomList_Game14()
            {
                mQueryRoomListRes = body
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME14, eventArgs);
        }
    }

    /// <summary>
    /// Identical to the Game6 version and raises the same 7POKER lobby-word key.
    /// </summary>
    private void HandQueryRoomMessageBoxEvent_Game14(JsonMessage jsonMsg)
    {

        if (jsonMsg != null)
        {
            SC_SUBS_LOBBY_WORD_7POKER info = jsonMsg.Parse<SC_SUBS_LOBBY_WORD_7POKER>();
            string mSC_CMD_LOBBY_WORD = info.word;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, mSC_CMD_LOBBY_WORD);
        }
    }

    /// <summary>
    /// The privatedata here is parsed as Big2Proto.SC_SUBS_QUERY_ROOM_DETAIL and raised as the
    /// Game14 quick room list.
    /// </summary>
    private void HandQuickRoomListEvent_Game14(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if (jsonMsg != null)
        {
            SC_CMD_GAME_MESSAGE info = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_QUERY_ROOM_DETAIL body = JsonUtility.FromJson<Big2Proto.SC_SUBS_QUERY_ROOM_DETAIL>(info.body.privatedata);
            EventArgs_QuickRoomList_Game14 eventArgs = new EventArgs_QuickRoomList_Game14()
            {
                mQuickRoomListRes = body
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUICK_ROOMLIST_GAME14, eventArgs);
        }
    }


    /// <summary>
    /// Same privatedata unwrapping as the other game room lists, using JokerPokerProto types and
    /// the GAME30 key.
    /// </summary>
    private void HandQueryRoomListEvent_Game30(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        Debug.Log("查询5POKER房间列表");
        if (jsonMsg != null)
        {
            SC_CMD_GAME_MESSAGE info = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_QUERY_ROOMLIST body = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOMLIST>(info.body.privatedata);
            EventArgs_QueryRoomList_Game30 eventArgs = new EventArgs_QueryRoomList_Game30()
            {
                mQueryRoomListRes = body
            };
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME30, eventArgs);
        }
    }

    /// <summary>
    /// Raises the same EVENT_CMD_QUERY_LOBBY_WORD_7POKER key as the game-specific handlers, but
    /// with the SC_CMD_LOBBY_WORD_GAME_body object instead of a string. Listeners of that key can
    /// therefore receive either payload type.
    /// </summary>
    private void HandQueryRoomMessageBoxEvent_AllGame(JsonMessage jsonMsg) {

        if ( jsonMsg != null ) {
            SC_CMD_LOBBY_WORD_GAME info = jsonMsg.Parse<SC_CMD_LOBBY_WORD_GAME>();
            SC_CMD_LOBBY_WORD_GAME_body mSC_CMD_LOBBY_WORD = info.body;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, mSC_CMD_LOBBY_WORD);
        }
    }

    /// <summary>
    /// On success, the value held in mPWD is written to PlayerPrefs under
    /// GameConfig.LOGIN_PASSWORD; a failed change stores nothing.
    /// </summary>
    private void HandChangePWDEvent(JsonMessage jsonMsg) {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if ( jsonMsg != null ) {
            SC_CMD_CHANGE_PASSWD info = jsonMsg.Parse<SC_CMD_CHANGE_PASSWD>();
            if ( info.body.result ) {
                PlayerPrefs.SetString(GameConfig.LOGIN_PASSWORD, mPWD);
            }
        }
    }

    /// <summary>
    /// Assigns headicon to the icon field of the AccountBaseInfo that LoginManager returns, then
    /// raises EVENT_CMD_CHANGE_HEAD. The reply's result is not checked.
    /// </summary>
    private void HandChangeHeadEvent(JsonMessage jsonMsg) {

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if ( jsonMsg != null ) {
            SC_CMD_CHANGE_HEAD info = jsonMsg.Parse<SC_CMD_CHANGE_HEAD>();
            ClientProto.AccountBaseInfo mIngamePlayerInfo = LoginManager.GetInstance().GetAccountBaseInfo();
            mIngamePlayerInfo.icon = info.body.headicon;
            
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, null);
        }
    }

    #region 改变密码
    private void HandChangePasswordEvent(JsonMessage jsonMsg) {
        // Both handlers are registered for CMD_CHANGE_PASSWD and the later one replaces the
        // first, so the saving of the new password is run from here.
        HandChangePWDEvent(jsonMsg);
        // The wait page is popped as well, because this handler also closes the password dialog
        // flow.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        if ( jsonMsg != null ) {
            SC_CMD_CHANGE_PASSWD info = jsonMsg.Parse<SC_CMD_CHANGE_PASSWD>();

            String buff = null;
            // On failure the server's errmsg is appended to the localized fail text; on success
            // only the OK text is shown.
            if ( info.body.result == false ) {
                //修改密码错误
                buff = LocManager.GetInstance().GetText(enLanguage.KEY_PROFILE_CHANGE_PASSWORD_FAIL) + info.body.errmsg;
            }
            else {
                //密码修改成功
                buff = LocManager.GetInstance().GetText(enLanguage.KEY_PROFILE_CHANGE_PASSWORD_OK);
            }

            GameObject mTipsGo = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if ( mTipsGo != null ) {
                UITipsPage mTips = mTipsGo.GetComponent<UITipsPage>();
                if ( mTips != null ) {
                    mTips.OpenTipsPage(buff, 1.0f);
                }
            }

            // The profile page is closed only on success, so it stays open after a failed change.
            if ( info.body.result ) {
                UGUITools.Pop(UGUITools.S_PRPFILEPAGE);
            }
        }
    }

    /// <summary>
    /// On success, the name is written into the AccountBaseInfo from LoginManager and the
    /// EVENT_CMD_CHANGE_HEAD key is reused to refresh the profile.
    /// </summary>
    private void HandChangeNickNameEvent(JsonMessage jsonMsg) {

        UGUITools.Pop(UGUITools.S_WAITPAGE);

        if ( jsonMsg != null ) {
            SC_CMD_CHANGE_NICKNAME info = jsonMsg.Parse<SC_CMD_CHANGE_NICKNAME>();
            if ( info.body.result ) {
                ClientProto.AccountBaseInfo mIngamePlayerInfo = LoginManager.GetInstance().GetAccountBaseInfo();
                mIngamePlayerInfo.name = info.body.nickName;
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, null);
            }
            else {

                // Every failed reply shows the nickname-already-exists text, whatever the server's
                // reason was.
                GameObject mTipsGo = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if ( mTipsGo != null ) {
                    UITipsPage mTips = mTipsGo.GetComponent<UITipsPage>();
                    if ( mTips != null ) {
                        mTips.OpenTipsPage(LocManager.GetInstance().GetText(enLanguage.KEY_NICKNAME_ALREADY_EXIST), 1.0f);
                    }
                }
            }
        }
    }
    #endregion
    
    /// <summary>
    /// Wraps the whole parsed reply in EventArgs_PlayerCountAndJackPot.
    /// </summary>
    private void HandPlayerCountAndJackpotPushEvent(JsonMessage jsonMsg) {
 
        if ( jsonMsg != null ) {
            SC_CMD_QUERY_ROOM_PLAYER_COUNT info = jsonMsg.Parse<SC_CMD_QUERY_ROOM_PLAYER_COUNT>();
            EventArgs_PlayerCountAndJackPot eventArgs;
                eventArgs = new EventArgs_PlayerCountAndJackPot();
                eventArgs.mPlayerCountAndJackpotPushRes = info;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, eventArgs);
        }
    }

    /// <summary>
    /// Forwards the whole jackpot push reply to EVENT_CMD_JACKPOT_PUSH listeners.
    /// </summary>
    private void HandJackpotPushEvent(JsonMessage jsonMsg) {

        if (jsonMsg != null) {
            SC_CMD_JACKPOT_PUSH info = jsonMsg.Parse<SC_CMD_JACKPOT_PUSH>();
            EventArgs_JackpotPush eventArgs;
            eventArgs = new EventArgs_JackpotPush();
            eventArgs.mJackpotPushRes = info;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, eventArgs);
        }                
    }

    /// <summary>
    /// The parsed reply is not used; listeners get only a null-arg EVENT_CMD_BUY_JACKPOT_FALSE.
    /// </summary>
    private void HandJackpotBuyFalseEvent(JsonMessage jsonMsg) {

        if ( jsonMsg != null ) {
            SC_CMD_JACKPOT_BUY_FALSE info = jsonMsg.Parse<SC_CMD_JACKPOT_BUY_FALSE>();
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_BUY_JACKPOT_FALSE, null);
        }
    }


    /// <summary>
    /// Ignored while already in the login state. Otherwise it sets the login-screen reason and
    /// always moves to login.
    /// </summary>
    private void HandReloginKick(JsonMessage jsonMsg) {
        Debug.LogError("HandReloginKick");
        if (CStateMachine.GetCurrentState() != "CStateLogin") {
            SC_CMD_KICK_RELOGIN info = jsonMsg.Parse<SC_CMD_KICK_RELOGIN>();

            // A positive reason is cast to an enLanguage key. Otherwise a non-empty reasonStr is
            // translated with GetLocalTextByReason. If both are missing, mBackLoginReason keeps
            // its earlier value.
            if (info.reason > 0) {
                LoginManager.GetInstance().mBackLoginReason = LocManager.GetInstance().GetText((enLanguage)(info.reason));
            } else {
                if(info.reasonStr !=null && info.reasonStr.Length>0) {
                    LoginManager.GetInstance().mBackLoginReason = GameManager.GetLocalTextByReason(info.reasonStr);
                }
            }

            //返回登录
            CStateMachine.ChangeState("CStateLogin", false);
        }
    }

    /// <summary>
    /// Reshapes the query reply into an SC_CMD_JACKPOT_PUSH, with cmd CMD_JACKPOT_PUSH, coin taken
    /// from jackpot and the name copied. Raising it on EVENT_CMD_JACKPOT_PUSH lets listeners treat
    /// query replies and server pushes the same way.
    /// </summary>
    private void HandJackpotQueryEvent(JsonMessage jsonMsg) {

        if ( jsonMsg != null ) {
            SC_CMD_QUERY_JACKPOT info = jsonMsg.Parse<SC_CMD_QUERY_JACKPOT>();
            EventArgs_JackpotPush eventArgs;
            eventArgs = new EventArgs_JackpotPush();
            eventArgs.mJackpotPushRes = new SC_CMD_JACKPOT_PUSH();
            eventArgs.mJackpotPushRes.cmd = (int)ClientProto.command.CMD_JACKPOT_PUSH;
            eventArgs.mJackpotPushRes.body = new SC_CMD_JACKPOT_PUSH_body();
            eventArgs.mJackpotPushRes.body.coin = info.body.jackpot;
            eventArgs.mJackpotPushRes.body.name = info.body.name;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, eventArgs);
        }
    }

    /// <summary>
    /// A successful auto sit-down does nothing here. A failure pops the wait page and shows the
    /// server reason as a tip.
    /// </summary>
    private void HandAutoSitdownEvent(JsonMessage jsonMsg) {

        if ( jsonMsg != null ) {
            SC_CMD_AUTO_SITDOWN info = jsonMsg.Parse<SC_CMD_AUTO_SITDOWN>();
            if ( info.body.result ) {
            }
            else {
                UGUITools.Pop(UGUITools.S_WAITPAGE);
                GameManager.ShowReasonType(info.body.reason, GameManager.enMessageType.enType_Tip, string.Empty);
            }
        }
    }

    /// <summary>
    /// Forwards the whole win-list reply in EventArgs_jackpotWinList.
    /// </summary>
    private void HandQueryJackpotWinList(JsonMessage jsonMsg) {

        if ( jsonMsg != null ) {
            SC_CMD_QUERY_JACKPOT_WINLIST info = jsonMsg.Parse<SC_CMD_QUERY_JACKPOT_WINLIST>();
            EventArgs_jackpotWinList eventArgs;
            eventArgs = new EventArgs_jackpotWinList();
            eventArgs.info = info;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_JACKPOT_WINLIST, eventArgs);
        }
    }

    /// <summary>
    /// The network page is popped and EVENT_CMD_UPDATE_SITDOWN is raised before the reply is
    /// parsed, so both happen on success and on failure.
    /// </summary>
    private void HandRoomEnterEvent(JsonMessage jsonMsg) {

        Debug.Log("===========HandRoomEnterEvent===========");
        if ( jsonMsg != null ) {
            Debug.LogError("TIME:"+ System.DateTime.Now.Second+":"+ System.DateTime.Now.Millisecond);

            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_UPDATE_SITDOWN, null);
            SC_CMD_ROOM_ENTER info = jsonMsg.Parse<SC_CMD_ROOM_ENTER>();
            if ( info.body.result ) {

                //判断游戏是否存在
                string mGameid = info.body.gameid;
                // If the game's scene is not available, the entry is abandoned. The localized
                // error has {GAMENAME} replaced with the game's name and {HC} replaced with a
                // newline.
                if (GameManager.GetInstance().CheckGameSceneHave(mGameid) == false)
                {
                    UGUITools.Pop(UGUITools.S_WAITPAGE);
                    string strMsg = LocManager.GetInstance().GetText(enLanguage.KEY_LOAD_SCENE_ERROR);
                    strMsg = strMsg.Replace("{GAMENAME}", GameConfig.GetGameNameByGameId(mGameid));
                    strMsg = strMsg.Replace("{HC}", "\n");

                    // In the login state the error is shown as a message box, unless a message box
                    // is already on top of the page stack. In any other state it becomes the
                    // login-screen reason and the client moves to login.
                    if ( CStateMachine.GetCurrentState() == "CStateLogin" ) {
                        UGUITools.Pop(UGUITools.S_ANNOUNCEMENTPAGE);

                        if ( UGUITools.GetTopStackName() != UGUITools.S_MESSAGEBOX ) {
                            GameManager.ShowReasonType(strMsg, GameManager.enMessageType.enType_Box, string.Empty);
                        }
                    }
                    else {
                        LoginManager.GetInstance().mBackLoginReason = strMsg;
                        CStateMachine.ChangeState("CStateLogin", false);
                    }
                    return;
                }

                // Linear search of LocalGameList for an entry whose CompareTo with the reply's
                // gameid returns 0.
                bool bFindGame = false;
                String[] mStrGameList = GameManager.GetInstance().LocalGameList;
                foreach ( String mGameId in mStrGameList ) {
                    if ( mGameId.CompareTo(info.body.gameid) == 0 ) {
                        bFindGame = true;
                        break;
                    }
                }

                // If the game is not in the local list, its id is kept in _sPlayerMustInRoomId and
                // the client returns home. The still-at-game text, with {GAMENAME} filled from
                // that id, is stored for the lobby to show.
                if ( !bFindGame ) {
                    Debug.Log("have no game !");
                    _sPlayerMustInRoomId = info.body.gameid;
                    //返回大厅
                    CStateMachine.ChangeState("CStateHome", false);
                    //返回大厅
                    LobbyManager.GetInstance().mBackLobbyInfo = LocManager.GetInstance().GetText(enLanguage.KEY_STILL_AT_GAME).Replace("{GAMENAME}", GameConfig.GetGameNameByGameId(_sPlayerMustInRoomId));
                }
                else {
                    // A found game clears _sPlayerMustInRoomId and stores the body in
                    // mRoomEnterBody for whoever enters the game.
                    _sPlayerMustInRoomId = null;
                    mRoomEnterBody = info.body;
                    //如果是游戏状态，则直接调用进入游戏，否则，改变状态为游戏状态
                    if ( CStateMachine.GetCurrentState() == "CStateGame" ) {
                        Debug.LogError("reEnter:" + jsonMsg);
                        GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, new EventArgs_RoomEnter());
                    }
                    else if ( CStateMachine.GetCurrentState() != "CStateLogin" ) {
                        CStateMachine.ChangeState("CStateGame", false);
                    }
                }
            }
            else {
                // A failed entry pops both the network and wait pages before the tip is shown.
                UGUITools.Pop(UGUITools.S_NETWORKPAGE);
                UGUITools.Pop(UGUITools.S_WAITPAGE);

                GameObject mTipsGo = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (mTipsGo != null) {
                    UITipsPage mTips = mTipsGo.GetComponent<UITipsPage>();
                    if (mTips != null) {
                        int mtips = 0;
                       
                        // A numeric errmsg is treated as an enLanguage key: "12" shows
                        // GetText((enLanguage)12). Any other text is shown as received.
                        if (int.TryParse(info.body.errmsg, out mtips)){
                            mTips.OpenTipsPage(LocManager.GetInstance().GetText((enLanguage)mtips), 1.0f);
                        }
                        else {
                            mTips.OpenTipsPage(info.body.errmsg, 1.0f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each new sequence is expected to be the previous one plus 2. With mLogicSeq at 10, an
    /// incoming 12 passes; an incoming 15 logs the mismatch. Either way mLogicSeq takes the
    /// incoming value, so a gap is logged only once and is not carried forward.
    /// </summary>
    void ProcessLogicSeq(int iLogicSeq) {
        Debug.LogError("LogicSeq:" + iLogicSeq+":"+ mLogicSeq);
        if (iLogicSeq != mLogicSeq + 2) {
            Debug.LogError("===========:" + iLogicSeq + ":" + mLogicSeq);
        }
        mLogicSeq = iLogicSeq;
    }


    #region Store Part
    /// <summary>
    /// The coin is set to the server's balance as soon as the reply is parsed, before any dialog
    /// appears.
    /// </summary>
    private void HandleStoreBuyEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {

            SC_SUBS_ADD_CHIPS info = jsonMsg.Parse<SC_SUBS_ADD_CHIPS>();

            LoginManager.GetInstance().SetMyCoin(info.balance);

            // The bank page is closed only when the message box was pushed. If the push returns
            // null, the coin is still updated but no store event is raised.
            GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (go) {
                UGUITools.Pop(UGUITools.S_BANKPAGE);

                UIMessageBoxPage mBox = go.GetComponent<UIMessageBoxPage>();
                if (mBox != null) {
                    // EVENT_CMD_STORE_ADD_CHIPS is raised only from the box's callback, when the
                    // player dismisses it; the box is then popped. The amount is shown with
                    // thousands separators.
                    mBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, "Purchase Success", string.Format("Purchase {0} success.",MoneyConvert.GetThousandsSeparator(info.addMoney)), delegate (enBoxType type) {
                        GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_STORE_ADD_CHIPS, new EventArgs_StoreAddChips { addMoney = info.addMoney, balance = info.balance });
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                    });
                }
            }
        }
    }
    #endregion
}
