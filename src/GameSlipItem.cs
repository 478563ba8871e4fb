/*
 * Renders one bet-slip row from a LotteryProto.oneBet: WriteAllData picks a writer by game id, and
 * each writer fills the stake, the discount, the odds lines and the picked digits or labels.
 * Writers find child objects named "TextNum" or "TextName" under the itemNum entries, so the
 * prefab must provide them. WriteItemId stores the row's id and tints odd rows. While the row is
 * enabled, its clear button calls UIGame40Root.DownKeysData and then raises DClear with that id,
 * so the owner can remove the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSlipItem : MonoBehaviour
{
    /// <summary>
    /// Digit slots in display order; each needs a "TextNum" child. Several writers index betNumber
    /// by slot, so betNumber must be at least as long as the slots they fill. WriteKombinasi writes
    /// slots 0 to 3, so there must be at least four.
    /// </summary>
    [SerializeField]
    private GameObject[] itemNum;
    /// <summary>
    /// Index 0 holds the main odds and indexes 1 and 2 hold extra odds lines, so three entries are
    /// needed.
    /// </summary>
    [SerializeField]
    private Text[] oddsText;
    [SerializeField]
    private Text betText;
    [SerializeField]
    private Text disCountText;
    [SerializeField]
    private Text subText;
    [SerializeField]
    private Text typeText;
    [SerializeField]
    private Button clear;

    private string[] typeA = { "AS", "KOP", "KEPALA","EKOR" };

    private string[] typeB = { "SMALL", "ODD", "EVEN", "BIG" };

    [HideInInspector]
    public int curItemId;

    /// <summary>
    /// DelegateItem invokes this directly, so a handler must be subscribed before the clear button
    /// can be pressed.
    /// </summary>
    public event delegateItem DClear;
    public delegate void delegateItem(int id);

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // The listener is added here and removed in OnDisable, so enabling the row again does not
        // stack a second handler.
        clear.onClick.AddListener(DelegateItem);
    }

    void OnDisable()
    {
        clear.onClick.RemoveListener(DelegateItem);
    }

    /// <summary>
    /// Game ids 1 and 2 share one writer. Any id not listed leaves the row as it was, including its
    /// active state, because each writer activates the object itself.
    /// </summary>
    public void WriteAllData(LotteryProto.oneBet bet, int gameId)
    {
        switch (gameId)
        {
            case 1:
            case 2:
                Write4D3D2D(bet);
                break;
            case 3:
                WriteJitu2(bet);
                break;
            case 5:
                WriteBebas2D(bet);
                break;
            case 7:
                WriteShio(bet);
                break;
            case 6:
                WriteNaga(bet);
                break;
            case 13:
                WriteKombinasi(bet);
                break;
        }
    }

    /// <summary>
    /// Slot texts are cleared first, so slots the bet type does not use stay blank. Bet types 21 to
    /// 25 are the 1 to 5 layouts with the odds moved up. Only 21 and 22 also show the second and
    /// third odds lines.
    /// </summary>
    private void Write4D3D2D(LotteryProto.oneBet bet)
    {
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
        }
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        // The cast applies to betJetton, and the division is then integer division, so 2,500 shows
        // as 2. The font shrinks once the shown value reaches 1,000.
        betText.text = MoneyConvert.GetThousandsSeparator((long)bet.betJetton / 1000);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }

        subText.text =  MoneyConvert.GetThousandsSeparator((long)bet.betActualJetton);
        // The discount is the full stake minus the charged amount, for example 10000 - 9000 gives
        // 1000.
        disCountText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton - bet.betActualJetton);
        WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
        // From 20 upward, every slot is hidden and the switch below shows only the slots that the
        // type uses. Below 20, slots keep their earlier visibility, but their text was cleared
        // above.
        if (bet.betType >= 20)
        {
            oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64,32);
            for (int j = 0; j < itemNum.Length; j++)
            {
                itemNum[j].transform.Find("TextNum").gameObject.SetActive(false);
            }
            if (bet.betType == 21 || bet.betType == 22)
            {
                WriteAllCoinData.WirteOddsNum(oddsText[1], bet.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], bet.odds_2);
                oddsText[1].gameObject.SetActive(true);
                oddsText[2].gameObject.SetActive(true);
            }
            else
            {
                oddsText[1].gameObject.SetActive(false);
                oddsText[2].gameObject.SetActive(false);
                oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64, -6);
            }
        }
        else
        {
            oddsText[1].gameObject.SetActive(false);
            oddsText[2].gameObject.SetActive(false);
            oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64, -6);
        }
        typeText.gameObject.SetActive(true);
        // Digits are always read from the start of betNumber and placed into the type's slots. For
        // example, type 25 with "47" puts "4" in slot 2 and "7" in slot 3. Type 22 fills slots 1
        // to 3 from betNumber[0..2]. Any other type leaves typeText visible with its old text.
        switch (bet.betType)
        {
            case 1:
            case 21:
                typeText.text = "4D";
                typeText.fontSize = 60;
                for (int i = 0; i < itemNum.Length; i++)
                {
                    itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[i].ToString();
                }
                break;
            case 2:
            case 22:
                typeText.text = "3D";
                typeText.fontSize = 60;
                for (int i = 1; i < itemNum.Length; i++)
                {
                    itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[i - 1].ToString();
                }
                break;
            case 3:
            case 23:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DFRONT);
                typeText.fontSize = 35;
                for (int i = 0; i < 2; i++)
                {
                    itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[i].ToString();
                }
                break;
            case 4:
            case 24:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DMIDDLE);
                typeText.fontSize = 35;
                for (int i = 1; i < 3; i++)
                {
                    itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[i - 1].ToString();
                }
                break;
            case 5:
            case 25:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DREAR);
                typeText.fontSize = 35;
                for (int i = 2; i < 4; i++)
                {
                    itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[i - 2].ToString();
                }
                break;
        }
    }

    /// <summary>
    /// betType must be 101 to 104, because it picks the one slot betType - 101 (101 gives slot 0,
    /// 104 gives slot 3). The whole betNumber string goes into that slot, and the label names the
    /// position.
    /// </summary>
    private void WriteJitu2(LotteryProto.oneBet bet)
    {
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
        }
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = MoneyConvert.GetThousandsSeparator((long)bet.betJetton / 1000);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }

        subText.text = MoneyConvert.GetThousandsSeparator((long)bet.betActualJetton);
        disCountText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton - bet.betActualJetton);
        WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
        typeText.gameObject.SetActive(true);
        typeText.fontSize = 40;
        itemNum[bet.betType - 101].transform.Find("TextNum").gameObject.SetActive(true);
        itemNum[bet.betType - 101].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber;
        switch (bet.betType)
        {
            case 101:
                typeText.text = "As";
                break;
            case 102:
                typeText.text = "Kop";
                break;
            case 103:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Head);
                break;
            case 104:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Tail);
                break;
        }
    }

    /// <summary>
    /// Slots are not cleared here. Every slot gets character i of betNumber, so betNumber needs one
    /// character per slot. Odds are stored times 10000, so 950000 shows as "2D 95x". The 3D and 4D
    /// lines come from UIGame40Root lookups with keys 302 and 303 for game 5.
    /// </summary>
    private void WriteBebas2D(LotteryProto.oneBet bet)
    {
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = MoneyConvert.GetThousandsSeparator((long)bet.betJetton / 1000);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }

        subText.text = MoneyConvert.GetThousandsSeparator((long)bet.betActualJetton);
        disCountText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton - bet.betActualJetton);
        oddsText[0].text = "2D " + bet.odds / 10000f + "x";
        var odds3 = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(302, 5);
        var odds4 = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(303, 5);

        oddsText[1].text = "3D " + odds3.odds / 10000f + "x";
        oddsText[2].text = "4D " + odds4.odds / 10000f + "x";
        oddsText[1].gameObject.SetActive(true);
        oddsText[2].gameObject.SetActive(true);
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber.ToCharArray()[i].ToString();
        }
    }

    /// <summary>
    /// The bet's own odds fill the 3D line, and the 4D line comes from key 402 for game 6.
    /// oddsText[2] is left as an earlier write set it.
    /// </summary>
    private void WriteNaga(LotteryProto.oneBet bet)
    {
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
        }
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = MoneyConvert.GetThousandsSeparator((long)bet.betJetton / 1000);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }

        subText.text = MoneyConvert.GetThousandsSeparator((long)bet.betActualJetton);
        var odds4 = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(401+1, 6);
        disCountText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton - bet.betActualJetton);
        oddsText[0].text = "3D " + bet.odds / 10000f + "x";
        oddsText[1].text = "4D " + odds4.odds / 10000f + "x";
        oddsText[1].gameObject.SetActive(true);
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[i].ToString();
        }
    }

    /// <summary>
    /// Only slot 0 is used. betType 501 selects animalSprite[0] and language key value 43, and 503
    /// selects sprite 2 and key 45. The other slots and odds lines keep their previous state.
    /// </summary>
    private void WriteShio(LotteryProto.oneBet bet)
    {
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = MoneyConvert.GetThousandsSeparator((long)bet.betJetton / 1000);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }

        subText.text = MoneyConvert.GetThousandsSeparator((long)bet.betActualJetton);
        disCountText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton - bet.betActualJetton);
        WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);

        itemNum[0].GetComponent<Image>().sprite = UIGame40Root.GetInstance().animalSprite[bet.betType - 1 - 500];
        itemNum[0].transform.Find("TextName").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Lottery)(bet.betType - 1 + 43 - 500));
    }

    /// <summary>
    /// Each of betType and betType_2 encodes a position and a kind as offset = type - 2001, with
    /// position = offset / 4 and kind = offset % 4. For example, 2006 gives offset 5, which is Kop
    /// (1) and Small (1). The slots read position 1, kind 1, position 2, kind 2.
    /// </summary>
    private void WriteKombinasi(LotteryProto.oneBet bet)
    {
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = MoneyConvert.GetThousandsSeparator((long)bet.betJetton / 1000);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }

        subText.text = MoneyConvert.GetThousandsSeparator((long)bet.betActualJetton);
        disCountText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton - bet.betActualJetton);
        WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
        itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = WriteTypeN((int)(bet.betType - 2001) / 4);
        itemNum[1].transform.Find("TextNum").GetComponent<Text>().text = WriteType((int)(bet.betType - 2001) % 4);
        itemNum[2].transform.Find("TextNum").GetComponent<Text>().text = WriteTypeN((int)(bet.betType_2 - 2001) / 4);
        itemNum[3].transform.Find("TextNum").GetComponent<Text>().text = WriteType((int)(bet.betType_2 - 2001) % 4);
    }

    /// <summary>
    /// Maps 0 to 3 to Big, Small, Odd, Even. Any other value returns an empty string.
    /// </summary>
    private string WriteType(int gType)
    {
        string sName = string.Empty;
        switch (gType)
        {
            case 0:
                sName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Big);
                break;
            case 1:
                sName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Small);
                break;
            case 2:
                sName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_ODD);
                break;
            case 3:
                sName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Even);
                break;
        }
        return sName;
    }

    /// <summary>
    /// Maps 0 to 3 to As, Kop, Head, Tail, matching the slot order used by WriteJitu2. Any other
    /// value returns an empty string.
    /// </summary>
    private string WriteTypeN(int gType)
    {
        string sName = string.Empty;
        switch (gType)
        {
            case 0:
                sName = "As";
                break;
            case 1:
                sName = "Kop";
                break;
            case 2:
                sName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Head);
                break;
            case 3:
                sName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Tail);
                break;
        }
        return sName;
    }

    /// <summary>
    /// Only odd ids get opaque white. Even ids keep the image's current color, so alternate rows
    /// differ only if the prefab's base color is not white.
    /// </summary>
    public void WriteItemId(int id)
    {
        curItemId = id;
        if (id % 2 != 0)
        {
            transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// DownKeysData runs before DClear, so the root's work is done before the owner handles the
    /// removal.
    /// </summary>
    void DelegateItem()
    {
        UIGame40Root.GetInstance().DownKeysData();
        DClear(curItemId);
    }

    void WriteKKType()
    {
        
    }
}
