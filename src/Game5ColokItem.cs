/*
 * Handles one bet row: four digit slots, a bet-amount button, and labels for type, odds, discount
 * and subtotal. Tapping a slot or the bet button makes it curBtn, tells UIGame40Root which row and
 * key kind is active, and blinks a cursor until a value arrives. WirteNumData and WriteBetData
 * then fill the selected button. The filled slot decides the bet type, and filling a digit masks
 * the empty slots and moves focus to the bet button. The owning panel reads bet, type, digits and
 * money back through the Cur* methods.
 */
using LotteryProto;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Game5ColokItem : MonoBehaviour
{
	[SerializeField]
	private Button[] numsBtn;

	[SerializeField]
	private Text txtType;

	[SerializeField]
	private Text txtOdds;

	[SerializeField]
	private Text txtDiscount;

	[SerializeField]
	private Text txtSubtotal;

	[SerializeField]
	private Button payBet;

	[HideInInspector]
	public int curItemId;

	/// <summary>
	/// Slot (0-3) of the selected digit button, or -1 when none is selected; numBet is indexed with
	/// it.
	/// </summary>
	private int index = -1;

	/// <summary>
	/// One entry per digit slot; -1 means empty.
	/// </summary>
	private int[] numBet = new int[]
	{
		-1,
		-1,
		-1,
		-1
	};

	/// <summary>
	/// Bet digits as typed, before the multiplier; an empty string means no bet.
	/// </summary>
	private string curBet = string.Empty;

	private bool openFlash;

	/// <summary>
	/// Button receiving input, either a digit slot or the bet button (named "ButtonBet"); null when
	/// nothing is selected.
	/// </summary>
	private GameObject curBtn;

	private int curLuckNum;

	private int targetLuckNum = 9;

	private int numType;

	/// <summary>
	/// Discount in units of 1/10000, so 500 means 5%.
	/// </summary>
	private float curDisNum;

	private int stopLucklyNum;

	private roomDisc discT = new roomDisc();

	private int multiple;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		for (int i = 0; i < 4; i++)
		{
			// Copying i gives each listener its own slot index instead of the loop variable's
			// final value.
			int j = i;
			this.numsBtn[i].onClick.AddListener(delegate()
			{
				this.ClickNumBtn(this.numsBtn[j].transform, j);
			});
		}
		this.payBet.onClick.AddListener(delegate()
		{
			this.ClickBetBtn(this.payBet.transform);
		});
	}

	/// <summary>
	/// Clearing every listener lets the next OnEnable add them once without duplicates.
	/// </summary>
	private void OnDisable()
	{
		for (int i = 0; i < 4; i++)
		{
			this.numsBtn[i].onClick.RemoveAllListeners();
		}
		this.payBet.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Shows the 1-based row number, so index 0 displays "1.".
	/// </summary>
	public void WirteItemId(int num)
	{
		this.curItemId = num;
		base.transform.Find("TextTitle").GetComponent<Text>().text = this.curItemId + 1 + ".";
	}

	/// <summary>
	/// Selects the bet button; an existing amount is shown, otherwise the blinking cursor starts.
	/// </summary>
	private void ClickBetBtn(Transform btn)
	{
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
		this.ButtonData(btn);
		this.curBtn = btn.gameObject;
		if (this.curBet != string.Empty)
		{
			btn.Find("TextS").gameObject.SetActive(false);
			btn.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			base.StartCoroutine("LoopFlash");
			btn.Find("TextNum").gameObject.SetActive(false);
		}
	}

	private void ClickNumBtn(Transform btn, int j)
	{
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;
		this.ButtonData(btn);
		this.index = j;
		this.curBtn = btn.gameObject;
		if (this.numBet[j] != -1)
		{
			btn.Find("TextS").gameObject.SetActive(false);
			btn.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			base.StartCoroutine("LoopFlash");
			btn.Find("TextNum").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Blinks TextS 0.7 s on and 0.7 s off, restarting itself by name so StopCoroutine("LoopFlash")
	/// can end the chain.
	/// </summary>
	private IEnumerator LoopFlash()
	{
		this.curBtn.transform.Find("TextS").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		this.curBtn.transform.Find("TextS").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.7f);
		base.StartCoroutine("LoopFlash");
		yield break;
	}

	/// <summary>
	/// Shared selection step: stops blinking, opens the keypad, reports the active row, highlights
	/// the new button and restores the outgoing button's display.
	/// </summary>
	private void ButtonData(Transform btn)
	{
		base.StopCoroutine("LoopFlash");
		UIGame40Root.GetInstance().UpKeysData();
		UIGame40Root.GetInstance().ChangeLucklyData();
		UIGame40Root.GetInstance().CurClickItem(this.curItemId);
		btn.Find("ImageBg").gameObject.SetActive(true);
		btn.Find("Texth").gameObject.SetActive(false);
		// curBtn still refers to the previous button here; callers set it to btn only after this
		// returns.
		if (this.curBtn != btn.gameObject && this.curBtn != null)
		{
			this.curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			if (this.curBtn.name == "ButtonBet")
			{
				this.NumBtnOrBetBtn(false);
				UnityEngine.Debug.Log("上一个按钮是钱");
			}
			else
			{
				this.NumBtnOrBetBtn(true);
				UnityEngine.Debug.Log("上一个按钮是数字");
			}
		}
	}

	/// <summary>
	/// Shows the placeholder on the outgoing button when it holds no value. For a slot this reads
	/// numBet[index], and index still names the old slot because ClickNumBtn updates it only after
	/// ButtonData.
	/// </summary>
	private void NumBtnOrBetBtn(bool isNum)
	{
		if (isNum)
		{
			if (this.numBet[this.index] == -1)
			{
				this.curBtn.transform.Find("Texth").gameObject.SetActive(true);
				this.curBtn.transform.Find("TextS").gameObject.SetActive(false);
			}
			else
			{
				this.curBtn.transform.Find("Texth").gameObject.SetActive(false);
			}
		}
		else if (this.curBet == string.Empty)
		{
			this.curBtn.transform.Find("Texth").gameObject.SetActive(true);
			this.curBtn.transform.Find("TextS").gameObject.SetActive(false);
		}
		else
		{
			this.curBtn.transform.Find("Texth").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A value of -1 empties the slot, resumes blinking and unmasks the other slots. Any other
	/// digit is shown, focus jumps to the bet button, and the empty slots are masked.
	/// </summary>
	public void WirteNumData(int num)
	{
		if (this.curBtn != null)
		{
			base.StopCoroutine("LoopFlash");
			this.numBet[this.index] = num;
			if (num != -1)
			{
				this.curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
				this.curBtn.transform.Find("TextS").gameObject.SetActive(false);
				this.curBtn.transform.Find("TextNum").gameObject.SetActive(true);
				this.ClickBetBtn(this.payBet.transform);
				this.MaskOtherBtn(true);
			}
			else
			{
				this.curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				base.StartCoroutine("LoopFlash");
				this.MaskOtherBtn(false);
			}
			this.WriteTypeText();
		}
	}

	/// <summary>
	/// Picks the digit the calendar animation stops on, never equal to the slot's digit, with an
	/// empty slot counting as 0. On a match, 0 becomes 1, 9 wraps to 0, and others go up by one. So
	/// a current 9 with num 9 gives 0.
	/// </summary>
	public void WirteLucklyNum(int num)
	{
		int curDigit = 0;
		if (this.numBet[this.index] != -1)
		{
			curDigit = this.numBet[this.index];
		}
		if (curDigit == num)
		{
			if (num == 0)
			{
				num = 1;
			}
			else if (num == 9)
			{
				num = 0;
			}
			else
			{
				num++;
			}
		}
		this.stopLucklyNum = num;
		this.curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(curDigit, num);
	}

	/// <summary>
	/// -1 deletes the last typed digit. Other digits append while the length is below the root's
	/// betCount. A leading 0 matches neither branch and is dropped, so keys 0, 5, 0 produce "50".
	/// </summary>
	public void WriteBetData(int bet)
	{
		if (bet == -1)
		{
			if (this.curBet != string.Empty)
			{
				this.curBet = this.curBet.Substring(0, this.curBet.Length - 1);
			}
		}
		else if (this.curBet == string.Empty && bet != 0 && this.curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			this.curBet += bet;
		}
		else if (this.curBet != string.Empty && this.curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			this.curBet += bet;
		}
		if (this.curBtn != null)
		{
			base.StopCoroutine("LoopFlash");
			if (this.curBet != string.Empty)
			{
				// Discount and subtotal are recomputed from the typed, unmultiplied amount.
				this.WriteDiscSubt(this.curDisNum, int.Parse(this.curBet));
				this.curBtn.transform.Find("TextNum").GetComponent<Text>().text = this.curBet;
				this.curBtn.transform.Find("TextS").gameObject.SetActive(false);
				this.curBtn.transform.Find("TextNum").gameObject.SetActive(true);
			}
			else
			{
				this.curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				base.StartCoroutine("LoopFlash");
				this.WriteDiscSubt(0f, 0);
			}
		}
	}

	public void WriteOdds(int odds)
	{
		WriteAllCoinData.WirteOddsNum(this.txtOdds, odds);
		this.txtOdds.GetComponent<Text>().enabled = true;
		this.txtOdds.transform.Find("Texth").gameObject.SetActive(false);
	}

	public void WriteDisc(roomDisc disc)
	{
		this.discT = disc;
	}

	/// <summary>
	/// Scales the typed bet by 1000 and takes dis/10000 of that as the discount. So bet 20 with dis
	/// 500 gives a discount of 1000 and a subtotal of 19000. Nothing is written while the type is
	/// 0, and a zero bet shows placeholders.
	/// </summary>
	private void WriteDiscSubt(float dis, int bet)
	{
		UnityEngine.Debug.Log("当前的：" + dis + "  当前押注的钱数为" + bet);
		if (this.numType == 0)
		{
			UnityEngine.Debug.Log("需要写入当前的类型");
			return;
		}
		this.txtSubtotal.text = MoneyConvert.GetThousandsSeparator((int)(bet * 1000 - bet * 1000 * (dis / 10000f)));
		this.txtDiscount.text = MoneyConvert.GetThousandsSeparator((int)(bet * 1000 * (dis / 10000f)));
		if (bet == 0)
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		}
		else
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
		}
	}

	/// <summary>
	/// Takes the first filled slot in order 0 to 3 as type 101 to 104, using the normal room
	/// discount. With no filled slot, type and discount stay 0 and the label shows its placeholder.
	/// </summary>
	private void WriteTypeText()
	{
		this.curDisNum = 0f;
		string typeText = "-";
		this.numType = 0;
		this.txtType.fontSize = 30;
		if (this.numBet[0] != -1)
		{
			typeText = "As";
			this.numType = 101;
			this.curDisNum = this.discT.disc_normal;
		}
		else if (this.numBet[1] != -1)
		{
			typeText = "Kop";
			this.numType = 102;
			this.curDisNum = this.discT.disc_normal;
		}
		else if (this.numBet[2] != -1)
		{
			typeText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Head);
			this.txtType.fontSize = 25;
			this.numType = 103;
			this.curDisNum = this.discT.disc_normal;
		}
		else if (this.numBet[3] != -1)
		{
			typeText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Tail);
			this.numType = 104;
			this.curDisNum = this.discT.disc_normal;
		}
		else
		{
			this.txtType.GetComponent<Text>().enabled = false;
			this.txtType.transform.Find("Texth").gameObject.SetActive(true);
			return;
		}
		this.txtType.GetComponent<Text>().enabled = true;
		this.txtType.transform.Find("Texth").gameObject.SetActive(false);
		this.txtType.text = typeText;
		if (this.curBet != string.Empty)
		{
			this.WriteDiscSubt(this.curDisNum, int.Parse(this.curBet));
		}
	}

	/// <summary>
	/// Masks and disables, or unmasks and enables, only the empty slots.
	/// </summary>
	private void MaskOtherBtn(bool isShow)
	{
		for (int i = 0; i < this.numBet.Length; i++)
		{
			if (this.numBet[i] == -1)
			{
				this.numsBtn[i].transform.Find("ImageMask").gameObject.SetActive(isShow);
				this.numsBtn[i].GetComponent<Button>().enabled = !isShow;
			}
		}
	}

	/// <summary>
	/// Deselects the current button and restores its placeholder if it holds no value; stored
	/// digits and the bet stay.
	/// </summary>
	public void ClearNumData()
	{
		if (this.curBtn != null)
		{
			base.StopCoroutine("LoopFlash");
			this.curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			if (this.index != -1 && this.numBet[this.index] == -1 && this.curBtn.name != "ButtonBet")
			{
				this.curBtn.transform.Find("TextS").gameObject.SetActive(false);
				this.curBtn.transform.Find("Texth").gameObject.SetActive(true);
			}
			if (this.curBet == string.Empty && this.curBtn.name == "ButtonBet")
			{
				this.curBtn.transform.Find("TextS").gameObject.SetActive(false);
				this.curBtn.transform.Find("Texth").gameObject.SetActive(true);
			}
			this.index = -1;
			this.curBtn = null;
		}
	}

	private void DetermineInitialNum()
	{
		if (this.numBet[this.index] == -1)
		{
			this.curLuckNum = UnityEngine.Random.Range(0, 9);
		}
		else
		{
			this.curLuckNum = this.numBet[this.index];
			if (this.curLuckNum == this.targetLuckNum)
			{
				if (this.curLuckNum != 0)
				{
					this.curLuckNum--;
				}
				else
				{
					this.curLuckNum = 9;
				}
			}
		}
	}

	public void StopLucklyAnima()
	{
		this.curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopCalendarAni();
	}

	public void WriteMultiple(int mul)
	{
		this.multiple = mul;
	}

	public void RegestODSData()
	{
		this.txtOdds.GetComponent<Text>().enabled = false;
		this.txtOdds.transform.Find("Texth").gameObject.SetActive(true);
		base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
		base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
		base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
		base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
	}

	/// <summary>
	/// Typed amount times the multiplier, so "20" at multiple 1000 gives 20000; returns 0 with no
	/// bet.
	/// </summary>
	public int CurBetNum()
	{
		if (this.curBet == string.Empty)
		{
			return 0;
		}
		return int.Parse(this.curBet) * this.multiple;
	}

	/// <summary>
	/// Multiplied bet minus its discount; int.Parse throws on an empty curBet, so callers check
	/// CurBetNum() &gt; 0 first.
	/// </summary>
	public long CurSubtotal()
	{
		return (long)(int.Parse(this.curBet) * this.multiple - int.Parse(this.curBet) * this.multiple * (this.curDisNum / 10000f));
	}

	public long CurDisCount()
	{
		return (long)(int.Parse(this.curBet) * this.multiple * (this.curDisNum / 10000f));
	}

	public int CurNumType()
	{
		return this.numType;
	}

	public int[] CurNumsArray()
	{
		return this.numBet;
	}

	/// <summary>
	/// Packs the row for sending. The bet number is the filled slots' digits in order, and the
	/// jetton is the multiplied amount. The room type is 3 and the country comes from the root.
	/// </summary>
	public oneBet CurBetData()
	{
		oneBet result = new oneBet();
		result.countryType = UIGame40Root.GetInstance().curCountryId;
		result.roomType = 3;
		result.betType = this.numType;
		string betNumber = string.Empty;
		for (int i = 0; i < this.numBet.Length; i++)
		{
			if (this.numBet[i] != -1)
			{
				betNumber += this.numBet[i];
			}
		}
		result.betNumber = betNumber;
		result.betJetton = long.Parse(this.curBet) * this.multiple;
		result.betType_2 = 0;
		result.betActualJetton = 0L;
		return result;
	}

	/// <summary>
	/// Returns all buttons, labels and values to blank and deselects the row; the multiplier and
	/// discount table are kept.
	/// </summary>
	public void ResetItemData()
	{
		for (int i = 0; i < this.numsBtn.Length; i++)
		{
			this.numBet[i] = -1;
			this.numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
			this.numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
			this.numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
			this.numsBtn[i].transform.Find("ImageMask").gameObject.SetActive(false);
			this.numsBtn[i].transform.Find("GameObject").gameObject.SetActive(false);
			this.numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
		}
		this.txtType.GetComponent<Text>().enabled = false;
		this.txtType.transform.Find("Texth").gameObject.SetActive(true);
		this.txtOdds.GetComponent<Text>().enabled = false;
		this.txtOdds.transform.Find("Texth").gameObject.SetActive(true);
		this.payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		this.payBet.transform.Find("TextS").gameObject.SetActive(false);
		this.payBet.transform.Find("TextNum").gameObject.SetActive(false);
		this.payBet.transform.Find("Texth").gameObject.SetActive(true);
		this.RegestODSData();
		this.MaskOtherBtn(false);
		this.openFlash = false;
		base.StopCoroutine("LoopFlash");
		this.curBtn = null;
		this.index = -1;
		for (int j = 0; j < this.numBet.Length; j++)
		{
			this.numBet[j] = -1;
		}
		this.curBet = string.Empty;
		this.curLuckNum = 0;
		this.targetLuckNum = 9;
		this.numType = 0;
	}
}
