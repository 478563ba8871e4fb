/*
 * Drives one row of a four-digit lottery bet form in a Unity UI: four digit buttons and one stake
 * button. The buttons only pick which slot is current and report the click to the UIGame40Root
 * singleton. Digits and stake keys then come back through WirteNumData and WriteBetData. Each
 * digit entry re-derives the bet type and discount in WriteTypeText, and the Cur* getters plus
 * CurBetData read the resulting state (numBet, curBet, numType, curDisNum, multiple) to build
 * totals and the bet message. The curBtn and index fields are shared by all handlers and say which
 * button the next key press edits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;
using System;
using System.Linq;

public class Game2Item : MonoBehaviour {

    [SerializeField]
	private Button[] numsBtn; //可选的数字按钮
    [SerializeField]
	private Text txtType; //文本类型
    [SerializeField]
	private Text txtOdds; //赔率
    [SerializeField]
	private Text txtDiscount; //折扣
    [SerializeField]
	private Text txtSubtotal; //小计
    [SerializeField]
	private Button payBet; //下注金额按钮，ButtonBet

	/// <summary>
	/// Slot 0..3 of the digit button being edited, or -1 when none is; the stake button leaves it
	/// unchanged.
	/// </summary>
	private int index = -1; //当前数字的索引--numBet[]
	private int curItemId; //当前对象的ID
	/// <summary>
	/// Each slot holds 0..9, or -1 when empty; the pattern of filled slots decides the bet type.
	/// </summary>
	private int[] numBet = new int[]{ -1, -1, -1, -1 }; //已选择的数字
	/// <summary>
	/// Stake digits kept as text so keys can append or remove one character at a time; empty means
	/// no stake.
	/// </summary>
	private string curBet = string.Empty; //当前下注钱数
	private GameObject curBtn; //当前按钮
	private int curLuckNum; //当前数字
	/// <summary>
	/// Set to -1 by WriteTypeText for a filled pattern that matches no type, and to 0 when all
	/// slots are empty.
	/// </summary>
	private int numType; //当前类型 4D--1，3D--2，前2D--3，中2D--4，后2D--5
	private int targetLuckNum = 9; //停止数字
	/// <summary>
	/// Discount taken from discT for the current type, in the same units WriteDiscSubt divides by
	/// 10000.
	/// </summary>
	private float curDisNum; //当前类型折扣
	private LotteryProto.roomDisc discT = new LotteryProto.roomDisc(); //下属折扣类型
	/// <summary>
	/// Scales every stake amount in the getters and in the bet message.
	/// </summary>
	private int multiple; //倍率
    private int stopLucklyNum; //停止数值
    private bool isBlock; //是否为Block

	void Start () 
	{

	}

	void Update()
	{

	}

	void OnEnable()
	{
		for (int i = 0; i < 4; i++) 
		{
			// A copy of i so each listener keeps its own slot number; capturing i directly would
			// give every listener the value 4 once the loop ends.
			int j = i;
			numsBtn [i].onClick.AddListener (delegate {

				ClickNumBtn(numsBtn[j].transform,j);
			});
		}
		payBet.onClick.AddListener (delegate {
			
			ClickBetBtn(payBet.transform);
		});
	}

	void OnDisable()
	{
		for (int i = 0; i < 4; i++) 
		{
			// Dropping all listeners here keeps the next OnEnable from adding a second copy of
			// each handler.
			numsBtn [i].onClick.RemoveAllListeners ();
		}
		payBet.onClick.RemoveAllListeners ();
	}

    #region 对象初始化
    /// <summary>
    /// 写入每一项对象的ID
    /// </summary>
    /// <param name="num">Number.</param>
    public void WirteItemId(int num)
	{
		curItemId = num;	
		// Shows a one-based row label, so id 0 appears as "1.".
		transform.Find("TextTitle").GetComponent<Text>().text = (curItemId+1).ToString()+".";
	}

	/// <summary>
	/// 写入当前按钮的倍率
	/// </summary>
	/// <param name="mul">Mul.</param>
	public void WriteMultiple(int mul)
	{
		multiple = mul;
	}

	/// <summary>
	/// 写入当前类型的赔率
	/// </summary>
	/// <param name="num">Number.</param>
	public void WriteOdds(LotteryProto.roomOdds num)
    {
        isBlock = false;

        txtOdds.GetComponent<Text>().enabled = true;

		WriteAllCoinData.WirteOddsNum (txtOdds, num.odds);
		txtOdds.transform.Find("Texth").gameObject.SetActive (false);

        // When speace4D is 2, bet types are offset by 20, matching the +20 that CurNumType and
        // CurBetData add.
        int space = UIGame40Root.GetInstance().speace4D == 2 ? 20 : 0;

        // Only bet types 21 and 22 in that mode show three odds; the label moves up and the two
        // extra odds texts are filled from odds_1 and odds_2.
        if (num.betType >= 1 + space && num.betType <= 2 + space && space == 20)
        {
            txtOdds.transform.localPosition = new Vector3(-33f, 20.00f, 0);
            txtOdds.transform.Find("Texth").localPosition = new Vector3(0f, -3.00f, 0);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds3").gameObject.SetActive(true);
            WriteAllCoinData.WirteOddsNum(txtOdds.transform.Find("TextOdds2").GetComponent<Text>(), num.odds_1);
            WriteAllCoinData.WirteOddsNum(txtOdds.transform.Find("TextOdds3").GetComponent<Text>(), num.odds_2);
        }
        else
        {
            txtOdds.transform.localPosition = new Vector3(-33f, 0f, 0);
            txtOdds.transform.Find("Texth").localPosition = new Vector3(0f, 17f, 0);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
            txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
        }
    }

    public void WriteBlock()
    {
        // The flag is cleared again only by the next WriteOdds call.
        isBlock = true;
        txtOdds.text = "BLOCK";
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
    }

    public void SpecialBet(int odds, int num)
    {
        // Picks the odds text to overwrite: 1 the main label, 2 and 3 the extra labels; other
        // values change nothing.
        switch (num)
        {
            case 1:
                WriteAllCoinData.WirteOddsNum(txtOdds, odds);
                break;
            case 2:
                WriteAllCoinData.WirteOddsNum(txtOdds.transform.Find("TextOdds2").GetComponent<Text>(), odds);
                break;
            case 3:
                WriteAllCoinData.WirteOddsNum(txtOdds.transform.Find("TextOdds3").GetComponent<Text>(), odds);
                break;
            default:
                break;
        }
    }

    /// <summary>
	/// 写入当前类型的折扣大小
	/// </summary>
	/// <param name="disc">Disc.</param>
	public void WriteDisc(LotteryProto.roomDisc disc)
	{
		discT = disc;
	}

	/// <summary>
	/// 当前类型的折扣&amp;小计
	/// </summary>
	/// <param name="dis">Discount.</param>
	/// <param name="bet">Bet.</param>
	void WriteDiscSubt(float dis,long bet)
	{
		// Discount is in hundredths of a percent (divided by 10000) and the display scales the
		// stake by the room multiple. Example: bet 5, multiple 1000, dis 1500 gives discount 750
		// and subtotal 4250.
		txtSubtotal.text = MoneyConvert.GetThousandsSeparator ((long)(bet*multiple - bet*multiple * (dis / 10000f)));
		txtDiscount.text = MoneyConvert.GetThousandsSeparator ((long)(bet *multiple* (dis / 10000f)));
		// At zero or below the amounts are hidden and the placeholder texts shown instead.
		if (bet <= 0) {
			transform.Find ("TextDis").GetComponent<Text> ().enabled = false;
			transform.Find ("TextSubtotal").GetComponent<Text> ().enabled = false;
			transform.Find ("TextDis/Texth").GetComponent<Text> ().enabled = true;
			transform.Find ("TextSubtotal/Texth").GetComponent<Text> ().enabled = true;
		} else {
			transform.Find ("TextDis").GetComponent<Text> ().enabled = true;
			transform.Find ("TextSubtotal").GetComponent<Text> ().enabled = true;
			transform.Find ("TextDis/Texth").GetComponent<Text> ().enabled = false;
			transform.Find ("TextSubtotal/Texth").GetComponent<Text> ().enabled = false;
		}
	}
	#endregion

	#region 按钮事件回调
	/// <summary>
	/// 点击下注按钮的事件
	/// </summary>
	/// <param name="obj">Object.</param>
	void ClickBetBtn(Transform obj)
	{
		// The root is told a stake button was pressed before ButtonData runs, so its update calls
		// see the new mode.
		UIGame40Root.GetInstance ().btnData = UIGame40Root.BtnData.bet;
		ButtonData (obj);
		curBtn = obj.gameObject;

		// A stake already typed is shown as is; otherwise the placeholder flashes until digits
		// arrive.
		if (curBet != string.Empty) {
			obj.Find ("TextS").gameObject.SetActive(false);
			obj.Find ("TextNum").gameObject.SetActive(true);
		}
		else 
		{
			StartCoroutine ("LoopFlash");
			obj.Find ("TextNum").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 点击数字按钮的事件
	/// </summary>
	/// <param name="obj">Object.</param>
	void ClickNumBtn(Transform obj,int j)
	{
		UIGame40Root.GetInstance ().btnData = UIGame40Root.BtnData.num;
		ButtonData (obj);
		// Set after ButtonData, so the restore of the previous button inside it still reads the
		// old slot.
		index = j;
		curBtn = obj.gameObject;
		// A slot already holding a digit shows it; an empty one flashes.
		if (numBet [j] != -1) {
			obj.Find ("TextS").gameObject.SetActive(false);
			obj.Find ("TextNum").gameObject.SetActive(true);
		}
		else 
		{
			StartCoroutine ("LoopFlash");
			obj.Find ("TextNum").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 选中对象的闪烁
	/// </summary>
	/// <returns>The flash.</returns>
	IEnumerator LoopFlash()
	{
		curBtn.transform.Find ("TextS").gameObject.SetActive(true);
		yield return new WaitForSeconds (0.7f);
		curBtn.transform.Find ("TextS").gameObject.SetActive(false);
		yield return new WaitForSeconds (0.7f);
		// Starts a fresh copy of itself for the next cycle, so the flash runs until
		// StopCoroutine("LoopFlash") stops it by name.
		StartCoroutine ("LoopFlash");
	}

	/// <summary>
	/// 当前数字按钮状态
	/// </summary>
	/// <param name="obj">Object.</param>
	void ButtonData(Transform obj)
	{
        // Stopping first leaves at most one flash running when the next handler starts a new one.
        StopCoroutine ("LoopFlash");

		UIGame40Root.GetInstance ().UpKeysData ();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance ().CurClickItem (curItemId);
		obj.Find("ImageBg").gameObject.SetActive (true);
		obj.Find ("Texth").gameObject.SetActive(false);

		// Clicking the same button again skips the restore, since curBtn is still that button.
		if (curBtn != obj.gameObject) {
			if (curBtn != null) {
				curBtn.transform.Find ("ImageBg").gameObject.SetActive (false);
				// The previous button is told apart by its object name; any name other than
				// "ButtonBet" is treated as a digit button.
				if (curBtn.name == "ButtonBet") {
					
					NumBtnOrBetBtn (false);
					Debug.Log ("上一个按钮是钱");
				} else {
					
					NumBtnOrBetBtn (true);
					Debug.Log ("上一个按钮是数字");
				}
			}
		}
	}

	/// <summary>
	/// 数字按钮显示状态（是否有选择数字。没有就是灰色，有就是白色）
	/// </summary>
	/// <param name="isNum">If set to <c>true</c> is number.</param>
	void NumBtnOrBetBtn(bool isNum)
	{
		if (isNum) {
			// index still refers to the previous button here, so its own slot decides between the
			// grey placeholder and its digit.
			if (numBet [index] == -1) {
				curBtn.transform.Find ("Texth").gameObject.SetActive(true);
				curBtn.transform.Find ("TextS").gameObject.SetActive(false);
			}
			else
				curBtn.transform.Find ("Texth").gameObject.SetActive(false);
		} else {
			if (curBet == string.Empty) {
				curBtn.transform.Find ("Texth").gameObject.SetActive(true);
				curBtn.transform.Find ("TextS").gameObject.SetActive(false);
			} else 
				curBtn.transform.Find ("Texth").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 写入数字
	/// </summary>
	/// <param name="num">Number.</param>
	public void WirteNumData(int num)
	{
		if (curBtn != null) 
		{
            StopCoroutine("LoopFlash");

            // index must be set by a digit click first; curBtn being the stake button with a stale
            // index would write into that slot.
            numBet [index] = num;
			if (num != -1) {
				curBtn.transform.Find ("TextNum").GetComponent<Text> ().text = num.ToString ();
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                // After a digit the focus moves on: slot 3 goes to the stake button, any other
                // slot to the next digit button. Example: entering 7 in slot 1 selects slot 2.
                if (index == 3)
                {
                    ClickBetBtn(payBet.transform);
                }
                else
                {
                    ClickNumBtn(numsBtn[index + 1].transform, index + 1);
                }
			}
			else 
			{
				// -1 clears the slot and the button flashes again without moving focus.
				curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				StartCoroutine ("LoopFlash");
            }

			// Runs after the move, but numBet already holds the new digit, so the type and
			// discount reflect it.
			WriteTypeText ();
		}
	}

    /// <summary>
    ///  写入数字的范围值
    /// </summary>
    /// <param name="num">Number.</param>
    public void WirteLucklyNum(int num)
    {
        int numT = 0;
        // An empty slot animates as if starting from 0.
        if (numBet[index] != -1)
        {
            numT = numBet[index];
        }
        // A target equal to the start is bumped by one, wrapping 9 to 0, so the animation always
        // has somewhere to go. Example: start 4, target 4 becomes 5; start 9, target 9 becomes 0.
        if (numT == num)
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
                num = num + 1;
            }
        }

        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(numT, num);
        stopLucklyNum = num;
    }

    /// <summary>
    /// 写入下注金额
    /// </summary>
    /// <param name="bet">Bet.</param>
    public void WriteBetData(int bet)
	{
        // -1 acts as backspace and removes the last stake digit, if any.
        if (bet == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else if (curBet == string.Empty && bet != 0 && curBet.Length<UIGame40Root.GetInstance().betCount)
        {
            curBet = curBet + bet;
        }
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet = curBet + bet;
        }

        if (curBtn != null) 
		{
            StopCoroutine ("LoopFlash");
            if (curBet != string.Empty) {

				Debug.Log ("当前的折扣为：" + curDisNum + " 钱数为：" + curBet);
				// Parsing cannot fail here since curBet holds only digits appended above.
				WriteDiscSubt (curDisNum, long.Parse (curBet));
				curBtn.transform.Find ("TextNum").GetComponent<Text> ().text = curBet.ToString ();
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("TextNum").gameObject.SetActive (true);
			}
			else 
			{
				curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				StartCoroutine ("LoopFlash");
				// An emptied stake hides the discount and subtotal through the bet <= 0 branch.
				WriteDiscSubt (curDisNum, 0);
			}
		}
	}
	#endregion

	#region 各类型的处理
	/// <summary>
	/// 写入说明的类型
	/// </summary>
	void WriteTypeText()
	{
		string txt = "N/A";
		numType = 0;
		curDisNum = 0;
		// The row is marked legal up front; only a non-empty pattern that matches no type marks it
		// otherwise.
		UIGame40Root.GetInstance ().CurIllegalItem (true);
		// Slots are read left to right as 0..3. All four give 4D; slots 1-3 give 3D; slots 2-3
		// rear 2D; slots 1-2 middle 2D; slots 0-1 front 2D. Example: only slots 1 and 2 filled
		// gives type 4.
		if (numBet [3] != -1 && numBet [2] != -1 && numBet [1] != -1 && numBet [0] != -1) {
			txt = "4D";
			numType = 1;
			curDisNum = discT.disc_4d;
		} 
		else if (numBet [3] != -1 && numBet [2] != -1 && numBet [1] != -1 && numBet [0] == -1) {
			txt = "3D";
			numType = 2;
			curDisNum = discT.disc_3d;
		} 
		else if (numBet [3] != -1 && numBet [2] != -1 && numBet [1] == -1 && numBet [0] == -1) {
			txt = LMMonoSingleton<LocManager>.GetInstance ().GetText (enLanguage_Lottery.KEY_GAMETYPE_2DREAR);
			numType = 5;
			curDisNum = discT.disc_2d;
		}  
		else if (numBet [3] == -1 && numBet [2] != -1 && numBet [1] != -1 && numBet [0] == -1) {
			txt = LMMonoSingleton<LocManager>.GetInstance ().GetText (enLanguage_Lottery.KEY_GAMETYPE_2DMIDDLE);
			numType = 4;
			curDisNum = discT.disc_2d;
		} 
		else if (numBet [3] == -1 && numBet [2] == -1 && numBet [1] != -1 && numBet [0] != -1) {
			txt = LMMonoSingleton<LocManager>.GetInstance ().GetText (enLanguage_Lottery.KEY_GAMETYPE_2DFRONT);
			numType = 3;
			curDisNum = discT.disc_2d;
		} 
		else {
            if (numBet [0] == -1 && numBet [1] == -1 && numBet [2] == -1 && numBet [3] == -1)
            {
                // With nothing chosen the type label reverts to its placeholder and the stake
                // totals are left untouched; numType stays 0.
                txtType.GetComponent<Text>().enabled = false;
                txtType.transform.Find("Texth").gameObject.SetActive(true);
                return;
            }
            else
            {
                UIGame40Root.GetInstance().CurIllegalItem(false);
            }
		}
		// An unmatched pattern is reported as type -1 with no discount.
		if (txt == "N/A") {
			numType = -1;
		} 
		Debug.Log ("当前的折扣为：" + curDisNum + " 类型为：" + txt + "  "+ numType);
		if (curBet != string.Empty) {
			WriteDiscSubt (curDisNum, long.Parse (curBet));
		}
		txtType.GetComponent<Text>().enabled = true;
		txtType.transform.Find("Texth").gameObject.SetActive(false);
		txtType.text = txt;
        // Labels containing "2D" use a smaller font, since they are longer than "4D" or "3D".
        if (txt.Contains("2D"))
        {
            txtType.fontSize = 20;
        }
        else
        {
            txtType.fontSize = 30;
        }
    }
	#endregion

	#region 数据清除和初始化
	/// <summary>
	/// 清除状态，灰暗
	/// </summary>
	public void ClearNumData()
	{
		if (curBtn != null)
        {
            StopCoroutine ("LoopFlash");
			curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			// A digit button with an empty slot, or a stake button with no stake, returns to the
			// grey placeholder; filled buttons keep showing their value.
			if (index != -1 && numBet[index] == -1 && curBtn.name!="ButtonBet") {
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("Texth").gameObject.SetActive(true);
			} 
			else if (curBet == string.Empty && curBtn.name =="ButtonBet") {
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("Texth").gameObject.SetActive(true);
			}
			// After this no button is current, so WirteNumData and WriteBetData skip their display
			// updates until another click.
			index = -1;
			curBtn = null;
		}
	}

	/// <summary>
	/// 确定初始化的中奖号码
	/// </summary>
	private void DetermineInitialNum()
	{
		if (numBet [index] == -1) {
			// UnityEngine.Random.Range with int arguments excludes the upper bound, so this yields
			// 0 through 8.
			curLuckNum = UnityEngine.Random.Range (0, 9);
		}
		else 
		{
			curLuckNum = numBet[index];
			// A digit equal to targetLuckNum is stepped back by one, wrapping 0 to 9, so start and
			// stop differ.
			if (curLuckNum == targetLuckNum) 
			{
				if (curLuckNum != 0) {
					curLuckNum--;
				}
				else 
				{
					curLuckNum = 9;
				}
			}
		}
	}

    /// <summary>
    /// 停止效果
    /// </summary>
    public void StopLucklyAnima()
    {
        // Needs curBtn set, as WirteLucklyNum does.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopCalendarAni();
    }
    #endregion

    #region 返回当前下注信息
    public long CurBetNum()
	{
		// An empty stake counts as zero; nonzero stakes are scaled by multiple.
		if (curBet == string.Empty) {
			return 0;
		}
		return (long.Parse(curBet)*multiple);
	}

    /// <summary>
    /// 当前是否为block
    /// </summary>
    /// <returns></returns>
    public bool CurBlock()
    {
        return isBlock;
    }

    /// <summary>
    /// 当前小计
    /// </summary>
    /// <returns></returns>
    public long CurSubtotal()
	{
		// The subtotal uses the room multiple, as the display does. Throws if curBet is empty.
		return (long)(long.Parse (curBet) * multiple - long.Parse (curBet) * multiple * (curDisNum / 10000f));
	}

	public long CurDisCount()
	{
		// Like CurSubtotal, this parses curBet and throws when no stake has been typed.
		return (long)(long.Parse (curBet) * multiple * (curDisNum / 10000f));
	}

	public int CurNumType()
	{
        if (UIGame40Root.GetInstance().speace4D == 1)
        {
            // Outside mode 1 the type is shifted by 20, so front 2D (3) is reported as 23.
            return numType;
        }
        else
        {
            return numType+20;
        }
	}

	public string CurNumsArray()
	{
		string numT = string.Empty;
		for (int i = 0; i < numBet.Length; i++) 
		{
			// Empty slots are skipped, so the string keeps only the digits in order. Example:
			// slots -1,3,7,-1 give "37"; the type tells which positions they were.
			if (numBet [i] != -1) {
                numT = numT + numBet[i];
			}
		}
		return numT;
	}

	#endregion

	#region 当未开奖时
	/// <summary>
	/// 当未开奖时
	/// </summary>
	public void RegestODSData()
	{
		//odds
		txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);

		//disc subtotal
		transform.Find ("TextDis").GetComponent<Text> ().enabled = false;
		transform.Find ("TextSubtotal").GetComponent<Text> ().enabled = false;
		transform.Find ("TextDis/Texth").GetComponent<Text> ().enabled = true;
		transform.Find ("TextSubtotal/Texth").GetComponent<Text> ().enabled = true;

	}
	#endregion

	#region 当前下注的消息
	public LotteryProto.oneBet CurBetData()
	{
		LotteryProto.oneBet daTa = new LotteryProto.oneBet ();
		daTa.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids from 4 up are sent as the room type; lower ids send the speace4D mode instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            daTa.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            daTa.roomType = UIGame40Root.GetInstance().speace4D;
        }
        if (UIGame40Root.GetInstance().speace4D == 1)
        {
            daTa.betType = numType;
        }
        else
        {
            daTa.betType = numType+20;
        }
        // Same digit string as CurNumsArray.
        string numT = string.Empty;
		for (int i = 0; i < numBet.Length; i++) 
		{
			if (numBet [i] != -1) {
                numT = numT + numBet[i];
			}
		}
        daTa.betNumber = numT;
		// The discount is sent as the truncated integer, the same value used in the payable amount
		// below.
		daTa.disc = (int)curDisNum;
		// Throws when no stake is typed, so callers need a nonempty curBet first.
		daTa.betJetton = long.Parse(curBet)*multiple;
		daTa.betType_2 = 0;
		// The payable amount is stake times multiple minus the discount share, computed in whole
		// numbers. Example: stake 10, multiple 100, disc 2000 gives 1000 - 200 = 800.
		long xia = daTa.betJetton - daTa.betJetton * (long)curDisNum / 10000;
		daTa.betActualJetton = xia;
		Debug.Log("当前传入服务器真实的钱数为：" + xia);
		return daTa;
	}
	#endregion


	public void ResetItemData()
	{
		// Resets by button count; numBet is cleared again by length below.
		for (int i = 0; i < numsBtn.Length; i++) 
		{
			numBet [i] = -1;
			numsBtn [i].transform.Find ("ImageBg").gameObject.SetActive (false);
			numsBtn [i].transform.Find ("TextS").gameObject.SetActive(false);
            numsBtn [i].transform.Find ("TextNum").gameObject.SetActive(false);
			numsBtn [i].transform.Find ("Texth").gameObject.SetActive(true);
		}
        //type
		txtType.GetComponent<Text>().enabled = false;
		txtType.transform.Find("Texth").gameObject.SetActive(true);

        //odds
		txtOdds.GetComponent<Text>().enabled = false;
		txtOdds.transform.Find ("Texth").gameObject.SetActive (true);

        //bet
		payBet.transform.Find ("ImageBg").gameObject.SetActive (false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find ("Texth").gameObject.SetActive(true);

        // Hides the odds, discount and subtotal as for a draw with no result yet.
        RegestODSData ();

		// Stopped before curBtn is cleared, since a running flash reads curBtn.
		StopCoroutine ("LoopFlash");
		curBtn = null; //当前按钮
		index = -1; //当前数字的索引--numBet[]
		for (int i = 0; i < numBet.Length; i++) 
		{
			numBet [i] = -1;
		}
		curBet = string.Empty; //当前下注钱数
		curLuckNum = 0; //当前数字
		targetLuckNum = 9; //停止数字
		numType = 0; //当前类型
		curDisNum = 0; //当前类型折扣
	}
}
