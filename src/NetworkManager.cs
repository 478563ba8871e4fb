/*
 * Keeps one WebSocket link to a game server running from Unity's frame loop. WebSocketImp owns the
 * socket: it opens it in a coroutine, drains received frames when RunWebSocket is called, and
 * reports results and errors through static events. NetworkManager subscribes to those events once
 * in Init and routes each received JSON string to a registered handler by its cmd field. It also
 * runs the heartbeat and reconnect timers. UpdateNetwork must be called regularly, because it is
 * the only place that both pumps the socket and advances those timers. After repeated failed
 * attempts to reconnect, the state machine is sent to the login state.
 */
using UnityEngine;
using System;
using System.Collections;
using ClientProto;
using SimpleJSON;
using DG.Tweening;
using System.Collections.Generic;
using Game7;
using Game12;
using Game13;
using Game17;
using Game18;
using Game19;
using Game20;
using Game21;
using System.Text;
using com.CalriTia.StateMachine;


public static class NetworkManager
{
    public const float RECONNECT_CD 		= 3.0f;
    /// <summary>
    /// Seconds between outgoing heartbeats while connected, compared in UpdateNetwork against
    /// lastSendHeartBeatTime.
    /// </summary>
    public const float SEND_HEARTBEAT_CD 	= 2.5f;
    /// <summary>
    /// Seconds without any received string message after which UpdateNetwork treats the link as
    /// dead and starts reconnecting; any message refreshes the timer, not only heartbeat replies.
    /// </summary>
    public const float CHECK_HEARTBEAT_CD 	= 5f;

    /// <summary>
    /// Guards Init so the WebSocketImp events are subscribed at most once; subscribing twice would
    /// deliver every message twice.
    /// </summary>
    private static bool bInit = false;

    public delegate void OnConnectResultEvent(bool bSuccess);
    public delegate void OnClosedEvent(string errorMsg);

    public static event OnConnectResultEvent mConnectEvent;
    public static event OnClosedEvent mCloseEvent;

    static Queue<string> mProcessMsgQueue = new Queue<string>();
    /// <summary>
    /// Status as NetworkManager sees it: Connect and ReConnect set Connecting before the socket has
    /// opened, and only OnWebSocketConnectResult sets Connected.
    /// </summary>
    static enConnectStatus mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;

    public delegate void JsonMessageDelegate(JsonMessage jsonMsg);

    // delegate maps
    static Dictionary<ClientProto.command, JsonMessageDelegate> mJsonMessageDelegateMap = new Dictionary<ClientProto.command, JsonMessageDelegate>();
    /// <summary>
    /// Handlers for CMD_GP_GSCENTER messages, keyed first by the message's gameid string and then
    /// by its subcmd number; one handler per pair.
    /// </summary>
    static Dictionary<string, Dictionary<int, JsonMessageDelegate>> mJsonMessageDelegateMapGS = new Dictionary<string, Dictionary<int, JsonMessageDelegate>>();

    /// <summary>
    /// True during the retry loop in UpdateNetwork; while set, heartbeat timeout and sending are
    /// skipped, and a successful connect in the game or home state sends a reconnect-login request.
    /// </summary>
    public static bool mIsStartReconnect = false;
    /// <summary>
    /// Once set, Connect ignores the address it is given and keeps reusing this one.
    /// </summary>
    public static string mStrServerIp = string.Empty;
    public static int mServerPort = 0;
    /// <summary>
    /// Realtime of the last received string message or successful connect; while it is -1 the
    /// heartbeat timeout check never fires.
    /// </summary>
    private static float lastGetHeartBeatTime = -1;
    private static float lastSendHeartBeatTime = -1;

    /// <summary>
    /// Attempts made in the current retry round. With StartReconnect(true) the immediate attempt
    /// sets 1, and retries at 3-second spacing raise it to 2 and then 3; the next due check sees 3
    /// &gt; 2 and goes to login instead, about 9 seconds after the start.
    /// </summary>
    private static int connectTimes = 0;
    private static float nextConnectTime = -1;

    /// <summary>
    /// When true, received string messages are dropped before they refresh the heartbeat time or
    /// reach handlers; StartReconnect clears it and ReSetIsGetData flips it.
    /// </summary>
    private static bool isNotReciveData = false;

    /// <summary>
    /// Set by SendReconnectLogin and cleared by SetReconnectBack; while it is set, UpdateNetwork
    /// waits until reconnectBackTimeOut and then switches to login.
    /// </summary>
    private static bool needReconnectBack = false;
    private static float reconnectBackTimeOut = 0;

    public static void Init()
    {
        if (!bInit)
        {
            bInit = true;

            WebSocketImp.mConnectEvent += OnWebSocketConnectResult;
            WebSocketImp.mErrorEvent += OnWebSocketError;
            WebSocketImp.mRecvByteEvent += OnWebSocketRcvByteMsg;
            WebSocketImp.mRecvStringEvent += OnWebSocketRcvStringMsg;
        }
    }

    /// <summary>
    /// Only the text decoding is inside the try, so a failure there yields an empty string, while
    /// malformed Base64 throws FormatException to the caller.
    /// </summary>
    public static string DecodeBase64(Encoding encode, string result)
    {
        string decode = "";
        byte[] bytes = Convert.FromBase64String(result);
        try
        {
            decode = encode.GetString(bytes);
        }
        catch
        {
        }
        return decode;
    }
    /// <summary>
    /// Connect uses this when neither a stored nor a given address exists; it returns nothing, so
    /// no connection is opened by that call.
    /// </summary>
    public static void GetIPAndPort()
    {
        Boot.GetInstance().GetIPAndPort();
    }
    public static void Connect(string strServerIP, int iPort)
    {
        if (mStrServerIp == null || mStrServerIp == string.Empty)
        {
            if(strServerIP == null || strServerIP == string.Empty)
            {
                GetIPAndPort();
                return;
            }
            mStrServerIp = strServerIP;
            mServerPort = iPort;
        }
        // Clearing retry mode here means a manual connect ends any running reconnect round in
        // UpdateNetwork.
        mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
        mIsStartReconnect = false;
        string strUrl = "ws://" + mStrServerIp + ":" + mServerPort;
        Debug.LogError("strUrl:" + strUrl);
        WebSocketImp.Connect(strUrl, false);
        // Status becomes Connecting as soon as the coroutine starts; the real outcome arrives
        // later through OnWebSocketConnectResult.
        mConnectStatus = enConnectStatus.enConnectStatus_Connecting;
    }

    /// <summary>
    /// Unlike Connect, does nothing without a stored address and leaves mIsStartReconnect
    /// unchanged. It closes the current socket first, so WebSocketImp holds only the new one.
    /// </summary>
    public static void ReConnect()
    {
        if (mStrServerIp == null || string.Empty.Equals(mStrServerIp))
        {
            return;
        }
        Close();
        string strUrl = "ws://" + mStrServerIp + ":" + mServerPort;
        WebSocketImp.Connect(strUrl, false);
        mConnectStatus = enConnectStatus.enConnectStatus_Connecting;
    }

    public static void Close()
    {
        mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
        WebSocketImp.Close();
    }

    /// <summary>
    /// Enters retry mode: closes the socket and arms the retry timer 3 seconds ahead. With isNow,
    /// one attempt is made at once and counted, so one fewer retry remains before the login
    /// fallback.
    /// </summary>
    public static void StartReconnect(bool isNow)
    {
        Debug.LogError("StartReconnect:" + isNow);
        isNotReciveData = false;
        Close();
        mIsStartReconnect = true;
        if (isNow)
        {
            connectTimes = 1;
            nextConnectTime = UnityEngine.Time.realtimeSinceStartup + 3;
            ReConnect();
        }
        else
        {
            connectTimes = 0;
            nextConnectTime = UnityEngine.Time.realtimeSinceStartup + 3;
        }
    }

    public static void ReSetIsGetData()
    {
        // Flips the flag instead of setting it, so each call reverses the previous one.
        isNotReciveData = !isNotReciveData;
    }

    public static void SetReconnectBack()
    {
        needReconnectBack = false;
    }

    /// <summary>
    /// Moves the heartbeat schedule; UpdateNetwork sends the next heartbeat once realtime exceeds
    /// this value plus SEND_HEARTBEAT_CD.
    /// </summary>
    public static void SetSendHeartBeatTime(float iTime)
    {
        lastSendHeartBeatTime = iTime;
    }

    public static void UpdateNetwork()
    {
        // The socket is pumped first, so messages received this frame update lastGetHeartBeatTime
        // before the timeout check below. The checks then run in priority order: pending
        // reconnect-login reply, retry loop, heartbeat.
        WebSocketImp.RunWebSocket();
        if (needReconnectBack)
        {
            // Holds off heartbeats while the reply is awaited; the return below also skips the
            // retry and timeout checks until the wait is resolved.
            lastSendHeartBeatTime = Time.realtimeSinceStartup;
            if (CStateMachine.GetCurrentState() != "CStateLogin")
            {
                // Example: a request sent at t=100 sets the deadline to 103; if SetReconnectBack
                // has not cleared the flag by then, the network page is popped and the state
                // changes to login.
                if (UnityEngine.Time.realtimeSinceStartup > reconnectBackTimeOut)
                {
                    Debug.LogError("goToLogin:" + reconnectBackTimeOut + ":" + UnityEngine.Time.realtimeSinceStartup);
                    needReconnectBack = false;
                    UGUITools.Pop(UGUITools.S_NETWORKPAGE);
                    CStateMachine.ChangeState("CStateLogin", false);
                }
                return;
            }
            else
            {
                // Already at login, so the pending reply no longer matters.
                needReconnectBack = false;
            }
        }

        //进行重新连接
        if (mIsStartReconnect)
        {
            // Attempts happen only while not connected and at least 3 seconds apart, counted from
            // the previous due check.
            if (GetNetStatus() != enConnectStatus.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > nextConnectTime)
            {
                nextConnectTime = UnityEngine.Time.realtimeSinceStartup + 3;
                // This branch neither attempts again nor clears mIsStartReconnect; outside login
                // it pops the network page and switches to login with a localized reason.
                if (connectTimes > 2)
                {
                    
                    if (CStateMachine.GetCurrentState() != "CStateLogin")
                    {
                        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
                        LoginManager.GetInstance().mBackLoginReason = LocManager.GetInstance().GetText(enLanguage.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);
                        CStateMachine.ChangeState("CStateLogin", false);
                    }
                }
                else
                {
                    connectTimes += 1;
                    ReConnect();
                }
            }
        }
        //进行心跳检测
        else
        {
            // Example: with the last message at t=50, this fires once realtime passes 55 outside
            // login. It shows the network page unless that page is already on top, then starts
            // reconnecting at once.
            if(lastGetHeartBeatTime > 0 && UnityEngine.Time.realtimeSinceStartup > lastGetHeartBeatTime + CHECK_HEARTBEAT_CD && CStateMachine.GetCurrentState() != "CStateLogin")
            {
                if (UGUITools.GetTopStackName() != UGUITools.S_NETWORKPAGE)
                {
                    UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
                }
                Debug.Log("lastGetHeartBeatTime" + lastGetHeartBeatTime+":"+UnityEngine.Time.realtimeSinceStartup);
                StartReconnect(true);
            }
            else
            {
                // Heartbeats go out only while Connected, one every SEND_HEARTBEAT_CD seconds.
                if (GetNetStatus() == enConnectStatus.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > lastSendHeartBeatTime + SEND_HEARTBEAT_CD)
                {
                    lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
                    SendHeartBeat();
                }
            }            
        }
    }

    public static enConnectStatus GetNetStatus()
    {
        return mConnectStatus;
    }

    //发送网络消息给服务端
    public static void Send(string msg,bool bUseByte = false)
    {
        // Exceptions from the socket layer are logged and swallowed, so callers get no failure
        // signal; a recorded socket error is reported through WebSocketImp's error event instead.
        Debug.Log("Send : " + (msg == null ? 0 : msg.Length) + " chars");
        try
        {
            if (bUseByte)
            {
                // Byte mode uses Encoding.Default, so the bytes sent depend on the platform's
                // default encoding.
                byte[] sendMessageStringByte = Encoding.Default.GetBytes(msg);
                WebSocketImp.SendByte(sendMessageStringByte);
            }
            else
            {
                WebSocketImp.SendString(msg);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("Send Fail|" + ex);
        }
    }

    /// <summary>
    /// One handler per command: a second registration replaces the first instead of combining with
    /// it.
    /// </summary>
    public static void AddListerner(ClientProto.command cmdID, JsonMessageDelegate callback)
    {
        if (mJsonMessageDelegateMap != null && callback != null)
        {
            mJsonMessageDelegateMap[cmdID] = callback;
        }
    }

    public static void RemoveListerner(ClientProto.command cmdID, JsonMessageDelegate callback)
    {
        if (mJsonMessageDelegateMap != null && callback != null)
        {
            // Stores null for the command whichever callback is passed; ProcessMessage treats a
            // null entry as no handler.
            mJsonMessageDelegateMap[cmdID] = null;
        }
    }

    /// <summary>
    /// Creates the per-game table on first use; a new handler for the same game and subcommand
    /// replaces the old one.
    /// </summary>
    public static void AddGSListerner(string gameId, int cmdID, JsonMessageDelegate callback)
    {
        if (mJsonMessageDelegateMapGS != null && callback != null)
        {
            if (!mJsonMessageDelegateMapGS.ContainsKey(gameId))
            {
                mJsonMessageDelegateMapGS[gameId] = new Dictionary<int, JsonMessageDelegate>();
            }
            mJsonMessageDelegateMapGS[gameId][cmdID] = callback;
        }
    }

    public static void RemoveGSListerner(string gameId, int cmdID, JsonMessageDelegate callback)
    {
        if (mJsonMessageDelegateMapGS != null && callback != null)
        {
            if (mJsonMessageDelegateMapGS.ContainsKey(gameId))
            {
                // Stores null instead of removing the key, so the lookup in ProcessMessage finds
                // null and runs no handler.
                mJsonMessageDelegateMapGS[gameId][cmdID] = null;
            }
        }
    }

    /// <summary>
    /// SendHeartBeat uses this only when none of its listed game roots exists. With several
    /// functions registered, invoking the delegate returns the value of the last one added.
    /// </summary>
    static Func<int> onSendHeartLogicSeq;
    public static void RegistLogicSeq(Func<int> logicSeq)
    {
        onSendHeartLogicSeq += logicSeq;
    }

    public static void UnRegistLogicSeq(Func<int> logicSeq)
    {
        onSendHeartLogicSeq -= logicSeq;
    }

    static WebSocketImp.OnConnectResult connectResultHandler = null;
    static WebSocketImp.OnError errorHandler = null;
    static WebSocketImp.OnReceiveByte receiveByteHandler = null;
    static WebSocketImp.OnReceiveString receiveStringHandler = null;

    #region Callback
    // 收到字节网络消息
    static void OnWebSocketRcvByteMsg(byte[] buffer)
    {
    }

    // 收到字符网络消息
    static void OnWebSocketRcvStringMsg(string strMsg)
    {
        // Dropped messages do not refresh lastGetHeartBeatTime, so the heartbeat timeout in
        // UpdateNetwork can still fire while dropping.
        if (isNotReciveData)
        {
            return;
        }
        // Any string message, heartbeat replies included, counts as proof that the link is alive.
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
        if (strMsg != null && strMsg.Length > 0)
        {
            ProcessMessage(strMsg);
        }
        else
        {
            Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
        }
    }
    static bool ProcessMessage(string strMsg)
    {
        // Reads cmd as a string and parses it, so a missing or non-numeric cmd makes int.Parse
        // throw; nothing here catches that. The method always returns true.
        JSONNode jsonNode = JSONNode.Parse_11_Game40(strMsg);
        if (jsonNode != null)
        {
            Debug.Log("jsonNode : "+DateTime.Now.Second+":"+DateTime.Now.Millisecond +":"+strMsg);
            int iCmd = int.Parse((string)jsonNode["cmd"]);
            JsonMessageDelegate handler = null;
			// GS-center messages are looked up by gameid and subcmd, heartbeat replies reach no
			// handler, and every other command is looked up by cmd alone.
			if (iCmd == (int)command.CMD_GP_GSCENTER)
			{
				int gsSubCmnd = int.Parse((string)jsonNode["subcmd"]);
				string gameid = jsonNode["gameid"].Value;
				if (mJsonMessageDelegateMapGS != null && mJsonMessageDelegateMapGS.ContainsKey(gameid))
				{
					mJsonMessageDelegateMapGS[gameid].TryGetValue(gsSubCmnd, out handler);
				}
			}
			else if(iCmd == (int) command.CMD_HEARTBEAT)
			{
			}
			else
			{
				if(mJsonMessageDelegateMap != null)
				{
					mJsonMessageDelegateMap.TryGetValue((ClientProto.command)iCmd, out handler);
				}
			}
			if (handler != null)
			{

				JsonMessage jsonMsg = new JsonMessage();
				// For GS messages iCmd stays CMD_GP_GSCENTER, so the handler finds the subcommand
				// and body only in strMsg, which it parses itself.
				jsonMsg.iCmd = (ClientProto.command)iCmd;
				jsonMsg.strMsg = strMsg;

				handler(jsonMsg);
			}
        }

        return true;
    }
        
    // 截获异常
    static void OnWebSocketError(string strErrMsg)
    {
        // Raised by WebSocketImp after it has already closed and dropped the socket; at login a
        // localized tip is shown first.
        if(CStateMachine.GetCurrentState() == "CStateLogin")
        {
            GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (go != null)
            {
                UITipsPage script = go.GetComponent<UITipsPage>();
                if (script != null)
                {
                    script.OpenTipsPage(LocManager.GetInstance().GetText(enLanguage.KEY_LOGINPAGE_CONNECT_ERROR), 1.0f);
                }
            }
        }

        if(mCloseEvent != null)
        {
            // Status is set to DisConnected only when mCloseEvent has a listener; otherwise it
            // keeps its previous value.
            mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
            mCloseEvent (strErrMsg);
        } 


    }

    public static void SetGetHeartBeatTimeNow()
    {
        // Restarts the heartbeat timeout window as if a message had just arrived.
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
    }

    // 截获连接
    static void OnWebSocketConnectResult(string strResult)
    {
        // Result handling runs only when mConnectEvent has a listener; otherwise only a login tip
        // is shown and the status stays as Connect left it.
        if (mConnectEvent != null)
        {
            // WebSocketImp passes the socket's error text, so null or empty means success and any
            // text is the failure reason.
            bool bSuccess = (strResult == null) || (strResult.Length == 0);
            if (bSuccess)
            {
                Debug.LogError("bSuccess:" + lastGetHeartBeatTime);
                // Resets the timeout window and the retry counters, so a later drop starts a fresh
                // round of attempts.
                lastGetHeartBeatTime = Time.realtimeSinceStartup;
                nextConnectTime = -1;
                connectTimes = 0;
                mConnectStatus = enConnectStatus.enConnectStatus_Connected;
                if (CStateMachine.GetCurrentState() == "CStateGame" || CStateMachine.GetCurrentState() == "CStateHome")
                {
                    // The reconnect-login request is sent only for a connection made in retry mode
                    // while in the game or home state; retry mode is cleared in every successful
                    // case.
                    if (mIsStartReconnect)
                    {
                        SendReconnectLogin();
                    }

                    if(CStateMachine.GetCurrentState() == "CStateHome")
                    {
                        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
                    }
                }
                mIsStartReconnect = false;
            }
            else
            {
                mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
            }

            mConnectEvent(bSuccess);
        }
        else
        {
            if (CStateMachine.GetCurrentState() == "CStateLogin")
            {
                GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (go != null)
                {
                    UITipsPage script = go.GetComponent<UITipsPage>();
                    if (script != null)
                    {
                        script.OpenTipsPage(LocManager.GetInstance().GetText(enLanguage.KEY_LOGINPAGE_CONNECT_ERROR), 1.0f);
                    }
                }
            }
        }
    }

    public static void SendHeartBeat()
    {
        // logicSeq comes from the first existing game root in the fixed order below, then from
        // registered functions, else -1. At login it is always -1000. isInRoom is 1 only in the
        // game state.
        CS_HEARTBEAT proto = new CS_HEARTBEAT();
        proto.cmd = (int)ClientProto.command.CMD_HEARTBEAT;

        int heartBeatLogicSeq = -1;
        if(CStateMachine.GetCurrentState() == "CStateLogin")
        {
            heartBeatLogicSeq = -1000;
        }
        else if (UIGame4Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame4Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame5Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame5Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame6Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame6Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame7Root.Instance != null)
        {
            heartBeatLogicSeq = UIGame7Root.Instance.LogicSeq;
        }
        else if (UIGame8Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame8Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame9Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame9Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame10Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame10Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame11Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame11Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame12Root.Instance != null)
        {
            heartBeatLogicSeq = UIGame12Root.Instance.LogicSeq;
        }
        else if (UIGame13Root.Instances != null)
        {
            heartBeatLogicSeq = UIGame13Root.Instances.LogicSeq;
        }
        else if (UIGame14Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame14Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame17Root.Instance != null)
        {
            heartBeatLogicSeq = UIGame17Root.Instance.LogicSeq;
        }
        else if (UIGame18Root.Instance != null)
        {
            heartBeatLogicSeq = UIGame18Root.Instance.LogicSeq;
        }
        else if (UIGame19Root.Instance != null)
        {
            heartBeatLogicSeq = UIGame19Root.Instance.LogicSeq;
        }
        else if (UIGame20Root.Instance != null)
        {
            heartBeatLogicSeq = UIGame20Root.Instance.LogicSeq;
        }
        else if (UIGame21Root.Instance != null)
        {
            heartBeatLogicSeq = UIGame21Root.Instance.LogicSeq;
        }
        else if (UIGame25Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame25Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame30Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame30Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame40Root.GetInstance() != null)
        {
            heartBeatLogicSeq = UIGame40Root.GetInstance().GetLogicSeq();
        }
        else if (RootForIxlaRio.GetInstance() != null)
        {
            heartBeatLogicSeq = RootForIxlaRio.GetInstance().GetLogicSeq();
        }
        else if (onSendHeartLogicSeq != null)
        {
            heartBeatLogicSeq = onSendHeartLogicSeq();
        }
        else 
        {
            heartBeatLogicSeq = -1;
        }
        proto.logicSeq = heartBeatLogicSeq;
        proto.isInRoom = CStateMachine.GetCurrentState() == "CStateGame" ? 1:0;

        Debug.LogError("heartBeatLogicSeq:" + proto.logicSeq + UIGame4Root.GetInstance());
        string json = JsonUtility.ToJson(proto);
        Send(json);
    }

    public static void SendRevertGame()
    {
        // Sends a message with only its command set.
        CS_CMD_REVERT_GAME proto = new CS_CMD_REVERT_GAME();
        proto.cmd = (int)ClientProto.command.CMD_REVERT_GAME;

        string json = JsonUtility.ToJson(proto);
        Send(json);
    }

    public static void SendReconnectLogin()
    {
        Debug.LogError("SendReconnectLogin" + Time.realtimeSinceStartup);
        // Carries the account id and token. It sets a 3-second reply deadline that UpdateNetwork
        // enforces, and it resets the heartbeat send time; heartbeats stay paused while the reply
        // is awaited.
        CS_CMD_RECONNECT_LOGIN proto = new CS_CMD_RECONNECT_LOGIN();
        proto.cmd = (int)ClientProto.command.CMD_RECONNECT_LOGIN;
        proto.body = new CS_CMD_RECONNECT_LOGIN_body();
        proto.body.gameid = "4";
        proto.body.playerId = LoginManager.GetInstance().GetAccountBaseInfo().id;
        proto.body.token = LoginManager.GetInstance().GetAccountBaseInfo().token;

        string json = JsonUtility.ToJson(proto);
        needReconnectBack = true;
        lastSendHeartBeatTime = Time.realtimeSinceStartup;
        reconnectBackTimeOut = UnityEngine.Time.realtimeSinceStartup + 3;
        Send(json);
    }
    #endregion
}


/// <summary>
/// Holds at most one socket in mWebSocket. Connect replaces it, and error paths close it and set it
/// to null, which makes RunWebSocket do nothing until the next Connect.
/// </summary>
public static class WebSocketImp
{
    /// <summary>
    /// Set on each Connect; decides whether RunWebSocket reads byte frames or string frames.
    /// </summary>
    private static bool mUseByte;

    static WebSocket mWebSocket = null;
    public delegate void OnConnectResult(string strResult);
    public delegate void OnReceiveByte(byte[] buffer);
    public delegate void OnReceiveString(string strBuffer);
    public delegate void OnError(string strErrMsg);
    // 定义相关事件
    public static event OnConnectResult mConnectEvent = null;
    public static event OnReceiveByte mRecvByteEvent = null;
    public static event OnReceiveString mRecvStringEvent = null;
    public static event OnError mErrorEvent = null;

    /// <summary>
    /// Does not close an existing socket; NetworkManager.ReConnect calls Close first. The outcome
    /// is reported later through mConnectEvent.
    /// </summary>
    public static void Connect(string strUri, bool bUseByte)
    {
        mUseByte = bUseByte;
        mWebSocket = new WebSocket(new Uri(strUri));
        Coroutiner.StartCoroutine(AsyncCoroutine());
    }

    public static void Close()
    {
        if (mWebSocket != null)
            mWebSocket.Close();

        mWebSocket = null;
    }

    static IEnumerator AsyncCoroutine()
    {
        // Keeps the socket this coroutine opened. If Close or another Connect replaced mWebSocket
        // during the wait, a non-empty message is reported, so the listener sees a failure.
        WebSocket orgWebSocket = mWebSocket;
        yield return Coroutiner.StartCoroutine(mWebSocket.Connect());

        if (mWebSocket == null || orgWebSocket != mWebSocket)
        {
			mConnectEvent ("we can not connect");
            yield break;
        }

        // On error the socket is closed and dropped before reporting, so the listener sees
        // mWebSocket already null.
        if (mWebSocket.error != null && mWebSocket.error.Length > 0)
        {
            string strErrMsg = mWebSocket.error;
            mWebSocket.Close();
            mWebSocket = null;

			if (mConnectEvent != null)
            {
                mConnectEvent(strErrMsg);
            }

            yield break;
        }

		if (mConnectEvent != null)
        {
            // At this point the error is null or empty, which NetworkManager reads as success.
            mConnectEvent(mWebSocket.error);
        }



        yield break;
    }

    public static void SendByte(byte[] byteData)
    {
        // Checks the socket's recorded error before sending; on error the socket is discarded and
        // mErrorEvent fires instead of a send. mWebSocket must be non-null here.
        if (mWebSocket.error != null && mWebSocket.error.Length > 0)
        {
            string strErrMsg = mWebSocket.error;
            mWebSocket.Close();
            mWebSocket = null;

            if (mErrorEvent != null)
            {
                mErrorEvent(strErrMsg);
            }
            return;
        }
        mWebSocket.Send(byteData);
    }

    public static void SendString(string strData)
    {
        // Same error check as SendByte: a recorded error discards the socket and raises
        // mErrorEvent instead of sending.
        if (mWebSocket.error != null && mWebSocket.error.Length > 0)
        {
            string strErrMsg = mWebSocket.error;
            mWebSocket.Close();
            mWebSocket = null;

            if (mErrorEvent != null)
            {
                mErrorEvent(strErrMsg);
            }
            return;
        }

        mWebSocket.SendString(strData);
    }

    public static void RunWebSocket()
    {
        // Events are raised synchronously on the caller's thread, inside
        // NetworkManager.UpdateNetwork.
        if (mWebSocket == null)
        {
            return;
        }

        if (mWebSocket.error != null && mWebSocket.error.Length > 0)
        {
            string strErrMsg = mWebSocket.error;
            mWebSocket.Close();
            mWebSocket = null;

            if (mErrorEvent != null)
            {
                mErrorEvent(strErrMsg);
            }
            return;
        }

        // Drains every buffered message, one event each, and returns at the first null read.
        // NetworkManager connects in string mode, and its byte handler does nothing.
        while (true)
        {
            if (mUseByte)
            {
                byte[] recvBuffer = mWebSocket.Recv();
                if (recvBuffer == null)
                {
                    return;
                }

                if (mRecvByteEvent != null)
                {
                    mRecvByteEvent(recvBuffer);
                }
            }
            else
            {
                string strBuffer = mWebSocket.RecvString();
                if (strBuffer == null)
                {
                    return;
                }
                if (mRecvStringEvent != null)
                {
                    mRecvStringEvent(strBuffer);
                }
            }
        }
    }
}
