/*
 * Drives one two-digit betting row: two digit buttons and an amount button, with the odds,
 * discount and subtotal readouts beside them. A click selects a button through ButtonData, which
 * tells UIGame40Root which item and button kind is active and restores the previously selected
 * button's placeholder. Keypad input then comes back through WirteNumData and WriteBetData, which
 * write into numBet and curBet for the selected button. An empty selected button blinks through
 * the LoopFlash coroutine. Each edit recomputes the discount and subtotal, and the purchase
 * methods read numBet, curBet and multiple to build the outgoing bet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game7Item : MonoBehaviour {  
    [SerializeField]
    private Button[] numsBtn;
    [SerializeField]
    private Text[] txtOdds;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Button payBet;
    /// <summary>
    /// index is the digit slot of the selected button and is -1 when none is selected; curItemId is
    /// this row's position in the list.
    /// </summary>
    private int index = -1, curItemId;    
    private bool openFlash;
    private GameObject curBtn;
    /// <summary>
    /// Each slot holds a digit, or -1 while it is empty.
    /// </summary>
    private int[] numBet = new int[2] { -1,-1 };
    /// <summary>
    /// The amount is kept as typed digit text, so backspace can drop the last character; it is
    /// parsed to int only when a number is needed.
    /// </summary>
    private string curBet = string.Empty;
    private int curLuckNum;
    private int targetLuckNum = 9;
    /// <summary>
    /// Set by WriteTypeText: 0 when neither digit is set, -1 when only one is set, and 301 when
    /// both are set.
    /// </summary>
    private int numType;
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();
    /// <summary>
    /// A discount in parts per ten thousand, taken from disc_normal in WriteDisc; 500 means 5%.
    /// </summary>
    private float curDisNum;
    /// <summary>
    /// Multiplier applied to the typed amount in every total and in the outgoing bet.
    /// </summary>
    private int multiple;
    private int stopLucklyNum;

    void Start () {
        RegestODSData();
	}
    void Update() {
        
    }
    void OnEnable() {
        for (int i = 0; i < 2; i++) {
            // Copying i into j gives each closure its own index; without the copy, both listeners
            // would see the loop's final value of 2.
            var j = i;
            numsBtn[i].onClick.AddListener(() => { ClickNumBtn(numsBtn[j].transform, j); });
        }
        payBet.onClick.AddListener(() => { ClickBetBtn(payBet.transform); });
    }

    /// <summary>
    /// Listeners are removed here because OnEnable adds them again, and without this each re-enable
    /// would stack duplicate handlers.
    /// </summary>
    void OnDisable() {
        for (int i = 0; i < 2; i++) {
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    //写入序号
    public void WirteItemId(int num) {
        curItemId = num;
        // The displayed number is one-based, so item 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId+1) + ".";
    }
    private void ClickBetBtn(Transform obj) {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        // ButtonData must run before curBtn is reassigned, because it compares the clicked object
        // with the previous selection.
        ButtonData(obj);       
        curBtn = obj.gameObject;
        // A filled button shows its value; an empty one starts blinking its TextS prompt.
        if (curBet != string.Empty) {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        } else {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }
    private void ClickNumBtn(Transform obj, int j) {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;
        ButtonData(obj);
        // index is set only after ButtonData, so ButtonData's check of the previous digit button
        // still reads that button's own slot.
        index = j;
        curBtn = obj.gameObject;
        if (numBet[j]!= -1) { 
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        } else {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
       
    }
    //闪烁
    IEnumerator LoopFlash() {
        // One blink cycle lasts 1.4 seconds; each cycle starts a fresh copy by name, so
        // StopCoroutine("LoopFlash") can stop whichever copy is running.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }
    //改变值
    private void ButtonData(Transform obj) {
        // Stops any blink before the selection changes, so only one button flashes at a time.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        obj.Find("ImageBg").gameObject.SetActive(true);       
        obj.Find("Texth").gameObject.SetActive(false);
        // The previous button loses its highlight and, if it is still empty, shows its Texth
        // placeholder again.
        if (curBtn != obj.gameObject && curBtn !=null) {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // Buttons are told apart by their GameObject name; only the amount button is named
            // "ButtonBet".
            if (curBtn.name == "ButtonBet") {
                //上一个是下注按钮
                NumBtnOrBetBtn(false);
                Debug.Log("上一个按钮是钱");
            } else {
                //上一个按钮是数字
                NumBtnOrBetBtn(true);
                Debug.Log("上一个按钮是数字");
            }      
        }
    }
    //是数字按钮还是下注
    private void NumBtnOrBetBtn(bool isNum) {
        if(isNum) { 
            // A digit button counts as empty while its slot is -1.
            if (numBet[index] == -1) {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            } else {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        } else {
            if (curBet == string.Empty) {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            } else {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }

    #region 数据操作
    //写入数字数据
    public void WirteNumData(int num) {
        if (curBtn != null) {       
            StopCoroutine("LoopFlash");
            // A num of -1 clears the slot and leaves the same button selected and blinking.
            numBet[index] = num;           
            if (num != -1) {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                // Entering a digit moves the selection forward: the first digit button goes to the
                // second, and the second goes to the amount button.
                if (index == 0) {
                    ClickNumBtn(numsBtn[index + 1].transform, index + 1);
                } else {
                    ClickBetBtn(payBet.transform);
                }
            } else {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            // The type is refreshed only when a button was selected, because only then did numBet
            // change.
            WriteTypeText();
        }
        // The subtotal is recomputed even when nothing was selected, using 0 while no amount has
        // been typed.
        if(curBet != string.Empty) {
            WriteDiscSubt(curDisNum, int.Parse(curBet));
        } else {
            WriteDiscSubt(curDisNum, 0);
        }
    }
    //写入幸运数字
    public void WirteLucklyNum(int num) {
        // An empty slot is treated as 0 as the starting face of the animation.
        int temp = 0;
        if (numBet[index] != -1) {
            temp = numBet[index];
        }
        // The end value is shifted so that it always differs from the start: 0 becomes 1, 9
        // becomes 0, and any other value goes up by one. For example, a start of 4 with a drawn 4
        // stops on 5.
        if ( temp == num) {
            if (num == 0) {
                num = 1;
            } else if (num == 9) {
                num = 0;
            } else {
                num++;
            }
        }
        stopLucklyNum = num;
        // Uses index and curBtn, so a digit button must already be selected.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(temp, num);
    }
    //写入钱
    public void WriteBetData(int bet) {
        // A value of -1 works as backspace and removes the last typed digit.
        if (bet == -1) {
            if (curBet !=string.Empty) {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        } else {
            // A leading zero is refused, and the length is capped at the root's betCount. For
            // example, with a cap of 5, "12" followed by 3 becomes "123", while 0 on an empty
            // amount is ignored.
            if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount) {// 由空去最开始不能为零
                curBet += bet;
            } else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount){
                curBet += bet;
            }
        }
        // The typed text is updated even with no selection; only the display and the subtotal
        // depend on curBtn.
        if (curBtn != null) {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty) {
                WriteDiscSubt(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            } else {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                WriteDiscSubt(curDisNum, 0);
            }
        }
    }
    //写入下注的类型
    void WriteTypeText() {
        // -1 marks a partial entry, which WriteDiscSubt treats like an empty one.
        if (numBet[0] == -1 || numBet[1] == -1) {   // 两个数字中任意一个为-1
            numType = -1;
        } else {
            numType = 301;
        }
        // This check runs after the first so that 0 overrides -1 when both slots are empty.
        if (numBet[0] == -1 && numBet[1] == -1) {// 两个数字都为-1
            numType = 0;
        }
    }
    //清除数字
    public void ClearNumData() {
        if (curBtn != null) {
            StopCoroutine("LoopFlash");    
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // Only an empty button gets its placeholder back, and each branch checks the button
            // kind by name.
            if (index != -1 && numBet[index] == -1 && curBtn.name != "ButtonBet") {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            if (curBet == string.Empty && curBtn.name == "ButtonBet") {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            // Clearing index and curBtn ends the selection, so later keypad input is ignored until
            // a button is clicked.
            index = -1;
            curBtn = null;
        }
    }
    // 确定初始幸运数
    private void DetermineInitialNum() {
        if (numBet[index] == -1) {
            // Random.Range with ints excludes the upper bound, so this yields 0 to 8.
            curLuckNum = Random.Range(0, 9);
        } else {
            curLuckNum = numBet[index];
            // A digit equal to targetLuckNum steps down by one; 0 wraps to 9.
            if(curLuckNum == targetLuckNum) {
                if(curLuckNum != 0) {
                    curLuckNum -= 1;
                } else {
                    curLuckNum = 9;
                }                
            }
        }
    }
    public void StopLucklyAnima() {
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopCalendarAni();
    }
    //购买按钮-获取当前下注类型
    public int CurNumType() {
        return numType;
    }
    //购买按钮-获取当前下注数字
    public int[] CurNumsArray() {
        return numBet;
    }
    #endregion
    #region 赔率折扣金额
    //写入赔率
    public void WriteOdds(LotteryProto.roomOdds a) {
        // Bet types 301, 302 and 303 map to odds slots 0, 1 and 2; any other type writes no text
        // but still resets the layout below.
        switch (a.betType) {
            case 301:
                WriteAllCoinData.WirteOddsNum(txtOdds[0], a.odds);
                break;
            case 302:
                WriteAllCoinData.WirteOddsNum(txtOdds[1], a.odds);
                break;
            case 303:
                WriteAllCoinData.WirteOddsNum(txtOdds[2], a.odds);
                break;
        }
        // Reverses the large centred "-" layout that RegestODSData sets.
        txtOdds[0].fontSize = 24;txtOdds[1].fontSize = 24;txtOdds[2].fontSize = 24;
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-76.1f, 0f);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, 0f);
        txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 0f);
    }
    public void WriteOddsSpec(int bettype,int odds) {
        Debug.Log("当前是特殊类型odd: " + odds);
        switch (bettype) {
            case 301:
                WriteAllCoinData.WirteOddsNum(txtOdds[0], odds);
                break;
            case 302:
                WriteAllCoinData.WirteOddsNum(txtOdds[1], odds);
                break;
            case 303:
                WriteAllCoinData.WirteOddsNum(txtOdds[2], odds);
                break;
        }
        txtOdds[0].fontSize = 24; txtOdds[1].fontSize = 24; txtOdds[2].fontSize = 24;
        // Same layout as WriteOdds, but each slot sits 12 units lower.
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-76.1f, -12f);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, -12f);
        txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, -12f);
    }
    //写入折扣
    public void WriteDisc(LotteryProto.roomDisc disc) {
        // Only the normal discount rate feeds the totals.
        discT = disc;
        curDisNum = disc.disc_normal; 
    }
    public void WriteMultiple(int mul) {
        multiple = mul;
    }
    //写入折扣of小计
    void WriteDiscSubt(float dis,int bet) {
        //bet下注量
        //dis折扣
        //1.小计
        txtSubtotal.text = MoneyConvert.GetThousandsSeparator((int)(bet*multiple - bet*multiple * (dis / 10000)));
        // Discount is bet × multiple × dis / 10000, and the subtotal is the rest, both truncated
        // to int. For example, bet 50, multiple 2 and dis 500 give a discount of 5 and a subtotal
        // of 95.
        txtDiscount.text = MoneyConvert.GetThousandsSeparator((int)(bet * multiple * (dis / 10000)));
        // Incomplete digits reset the whole readout, odds included; complete digits with no amount
        // hide only the totals; otherwise the totals replace their placeholders.
        if(numType <= 0) {
            RegestODSData();
        } else if( bet <= 0) {
            RegestODSData(false);
        } else {
            this.transform.Find("TextDis").GetComponent<Text>().enabled = true;
            this.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            this.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            this.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }
    //注册ODS数据
    public void RegestODSData(bool isshow = true) {
        this.transform.Find("TextDis").GetComponent<Text>().enabled = false;
        this.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        this.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        this.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        // The odds are reset to large "-" only when isshow is true, so a missing amount keeps the
        // odds already written.
        if (isshow) {
            txtOdds[0].text = "-";
            txtOdds[1].text = "-";
            txtOdds[2].text = "-";
            txtOdds[0].fontSize = 80; txtOdds[1].fontSize = 80; txtOdds[2].fontSize = 80;
            txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-81.9f, 2f);
            txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-24f, 2f);
            txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 2f);
            txtOdds[0].alignment = TextAnchor.MiddleCenter; txtOdds[1].alignment = TextAnchor.MiddleCenter; txtOdds[2].alignment = TextAnchor.MiddleCenter;
        }        
    }
    //购买-计算下注额
    public int CurBetNum() {
        if (curBet == string.Empty) {
            return 0;
        }
        // Unlike the two methods below, this returns 0 for an empty amount.
        return int.Parse(curBet)*multiple;
    }
    //获取小计
    public long CurSubtotal() {
        // int.Parse needs curBet to hold digits, so call this only after an amount was typed; the
        // arithmetic matches WriteDiscSubt.
        return (long)(int.Parse(curBet) * multiple - (int.Parse(curBet) * multiple) * (curDisNum / 10000));
    }
    public long CurDisCount() {
        return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000));
    }
    //购买-生成购买消息
    public LotteryProto.oneBet CurBetData() {
        LotteryProto.oneBet msg = new LotteryProto.oneBet();     
        msg.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids of 4 and above are sent directly as the room type; lower ids use speace4D from
        // the root.
        if(UIGame40Root.GetInstance().curGameId >=4)       
            msg.roomType = UIGame40Root.GetInstance().curGameId;
        else msg.roomType = UIGame40Root.GetInstance().speace4D;
        msg.betType = 301;       
        if (numBet[0] != -1 && numBet[1] != -1) {
            // The two digits are joined as text, so 0 and 7 give "07"; the number is left unset
            // unless both digits are filled.
            msg.betNumber = numBet[0].ToString() + numBet[1].ToString();
        }        
        // long.Parse widens the product to long before it is assigned to betJetton.
        msg.betJetton = long.Parse(curBet) * multiple;
        msg.betType_2 = 0;
        return msg;
    }

    //重置数据
    public void ResetItemData() {
        // numsBtn.Length indexes numBet, so it must not exceed numBet's two slots.
        for (int i = 0; i < numsBtn.Length; i++) {
            numBet[i] = -1;
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();
        openFlash = false;      
        StopCoroutine("LoopFlash");
        curBtn = null;
        index = -1;
        for (int i = 0; i < numBet.Length; i++) {
            numBet[i] = -1;
        }
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;
    }
    #endregion
}
