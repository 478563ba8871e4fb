/*
 * Turns server pushes for game 13 into application events, builds text lines from template pushes,
 * and sends the lobby's outgoing requests. Each Game13 handler parses the SC_CMD_GAME_MESSAGE
 * envelope, deserializes its body.privatedata string into one command-specific type, and stores it
 * with its command number in a new Game13_EventArgs_GameMsg. The handler then raises
 * EVENT_CMD_GAME_MSG on GlobalEventNotify, so listeners get the result from the event and not from
 * a return value. HandMarqueeEvent builds a localized line from a template id, a game id and a
 * positional parameter list, then adds it to msgQueue. The Send methods fill a request object,
 * serialize it with JsonUtility, and hand it to NetworkManager.Send or, for in-game chips and
 * bets, to UGUITools.SendGameMessageReq. Most of them first push a UI page.
 */
using System;
using UnityEngine;  
  
public partial class LobbyManager : LMMonoSingleton<LobbyManager> {

    /// <summary>
    /// Handles the bet-confirm push. A null message is ignored and raises no event. Every other
    /// Game13 handler below follows the same four steps and differs only in the payload type, the
    /// command constant and the args field it fills.
    /// </summary>
    private void HandleConfirmBet_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            // The envelope comes first because the game-specific payload is itself a JSON string
            // inside body.privatedata, so it needs a second deserialization pass.
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            // JsonUtility leaves fields that are missing from the JSON at their default values, so
            // a partial payload still produces an object.
            SICBOProto.SC_SUBS_SEND_BET_CONFIRM confirmBet = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_CONFIRM>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            // Listeners tell payloads apart only by iCmd. Only mConfirmBet is assigned on this
            // args object, and its other payload fields are left unassigned.
            gameMsg.iCmd = (int)SICBOProto.command.SUBS_SEND_BET_CONFIRM;
            gameMsg.mConfirmBet = confirmBet;

            // Every handler in this file raises this same event name. A new handler must use it
            // and set iCmd, or listeners filtering on EVENT_CMD_GAME_MSG will not receive the
            // payload.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Handles the undo-bet push. It uses the same two-stage parse as the confirm handler, but the
    /// payload goes into mUndoBet under iCmd SUBS_SEND_BET_UNDO.
    /// </summary>
    private void HandleUndoBet_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_SEND_BET_UNDO undoBet = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_UNDO>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_SEND_BET_UNDO;
            gameMsg.mUndoBet = undoBet;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Handles the clear-bet push. The SC_SUBS_SEND_BET_CLEAR payload is delivered through
    /// mClearBet.
    /// </summary>
    private void HandleClearBet_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_SEND_BET_CLEAR clearBet = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_CLEAR>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_SEND_BET_CLEAR;
            gameMsg.mClearBet = clearBet;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Handles the same-bet push. The command constant and payload type are named
    /// SUBS_SEND_SAME_GAME, while the args field is mSameBet, so searches by one name will not find
    /// the other.
    /// </summary>
    private void HandleSameBet_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_SEND_SAME_GAME sameBet = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_SAME_GAME>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_SEND_SAME_GAME;
            gameMsg.mSameBet = sameBet;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Handles the doubled-bet push. The payload is delivered in m2xBet under iCmd
    /// SUBS_SEND_BET_2X.
    /// </summary>
    private void Handle2xBet_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_SEND_BET_2X setBet_2x = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_2X>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_SEND_BET_2X;
            gameMsg.m2xBet = setBet_2x;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Handles the round-result push. The type and command keep the RESULET spelling, and code
    /// matching on them must use the same spelling.
    /// </summary>
    private void HandleCompGameRes_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_GAME_RESULET gameRes = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_RESULET>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_GAME_RESULET;
            gameMsg.mGameRes = gameRes;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Handles the round-start push. The SC_SUBS_GAME_START payload lands in mStart.
    /// </summary>
    private void HandleGameStart_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_GAME_START startBet = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_START>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_GAME_START;
            gameMsg.mStart = startBet;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Handles the stop-bet push. The payload is delivered in mStopBet under iCmd
    /// SUBS_GAME_STOP_BET.
    /// </summary>
    private void HandleGameStopBet_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_GAME_STOP_BET stopBet = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_STOP_BET>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_GAME_STOP_BET;
            gameMsg.mStopBet = stopBet;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Handles the dealing push. The payload is delivered in mDealing.
    /// </summary>
    private void HandleGameDealing_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_GAME_DEALING dealing = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_DEALING>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_GAME_DEALING;
            gameMsg.mDealing = dealing;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }
    /// <summary>
    /// Handles the back-to-lobby push. The SC_SUBS_ROOM_BACKLOBBY payload is delivered in
    /// mLeaveGame, and this handler only raises the event.
    /// </summary>
    private void HandleLeave_Game13(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_ROOM_BACKLOBBY leaveGame = JsonUtility.FromJson<SICBOProto.SC_SUBS_ROOM_BACKLOBBY>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_ROOM_BACKLOBBY;
            gameMsg.mLeaveGame = leaveGame;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }
    /// <summary>
    /// Handles the history query reply. The payload is delivered in mHistory under iCmd
    /// SUBS_QUERY_HISTORY.
    /// </summary>
    private void HandQuerHistoryEvent_Game13(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_QUERY_HISTORY history_game = JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_HISTORY>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_QUERY_HISTORY;
            gameMsg.mHistory = history_game;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }
    /// <summary>
    /// Handles the ball-history reply. The SC_SUBS_QUERY_BALL_HISTORY payload is delivered in
    /// mRowHistoy.
    /// </summary>
    private void HandleHistoryBallEvent_Game13(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_QUERY_BALL_HISTORY rowHistoy_game = JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_BALL_HISTORY>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_QUERY_BALL_HISTORY;
            gameMsg.mRowHistoy = rowHistoy_game;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }
    /// <summary>
    /// Handles the row-history reply. Both the payload type and iCmd come from RouletteProto here,
    /// not from SICBOProto, so a listener switching on iCmd must compare against
    /// RouletteProto.command.SUBS_QUERY_ROW_HISTORY.
    /// </summary>
    private void HandleHistoryRowEvent_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_QUERY_ROW_HISTORY rowsHistoy_game = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)RouletteProto.command.SUBS_QUERY_ROW_HISTORY;
            gameMsg.mRowsHistoy = rowsHistoy_game;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }
    /// <summary>
    /// Handles the history-detail reply. Like the row-history handler, it takes its type and
    /// command number from RouletteProto and stores the result in mHistoyDetail.
    /// </summary>
    private void HandleHistoryDetailEvent_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_QUERY_HISTORY_Detail historyDetail_game = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)RouletteProto.command.SUBS_QUERY_HISTORY_Detail;
            gameMsg.mHistoyDetail = historyDetail_game;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }
    /// <summary>
    /// Handles the bet-error push. It is the only handler whose args field uses the m_ prefix
    /// (m_BetError).
    /// </summary>
    private void HandleBetErrorEvent_Game13(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_BET_ERROR gameBetError = JsonUtility.FromJson<SICBOProto.SC_SUBS_BET_ERROR>(gameMessage.body.privatedata);

            Game13_EventArgs_GameMsg gameMsg = new Game13_EventArgs_GameMsg();

            gameMsg.iCmd = (int)SICBOProto.command.SUBS_BET_ERROR;
            gameMsg.m_BetError = gameBetError;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, gameMsg);
        }
    }

    /// <summary>
    /// Builds one text line from a template push and adds it to msgQueue. tmpId selects the branch:
    /// 209 and 208 fill a localized template, and a negative id uses raw text. Inside a branch,
    /// gameid decides how {CARDTYPE} is filled. Any other tmpId, or a branch that never builds str,
    /// queues nothing.
    /// </summary>
    private void HandMarqueeEvent(JsonMessage jsonMsg)
    {
        if(jsonMsg!= null)
        {
            // otherEmotion is appended to every queued line. It stays "^" unless game "6" supplies
            // szParamList[4], so for example "^" becomes "^K".
            string otherEmotion = "^";

            ClientProto.SC_CMD_MARQUEE_MSG gameMessage = jsonMsg.Parse<ClientProto.SC_CMD_MARQUEE_MSG>();
            // A null str at the end means no message; only the branches that assign it produce
            // output.
            string str = null;
            // For tmpId 209, str is built in two stages: first the template with its NAME, ROOMID
            // and MONEY slots filled, then the game-specific {CARDTYPE} slot.
            if (gameMessage.body.tmpId == 209)
            {
                // With two or fewer parameters no template is loaded, and str stays null at this
                // point.
                if (gameMessage.body.szParamList.Length > 2)
                {
                    // Game ids other than "6" and "30" use the enLanguage jackpot key, while "6"
                    // and "30" use the enLanguage_7Poker key.
                    if (gameMessage.body.gameid != "6" && gameMessage.body.gameid != "30")
                    {
                        str = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_MARQUEE_MSG_JACKPOT);
                        str = str.Replace("{NAME}", gameMessage.body.szParamList[0]);
                        str = str.Replace("{ROOMID}", gameMessage.body.szParamList[1]);
                        str = str.Replace("{MONEY}", gameMessage.body.szParamList[2]);
                    }
                    else if (gameMessage.body.gameid == "30")
                    {
                        str = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_MARQUEE_MSG_JACKPOT);
                        str = str.Replace("{NAME}", gameMessage.body.szParamList[0]);
                        str = str.Replace("{ROOMID}", gameMessage.body.szParamList[1]);
                        // Game "30" takes MONEY from index 4 rather than index 2, and uses an
                        // empty value when the list has four or fewer entries. For example,
                        // ["A","12","500","3"] gives an empty MONEY.
                        str = str.Replace("{MONEY}", gameMessage.body.szParamList.Length > 4 ? gameMessage.body.szParamList[4] : string.Empty);
                    }
                    else
                    {
                        str = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_MARQUEE_MSG_JACKPOT);
                        str = str.Replace("{NAME}", gameMessage.body.szParamList[0]);
                        str = str.Replace("{ROOMID}", gameMessage.body.szParamList[1]);
                        str = str.Replace("{MONEY}", gameMessage.body.szParamList[2]);
                    }
                }
                // Only game ids "4", "5", "6", "17" and "30" are matched below. For any other id
                // in this tmpId, the {CARDTYPE} text is left as the template has it.
                if (gameMessage.body.gameid == "4")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        int cardType = 0;
                        // If index 3 is not an integer, this branch leaves {CARDTYPE} untouched,
                        // unlike the 208 path, which blanks it.
                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            int enumBase = 153;
                            // Codes 11 and 12 are folded onto 2 and 3 before the offset is added.
                            if (cardType == 11)
                            {
                                cardType = 2;
                            }
                            else if (cardType == 12)
                            {
                                cardType = 3;
                            }
                            // The text key is found by offset. Trace: raw 5 gives 153+4=157, raw
                            // 11 becomes 2 and gives 154, raw 12 becomes 3 and gives 155, and raw
                            // 1 gives 153.
                            enumBase += cardType - 1;
                            // The check uses the folded value, so raw 0 or any negative number is
                            // logged and the slot is emptied instead of being looked up.
                            if (cardType - 1 < 0)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)enumBase));
                            }
                        }
                    }
                }
                else if (gameMessage.body.gameid == "5")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        int cardType = 0;
                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            // Raw codes 2, 5, 3 and 4 are swapped for their enLanguage_Domino key
                            // values. Any other raw number is left as is and goes through the same
                            // range test.
                            if (cardType == 2)
                            {
                                cardType = (int)enLanguage_Domino.KEY_DOmINO_Allred;
                            }
                            else if (cardType == 5)
                            {
                                cardType = (int)enLanguage_Domino.KEY_DOmINO_Allblue;
                            }
                            else if (cardType == 3)
                            {
                                cardType = (int)enLanguage_Domino.KEY_DOmINO_Allside;
                            }
                            else if (cardType == 4)
                            {
                                cardType = (int)enLanguage_Domino.KEY_DOmINO_Onecolor;
                            }
                            // Values outside the span from KEY_DOmINO_Allblue to
                            // KEY_DOmINO_Allside, inclusive, get an empty slot. Values inside the
                            // span are looked up as enLanguage_Domino keys.
                            if (cardType > (int)enLanguage_Domino.KEY_DOmINO_Allside || cardType < (int)enLanguage_Domino.KEY_DOmINO_Allblue)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Domino)cardType));
                            }
                        }
                    }
                }
                else if (gameMessage.body.gameid == "6")
                {
                    // Game "6" sends its card text directly at index 4. That text fills the slot
                    // and is also added after the "^" suffix, so it appears twice in the final
                    // line.
                    if (gameMessage.body.szParamList.Length > 4)
                    {
                        str = str.Replace("{CARDTYPE}", gameMessage.body.szParamList[4]);
                        otherEmotion += gameMessage.body.szParamList[4];
                    }
                    else if (str != null)
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }
                else if (gameMessage.body.gameid == "17")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        int cardType = 0;
                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            // Only values above 4 are rejected. Otherwise the key is Honor1 +
                            // cardType - 1, so 1 maps to Honor1 and 4 maps to Honor1 + 3.
                            if (cardType > 4)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_FIVEDRAGON)((int)enLanguage_FIVEDRAGON.Honor1 + cardType - 1)));
                            }
                            // When the named player is not the logged-in account, the numeric card
                            // type and a backtick are put in front. For example, 3 with text "X"
                            // gives "3`X". This also happens when the range check has emptied the
                            // slot.
                            if (!gameMessage.body.szParamList[0].Equals(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.name))
                            {
                                str = cardType + "`" + str;
                            }
                        }
                    }

                }
                else if (gameMessage.body.gameid == "30")
                {
                    if (gameMessage.body.szParamList.Length>3){
                        Debug.Log("接收到5JOKer消息111111111111111");
                        // int.Parse throws on non-numeric text, unlike the TryParse used by the
                        // other games. The parsed value is kept in the LanguageId member after
                        // this call returns.
                        LanguageId = int.Parse(gameMessage.body.szParamList[3]);
                        int emotionId = 0;

                        // Codes 11 and 12 are mapped to 35 and 34. Every other code is used
                        // unchanged as the enLanguage_5Poker value.
                        if (LanguageId == 11)
                        {
                            emotionId = 35;
                        }
                        else if (LanguageId == 12)
                        {
                            emotionId = 34;
                        }
                        else
                        {
                            emotionId = LanguageId;
                        }
                        str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_5Poker)emotionId));
                    }else if (str != null)
	                {
                        str = str.Replace("{CARDTYPE}", string.Empty);
	                }
                }
            }
            else if (gameMessage.body.tmpId == 208)
            {
                if (gameMessage.body.szParamList.Length > 2)
                {
                    str = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_MARQUEE_MSG_WINBIG);
                    str = str.Replace("{NAME}", gameMessage.body.szParamList[0]);
                    str = str.Replace("{ROOMID}", gameMessage.body.szParamList[1]);
                    str = str.Replace("{MONEY}", gameMessage.body.szParamList[2]);
                }
                // This logs the parameter count at error level for every 208 message, whatever the
                // game.
                Debug.LogError("gameMessage.body.szParamList.Length" + gameMessage.body.szParamList.Length);
                // Game "4" enters here only with more than three parameters. A game "4" message
                // with three or fewer falls through to the final else, which blanks the slot.
                if (gameMessage.body.szParamList.Length > 3 && gameMessage.body.gameid == "4")
                {
                    Debug.LogError("gameMessage.body.szParamList3" + gameMessage.body.szParamList[3]);
                    int cardType = 0;
                    if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                    {
                        int enumBase = 153;
                        if (cardType == 11)
                        {
                            cardType = 2;
                        }
                        else if (cardType == 12)
                        {
                            cardType = 3;
                        }
                        enumBase += cardType - 1;
                        if (cardType - 1 < 0)
                        {
                            Debug.LogError("Wrong!!! no cardType:" + cardType);
                            str = str.Replace("{CARDTYPE}", string.Empty);
                        }
                        else
                        {
                            str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)enumBase));
                        }
                    }
                    else
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }
                else if (gameMessage.body.gameid == "5")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        int cardType = 0;
                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            if (cardType == 2)
                            {
                                cardType = (int)enLanguage_Domino.KEY_DOmINO_Allred;
                            }
                            else if (cardType == 5)
                            {
                                cardType = (int)enLanguage_Domino.KEY_DOmINO_Allblue;
                            }
                            else if (cardType == 3)
                            {
                                cardType = (int)enLanguage_Domino.KEY_DOmINO_Allside;
                            }
                            else if (cardType == 4)
                            {
                                cardType = (int)enLanguage_Domino.KEY_DOmINO_Onecolor;
                            }
                            if (cardType > (int)enLanguage_Domino.KEY_DOmINO_Allside || cardType < (int)enLanguage_Domino.KEY_DOmINO_Allblue)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Domino)cardType));
                            }
                        }
                    }
                }
                else if (gameMessage.body.gameid == "6")
                {
                    if (gameMessage.body.szParamList.Length > 4)
                    {
                        str = str.Replace("{CARDTYPE}", gameMessage.body.szParamList[4]);
                        otherEmotion += gameMessage.body.szParamList[4];
                    }
                    else if (str != null)
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }else if (gameMessage.body.gameid == "30")
                {
                   if(gameMessage.body.szParamList.Length > 3)
                    {
                        // int.Parse throws on non-numeric text. The value is kept in LanguageId,
                        // as on the 209 path.
                        LanguageId = int.Parse(gameMessage.body.szParamList[3]);

                        Debug.Log("接收到5JOKer消息22222222222222");

                        int emotionId = 0;

                        if (LanguageId == 11)
                        {
                            emotionId = 35;
                        }
                        else if (LanguageId == 12)
                        {
                            emotionId = 34;
                        }
                        else
                        {
                            emotionId = LanguageId;
                        }
                       
                        str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_5Poker)emotionId));
                    }
                    else if (str != null)
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }
                else if (str != null)
                {
                    str = str.Replace("{CARDTYPE}", string.Empty);
                }
            }
            else if(gameMessage.body.tmpId < 0)
            {
                // An empty list leaves str null, so nothing is queued.
                if(gameMessage.body.szParamList.Length > 0)
                {
                    str = gameMessage.body.szParamList[0];
                    // For "7", szParamList[1] adds a two-character prefix only when it is "0",
                    // "24", "36" or "50"; "0" is written as "00". A list with only one entry gets
                    // no prefix.
                    if(gameMessage.body.gameid == "7" && gameMessage.body.szParamList.Length > 1)
                    {
                        if(gameMessage.body.szParamList[1] == "0")
                        {
                            str = "00" + str;
                        }
                        else if(gameMessage.body.szParamList[1] == "24")
                        {
                            str = "24" + str;
                        }
                        else if (gameMessage.body.szParamList[1] == "36")
                        {
                            str = "36" + str;
                        }
                        else if (gameMessage.body.szParamList[1] == "50")
                        {
                            str = "50" + str;
                        }
                    }
                }
            }
            // The final line is built as game id + text + suffix. For example, game "6", text "Hi"
            // and index 4 "K" give "6Hi^K".
            if(str != null)
            {
                // A null gameid is replaced with "0", so every queued line starts with an id.
                str = gameMessage.body.gameid != null? gameMessage.body.gameid + str:"0" + str;
                str += otherEmotion;
                // Lines are only added here. This method never reads or removes entries from
                // msgQueue.
                msgQueue.Enqueue(str);
            }
            
        }
    }

    /// <summary>
    /// A command-only request with no body. It does not push any page before sending.
    /// </summary>
    public void SendCheckBalance()
    {
        ClientProto.CS_CMD_CHECK_BALANCE tmpCmd = new ClientProto.CS_CMD_CHECK_BALANCE();
        tmpCmd.cmd = (int)ClientProto.command.CMD_CHECK_BALANCE;

        string strSend = JsonUtility.ToJson(tmpCmd);

        // Every NetworkManager.Send call in this file passes false as the second argument.
        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Builds a command-only logout request, serializes it and sends it directly, pushing no page.
    /// </summary>
    public void SendLoginOut()
    {
        ClientProto.CS_CMD_LOGIN_OUT tmpCmd = new ClientProto.CS_CMD_LOGIN_OUT();
        tmpCmd.cmd = (int)ClientProto.command.CMD_LOGIN_OUT;

        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Pushes S_WAITPAGE first, then sends the title and message unchanged in the mail body.
    /// </summary>
    public void SendOneMail(string title, string message)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_SEND_MAIL tmpCmd = new ClientProto.CS_CMD_SEND_MAIL();
        tmpCmd.cmd = (int)ClientProto.command.CMD_SEND_MAIL;
        tmpCmd.body = new ClientProto.CS_CMD_SEND_MAIL_body();
        tmpCmd.body.title = title;
        tmpCmd.body.message = message;
        
        string strSend = JsonUtility.ToJson(tmpCmd);
        
        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Sends the game id as a string together with the numeric room type, after pushing S_WAITPAGE.
    /// </summary>
    public void SendQueryRoomList(string strGameID, int roomType)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_QUERY_ROOMLIST tmpCmd = new ClientProto.CS_CMD_QUERY_ROOMLIST();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_ROOMLIST;
        tmpCmd.body = new ClientProto.CS_CMD_QUERY_ROOMLIST_body();
        tmpCmd.body.gameid = strGameID;
        tmpCmd.body.roomtype = roomType;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// The defaults send isLobby true with an empty tbcode, so callers outside the lobby must pass
    /// both explicitly.
    /// </summary>
    public void SendQueryBank(int queryType, bool isLobby = true, string tbcode = "")
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_QUERY_BANK tmpCmd = new ClientProto.CS_CMD_QUERY_BANK();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_BANK;
        tmpCmd.body = new ClientProto.CS_CMD_QUERY_BANK_body();
        tmpCmd.body.isLobby = isLobby;
        tmpCmd.body.tbcode = tbcode;
        tmpCmd.body.queryType = queryType;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Builds a command-only bank name length query and sends it after pushing S_WAITPAGE.
    /// </summary>
    public void SendQueryBankNameLength()
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        
        ClientProto.CS_CMD_QUERY_BANK_NAME_LENGTH tmpCmd = new ClientProto.CS_CMD_QUERY_BANK_NAME_LENGTH();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_BANK_NAME_LENGTH;
        
        string strSend = JsonUtility.ToJson(tmpCmd);
        
        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Builds a bodiless CS_CMD_QUERY_TRANS_ALL request and sends it with the CMD_QUERY_TRANS_ALL
    /// command.
    /// </summary>
    public void SendQueryTrans(int queryType)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_QUERY_TRANS_ALL tmpCmd = new ClientProto.CS_CMD_QUERY_TRANS_ALL();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_TRANS_ALL;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Reuses the CS_CMD_QUERY_TRANS_ALL class. Only the cmd value, CMD_QUERY_TRANS_ALL_NUMBERGAME,
    /// tells the two queries apart.
    /// </summary>
    public void SendQueryTransNumberGame(int queryType)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_QUERY_TRANS_ALL tmpCmd = new ClientProto.CS_CMD_QUERY_TRANS_ALL();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_TRANS_ALL_NUMBERGAME;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }




    /// <summary>
    /// The date string is sent exactly as given, and the page number goes into the hal field.
    /// </summary>
    public void SendQueryTransWl(int queryType, string date, int page)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_QUERY_TRANS_WINLOSE tmpCmd = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_TRANS_WINLOSE;
        tmpCmd.body = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE_body();
        tmpCmd.body.queryDate = date;
        tmpCmd.body.hal = page;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Same body as SendQueryTransWl. Only the cmd value CMD_QUERY_TRANS_WINLOSE_NUMBERGAME
    /// differs.
    /// </summary>
    public void SendQueryTransWlNumbergame(int queryType, string date, int page)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        ClientProto.CS_CMD_QUERY_TRANS_WINLOSE tmpCmd = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME;
        tmpCmd.body = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE_body();
        tmpCmd.body.queryDate = date;
        tmpCmd.body.hal = page;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// The caller's bankInfo object is placed in the body as is, and its field values are captured
    /// when ToJson runs.
    /// </summary>
    public void SendInsertBank(ClientProto.bankInfo bank)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_INSERT_BANK tmpCmd = new ClientProto.CS_CMD_INSERT_BANK();
        tmpCmd.cmd = (int)ClientProto.command.CMD_INSERT_BANK;
        tmpCmd.body = new ClientProto.CS_CMD_INSERT_BANK_body();
        tmpCmd.body.bank = bank;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// The amount travels as a long and the date as the caller's string, with no conversion in this
    /// method.
    /// </summary>
    public void SendDoingDeposit(long amonut, string date)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_DOING_BANK_DEPOSIT tmpCmd = new ClientProto.CS_CMD_DOING_BANK_DEPOSIT();
        tmpCmd.cmd = (int)ClientProto.command.CMD_DOING_BANK_DEPOSIT;
        tmpCmd.body = new ClientProto.CS_CMD_DOING_BANK_DEPOSIT_body();
        tmpCmd.body.depositAmount = amonut;
        tmpCmd.body.date = date;

        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Logs the amount at error level before sending. The command constant keeps the WTIHDRAW
    /// spelling.
    /// </summary>
    public void SendDoingWithdraw(long amonut)
    {
        Debug.LogError("SendDoingWithdraw:" + amonut);
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_DOING_BANK_WITHDRAW tmpCmd = new ClientProto.CS_CMD_DOING_BANK_WITHDRAW();
        tmpCmd.cmd = (int)ClientProto.command.CMD_DOING_BANK_WTIHDRAW;
        tmpCmd.body = new ClientProto.CS_CMD_DOING_BANK_WITHDRAW_body();
        tmpCmd.body.withdrawAmount = amonut;

        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// A query for the given game id that pushes no page before sending.
    /// </summary>
    public void SendQueryQuickSeatInfo(string gameId)
    {
        ClientProto.CS_CMD_QUICKSEAT_INFO tmpCmd = new ClientProto.CS_CMD_QUICKSEAT_INFO();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_QUICKSEAT_INFO;
        tmpCmd.body = new ClientProto.CS_CMD_QUICKSEAT_INFO_body();
        tmpCmd.body.gameid = gameId;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }


    public void SendModidyPassword(string strOldPwd, string strNewPwd)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        // mPWD takes the new password before the request is sent, and nothing in this method
        // restores the old value.
        mPWD = strNewPwd;
        ClientProto.CS_CMD_CHANGE_PASSWD tmpCmd = new ClientProto.CS_CMD_CHANGE_PASSWD();
        tmpCmd.cmd = (int)ClientProto.command.CMD_CHANGE_PASSWD;
        tmpCmd.body = new ClientProto.CS_CMD_CHANGE_PASSWD_body();
        tmpCmd.body.newpasswd = strNewPwd;
        tmpCmd.body.oldpasswd = strOldPwd;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// The only request here that pushes S_NETWORKPAGE instead of S_WAITPAGE.
    /// </summary>
    public void SendChangeHead(string headIcon)
    {
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

        ClientProto.CS_CMD_CHANGE_HEAD tmpCmd = new ClientProto.CS_CMD_CHANGE_HEAD();
        tmpCmd.cmd = (int)ClientProto.command.CMD_CHANGE_HEAD;
        tmpCmd.body = new ClientProto.CS_CMD_CHANGE_HEAD_body();
        tmpCmd.body.headicon = headIcon;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Sends the given name unchanged in the nickName field.
    /// </summary>
    public void SendChangeName(string strName)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        ClientProto.CS_CMD_CHANGE_NICKNAME tmpCmd = new ClientProto.CS_CMD_CHANGE_NICKNAME();
        tmpCmd.cmd = (int)ClientProto.command.CMD_CHANGE_NICKNAME;
        tmpCmd.body = new ClientProto.CS_CMD_CHANGE_NICKNAME_body();
        tmpCmd.body.nickName = strName;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Logs the room type at error level, then sends the room type, game id, player count and
    /// isFast flag in one body.
    /// </summary>
    public void SendAutoSeat(string strGameID, int roomType, int playerCount, int isFast)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        Debug.LogError("AutoSeat:" + roomType);

        ClientProto.CS_CMD_AUTO_SITDOWN tmpCmd = new ClientProto.CS_CMD_AUTO_SITDOWN();
        tmpCmd.cmd = (int)ClientProto.command.CMD_AUTO_SITDOWN;
        tmpCmd.body = new ClientProto.CS_CMD_AUTO_SITDOWN_body();
        tmpCmd.body.roomType = roomType;
        tmpCmd.body.gameid = strGameID;
        tmpCmd.body.playerCount = playerCount;
        tmpCmd.body.isFast = isFast;
        string strSend = JsonUtility.ToJson(tmpCmd);


        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// The take-in amount is sent in the takeInJetton field.
    /// </summary>
    public void SendRoomEnter(string strGameID, string strRoomID, long lTakeInMoney)
    {
        UGUITools.Push(UGUITools.S_WAITPAGE, false);

        ClientProto.CS_CMD_ROOM_ENTER tmpCmd = new ClientProto.CS_CMD_ROOM_ENTER();
        tmpCmd.cmd = (int)ClientProto.command.CMD_ROOM_ENTER;
        tmpCmd.body = new ClientProto.CS_CMD_ROOM_ENTER_body();
        tmpCmd.body.gameid = strGameID;
        tmpCmd.body.roomid = strRoomID;
        tmpCmd.body.takeInJetton = lTakeInMoney;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// A jackpot win-list query for one game id, sent without pushing a page.
    /// </summary>
    public void SendQueryJackpotWinlist(string gameId)
    {
        ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST tmpCmd = new ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_JACKPOT_WINLIST;
        tmpCmd.body = new ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST_body();
        tmpCmd.body.gameid = gameId;
        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// Both branches wrap a TexaspokerProto add-chips body and send it through SendGameMessageReq
    /// under sub-command 14 for the given game id.
    /// </summary>
    public void SendAddChips(string gameId, long lAddToJetton)
    {
        if (gameId == "4")
        {
            TexaspokerProto.CS_SUBS_ADD_CHIPS addChipsReq = new TexaspokerProto.CS_SUBS_ADD_CHIPS();
            addChipsReq.addToJetton = lAddToJetton;
            string strSend = JsonUtility.ToJson(addChipsReq);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, gameId, 14, strSend);
        }
        else
        {

            TexaspokerProto.CS_SUBS_ADD_CHIPS addChipsReq = new TexaspokerProto.CS_SUBS_ADD_CHIPS();
            addChipsReq.addToJetton = lAddToJetton;
            string strSend = JsonUtility.ToJson(addChipsReq);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, gameId, 14, strSend);
        }

    }

    /// <summary>
    /// The bet type and count go inside a game message for game "4", under TexaspokerProto's
    /// SUBS_SEND_BET sub-command.
    /// </summary>
    public void SendSendBet_Game4(int iType, long iBetCount)
    {
        TexaspokerProto.CS_SUBS_SEND_BET cmd = new TexaspokerProto.CS_SUBS_SEND_BET();
        cmd.betCount = iBetCount;
        cmd.betType = iType;
        string strSend = JsonUtility.ToJson(cmd);

        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "4", (int)TexaspokerProto.command.SUBS_SEND_BET, strSend);
    }
    /// <summary>
    /// Uses the TexaspokerProto bet body but DominoProto's SUBS_SEND_BET sub-command number, routed
    /// to game "5".
    /// </summary>
    public void SendSendBet_Game5(int iType, long iBetCount)
    {
        TexaspokerProto.CS_SUBS_SEND_BET cmd = new TexaspokerProto.CS_SUBS_SEND_BET();
        cmd.betCount = iBetCount;
        cmd.betType = iType;
        string strSend = JsonUtility.ToJson(cmd);

        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "5", (int)DominoProto.command.SUBS_SEND_BET, strSend);
    }


    public void SendChat(bool isEmotion, string content)
    {
        ClientProto.CS_CMD_CHAT tmpCmd = new ClientProto.CS_CMD_CHAT();
        tmpCmd.cmd = (int)ClientProto.command.CMD_CHAT;
        tmpCmd.body = new ClientProto.CS_CMD_CHAT_body();
        tmpCmd.body.content = new ClientProto.chatContent();
        // isEmotion only chooses the chat type code. The content string is sent unchanged in the
        // tent field either way.
        tmpCmd.body.content.type = isEmotion ? (int)ClientProto.chatType.CHAT_TYPE_EMOTION : (int)ClientProto.chatType.CHAT_TYPE_MSG;
        tmpCmd.body.content.tent = content;

        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

    /// <summary>
    /// A command-only jackpot query, sent without pushing a page.
    /// </summary>
    public void SendQueryJackPot()
    {
        ClientProto.CS_CMD_QUERY_JACKPOT tmpCmd = new ClientProto.CS_CMD_QUERY_JACKPOT();
        tmpCmd.cmd = (int)ClientProto.command.CMD_QUERY_JACKPOT;


        string strSend = JsonUtility.ToJson(tmpCmd);

        NetworkManager.Send(strSend, false);
    }

}
