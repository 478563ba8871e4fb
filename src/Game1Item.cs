/*
 * One row of a four-digit lottery bet form, with four digit buttons and a stake button. Clicking a
 * button highlights it, makes it the target for digits and stake amounts fed in from outside, and
 * makes it flash while it is still empty. Each change to the digits works out the bet type from
 * which positions are filled, picks the matching discount from discT and refreshes the discount
 * and subtotal texts. CurBetData packs the digits, the stake times multiple and the discounted
 * amount into a LotteryProto.oneBet. The stake and subtotal read multiple, which stays 0 until
 * WriteMultiple is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//40幸运号码的Item

public class Game1Item : MonoBehaviour {
    [SerializeField] private Button[] numsBtn;     // 四个数字按钮
    [SerializeField] private Text txtType;         // 显示的类型
    [SerializeField] private Text txtOdds;         // 显示的赔率
    [SerializeField] private Text txtDiscount;     // 显示的折扣
    [SerializeField] private Text txtSubtotal;     // 显示的小计
    [SerializeField] private Button payBet;        // 签注的按钮   

    /// <summary>
    /// Zero-based row number. The title shows it plus one, and it is passed to CurClickItem on
    /// every click.
    /// </summary>
    private int curItemId;             // 当前的itemId
    /// <summary>
    /// Position of the selected digit button, or -1 when none is selected. Code that indexes numBet
    /// with it expects a digit button to have been clicked first.
    /// </summary>
    private int index = -1;            // 当前签注的按钮
    /// <summary>
    /// A value of -1 marks an empty position. The pattern of filled positions decides the bet type
    /// in WriteTypeText.
    /// </summary>
    private int[] numBet = new int[]   // 当前每个位置的数字
    { -1, -1, -1, -1 };
    /// <summary>
    /// Stake digits kept as text, at most four characters, so the highest stake is 9999.
    /// </summary>
    private string curBet = string.Empty;// 当前签注的钱
    private bool openFlash;              // 当前按钮闪烁
    /// <summary>
    /// The selected button, either a digit button or payBet, or null when nothing is selected.
    /// ButtonData reads it as the previous selection before the click handlers overwrite it.
    /// </summary>
    private GameObject curBtn;            // 当前点击的按钮
    private int curLuckNum;              // 当前动画的数字
    private int targetLuckNum = 9;        // 目标数字
    /// <summary>
    /// 0 = nothing entered, 1 = 4D, 2 = 3D, 3 = 2D Front, 4 = 2D Middle, 5 = 2D Rear, -1 = a
    /// pattern with no type.
    /// </summary>
    private int numType;                 // 当前类型判断
    /// <summary>
    /// Discount in units of 1/10000, copied from discT for the current bet type.
    /// </summary>
    private float curDisNum;             // 当前折扣
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();// 对比的折扣
    private int stopLucklyNum;    // 当前转盘停留的数字              
    private int multiple;//  倍数

    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// Each lambda captures its own copy, curIndexNums. Capturing the loop variable i instead would
    /// give every button the value 4 when clicked.
    /// </summary>
    void OnEnable() {
        for (int i = 0; i < 4; i++) {
            int curIndexNums = i;
            numsBtn[i].onClick.AddListener(() => {
                ClickNumBtn(numsBtn[curIndexNums].transform, curIndexNums);
            });
        }

        // 签注按钮的点击事件
        payBet.onClick.AddListener(() => {
            ClickBetBtn(payBet.transform);
        });
    }

    /// <summary>
    /// Removing the listeners here stops a second OnEnable from adding duplicates that would fire
    /// twice per click.
    /// </summary>
    void OnDisable() {
        for (int i = 0; i < 4; i++) {
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    //  写入倍数
    public void WriteMultiple(int mul) {
        multiple = mul;
    }

    // 写入itemId 
    public void WirteItemId(int num) {
        curItemId = num;
        // The title is one-based, so item 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    // 写入赔率
    public void WriteOdds(int odds) {
        WriteAllCoinData.WirteOddsNum(txtOdds, odds);
        // Each value text has a "Texth" child that acts as a placeholder. Showing the value goes
        // with hiding the placeholder.
        txtOdds.GetComponent<Text>().enabled = true;
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
    }

    // 写入折扣
    public void WriteDisc(LotteryProto.roomDisc disc) {
        discT = disc;
    }

    // 写入小计和折扣
    private void WriteDiscSubt(float dis, long bet) {
        // dis is in units of 1/10000 of the stake. For example, bet 100, multiple 2 and dis 500
        // give a discount of 10 and a subtotal of 190. The discount is cut to a whole number, as
        // the server charges it.
        txtSubtotal.text = MoneyConvert.GetThousandsSeparator(bet * multiple - bet * multiple * (long)dis / 10000);
        txtDiscount.text = MoneyConvert.GetThousandsSeparator(bet * multiple * (long)dis / 10000);

        // A zero discount or zero stake shows the placeholders instead of the computed zeros.
        if (dis == 0 || bet == 0) {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        } else {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }

    // 重置赔率按钮的颜色
    public void RegestODSData() {
        // Hides the odds text and both odds variants, then shows the placeholders for odds,
        // discount and subtotal.
        txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    // 签注的按钮的点击事件
    private void ClickBetBtn(Transform obj) {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        // ButtonData has to run before curBtn is reassigned, because it restores the look of the
        // previously selected button.
        ButtonData(obj);
        curBtn = obj.gameObject;

        // 如果当前钱有数据
        if (curBet != string.Empty) {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        } else {
            // 按钮闪烁
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    // 数字按钮的点击事件
    private void ClickNumBtn(Transform obj, int j) {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;
        // index is set only after ButtonData, because NumBtnOrBetBtn reads numBet[index] for the
        // previously selected digit button.
        ButtonData(obj);
        index = j;
        curBtn = obj.gameObject;

        // 如果当前数字有数据
        if (numBet[j] != -1) {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        } else {
            // 按钮闪烁
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    // 循环的闪烁效果
    IEnumerator LoopFlash() {
        // Toggles the "TextS" cursor every 0.7 seconds. Each pass restarts itself by name so that
        // StopCoroutine("LoopFlash") can stop it.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    // 按钮的颜色数据
    private void ButtonData(Transform obj) {
        // Stops any flashing, tells UIGame40Root about the click, then highlights the clicked
        // button.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        obj.Find("ImageBg").gameObject.SetActive(true);
        obj.Find("Texth").gameObject.SetActive(false);

        // 如果当前点击的不是上一个按钮
        if (curBtn != obj.gameObject && curBtn != null) {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // 如果上一个点击的是签注按钮
            if (curBtn.name == "ButtonBet") {
                NumBtnOrBetBtn(false);
                Debug.Log("上一个按钮是钱");
            } else {
                // 说明上一个按钮是 数字
                NumBtnOrBetBtn(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    // 判断当前是数字按钮还是签注按钮
    private void NumBtnOrBetBtn(bool isNum) {
        if (isNum) {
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

    // 写入数字按钮的数据
    public void WirteNumData(int num) {
        if (curBtn != null) {
            StopCoroutine("LoopFlash");
            // A num of -1 empties the position and the button goes back to flashing. In both cases
            // the bet type is recomputed.
            numBet[index] = num;

            if (num != -1) {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            } else {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            // 显示类型
            WriteTypeText();
        }
    }

    // 写入罗盘数字
    public void WirteLucklyNum(int num) {
        // 如果当前数字未设置
        int tempBeginNum = 0;

        // The animation starts from the current digit, or from 0 when the position is empty.
        if (numBet[index] != -1) {
            tempBeginNum = numBet[index];
        }
        // If the target equals the start digit, the target steps to the next digit so the
        // animation always moves: 4 gives 5, 9 wraps to 0, and 0 gives 1.
        if (tempBeginNum == num) {
            if (num == 0) {
                num = 1;
            } else if (num == 9) {
                num = 0;
            } else {
                num++;
            }
        }
        stopLucklyNum = num;
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(tempBeginNum, num);
    }

    // 写入签注金额
    public void WriteBetData(int bet) {
        // 减少
        if (bet == -1) {
            // A bet of -1 works as backspace and drops the last digit. For example, "123" becomes
            // "12".
            if (curBet != string.Empty) {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        } else if (curBet == string.Empty && bet != 0 && curBet.Length < 4) {
            curBet += bet;
        } else if (curBet != string.Empty && curBet.Length < 4) {
            curBet += bet;
        }

        if (curBtn != null) {
            StopCoroutine("LoopFlash");
            // An empty stake is passed as 0, which hides the discount and subtotal values.
            WriteDiscSubt(curDisNum, curBet == string.Empty ? 0 : long.Parse(curBet));
            if (curBet != string.Empty) {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            } else {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
        }
    }

    // 写入文字   
    private void WriteTypeText() {
        string tempText = "N/A";
        numType = 0;
        curDisNum = 0;

        // The item is first marked legal. Only a pattern matched by none of the cases below marks
        // it illegal.
        UIGame40Root.GetInstance().CurIllegalItem(true);

        // 按序列锁号     假设1 2 3 4 就有1种组合
        if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] != -1) {
            tempText = "4D";
            numType = 1;
            curDisNum = discT.disc_4d;
        } else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1) {
            // 3D    假设1 2 3 - = 1 前组合  假设1 2 3 4 中选3个就有4种组合  
            tempText = "3D";
            numType = 2;
            curDisNum = discT.disc_3d;
        } else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] == -1 && numBet[0] == -1) {
            // 2D  尾部  假设1 2 - - = 1 前组合  假设1 2 3 4 中选2个就有6种组合 
            tempText = "2D Rear";
            numType = 5;
            curDisNum = discT.disc_2d;
        } else if (numBet[3] == -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1) {
            // 2D  中间部  假设1 2 - - = 1 前组合  假设1 2 3 4 中选2个就有6种组合  
            tempText = "2D Middle";
            numType = 4;
            curDisNum = discT.disc_2d;
        } else if (numBet[3] == -1 && numBet[2] == -1 && numBet[1] != -1 && numBet[0] != -1) {
            // 2D  的前部 假设1 2 - - = 1 前组合  假设1 2 3 4 中选2个就有6种组合  
            tempText = "2D Front";
            numType = 3;
            curDisNum = discT.disc_2d;
        } else if (numBet[0] == -1 && numBet[1] == -1 && numBet[2] == -1 && numBet[3] == -1) {
            // With every position empty, the type placeholder is shown and the method returns
            // early. numType and curDisNum stay 0 and the subtotal is not refreshed.
            txtType.GetComponent<Text>().enabled = false;
            txtType.transform.Find("Texth").gameObject.SetActive(true);
            return;
        } else {
            UIGame40Root.GetInstance().CurIllegalItem(false);
        }


        if (tempText == "N/A") {
            numType = -1;
        }
        // The subtotal is redrawn with the new discount only when a stake has been entered.
        if (curBet != string.Empty) {
            WriteDiscSubt(curDisNum, long.Parse(curBet));
        }
        txtType.GetComponent<Text>().enabled = true;
        txtType.transform.Find("Texth").gameObject.SetActive(false);
        txtType.text = tempText;
    }

    // 清除当前的数据
    public void ClearNumData() {
        // Deselects the current button. Its placeholder is restored when the digit position or the
        // stake it stands for is empty.
        if (curBtn != null) {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);

            if (index != -1 && numBet[index] == -1) {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }

            // 如果当前有数据
            if (curBet == string.Empty && curBtn.name == "ButtonBet") {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }

    // 确定数字的初始值
    void DetermineInitialNum() {
        // Random.Range with int bounds excludes the upper bound, so an empty position starts at 0
        // through 8.
        if (numBet[index] == -1) {
            curLuckNum = Random.Range(0, 9);
        } else {
            curLuckNum = numBet[index];
            // A start digit equal to targetLuckNum is moved back by one, so 9 with target 9 starts
            // at 8. A 0 wraps to 9.
            if (curLuckNum == targetLuckNum) {
                if (curLuckNum != 0) {
                    curLuckNum--;
                } else {
                    curLuckNum = 9;
                }
            }
        }
    }

    public void StopLucklyAnima()
    {
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopCalendarAni();
    }

    // 获取当前签注的钱 
    public long CurBetNum() {
        // Returns the stake times the multiple. For example, "150" with multiple 3 gives 450. An
        // empty stake gives 0.
        if (curBet == string.Empty) {
            return 0;
        }
        Debug.Log("当前倍数为:" + multiple + "当前签署为： " + long.Parse(curBet) * multiple);
        return long.Parse(curBet) * multiple;
    }

    // 获取当前的类型
    public int CurNumType() {
        return numType;
    }

    // 获取数字
    public int[] CurNumsArray() {
        // Returns the array itself, not a copy, so a caller's changes alter this item's digits.
        return numBet;
    }

    // 获取当前签注的CurItemID
    public LotteryProto.oneBet CurBetData() {
        LotteryProto.oneBet cur = new LotteryProto.oneBet();
        cur.countryType = UIGame40Root.GetInstance().curCountryId;

        // Game ids of 4 and above are sent as the room type. Below that, speace4D is used instead.
        if (UIGame40Root.GetInstance().curGameId >= 4) {
            cur.roomType = UIGame40Root.GetInstance().curGameId;
        } else {
            cur.roomType = UIGame40Root.GetInstance().speace4D;
        }
        // betType is numType when speace4D is 1, and numType + 20 otherwise. So 3D is sent as 2 or
        // as 22.
        if (UIGame40Root.GetInstance().speace4D == 1) {
            cur.betType = numType;
        } else {
            cur.betType = numType + 20;
        }
        string tempBet = string.Empty;

        // Filled digits are joined in position order and empty ones are skipped. {-1, 1, 2, 3}
        // gives "123".
        for (int i = 0; i < numBet.Length; i++) {
            if (numBet[i] != -1) {
                tempBet += numBet[i];
            }
        }
        cur.betNumber = tempBet;
        // Expects a stake to have been entered, since curBet is parsed directly here.
        cur.betJetton = long.Parse(curBet) * multiple;
        cur.betType_2 = 0;
        // Same whole-number discount as the subtotal. A jetton of 1000 with curDisNum 300 gives
        // 1000 - 30 = 970.
        cur.betActualJetton = cur.betJetton - cur.betJetton * (long)curDisNum / 10000;
        return cur;
    }

    // 重置全部的item 数据
    public void ResetItemData() {
        // Returns every digit button, the stake button and the type, odds, discount and subtotal
        // texts to their empty, placeholder state. The selection and the stored values are then
        // cleared as well.
        for (int i = 0; i < numsBtn.Length; i++) {
            numBet[i] = -1;
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
        }
        txtType.GetComponent<Text>().enabled = false;
        txtType.transform.Find("Texth").gameObject.SetActive(true);

        txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);

        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();
        StopCoroutine("LoopFlash");
        curBtn = null;
        index = -1;
        curBet = string.Empty;
        numType = 0;
        curDisNum = 0;
    }
}
