/*
 * Runs one bet row: a bet-amount button plus number buttons whose digits and amount arrive through
 * calls from the screen controller, with the focused button blinking until it holds a value. The
 * row remembers the focused button in curBtn and the digit slot in index, so input calls only take
 * effect after a button click has set them. Each change to the amount recomputes discount and
 * subtotal from the multiplier, odds and discount rate. The controller reads those figures back to
 * build totals and the outgoing bet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Game14Item : MonoBehaviour
{
    /// <summary>
    /// Row position set by WirteItemId; it drives the title text and the numType code.
    /// </summary>
    private int curItemId;
    private bool openFlash;
    /// <summary>
    /// Button that currently has focus and receives every digit or amount write; null when nothing
    /// is selected.
    /// </summary>
    private GameObject curBtn;
    [SerializeField]
    private Text txtDiscount, txtSubtotal, txtOdds;
    [SerializeField]
    private Button payBet;
    private int curLuckNum;
    /// <summary>
    /// Which numBet slot the focused number button edits; -1 means no number button is selected.
    /// </summary>
    private int index = -1;
    /// <summary>
    /// Two digit slots; -1 marks an empty slot.
    /// </summary>
    private int[] numBet = { -1, -1 };
    /// <summary>
    /// Amount held as a digit string so single digits can be appended or removed; empty means no
    /// bet.
    /// </summary>
    private string curBet = string.Empty;
    private int numType, curDisNum, multiple;
    private float oddsN;
    private double discN, subtoN;
    private int targetLuckNum = 9, stopLucklyNum;
    public delegate void oddsDelegete();
    public oddsDelegete writeOdds;

    // Use this for initialization
    void Start()
    {
        ResetItemData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // The listener is added on every enable and removed in OnDisable, so the button never
        // holds two copies of it.
        payBet.onClick.AddListener(delegate { ClickBetBtn(payBet.transform); });
    }

    private void OnDisable()
    {
        payBet.onClick.RemoveAllListeners();
    }


    /// <summary>
    /// 写入当前选项的状态
    /// </summary>
    /// <param name="num"></param>
    public void WirteItemId(int num)
    {
        curItemId = num;
        base.transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
        // Maps the row position to a code as 1001 + (id % 3) * 3 + id / 3; for example, id 5 gives
        // 1001 + 6 + 1 = 1008. Positions outside 0–8 leave numType unchanged, and a numType of 0
        // is skipped by the controller's totals.
        switch (curItemId)
        {
            case 0:
                numType = 1001;
                break;
            case 1:
                numType = 1004;
                break;
            case 2:
                numType = 1007;
                break;
            case 3:
                numType = 1002;
                break;
            case 4:
                numType = 1005;
                break;
            case 5:
                numType = 1008;
                break;
            case 6:
                numType = 1003;
                break;
            case 7:
                numType = 1006;
                break;
            case 8:
                numType = 1009;
                break;
        }
    }

    /// <summary>
    /// 点击押注按钮
    /// </summary>
    /// <param name="obj"></param>
    private void ClickBetBtn(Transform obj)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        ButtonData(obj);
        curBtn = obj.gameObject;
        // An amount that is already entered is shown at once; an empty amount makes the
        // placeholder blink.
        if (curBet != string.Empty)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 点击数据按钮
    /// </summary>
    /// <param name="obj"></param>
    private void ClickNumBtn(Transform obj, int j)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;
        ButtonData(obj);
        // index is set only after ButtonData, so that restoring the previously focused number
        // button still checks that button's own slot.
        this.index = j;
        curBtn = obj.gameObject;
        if (numBet[j] != -1)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Shows TextS for 0.7 s, hides it for 0.7 s, then starts a fresh copy of itself. Every cycle
    /// runs under the same name, so StopCoroutine("LoopFlash") ends the blinking whatever cycle it
    /// is in.
    /// </summary>
    IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }


    /// <summary>
    /// Stops any blink, notifies the root, highlights the clicked button and hides its placeholder.
    /// It then tidies the previously focused button, if a different one exists, before curBtn is
    /// replaced.
    /// </summary>
    private void ButtonData(Transform obj)
    {
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        obj.Find("ImageBg").gameObject.SetActive(true);
        obj.Find("Texth").gameObject.SetActive(false);
        if (curBtn != obj.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // The button's object name decides whether the previous button held the amount or a
            // digit.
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

    /// <summary>
    /// Acts on curBtn while it still points at the previous button. The placeholder comes back only
    /// when that button's value is empty, otherwise it stays hidden.
    /// </summary>
    private void NumBtnOrBetBtn(bool isNum)
    {
        if (isNum)
        {
            if (numBet[index] == -1)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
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

    /// <summary>
    /// 写入当前的数据到数字选项上
    /// </summary>
    public void WirteNumData(int num)
    {
        if (curBtn != null)
        {
            // Stopping first prevents the blink from toggling TextS over the digit that is about
            // to be shown.
            StopCoroutine("LoopFlash");
            numBet[index] = num;
            // Passing -1 empties the slot and restarts the blink.
            if (num != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            // Tells the root whether both digit slots are filled.
            WriteTypeText();
        }
    }

    /// <summary>
    /// 写入当前的幸运数字
    /// </summary>
    public void WirteLucklyNum(int num)
    {
        // Starts the flip animation from the slot's digit, or 0 if the slot is empty, toward num.
        // If they are equal, num is moved on by one (0→1, 9→0, otherwise +1) so the animation
        // always changes digit; for example, slot 4 with num 4 animates 4→5. index must already
        // point at a slot.
        int curNum = 0;
        if (numBet[index] != -1)
        {
            curNum = numBet[index];
        }
        if (curNum == num)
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
        stopLucklyNum = num;
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(curNum, num);
    }

    /// <summary>
    /// 写入当前的押注
    /// </summary>
    public void WriteBetData(int bet)
    {
        // -1 deletes the last digit. Any other value is appended only while the length stays under
        // betCount, and a leading 0 is refused. With betCount 3: "12" plus 5 gives "125", and a
        // further 7 is ignored.
        if (bet == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && bet != 0)
            {
                if (curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += bet;
                }
            }
            else
            {
                if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += bet;
                }
            }
        }
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                // The stored discount rate and the parsed amount feed the discount and subtotal
                // recalculation.
                WriteDiscSubt(curDisNum, int.Parse(curBet));
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                // An empty amount resets the figures to zero and shows the placeholders again.
                WriteDiscSubt(0, 0);
            }
        }
    }

    /// <summary>
    /// 写入当前的提示
    /// </summary>
    private void WriteTypeText()
    {
        // Reports true only when both slots hold digits.
        if (numBet[0] != -1 && numBet[1] != -1)
        {
            UIGame40Root.GetInstance().CurIllegalItem(true);
        }
        else
        {
            UIGame40Root.GetInstance().CurIllegalItem(false);
        }
    }

    /// <summary>
    /// 清理当前的所有数字
    /// </summary>
    public void ClearNumData()
    {
        if (curBtn != null)
        {
            // Drops focus: clears the highlight and brings back the placeholder on an empty number
            // button or an empty amount button, then forgets both curBtn and index.
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (index != -1)
            {
                if (numBet[index] == -1)
                {
                    curBtn.transform.Find("TextS").gameObject.SetActive(false);
                    curBtn.transform.Find("Texth").gameObject.SetActive(true);
                }
            }
            if (curBet == string.Empty)
            {
                if (curBtn.name == "ButtonBet")
                {
                    curBtn.transform.Find("TextS").gameObject.SetActive(false);
                    curBtn.transform.Find("Texth").gameObject.SetActive(true);
                }
            }
            index = -1;
            curBtn = null;
        }
    }

    /// <summary>
    /// 确定动画初始数字
    /// </summary>
    private void DetermineInitialNum()
    {
        // With an empty slot it picks a random start; Random.Range with int bounds excludes the
        // upper bound, so the start is 0–8. A filled slot equal to targetLuckNum moves down by
        // one, with 0 wrapping to 9.
        if (numBet[index] == -1)
        {
            curLuckNum = UnityEngine.Random.Range(0, 9);
        }
        else
        {
            curLuckNum = numBet[index];
            if (curLuckNum == targetLuckNum)
            {
                if (curLuckNum != 0)
                {
                    curLuckNum--;
                }
                else
                {
                    curLuckNum = 9;
                }
            }
        }
    }
    public void StopLucklyAnima()
    {
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopCalendarAni();
    }

    /// <summary>
    /// 写入当前的odds
    /// </summary>
    public void WriteOdds(int odds)
    {
        // Odds arrive scaled by 10000; for example, 25000 is stored as 2.5, and a negative value
        // switches WriteDiscSubt to its second formula.
        oddsN = odds / 10000f;
        WriteAllCoinData.WriteOddsQuickGame(txtOdds, odds);
    }
    /// <summary>
    /// 写入当前的折扣
    /// </summary>
    public void WriteDisc(LotteryProto.roomDisc disc)
    {
        // Stored as a rate in ten-thousandths and applied on the next amount change.
        curDisNum = disc.disc_normal;
    }

    /// <summary>
    /// 写入当前的倍率
    /// </summary>
    public void WriteMultiple(int mul)
    {
        multiple = mul;
    }

    /// <summary>
    /// 写入当前的折扣信息
    /// </summary>
    private void WriteDiscSubt(float dis, int bet)
    {
        // betAll = bet × multiple, and the discount is betAll × dis / 10000. With bet 100,
        // multiple 2 and dis 2500: betAll 200, discount 50, subtotal 150. For negative odds the
        // base becomes betAll × (1 + |odds|); at odds -0.5 that base is 300, the discount 75 and
        // the subtotal 225. Displayed values are truncated to long.
        float betAll = (float)bet * multiple;
        Debug.Log("当前的Odds为" + oddsN);
        if (oddsN >= 0)
        {
            txtDiscount.text = MoneyConvert.GetThousandsSeparator((long)(betAll * (dis / 10000f)));
            txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long)(betAll - (betAll * (dis / 10000f))));
            discN = betAll * (dis / 10000f);
            subtoN = betAll - (betAll * (dis / 10000f));
        }
        else
        {
            txtDiscount.text = MoneyConvert.GetThousandsSeparator((long)((betAll * (oddsN * -1) + betAll) * (dis / 10000f)));
            txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long)(betAll * (oddsN * -1) + betAll - (betAll * (oddsN * -1) + betAll) * (dis / 10000f)));
            discN = (betAll * (oddsN * -1) + betAll) * (dis / 10000f);
            subtoN = betAll * (oddsN * -1) + betAll - (betAll * (oddsN * -1) + betAll) * (dis / 10000f);
        }
        // A zero bet hides the figures and shows their placeholder texts instead.
        if (bet == 0)
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }
    /// <summary>
    /// 第一次打开的时候写入当前的数据
    /// </summary>
    public void RegestODSData()
    {
        // Puts the discount and subtotal labels into their empty state, showing placeholders in
        // place of figures.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextDis/Texth").gameObject.SetActive(true);
        transform.Find("TextSubtotal/Texth").gameObject.SetActive(true);
    }
    /// <summary>
    /// 当前的押注总金额
    /// </summary>
    public int CurBetNum()
    {
        // An empty amount gives 0. Otherwise the digits are multiplied by the multiplier; for
        // example, "25" at multiple 3 gives 75.
        if (curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(curBet) * multiple;
    }

    /// <summary>
    /// 当前的总额
    /// </summary>
    public long CurSubtotal()
    {
        // The fractional part left by the float math is truncated.
        return (long)subtoN;
    }
    /// <summary>
    /// 当前的折扣
    /// </summary>
    public long CurDisCount()
    {
        return (long)discN;
    }
    /// <summary>
    /// 当前的numType
    /// </summary>
    public int CurNumType()
    {
        return numType;
    }

    /// <summary>
    /// 当前的押注信息
    /// </summary>
    public LotteryProto.oneBet CurBetData()
    {
        // Needs a non-empty curBet, because long.Parse cannot read an empty string. The room type
        // is curGameId when it is 4 or more, otherwise speace4D.
        LotteryProto.oneBet _oneBet = new LotteryProto.oneBet
        {
            countryType = UIGame40Root.GetInstance().curCountryId,
            roomType = UIGame40Root.GetInstance().curGameId >= 4 ? UIGame40Root.GetInstance().curGameId : UIGame40Root.GetInstance().speace4D,
            betType = numType,
            betNumber = "0",
            betJetton = long.Parse(curBet) * multiple,
            betType_2 = 0
        };
        return _oneBet;
    }

    /// <summary>
    /// 重置所有状态
    /// </summary>
    public void ResetItemData()
    {
        // Returns the row to its start state: the bet button shows only its placeholder, both
        // slots and the amount are empty, focus is cleared and the figures are zeroed. It runs
        // from Start and from the controller's ClearGameData.
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();
        openFlash = false;
        StopCoroutine("LoopFlash");
        curBtn = null;
        index = -1;
        for (int i = 0; i < numBet.Length; i++)
        {
            numBet[i] = -1;
        }
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        discN = 0;
        subtoN = 0;
    }
}
