/*
 * Helpers that format bet, discount and subtotal amounts through
 * MoneyConvert.GetThousandsSeparator, write odds stored as integers scaled by 10000 into UI Text,
 * and map game type and country codes to display labels. The class holds no fields, so nothing
 * carries over between calls; each method writes straight into the Text it is given or returns a
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteAllCoinData : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Writes the three amounts into their matching Text fields in the order bet, discount,
    /// subtotal.
    /// </summary>
    public void WriteAllMoneyData(Text bet,Text dis,Text sub,long bet1,long dis1,long sub1)
    {
        bet.text = MoneyConvert.GetThousandsSeparator(bet1);
        dis.text = MoneyConvert.GetThousandsSeparator(dis1);
        sub.text = MoneyConvert.GetThousandsSeparator(sub1);
    }

    public static void WirteOddsNum(Text tOdds,int odds)
    {
        // Odds are scaled by 10000: 15000 becomes 1.5, giving "1.5x"; the number uses default
        // float formatting in the current culture.
        string oddsText = (odds / 10000.0f).ToString();
        if (oddsText.Length <=5)
        {
            tOdds.text = (odds / 10000.0f) + "x";
        }
        else
        {
            tOdds.text = oddsText + "x";
        }
        // Centered after every write, whichever branch ran.
        tOdds.alignment = TextAnchor.MiddleCenter;
    }
    public static void WriteOddsQuickGame(Text text, int odds)
    {
        // Always three decimals: 12500 gives "1.250" and 20000 gives "2.000".
        text.text = (odds / 10000.0f).ToString("f3");
    }
    /// <summary>
    /// Same formatting as WriteAllMoneyData, for a single amount.
    /// </summary>
    public static void WriteDiscNum(Text t1,long disC)
    {
        t1.text = MoneyConvert.GetThousandsSeparator(disC);
    }
    public static void WriteSubtNum(Text t1,long subT)
    {
        t1.text = MoneyConvert.GetThousandsSeparator(subT);
    }
    public static void CalculateSpecialOdds()
    {

    }
    public static LotteryProto.roomOdds CalculateOrdinaryOdds(int betType, int gameId)
    {
        LotteryProto.roomOdds _roomOdds = new LotteryProto.roomOdds();
        return _roomOdds;
    }
    public static void CalculateDisc()
    {

    }
    public static void CalculateSubt()
    {

    }
    /// <summary>
    /// Unknown codes and comMontuh both yield "4D/3D/2D"; tailMiddle shows as "TENGAH TEPI" and
    /// homoSilang as "SILANG HOMO".
    /// </summary>
    public static string GetGameType(int a)
    {
        string result = "4D/3D/2D";
        switch (a)
        {
            case (int)gameType.comMontuh:
                break;
            case (int)gameType.zOnePlay:
                result = "4D/3D/2D";
                break;
            case (int)gameType.TwoPlay:
                result = "4D/3D/2D SPECIAL";
                break;
            case (int)gameType.colokJitu:
                result = "COLOK JITU";
                break;
            case (int)gameType.colokFree:
                result = "COLOK BEBAS";
                break;
            case (int)gameType.colok2DFree:
                result = "COLOK BEBAS 2D";
                break;
            case (int)gameType.colokNaga:
                result = "COLOK NAGA";
                break;
            case (int)gameType.animalBook:
                result = "SHIO";
                break;
            case (int)gameType.tailMiddle:
                result = "TENGAH TEPI";
                break;
            case (int)gameType.tailSide:
                result = "DASAR";
                break;
            case (int)gameType.lookLow:
                result = "50-50";
                break;
            case (int)gameType.homoSilang:
                result = "SILANG HOMO";
                break;
            case (int)gameType.tailUpdown:
                result = "KEMBANG KEMPIS";
                break;
            case (int)gameType.mix2D:
                result = "KOMBINASI";
                break;
            case (int)gameType.quickBet:
                result = "QUICK BET";
                break;
            default:
                break;
        }
        return result;
    }
    public static string JudgeCountry(int c)
    {
        // Codes without a case return string.Empty, so callers get a blank label rather than an
        // error.
        string country = string.Empty;
        switch (c)
        {
            case (int)enCountryType.CHINA4D:
                country = "CHINA4D";
                break;
            case (int)enCountryType.INDO1130:
                country = "INDOLOTERE 11.30";
                break;
            case (int)enCountryType.KOREA:
                country = "KOREA";
                break;
            case (int)enCountryType.SINGAPORE:
                country = "SINGAPORE";
                break;
            case (int)enCountryType.SINGAPORE49:
                country = "SINGAPORE49";
                break;
            case (int)enCountryType.INDO1730:
                country = "INDOLOTERE 17.30";
                break;
        }
        return country;
    }
}
