/*
 * One pooled row of the combination list. The panel calls SetDisplay with the row index, stake,
 * two-digit number, position type and room. SetDisplay records the index in curItemId and writes
 * the type label, stake, base odds, discount and subtotal. It then places the two digits into the
 * number slots starting at the type offset. Special odds listed for that exact number replace the
 * base odds text, and bet types 21 and 22 also fill two extra odds lines. The clear button reports
 * curItemId back through clearD.
 */
using DG.Tweening;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

public class Game4Item : MonoBehaviour
{
    /// <summary>
    /// Called with curItemId when the clear button is pressed. The owning panel subscribes to it in
    /// its OnEnable.
    /// </summary>
    public ClearData clearD;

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

    [HideInInspector]
    public int curItemId;

    private bool openFlash;
    private GameObject curBtn;
    private int index = -1;
    /// <summary>
    /// Holds -1 in all four slots, one per digit button.
    /// </summary>
    private int[] numBet = new int[] { -1, -1, -1, -1 };
    private string curBet = string.Empty;
    private int curLuckNum;
    private int multiple;
    private int targetLuckNum = 9;
    private string numType = string.Empty;

    private void Start()
    {

    }

    private void Update()
    {

    }

    private void OnEnable()
    {
        btnClear.onClick.AddListener(RemoveItem);
    }

    private void OnDisable()
    {
        btnClear.onClick.RemoveListener(RemoveItem);
    }

    /// <summary>
    /// sType is 3, 4 or 5 for type 0, 1 or 2, plus 20 when speace4D is 2, matching the betType the
    /// panel sends. Base odds are written first, and special odds for myNums replace them when
    /// found.
    /// </summary>
    public void SetDisplay(int num, string betN, string myNums, int type, oneRoom room)
    {
        curItemId = num;
        multiple = room.multiple;
        UnityEngine.Debug.Log("当前ID为: " + (num + 1) + " 当前数字为：" + myNums);
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130f, 16f);
        }
        txtType.transform.Find("TYPEM").gameObject.SetActive(true);
        txtType.text = "2D";
        curBet = betN;
        payBet.transform.Find("TextNum").GetComponent<Text>().text = betN;
        int sType = 0;
        if (UIGame40Root.GetInstance().speace4D == 2)
        {
            sType += 20;
        }
        switch (type)
        {
            case 0:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_FRONT);
                sType += 3;
                break;
            case 1:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_MIDDLE1);
                sType += 4;
                break;
            case 2:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_REAR);
                sType += 5;
                break;
            default:
                UnityEngine.Debug.LogError("当前选择的类型不对");
                break;
        }

        SetOddsDisc(room, sType);
        for (int i = 0; i < room.specailOdds.Length; i++)
        {
            if (room.specailOdds[i].betType == sType)
            {
                for (int j = 0; j < room.specailOdds[i].detail.Length; j++)
                {
                    if (room.specailOdds[i].detail[j].specalNum == myNums)
                    {
                        WriteAllCoinData.WirteOddsNum(txtOdds, room.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                break;
            }
        }

        ChangeSpecialOdds(room, sType, myNums, txtOdds);
        // For sType 21 and 22, two extra odds lines are shown, looked up under bet types 28 and 29
        // or 26 and 27.
        if (sType == 21)
        {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
             ChangeSpecialOdds(room, 28, myNums, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            ChangeSpecialOdds(room, 29, myNums, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
        else if (sType == 22)
        {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            ChangeSpecialOdds(room, 26, myNums, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            ChangeSpecialOdds(room, 27, myNums, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
        for (int i = 0; i < 4; i++)
        {
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
        }
        // The digits fill slots type and type+1, so type 2 uses slots 2 and 3. myNums must hold
        // two characters, which the panel's zero padding gives.
        for (int i = 0; i < 2; i++)
        {
            numsBtn[i + type].transform.Find("TextNum").GetComponent<Text>().text =
                myNums[i].ToString();
            numsBtn[i + type].transform.Find("TextNum").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Uses the first odds group with the given bet type and writes the odds of the entry whose
    /// number equals myNums. The text is left unchanged when no entry matches.
    /// </summary>
    private void ChangeSpecialOdds(oneRoom roomData, int type, string myNums, Text txtOddsAll)
    {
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
                break;
            }
        }
    }

    /// <summary>
    /// Discount is stake × multiple × disc_2d / 10000, truncated, and the subtotal is the
    /// remainder. With stake "50", multiple 100 and disc_2d 500, the discount is 250 and the
    /// subtotal 4750. Nothing is written when no odds group has this bet type.
    /// </summary>
    private void SetOddsDisc(oneRoom room, int type)
    {
        for (int i = 0; i < room.odds.Length; i++)
        {
            if (room.odds[i].betType == type)
            {
                UnityEngine.Debug.Log("当前我的钱为 ：" + curBet + " 当前的DISC ：" + room.disc.disc_2d);
                WriteAllCoinData.WirteOddsNum(txtOdds, room.odds[i].odds);
                txtDiscount.text =
                    MoneyConvert.GetThousandsSeparator((long)(long.Parse(curBet) * room.multiple * (room.disc.disc_2d / 10000f)));
                txtSubtotal.text =
                    MoneyConvert.GetThousandsSeparator((long)(long.Parse(curBet) * room.multiple * (1 - (room.disc.disc_2d / 10000f))));
                break;
            }
        }
    }

    /// <summary>
    /// Reports this row's index so the panel removes the matching number.
    /// </summary>
    private void RemoveItem()
    {
        clearD(curItemId);
    }

    public delegate void ClearData(int id);
}
