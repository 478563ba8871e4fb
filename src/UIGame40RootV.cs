/*
 * Drives a lottery room screen that offers a dropdown of bet types, each backed by its own
 * instantiated game item with a GameIDManager. On its first call, UpdateRoomInfo parses the room
 * status JSON from the lobby's room-enter body and builds three index-aligned lists: dropdown
 * options, record (the room type of each option) and allGame (the game items). Every later call
 * only rewrites titles and odds. Update follows the dropdown and swaps the active item, and the
 * key, bet and lucky-number handlers forward input to that item. Incoming bet replies first pass a
 * logic-sequence check, and a gap sends a revert request and drops the message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
using com.CalriTia.StateMachine;
using DG.Tweening;

public class UIGame40RootV : MonoBehaviour {
	public Sprite[] betNums;
	[HideInInspector]
	public enum KeyData {
		down,
		up,
	}
	[HideInInspector]
	public enum BtnData{
		num,
		bet,
	}

	[SerializeField] private GameObject[] AllGame;
	/// <summary>
	/// Same index as options and record; index 0 is always the QUICK BET entry.
	/// </summary>
	private List<GameObject> allGame = new List<GameObject>();

	[Space(10.0f)]
	[Header("Vertical")]
	public GameObject imageMask;

	[HideInInspector]
	public int curGameId = -1; // room

	[HideInInspector]
	public KeyData keyData;

	[HideInInspector]
	public BtnData btnData;

	[SerializeField] private Text myName;
	[SerializeField] private Text myCoin;
	[SerializeField] private Image myHead;
	[SerializeField] private Button btnBack;

	[SerializeField]
	private GameObject keysObj;

	//更新游戏显示
	[SerializeField]
	private GameObject gamePage;

	[SerializeField]
	private Transform gameMiddle;

	[SerializeField]
	private Dropdown dropDown;

	[SerializeField]
	private GameObject imgMask;

	[SerializeField]
	private UILotteryGamePage smallGamePage;

	LotteryProto.SC_SUBS_GAME_STATUS gameStatus = new LotteryProto.SC_SUBS_GAME_STATUS ();   // 游戏房间状态

	[HideInInspector]
	public int curCountryId;    //客户端缓存的国家id, 回复重连需要校验

	private GameObject gameItem;
	private int currentItem;

	[HideInInspector]
	public int speace4D;

	/// <summary>
	/// Room type for each dropdown entry; all special 4D/3D/2D entries store speace4D instead of a
	/// server room type.
	/// </summary>
	private List<int> record = new List<int> ();
	private List<string> options = new List<string> ();

	/// <summary>
	/// Set to -1 after a revert request, so only sequence 0 or 1 is accepted next.
	/// </summary>
	private int mLogicSeq;   // 期数

	[HideInInspector]
	public int mutily;

	//单例
	private static UIGame40RootV _instance;

	public static UIGame40RootV GetInstance(){
		return _instance;
	}

	void Awake(){
		// The static instance is set here, so the instance that awoke most recently is the one
		// GetInstance returns.
		_instance = this;
	}

	void Start () {
		imageMask.GetComponent<Button> ().onClick.AddListener (EndKLucklyAni);
		LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_Lottery;

		//设置特殊4d
		speace4D = PlayerPrefs.GetInt("Special4D");

		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent (GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);

		UpdateRoomInfo();

	}

	private void OnEnable()
	{
		btnBack.GetComponent<Button>().onClick.AddListener(HandleBackRoomEvent);
	}
	private void OnDisable()
	{
		btnBack.GetComponent<Button>().onClick.RemoveListener(HandleBackRoomEvent);
	}

	void Update(){
		if (currentItem != dropDown.value) {//游戏房间发生改变
			// Switching between two special entries still tears down the old item, because they
			// share the speace4D record value.
			if(curGameId != record[dropDown.value] || curGameId == speace4D){//当游戏改变 || 特殊4D
				allGame [currentItem].SetActive (false);
				allGame[currentItem].GetComponent<GameIDManager>().ClearGameData();
				DownKeysData();
			}
			currentItem = dropDown.value;
			curGameId = record [dropDown.value];
			allGame [currentItem].SetActive (true);
		}
	}
	void OnDestroy(){
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate () != null) {
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
		}

		imageMask.GetComponent<Button> ().onClick.RemoveListener (EndKLucklyAni);
	}

	public void UpKeysData(){
		// The guard keeps a second call from restarting the 0.5 s slide; UpKeysData moves the
		// panel to y 40 and DownKeysData to y -195.
		if (keyData != KeyData.up) {
			keyData = KeyData.up;
			keysObj.GetComponent<RectTransform> ().DOAnchorPosY (40f, 0.5f);
			// Item 0 is QUICK BET, which also shows the mask and puts the keys in pay-bet mode.
			if (currentItem == 0) {
				imgMask.gameObject.SetActive (true);
				keysObj.GetComponent<UIGame40Keys> ().ChangePayBetData (true);
			} else {
				keysObj.GetComponent<UIGame40Keys> ().ChangePayBetData(false);
			}
		}
	}

	public void DownKeysData(){
		if (keyData != KeyData.down) {
			keyData = KeyData.down;
			keysObj.GetComponent<RectTransform> ().DOAnchorPosY (-195f, 0.5f);
		}
	}

	//由Keys上的按钮来确定输入内容
	public void CurClickNum(int num){
		// btnData selects whether a key press is sent as a bet number or as a bet amount.
		if (btnData == BtnData.num) {
			allGame [currentItem].GetComponent<GameIDManager> ().ReciveNum (num);
		} else {
			allGame [currentItem].GetComponent<GameIDManager> ().ReciveBet (num);
		}
	}

	//选择具体的投注类型
	public void CurClickItem(int itemId){
		allGame [currentItem].GetComponent<GameIDManager> ().ReciveItemId (itemId);
	}

	public void CurIllegalItem(bool isIlle){
		allGame [currentItem].GetComponent<GameIDManager> ().IllegalItem (isIlle);
	}

	//点击幸运数字显示
	public void LucklyNum(){
		imageMask.gameObject.SetActive (true);
		// The generator is seeded from the first four bytes of a fresh GUID; Next(0, 9) excludes
		// 9, so it yields 0 to 8.
		byte[] bs = Guid.NewGuid ().ToByteArray ();
		int i = BitConverter.ToInt32 (bs, 0);
		System.Random ran = new System.Random (i);
		i = ran.Next (0, 9);
		allGame [currentItem].GetComponent<GameIDManager> ().ReciveLucklyNum (i);
	}

	//确认提交投注
	public void ConfirmBet(){
		Debug.Log ("提交 所有押注");
		allGame [currentItem].GetComponent<GameIDManager> ().SendBitJudgeCorrect ();
	}

	//添加到投注单上
	public void AddToSlip(){
		allGame [currentItem].GetComponent<GameIDManager> ().OnClickAddSlip ();
	}

	//点击 Lucky 图标
	public void ChangeLucklyData(){
		keysObj.GetComponent<UIGame40Keys>().ChangeLucklyData ();
	}

	//幸运数字结束
	void EndKLucklyAni(){
		imageMask.SetActive (false);
		allGame [currentItem].GetComponent<GameIDManager> ().StopLucklyAnima ();
	}

	void LastCount(){
	}

	public int GetLogicSeq()
	{
		return mLogicSeq;
	}

	public void SetGameId(int roomId){
		// Room ids below 3 mean the special 4D entry, with index 1 as the default; the loop then
		// picks the first matching record index. If nothing matches, currentItem keeps its earlier
		// value.
		if(roomId < 3){
			currentItem = 1;
			curGameId = speace4D;
		}else{
			curGameId = roomId;
		}

		for(int index = 0;index < record.Count;index++){
			if(curGameId == record[index]){
				dropDown.value = index;
				currentItem = index;
				break;
			}
		}
		allGame [currentItem].SetActive (true);
		gamePage.SetActive (true);
	}

	//跟新房间信息
	private void UpdateRoomInfo()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if(roomEnterBody != null)
		{

			if(roomEnterBody.isReconnect){
				GameObject tips = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
				if(tips != null)
				{
					UITipsPage TipsPage = tips.GetComponent<UITipsPage>();
					if(TipsPage != null)
					{
						TipsPage.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_REVERT_OVER), 1);
					}
				}
			}

			ClientProto.FixRoomInfo fixRoomInfo = roomEnterBody.roomInfo;
			// Replaces the whole cached status, which the odds and discount lookups below then
			// read.
			gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(fixRoomInfo.fixRoomPrivate); 
			mLogicSeq = gameStatus.logicSeq;
			curCountryId = gameStatus.countryType;
				
			myCoin.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin) ;
			myName.text = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;

			if (allGame.Count == 0) {
				// Type 14 is added before the server's room types, which places QUICK BET at index
				// 0.
				InDropdownWriteGameName (14);      // 增加自动填充
				for (int i = 0; i < gameStatus.roomLists.Length; i++) {
					InDropdownWriteGameName (gameStatus.roomLists [i].roomType);
				}

				InstantceGameItem ();
				// Options and game items are built only once; later calls reuse them.
				dropDown.AddOptions (options);
			}
			for (int i = 0; i < allGame.Count; i++) {
				allGame [i].GetComponent<GameIDManager> ().WriteTitleData (gameStatus.countryType, gameStatus.gameUniqueId, gameStatus.dateStr);
				for (int j = 0; j < gameStatus.roomLists.Length; j++) {
					// Each item receives the odds of its own room type; types 8 to 12 are also
					// written into item 0, so QUICK BET gathers all of them.
					if (allGame [i].GetComponent<GameIDManager> ().curRoomType == gameStatus.roomLists [j].roomType) {
						allGame [i].GetComponent<GameIDManager> ().WriteOddsDisc (gameStatus.roomLists [j]);
						if (gameStatus.roomLists [j].roomType == 10) {
							allGame[0].GetComponent<GameIDManager> ().WriteOddsDisc (gameStatus.roomLists [j]);
						} else if (gameStatus.roomLists [j].roomType == 9  || gameStatus.roomLists [j].roomType == 11 ) {
							allGame[0].GetComponent<GameIDManager> ().WriteOddsDisc (gameStatus.roomLists [j]);
						}else if (gameStatus.roomLists [j].roomType == 8 || gameStatus.roomLists [j].roomType == 12) {
							allGame[0].GetComponent<GameIDManager> ().WriteOddsDisc (gameStatus.roomLists [j]);
						}
						break;
					}
				}
			}
		}
	}

	//请求下注返回业的消息
	void ProvessSendBet(LotteryProto.SC_SUBS_SEND_BET gameMsg){
		// On success the active item's inputs are cleared and the reply is shown on a details
		// page.
		if(gameMsg.isOk){
			allGame [currentItem].GetComponent<GameIDManager> ().ClearGameData ();

			GameObject detailsPage = UGUITools.Push(UGUITools.S_GAME40_SENDBET, GameConfig.GAME_NAME_LOTTERY);
			if(detailsPage != null)
			{
				UILotteryDetailsPage sendBetDetails = detailsPage.GetComponent<UILotteryDetailsPage>();
				if(sendBetDetails != null)
				{
					sendBetDetails.GetSendBetData (gameMsg);
				}
			}
		}else{
			Debug.LogError("当前接收的错误信息为：" + gameMsg.error);
			UIGame40Root.GetInstance ().ShowMessageTips (gameMsg.error);
		}
	}

	//退出房间的请求
	void ProvessLeaveCountry(LotteryProto.SC_SUBS_ROOM_BACKLOBBY gameMsg){
		if(!gameMsg.result)
		{
			Debug.LogError("当前无法退出退出房间" + gameMsg);
		}else
		{
			// Only acts when the player leaving is this account.
			if(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(gameMsg.levelPlayerId) == 0 ){
				// The coin balance is updated only when jetton is above -999999999.
				if(gameMsg.jetton > -999999999){
					LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(gameMsg.jetton);
				}

				if(CStateMachine.GetCurrentState() == "CStateGame")
				{
					CStateMachine.ChangeState("CStateHome", false);
					LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = string.Empty;
					// An empty reason or "0" leaves the message empty; a numeric reason such as
					// "5" is looked up as enLanguage 5, and any other text is used as it is.
					if(!string.IsNullOrEmpty(gameMsg.reason) && gameMsg.reason != "0")
					{
						int wEnLanguage = 0;
						if(Int32.TryParse(gameMsg.reason, out wEnLanguage ))
							LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)wEnLanguage);
						else
							LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = gameMsg.reason;
					}
					Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo + ":");
				}

			}
		}
	}

	private bool ProcessNeedRevertGame(int iLogicSeq) 
	{
		Debug.LogError ("ISEQ:" + iLogicSeq + ":" + mLogicSeq);
		// With a stored value of 10, incoming 10, 11 or 12 is accepted and stored; 9 or 13 resets
		// to -1, delays the next heartbeat by 2 s, requests a revert and returns true so that the
		// caller drops the message.
		if (mLogicSeq == iLogicSeq || mLogicSeq == iLogicSeq - 1 || mLogicSeq == iLogicSeq - 2) 
		{
			
		}else{
			Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
			mLogicSeq = -1;
			NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2.0f);
			NetworkManager.SendRevertGame();
			return true;
		}
		mLogicSeq = iLogicSeq;
		return false;
	}

	public void ShowMessageTips(string content){
		GameObject tips = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
		if(tips != null)
		{
			UITipsPage TipsPage = tips.GetComponent<UITipsPage>();
			if(TipsPage != null)
			{
				TipsPage.OpenTipsPage(content, 1);
			}
		}
	}

	//返回游戏大厅界面
	private void HandleBackRoomEvent()
	{
		allGame[currentItem].SetActive(false);
		allGame[currentItem].GetComponent<GameIDManager>().ClearGameData();
		DownKeysData();
		smallGamePage.gameObject.SetActive (true);
		gamePage.SetActive (false);
	}

	//自动填充游戏下拉选项
	void InDropdownWriteGameName(int a){
		// s stays " " for 0, 1, 2 and any value not listed, and all of these take the special 4D
		// branch.
		string s = " ";
		switch (a) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			s = "COLOK JITU";
			break;
		case 4:
			s = "COLOK BEBAS";
			break;
		case 5:
			s = "COLOK BEBAS 2D";
			break;
		case 6:
			s = "COLOK NAGA";
			break;
		case 7:
			s = "SHIO";
			break;
		case 8:
			s = "TENGAH TEPI";
			break;
		case 9:
			s = "DASAR";
			break;
		case 10:
			s = "50-50";
			break;
		case 11:
			s = "SILANG HOMO";
			break;
		case 12:
			s = "KEMBANG KEMPIS";
			break;
		case 13:
			s = "KOMBINASI";
			break;
		case 14:
			s = "QUICK BET";
			break;
		}
		if (s == " "||a == 1 && a == 2) {
			// With speace4D equal to 1 or 2, the branch adds three entries, "4D/3D/2D" plus two
			// KOMBINASI entries, and each is recorded as speace4D.
			if (options.Contains ("4D/3D/2D")) {
				return;
			}
			if (speace4D == 1) {
				options.Add ("4D/3D/2D");
				record.Add (speace4D);
				Debug.Log ("11111111111");
			} else if (speace4D == 2) {
				options.Add ("4D/3D/2D");
				record.Add (speace4D);
				Debug.Log ("222222222222");
			}
			options.Add ("4D/3D/2D KOMBINASI");
			options.Add ("2D KOMBINASI");
			record.Add (speace4D);
			record.Add (speace4D);



		} else if (s != " ") {
			options.Add (s);
			record.Add (a);
		}
	}

	//初始化游戏item
	void InstantceGameItem(){
		for (int i = 0; i < record.Count; i++) {
			// Special entries (record of 2 or less) pick their prefab by list position minus one;
			// the others use the room type as the AllGame index, so type 7 uses AllGame[7].
			if (record [i] <= 2) {
				gameItem = Instantiate (AllGame [i-1], gameMiddle);
			} else {
				gameItem = Instantiate (AllGame [record [i]], gameMiddle);
			}
			gameItem.GetComponent<RectTransform> ().localPosition = new Vector2 (-1.5f,-45f);
			gameItem.transform.localScale = new Vector3 (1f, 1f, 1f);
			allGame.Add (gameItem);
			// Items start hidden, and only the selected one is activated later.
			gameItem.SetActive (false);
			if (gameItem.GetComponent<GameIDManager> () != null) {
				gameItem.GetComponent<GameIDManager> ().WriteGameType (record [i]);
			}
		}
	}

	/// <summary>
	/// 基础小计算
	/// </summary>
	public double  WriteCurGameDisc(int betType,int curbet,int odds = 1){
		// A non-positive bet type or amount returns 0 without reading any room.
		if (betType <= 0 || curbet <= 0) {
			Debug.Log ("钱数或者类型不正确");
			return 0f;
		}
		double ff = 0f;

		for (int i = 0; i < gameStatus.roomLists.Length; i++) {
			if (curGameId == gameStatus.roomLists[i].roomType) {
				if (odds < 0) {
					// disc_normal is in units of 1/10000: with positive odds, a bet of 100 and
					// disc 500 give 100 * 0.05 = 5. The loop does not break, so a later room of
					// the same type overrides earlier ones.
					ff = (curbet * odds + curbet) * (gameStatus.roomLists [i].disc.disc_normal / 10000f);
				} else {
					ff = curbet * (gameStatus.roomLists [i].disc.disc_normal / 10000f);
				}
			}
		}

		return ff;
	}

	/// <summary>
	/// disc is scaled by 10000. With positive odds the result is curbet - curbet * disc / 10000,
	/// so curbet 100 with disc 0 gives 100.
	/// </summary>
	public double  WriteCurGameSubtotal(int curbet,int odds,int disc){
		if (curbet <= 0) {
			return 0f;
		}
		double ff = 0f;

		if (odds < 0) {
			// With negative odds the base is curbet * odds + curbet: a bet of 100 at odds -2 with
			// disc 500 gives -100 - (-5) = -95.
			ff = curbet * odds + curbet - (curbet * odds + curbet) * (disc / 10000f);
		} else {
			ff = curbet - curbet * (disc / 10000f);
		}

		return ff;
	}

	//获取特定号码的赔率   单球
	public double WriteCurGameSpecialOdds(int betType,string betNums){//string是获取单个号码的特殊赔率
		double ff = 0;

		for (int i = 0; i < gameStatus.roomLists.Length; i++) {
			if (curGameId == gameStatus.roomLists[i].roomType) {
				for (int j = 0; j < gameStatus.roomLists[i].specailOdds.Length; j++) {
					if (betType == gameStatus.roomLists [i].specailOdds [j].betType) {
						for (int k = 0; k < gameStatus.roomLists [i].specailOdds [j].detail.Length;k++){
							if (betNums == gameStatus.roomLists [i].specailOdds [j].detail [k].specalNum) {
								// Special odds are also stored in units of 1/10000; the result
								// stays 0 when the room, bet type or number is not found.
								ff = gameStatus.roomLists [i].specailOdds [j].detail [k].odds / 10000f;
								break;
							}
						}
						break;
					}
				}
				break;
			}
		}
		return ff;
	}

	//获取普通的赔率
	public roomOdds WriteCurGameOrdinaryOdds(int betType){
		// If no room or bet type matches, a new empty roomOdds is returned.
		roomOdds odds = new roomOdds ();
		for (int i = 0; i < gameStatus.roomLists.Length; i++) {
			if (curGameId == gameStatus.roomLists[i].roomType) {
				for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++) {
					if (betType == gameStatus.roomLists [i].odds [j].betType) {
						odds = gameStatus.roomLists [i].odds [j];
						break;
					}
				}
				break;
			}
		}
		return odds;
	}

	// 发送游戏消息
	void SendBet(){
		// The request body is a default CS_SUBS_SEND_BET, sent under game id "40" after the
		// network page is pushed.
		CS_SUBS_SEND_BET sendBetrec  = new CS_SUBS_SEND_BET ();
		string jsonbody = JsonUtility.ToJson (sendBetrec);

		UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, jsonbody);    
	}

	#region GlobalEventNotify ~

	void HandleUpdateRoomDataEvent(int iEventID, object args)
	{
		UpdateRoomInfo();
	}

  

	//NOTE: 断线重连
	void HandleRoomRevertEvent(int iEventId, object args)
	{
		ClientProto.SC_CMD_ROOM_ENTER_body tmpRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
		if(tmpRoomEnterBody == null)
		{
			return;
		}

		ClientProto.FixRoomInfo  fixRoomInfo = tmpRoomEnterBody.roomInfo;
		gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(fixRoomInfo.fixRoomPrivate) ; 
		// A reconnect with a nonzero sequence equal to the cached one skips the refresh; anything
		// else rebuilds from the new status.
		if(tmpRoomEnterBody.isReconnect && gameStatus.logicSeq != 0 && gameStatus.logicSeq == mLogicSeq)
		{
			return;
		}

		Debug.Log ("断线重连+++++++++++++");
		UpdateRoomInfo();
	}

	void HandleGameMessageEvent(int iEventID, object args)
	{
		Game40_EventArgs_GameMsg m = (Game40_EventArgs_GameMsg)args;
		bool bDiscardMsg = false;

		Debug.Log ("显示当前的CMD" + m.iCmd);
		// The first pass only checks the sequence for command 1; command 12 skips the check and
		// goes straight to the dispatch below.
		switch (m.iCmd) {
		case 1:
			bDiscardMsg = ProcessNeedRevertGame (m.mSendBet.logicSeq);
			break;
		case 12:
			break;
		}
		if (true == bDiscardMsg) {
			return;
		}  
		switch (m.iCmd) {
		case 1:
			ProvessSendBet (m.mSendBet);
			break;
		case 12:
			ProvessLeaveCountry (m.mBackLobby);
			break;
		}
	}
	#endregion

}
