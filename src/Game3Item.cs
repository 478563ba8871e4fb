/*
 * Displays one row of a lottery bet list and lets the player remove it. SetDisplay reads the bet
 * string, the amount and the room data, then fills the number buttons, the type label, the
 * discount, the subtotal and the odds. It picks a numeric bet type, checks that type against the
 * room's blocked numbers, then its base odds, then its special odds. The clear button is wired up
 * while the object is enabled and passes curItemId to whoever assigned clearD.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Game3Item : MonoBehaviour 
{
    /// <summary>
    /// Callback that RemoveItem invokes with this row's id; it must be assigned before the clear
    /// button is pressed, because invoking an unset delegate throws a NullReferenceException.
    /// </summary>
    public delegate void ClearData(int id);
    public ClearData clearD;

    [HideInInspector]
    public int curItemId;


    [SerializeField]
    private Button[] numsBtn;
    [SerializeField]
    private Text txtType;
    [SerializeField]
    private Text txtOdds;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Button payBet;
    [SerializeField]
    private Button btnClear;
    private int curLuckNum;
    /// <summary>
    /// Bet type code used to match blockNum, odds and specailOdds entries: 1 = 4D, 2 = 3D, 3/4/5 =
    /// 2D front/middle/rear, plus 20 when speace4D is 2.
    /// </summary>
    private int numType=0;
    private bool openFlash;
    private int index = -1;

    private int disNum = 0;
    private int multiple = 0;
    private int[] numBet = new int[4] { -1, -1, -1, -1 };
    private string curBet = string.Empty;
    private GameObject curBtn;//当前单号数字的按钮

    private int targetLuckNum = 9;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnEnable()
    {
        // Paired with the RemoveListener in OnDisable so that re-enabling a pooled row doesn't
        // register RemoveItem twice.
        btnClear.onClick.AddListener(RemoveItem);
    }

    void OnDisable()
    {
        btnClear.onClick.RemoveListener(RemoveItem);
    }

    /// <param name="num">列表中的第几个Item</param>
    /// <param name="betN">投注金额</param>
    /// <param name="myNums">投注数字</param>
    public void SetDisplay(int num, string betN, string myNums, LotteryProto.oneRoom roomData)
    {
        curItemId = num;
        multiple = roomData.multiple;
        curBet = string.Empty;
        Debug.Log("当前ID为: " + (num + 1) + " 当前数字为：" + myNums);
        // Only a bet with no F, M or R suffix takes this path; its whole string becomes curBet.
        if (!myNums.Contains("F") && !myNums.Contains("M") && !myNums.Contains("R"))
        {
            //直接投注数字
            for (int i = myNums.Length - 1; i >= 0; i--)
            {
                
                // Digits are right-aligned across the four buttons. For "123" the shift is one, so
                // index 2 goes to button 3, 1 to button 2 and 0 to button 1; a 4-digit bet maps
                // index i to button i.
                numsBtn[myNums.Length>=4?i:(i+1)].transform.Find("TextNum").GetComponent<Text>().text = myNums[i].ToString();
            }
            curBet = myNums;
        }
             
        // Rows are refilled, so all four digit labels are made visible again here; the type
        // branches below hide the unused ones.
        for (int i = 0; i < 4; i++)
		{
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(true);
		}
        
        // The row's layout depends on the "Screen" PlayerPrefs value. With 1 the type label sits
        // at x = -130, otherwise at -232; the 2D branch raises it to y = 16.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 0);
        }
        else
        {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-232, 0);
        }
        // The sub-type label and the two extra odds labels start hidden each call; later branches
        // turn them on only for the cases that use them.
        txtType.transform.Find("TYPEM").gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtOdds.transform.localPosition = new Vector3(-39, 18, 0);
        }
        

        txtOdds.transform.Find("TextOdds1").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        // A 2D bet is three characters ending in F, or any string with M or R. Its first two
        // characters become curBet for the block and special-odds lookups.
        if ((myNums.Length == 3 && myNums.Contains("F")) || myNums.Contains("M") || myNums.Contains("R"))
        {
            curBet = myNums[0].ToString()+myNums[1].ToString();
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 16);
            }
            else
            {
                txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-232, 16);
            }
            
            txtType.transform.Find("TYPEM").gameObject.SetActive(true);
            txtType.text = "2D";
            // Odds and discounts are stored scaled by 10000. With betN "100", multiple 2 and
            // disc_2d 1500, the discount is 200 × 0.15 = 30 and the subtotal is 200 − 30 = 170.
            // The cast to long truncates fractions. long.Parse throws if betN is not an integer.
            txtDiscount.text = MoneyConvert.GetThousandsSeparator((long)((long.Parse(betN) * multiple) * (roomData.disc.disc_2d / 10000.00f)));
            txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long.Parse(betN) * multiple) - (long)((long.Parse(betN) * multiple) * roomData.disc.disc_2d / 10000.00f));
        
            // The suffix picks which two adjacent buttons show the digits: F uses 0–1, M uses 1–2,
            // R uses 2–3.
            switch (myNums.Substring(myNums.Length - 1, 1))
            {
                case "F":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text =LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_FRONT);
                    
                    numsBtn[0].transform.Find("TextNum").GetComponent<Text>().text = myNums[0].ToString();
                    numsBtn[1].transform.Find("TextNum").GetComponent<Text>().text = myNums[1].ToString();
                    numsBtn[2].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[3].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 3;
                    break;
                case "M":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_MIDDLE1);
                    numsBtn[1].transform.Find("TextNum").GetComponent<Text>().text = myNums[0].ToString();
                    numsBtn[2].transform.Find("TextNum").GetComponent<Text>().text = myNums[1].ToString();
                    numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[3].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 4;
                    break;
                case "R":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_REAR);
                    numsBtn[2].transform.Find("TextNum").GetComponent<Text>().text = myNums[0].ToString();
                    numsBtn[3].transform.Find("TextNum").GetComponent<Text>().text = myNums[1].ToString();
                    numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[1].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 5;
                    break;
                default:
                    break;
            }
        }
            
        else if (myNums.Length == 3)
        {
            txtType.text = "3D";
            numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
            numType = 2;
            txtDiscount.text = MoneyConvert.GetThousandsSeparator((long)((long.Parse(betN) * multiple) * roomData.disc.disc_3d / 10000.00f));
            txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long.Parse(betN) * multiple) - (long)((long.Parse(betN) * multiple) * roomData.disc.disc_3d / 10000.00f));
            
            
        }

        else
        {
            txtType.text = "4D";
            numType = 1;
            long discountM = (long)((long.Parse(betN) * multiple) * (roomData.disc.disc_4d / 10000.00f));
            txtDiscount.text = MoneyConvert.GetThousandsSeparator(discountM);
            txtSubtotal.text = MoneyConvert.GetThousandsSeparator((long.Parse(betN) * multiple) - discountM);
        }
        // In this mode every type code is shifted by 20: 4D becomes 21, 3D becomes 22, and 2D
        // becomes 23–25.
        if (UIGame40Root.GetInstance().speace4D == 2)
        {
            numType = numType + 20;
        }
        payBet.transform.Find("TextNum").GetComponent<Text>().text = betN;
        //如果本项有特殊号，优先显示Block
        if (curBet != string.Empty)
        {
            // If curBet appears among the blocked numbers for this bet type, the row shows
            // "BLOCK". The method then returns, so base and special odds are never written.
            for (int j = 0; j < roomData.blockNum.Length; j++)
            {
                if (numType == roomData.blockNum[j].betType)
                {
                    for (int i = 0; i < roomData.blockNum[j].detail.Length; i++)
                    {
                        if (curBet == roomData.blockNum[j].detail[i].specalNum)
                        {
                            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(false);
                            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
                            txtOdds.text = "BLOCK";
                            txtOdds.transform.localPosition = new Vector3(-39, 2, 0);
                            return;
                        }
                    }
                }
            }

        }
        // Only the first odds entry whose betType matches is used. For example, odds 25000
        // displays as "2.5x".
        for (int i = 0; i < roomData.odds.Length; i++)
        {
            if (roomData.odds[i].betType == numType)
            {
                //写入赔率
                if (numType == 21 || numType == 22)
                {
                    // Types 21 and 22 show three values: the main odds and odds_1/odds_2 in the
                    // two child labels, all centred.
                    txtOdds.text = roomData.odds[i].odds / 10000.00f + "x";
                    txtOdds.transform.Find("TextOdds1").GetComponent<Text>().text = roomData.odds[i].odds_1 / 10000.00f + "x";
                    txtOdds.transform.Find("TextOdds2").GetComponent<Text>().text = roomData.odds[i].odds_2 / 10000.00f + "x";
                    txtOdds.transform.Find("TextOdds1").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    txtOdds.transform.Find("TextOdds2").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    txtOdds.alignment = TextAnchor.MiddleCenter;
                }
                else if (numType > 22)
                {
                    WriteAllCoinData.WirteOddsNum(txtOdds, roomData.odds[i].odds);
                }
                else
                {
                    WriteAllCoinData.WirteOddsNum(txtOdds, roomData.odds[i].odds);
                    // Other single-odds types recentre the label vertically while keeping its x
                    // position.
                    txtOdds.transform.localPosition = new Vector3(txtOdds.transform.localPosition.x,0,0);
                }
                
                break;
            }
        }
        //如果本项有特殊赔率，进行替换
        ChangeSpecialOdds(roomData, numType, curBet, txtOdds);
        // The child labels for 21 and 22 are shown here and can be overridden by their own special
        // types: 28/29 for 21, 26/27 for 22. These lookups use the full myNums rather than curBet.
        if (numType == 21)
        {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            ChangeSpecialOdds(roomData, 28, myNums, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            ChangeSpecialOdds(roomData, 29, myNums, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
        else if (numType == 22)
        {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            ChangeSpecialOdds(roomData, 26, myNums, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            ChangeSpecialOdds(roomData, 27, myNums, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
    }

    /// <summary>
    /// 修改对应item的赔率
    /// </summary>
    /// <param name="type">下注类型</param>
    /// <param name="myNums">号码</param>
    /// <param name="txtOddsAll">修改的赔率Text</param>
    void ChangeSpecialOdds(LotteryProto.oneRoom roomData, int type, string myNums, Text txtOddsAll)
    {
        // Scans for the first specailOdds group whose betType equals type. Inside that group, it
        // writes the first detail whose specalNum equals myNums.
        for (int i = 0; i < roomData.specailOdds.Length; i++)
        {
            if (roomData.specailOdds[i].betType == type)
            {
                for (int j = 0; j < roomData.specailOdds[i].detail.Length; j++)
                {
                    if (roomData.specailOdds[i].detail[j].specalNum == myNums)
                    {
                        WriteAllCoinData.WirteOddsNum(txtOddsAll, roomData.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                // The search stops at the first group with a matching betType even when no detail
                // matched, so later groups of the same type are never checked.
                break;
            }
        }
    }

    void RemoveItem()
    {
        // Passes this row's id to the owner; what gets removed is decided by whoever assigned
        // clearD.
        clearD(curItemId);
    }

    public void WriteABCDNums()
    {
      
    }

    public void WriteCoinNums()
    {
    }
}
