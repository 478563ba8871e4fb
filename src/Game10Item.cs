/*
 * Drives one betting row with two bet types: two toggle buttons pick type 601 or 602, a bet button
 * takes digits from a shared keypad, and the row shows the discount and subtotal for the entered
 * amount. The owning screen pushes odds, discount and multiplier in through WriteOddsSpec,
 * WriteDisc and WriteMultiple, and reads results back through CurBetNum, CurSubtotal, CurDisCount
 * and CurBetData. Each type click ends by invoking the writeOdds delegate so the owner can refresh
 * its totals. Keypad and selection state go through the UIGame40Root singleton, child objects are
 * found by name, and a blinking coroutine marks a selected bet button that has no amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game10Item : MonoBehaviour
{
    /// <summary>
    /// Invoked at the end of every type toggle click, so it must have a subscriber by then;
    /// invoking a null delegate throws.
    /// </summary>
    public oddsDelegete writeOdds;
    //类型选择button
    [SerializeField] private Button[] toogleType;
    //赔率文本
    [SerializeField] private Text[] txtOdds;
    //折扣文本
    [SerializeField] private Text txtDiscount;
    //小计文本
    [SerializeField] private Text txtSubtotal;
    //折扣文本
    [SerializeField] private Text txtDiscountS;
    //赌注按钮
    [SerializeField] private Button payBet;

    //当前号码的btn
    private GameObject curBtn;
    //current
    private string curBet = string.Empty;
    [HideInInspector]
    public int curItemId;
    //current折扣值
    private float curDisNum;
    //上次选中的类型
    private int typeLast = -1;
    //当前选择的类型
    private int numType = -1;
    //倍数
    private int multiple;
    //中
    private double oddsN;
    //边
    private double oddsO;
    //折扣
    private float discN;
    //小计
    private float subtoN;
    //折扣数据
    LotteryProto.roomDisc discT = new LotteryProto.roomDisc();

    // Use this for initialization
    void Start()
    {
        // Hides the discount, subtotal, type and odds texts until a type and an amount exist.
        SetShow(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Each listener needs its own copy of the index; capturing i would hand every toggle
            // the loop's final value.
            int j = i;
            toogleType[i].onClick.AddListener(delegate { OnClickTypeToggle(j); });
        }
        payBet.onClick.AddListener(delegate { ClickBetBtn(payBet.transform); });
    }

    private void OnDisable()
    {
        // Clearing every listener on disable keeps OnEnable from stacking duplicates each time the
        // row is shown again.
        payBet.onClick.RemoveAllListeners();
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
    }
    /// <summary>
    /// 全部刷新时 写序列号
    /// </summary>
    /// <param name="num"></param>
    public void WirteItemId(int num)
    {
        curItemId = num;
        // Row labels are one-based: id 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";

    }
    //点击类型时 重新写折扣数据
    public void WriteDisSubWhenClick()
    {
        // Recomputes with the stored discount when an amount exists; otherwise zeroes the figures
        // and hides them.
        if (curBet != string.Empty)
        {
            WriteDiscSubt(curDisNum, int.Parse(curBet));
        }
        else
        {
            WriteDiscSubt(0, 0);
        }
    }
    private void ClickBetBtn(Transform obj)
    {
        // Marks the keypad target as the bet amount before ButtonData raises the keypad.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        ButtonData(obj);
        // curBtn has to be set before LoopFlash starts, because the coroutine reads it.
        curBtn = obj.gameObject;
        if (curBet != string.Empty)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            // With no amount, the placeholder blinks instead of a number being shown.
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }
    //在 middle 和 edge 之间点击
    private void OnClickTypeToggle(int j)
    {
        // Only the first two toggles take part, one per bet type.
        for (int i = 0; i < 2; i++)
        {
            if (j == i)
            {
                //已经选择当前条目
                if (typeLast == j)
                {
                    // A second click on the highlighted toggle clears the selection.
                    typeLast = -1;
                    numType = -1;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    //新选择的条目
                    typeLast = j;
                    // Index 0 maps to type 601 and index 1 to 602.
                    numType = j + 601;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(true);
                }
            }
            else
            {
                //关闭上一次的条目
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        // Passing null takes the else path in ButtonData, which unhighlights the bet button and
        // lowers the keypad.
        ButtonData(null);
        //重新写 折扣数据
        writeOdds();

    }
    //选中按钮所要进行的操作
    private void ButtonData(Transform obj)
    {
        // The blink is stopped first so an earlier coroutine cannot keep toggling TextS after the
        // selection changes.
        StopCoroutine("LoopFlash");
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        // Only the bet button raises the keypad; any other source lowers it and brings the
        // placeholder back when no amount was typed.
        if (obj != null && obj.name == "ButtonBet")
        {
            UIGame40Root.GetInstance().UpKeysData();
            obj.Find("ImageBg").gameObject.SetActive(true);
            obj.Find("Texth").gameObject.SetActive(false);
        }
        else
        {
            UIGame40Root.GetInstance().DownKeysData();
            payBet.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBet == string.Empty)
            {
                payBet.transform.Find("Texth").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 键盘输入赌注
    /// </summary>
    /// <param name="bet"></param>
    public void WriteBetData(int bet)
    {
        // -1 is the delete key: it drops the last digit and does nothing when the amount is empty.
        if (bet == -1)
        {
            //删除
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {

            // The first digit must be non-zero, so a lone 0 is ignored, while later digits may be
            // 0; both branches stop at betCount digits, so with betCount 4 an entry of "1234"
            // ignores further keys.
            if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
        }
        // Display and discount only update while a bet button is selected; the typed value is kept
        // either way.
        if (curBtn != null)
        {
            if (curBet != string.Empty)
            {
                StopCoroutine("LoopFlash");
                //写入折扣
                WriteDiscSubt(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                StartCoroutine("LoopFlash");
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                WriteDiscSubt(0, 0);
            }
        }
    }
    /// <summary>
    /// 清除当前选中的数据
    /// </summary>
    public void ClearNumData()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            curBtn = null;
        }
    }
    //呼吸灯
    IEnumerator LoopFlash()
    {
        // Blinks TextS on a 1.4 second cycle (0.7 on, 0.7 off) and restarts itself by name, so
        // StopCoroutine("LoopFlash") can end it.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    //提供选择的类型数据
    public int CurNumType()
    {
        return numType;
    }
    //写入赔率
    public void WriteOddsSpec(LotteryProto.roomOdds[] odd)
    {
        for (int i = 0; i < odd.Length; i++)
        {

            // Any betType other than 601 is stored as the second type's odds; values are in
            // ten-thousandths, so 19500 becomes 1.95.
            if (odd[i].betType == 601)
            {
                oddsN = odd[i].odds / 10000.0f;
                WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odd[i].odds);
            }
            else
            {
                oddsO = odd[i].odds / 10000.0f;
                WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odd[i].odds);
            }
        }
    }
    //写入折扣
    public void WriteDisc(LotteryProto.roomDisc disc)
    {
        // Only disc_normal feeds the calculation; the full record is kept in discT.
        discT = disc;
        curDisNum = disc.disc_normal;
    }
    public void WriteMultiple(int mul)
    {
        multiple = mul;
    }
    //写入折扣 需要在选择赔率的时候 和 输入赌注的时候 实时更新  返回 折扣 值 和 小计
    private void WriteDiscSubt(float dis, int bet)
    {
        // Worked example: bet 10, multiple 2 and dis 500 give betM 20, a rate of 0.05, a discount
        // of 1 and a subtotal of 19.
        long betM = bet * multiple;
        discN = dis / 10000;
        subtoN = 0;
        //EDGE
        if (numType % 2 == 0)
        {
            // Even types (602) use the second odds and odd types (601) the first; the amounts are
            // multiplied out only when those odds are non-negative.
            if (oddsO < 0)
            {

            }
            else
            {
                discN = betM * discN;
                subtoN = betM - discN;
            }
        }
        else
        {
            if (oddsN >= 0)
            {
                discN = betM * discN;
                subtoN = betM - discN;
            }

        }
        // The long cast truncates fractions, so only whole money is shown.
        txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long)subtoN);
        txtDiscount.text = MoneyConvert.GetThousandsSeparator((long)discN);
        // With no type (numType -1) or a zero amount, the figures are hidden and the placeholders
        // are shown.
        if (numType <= 0 || bet == 0)
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
            SetShow(false);

        }
        else
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
            // Passes the rate as a percentage: 500 becomes 5.
            SetShow(true, dis / 100);
        }
    }
    private void SetShow(bool isT, double disc = 0)
    {
        // Nothing changes while the saved "Screen" preference equals 1.
        if (PlayerPrefs.GetInt("Screen") != 1)
        {
            txtDiscount.gameObject.SetActive(isT);
            txtSubtotal.gameObject.SetActive(isT);
            txtDiscountS.gameObject.SetActive(isT);
            txtOdds[0].gameObject.SetActive(isT);

            transform.Find("TextType").gameObject.SetActive(isT);
            // This overwrites the amount that WriteDiscSubt put in txtDiscount with the rate, so
            // txtDiscount ends as a percentage and txtDiscountS carries the amount.
            txtDiscount.text = disc + "%";
            txtSubtotal.text = "Subtotal: " + MoneyConvert.GetThousandsSeparator((int)subtoN);
            txtDiscountS.text = "Discount: " + MoneyConvert.GetThousandsSeparator((int)discN);
            int scaledOdds = 0;
            if (numType == 601)
            {
                transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_MIDDLE);
                // Rounds back to ten-thousandths to undo float error from the earlier division, so
                // 1.95 returns to 19500.
                scaledOdds = (int)System.Math.Round(oddsN * 10000);
                WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], scaledOdds);
            }
            else
            {
                // Any type other than 601, -1 included, gets the edge label and the second odds.
                transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Edge);
                scaledOdds = (int)System.Math.Round(oddsO * 10000);
                WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], scaledOdds);

            }
        }
    }

    //句号按钮的操作 赔率 折扣 储存消失
    public void RegestODSData()
    {
        // These are the same hiding steps WriteDiscSubt takes for an empty row; the stored amount
        // and type are left untouched.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        SetShow(false);
    }
    #region 提供当前item中会变化的值
    //提供当前选中的赌注 可能为0  用作有效点数
    public int CurBetNum()
    {
        // Returns the multiplied amount, so "15" with multiple 3 gives 45, and 0 when nothing is
        // typed.
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {
            return int.Parse(curBet) * multiple;
        }
    }
    //提供小计的值
    public long CurSubtotal()
    {
        // Truncated to whole money, as are both values shown on screen.
        return (long)subtoN;
    }
    public long CurDisCount()
    {
        return (long)discN;
    }
    #endregion
    //提供当前Item的赌注信息
    public LotteryProto.oneBet CurBetData()
    {
        LotteryProto.oneBet bet = new LotteryProto.oneBet();
        bet.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids of 4 and above are sent as the room type; smaller ids send speace4D instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            bet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            bet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        bet.betType = numType;
        // This bet carries no number of its own, only a type and an amount.
        bet.betNumber = "0";
        // curBet must not be empty here, since long.Parse throws on an empty string.
        bet.betJetton = long.Parse(curBet) * multiple;
        bet.betType_2 = 0;
        return bet;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void ResetItemData()
    {
        // Returns the row to its first state: no highlighted toggle, the placeholder on the bet
        // button, hidden figures and no blink.
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();
        StopCoroutine("LoopFlash");
        curBtn = null;
        curBet = string.Empty;
        // numType is reset here too, so a cleared row reports no type until a toggle
        // is clicked.
        numType = -1;
        typeLast = -1;
        discN = 0;
        subtoN = 0;
    }

    /// <summary>
    /// Signature for writeOdds: no arguments and no result.
    /// </summary>
    public delegate void oddsDelegete();
}
