/*
 * Turns incoming server game messages for three card games into client-side events. Each handler
 * takes a JsonMessage and parses it as a SC_CMD_GAME_MESSAGE envelope. It then decodes the
 * envelope's privatedata JSON into a payload from that game's types: DaduProto for Game8,
 * BandarQProto for Game9 and AduQProto for Game10. It stores the payload with an iCmd code in that
 * game's event-args object and raises EVENT_CMD_GAME_MSG through the GlobalEventNotify singleton.
 * Most handlers pass the payload's logicSeq to ProcessLogicSeq before raising the event, while the
 * is-online handlers send a reply to the server and the history handlers raise
 * EVENT_CMD_QUERY_HISTORY with a list of strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
  #region 查询账户频率
  /// <summary>
  /// Two public float intervals that other classes can read without an instance; being const, they
  /// are fixed at compile time and cannot be changed while the game runs.
  /// </summary>
  public const float CHECK_BALANCE_CD = 11f;
  public const float QUERY_JACKPOT_AND_PLAYERCOUNT_CD = 10f;

  //记录输入的密码.
  private string mPWD;
  /// <summary>
  /// Starts as String.Empty rather than null, so any read before the first assignment gets an empty
  /// string instead of a null reference.
  /// </summary>
  private String  _mQuickSeatGameId = String.Empty;
  /// <summary>
  /// Also starts as String.Empty, for the same reason as the quick-seat game id above.
  /// </summary>
  private string _mBackLobbyInfo = String.Empty;
  /// <summary>
  /// Plain int, so it reads as 0 until something assigns a chair.
  /// </summary>
  private int _mChairID;
  /// <summary>
  /// Holds a quick-seat response body; it is null until assigned.
  /// </summary>
  private ClientProto.SC_CMD_QUICKSEAT_INFO_body _mQuickSeatInfo;

  /// <summary>
  /// Room-enter response body; null until assigned.
  /// </summary>
  private ClientProto.SC_CMD_ROOM_ENTER_body mRoomEnterBody;
  /// <summary>
  /// Lookup keyed by an int id, created with the object so it is never null; Dictionary.Add throws
  /// on a duplicate key, whereas the indexer overwrites the existing entry.
  /// </summary>
  private Dictionary<int, FenbeNex.ChatCommonItem> mChatCommonDic = new Dictionary<int, FenbeNex.ChatCommonItem>();
  /// <summary>
  /// Same keyed-lookup rules as the chat table above, but holding ChatEmojItem values.
  /// </summary>
  private Dictionary<int, FenbeNex.ChatEmojItem> mChatEmojDic = new Dictionary<int, FenbeNex.ChatEmojItem>();
  /// <summary>
  /// First-in, first-out store of strings; Dequeue on an empty Queue throws
  /// InvalidOperationException, so callers must check Count first.
  /// </summary>
  private Queue<string> mMsgQueue = new Queue<string>();
  private int _mLogicSeq;
  private string _sPlayerMustInRoomId;
  private int languageId;
  #endregion

  #region receive message
  /// <summary>
  /// Game8 hand-card message: tagged iCmd 1 with the payload in mSendHandCard. It follows the
  /// pattern that most handlers below share: null check, parse the envelope, decode privatedata,
  /// fill the args, ProcessLogicSeq, then SetEvent.
  /// </summary>
  private void HandSendHandCardEvent_Game8(JsonMessage jsonMsg)
  {
    // A null message skips all work, and no event is raised.
    if (jsonMsg != null)
    {
      // The game payload is carried as a JSON string inside body.privatedata, so it needs a second
      // decoding step after this envelope parse.
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      // JsonUtility.FromJson fills only the serializable fields of the target type whose names
      // match JSON keys; keys missing from privatedata leave those fields at their default values.
      DaduProto.SC_SUBS_SEND_HAND_CARD bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_HAND_CARD>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 1;
      eventArgs.mSendHandCard = bandarData;
      // ProcessLogicSeq runs before SetEvent, so the sequence number is handled before any
      // listener reacts to the event; swapping these two lines would let listeners run first.
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game8 compare-cards result: tagged iCmd 6, payload in mCompCardsRes, with the same decode,
  /// sequence and publish steps.
  /// </summary>
  private void HandCompCardsResEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_COMP_CARDS_RES bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 6;
      eventArgs.mCompCardsRes = bandarData;

      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game8 game start: tagged iCmd 7, payload in mGameStart.
  /// </summary>
  private void HandGameStartEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_GAME_START bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_START>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 7;
      eventArgs.mGameStart = bandarData;
      // Reads logicSeq through eventArgs.mGameStart, which holds the same object as bandarData, so
      // the value is identical to the one the other handlers pass.
      ProcessLogicSeq(eventArgs.mGameStart.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game8 status message: tagged iCmd 8, payload in mGameStatus.
  /// </summary>
  private void HandGameStatusEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_GAME_STATUS bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_STATUS>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 8;
      eventArgs.mGameStatus = bandarData;

      // This handler passes no logicSeq to ProcessLogicSeq; the status event goes straight to
      // listeners without that step.
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game8 add-chips message: tagged iCmd 11, payload in mAddChips.
  /// </summary>
  private void HandAddChipsEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_ADD_CHIPS bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_ADD_CHIPS>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 11;
      eventArgs.mAddChips = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game8 bet message: tagged iCmd 2, payload in mSendBet.
  /// </summary>
  private void HandSendBetEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_SEND_BET bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_BET>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 2;
      eventArgs.mSendBet = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game8 same-game message: tagged iCmd 3, payload in mSameGame.
  /// </summary>
  private void HandSameGameEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_WILL_SAME_GAME bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_SAME_GAME>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 3;
      eventArgs.mSameGame = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game8 back-to-lobby message: tagged iCmd 4, payload in mBackLobby.
  /// </summary>
  private void HandLobbyEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_WILL_LOBBY bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_LOBBY>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 4;
      eventArgs.mBackLobby = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game8 stand-up message: tagged iCmd 5, payload in mStandUp.
  /// </summary>
  private void HandStadnUpEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      // Writes a fixed line to the Unity console every time a non-null stand-up message arrives,
      // before any parsing.
      Debug.Log("进入Standup方法");
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_WILL_STANDUP bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_STANDUP>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      
      eventArgs.iCmd = 5;
      eventArgs.mStandUp = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game8 stop-bet message: tagged iCmd 9, payload in mStopBet.
  /// </summary>
  private void HandStopBetEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_GAME_STOP_BET bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_STOP_BET>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 9;
      eventArgs.mStopBet = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game8 dealing message: tagged iCmd 10, payload in mDealing.
  /// </summary>
  private void HandDealingEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_GAME_DEALING bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_DEALING>(msg.body.privatedata);
      Game8_EventArgs_GameMsg eventArgs = new Game8_EventArgs_GameMsg();
      eventArgs.iCmd = 10;
      eventArgs.mDealing = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game8 online check: instead of raising an event, this handler sends a reply to the server.
  /// </summary>
  private void HandIsOnlineEvent_Game8(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      DaduProto.SC_SUBS_IS_ONLINE bandarData = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_IS_ONLINE>(msg.body.privatedata);

      // The reply is a new object with only uniqueId copied from the request, so every other field
      // in it keeps its default value.
      DaduProto.SC_SUBS_IS_ONLINE body = new DaduProto.SC_SUBS_IS_ONLINE();
      body.uniqueId = bandarData.uniqueId;
      string _submsg = UnityEngine.JsonUtility.ToJson(body);
      // Sent with sub-command 12 under CMD_GAME_MESSAGE to msg.gameid, which is the same game the
      // request came from, so each check gets a reply carrying its own uniqueId.
      UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, msg.gameid, 12, _submsg);
    }
  }
  /// <summary>
  /// Game8 history reply: copies the server's list of strings into an EventArgs_GameHistory and
  /// raises EVENT_CMD_QUERY_HISTORY.
  /// </summary>
  private void HandQueryHistoryEvent_Game8(JsonMessage jsonMsg)
  {
    // The Pop call comes before the null checks, so it runs even when jsonMsg is null or parses to
    // null.
    UGUITools.Pop(UGUITools.S_NETWORKPAGE);
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_QUERY_GAMEHISTORY msg = jsonMsg.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
      // When the parse returns null, the method raises no event and does nothing beyond the Pop
      // above.
      if (msg != null)
      {
        EventArgs_GameHistory result = new EventArgs_GameHistory();
        result.historyList = new List<string>();
        result.historyList.Clear();
        // Copies entries in server order; an empty hisList still raises the event, with an empty
        // list.
        for (int i = 0; i < msg.body.hisList.Length; i++)
        {
          result.historyList.Add(msg.body.hisList[i]);
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, result);
      }
    }
  }
  #endregion

  #region receive message
  /// <summary>
  /// Game9 hand-card message: works like the Game8 version but with BandarQProto payloads and
  /// Game9_EventArgs_GameMsg, and it uses the same iCmd code, 1.
  /// </summary>
  private void HandSendHandCardEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_SEND_HAND_CARD bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_SEND_HAND_CARD>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 1;
      eventArgs.mSendHandCard = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game9 compare-cards result: tagged iCmd 6, payload in mCompCardsRes.
  /// </summary>
  private void HandCompCardsResEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_COMP_CARDS_RES bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 6;
      eventArgs.mCompCardsRes = bandarData;

      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game9 game start: tagged iCmd 7.
  /// </summary>
  private void HandGameStartEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_GAME_START bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_START>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 7;
      eventArgs.mGameStart = bandarData;
      // eventArgs.mGameStart holds the object just decoded, so this is bandarData.logicSeq.
      ProcessLogicSeq(eventArgs.mGameStart.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game9 status message: tagged iCmd 8, payload in mGameStatus.
  /// </summary>
  private void HandGameStatusEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_GAME_STATUS bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_STATUS>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 8;
      eventArgs.mGameStatus = bandarData;

      // As with Game8, the status handler skips ProcessLogicSeq and publishes directly.
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game9 add-chips message: tagged iCmd 11, payload in mAddChips.
  /// </summary>
  private void HandAddChipsEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_ADD_CHIPS bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_ADD_CHIPS>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 11;
      eventArgs.mAddChips = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game9 bet message: tagged iCmd 2, payload in mSendBet.
  /// </summary>
  private void HandSendBetEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_SEND_BET bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_SEND_BET>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 2;
      eventArgs.mSendBet = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game9 same-game message: tagged iCmd 3, payload in mSameGame.
  /// </summary>
  private void HandSameGameEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_WILL_SAME_GAME bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_SAME_GAME>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 3;
      eventArgs.mSameGame = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game9 back-to-lobby message: tagged iCmd 4, payload in mBackLobby.
  /// </summary>
  private void HandLobbyEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_WILL_LOBBY bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_LOBBY>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 4;
      eventArgs.mBackLobby = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game9 stand-up message: tagged iCmd 5, payload in mStandUp.
  /// </summary>
  private void HandStadnUpEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      // Writes the same console line as the Game8 stand-up handler.
      Debug.Log("进入Standup方法");
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_WILL_STANDUP bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_STANDUP>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      
      eventArgs.iCmd = 5;
      eventArgs.mStandUp = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game9 stop-bet message: tagged iCmd 9, payload in mStopBet.
  /// </summary>
  private void HandStopBetEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_GAME_STOP_BET bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_STOP_BET>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 9;
      eventArgs.mStopBet = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game9 dealing message: tagged iCmd 10, payload in mDealing.
  /// </summary>
  private void HandDealingEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_GAME_DEALING bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_DEALING>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 10;
      eventArgs.mDealing = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game9 online check: replies to the server instead of raising an event.
  /// </summary>
  private void HandIsOnlineEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_IS_ONLINE bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_IS_ONLINE>(msg.body.privatedata);

      // Only uniqueId is copied into the fresh reply body; every other field keeps its default
      // value.
      BandarQProto.SC_SUBS_IS_ONLINE body = new BandarQProto.SC_SUBS_IS_ONLINE();
      body.uniqueId = bandarData.uniqueId;
      string _submsg = UnityEngine.JsonUtility.ToJson(body);
      // Goes back to the same game id with sub-command 12, as in the Game8 reply.
      UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, msg.gameid, 12, _submsg);
    }
  }

  /// <summary>
  /// Handler that only Game9 has: decodes a SC_SUBS_SHOW_CARD payload, stores it in mHitCard and
  /// tags it iCmd 13, a code none of the other handlers here use.
  /// </summary>
  private void HandHitCardEvent_Game9(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      BandarQProto.SC_SUBS_SHOW_CARD bandarData = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_SHOW_CARD>(msg.body.privatedata);
      Game9_EventArgs_GameMsg eventArgs = new Game9_EventArgs_GameMsg();
      eventArgs.iCmd = 13;
      eventArgs.mHitCard = bandarData;

      // Like the status handlers, this one publishes without passing a logicSeq to
      // ProcessLogicSeq.
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }
  /// <summary>
  /// Game9 history reply: the same steps as the Game8 history handler, and it raises the same
  /// EVENT_CMD_QUERY_HISTORY event.
  /// </summary>
  private void HandQueryHistoryEvent_Game9(JsonMessage jsonMsg)
  {
    // Runs before the null checks, so the Pop happens whatever the message holds.
    UGUITools.Pop(UGUITools.S_NETWORKPAGE);
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_QUERY_GAMEHISTORY msg = jsonMsg.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
      if (msg != null)
      {
        EventArgs_GameHistory result = new EventArgs_GameHistory();
        result.historyList = new List<string>();
        result.historyList.Clear();
        // Copies the entries in order; an empty array gives an empty list in the event.
        for (int i = 0; i < msg.body.hisList.Length; i++)
        {
          result.historyList.Add(msg.body.hisList[i]);
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, result);
      }
    }
  }

  #endregion

  #region receive message
  /// <summary>
  /// Game10 hand-card message: the same steps as Game8 and Game9 but with AduQProto payloads and
  /// Game10_EventArgs_GameMsg, tagged iCmd 1.
  /// </summary>
  private void HandSendHandCardEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_SEND_HAND_CARD bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_SEND_HAND_CARD>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 1;
      eventArgs.mSendHandCard = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game10 compare-cards result: tagged iCmd 6, payload in mCompCardsRes.
  /// </summary>
  private void HandCompCardsResEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_COMP_CARDS_RES bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_COMP_CARDS_RES>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 6;
      eventArgs.mCompCardsRes = bandarData;

      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game10 game start: tagged iCmd 7, with logicSeq read back through mGameStart.
  /// </summary>
  private void HandGameStartEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_GAME_START bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_START>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 7;
      eventArgs.mGameStart = bandarData;
      ProcessLogicSeq(eventArgs.mGameStart.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game10 status message: tagged iCmd 8 and published without passing a logicSeq to
  /// ProcessLogicSeq.
  /// </summary>
  private void HandGameStatusEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_GAME_STATUS bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_STATUS>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 8;
      eventArgs.mGameStatus = bandarData;

      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game10 add-chips message: tagged iCmd 11, payload in mAddChips.
  /// </summary>
  private void HandAddChipsEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_ADD_CHIPS bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_ADD_CHIPS>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 11;
      eventArgs.mAddChips = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game10 bet message: tagged iCmd 2, payload in mSendBet.
  /// </summary>
  private void HandSendBetEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_SEND_BET bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_SEND_BET>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 2;
      eventArgs.mSendBet = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game10 same-game message: tagged iCmd 3, payload in mSameGame.
  /// </summary>
  private void HandSameGameEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_WILL_SAME_GAME bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_SAME_GAME>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 3;
      eventArgs.mSameGame = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game10 back-to-lobby message: tagged iCmd 4, payload in mBackLobby.
  /// </summary>
  private void HandLobbyEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_WILL_LOBBY bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_LOBBY>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 4;
      eventArgs.mBackLobby = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game10 stand-up message: tagged iCmd 5, and it logs the same console line as the other two
  /// stand-up handlers.
  /// </summary>
  private void HandStadnUpEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      Debug.Log("进入Standup方法");
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_WILL_STANDUP bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_STANDUP>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      
      eventArgs.iCmd = 5;
      eventArgs.mStandUp = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game10 stop-bet message: tagged iCmd 9, payload in mStopBet.
  /// </summary>
  private void HandStopBetEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_GAME_STOP_BET bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_STOP_BET>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 9;
      eventArgs.mStopBet = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);

    }
  }

  /// <summary>
  /// Game10 dealing message: tagged iCmd 10, payload in mDealing.
  /// </summary>
  private void HandDealingEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_GAME_DEALING bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_DEALING>(msg.body.privatedata);
      Game10_EventArgs_GameMsg eventArgs = new Game10_EventArgs_GameMsg();
      eventArgs.iCmd = 10;
      eventArgs.mDealing = bandarData;
      ProcessLogicSeq(bandarData.logicSeq);
      LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, eventArgs);
    }
  }

  /// <summary>
  /// Game10 online check: echoes only uniqueId back, with sub-command 12 under CMD_GAME_MESSAGE, to
  /// the game id the request came from.
  /// </summary>
  private void HandIsOnlineEvent_Game10(JsonMessage jsonMsg)
  {
    if (jsonMsg != null)
    {
      ClientProto.SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
      AduQProto.SC_SUBS_IS_ONLINE bandarData = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_IS_ONLINE>(msg.body.privatedata);

      AduQProto.SC_SUBS_IS_ONLINE body = new AduQProto.SC_SUBS_IS_ONLINE();
      body.uniqueId = bandarData.uniqueId;
      string _submsg = UnityEngine.JsonUtility.ToJson(body);
      // The reply goes out through UGUITools.SendGameMessageReq rather than the event system, so
      // no client-side listener sees online checks.
      UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, msg.gameid, 12, _submsg);
    }
  }
  #endregion
}
