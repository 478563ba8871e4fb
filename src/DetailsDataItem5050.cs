/*
 * Fills one row of a bet-details list for bet types numbered from 801, either from a live bet or
 * from a history record. betType minus 801 is split two ways. Divided by 4, it picks one of the
 * four labels in typeA; its remainder by 4 picks a big, small, odd or even label through
 * WriteType. For example, 806 gives index 1 (KOP) and remainder 1 (Small). Both entry points then
 * write the odds, using a quick-game formatter for rooms 8 to 12, format the stake, work out the
 * discount and set the win/lose text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailsDataItem5050 : MonoBehaviour, IAllGameItem
{
    /// <summary>
    /// Holds the big/small/odd/even label. The Text is either on this object itself or on a child
    /// named Label; both entry points check for the child first.
    /// </summary>
    [SerializeField]
    private GameObject guessME;

    [SerializeField]
    private GameObject[] oddsText;

    [SerializeField]
    private Text betText;

    [SerializeField]
    private Text disText;

    [SerializeField]
    private Text subText;

    [SerializeField]
    private Text typeT;

    [SerializeField]
    private Text textWl;

    public int curItemId;

    /// <summary>
    /// Indexed by (betType - 801) / 4, so bet types 801 to 816 map to indexes 0 to 3. A result
    /// outside 0 to 3 throws IndexOutOfRangeException. AS and KOP are shown as they stand; HEAD and
    /// TAIL are swapped for localized text.
    /// </summary>
    private string[] typeA = new string[4]
    {
        "AS",
        "KOP",
        "HEAD",
        "TAIL"
    };

    private string[] typeB = new string[4]
    {
        "SMALL",
        "ODD",
        "EVEN",
        "BIG"
    };
    /// <summary>
    /// Renders a live bet. The wl string is shown as passed, in green.
    /// </summary>
    public void WriteAllData(LotteryProto.oneBet bet, string wl)
    {
        // Lets the type label run past its box instead of wrapping.
        typeT.horizontalOverflow = HorizontalWrapMode.Overflow;

        switch (typeA[(bet.betType - 801) / 4])
        {
            case "AS":
            case "KOP":
                {
                    typeT.text = typeA[(bet.betType - 801) / 4].ToString();
                    break;
                }
            case "HEAD":
                {
                    typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Head);
                    break;
                }
            case "TAIL":
                {
                    typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Tail);
                    break;
                }
        }

        if (guessME.transform.Find("Label") == null)
        {
            guessME.GetComponent<Text>().text = WriteType((bet.betType - 801) % 4);
        }
        else
        {
            guessME.transform.Find("Label").GetComponent<Text>().text = WriteType((bet.betType - 801) % 4);
        }

        // Rooms 8 to 12 format odds with WriteOddsQuickGame; every other room uses WirteOddsNum.
        if (bet.roomType == 8 || bet.roomType == 9 || bet.roomType == 10 || bet.roomType == 11 || bet.roomType == 12)
            WriteAllCoinData.WriteOddsQuickGame(oddsText[0].GetComponent<Text>(), bet.odds);
        else
            WriteAllCoinData.WirteOddsNum(oddsText[0].GetComponent<Text>(), bet.odds);

        betText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton);
        betText.transform.parent.GetComponent<Image>().enabled = false;

        // Screen setting 1 picks fonts 30 and 40, any other value 20 and 30. The split point is
        // 1,000,000.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (bet.betJetton >= 1000000)
                betText.fontSize = 30;
            else
                betText.fontSize = 40;
        }
        else
        {
            if (bet.betJetton >= 1000000)
                betText.fontSize = 20;
            else
                betText.fontSize = 30;
        }

        // For negative odds the stake is scaled by (1 - odds/10000), then by disc/10000. Stake
        // 1000, odds -5000 and disc 2000 give 300; with non-negative odds they give 200. The int
        // cast drops the fraction.
        double _r = 0d;
        if (bet.odds < 0)
        {
            _r = bet.betJetton * (1 - ((float)bet.odds / 10000)) * ((float)bet.disc / 10000);
        }
        else
        {
            _r = bet.betJetton * ((float)bet.disc / 10000);

        }
        disText.text = MoneyConvert.GetThousandsSeparator((int)_r);

        subText.text = MoneyConvert.GetThousandsSeparator(bet.betActualJetton);
        gameObject.SetActive(true);
        textWl.color = new Color(61 / 255.0f, 151 / 255.0f, 0 / 255.0f, 1f);
        textWl.text = wl;

    }

    /// <summary>
    /// Renders a history record. The roomType argument picks the odds formatter, and an isBetList
    /// of true leaves the win/lose text untouched.
    /// </summary>
    public void WriteTransData(ClientProto.oneBetHistory_Lottery bet, int roomType, bool isBetList, bool isGameFinish)
    {
        switch (typeA[(bet.betType - 801) / 4])
        {
            case "AS":
            case "KOP":
                {
                    typeT.text = typeA[(bet.betType - 801) / 4].ToString();
                    break;
                }
            case "HEAD":
                {
                    typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Head);
                    break;
                }
            case "TAIL":
                {
                    typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Tail);
                    break;
                }
        }

        typeT.horizontalOverflow = HorizontalWrapMode.Overflow;
        if (guessME.transform.Find("Label") == null)
        {
            guessME.GetComponent<Text>().text = WriteType((bet.betType - 801) % 4);
        }
        else
        {
            guessME.transform.Find("Label").GetComponent<Text>().text = WriteType((bet.betType - 801) % 4);
        }

        if (roomType == 8 || roomType == 9 || roomType == 10 || roomType == 11 || roomType == 12)
            WriteAllCoinData.WriteOddsQuickGame(oddsText[0].GetComponent<Text>(), bet.odds);
        else
            WriteAllCoinData.WirteOddsNum(oddsText[0].GetComponent<Text>(), bet.odds);

        betText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton);
        // Outside screen setting 1, stakes of 1000 or more are shortened to thousands with a k
        // suffix. For example, 12000 shows 12k.
        if (PlayerPrefs.GetInt("Screen") != 1 && bet.betJetton >= 1000)
        {
            betText.text = $"{bet.betJetton / 1000 }k";
        }
        betText.transform.parent.GetComponent<Image>().enabled = false;
        // The font size here ignores the screen setting: 30 at 1,000,000 or more, 40 below.
        if (bet.betJetton >= 1000000)
            betText.fontSize = 30;
        else
            betText.fontSize = 40;

        double _r = 0d;
        if (bet.odds < 0)
        {
            _r = bet.betJetton * (1 - ((float)bet.odds / 10000)) * ((float)bet.disc / 10000);
        }
        else
        {
            _r = bet.betJetton * ((float)bet.disc / 10000);

        }
        disText.text = MoneyConvert.GetThousandsSeparator((int)_r);


        subText.text = MoneyConvert.GetThousandsSeparator(bet.actualBetJetton);
        if (!isBetList)
        {
            textWl.color = new Color(61 / 255.0f, 151 / 255.0f, 0 / 255.0f, 1f);

            // A non-empty wlShow wins. Otherwise a positive win is divided by 10000 and prefixed
            // with a plus, and anything else shows LOSE in red.
            if (bet.wlShow != string.Empty)
            {
                textWl.text = bet.wlShow;
            }
            else
            {
                if (bet.win > 0)
                    textWl.text = $"+{MoneyConvert.GetThousandsSeparator(bet.win / 10000)}";
                else
                {
                    textWl.text = "LOSE";
                    textWl.color = new Color(222 / 255.0f, 46 / 255.0f, 46 / 255.0f, 1f);
                }
            }
        }
        gameObject.SetActive(true);
    }

    public void WriteVerItemData(LotteryProto.oneBet bets, int id)
    {

    }

    /// <summary>
    /// Maps remainders 0 to 3 to localized Big, Small, Odd and Even, in that order. Any other value
    /// returns an empty string.
    /// </summary>
    private string WriteType(int gType)
    {
        string _r = string.Empty;
        switch (gType)
        {
            case 0:
                _r = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Big);
                break;
            case 1:
                _r = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Small);
                break;
            case 2:
                _r = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_ODD);
                break;
            case 3:
                _r = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Even);
                break;
        }
        return _r;
    }
}
