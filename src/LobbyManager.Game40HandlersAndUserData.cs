/*
 * Turns the lottery game's server replies into global events or pages, and holds lobby-wide player
 * and room state plus chat template lookups. Most handlers pop the network waiting page, parse the
 * JsonMessage into a typed reply, and pass it on through GlobalEventNotify under an event id.
 * Transaction detail is the exception: it opens and fills the details page directly. Bet and
 * balance replies are wrapped in a game message whose body.privatedata is itself JSON, so they are
 * parsed twice and tagged with an iCmd for the shared EVENT_CMD_GAME_MSG listener. Init must run
 * first, because it loads the chat tables into the dictionaries that the lookup methods read.
 */
using System.Collections.Generic;
using FenbeNex;
using UnityEngine;

public partial class LobbyManager : LMMonoSingleton<LobbyManager> {

    //处理从服务器获取的 下注 押大小 事件
    private void HandSendBetEvent_Game40(JsonMessage jsonMsg)
    {
        // A null message is dropped without raising any event. Unlike the other handlers, this one
        // does not pop the network page.
        if (jsonMsg != null)
        {
            Debug.Log("接收押注返回");

            ClientProto.SC_CMD_GAME_MESSAGE mGameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Second parse: privatedata carries the bet reply as a JSON string inside the outer
            // game message.
            LotteryProto.SC_SUBS_SEND_BET mSendBet = JsonUtility.FromJson<LotteryProto.SC_SUBS_SEND_BET>(mGameMessage.body.privatedata);

            Game40_EventArgs_GameMsg mEvent = new Game40_EventArgs_GameMsg();
            // Listeners of EVENT_CMD_GAME_MSG use iCmd to know which field is filled: 1 means
            // mSendBet, and the balance handler uses 14 for mRefreshCoin.
            mEvent.iCmd = 1;
            mEvent.mSendBet = mSendBet;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mEvent);
        }
    }

    //处理从服务器获取的 查询下注历史
    private void HandQueryHistoryEvent_Game40(JsonMessage jsonMsg) {

        // Popping happens before the null check, so the waiting page closes even when no reply was
        // parsed.
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if (jsonMsg!=null) {

            ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY mQueryHistroy = jsonMsg.Parse<ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY>();
            if (mQueryHistroy != null) {

                EventArgs_GameHistoryLottery args = new EventArgs_GameHistoryLottery();
                args.historyList = new List<ClientProto.oneMoveListHistory_Lottery>();
                args.historyList.Clear();
                args.countryType = mQueryHistroy.countryType;
                args.error = mQueryHistroy.error;
                args.isBetList = mQueryHistroy.isBetList;
                args.isOK = mQueryHistroy.isOK;

                // betList is copied element by element into the new list. An empty array gives an
                // empty historyList, and the event is still sent.
                for (int i = 0; i < mQueryHistroy.betList.Length; i++)
                    args.historyList.Add(mQueryHistroy.betList[i]);

                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, args);
            }

        }


    }

    //处理从服务器获取的 查询查数
    private void HandQueryNumbersEvent_Game40(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if (jsonMsg != null)
        {

            ClientProto.SC_WIN_NUMBER_LOTTERY mQueryHistroy = jsonMsg.Parse<ClientProto.SC_WIN_NUMBER_LOTTERY>();
            if (mQueryHistroy != null)
            {
                // The parsed reply object itself is the event argument, with no wrapper.
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_LOTTERY_WINNER_GAME40, mQueryHistroy);
            }

        }
    }

    //处理从服务器获取的 查询查数详情
    private void HandQueryNumbersDetailsEvent_Game40(JsonMessage jsonMsg)
    {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if (jsonMsg != null)
        {

            ClientProto.SC_WIN_WINNER_LOTTERY mQueryHistroy = jsonMsg.Parse<ClientProto.SC_WIN_WINNER_LOTTERY>();
            if (mQueryHistroy != null)
            {
                GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_LOTTERY_WINNERPEOP_GAME40, mQueryHistroy);
            }

        }
    }


    //处理从服务器获取的 交易明细
    private void HandQueryTransationEvent_Game40(JsonMessage jsonMsg)
    {

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        if (jsonMsg != null)
        {

            ClientProto.SC_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL mTransation = jsonMsg.Parse<ClientProto.SC_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL>();
            if (mTransation != null)
            {

                // This reply skips GlobalEventNotify and pushes the details page itself under the
                // lottery game name.
                GameObject mLightObj = UGUITools.Push(UGUITools.S_GAME40_SENDBET, GameConfig.GAME_NAME_LOTTERY);
                if (mLightObj != null)
                {
                    UILotteryDetailsPage mUIDetailsPage = mLightObj.GetComponent<UILotteryDetailsPage>();
                    if (mUIDetailsPage != null)
                    {
                        // Only the first bet entry is shown. With an empty betList, the page stays
                        // pushed but is never filled.
                        if (mTransation.betList.Length > 0)
                        {
                            mUIDetailsPage.GetTranscationItemData(mTransation.betList[0], false,mTransation.isGameFinish);
                        }
                    }
                }

            }
        }

    }


    //处理从服务器获取的 刷新金钱事件
    private void HandRefreshMoneyEvent_Game40(JsonMessage jsonMsg)
    {

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);

        Debug.Log("接收钱数刷新的消息");
        if (jsonMsg != null)
        {

            ClientProto.SC_CMD_GAME_MESSAGE mGameMessage = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            LotteryProto.SC_SUBS_REFRESH_BALANCE mRefreshCoin = JsonUtility.FromJson<LotteryProto.SC_SUBS_REFRESH_BALANCE>(mGameMessage.body.privatedata);

            Game40_EventArgs_GameMsg mEvent = new Game40_EventArgs_GameMsg();
            // 14 marks a balance refresh for the shared game-message listener, as opposed to 1 for
            // a bet.
            mEvent.iCmd = 14;
            mEvent.mRefreshCoin = mRefreshCoin;
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, mEvent);
        }
    }
    /// <summary>
    ///  玩家具体坐位号
    /// </summary>
    public int mChairId {
        get {
            return this._mChairID;
        }
        set {
            this._mChairID = value;
        }
    }

    /// <summary>
    ///  快速加入
    /// </summary>
    public ClientProto.SC_CMD_QUICKSEAT_INFO_body mQuickSeatInfo {
        get {
            return this._mQuickSeatInfo;
        }
        set {
            this._mQuickSeatInfo = value;
        }
    }

    /// <summary>
    /// 快速加入 GameID
    /// </summary>
    public string mQuickSeatGameId {
        get {
            return this._mQuickSeatGameId;
        }
        set {
            this._mQuickSeatGameId = value;
        }
    }

    public ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody {
        get {
            return this.mRoomEnterBody;
        }
        set {
            this.mRoomEnterBody = value;
        }
    }

    /// <summary>
    /// 离开游戏回到大厅 显示的类型
    /// </summary>
    public string mBackLobbyInfo {
        get {
            return this._mBackLobbyInfo;
        }
        set {
            this._mBackLobbyInfo = value;
        }
    }

    /// <summary>
    /// 每局逻辑ID
    /// </summary>
    public int mLogicSeq {
        get {
            return this._mLogicSeq;
        }
        set {
            this._mLogicSeq = value;
        }
    }

    /// <summary>
    /// 重连房间ID
    /// </summary>
    internal string PlayerMustInRoomId {
        // Read-only from outside. In this file, only Reset and OnDestroy write it, and both set it
        // to null.
        get {
            return _sPlayerMustInRoomId;
        }
    }

    /// <summary>
    /// 当前语言Id
    /// </summary>
    public int LanguageId { get => languageId; set => languageId = value; }

    /// <summary>
    /// Reset empties this queue.
    /// </summary>
    public Queue<string> msgQueue { get => mMsgQueue; set => mMsgQueue = value; }

    public void Init()
    {
        // Reset runs before listeners and tables, so state left from an earlier session is cleared
        // first.
        Reset();
        AddListerner();
        InitUserData();
    }

    public void Reset() {
        // Only the queue, password, room enter body and reconnect room id are cleared. Chair id,
        // quick seat data, logic seq and the chat dictionaries keep their values.
        mMsgQueue.Clear();
        mPWD = null;
        mRoomEnterBody = null;
        _sPlayerMustInRoomId = null;
    }
    /// <summary>
    /// 加载数据表
    /// </summary>
    private void InitUserData()
    {
        
        GameRes.GetInstance().LoadData<ChatCommon, ChatCommonItem>("ChatCommon", false, false);
        GameRes.GetInstance().LoadData<ChatEmoj, ChatEmojItem>("ChatEmoj", false, false);

        List<FenbeNex.ChatCommonItem> chatCommonList = GameRes.GetInstance().GetData<FenbeNex.ChatCommonItem>();
        if(chatCommonList != null)
        {
            for(int i=0; i<chatCommonList.Count; i++)
            {
                // Indexer assignment means a duplicate mID overwrites the earlier row instead of
                // throwing.
                mChatCommonDic[chatCommonList[i].mID] = chatCommonList[i];
            }
        }

        List<FenbeNex.ChatEmojItem> chatEmoList = GameRes.GetInstance().GetData<FenbeNex.ChatEmojItem>();
        if(chatEmoList != null)
        {
            for(int i=0; i<chatEmoList.Count; i++)
            {
                // Same keying as the common table: the last row with a given mID wins.
                mChatEmojDic[chatEmoList[i].mID] = chatEmoList[i];
            }
        }
    }

    /// <summary>
    /// 获取房主的实际位号
    /// </summary>
    public int GetMasterChairIDReal()
    {
        // Looks up the local account in the room member list by id and returns its chair. The
        // result is -1 when the list is null or the account is not in it.
        ClientProto.AccountBaseInfo baseinfo = LoginManager.GetInstance().GetAccountBaseInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterbody = LobbyManager.GetInstance().roomEnterBody;

        ClientProto.RoomMember[] roomMembers = roomEnterbody.memberlist;
        int masterChairID = -1;
        if (roomMembers != null)
        {
            for (int i = 0; i < roomMembers.Length; i++)
            {
                ClientProto.RoomMember member = roomMembers[i];
                if (member.id.Equals(baseinfo.id))
                {
                    masterChairID = member.chair;
                    break;
                }
            }
        }

        return masterChairID;
    }

    /// <summary>
    /// 获取庄家逻辑ID UI需要
    /// </summary>
    public int GetMasterChair() {

        ClientProto.AccountBaseInfo baseinfo = LoginManager.GetInstance().GetAccountBaseInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterbody = LobbyManager.GetInstance().roomEnterBody;

        // A stored chair outside the room's range is reset to 0. For example, with maxmember 4, a
        // stored mChairId of 4 becomes 0.
        if (mChairId >= roomEnterbody.roomInfo.maxmember) {
            mChairId = 0;
        }

        ClientProto.RoomMember[] roomMembers = roomEnterbody.memberlist;
        int masterChairID = -1;
        if (roomMembers != null) {
            for (int i = 0; i < roomMembers.Length; i++) {
                ClientProto.RoomMember member = roomMembers[i];
                if (member.id.Equals(baseinfo.id)) {
                    masterChairID = member.chair;
                    break;
                }
            }
        }

        // If the account is missing from the member list but a positive chair is cached, the
        // cached chair is kept. Otherwise the found chair, or 0 when none was found, becomes
        // mChairId. Traces: not found with mChairId 2 returns 2; found at chair 3 sets and returns
        // 3; not found with mChairId 0 returns 0.
        if (mChairId > 0 && masterChairID < 0) {
            masterChairID = mChairId;
        }
        else {
            if (masterChairID < 0) {
                masterChairID = 0;
            }
            mChairId = masterChairID;
        }

        return masterChairID;
    }

    /// <summary>
    /// 获取玩家所有的表情模板
    /// </summary>
    public List<FenbeNex.ChatCommonItem> GetAllChatCommonList(string strGameID)
    {
        List<FenbeNex.ChatCommonItem> commonList = new List<ChatCommonItem>();
        // int.Parse throws FormatException for a non-numeric game id string.
        int gameID = int.Parse(strGameID);

        // A linear scan over every loaded template. The result order follows the dictionary's
        // enumeration order.
        foreach(KeyValuePair<int,FenbeNex.ChatCommonItem> item in mChatCommonDic)
        {
            if(item.Value.mGameID == gameID)
            {
                commonList.Add(item.Value);
            }
        }

        return commonList;
    }

    /// <summary>
    /// 获取特定模板ID的表情
    /// </summary>
    public FenbeNex.ChatCommonItem GetChatCommonItem(int id)
    {
        // An unknown id returns null rather than throwing, so callers must check the result.
        if (mChatCommonDic.ContainsKey(id))
        {
            return mChatCommonDic[id];
        }

        return null;
    }
    
    /// <summary>
    /// 获取玩家所有快捷表情
    /// </summary>
    public List<FenbeNex.ChatEmojItem> GetAllChatEmojList(string strGameID)
    {
        List<FenbeNex.ChatEmojItem> emojList = new List<ChatEmojItem>();
        // Same parsing rule as GetAllChatCommonList: a non-numeric id string throws.
        int gameID = int.Parse(strGameID);

        foreach (KeyValuePair<int, FenbeNex.ChatEmojItem> item in mChatEmojDic)
        {
            if (item.Value.mGameID == gameID)
            {
                emojList.Add(item.Value);
            }
        }

        return emojList;
    }

    /// <summary>
    /// 获取特定ID的快捷表情
    /// </summary>
    public FenbeNex.ChatEmojItem GetChatEmojItem(int id)
    {
        // An unknown id returns null.
        if (mChatEmojDic.ContainsKey(id))
        {
            return mChatEmojDic[id];
        }

        return null;
    }

    /// <summary>
    /// Unity calls this when the singleton object is destroyed. It clears the reconnect room id and
    /// removes the listeners that Init added.
    /// </summary>
    void OnDestroy() {
        _sPlayerMustInRoomId = null;
        RemoveListerner();
    }

}
