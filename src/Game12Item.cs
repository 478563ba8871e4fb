/*
 * Drives one bet row of a quick game: two type buttons choose one of a pair of bet type codes, a
 * bet button takes digits typed from an outside keypad, and the row shows odds, discount and
 * subtotal for that stake. A root singleton, UIGame40Root, gets notified of clicks and supplies
 * the bet digit limit, game and country ids and odds. The owner must call WirteItemId, WriteDisc,
 * WriteMultiple and WriteOddsSpec before input, because the type code, discount and stake all
 * derive from that stored state. Typed digits arrive through WriteBetData, and CurBetData turns
 * the finished row into a oneBet message.
 */
using System.Collections;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Game12Item : MonoBehaviour
{
    /// <summary>
    /// Callback that OnClickTypeToggle runs after every type change; it is called without a null
    /// check, so writeOdds must be assigned before any type button is clicked.
    /// </summary>
    public delegate void oddsDelegete();
    public oddsDelegete writeOdds;
    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Text[] txtOdds;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Button payBet;

    [HideInInspector]
    public int curItemId;
    /// <summary>
    /// Stake typed so far as a string of decimal digits; empty means no stake, and it never starts
    /// with 0.
    /// </summary>
    private string curBet = string.Empty;
    /// <summary>
    /// The bet button currently taking keypad input, or null when none is active; LoopFlash and
    /// WriteBetData act on it.
    /// </summary>
    private GameObject curBtn;
    /// <summary>
    /// Normal discount rate from roomDisc, in units of 1/10000.
    /// </summary>
    private int curDisNum;
    /// <summary>
    /// Index of the selected type button (0 or 1), or -1 when none is selected.
    /// </summary>
    private int typeLast = -1;
    /// <summary>
    /// Bet type code chosen by CurNumType (801 to 816), or 0 when no type is selected.
    /// </summary>
    private int typeNum;
    private int multiple;
    /// <summary>
    /// Odds for the first (odd-coded) and second (even-coded) type of this row, as the server value
    /// divided by 10000.
    /// </summary>
    private float oddsN;
    private float oddsO;
    /// <summary>
    /// discN first holds the discount rate and then, in WriteDiscSubt, the discount amount; subtoN
    /// holds the stake after discount.
    /// </summary>
    private float discN;
    private float subtoN;

    private void Start()
    {
        RegestODSData();
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // The index is copied into j so that each closure captures its own button index rather
        // than the loop's final value.
        for (int i = 0; i < toogleType.Length; i++)
        {
            int j = i;
            toogleType[i].onClick.AddListener(() => { OnClickTypeToggle(j); });
        }
        payBet.onClick.AddListener(() => { ClickBetBtn(payBet.transform); });
    }

    private void OnDisable()
    {
        // Removes every listener on these buttons, including any added elsewhere, so that
        // re-enabling does not stack duplicate handlers.
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    public void WirteItemId(int num)
    {
        curItemId = num;
        // The title shows the item id counted from 1, so item 0 reads "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    private void ClickBetBtn(Transform obj)
    {
        // ButtonData runs before curBtn is set, so its branch is chosen from obj and not from the
        // previously active button.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        ButtonData(obj);
        curBtn = obj.gameObject;
        if (curBet != string.Empty)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            // With no stake yet, the button's TextS prompt blinks until digits arrive; ButtonData
            // has already stopped any earlier blink, so only one chain runs.
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    private void OnClickTypeToggle(int j)
    {
        // Only indexes 0 and 1 are visited, so just the first two type buttons act as an exclusive
        // pair.
        for (int i = 0; i < 2; i++)
        {
            if (j == i)
            {
                // Clicking the already selected type deselects it and clears the type code;
                // clicking the other one moves the selection and recomputes the code.
                if (typeLast == j)
                {
                    typeLast = -1;
                    typeNum = 0;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    typeLast = j;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(true);
                    CurNumType();
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        // Passing null takes ButtonData's non-bet branch, which drops the bet button highlight
        // after a type change.
        ButtonData(null);
        writeOdds();
    }

    private void ButtonData(Transform obj)
    {
        // StopCoroutine by name ends the LoopFlash chain, since each step restarts itself under
        // the same name.
        StopCoroutine("LoopFlash");
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        // Only the object named ButtonBet opens the keypad (UpKeysData) and highlights itself; any
        // other call closes the keypad and restores the hint when no stake has been typed.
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

    public void WriteBetData(int bet)
    {
        // -1 acts as backspace and removes the last digit; on an empty stake it does nothing.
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

        // The display and totals only update while a bet button is active; otherwise the digit is
        // stored silently.
        if (curBtn != null)
        {
            if (curBet != string.Empty)
            {
                StopCoroutine("LoopFlash");
                // curBet holds at most betCount digits and no leading zero, so it parses to a
                // positive int as long as betCount keeps it within int range.
                WriteDiscSubt(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                // When backspace empties the stake, the prompt starts blinking again and the
                // totals reset to zero.
                StartCoroutine("LoopFlash");
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                WriteDiscSubt(0, 0);
            }
        }
    }

    public void ClearNumData()
    {
        // Ends input on the active bet button: stops blinking, removes the highlight and shows the
        // hint again when no stake was typed.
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
    /// Shows TextS for 0.7 s, hides it for 0.7 s, then starts a fresh copy of itself, so the blink
    /// runs until stopped by name; it reads curBtn, which must be set first.
    /// </summary>
    private IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    public void WriteOddsSpec(roomOdds[] odds)
    {
        // The row position selects a pair of bet type codes: items 0 to 3 use 803/804, 807/808,
        // 811/812, 815/816 by id % 4, and items 4 and up use 801/802, 805/806, 809/810, 813/814.
        // The first code of each pair fills txtOdds[0] and oddsN, the second txtOdds[1] and oddsO.
        switch (curItemId % 4)
        {
            case 0:
                if (curItemId < 4)
                {
                    for (int i = 0; i < odds.Length; i++)
                    {
                        if (odds[i].betType == 803)
                        {
                            // Odds arrive scaled by 10000, so 19500 becomes 1.95. When no entry
                            // matches, oddsN and oddsO keep their earlier values.
                            oddsN = odds[i].odds / 10000f;
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                        }
                        else if (odds[i].betType == 804)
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
                        if (odds[i].betType == 801)
                        {
                            oddsN = odds[i].odds / 10000f;
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                        }
                        else if (odds[i].betType == 802)
                        {
                            oddsO = odds[i].odds / 10000f;
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                        }
                    }
                }
                break;
            case 1:
                if (curItemId < 4)
                {
                    for (int i = 0; i < odds.Length; i++)
                    {
                        if (odds[i].betType == 807)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                            oddsN = odds[i].odds / 10000f;
                        }
                        else if (odds[i].betType == 808)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                            oddsO = odds[i].odds / 10000f;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < odds.Length; i++)
                    {
                        if (odds[i].betType == 805)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                            oddsN = odds[i].odds / 10000f;
                        }
                        else if (odds[i].betType == 806)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                            oddsO = odds[i].odds / 10000f;
                        }
                    }
                }
                break;
            case 2:
                if (curItemId < 4)
                {
                    for (int i = 0; i < odds.Length; i++)
                    {
                        if (odds[i].betType == 811)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                            oddsN = odds[i].odds / 10000f;
                        }
                        else if (odds[i].betType == 812)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                            oddsO = odds[i].odds / 10000f;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < odds.Length; i++)
                    {
                        if (odds[i].betType == 809)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                            oddsN = odds[i].odds / 10000f;
                        }
                        else if (odds[i].betType == 810)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                            oddsO = odds[i].odds / 10000f;
                        }
                    }
                }
                break;
            case 3:
                if (curItemId < 4)
                {
                    for (int i = 0; i < odds.Length; i++)
                    {
                        if (odds[i].betType == 815)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                            oddsN = odds[i].odds / 10000f;
                        }
                        else if (odds[i].betType == 816)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                            oddsO = odds[i].odds / 10000f;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < odds.Length; i++)
                    {
                        if (odds[i].betType == 813)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], odds[i].odds);
                            oddsN = odds[i].odds / 10000f;
                        }
                        else if (odds[i].betType == 814)
                        {
                            WriteAllCoinData.WriteOddsQuickGame(txtOdds[1], odds[i].odds);
                            oddsO = odds[i].odds / 10000f;
                        }
                    }
                }
                break;
        }

        // In Screen mode 1 the odds text shrinks to size 25; RegestOddSData later sets it back to
        // 68 with a dash.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtOdds[0].fontSize = 25;
            txtOdds[1].fontSize = 25;
        }
    }

    public void WriteDisc(roomDisc disc)
    {
        curDisNum = disc.disc_normal;
    }

    public void WriteMultiple(int mul)
    {
        multiple = mul;
    }

    public int GetTypeN()
    {
        return typeNum;
    }

    /// <summary>
    /// Uses the same code table as WriteOddsSpec. typeLast 0 gives the first code of the pair and
    /// any other value, including -1, gives the second. Example: item 5 gives 5 % 4 = 1 and id ≥ 4,
    /// so 805 or 806.
    /// </summary>
    public int CurNumType()
    {
        Debug.Log("当前的itemid为: " + curItemId);
        switch (curItemId % 4)
        {
            case 0:
                if (curItemId < 4)
                {
                    if (typeLast == 0)
                    {
                        typeNum = 803;
                    }
                    else
                    {
                        typeNum = 804;
                    }
                }
                else
                {
                    if (typeLast == 0)
                    {
                        typeNum = 801;
                    }
                    else
                    {
                        typeNum = 802;
                    }
                }
                break;
            case 1:
                if (curItemId < 4)
                {
                    if (typeLast == 0)
                    {
                        typeNum = 807;
                    }
                    else
                    {
                        typeNum = 808;
                    }
                }
                else
                {
                    if (typeLast == 0)
                    {
                        typeNum = 805;
                    }
                    else
                    {
                        typeNum = 806;
                    }
                }
                break;
            case 2:
                if (curItemId < 4)
                {
                    if (typeLast == 0)
                    {
                        typeNum = 811;
                    }
                    else
                    {
                        typeNum = 812;
                    }
                }
                else
                {
                    if (typeLast == 0)
                    {
                        typeNum = 809;
                    }
                    else
                    {
                        typeNum = 810;
                    }
                }
                break;
            case 3:
                if (curItemId < 4)
                {
                    if (typeLast == 0)
                    {
                        typeNum = 815;
                    }
                    else
                    {
                        typeNum = 816;
                    }
                }
                else
                {
                    if (typeLast == 0)
                    {
                        typeNum = 813;
                    }
                    else
                    {
                        typeNum = 814;
                    }
                }
                break;
        }
        return typeNum;
    }

    public void WriteDisSubWhenClick()
    {
        // Recomputes the totals from the stored stake, for example after the discount, multiple or
        // type has changed.
        if (curBet != string.Empty)
        {
            WriteDiscSubt(curDisNum, int.Parse(curBet));
        }
        else
        {
            WriteDiscSubt(0, 0);
        }
    }

    /// <summary>
    /// dis is the discount in units of 1/10000. Example: dis 500, bet 20, multiple 100 gives stakeAmount
    /// 2000, a rate of 0.05, a discount of 100, a subtotal of 1900, and "5%" shown through SetShow.
    /// </summary>
    private void WriteDiscSubt(float dis, int bet)
    {
        long stakeAmount = bet * multiple;

        discN = dis / 10000f;
        subtoN = 0;
        // Even codes are the second type of a pair, so their odds live in oddsO and odd codes in
        // oddsN; typeNum 0 counts as even. When the matching odds are negative, subtoN stays 0 and
        // discN keeps the bare rate, which truncates to 0 in most cases.
        if (typeNum % 2 == 0)
        {
            if (oddsO < 0)
            {
            }
            else
            {
                discN = stakeAmount * discN;
                subtoN = stakeAmount - discN;
            }
        }
        else
        {
            if (oddsN < 0)
            {
            }
            else
            {
                discN = stakeAmount * discN;
                subtoN = stakeAmount - discN;
            }
        }


        // Both amounts are truncated toward zero to whole units before formatting, so a discount
        // of 99.9 shows as 99.
        txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long)subtoN);
        txtDiscount.text = MoneyConvert.GetThousandsSeparator((long)discN);

        // With no type selected or a zero stake, the value texts are hidden and their Texth
        // placeholders shown instead.
        if (typeLast == -1 || bet == 0)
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
            // dis/100 turns the 1/10000 rate into a percentage; outside Screen mode 1, SetShow
            // then overwrites the discount amount written above with that percentage.
            SetShow(true,  dis/100f);
        }
    }


    private void SetShow(bool isT,double disc=0)
    {
        // In Screen mode 1 this method does nothing, so odds, type label and discount text stay as
        // set elsewhere.
        if (PlayerPrefs.GetInt("Screen") != 1)
        {
           txtDiscount.gameObject.SetActive(isT);
            txtOdds[0].gameObject.SetActive(isT);
            transform.Find("TextType").gameObject.SetActive(isT);
            txtDiscount.text = disc+"%";
            // Odds for the current type come from the root, queried with gameType.lookLow, and
            // replace what WriteOddsSpec put in txtOdds[0].
            int maxW = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(GetTypeN(), (int)gameType.lookLow).odds;
            WriteAllCoinData.WriteOddsQuickGame(txtOdds[0], maxW); 
            // Codes count up from 801 in cycles of four labels. Example: 806 gives 5, and 5 % 4 =
            // 1 selects Small; 803 gives 2, ODD. A typeNum of 0 is clamped to 0 and shows Big.
            var gTypeN = typeNum - 801;
            if (gTypeN < 0)
                gTypeN = 0;
            transform.Find("TextType").GetComponent<Text>().text = WriteType(gTypeN % 4);
        }
    }

    private string WriteType(int gType)
    {
        string result = string.Empty;
        // Maps 0 to 3 onto the localised Big, Small, Odd and Even labels; any other value gives an
        // empty string.
        switch (gType)
        {
            case 0:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Big);
                break;
            case 1:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Small);
                break;
            case 2:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_ODD);
                break;
            case 3:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Even);
                break;
        }
        return result;
    }

    public void RegestODSData()
    {
        // Puts the row in its empty state: value texts hidden, placeholders shown, and type and
        // odds labels hidden through SetShow(false).
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        SetShow(false);
    }

    public void RegestOddSData()
    {
        // Only Screen mode 1 clears the odds to a dash at size 68; other modes keep their odds
        // text.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtOdds[0].text = "-";
            txtOdds[1].text = "-";
            txtOdds[0].fontSize = 68;
            txtOdds[1].fontSize = 68;
        }
    }

    public int CurBetNum()
    {
        // Returns the stake times the multiple as an int, or 0 when nothing has been typed.
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {
            return int.Parse(curBet) * multiple;
        }
    }

    /// <summary>
    /// Both values are those from the most recent WriteDiscSubt, truncated to whole units.
    /// </summary>
    public long CurSubtotal()
    {
        return (long)subtoN;
    }

    public long  CurDisCount()
    {
        return (long)discN;
    }

    /// <summary>
    /// curBet must be non-empty here, since long.Parse throws on an empty string. The stake is
    /// parsed as long before multiplying by multiple.
    /// </summary>
    public oneBet CurBetData()
    {
        oneBet betItem = new oneBet();
        betItem.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids 4 and above are used directly as room type; lower ids take the root's speace4D
        // value instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            betItem.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            betItem.roomType = UIGame40Root.GetInstance().speace4D;
        }
        betItem.betType = GetTypeN();
        betItem.betNumber = "0";
        betItem.betJetton = long.Parse(curBet) * multiple;
        betItem.betType_2 = 0;
        return betItem;
    }

    /// <summary>
    /// Returns the row to its unselected state and clears the stake and totals; multiple,
    /// curDisNum, curItemId and the stored odds are kept for the next bet.
    /// </summary>
    public void ResetItemData()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();
        // The blink chain is stopped before curBtn is cleared, because LoopFlash reads curBtn on
        // each step.
        StopCoroutine("LoopFlash");
        curBtn = null;
        curBet = string.Empty;
        typeLast = -1;
        typeNum = 0;
        discN = 0;
        subtoN = 0;
    }

}
