/*
 * Drives one betting row: two digit slots and a bet-amount button, each with child objects ImageBg
 * (highlight), Texth (placeholder), TextS (blinking cursor) and TextNum (entered value). Clicking
 * a slot makes it the current button, deselects the previous one and blinks a cursor until a value
 * arrives. WirteNumData and WriteBetData then write into the selected slot, report completeness to
 * UIGame40Root and recompute discount and subtotal from the values given by WriteMultiple,
 * WriteOdds and WriteDisc. The parent reads results through the Cur* getters and clears the row
 * with ResetItemData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

public class Game13Item : MonoBehaviour
{
    [SerializeField]
    private Text txtDiscount;

    [SerializeField]
    private Text txtSubtotal;

    [SerializeField]
    private Text txtOdds;

    [SerializeField]
    private Button payBet;

    /// <summary>
    /// Zero-based row index; the title shows it plus one, and WirteItemId derives numType from it.
    /// </summary>
    private int curItemId;

    private bool openFlash = false;

    /// <summary>
    /// Button currently taking input, or null when nothing in this row is selected; most display
    /// updates act on it.
    /// </summary>
    private GameObject curBtn;

    public Game13Item.oddsDelegete writeOdds;

    /// <summary>
    /// numBet slot edited by the selected digit button, -1 when none. ButtonData reads it before
    /// ClickNumBtn overwrites it, so there it still names the previously selected slot.
    /// </summary>
    private int index = -1;

    private int curLuckNum = 0;

    /// <summary>
    /// The two entered digits, -1 meaning empty; WriteTypeText treats the row as complete only when
    /// neither is -1.
    /// </summary>
    private int[] numBet = new int[]
    {
        -1,
        -1
    };

    /// <summary>
    /// Bet amount kept as typed digits, never starting with 0; empty means no bet.
    /// </summary>
    private string curBet = string.Empty;

    /// <summary>
    /// Bet type code set by WirteItemId; it stays 0 for ids outside 0 to 5, which hides the totals
    /// here and leaves the row out of the parent's sums.
    /// </summary>
    private int numType;

    /// <summary>
    /// Discount in ten-thousandths from WriteDisc, so 500 gives 5% in WriteDiscSubt.
    /// </summary>
    private int curDisNum = 0;

    private int multiple = 0;

    /// <summary>
    /// Odds scaled down from ten-thousandths, so raw 2500 gives 0.25; its sign chooses the formula
    /// in WriteDiscSubt.
    /// </summary>
    private float oddsN;

    /// <summary>
    /// Cached results of WriteDiscSubt, returned truncated by CurDisCount and CurSubtotal.
    /// </summary>
    private float discN;

    private float subtoN;

    private int stopLucklyNum = 0;

    private int targetLuckNum = 9;

    private void Start()
    {
        this.ResetItemData();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Added on enable and all removed on disable, so toggling the row does not stack duplicate
    /// click handlers.
    /// </summary>
    private void OnEnable()
    {
        this.payBet.onClick.AddListener(delegate()
        {
            this.ClickBetBtn(this.payBet.transform);
        });
    }

    private void OnDisable()
    {
        this.payBet.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Fixes the bet type by row position: 0 to 901, 1 to 903, 2 to 905, 3 to 902, 4 to 904, 5 to
    /// 906.
    /// </summary>
    public void WirteItemId(int num)
    {
        this.curItemId = num;
        this.transform.Find("TextTitle").GetComponent<Text>().text = (this.curItemId + 1).ToString() + ".";
        switch (this.curItemId)
        {
            case 0:
                this.numType = 901;
                break;
            case 1:
                this.numType = 903;
                break;
            case 2:
                this.numType = 905;
                break;
            case 3:
                this.numType = 902;
                break;
            case 4:
                this.numType = 904;
                break;
            case 5:
                this.numType = 906;
                break;
        }
    }

    /// <summary>
    /// ButtonData runs before curBtn is replaced so it can still reach and deselect the previous
    /// button. An existing amount is shown at once; an empty one starts the cursor blink.
    /// </summary>
    private void ClickBetBtn(Transform obj)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        this.ButtonData(obj);
        this.curBtn = obj.gameObject;
        if (this.curBet != string.Empty)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            base.StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same flow as ClickBetBtn for a digit slot; j picks numBet[0] or numBet[1] and goes into
    /// index only after ButtonData has restored the old slot using the old index.
    /// </summary>
    private void ClickNumBtn(Transform obj, int j)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;
        this.ButtonData(obj);
        this.index = j;
        this.curBtn = obj.gameObject;
        if (this.numBet[j] != -1)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            base.StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows TextS for 0.7 s, hides it for 0.7 s, then starts a new copy of itself by name, so the
    /// blink repeats until StopCoroutine("LoopFlash") is called; starting it by string is what lets
    /// that name-based stop reach it.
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
    /// Selection step shared by both button kinds: stops the blink, calls UpKeysData,
    /// ChangeLucklyData and CurClickItem on UIGame40Root, highlights obj and hides its placeholder.
    /// A different previously selected button loses its highlight, and NumBtnOrBetBtn restores its
    /// placeholder using number or bet rules depending on whether its name is ButtonBet.
    /// </summary>
    private void ButtonData(Transform obj)
    {
        base.StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(this.curItemId);
        obj.Find("ImageBg").gameObject.SetActive(true);
        obj.Find("Texth").gameObject.SetActive(false);
        if (this.curBtn != obj.gameObject && this.curBtn != null)
        {
            this.curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (this.curBtn.name == "ButtonBet")
            {
                this.NumBtnOrBetBtn(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                this.NumBtnOrBetBtn(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    /// <summary>
    /// Puts the placeholder back on the outgoing button and hides its cursor only when its value is
    /// empty; a filled button keeps showing its value.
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
    /// Stores num in the selected slot; -1 empties it and restarts the blink. Each call reports
    /// completeness through WriteTypeText. Without a selected button nothing changes.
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
            }
            else
            {
                this.curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                base.StartCoroutine("LoopFlash");
            }
            this.WriteTypeText();
        }
    }

    /// <summary>
    /// Animates the selected slot from its current digit (0 if empty) to num. If num equals the
    /// current digit it is advanced one, wrapping 9 to 0, so the animation always moves: current 4
    /// with num 4 runs 4 to 5, current 9 with num 9 runs 9 to 0. Needs index and curBtn set.
    /// </summary>
    public void WirteLucklyNum(int num)
    {
        int initNum = 0;
        if (this.numBet[this.index] != -1)
        {
            initNum = this.numBet[this.index];
        }
        if (initNum == num)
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
        this.curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(initNum, num);
    }

    /// <summary>
    /// bet is a keypad digit or -1 for backspace. Digits are appended while the string is shorter
    /// than betCount, and 0 is refused as a first digit. With betCount 3: 0 gives "", then 3 gives
    /// "3", 0 gives "30", -1 gives "3".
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
        // curBet is edited even with nothing selected, but display and totals refresh only for a
        // selected button; an empty amount computes zero totals.
        if (this.curBtn != null)
        {
            base.StopCoroutine("LoopFlash");
            if (this.curBet != string.Empty)
            {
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

    /// <summary>
    /// Passes true to CurIllegalItem only when both digit slots hold a value.
    /// </summary>
    private void WriteTypeText()
    {
        if (this.numBet[0] == -1 || this.numBet[1] == -1)
        {
            UIGame40Root.GetInstance().CurIllegalItem(false);
        }
        else
        {
            UIGame40Root.GetInstance().CurIllegalItem(true);
        }
    }

    /// <summary>
    /// Deselects the current button, restoring its placeholder if its value is empty, then drops
    /// the selection so WirteNumData ignores further digits.
    /// </summary>
    public void ClearNumData()
    {
        if (this.curBtn != null)
        {
            base.StopCoroutine("LoopFlash");
            this.curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (this.index != -1 && this.numBet[this.index] == -1)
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

    /// <summary>
    /// Start digit is random when the slot is empty (integer Random.Range excludes the upper bound,
    /// so 0 to 8); otherwise the stored digit, moved down one if it equals targetLuckNum, with 0
    /// wrapping to 9.
    /// </summary>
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

    /// <summary>
    /// The label is formatted from the raw value, while oddsN keeps the scaled one.
    /// </summary>
    public void WriteOdds(int odds)
    {
        this.oddsN = odds / 10000f;
        WriteAllCoinData.WriteOddsQuickGame(this.txtOdds, odds);
    }

    public void WriteDisc(roomDisc disc)
    {
        this.curDisNum = disc.disc_normal;
    }

    public void WriteMultiple(int mul)
    {
        this.multiple = mul;
    }

    /// <summary>
    /// stake is bet times multiple; dis is in ten-thousandths. For odds of 0 or more, discount is
    /// stake times dis/10000 and subtotal is stake minus that: bet 5, multiple 1000, dis 500 give
    /// 5000, 250 and 4750. Negative odds raise the base to stake times (1 + |oddsN|): oddsN -0.25
    /// gives 6250, discount 312.5 and subtotal 5937.5, shown truncated as 312 and 5937.
    /// </summary>
    private void WriteDiscSubt(float dis, int bet)
    {
        float stakeAmount = bet * this.multiple;
        if (this.oddsN >= 0f)
        {
            this.txtDiscount.text = MoneyConvert.GetThousandsSeparator((long)(stakeAmount * (dis / 10000f)));
            this.txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long)(stakeAmount - stakeAmount * (dis / 10000f)));
            this.discN = stakeAmount * (dis / 10000f);
            this.subtoN = stakeAmount - stakeAmount * (dis / 10000f);
        }
        else
        {
            this.txtDiscount.text = MoneyConvert.GetThousandsSeparator((long)((stakeAmount * this.oddsN * -1f + stakeAmount) * (dis / 10000f)));
            this.txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long)(stakeAmount * this.oddsN * -1f + stakeAmount - (stakeAmount * this.oddsN * -1f + stakeAmount) * (dis / 10000f)));
            Debug.Log(string.Concat(new object[]
            {
                "当前的ODDS: ",
                this.oddsN,
                " 当前的discount：",
                this.curDisNum
            }));
            this.discN = (stakeAmount * this.oddsN * -1f + stakeAmount) * (dis / 10000f);
            this.subtoN = stakeAmount * this.oddsN * -1f + stakeAmount - (stakeAmount * this.oddsN * -1f + stakeAmount) * (dis / 10000f);
        }
        // Values give way to placeholders when the row has no bet type or the amount is zero.
        if (this.numType == 0 || bet == 0)
        {
            this.transform.Find("TextDis").GetComponent<Text>().enabled = false;
            this.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            this.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            this.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            this.transform.Find("TextDis").GetComponent<Text>().enabled = true;
            this.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            this.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            this.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }

    public void RegestODSData()
    {
        this.transform.Find("TextDis").GetComponent<Text>().enabled = false;
        this.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        this.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        this.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        this.transform.Find("TextDis/Texth").gameObject.SetActive(true);
        this.transform.Find("TextSubtotal/Texth").gameObject.SetActive(true);
    }

    /// <summary>
    /// Typed amount times multiple, for example "30" with multiple 1000 gives 30000; 0 when nothing
    /// is typed.
    /// </summary>
    public int CurBetNum()
    {
        if (this.curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(this.curBet) * this.multiple;
    }

    public long CurSubtotal()
    {
        return (long)this.subtoN;
    }

    public long CurDisCount()
    {
        return (long)this.discN;
    }

    public int CurNumType()
    {
        return this.numType;
    }

    /// <summary>
    /// The room type is speace4D when curGameId is below 4, otherwise curGameId. long.Parse needs a
    /// non-empty curBet; the parent only calls this for rows whose CurBetNum is positive.
    /// </summary>
    public oneBet CurBetData()
    {
        return new oneBet
        {
            countryType = UIGame40Root.GetInstance().curCountryId,
            roomType = ((UIGame40Root.GetInstance().curGameId < 4) ? UIGame40Root.GetInstance().speace4D : UIGame40Root.GetInstance().curGameId),
            betType = this.numType,
            betNumber = "0",
            betJetton = long.Parse(this.curBet) * this.multiple,
            betType_2 = 0
        };
    }

    /// <summary>
    /// Back to the start state: bet button shows its placeholder, totals are hidden, blinking
    /// stops, and selection, both digits and the amount are cleared. Runs from Start and from the
    /// parent's ClearGameData.
    /// </summary>
    public void ResetItemData()
    {
        this.payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        this.payBet.transform.Find("TextS").gameObject.SetActive(false);
        this.payBet.transform.Find("TextNum").gameObject.SetActive(false);
        this.payBet.transform.Find("Texth").gameObject.SetActive(true);
        this.RegestODSData();
        this.openFlash = false;
        base.StopCoroutine("LoopFlash");
        this.curBtn = null;
        this.index = -1;
        for (int i = 0; i < this.numBet.Length; i++)
        {
            this.numBet[i] = -1;
        }
        this.curBet = string.Empty;
        this.curLuckNum = 0;
        this.targetLuckNum = 9;
        this.discN = 0f;
        this.subtoN = 0f;
    }

    public delegate void oddsDelegete();
}
