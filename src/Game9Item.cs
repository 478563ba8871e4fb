/*
 * Runs one bet row: a type dropdown, a stake button that takes keyed digits, and odds, discount
 * and subtotal texts. Update polls the dropdown, turns its index into a bet type through shioBt,
 * reports the row as clicked and fires writeOdds so the owning page can show odds and totals.
 * Stake digits arrive through WriteBetData as a string capped at betCount characters; every amount
 * read from the row is that number times the room multiplier, less a discount in parts per ten
 * thousand. A dropdown index of 0 means no type, and such a row shows placeholders instead of
 * discount and subtotal.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using LotteryProto;
using System.Collections.Generic;

public class Game9Item : MonoBehaviour {

    [HideInInspector] public int curItemId;
    [SerializeField] private Text txtOdds;
    [SerializeField] private Text txtDiscount;
    [SerializeField] private Text txtSubtotal;
    [SerializeField] private Button payBet;
    [SerializeField] private Dropdown type;
    public delegate void oddsDelegete();
    /// <summary>
    /// Set by the page in Game9ColokShio; invoked after each dropdown change once the new type is
    /// stored.
    /// </summary>
    public oddsDelegete writeOdds;
    /// <summary>
    /// Typed stake digits, empty when nothing is typed; it never starts with 0 and is parsed on
    /// every read.
    /// </summary>
    private string curBet = string.Empty;
    private int curLuckNum;
    private int targetLuckNum = 9;
    private int numType;
    private roomDisc discT = new roomDisc();
    private float curDisNum;
    private int recordValue;
    private int multiple;
    /// <summary>
    /// Bet types in dropdown order: option n (n ≥ 1) maps to shioBt[n - 1]; it is filled by
    /// WriteMultiple.
    /// </summary>
    private List<int> shioBt = new List<int>();
    
    #region IDMANAGER

	void Start () {
	
	}
	
	/// <summary>
	/// Compares the dropdown with recordValue every frame instead of listening for events, so each
	/// change is handled once on the next frame.
	/// </summary>
	void Update () {
        if (type.value < 0)
        {
            return;
        }
        if (recordValue != type.value)
        {
            recordValue = type.value;
            if (type.value == 0)
            {
                numType = 0;
                WriteDiscSubt(curDisNum, 0);
            }
            else
            {
                // A type with a typed stake refreshes discount and subtotal right away; with no
                // stake they keep their placeholders.
                numType = shioBt[recordValue - 1];
                if (curBet != string.Empty)
                { 
                    WriteDiscSubt(curDisNum, int.Parse(curBet));
                }
            }
            // Marks this row as the clicked one before writeOdds runs, since the page's handler
            // acts on its current row.
            UIGame40Root.GetInstance().DownKeysData();
            Debug.Log("当前预制体为：" + curItemId + " 当前类型为:" + numType);
            UIGame40Root.GetInstance().CurClickItem(curItemId);
            if (writeOdds != null)
            {
                writeOdds();
            }
        }
	}
     
    void OnEnable()
    {
        payBet.onClick.AddListener(ClickBetBtn);
    }
    void OnDisable()
    {
        payBet.onClick.RemoveListener(ClickBetBtn);
    }
    /// <summary>
    /// Makes this row the bet target for keyed input; if no stake is typed yet, the "TextS" prompt
    /// starts flashing instead of showing a number.
    /// </summary>
    private void ClickBetBtn()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        //键盘键位显示按键被按压效果
        payBet.transform.Find("ImageBg").gameObject.SetActive(true);
        payBet.transform.Find("Texth").gameObject.SetActive(false);

        // 显示闪烁
        if (curBet != string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Takes one keyed digit: -1 deletes the last one, a leading 0 is ignored, and digits past
    /// betCount are dropped; e.g. with betCount 4, "1234" plus 5 stays "1234".
    /// </summary>
    public void WriteBetData(int bet)
    {
        if (bet == -1)
        {
            // 退格
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        // 等于零 第一个不能为0
        else if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            // Only a digit from 1 upward can start the string.
            curBet += bet;
        }
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += bet;
        }

        //  显示下注金额
        if (curBet != string.Empty)
        {
            // Any stake stops the flashing and shows the digits; an empty stake restarts it and
            // clears discount and subtotal.
            WriteDiscSubt(curDisNum, int.Parse(curBet));
            StopCoroutine("LoopFlash");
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
   
    /// <summary>
    /// Toggles the "TextS" prompt every 0.7 s and restarts itself by name, so
    /// StopCoroutine("LoopFlash") can end the loop.
    /// </summary>
    IEnumerator LoopFlash()
    {
        payBet.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }
    // 当进行另外位置的按压要进行 当前数据的清除。
    public void ClearNumData()
    {
        // Removes the pressed look; the placeholder returns only if no stake was typed, so a row
        // with a stake keeps showing it.
        StopCoroutine("LoopFlash");
        // 清除按压效果
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        // 如果没有数据 要还原
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the index counted from 1, e.g. id 0 gives the title "1.", and clears the type.
    /// </summary>
    public void WirteItemId(int num)
    {
        curItemId = num;
        numType = 0;
        // 写入选中项
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId+1) + ".";
    }
    public int CurNumType()
    {
        return numType;
    }
    /// <summary>
    /// Displays the odds for the chosen type and hides the odds placeholder.
    /// </summary>
    public void WriteOddsSpec(int odds)
    {
        WriteAllCoinData.WirteOddsNum(txtOdds, odds);
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
        txtOdds.enabled = true;
    }
    //情况odd和dis
    public void ResetOddsData(bool isShow)
    {
        // false hides the odds number and shows its placeholder; true does the opposite.
        txtOdds.transform.Find("Texth").gameObject.SetActive(!isShow);
        txtOdds.enabled = isShow;
    }
    public void WriteDisc(roomDisc disc)
    {
        discT = disc;
        // Only disc_normal is used in the discount sums.
        curDisNum = disc.disc_normal;
    }
    /// <summary>
    /// Fills dropdown options 1 upward with the dictionary's values in key order; option 0 is left
    /// as the no-type choice.
    /// </summary>
    public void WriteMultiple(int mul, SortedDictionary<int, int> shio)
    {
        multiple = mul;
        int optNum = 0;
        foreach(int value in shio.Values)
        {
            // value minus 501 indexes the shioName image array, and the same offset, plus 43,
            // selects the option's localized text.
            int showN = value - 501;
            ++optNum;
            type.options[optNum].text = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Lottery)(showN + 43));
            type.options[optNum].image = UIGame40Root.GetInstance().shioName[showN];
            shioBt.Add(value);
        }
    }
    /// <summary>
    /// Example: bet 100, multiplier 2, dis 500 gives discount 200 × 0.05 = 10 and subtotal 190;
    /// both are cut to int.
    /// </summary>
    private void WriteDiscSubt(float dis, int bet)
    {
        txtSubtotal.text = MoneyConvert.GetThousandsSeparator((int)(bet * multiple - bet * multiple * (dis / 10000)));
        txtDiscount.text = MoneyConvert.GetThousandsSeparator((int)(bet * multiple * (dis / 10000)));
        // Discount and subtotal are shown only when a type is chosen and the stake is above zero.
        if (numType == 0 || bet == 0)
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

    public void RegestODSData()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }
    // 写入个数
    public int CurBetNum()
    {
        // An empty stake reads as 0; otherwise the typed number times the multiplier, e.g. "25" ×
        // 3 = 75.
        if (curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(curBet)* multiple;
    }
    /// <summary>
    /// Parses curBet without a check, so it needs a typed stake; WriteDownAllMoney calls it only
    /// when CurBetNum is above 0.
    /// </summary>
    public int CurSubtotal()
    {
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000));
    }
    /// <summary>
    /// Same precondition as CurSubtotal; the discount is the multiplied stake times curDisNum /
    /// 10000, cut to int.
    /// </summary>
    public int CurDisCount()
    {
        return (int)(int.Parse(curBet) * multiple  * (curDisNum / 10000));
    }
    // 获取当前 项的 下注信息
    public oneBet CurBetData()
    {
        // Builds one bet for the server; betJetton is the multiplied stake, and curBet must not be
        // empty.
        oneBet curData = new oneBet();

        curData.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids from 4 upward are sent as the room type; below 4, speace4D is sent instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            curData.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            curData.roomType = UIGame40Root.GetInstance().speace4D;
        }
        // winType 是在服务器检测
        curData.betType = numType;
        curData.betNumber = "0";
        curData.betJetton = long.Parse(curBet) * multiple;
        curData.betType_2 = 0;
        return curData;
    }
    public void ResetItemData()
    {
        // Setting recordValue to 0 along with the dropdown means the next Update sees no change,
        // so a reset does not fire writeOdds.
        type.value = 0;
        txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;
        recordValue = 0;
    }
    #endregion
}
