/*
 * Drives one betting row in a quick-game list. The player picks one of two type buttons and types
 * a stake on a keypad owned by UIGame40Root, and the row then shows its odds, discount and
 * subtotal. Odds, the discount rate and the multiple arrive from room data through WriteOddsSpec,
 * WriteDisc and WriteMultiple and are kept as scaled floats. Every keypad digit goes through
 * WriteBetData, which rebuilds the stake string and recomputes the figures in WriteDiscSubt. Type
 * clicks notify the owner through the writeOdds delegate, the owner reads results back through the
 * Cur* methods, and ResetItemData returns the row to its empty state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Game11Item : MonoBehaviour
{
    /// <summary>
    /// Invoked after every type click so the owner can refresh this row's figures and the totals,
    /// so a handler has to be attached before the type buttons are used.
    /// </summary>
    public delegate void oddsDelegete();        //接受当前用注时实时赔率的委托
    public oddsDelegete writeOdds;

    [SerializeField]
    Button[] toogleType;    //大小单双数
    [SerializeField]
    Text[] txtOdds;         //单双数赔率
    [SerializeField]
    Text txtDiscount;       //折扣
    [SerializeField]
    Text txtSubtotal;       //小计
    [SerializeField]
    Button payBet;

    [HideInInspector]
    /// <summary>
    /// 当前为第几个预制体游戏
    /// </summary>
    public int curItemId= 0;
    /// <summary>
    /// Stake typed so far, as decimal digits, where empty means no stake. Its length is capped by
    /// UIGame40Root.betCount, and it never starts with 0.
    /// </summary>
    private string curBet = string.Empty;
    /// <summary>
    /// Button that is currently receiving keypad input, or null when there is none. LoopFlash reads
    /// it, so it must be set before that coroutine starts.
    /// </summary>
    private GameObject curBtn = null;

    /// <summary>
    /// 上次选择的type最后点击的
    /// </summary>
    private int typeLast = -1;              

    /// <summary>
    /// Discount rate in units of 1/10000, kept raw from room data; for example, 500 becomes a rate
    /// of 0.05 in WriteDiscSubt.
    /// </summary>
    private int curDisNum = 0;
    /// <summary>
    /// Room multiple applied to the typed stake in every calculation and in the bet sent out.
    /// </summary>
    private int multiple = 0;
    /// <summary>
    /// Odds for the first and second type button, stored as the raw value divided by 10000, so
    /// 19500 becomes 1.95. A negative value switches WriteDiscSubt to its other formula.
    /// </summary>
    private float oddsN = 0;
    private float oddsO = 0;
    /// <summary>
    /// Last computed discount and subtotal, kept as floats and truncated when read back by
    /// CurDisCount and CurSubtotal.
    /// </summary>
    private float discN = 0;
    private float subtoN = 0;

    void Start()
    {
        // Starts with the type, odds, discount and subtotal labels hidden until a type and stake
        // are set.
        SetShow(false);
    }

    void Update()
    {

    }

    #region Button Event
    void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Copy of the loop variable so that each listener passes its own button index rather
            // than the final value of i.
            int index = i;
            toogleType[i].onClick.AddListener(() => OnClickTypeToggle(index));
        }
        payBet.onClick.AddListener(() => ClickBetBtn(payBet.transform));
    }

    /// <summary>
    /// Removes the listeners added in OnEnable so that re-enabling the row does not register them
    /// twice.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            int index = i;
            toogleType[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }
    #endregion

    /// <summary>
    /// 这是该预制体的游戏的定位值
    /// </summary>
    /// <param name="num"></param>
    public void WirteItemId(int num)
    {
        curItemId = num;
        // Rows are numbered from 1 on screen, so id 0 is shown as "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// 点击的押注值
    /// </summary>
    /// <param name="obj"></param>
    private void ClickBetBtn(Transform obj)
    {
        // Marks the stake button as the input target in the root before ButtonData raises the
        // keypad.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        ButtonData(obj);
        // Assigned before LoopFlash may start below, because that coroutine reads curBtn.
        curBtn = obj.gameObject;
        //如果当前有值
        if (curBet != string.Empty)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            // With no stake entered yet, the placeholder flashes to prompt for digits.
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }
    private void OnClickTypeToggle(int j)
    {
        // Only the first two buttons take part in the selection.
        for (int i = 0; i < 2; i++)
        {
            if (j == i)
            {
                // Clicking the selected type again clears the choice and sets typeLast back to -1.
                // Clicking the other type moves the mark to it.
                if (typeLast == j)
                {
                    typeLast = -1;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    typeLast = j;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(true);
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        // Called without a button, so the keypad is lowered and the stake highlight is removed.
        ButtonData();
        //重新刷写赔率值


        writeOdds();
    }

    /// <summary>
    /// button公共有值和变化值返回外层（UIGame40Root）
    /// </summary>
    /// <param name="obj"></param>
    private void ButtonData(Transform obj = null)
    {
        // Stops any flashing placeholder, then reports to the root which row is active.
        StopCoroutine("LoopFlash");
        payBet.transform.Find("TextS").gameObject.SetActive(false);

        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        // Only the stake button raises the keypad. Any other caller lowers it and shows the
        // empty-stake hint when no digits have been entered.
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
            if (curBet == string.Empty) payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 点击键盘取到的number
    /// </summary>
    /// <param name="bet"></param>
    /// 
    public void WriteBetData(int bet)
    {
        // -1 acts as backspace and removes the last digit; it does nothing when the stake is
        // empty.
        if (bet == -1)
        {
            if (curBet != string.Empty)
                curBet = curBet.Substring(0, curBet.Length - 1);
        }
        //注数存在，且点击的不是0--将点击数存入数据库
        else if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            curBet = curBet + bet;
        //注数存在，将点击数存入数据库
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            curBet = curBet + bet;

        //如果有选择Item则可以点击
        if (curBtn != null)
        {
            // A stake refreshes the discount and subtotal and shows the digits. An empty stake
            // restarts the flashing prompt and zeroes the figures.
            if (curBet != string.Empty)
            {
                WriteDiscSubt(curDisNum, int.Parse(curBet));
                StopCoroutine("LoopFlash");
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
    /// Item 取消点击所有数据
    /// </summary>
    public void ClearNumData()
    {
        // The flash stops before curBtn is cleared, and an empty stake button gets its hint text
        // back.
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

    /// <summary>
    /// 0.7秒运行
    /// </summary>
    /// <returns></returns>
    IEnumerator LoopFlash()
    {
        // Shows the placeholder for 0.7 s and hides it for 0.7 s, then restarts itself by name, so
        // StopCoroutine with the name still halts the chain.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// 赔率值表示
    /// </summary>
    /// <param name="odds"></param>
    public void WriteOddsSpec(LotteryProto.roomOdds[] odds)
    {
        //6个一组偶数为第二组预制体
        if (curItemId % 2 == 0)
        {
            Debug.Log("当前为第一个预制体");
            // Even-numbered rows read bet types 703 and 704, and odd rows read 701 and 702, which
            // matches CurNumType.
            for (int i = 0; i < odds.Length; i++)
            {
                if (odds[i].betType == 703)
                {
                    // The raw odds are divided by 10000 for calculation, while the label is given
                    // the raw value.
                    oddsN = odds[i].odds / 10000f;
                    WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                }
                else if (odds[i].betType == 704)
                {
                    oddsO = odds[i].odds / 10000f;
                    WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                }
            }
        }
        else
        {
            for (int i = 0; i < odds.Length; i++)
            {
                if (odds[i].betType == 701)
                {
                    oddsN = odds[i].odds / 10000f;
                    WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);

                }
                else if (odds[i].betType == 702)
                {
                    oddsO = odds[i].odds / 10000f;
                    WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                }

            }
        }
        // Uses a small font for real odds, whereas RegestOddSData uses 68 for the "-" placeholder.
        txtOdds[0].fontSize = 25;
        txtOdds[1].fontSize = 25;
    }
    public void RegestOddSData()
    {
        txtOdds[0].text = "-";
        txtOdds[1].text = "-";
        txtOdds[0].fontSize = 68;
        txtOdds[1].fontSize = 68;
    }
    /// <summary>
    /// 写入折扣
    /// </summary>
    /// <param name="disc"></param>
    public void WriteDisc(LotteryProto.roomDisc disc)
    {
        // Kept in raw form; WriteDiscSubt divides it by 10000.
        curDisNum = disc.disc_normal;
    }

    public void WriteMultiple(int mul)
    {
        multiple = mul;
    }

    public int CurNumType()
    {
        // Returns -1 when no type is selected. Otherwise the first button maps to 703 or 701 and
        // the second to 704 or 702, depending on row parity.
        if (typeLast == -1)
        {
            return -1;
        }
        if (curItemId % 2 == 0)
        {
            return typeLast + 703;
        }
        else
            return typeLast + 701;
    }
    /// <summary>
    /// 点击大小单双显示折扣与合计
    /// </summary>
    public void WriteDisSubWhenClick()
    {
        if(curBet != string.Empty)
            WriteDiscSubt(curDisNum, int.Parse(curBet));
        else
            WriteDiscSubt(0, 0);
    }
    /// <summary>
    /// 将折扣和合计写入界面
    /// </summary>
    /// <param name="dis"></param>
    /// <param name="bet"></param>
    private void WriteDiscSubt(float dis, int bet)
    {
        // The effective stake is bet times multiple, and dis is turned into a rate by dividing by
        // 10000.
        float betMul = bet * multiple;
        discN = dis / 10000f;
        // Even bet types (the second button) use oddsO, and odd ones use oddsN. With no type, -1 %
        // 2 is -1, so the oddsN branch runs.
        subtoN = 0;
        //如果负赔率做的操作
        if (CurNumType() % 2 == 0)
        {
            if (oddsO < 0)
            {
                // With negative odds, the base grows by the stake times the magnitude of the odds.
                // Stake 50, odds -0.5 and rate 0.05 give base 75, discount 3.75 and subtotal
                // 71.25.
                discN = (betMul * oddsO * (-1) + betMul) * discN;
                subtoN = (betMul * oddsO * (-1) + betMul) - discN;
            }
            else
            {
                // Otherwise the discount is stake times rate, so stake 50 at rate 0.05 gives
                // discount 2.5 and subtotal 47.5.
                discN = betMul * discN;
                subtoN = betMul - discN;
            }
        }
        else
        {
            if (oddsN < 0)
            {
                discN = (betMul * oddsN * (-1) + betMul) * discN;
                subtoN = (betMul * oddsN * (-1) + betMul) - discN;
            }
            else
            {
                discN = betMul * discN;
                subtoN = betMul - discN;
            }
        }
        // Values are truncated to int for display, so 47.5 shows as 47.
        txtSubtotal.text = MoneyConvert.GetThousandsSeparator((int)subtoN);
        txtDiscount.text = MoneyConvert.GetThousandsSeparator((int)discN);
        // Without a type or a stake, the figures are hidden and hint texts are shown in their
        // place.
        if (typeLast < 0 || bet == 0)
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

            SetShow(true, dis / 100);

        }
    }
    /// <summary>
    /// 按type的不同分为赔率类型，给汉字赋值内容
    /// </summary>
    /// <param name="isT"></param>
    void SetShow(bool isT, double disc = 0)
    {
        // The labels are toggled and filled only when the Screen preference is not 1, which
        // includes when it was never set and reads as 0.
        if (PlayerPrefs.GetInt("Screen") != 1)
        {
            txtDiscount.gameObject.SetActive(isT);
            txtSubtotal.gameObject.SetActive(isT);
            txtOdds[0].transform.parent.gameObject.SetActive(isT);
            transform.Find("TextType").gameObject.SetActive(isT);
            if (CurNumType() == 701 || CurNumType() == 703)
            {
                WriteAllCoinData.WriteOddsQuickGame(txtOdds[0].transform.parent.GetComponent<Text>(), (int)(oddsN * 10000f));
            }
            else
            {
                WriteAllCoinData.WriteOddsQuickGame(txtOdds[0].transform.parent.GetComponent<Text>(), (int)(oddsO * 10000f));
            }
            // With no type, WriteType receives -701 and returns an empty string.
            int type = (CurNumType() > 0) ? CurNumType() : 0;
            transform.Find("TextType").GetComponent<Text>().text = WriteType((type-701));
        }
    }
    /// <summary>
    /// 按0-3来定位
    /// </summary>
    /// <param name="gType"></param>
    /// <returns></returns>
    private string WriteType(int gType)
    {
        string name = string.Empty;
        // Values 0 to 3 map to Big, Small, Odd and Even, that is, bet types 701 to 704. Any other
        // value leaves the name empty.
        switch (gType)
        {
            case 0:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Big);
                break;
            case 1:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Small);
                break;
            case 2:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_ODD);
                break;
            case 3:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Even);
                break;
        }
        return name;
    }
    /// <summary>
    /// 默认值
    /// </summary>
    public void RegestODSData()
    {
        // Puts the discount and subtotal areas back to their hint texts and hides the type and
        // odds labels.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        SetShow(false);
    }

    public int CurBetNum()
    {
        if (curBet == string.Empty) return 0;
        // Stake multiplied by the room multiple, so "25" with multiple 10 gives 250.
        return int.Parse(curBet)*multiple;
    }
    public long CurSubtotal()
    {
        // Truncates the last computed float subtotal.
        return (long)subtoN;
    }
    public long CurDisCount()
    {
        return (long)discN;
    }
    public LotteryProto.oneBet CurBetData()
    {
        LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
        oneBet.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids below 4 send speace4D as the room type instead of the game id.
        if (UIGame40Root.GetInstance().curGameId < 4)
        {
            oneBet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        else
        {
            oneBet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        oneBet.betType = CurNumType();
        oneBet.betNumber = "0";
        // long.Parse needs a non-empty stake, so this is only valid for rows that have one.
        oneBet.betJetton = long.Parse(curBet)*multiple;
        oneBet.betType_2 = 0;
        return oneBet;
    }

    public void ResetItemData()
    {
        // Clears the type marks and stake button visuals, then all selection and stake state.
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();
        // The flash stops before curBtn is cleared, so LoopFlash never runs with a null target.
        StopCoroutine("LoopFlash");
        curBtn = null;
        curBet = string.Empty;
        typeLast = -1;
        discN = 0;
        subtoN = 0;
    }
}
