/*
 * Each instance is one bet row: three single-digit number slots and one stake slot, each a button
 * that can be selected, filled and cleared. Clicking a slot runs ButtonData, which notifies the
 * UIGame40Root singleton, highlights the new button and restores the placeholder of the one left
 * behind; curBtn and index then track the selection. The owning Game8Naga pushes keypad digits and
 * stake keys in through WirteNumData and WriteBetData, and pushes room odds, discount and multiple
 * in before any totals are computed. Totals and the outgoing bet record are derived from numBet,
 * curBet, multiple and curDisNum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game8Item : MonoBehaviour
{
    /// <summary>
    /// The three digit-slot buttons. OnEnable wires exactly the first three, matching the three
    /// entries of numBet.
    /// </summary>
    [SerializeField]  private Button[] numsBtn;
    /// <summary>
    /// Slot 0 shows odds for bet type 401 and slot 1 for bet type 402.
    /// </summary>
    [SerializeField]  private Text[] txtOdds;
    [SerializeField]  private Text txtDiscount;
    [SerializeField]  private Text txtSubtotal;
    [SerializeField]  private Button payBet;
    private int curItemId;
    private int index = -1;
    /// <summary>
    /// Chosen digit per slot, where -1 means the slot is empty.
    /// </summary>
    private int[] numBet = new int[] { -1, -1, -1 };
    /// <summary>
    /// Stake typed so far, kept as a digit string so keys can be appended or removed one at a time.
    /// </summary>
    private string curBet = string.Empty;
    private bool openFlash;
    /// <summary>
    /// Currently selected slot button. It is null when nothing is selected, and the write methods
    /// do nothing then.
    /// </summary>
    private GameObject curBtn;
    private int curLuckNum;
    /// <summary>
    /// -1 when some digits are missing, 0 when none are set, and 401 when all three are set (see
    /// WriteTypeText).
    /// </summary>
    private int numType;
    private int targetLuckNum = 9;
    /// <summary>
    /// Discount in ten-thousandths of the stake, as divided by 10000 in WriteDiscSubt.
    /// </summary>
    private int curDisNum;
    private int multiple;
    LotteryProto.roomDisc discT = new LotteryProto.roomDisc();
    private int stopLucklyNum;

    void Start()
    {
        RegestOddsData();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnEnable()
    {
        for (int i = 0; i < 3; i++)
        {
            // Copies the loop variable so each closure keeps its own slot number instead of the
            // final loop value.
            int index = i;
            numsBtn[i].onClick.AddListener(delegate () { ClickNumBtn(numsBtn[index].transform, index); });
        }
        payBet.onClick.AddListener(delegate () { ClickBetBtn(payBet.transform); });
    }
    private void OnDisable()
    {
        for (int i = 0; i < 3; i++)
        {
            // RemoveAllListeners balances OnEnable, so re-enabling the object does not stack
            // duplicate click handlers.
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    public void WirteItemId(int num)
    {
        curItemId = num;
        // The title shows a 1-based row number. For example, item id 0 is shown as "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }
    void ClickBetBtn(Transform obj)
    {
        // Marks the stake slot as the active input so the root can route keypad keys accordingly.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        // This must run before curBtn is reassigned, because ButtonData uses the old curBtn to
        // unhighlight the previous slot.
        ButtonData(obj);
        curBtn = obj.gameObject;
        // A filled stake shows its value; an empty one starts the flashing marker.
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
    void ClickNumBtn(Transform obj, int j)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;
        ButtonData(obj);
        // index is set after ButtonData, so NumBtnOrBetBtn still sees the previous number slot's
        // index when restoring it.
        index = j;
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
    /// Toggles TextS on and off every 0.7 s and restarts itself by name. Starting and stopping by
    /// string is what lets StopCoroutine("LoopFlash") end the loop from anywhere in the class.
    /// </summary>
    IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }
    void ButtonData(Transform obj)
    {
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        obj.Find("ImageBg").gameObject.SetActive(true);
        obj.Find("Texth").gameObject.SetActive(false);
        // Only when moving away from a different button: the old one loses its highlight and gets
        // its placeholder back if its value is empty.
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
    /// <summary>
    /// Restores the placeholder on curBtn, which is still the previously selected button here. An
    /// empty slot shows Texth and hides the flashing TextS; a filled slot hides Texth.
    /// </summary>
    void NumBtnOrBetBtn(bool isNum)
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
    public void WirteNumData(int num)
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            // Writing -1 clears the slot. Any other digit fills it and advances the selection.
            numBet[this.index] = num;
            if (num != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                // Entering a digit auto-advances: slot 0 goes to 1, slot 1 goes to 2, and slot 2
                // goes to the stake button.
                if (index < 2)
                {
                    ClickNumBtn(numsBtn[index + 1].transform, index + 1);
                }
                else
                {
                    ClickBetBtn(payBet.transform);
                }
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            // The type is recomputed before the totals, because WriteDiscSubt decides from numType
            // whether odds and totals are shown.
            WriteTypeText();
            if (curBet != string.Empty)
            {
                WriteDiscSubt(curDisNum, int.Parse(curBet));
            }
            else
            {
                WriteDiscSubt(curDisNum, 0);
            }
        }
    }
    public void WirteLucklyNum(int num)
    {
        // Starts from the slot's current digit, or 0 when the slot is empty.
        int findNum = 0;
        if (numBet[this.index] != -1)
        {
            findNum = numBet[this.index];
        }
        // If the target equals the start digit it is bumped, so the animation always ends on a
        // different digit. For example, 4 becomes 5, 9 wraps to 0, and 0 becomes 1.
        if (findNum == num)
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
                num += 1;
            }
        }
        stopLucklyNum = num;
        // Passes the start and end digits to the slot's CalendarAni child.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(findNum, num);
    }
    public void WriteBetData(int bet)
    {
        // A bet of -1 acts as backspace and drops the last typed digit.
        if (bet == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            // A leading 0 is refused, and the length is capped at betCount. For example, with
            // betCount 4, "12" plus 3 gives "123", but "" plus 0 stays "".
            if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
        }
        Debug.Log("当前我押注了：" + bet);
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                WriteDiscSubt(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                WriteDiscSubt(curDisNum, 0);
            }
        }
    }
    void WriteTypeText()
    {
        // Worked cases: {1,2,3} gives 401; {1,-1,3} gives -1; {-1,-1,-1} gives 0, because the
        // second check overrides the first.
        if (numBet[0] == -1 || numBet[1] == -1 || numBet[2] == -1)
        {
            numType = -1;
        }
        else
        {
            numType = 401;
        }
        if (numBet[0] == -1 && numBet[1] == -1 && numBet[2] == -1)
        {
            numType = 0;
        }
    }
    public void ClearNumData()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // An empty digit slot or an empty stake slot gets its Texth placeholder back on
            // deselect. index and curBtn are then reset, so later writes are ignored until the
            // next click.
            if (index != -1 && numBet[index] == -1 && curBtn.name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }
    /// <summary>
    /// Chooses a start digit for the luck animation. An empty slot gets a random 0–8; a filled slot
    /// starts from its digit, stepped back by one (0 wraps to 9) when it equals targetLuckNum.
    /// </summary>
    void DetermineInitialNum()
    {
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
    public int CurNumType()
    {
        return numType;
    }

    /// <summary>
    /// Returns the live array, not a copy, so callers see later edits.
    /// </summary>
    public int[] CurNumsArray()
    {
        return numBet;
    }

    public void WriteOdds(LotteryProto.roomOdds a)
    {
        // Odds arrive in ten-thousandths. For example, 15000 is logged as 1.5.
        Debug.Log("当前的类型为："+a.betType+" 当前的odds: "+a.odds/10000f);
        switch (a.betType)
        {
            case 401:
                WriteAllCoinData.WirteOddsNum(txtOdds[0], a.odds);
                break;
            case 402:
                WriteAllCoinData.WirteOddsNum(txtOdds[1], a.odds);
                break;
            default:
                break;
        }
        // Undoes the large "-" placeholder styling that RegestOddsData applies.
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, 0);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 0);
    }
    public void WriteOddsSpec(int bettype,int odds)
    {
        switch (bettype)
        {
            case 401:
                WriteAllCoinData.WirteOddsNum(txtOdds[0], odds);
                break;
            case 402:
                WriteAllCoinData.WirteOddsNum(txtOdds[1], odds);
                break;
            default:
                break;
        }
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, 0);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 0);
    }
    public void WriteDisc(LotteryProto.roomDisc disc)
    {
        curDisNum = disc.disc_normal;
    }
    public void WriteMultiple(int mul)
    {
        multiple = mul;
    }
    public void WriteDiscSubt(float dis, int bet)
    {
        // Subtotal is stake × multiple minus the discount, truncated to int. For example, bet 100,
        // multiple 2 and dis 500 give a discount of 10 and a subtotal of 190.
        txtSubtotal.text = MoneyConvert.GetThousandsSeparator((int)(bet * multiple - bet * multiple * (dis / 10000f)));
        txtDiscount.text = MoneyConvert.GetThousandsSeparator((int)(bet * multiple * (dis / 10000f)));

        float cur = bet * multiple - bet * multiple * (dis / 10000f);
        Debug.Log("押注后 实际钱数为："+cur);
        // With an incomplete or empty number, the odds revert to dashes and the totals are hidden.
        // With a full number, the totals appear only once a positive stake exists.
        if (numType <= 0)
        {
            RegestOddsData();
            RegestDisSubData(false);
        }
        else
        {
            if (bet <= 0)
            {
                RegestDisSubData(false);
            }
            else
            {
                RegestDisSubData(true);
            }
        }
    }

    public void RegestDisSubData(bool isShow)
    {
        // Shows the real subtotal and discount texts or their Texth placeholders, never both.
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = isShow;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = !isShow;
        transform.Find("TextDis").GetComponent<Text>().enabled = isShow;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = !isShow;
    }
    public void RegestOddsData()
    {
        txtOdds[0].text = "-";
        txtOdds[1].text = "-";
        txtOdds[0].fontSize = 80;
        txtOdds[1].fontSize = 80;
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, 0);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 0);
        txtOdds[0].alignment = TextAnchor.MiddleCenter;
        txtOdds[1].alignment = TextAnchor.MiddleCenter;
    }
    public int CurBetNum()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {
            // The stake is scaled by the room multiple. Until WriteMultiple runs, multiple is 0,
            // so this returns 0.
            return int.Parse(curBet) * multiple;
        }
    }
    public int CurSubtotal()
    {
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }
    public int CurDisCount()
    {
        return (int)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }
    public LotteryProto.oneBet  CurBetData()
    {
        LotteryProto.oneBet mStruct = new LotteryProto.oneBet();
        mStruct.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids 4 and above are used directly as the room type; lower ids use speace4D instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            mStruct.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            mStruct.roomType = UIGame40Root.GetInstance().speace4D;
        }
        mStruct.betType = 401;
        // betNumber is set only when all three digits exist. For example, {1,2,3} becomes "123".
        if (numBet[0] != -1 && numBet[1] != -1 && numBet[2] != -1)
        {
            mStruct.betNumber = numBet[0].ToString() + numBet[1].ToString() + numBet[2].ToString();
        }
        mStruct.odds = 0;
        mStruct.odds_1 = 0;
        mStruct.odds_2 = 0;
        mStruct.disc = curDisNum;
        mStruct.betJetton = long.Parse(curBet) * multiple;
        mStruct.betType_2 = 0;

        // The discounted amount uses the same formula as CurSubtotal, but with long stake
        // arithmetic.
        long persent = (long)(long.Parse(curBet) * multiple - long.Parse(curBet) * multiple * (curDisNum / 10000f));

        mStruct.betActualJetton = persent;

        Debug.Log("当前传入服务器真实的钱数为：" + persent);

        return mStruct;
    }

    public void ResetItemData()
    {
        // Visual reset of every digit slot and the stake slot to the empty placeholder state,
        // followed by a full state reset below.
        for (int i = 0; i < numsBtn.Length; i++)
        {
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
        RegestDisSubData(false);
        RegestOddsData();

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
        numType = 0;
    }
}
