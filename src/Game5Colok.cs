/*
 * Drives a panel of bet rows for one lottery game mode, where each row is a Game5ColokItem. Keypad
 * input arrives through the overridden GameIDManager callbacks and is forwarded to whichever row
 * ItemId selects. Room data from WriteOddsDisc supplies the multiplier, bet limits, discount and
 * odds tables. Odds lookups and totals read those tables, so for odds to resolve the room data
 * must arrive before any digit is entered. After each digit or bet change, every qualifying row is
 * summed again into the total, discount and subtotal labels. SendBitJudgeCorrect validates rows,
 * collects them, and after a confirm dialog sends them as a JSON game message.
 */
using ClientProto;
using DG.Tweening;
using LotteryProto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game5Colok : GameIDManager
{
	[SerializeField]
	private GameObject[] objItem;

	[SerializeField]
	private Button mask;

	[SerializeField]
	private GameObject contentAll;

	[SerializeField]
	private Text txtMultiple;

	[SerializeField]
	private Transform objAllMoney;

	/// <summary>
	/// Replaced by WriteOddsDisc; the odds and specailOdds tables that ReciveNum searches come from
	/// here.
	/// </summary>
	private oneRoom curRoomList = new oneRoom();

	/// <summary>
	/// Rebuilt by each SendBitJudgeCorrect and read by SendBet once the confirm dialog returns OK.
	/// </summary>
	private List<oneBet> bets = new List<oneBet>();

	private List<int> illegalItem = new List<int>();

	/// <summary>
	/// Inclusive bounds on a row's multiplied bet (CurBetNum), taken from the room's minBet and
	/// maxBet.
	/// </summary>
	private int minCoin;

	private int maxCoin;

	/// <summary>
	/// Index into objItem of the row receiving keypad input; it starts at 0.
	/// </summary>
	private int ItemId;

	private void Start()
	{
		this.InitItemID();
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		this.mask.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickMask));
	}

	private void OnDisable()
	{
		this.mask.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickMask));
	}

	/// <summary>
	/// Numbers each row by its array position and shows "-" in the three totals labels until a bet
	/// is entered.
	/// </summary>
	private void InitItemID()
	{
		for (int i = 0; i < this.objItem.Length; i++)
		{
			this.objItem[i].GetComponent<Game5ColokItem>().WirteItemId(i);
		}
		this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
		this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
		this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
	}

	public override void WriteGameType(int type)
	{
		base.curRoomType = type;
	}

	/// <summary>
	/// Writes the digit into the selected row, then resolves that row's odds from its bet type.
	/// Filled slots are concatenated in order, so slots {-1,4,7,-1} give "47". The base odds for
	/// the type are written first. If a special-odds entry for that type lists this exact digit
	/// string, its odds overwrite them.
	/// </summary>
	public override void ReciveNum(int num)
	{
		this.objItem[this.ItemId].GetComponent<Game5ColokItem>().WirteNumData(num);
		int numType = this.objItem[this.ItemId].GetComponent<Game5ColokItem>().CurNumType();
		int[] nums = this.objItem[this.ItemId].GetComponent<Game5ColokItem>().CurNumsArray();
		string betDigits = string.Empty;
		// Type 0 means no slot is filled, so the row's odds, discount and subtotal go back to
		// placeholders.
		if (numType == 0)
		{
			this.objItem[this.ItemId].GetComponent<Game5ColokItem>().RegestODSData();
		}
		else
		{
			for (int i = 0; i < nums.Length; i++)
			{
				if (nums[i] != -1)
				{
					betDigits += nums[i];
				}
			}
			UnityEngine.Debug.Log("当前的押注数字为: " + betDigits);
			for (int j = 0; j < this.curRoomList.odds.Length; j++)
			{
				if (numType == this.curRoomList.odds[j].betType)
				{
					this.objItem[this.ItemId].GetComponent<Game5ColokItem>().WriteOdds(this.curRoomList.odds[j].odds);
					break;
				}
			}
			// Totals are refreshed here because a new digit changes the row's type, which decides
			// whether WriteDownAllMoney counts the row.
			this.WriteDownAllMoney();
			for (int j = 0; j < this.curRoomList.specailOdds.Length; j++)
			{
				if (this.curRoomList.specailOdds[j].betType != numType)
				{
					continue;
				}
				for (int k = 0; k < this.curRoomList.specailOdds[j].detail.Length; k++)
				{
					if (this.curRoomList.specailOdds[j].detail[k].specalNum == betDigits)
					{
						this.objItem[this.ItemId].GetComponent<Game5ColokItem>().WriteOdds(this.curRoomList.specailOdds[j].detail[k].odds);
						break;
					}
				}
				// Only the first special-odds group whose type matches is searched.
				break;
			}
		}
	}

	public override void ReciveBet(int bet)
	{
		this.objItem[this.ItemId].GetComponent<Game5ColokItem>().WriteBetData(bet);
		this.WriteDownAllMoney();
	}

	/// <summary>
	/// Switching rows clears the previous row's selection before ItemId moves; selecting the same
	/// row again keeps it. For row index 6 or higher, when the Screen preference is 1, the content
	/// scrolls up.
	/// </summary>
	public override void ReciveItemId(int item)
	{
		if (item >= 6 && PlayerPrefs.GetInt("Screen") == 1)
		{
			base.StartCoroutine("InsSrollBar");
		}
		if (this.ItemId != item)
		{
			this.objItem[this.ItemId].GetComponent<Game5ColokItem>().ClearNumData();
			this.ItemId = item;
		}
		UnityEngine.Debug.Log("当前点击的item为" + item);
	}

	private IEnumerator InsSrollBar()
	{
		yield return new WaitForSeconds(0.1f);
		UnityEngine.Debug.Log("111111111111111");
		// After the 0.1 s wait, tweens the content's anchored Y to 435 over 0.2 s.
		this.contentAll.GetComponent<RectTransform>().DOAnchorPosY(435f, 0.2f, false);
		yield break;
	}

	public override void ReciveLucklyNum(int num)
	{
		this.objItem[this.ItemId].GetComponent<Game5ColokItem>().WirteLucklyNum(num);
	}

	/// <summary>
	/// Tapping the mask closes the keypad and deselects the current row's button.
	/// </summary>
	public override void OnClickMask()
	{
		UIGame40Root.GetInstance().DownKeysData();
		this.objItem[this.ItemId].GetComponent<Game5ColokItem>().ClearNumData();
	}

	public override void StopLucklyAnima()
	{
		this.objItem[this.ItemId].GetComponent<Game5ColokItem>().StopLucklyAnima();
	}

	public override void IllegalItem(bool ille)
	{
	}

	/// <summary>
	/// Checks the first ten rows; a row with a bet or a type counts as used. A used row with no
	/// type, or with a multiplied bet outside minCoin..maxCoin, stops the check. In that case a
	/// message names the 1-based row and nothing is sent. If no valid row exists, a dialog asks the
	/// player to check again. Otherwise a confirm dialog calls SendBet on OK.
	/// </summary>
	public override void SendBitJudgeCorrect()
	{
		this.bets.Clear();
		for (int i = 0; i < 10; i++)
		{
			if (this.objItem[i].GetComponent<Game5ColokItem>().CurBetNum() > 0 || this.objItem[i].GetComponent<Game5ColokItem>().CurNumType() > 0)
			{
				if (this.objItem[i].GetComponent<Game5ColokItem>().CurNumType() <= 0)
				{
					string message = "Line " + (i + 1) + " has the wrong type";
					UIGame40Root.GetInstance().ShowMessageTips(message);
					return;
				}
				if (this.objItem[i].GetComponent<Game5ColokItem>().CurBetNum() >= this.minCoin && this.objItem[i].GetComponent<Game5ColokItem>().CurBetNum() <= this.maxCoin)
				{
					this.bets.Add(this.objItem[i].GetComponent<Game5ColokItem>().CurBetData());
				}
				else
				{
					string message = string.Concat(new object[]
					{
						"The bet Number must be >= ",
						this.minCoin,
						" and <= ",
						this.maxCoin,
						"in row",
						i + 1
					});
					UIGame40Root.GetInstance().ShowMessageTips(message);
					return;
				}
			}
		}
		// The message box is pushed before the branch, and both branches open their dialog on it.
		GameObject msgBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
		if (this.bets.Count != 0)
		{
			UnityEngine.Debug.Log("没有不合法的 押注");
			if (msgBoxObj != null)
			{
				UIMessageBoxPage messageBox = msgBoxObj.GetComponent<UIMessageBoxPage>();
				if (messageBox != null)
				{
					messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, delegate(enBoxType x)
					{
						UGUITools.Pop(UGUITools.S_MESSAGEBOX);
						if (x == enBoxType.OK)
						{
							UnityEngine.Debug.Log("向服务器发送 赌注信息");
							this.SendBet();
						}
					});
				}
			}
		}
		else
		{
			string str = ",";
			if (msgBoxObj != null)
			{
				UIMessageBoxPage messageBox = msgBoxObj.GetComponent<UIMessageBoxPage>();
				if (messageBox != null)
				{
					messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail", delegate(enBoxType x)
					{
						if (x == enBoxType.OK)
						{
							UGUITools.Pop(UGUITools.S_MESSAGEBOX);
						}
					});
				}
			}
			UnityEngine.Debug.Log("不合法的押注为：" + str);
		}
	}

	/// <summary>
	/// Resets every row and the totals labels; room data and ItemId are kept.
	/// </summary>
	public override void ClearGameData()
	{
		for (int i = 0; i < this.objItem.Length; i++)
		{
			this.objItem[i].GetComponent<Game5ColokItem>().ResetItemData();
		}
		this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
		this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
		this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
	}

	/// <summary>
	/// Stores the room and pushes its multiplier and discount table into every row, so amounts and
	/// the bet limits all follow this room.
	/// </summary>
	public override void WriteOddsDisc(oneRoom roomData)
	{
		this.curRoomList = roomData;
		this.txtMultiple.text = "(x" + roomData.multiple + ")";
		this.minCoin = roomData.minBet;
		this.maxCoin = roomData.maxBet;
		for (int i = 0; i < this.objItem.Length; i++)
		{
			this.objItem[i].GetComponent<Game5ColokItem>().WriteMultiple(roomData.multiple);
			this.objItem[i].GetComponent<Game5ColokItem>().WriteDisc(this.curRoomList.disc);
		}
	}

	/// <summary>
	/// Shows the network page and sends the collected bets as JSON under game id "40" with the
	/// SUBS_BET sub-command.
	/// </summary>
	private void SendBet()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
		string mess = JsonUtility.ToJson(new CS_SUBS_SEND_BET
		{
			betLists = this.bets.ToArray()
		});
		UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, mess);
	}

	/// <summary>
	/// Sums only rows with both a bet and a type, using amounts that already include the
	/// multiplier. For example, bets of 10 and 5 at multiplier 1000 with disc 500 give a total of
	/// 15000, a discount of 750 and a subtotal of 14250. If no row qualifies, all three labels
	/// revert to "-".
	/// </summary>
	private void WriteDownAllMoney()
	{
		int totalBet = 0;
		long totalDiscount = 0L;
		long totalSubtotal = 0L;
		for (int i = 0; i < this.objItem.Length; i++)
		{
			if (this.objItem[i].GetComponent<Game5ColokItem>().CurBetNum() > 0 && this.objItem[i].GetComponent<Game5ColokItem>().CurNumType() > 0)
			{
				totalBet += this.objItem[i].GetComponent<Game5ColokItem>().CurBetNum();
				totalDiscount += this.objItem[i].GetComponent<Game5ColokItem>().CurDisCount();
				totalSubtotal += this.objItem[i].GetComponent<Game5ColokItem>().CurSubtotal();
			}
		}
		if (totalBet > 0)
		{
			this.objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalBet);
		}
		else
		{
			this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
			this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
			this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
			return;
		}
		this.objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalDiscount);
		this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalSubtotal);
	}
}
