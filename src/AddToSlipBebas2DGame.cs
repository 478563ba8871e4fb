/*
 * Drives a two-digit bet entry panel where the player selects either digit button or the amount
 * button, and the shared keypad on UIGame40Root feeds keys in through ReciveNum and ReciveBet.
 * Entry state lives in numBet, curBet, index and curBtn, and WriteTypeText and WirteOddsDisc turn
 * it into type, odds and discount text and toggle the add-slip control. OnClickAddSlip checks the
 * amount against the room limits, appends to bets and fills the first hidden slip row, while
 * DeleteItem rebuilds the rows from bets. WriteOddsDisc must receive room data before adding,
 * because the multiple and limits come from it. SendBitJudgeCorrect sends the whole bets list as
 * JSON.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
using ClientProto;

public class AddToSlipBebas2DGame : GameIDManager {

	/// <summary>
	/// Slip rows whose array position is their id, which DeleteItem uses as an index into bets; a
	/// hidden row counts as free.
	/// </summary>
	[SerializeField] private GameObject[] objSlip;
	[SerializeField] private Button[] numsBtn;
	[SerializeField] private Button payBet;
	[SerializeField] private Text txtType;
	[SerializeField] private Text[] odds;
	[SerializeField] private Text disc;
	[SerializeField] private Text txtMultiple;
    [SerializeField] private Text txtMultiple1;
    [SerializeField] private GameObject lastAmountAni;
	//按钮遮罩
	[SerializeField] private Button mask;
	//显示投注详情
	[SerializeField] private GameObject allJetton;

	/// <summary>
	/// curBtn is the button receiving keypad input (null when none), and index is the selected
	/// digit slot (0 or 1, or -1 when none).
	/// </summary>
	private GameObject curBtn = null;
	private int index = -1;
	/// <summary>
	/// -1 marks an empty digit.
	/// </summary>
	private int[] numBet = new int[] {-1, -1};
	/// <summary>
	/// Typed amount kept as text, at most four characters.
	/// </summary>
	private string curBet = string.Empty;

	/// <summary>
	/// Set to -1 or 301 by WriteTypeText and to -1 by ClearWriteData; only a positive value enables
	/// odds and the add-slip control.
	/// </summary>
	private int numType = 0;
	private string betNum = string.Empty;
	private float curDisNum = 0;
	private int multiple = 0;
	private int minCoin;
	private int maxCoin;

	List<oneBet> bets = new List<oneBet>();
	roomDisc discT = new roomDisc ();
	oneRoom roomDatas = new oneRoom ();
	List<roomOdds> oddsT = new List<roomOdds>();

	void Start() {

		ClearGameData ();
	}
	
	void Update () {
		
	}

	void OnEnable() {

		for (int i = 0; i < numsBtn.Length; i++) {
			// Copying i gives each lambda its own index; capturing i directly would hand every
			// button the final loop value.
			int id = i;
			numsBtn [i].onClick.AddListener (() => {
 ClickNumBtn(numsBtn[id].transform, id);
             });
		}

		//按下和松开一定不能删
		payBet.onClick.AddListener (() => {
 ClickBetBtn(payBet.transform);
         });

		for (int i = 0; i < objSlip.Length; i++) {
			
			objSlip [i].GetComponent<GameSlipItem> ().WriteItemId (i);
			// DeleteItem is subscribed here and unsubscribed in OnDisable so that re-enabling does
			// not register it twice.
			objSlip [i].GetComponent<GameSlipItem> ().DClear += DeleteItem;
		}

		mask.onClick.AddListener (OnClickMask);
	}

	void OnDisable() {

		for (int i = 0; i < numsBtn.Length; i++) {
			numsBtn [i].onClick.RemoveAllListeners ();
		}

		payBet.onClick.RemoveAllListeners ();

		for (int i = 0; i < objSlip.Length; i++) {

			objSlip [i].GetComponent<GameSlipItem> ().DClear -= DeleteItem;
		}

		mask.onClick.RemoveListener (OnClickMask);
	}

	public override void WriteGameType (int type) {

		base.WriteGameType (type);
	}

	/// <summary>
	/// ButtonData runs before index and curBtn are overwritten because it restores the previous
	/// button using the old values.
	/// </summary>
	private void ClickNumBtn(Transform obj, int j) {
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;

		ButtonData (obj);

		index = j;
		curBtn = obj.gameObject;

		//数字
		if (numBet [j] != -1) {
			
			obj.Find ("TextS").gameObject.SetActive (false);
			obj.Find ("TextNum").gameObject.SetActive (true);
		} else {
			
			// Started by name so every StopCoroutine("LoopFlash") call can stop it.
			StartCoroutine ("LoopFlash");
			obj.Find ("TextNum").gameObject.SetActive (false);
		}
	}

	private void ClickBetBtn(Transform obj) {
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
		ButtonData (obj);

		curBtn = obj.gameObject;

		if (curBet != string.Empty) {
			
			obj.Find ("TextS").gameObject.SetActive (false);
			obj.Find ("TextNum").gameObject.SetActive (true);
		} else {
			
			StartCoroutine ("LoopFlash");
			obj.Find ("TextNum").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Stops any flash, refreshes keypad and last-amount state, highlights the clicked button, then
	/// resets the previously selected button according to whether it already holds a value.
	/// </summary>
	private void ButtonData(Transform obj) {

		StopCoroutine ("LoopFlash");

		UIGame40Root.GetInstance ().UpKeysData ();

		UIGame40Root.GetInstance ().ChangeLucklyData ();

		//当前按钮进行的内容
		if (bets.Count > 0) {
			
			UIGame40Root.GetInstance ().ChangeLastAmount (true);
		} else {
			
			UIGame40Root.GetInstance ().ChangeLastAmount (false);
		}

		//当前显示对号，点击的按钮背后的亮框有
		obj.Find ("ImageBg").gameObject.SetActive (true);

		obj.Find ("Texth").gameObject.SetActive (false);

		//防止当前点击，点的还是一个按钮
		if (curBtn != obj.gameObject && curBtn != null) {
			
			//上一个按钮需要关闭的内容
			curBtn.transform.Find ("ImageBg").gameObject.SetActive (false);

			if (curBtn.name == "ButtonBet") {
				
				NumBtnOrBetBtn (false);

				Debug.Log ("上一个按钮是钱");
			} else {
				
				NumBtnOrBetBtn (true);

				Debug.Log ("上一个按钮是数字");
			}
		}
	}

	private void NumBtnOrBetBtn(bool isNum) {

		if (isNum) {

			//数字
			if (numBet [index] == -1) {
				
				curBtn.transform.Find ("Texth").gameObject.SetActive (true);
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
			} else {
				
				curBtn.transform.Find ("Texth").gameObject.SetActive (false);
			}

		} else {

			//钱
			if (curBet == string.Empty) {
				
				curBtn.transform.Find ("Texth").gameObject.SetActive (true);
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
			} else {
				
				curBtn.transform.Find ("Texth").gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Stores the digit in the selected slot. A real digit moves focus to the next slot, or from
	/// slot 1 to the amount button; -1 clears the slot and resumes flashing. For example, entering
	/// 3 then 7 gives numBet {3,7} with payBet focused.
	/// </summary>
	public override void ReciveNum(int num) {

		if (curBtn != null) {

			StopCoroutine ("LoopFlash");

			numBet [index] = num;

			if (num != -1) {
				
				curBtn.transform.Find ("TextNum").GetComponent<Text> ().text = num.ToString ();

				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("TextNum").gameObject.SetActive (true);

				if (index == 1) {
					
					ClickBetBtn (payBet.transform);
				} else {
					
					ClickNumBtn (numsBtn [index + 1].transform, index + 1);
				}
			} else {

				curBtn.transform.Find ("TextNum").gameObject.SetActive (false);

				StartCoroutine ("LoopFlash");
			}

			WriteTypeText ();
		}
	}

	/// <summary>
	/// -1 works as backspace; any other key is appended while the text is under four characters,
	/// and a leading zero is rejected. Keys 0,5,0 give "50", then -1 gives "5". curBet changes even
	/// when no button is selected.
	/// </summary>
	public override void ReciveBet(int bet) {

		if (bet == -1) {
			
			if (curBet != string.Empty) {
				
				curBet = curBet.Substring (0, curBet.Length - 1);
			}
		} else if (curBet == string.Empty && bet != 0 && curBet.Length < 4) {
			
			curBet += bet;
		} else if (curBet != string.Empty && curBet.Length < 4) {
			
			curBet += bet;
		}

		if (curBtn != null) {

			StopCoroutine ("LoopFlash");

			if (curBet != string.Empty) {

				WirteOddsDisc (betNum, curBet);

				curBtn.transform.Find ("TextNum").GetComponent<Text> ().text = curBet;

				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("TextNum").gameObject.SetActive (true);
			} else {

				curBtn.transform.Find ("TextNum").gameObject.SetActive (false);

				StartCoroutine ("LoopFlash");

				WirteOddsDisc (betNum, curBet);
			}
		}
	}

	/// <summary>
	/// Sends every entry in bets in one message; the list is not cleared here.
	/// </summary>
	public override void SendBitJudgeCorrect() {

		LMMonoSingleton<SoundManager>.GetInstance ().PlaySound (LMMonoSingleton<LocManager>.GetInstance ().GetSoundName (enSound_BanderADuQ.BANDERADuQ_UICLICK));

		CS_SUBS_SEND_BET subBet = new CS_SUBS_SEND_BET ();

		subBet.betLists = bets.ToArray ();

		string data = JsonUtility.ToJson (subBet);

		UGUITools.Push (UGUITools.S_NETWORKPAGE, false);

		UGUITools.SendGameMessageReq (ClientProto.command.CMD_GAME_MESSAGE, "40", 1, data);
	}

	public override void OnClickMask() {

		Debug.Log ("退出按钮状态");

		UIGame40Root.GetInstance ().DownKeysData();

		//清段
		ClearNumData();
	}

	/// <summary>
	/// Restores the placeholder only if the selected digit or the amount is still empty, then drops
	/// the selection.
	/// </summary>
	private void ClearNumData() {

		if (curBtn != null) {

			StopCoroutine ("LoopFlash");

			curBtn.transform.Find ("ImageBg").gameObject.SetActive (false);

			if (index != -1 && numBet [index] == -1 && curBtn.name != "ButtonBet") {
				
				//关闭数字闪框
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("Texth").gameObject.SetActive (true);
			} else if (curBet == string.Empty && curBtn.name == "ButtonBet"){
				
				//关闭钱闪框
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("Texth").gameObject.SetActive (true);
			}

			index = -1;
			curBtn = null;
		}
	}

	/// <summary>
	/// A bet type exists only when both digits are set. {4,7} gives 301, "2DX" and betNum "47".
	/// {4,-1} or {-1,-1} leave numType at -1, because the N/A check overrides the 0 set above.
	/// </summary>
	private void WriteTypeText() {
		string typeT = "N/A";
		betNum = string.Empty;

		if (numBet [0] == -1 || numBet [1] == -1) {
			
			numType = -1;
		} else {
			
			numType = 301;
			typeT = "2DX";
		}

		if (numBet [0] == -1 && numBet [1] == -1) {

			numType = 0;
		}

		if (typeT == "N/A") {

			numType = -1;
		} else {

			for (int i = 0; i < numBet.Length; i++) {

				if (numBet [i] != -1) {
					
					betNum += numBet [i].ToString ();
				}
			}
		}

		WirteOddsDisc (betNum, curBet);

		txtType.text = typeT;
	}

	/// <summary>
	/// Odds values are scaled by 10000, so 700000 shows as "70x". A nonzero special odd for the
	/// specific number replaces the first line.
	/// </summary>
	private void WirteOddsDisc(string betNum, string myCoin) {

		if (numType>0 && myCoin != string.Empty) {

			roomOdds roomOdd = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(numType, 5);
			roomOdds roomOdd3 = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(302, 5);
			roomOdds roomOdd4 = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(303, 5);

            odds[0].text = "2D " + (roomOdd.odds / 10000f) + "x";
            odds[1].text = "3D " + (roomOdd3.odds / 10000f) + "x";
            odds[2].text = "4D " + (roomOdd4.odds / 10000f) + "x";

            double odd = UIGame40Root.GetInstance().WriteCurGameSpecialOdds(numType, betNum);

			if (odd != 0) {
				WriteAllCoinData.WirteOddsNum (odds[0], (int)(odd * 10000));
			}

			SetTextActive (true);

			disc.text = (discT.disc_normal / 100) + "%";

			UIGame40Root.GetInstance().ChangeAddSlip(true);
		} else {
			
			SetTextActive (false);

			UIGame40Root.GetInstance().ChangeAddSlip(false);
		}

	}

	/// <summary>
	/// Only the first hidden slip is filled. An out-of-range amount returns before the entry is
	/// cleared, so the player can correct it. If no slip is free, nothing is added, but the entry
	/// is still cleared.
	/// </summary>
	public override void OnClickAddSlip () {
		
		Debug.Log ("写入当前的预制体数据");

		for (int i = 0; i < objSlip.Length; i++) {
			if (objSlip [i].gameObject.activeSelf == false) {

				// For example, curBet "50" with multiple 100 checks 5000 against the limits.
				if (long.Parse(curBet) * multiple < minCoin 
					|| long.Parse(curBet) * multiple > maxCoin) {

					string errorTip = "The bet Number must be >= " + 
					minCoin + " and <= " + maxCoin;
					UIGame40Root.GetInstance ().ShowMessageTips (errorTip);
					return;
				}

				bets.Add (UIGame40Root.GetInstance ().CurBetData (roomDatas, betNum, curBet, numType, 0));

				//5是categoryid
				objSlip [i].GetComponent<GameSlipItem> ().WriteAllData (UIGame40Root.GetInstance ().CurBetData (roomDatas, betNum, curBet, numType, 0), 5);
				break;
			}
		}

		UIGame40Root.GetInstance ().DownKeysData ();

		ClearWriteData ();

		UIGame40Root.GetInstance ().WriteAllJetton (allJetton, bets);
	}

	/// <summary>
	/// Animates the selected slot from its current digit (0 when empty) to num. If the two are
	/// equal, the target is bumped so the animation moves: 0 becomes 1, 9 becomes 0, anything else
	/// adds 1. curBtn must be set.
	/// </summary>
	public override void ReciveLucklyNum(int num) {
		
		int tt = 0;

		if (numBet [index] != -1) {
			
			tt = numBet [index];
		}

		if (tt == num) {
			
			if (num == 0) {
				
				num = 1;
			} else if (num == 9) {
				
				num = 0;
			} else {
				
				num++;
			}
		}

		curBtn.transform.Find ("GameObject").GetComponent<CalendarAni> ().StartCalendarAni (tt, num);
	}

	public override void WriteLastAmount() {

		if (bets.Count > 0) {
			
			lastAmountAni.gameObject.SetActive (true);

			// Dividing by the room multiple recovers the amount as it was typed for the last bet.
			long kk = bets [bets.Count - 1].betJetton / roomDatas.multiple;

			int coinT = 0;
			if (curBet != string.Empty) {
				
				// Keeps only the rightmost digits of the typed amount to match kk's digit count.
				// With kk 250 and curBet "1234", coinT is 234.
				if (kk.ToString ().Length >= curBet.Length) {

					coinT = int.Parse (curBet);
				} else {

					coinT = int.Parse (curBet.Remove (0, curBet.Length - kk.ToString ().Length));
				}
			}
				
			// Cleared so the next entry starts empty after the animation.
			curBet = string.Empty;

			lastAmountAni.GetComponent<LastAmountManager> ().StartLastAmountAni (kk.ToString ().Length, coinT, (int)kk);
		}

	}

	public override void StopLucklyAnima() {

		curBtn.transform.Find ("GameObject").GetComponent<CalendarAni> ().StopCalendarAni ();
	}

	public override void StopLastAmount() {

		lastAmountAni.GetComponent<LastAmountManager> ().StopAnimation ();
	}

	/// <summary>
	/// Removes the bet at the slip id, then hides the rows and rewrites the remaining bets in
	/// order, so row positions match bets indices again.
	/// </summary>
	private void DeleteItem(int id) {
		
		if (bets.Count > 0) {
			
			bets.RemoveAt (id);

			for (int i = 0; i < 10; i++) {
				objSlip [i].gameObject.SetActive (false);
			}

			for (int i = 0; i < bets.Count; i++) {
				objSlip [i].GetComponent<GameSlipItem> ().WriteAllData (bets [i], 5);
			}

			UIGame40Root.GetInstance ().WriteAllJetton (allJetton, bets);

		} else {
			
			allJetton.SetActive (false);
		}
	}

	/// <summary>
	/// Each call appends the room's odds to oddsT rather than replacing them.
	/// </summary>
	public override void WriteOddsDisc(oneRoom roomData) {

		roomDatas = roomData;

		multiple = roomData.multiple;

		txtMultiple.text = "(x" + roomData.multiple.ToString () + ")";
        txtMultiple1.text = "(x" + roomData.multiple.ToString() + ")";

        minCoin = roomData.minBet;

		maxCoin = roomData.maxBet;

		discT = roomData.disc;

		for (int i = 0; i < roomData.odds.Length; i++) {
			oddsT.Add (roomData.odds [i]);
		}
	}


	public override void ClearGameData() {

		for (int i = 0; i < objSlip.Length; i++) {
			objSlip [i].gameObject.SetActive (false);
		}

		bets.Clear ();

		ClearWriteData ();
	}

	/// <summary>
	/// Resets entry state and returns every button to its placeholder look.
	/// </summary>
	private void ClearWriteData() {

		StopCoroutine ("LoopFlash");

		betNum = string.Empty;

		curBet = string.Empty;

		numType = -1;

		SetTextActive (false);

		for (int i = 0; i < numsBtn.Length; i++) {

			numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
			numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
			numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
			numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
		}

		numBet = new int[] {-1, -1};

		payBet.transform.Find("Texth").gameObject.SetActive(true);
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);

		allJetton.SetActive (false);

		curBtn = null;

		index = -1;

		UIGame40Root.GetInstance ().ChangeLastAmount (false);

		UIGame40Root.GetInstance ().ChangeAddSlip (false);
	}

	//显示数字
	private void SetTextActive(bool isT) {
		
		txtType.gameObject.SetActive (isT);

		for (int i = 0; i < odds.Length; i++) {
			
			odds [i].gameObject.SetActive (isT);
		}

		disc.gameObject.SetActive (isT);
	}

	//当前按下的文本
	IEnumerator LoopFlash() {

		curBtn.transform.Find ("TextS").gameObject.SetActive (true);

		yield return new WaitForSeconds (0.7f);

		curBtn.transform.Find ("TextS").gameObject.SetActive (false);

		yield return new WaitForSeconds (0.7f);

		StartCoroutine ("LoopFlash");
	}
}
