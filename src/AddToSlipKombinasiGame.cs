/*
 * Builds two-part combination bets for the mix2D game type. The player picks options in up to two
 * of the typeObj dropdowns, types a stake digit by digit through ReciveBet, and adds the result as
 * a slip line. RestartDd keeps typeBetOn and typeNum in step with the dropdowns. Once two picks
 * exist, it derives numType and numType2 and masks the other dropdowns. WriteOddsDisc(room)
 * supplies the multiple and the stake limits that OnClickAddSlip checks. Added bets collect in
 * bets, which the active objList slip items mirror, and SendBitJudgeCorrect sends them all as
 * JSON.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AddToSlipKombinasiGame : GameIDManager
{
	[SerializeField]
	private GameObject[] objList;
	[SerializeField]
	private Dropdown[] typeObj;
	[SerializeField]
	private Button payBet;
	[SerializeField]
	private Text txtType;
	[SerializeField]
	private Text[] odds;
	[SerializeField]
	private Text disc;
	[SerializeField]
	private Text txtMultiple;

	[SerializeField]
	private Text txtMultiple1;


	[SerializeField]
	private GameObject lastAmountAni;
	[SerializeField]
	private Button mask;

	[SerializeField]
	private GameObject allJetton;
	private GameObject curBtn;
	/// <summary>
	/// Typed stake kept as a digit string. It is empty when nothing has been entered, and every
	/// check compares it against string.Empty.
	/// </summary>
	private string curBet = string.Empty;
	private int index = -1;
	private int numType;
	private int numType2;
	private int[] numBet = { -1, -1, -1, -1 };
	private string betNum = string.Empty;
	/// <summary>
	/// typeBetOn and typeNum are parallel lists in selection order: typeBetOn[i] is a dropdown
	/// index and typeNum[i] is the option picked in it.
	/// </summary>
	private List<int> typeBetOn = new List<int>();
	private List<int> typeNum = new List<int>();
	/// <summary>
	/// Bets already on the slip; entry k is shown by objList[k].
	/// </summary>
	private List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
	private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();
	private LotteryProto.oneRoom roomDatas = new LotteryProto.oneRoom();
	private List<LotteryProto.roomOdds> oddsT = new List<LotteryProto.roomOdds>();

	private int multiple;
	private int minCoin;
	private int maxCoin;
	private void Start()
	{
		ClearWriteData();
		for (int j = 0; j < typeObj.Length; j++)
		{
			// The last option of each dropdown keeps its own text. The first two options and the
			// remaining ones are localized with different key offsets.
			for (int i = 0; i < typeObj[j].options.Count - 1; i++)
			{
				typeObj[j].options[i].text = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Lottery)((i >= 2) ? (i + 56) : (i + 60)));
				typeObj[j].transform.Find("ImageGuess/Text").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_GUESS);
			}
			
		}
		
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		payBet.onClick.AddListener(delegate
		{
			ClickBetBtn(payBet.transform);
		});
		for (int i = 0; i < typeObj.Length; i++)
		{
			// Copies the loop variable so each listener captures its own dropdown index rather
			// than the final value of i.
			var j = i;
			typeObj[i].onValueChanged.AddListener(delegate (int x)
			{
				RestartDd(x, j);
				UIGame40Root.GetInstance().DownKeysData();
			});
		}
		for (int j = 0; j < objList.Length; j++)
		{
			objList[j].GetComponent<GameSlipItem>().WriteItemId(j);
			// Slip items report their own index through DClear, which DeleteItem uses to remove
			// the matching entry from bets.
			objList[j].GetComponent<GameSlipItem>().DClear += DeleteItem;
		}
		mask.onClick.AddListener(OnClickMask);
	}

	/// <summary>
	/// Removes every listener added in OnEnable so that re-enabling does not register duplicates.
	/// </summary>
	private void OnDisable()
	{
		payBet.onClick.RemoveAllListeners();
		for (int i = 0; i < typeObj.Length; i++)
		{
			typeObj[i].onValueChanged.RemoveAllListeners();
		}

		mask.onClick.RemoveListener(OnClickMask);
		for (int j = 0; j < objList.Length; j++)
		{
			objList[j].GetComponent<GameSlipItem>().DClear -= DeleteItem;
		}
	}

	private void RestartDd(int x, int j)
	{
		Debug.Log("当前X为:" + x + " 当前j为：" + j);
		// Option 4 is the unselected state. ClearWriteData sets it, which triggers onValueChanged
		// and brings the call here, dropping the dropdown's pick from both parallel lists.
		if (x == 4)
		{
			typeObj[j].transform.Find("ImageGuess").gameObject.SetActive(true);
			for (int i = 0; i < typeBetOn.Count; i++)
			{
				if (typeBetOn.Contains(j))
				{
					if (typeBetOn[i] == j)
					{
						typeNum.RemoveAt(i);
						break;
					}
				}
			}


			typeBetOn.Remove(j);
		}
		else
		{
			typeObj[j].transform.Find("ImageGuess").gameObject.SetActive(false);
			if (typeBetOn.Contains(j))
			{
				for (int i = 0; i < typeBetOn.Count; i++)
				{
					if (typeBetOn[i] == j)
					{
						// The changed pick replaces the entry at its dropdown's position in typeNum.
						typeNum[i] = x;
						break;
					}
				}
			}
			else
			{
				typeBetOn.Add(j);
				typeNum.Add(x);
			}

		}

		// With two picks made, every other dropdown is masked and disabled so that no third pick
		// can be added; with fewer, all dropdowns are enabled again.
		for (int i = 0; i < typeObj.Length; i++)
		{
			if (typeNum.Count == 2)
			{
				if (!typeBetOn.Contains(i))
				{
					Debug.Log("显示遮罩:" + i);
					typeObj[i].transform.Find("ImageMask").gameObject.SetActive(true);
					typeObj[i].enabled = false;
				}
				else
				{
					typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
					typeObj[i].enabled = true;
				}
			}
			else
			{
				typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
				typeObj[i].enabled = true;
			}
		}
		if (typeNum.Count == 2)
		{
			Debug.Log("当前类型1:" + (typeBetOn[0] * 4 + typeNum[0] + 2001) + " 当前类型二为:" + (typeBetOn[1] * 4 + typeNum[1] + 2001));

			// Each code is dropdown index times 4 plus option plus 2001; for example, dropdown 1
			// with option 2 gives 2007, and dropdown 0 with option 0 gives 2001. numType comes
			// from whichever dropdown was picked first.
			numType = typeBetOn[0] * 4 + typeNum[0] + 2001;
			numType2 = typeBetOn[1] * 4 + typeNum[1] + 2001;
			WirteOddsDisc(curBet);
		}
		else
		{
			// Setting both codes to -1 makes WirteOddsDisc hide the odds and disable Add to Slip.
			numType = -1;
			numType2 = -1;
			WirteOddsDisc(curBet);
		}
	}


	private void ClickBetBtn(Transform obj)
	{
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
		// ButtonData runs before curBtn is reassigned so that it can still reset the previously
		// active button.
		ButtonData(obj);
		curBtn = obj.gameObject;
		if (curBet != string.Empty)
		{
			obj.Find("TextS").gameObject.SetActive(false);
			obj.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			// With no stake typed yet, the TextS prompt blinks through LoopFlash until a digit
			// arrives.
			StartCoroutine("LoopFlash");
			obj.Find("TextNum").gameObject.SetActive(false);
		}
	}


	private void ButtonData(Transform obj)
	{
		UIGame40Root.GetInstance().UpKeysData();
		UIGame40Root.GetInstance().ChangeLucklyData();
		obj.Find("ImageBg").gameObject.SetActive(true);
		obj.Find("Texth").gameObject.SetActive(false);

		StopCoroutine("LoopFlash");
		// Only the previously active button, if it differs from the new one, gets its highlight
		// and text restored.
		if (curBtn != obj.gameObject && curBtn != null)
		{
			curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBtn.name == "ButtonBet")
			{
				NumBtnOrBetBtn(false);
				Debug.Log("上一个按钮是钱");
			}
			else
			{
				NumBtnOrBetBtn(true);
				Debug.Log("上一个按钮是数字");
			}
		}
	}

	private void NumBtnOrBetBtn(bool isNum)
	{
		if (isNum)
		{
		}
		else
		{
			if (curBet == string.Empty)
			{
				curBtn.transform.Find("Texth").gameObject.SetActive(true);
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
			}
			else
			{
				curBtn.transform.Find("Texth").gameObject.SetActive(false);
			}
		}
	}

	public override void ReciveBet(int bet)
	{
		// -1 acts as backspace and removes the last typed digit.
		if (bet == -1)
		{
			if (curBet != string.Empty)
			{
				curBet = curBet.Substring(0, curBet.Length - 1);
			}
		}
		else if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet += bet;
		}
		else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet += bet;
		}
		if (curBtn != null)
		{
			StopCoroutine("LoopFlash");
			if (curBet != string.Empty)
			{
				WirteOddsDisc(curBet);
				curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("TextNum").gameObject.SetActive(true);
			}
			else
			{
				curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				StartCoroutine("LoopFlash");
				WirteOddsDisc(curBet);
			}
		}


	}

	private void WirteOddsDisc(string myCoin)
	{
		// Odds and discount are shown, and Add to Slip is enabled, only when both type codes are
		// set and a stake has been typed.
		if (numType > 0 && numType2 > 0 && myCoin != string.Empty)
		{
			var tempOdds = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(numType, (int)gameType.mix2D);

			WriteAllCoinData.WirteOddsNum(odds[0], tempOdds.odds);
			disc.text = discT.disc_normal / 100 + "%";
			SetTextActive(true);
			UIGame40Root.GetInstance().ChangeAddSlip(true);
		}
		else
		{
			SetTextActive(false);
			UIGame40Root.GetInstance().ChangeAddSlip(false);
		}
	}

	public override void OnClickAddSlip()
	{
		Debug.Log("写入当前的预制体数据");
		for (int j = 0; j < objList.Length; j++)
		{
			// The bet goes into the first hidden slip item. If none is hidden, nothing is added,
			// but the entry is still cleared.
			if (objList[j].gameObject.activeSelf == false)
			{
				// The stake times the room multiple must lie within the room limits; for example,
				// "20" with multiple 5 gives 100.
				if (long.Parse(curBet) * multiple < minCoin || long.Parse(curBet) * multiple > maxCoin)
				{
					string _mytext = "The bet Number must be >= " + minCoin + " and <= " + maxCoin;
					UIGame40Root.GetInstance().ShowMessageTips(_mytext);
					return;
				}
				bets.Add(UIGame40Root.GetInstance().CurBetData(roomDatas, "0", curBet, numType, numType2));
				objList[j].GetComponent<GameSlipItem>().WriteAllData(UIGame40Root.GetInstance().CurBetData(roomDatas, "0", curBet, numType, numType2), (int)gameType.mix2D);

				break;
			}
		}
		UIGame40Root.GetInstance().DownKeysData();
		ClearWriteData();
		UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
	}

	public override void WriteLastAmount()
	{
		if (bets.Count > 0)
		{
			lastAmountAni.gameObject.SetActive(true);
			// Converts the last slip bet's total back to a per-multiple stake.
			long stakeAmount = bets[bets.Count - 1].betJetton / roomDatas.multiple;
			int typedStake = 0;
			if (curBet != string.Empty)
			{
				// If the typed stake has more digits than that amount, only its trailing digits
				// are kept. For example, a stake of 250 with "12345" typed keeps 345.
				if (stakeAmount.ToString().Length >= curBet.Length)
				{
					typedStake = int.Parse(curBet);
				}
				else
				{
					typedStake = int.Parse(curBet.Remove(0, curBet.Length - stakeAmount.ToString().Length));
				}
			}
			curBet = string.Empty;
			lastAmountAni.GetComponent<LastAmountManager>().StartLastAmountAni(stakeAmount.ToString().Length, typedStake, (int)stakeAmount);
		}
	}

	public override void OnClickMask()
	{
		Debug.Log("退出按钮状态");
		UIGame40Root.GetInstance().DownKeysData();
		ClearNumData();
	}
	private void ClearNumData()
	{
		if (curBtn != null)
		{
			StopCoroutine("LoopFlash");
			curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty)
			{
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				payBet.transform.Find("Texth").gameObject.SetActive(true);
			}
			curBtn = null;
		}
	}

	public override void StopLastAmount()
	{
		lastAmountAni.GetComponent<LastAmountManager>().StopAnimation();
	}


	public override void SendBitJudgeCorrect()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
		// Every slip bet is sent in a single request. The network page is pushed before the
		// message goes out.
		string data = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET
		{
			betLists = bets.ToArray()
		});
		UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
		UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, data);
	}

	private void DeleteItem(int id)
	{
		if (bets.Count > 0)
		{
			// After the removal, all slip items are hidden and the remaining bets are redrawn from
			// index 0, so the items stay aligned with the list.
			bets.RemoveAt(id);
			for (int i = 0; i < 10; i++)
			{
				objList[i].gameObject.SetActive(false);
			}
			for (int j = 0; j < bets.Count; j++)
			{
				objList[j].GetComponent<GameSlipItem>().WriteAllData(bets[j], (int)gameType.mix2D);
			}
			UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
		}
		else
		{
			allJetton.SetActive(false);
		}
	}

	public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
	{
		// Stores the room's multiple, stake limits and discount for later validation and display.
		// The room's odds are appended to oddsT without clearing earlier entries.
		roomDatas = roomData;
		multiple = roomData.multiple;
		txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";
		txtMultiple1.text = "(x" + roomData.multiple.ToString() + ")";
		minCoin = roomData.minBet;
		maxCoin = roomData.maxBet;
		discT = roomData.disc;
		for (int i = 0; i < roomData.odds.Length; i++)
		{
			oddsT.Add(roomData.odds[i]);
		}
	}

	public override void ClearGameData()
	{
		for (int i = 0; i < objList.Length; i++)
		{
			objList[i].gameObject.SetActive(false);
		}
		bets.Clear();
		ClearWriteData();
	}

	private void ClearWriteData()
	{
		StopCoroutine("LoopFlash");
		curBet = string.Empty;
		numType = -1;
		numType2 = -1;
		SetTextActive(false);

		for (int i = 0; i < typeObj.Length; i++)
		{
			// Resetting each dropdown to option 4 fires its listener when the value changes, so
			// RestartDd also clears the stored picks.
			typeObj[i].value = 4;
			typeObj[i].transform.Find("ImageGuess").gameObject.SetActive(true);
		}
		payBet.transform.Find("Texth").gameObject.SetActive(true);
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		curBtn = null;
		allJetton.SetActive(false);
		UIGame40Root.GetInstance().ChangeLastAmount(false);
		UIGame40Root.GetInstance().ChangeAddSlip(false);
	}
	private void SetTextActive(bool isT)
	{
		txtType.gameObject.SetActive(isT);
		for (int i = 0; i < odds.Length; i++)
		{
			odds[i].gameObject.SetActive(isT);
		}
		disc.gameObject.SetActive(isT);
	}

	/// <summary>
	/// The prompt is shown for 0.7 s and hidden for 0.7 s. The coroutine then restarts itself by
	/// name, so StopCoroutine("LoopFlash") is what ends the cycle.
	/// </summary>
	private IEnumerator LoopFlash()
	{
		curBtn.transform.Find("TextS").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		curBtn.transform.Find("TextS").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.7f);
		StartCoroutine("LoopFlash");
	}
}
