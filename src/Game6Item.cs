/*
 * Holds one bet row: its index, the stake the player types on the keypad, and the room multiple
 * and discount rate needed to price that stake. Game6ColokBebas writes the index, multiple,
 * discount and odds into each row and routes keypad digits to WriteBetData. The row keeps the
 * stake as a digit string and works out the discount and subtotal from it. Clicking the row's
 * button notifies UIGame40Root, and a self-restarting LoopFlash coroutine blinks a cursor while
 * the stake is empty; CurBetData turns the row into a oneBet for sending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game6Item : MonoBehaviour
{
    [SerializeField]
    private Text numsTit, numsBtn, txtOdds, txtDiscount, txtSubtotal;
    [SerializeField]
    private Button payBet;
    [HideInInspector]
    public int curItemId;

    /// <summary>
    /// curBet holds the typed stake as digits, and an empty string means no stake. Game6ColokBebas
    /// checks CurBetNum() &gt; 0 before calling the getters that parse it.
    /// </summary>
    private string curBet = string.Empty, numType = string.Empty;
    private int curLuckNum, targetLuckNum = 9, multiple;
    private float curDisNum;
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();

    #region 开始函数
    private void Start()
    {

    }

    private void Update()
    {

    }

    private void OnEnable()
    {
        // Added here and removed in OnDisable so the button holds one listener at a time.
        payBet.onClick.AddListener(ClickBetBtn);
    }

    private void OnDisable()
    {
        payBet.onClick.RemoveListener(ClickBetBtn);

    }
    #endregion

    #region 点击抠
    /// <summary>
    /// 点击boutton
    /// </summary>
    private void ClickBetBtn()
    {
        // Puts the keypad into bet mode and reports this row's index to UIGame40Root before the
        // row's own visuals change.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        payBet.transform.Find("ImageBg").gameObject.SetActive(true);
        payBet.transform.Find("Texth").gameObject.SetActive(false);
        // When a stake is present the typed digits are shown; otherwise the cursor starts
        // blinking.
        if (curBet != string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else  //开始下注
        {
            StartCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 最底下一行传入赌注
    /// </summary>
    public void WriteBetData(int bet)
    {
        // -1 deletes the last digit. A first digit of 0 is rejected, so the stake never has a
        // leading zero, and no digits are added once the string reaches betCount. For example, ""
        // plus 0 stays "", plus 5 gives "5", plus 0 gives "50", and -1 returns "5".
        if (bet == -1)
        {
            if (curBet != string.Empty) curBet = curBet.Substring(0, curBet.Length - 1);
        }
        else
        {
            if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
        }
        if (curBet != string.Empty)
        {
            StopCoroutine("LoopFlash");
            // Pricing is given the typed stake without the multiple, because WriteDiscSubt applies
            // the multiple itself.
            WriteDiscSubt(curDisNum, int.Parse(curBet));

            payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            WriteDiscSubt(0, 0);

        }
    }

    IEnumerator LoopFlash()
    {
        payBet.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        // Restarts itself by name so StopCoroutine("LoopFlash") can end the loop at any point,
        // giving a 1.4 s blink cycle.
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// 其他地方点击时 清除掉当前的键盘
    /// </summary>
    public void ClearNumData()
    {
        StopCoroutine("LoopFlash");
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }
    #endregion

    #region 数据方法
    /// <summary>
    /// 写入id号
    /// </summary>
    /// <param name="num"></param>
    public void WirteItemId(int num)
    {
        // numsBtn shows the zero-based index and numsTit the one-based number, so row 0 reads "0"
        // and "1.".
        curItemId = num;
        numsBtn.text = num.ToString();
        numsTit.text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// 该数据 的赔率
    /// </summary>
    public void WriteOdds(int odds)
    {
        WriteAllCoinData.WirteOddsNum(txtOdds, odds);
        txtOdds.GetComponent<Text>().enabled = true;
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
    }

    /// <summary>
    /// 写入反水
    /// </summary>
    public void WriteDisc(LotteryProto.roomDisc disc)
    {
        // Keeps only disc_normal, which the pricing code reads in ten-thousandths.
        curDisNum = disc.disc_normal;
    }

    /// <summary>
    /// 写入返水 和小计
    /// </summary>
    /// <param name="bet"></param>
    private void WriteDiscSubt(float dis, int bet)
    {
        // Discount is stake × multiple × dis/10000 and the subtotal is the rest, each truncated to
        // int. For example, bet 25, multiple 3 and dis 150 give 75 × 0.015 = 1.125, so the
        // discount is 1 and the subtotal is (int)73.875 = 73. Because both values truncate, their
        // sum can fall one short of the gross.
        txtSubtotal.text = ((int)(bet * multiple - bet * multiple * (dis / 10000f))).GetThousandsSeparator();
        txtDiscount.text = ((int)(bet * multiple * (dis / 10000f))).GetThousandsSeparator();
        // A zero bet hides the value texts and shows the Texth placeholders instead.
        if (bet == 0)  //说明 没有数据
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
    /// 清除时 重置键盘
    /// </summary>
    public void RegestODSData()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    public void WriteMultiple(int mul)
    {
        multiple = mul;
    }

    /// <summary>
    /// 返回当前押注数目
    /// </summary>
    /// <returns></returns>
    public int CurBetNum()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        // Returns the gross stake including the room multiple, which is the value the caller
        // compares with its limits.
        return int.Parse(curBet) * multiple;
    }

    /// <summary>
    /// 返回当前押注 小计
    /// </summary>
    /// <returns></returns>
    public long CurSubtotal()
    {
        // Uses the same formula as WriteDiscSubt but casts to long. int.Parse throws on an empty
        // stake, so callers check CurBetNum() > 0 first.
        return (long)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    /// <summary>
    /// 返回当前押注返水
    /// </summary>
    /// <returns></returns>
    public long CurDisCount()
    {
        return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    /// <summary>
    /// 返回当前属于几个数组
    /// </summary>
    /// <returns></returns>
    public int CurNumsArray()
    {
        return curItemId;
    }

    /// <summary>
    /// 写入当前押注
    /// </summary>
    /// <returns></returns>
    public LotteryProto.oneBet CurBetData()
    {
        LotteryProto.oneBet gameOneBet = new LotteryProto.oneBet();

        gameOneBet.countryType = UIGame40Root.GetInstance().curCountryId;
        // Rooms with a curGameId of 4 or more send that id as roomType; lower ids send speace4D
        // instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            gameOneBet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            gameOneBet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        gameOneBet.betType = 201;

        gameOneBet.betNumber = curItemId.ToString();
        // betNumber is the row index, and betJetton is the stake parsed as long times the
        // multiple.
        gameOneBet.betJetton = long.Parse(curBet) * multiple;
        return gameOneBet;
    }

    /// <summary>
    /// 重置该局
    /// </summary>
    public void ResetItemData()
    {
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();

        // Restores the stake and the luck fields to their initial values so the row matches a
        // fresh one.
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = string.Empty;
    }

    #endregion
}
