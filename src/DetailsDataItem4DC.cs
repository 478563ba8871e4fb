/*
 * Fills one row of a lottery bet-details list, either from a live bet (LotteryProto.oneBet) or
 * from a history record (ClientProto.oneBetHistory_Lottery). Both public entry points run the same
 * steps. They show the row, format the stake and size its font by amount, work out and show the
 * discount, write the main odds, then switch on betType to choose which digit slots, extra odds
 * and type label appear. The row keeps no state of its own between calls, so whatever an earlier
 * bet left on its UI objects stays unless a later step overwrites it. WriteBetNumber and
 * WriteBetNumberA spread a bet number one character per slot for types 301 to 402.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailsDataItem4DC : MonoBehaviour, IAllGameItem
{
    /// <summary>
    /// Digit slots. Each must have a child named TextNum that carries a Text. If that child is
    /// missing, Find returns null and the chained gameObject or GetComponent call throws.
    /// </summary>
    [SerializeField]
    private GameObject[] itemNum;

    /// <summary>
    /// Index 0 is the main odds. Indexes 1 and 2 take the extra odds written for bet types 21, 22
    /// and 301 to 303; index 1 alone is used for 401 and 402.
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
    private Text textWl;

    public int curItemId;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Renders a live bet. The wl string is shown as given, in green; no win or lose decision is
    /// made here.
    /// </summary>
    public void WriteAllData(LotteryProto.oneBet bet, string wl)
    {
        // Hides the type label first. In the switch below only cases 101 to 104 turn it back on,
        // so the 4D, 3D and 2D text written by cases 1 to 5 stays hidden.
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = MoneyConvert.GetThousandsSeparator(bet.betJetton);
        betText.transform.parent.GetComponent<Image>().enabled = false;
        // Screen setting 1 uses the larger pair of font sizes: 30 for stakes of 1,000,000 or more
        // and 40 below. Any other value uses 20 and 30.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (bet.betJetton >= 1000000)
            {
                betText.fontSize = 30;
            }
            else
            {
                betText.fontSize = 40;
            }
        }
        else if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 20;
        }
        else
        {
            betText.fontSize = 30;
        }
        subText.text = MoneyConvert.GetThousandsSeparator(bet.betActualJetton);
        // For negative odds the stake is first scaled by (1 - odds/10000), then multiplied by the
        // rate disc/10000. For example, stake 1000, odds -5000 and disc 2000 give 1000 × 1.5 × 0.2
        // = 300. With zero or positive odds the same stake and disc give 200.
        double discount = 0.0;
        if (bet.odds < 0)
        {
            discount = (float)bet.betJetton * (1f - (float)bet.odds / 10000f) * ((float)bet.disc / 10000f);
        }
        else
        {
            discount = (float)bet.betJetton * ((float)bet.disc / 10000f);
        }
        // The int cast drops any fraction before the value is formatted with separators.
        disCountText.text = MoneyConvert.GetThousandsSeparator((int)discount);
        // Every bet type gets its main odds here; cases 301 to 402 write them again alongside
        // their extra odds.
        WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
        // Only rooms 2 or below hide every digit slot and set the odds layout before the switch.
        // For other rooms the switch only turns on the slots it fills, and the rest keep their
        // earlier state.
        if (bet.roomType <= 2)
        {
            for (int i = 0; i < itemNum.Length; i++)
            {
                itemNum[i].transform.Find("TextNum").gameObject.SetActive(false);
            }
            // Types 21 and 22 carry three odds. The main odds are lifted to y 24.4 to stack above
            // the other two, and reset to y 0 for other types up to 29, so a reused row does not keep the offset.
            if (bet.betType == 22 || bet.betType == 21)
            {
                WriteAllCoinData.WirteOddsNum(oddsText[1], bet.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], bet.odds_2);
                oddsText[1].gameObject.SetActive(true);
                oddsText[2].gameObject.SetActive(true);
                oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 24.4f, 0f);
            }
            else if (bet.betType <= 29)
            {
                oddsText[1].gameObject.SetActive(false);
                oddsText[2].gameObject.SetActive(false);
                oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 0f, 0f);
            }
        }
        // Green text colour, set on every call before wl is written.
        textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
        textWl.text = wl;
        switch (bet.betType)
        {
            // 4D puts one character of betNumber in each slot, in order, so betNumber needs at
            // least as many characters as there are slots. With four slots, "1234" shows 1, 2, 3
            // and 4.
            case 1:
            case 21:
                {
                    typeText.text = "4D";
                    typeText.fontSize = 35;
                    for (int l = 0; l < itemNum.Length; l++)
                    {
                        itemNum[l].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[l].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[l].ToString();
                    }
                    break;
                }
            // 3D skips slot 0 and fills slots from 1 onward starting at character 0. With four
            // slots, "987" puts 9, 8 and 7 in slots 1, 2 and 3.
            case 2:
            case 22:
                {
                    typeText.text = "3D";
                    typeText.fontSize = 35;
                    for (int m = 1; m < itemNum.Length; m++)
                    {
                        itemNum[m].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[m].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[m - 1].ToString();
                    }
                    break;
                }
            // Front 2D fills slots 0 and 1 from the first two characters of betNumber.
            case 3:
            case 23:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DFRONT);
                    typeText.fontSize = 25;
                    for (int j = 0; j < 2; j++)
                    {
                        itemNum[j].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[j].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[j].ToString();
                    }
                    break;
                }
            // Middle 2D fills slots 1 and 2. The index shift of 1 means "45" puts 4 in slot 1 and
            // 5 in slot 2.
            case 4:
            case 24:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DMIDDLE);
                    typeText.fontSize = 25;
                    for (int n = 1; n < 3; n++)
                    {
                        itemNum[n].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[n].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[n - 1].ToString();
                    }
                    break;
                }
            // Rear 2D fills slots 2 and 3. The shift of 2 still reads characters 0 and 1, so "45"
            // puts 4 in slot 2 and 5 in slot 3.
            case 5:
            case 25:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DREAR);
                    typeText.fontSize = 25;
                    for (int k = 2; k < 4; k++)
                    {
                        itemNum[k].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[k].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[k - 2].ToString();
                    }
                    break;
                }
            // Cases 101 to 104 write the whole betNumber string into slot 0 and show the type
            // label. As and Kop are literal text; Head and Tail come from LocManager.
            case 101:
                {
                    typeText.text = "As";
                    typeText.gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber;
                    break;
                }
            case 102:
                {
                    typeText.text = "Kop";
                    typeText.gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber;
                    break;
                }
            case 103:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Head);
                    typeText.gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber;
                    break;
                }
            case 104:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Tail);
                    typeText.gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber;
                    break;
                }
            // 201 writes the whole number into slot 0 and leaves the type label hidden.
            case 201:
                itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber;
                break;
            // Cases 301 to 303 rewrite all three odds and spread betNumber over the slots. They do
            // not change the visibility or position of oddsText, so that depends on the layout
            // step above or on whatever an earlier call left.
            case 301:
                WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], bet.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], bet.odds_2);
                WriteBetNumber(bet);
                break;
            case 302:
                WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], bet.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], bet.odds_2);
                WriteBetNumber(bet);
                break;
            case 303:
                WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], bet.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], bet.odds_2);
                WriteBetNumber(bet);
                break;
            // Cases 401 and 402 write only the main odds and odds_1 before spreading the number.
            case 401:
                WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], bet.odds_1);
                WriteBetNumber(bet);
                break;
            case 402:
                WriteAllCoinData.WirteOddsNum(oddsText[0], bet.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], bet.odds_1);
                WriteBetNumber(bet);
                break;
        }
    }

    /// <summary>
    /// Renders a stored bet record. roomType comes from the caller rather than the record. When
    /// isBetList is true the win/lose text is left untouched and keeps its previous contents.
    /// </summary>
    public void WriteTransData(ClientProto.oneBetHistory_Lottery data, int roomType, bool isBetList, bool isGameFinish)
    {
        gameObject.SetActive(true);
        typeText.gameObject.SetActive(false);
        betText.text = MoneyConvert.GetThousandsSeparator(data.betJetton);
        betText.transform.parent.GetComponent<Image>().enabled = false;
        // Outside screen setting 1, stakes of 1000 or more replace the separated text with
        // thousands and a k suffix. For example, 12000 becomes 12k.
        if (PlayerPrefs.GetInt("Screen") != 1 && data.betJetton >= 1000)
        {
            betText.text = $"{data.betJetton / 1000}k";
        }
        // Unlike WriteAllData, the font size here ignores the screen setting: 30 at 1,000,000 or
        // more, 40 below.
        if (data.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }
        // Uses the same discount rule as WriteAllData: negative odds scale the stake by (1 -
        // odds/10000) before the disc/10000 rate is applied.
        double discount = 0.0;
        if (data.odds < 0)
        {
            discount = (float)data.betJetton * (1f - (float)data.odds / 10000f) * ((float)data.disc / 10000f);
        }
        else
        {
            discount = (float)data.betJetton * ((float)data.disc / 10000f);
        }
        disCountText.text = MoneyConvert.GetThousandsSeparator((int)discount);
        subText.text = MoneyConvert.GetThousandsSeparator(data.actualBetJetton);
        if (!isBetList)
        {
            textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
            // A non-empty wlShow takes priority. Otherwise a positive win is divided by 10000 and
            // shown with a plus sign, so 250000 shows +25. Zero or a negative win shows LOSE,
            // switching the colour to red.
            if (data.wlShow != string.Empty)
            {
                textWl.text = data.wlShow;
            }
            else if (data.win > 0)
            {
                textWl.text = $"+{MoneyConvert.GetThousandsSeparator(data.win / 10000)}";
            }
            else
            {
                textWl.text = "LOSE";
                textWl.color = new Color(0.87f, 0.18f, 0.18f, 1f);
            }
        }
        WriteAllCoinData.WirteOddsNum(oddsText[0], data.odds);
        // As in WriteAllData, the single-odds layout reset is limited to types 29 or lower.
        // Higher types keep their current odds visibility and position.
        if (roomType <= 2)
        {
            for (int i = 0; i < itemNum.Length; i++)
            {
                itemNum[i].transform.Find("TextNum").gameObject.SetActive(false);
            }
            if (data.betType == 22 || data.betType == 21)
            {
                WriteAllCoinData.WirteOddsNum(oddsText[1], data.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], data.odds_2);
                oddsText[1].gameObject.SetActive(true);
                oddsText[2].gameObject.SetActive(true);
                oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 24.4f, 0f);
            }
            else if (data.betType <= 29)
            {
                oddsText[1].gameObject.SetActive(false);
                oddsText[2].gameObject.SetActive(false);
                oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 0f, 0f);
            }
        }
        // The cases match the switch in WriteAllData. The only difference is that 401 and 402 hide
        // the type label again after writing.
        switch (data.betType)
        {
            case 1:
            case 21:
                {
                    typeText.text = "4D";
                    typeText.fontSize = 35;
                    for (int j = 0; j < itemNum.Length; j++)
                    {
                        itemNum[j].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[j].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber[j].ToString();
                    }
                    break;
                }
            case 2:
            case 22:
                {
                    typeText.text = "3D";
                    typeText.fontSize = 35;
                    for (int k = 1; k < itemNum.Length; k++)
                    {
                        itemNum[k].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[k].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber[k - 1].ToString();
                    }
                    break;
                }
            case 3:
            case 23:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DFRONT);
                    typeText.fontSize = 25;
                    for (int l = 0; l < 2; l++)
                    {
                        itemNum[l].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[l].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber[l].ToString();
                    }
                    break;
                }
            case 4:
            case 24:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DMIDDLE);
                    typeText.fontSize = 25;
                    for (int m = 1; m < 3; m++)
                    {
                        itemNum[m].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[m].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber[m - 1].ToString();
                    }
                    break;
                }
            case 5:
            case 25:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DREAR);
                    typeText.fontSize = 25;
                    for (int i = 2; i < 4; i++)
                    {
                        itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
                        itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber[i - 2].ToString();
                    }
                    break;
                }
            case 101:
                {
                    typeText.text = "As";
                    typeText.gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber;
                    break;
                }
            case 102:
                {
                    typeText.text = "Kop";
                    typeText.gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber;
                    break;
                }
            case 103:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Head);
                    typeText.gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber;
                    break;
                }
            case 104:
                {
                    typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Tail);
                    typeText.gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber;
                    break;
                }
            case 201:
                itemNum[0].transform.Find("TextNum").gameObject.SetActive(true);
                itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber;
                break;
            case 301:
                WriteAllCoinData.WirteOddsNum(oddsText[0], data.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], data.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], data.odds_2);
                WriteBetNumberA(data);
                break;
            case 302:
                WriteAllCoinData.WirteOddsNum(oddsText[0], data.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], data.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], data.odds_2);
                WriteBetNumberA(data);
                break;
            case 303:
                WriteAllCoinData.WirteOddsNum(oddsText[0], data.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], data.odds_1);
                WriteAllCoinData.WirteOddsNum(oddsText[2], data.odds_2);
                WriteBetNumberA(data);
                break;
            case 401:
                WriteAllCoinData.WirteOddsNum(oddsText[0], data.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], data.odds_1);
                WriteBetNumberA(data);
                typeText.gameObject.SetActive(false);
                break;
            case 402:
                WriteAllCoinData.WirteOddsNum(oddsText[0], data.odds);
                WriteAllCoinData.WirteOddsNum(oddsText[1], data.odds_1);
                WriteBetNumberA(data);
                typeText.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Writes character i of betNumber into slot i. itemNum needs at least betNumber.Length entries
    /// or the indexing throws. Slots past the end of the number are not touched.
    /// </summary>
    private void WriteBetNumber(LotteryProto.oneBet bet)
    {
        for (int i = 0; i < bet.betNumber.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[i].ToString();
        }
    }

    /// <summary>
    /// Does the same per-character spread for history records, reading betNumber from the record.
    /// </summary>
    private void WriteBetNumberA(ClientProto.oneBetHistory_Lottery data)
    {
        for (int i = 0; i < data.betNumber.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = data.betNumber[i].ToString();
        }
    }
}
