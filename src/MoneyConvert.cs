/*
 * Formats money amounts as text. Extension methods add culture-dependent thousands separators, and
 * the GetKg family shortens large amounts with k, m or b suffixes for thousands, millions and
 * billions. The variants differ only in how the scaled value is cut down: rounded to two or a
 * chosen number of decimals, truncated to a whole number, or rounded to one decimal and then to
 * none if the text would be longer than four characters. Values under 1000, including every
 * negative value, are printed unchanged.
 */
using System;

public static class MoneyConvert
{
    public static string GetThousandsSeparator(this int iValue)
    {
        // N0 inserts the current culture's group separator and shows no decimals. For example,
        // 1234567 becomes "1,234,567" under an English culture.
        string strResult = iValue.ToString("N0");
        return strResult;
    }

    public static string GetThousandsSeparator(this long iValue)
    {
        string strResult = iValue.ToString("N0");
        return strResult;
    }

    public static string GetKg(int iValue)
    {
        string strResult = string.Empty;
        if (iValue < 1000)
        {
            strResult = iValue.ToString();
        }
        else if (iValue >= 1000 && iValue < 1000000)
        {
            // The division is done in float before widening to double, so rounding works at float
            // precision. For example, 1234 gives 1.234, which rounds to 1.23, giving "1.23k".
            strResult = Math.Round((double)(iValue / 1000f), 2).ToString() + "k";
        }
        else if (iValue >= 1000000 && iValue < 1000000000)
        {
            strResult = Math.Round((double)(iValue / 1000000f), 2).ToString() + "m";
        }
        else if (iValue >= 1000000000)
        {
            strResult = Math.Round((double)(iValue / 1000000000f), 2).ToString() + "b";
        }
        return strResult;
    }

    /// <summary>
    /// Same tiers as the int overload, with a configurable number of decimals. Math.Round sends
    /// midpoints to even, so 2500 with 0 decimals rounds 2.5 to 2 and returns "2k".
    /// </summary>
    public static string GetKg(long iValue, int iDecimalNum = 2)
    {
        string strResult = string.Empty;
        if (iValue < 1000)
        {
            strResult = iValue.ToString();
        }
        else if (iValue >= 1000 && iValue < 1000000)
        {
            strResult = Math.Round((double)(iValue / 1000f), iDecimalNum).ToString() + "k";
        }
        else if (iValue >= 1000000 && iValue < 1000000000)
        {
            strResult = Math.Round((double)(iValue / 1000000f), iDecimalNum).ToString() + "m";
        }
        else if (iValue >= 1000000000)
        {
            strResult = Math.Round((double)(iValue / 1000000000f), iDecimalNum).ToString() + "b";
        }
        return strResult;
    }

    public static string GetKgNoDecimal(long iValue)
    {
        string strResult = string.Empty;
        if (iValue < 1000)
        {
            strResult = iValue.ToString();
        }
        else if (iValue >= 1000 && iValue < 1000000)
        {
            // Casting to int truncates instead of rounding, so 1999 gives 1.999 and then "1k".
            strResult = (((int)(iValue / 1000f))).ToString() + "k";
        }
        else if (iValue >= 1000000 && iValue < 1000000000)
        {
            strResult = (((int)(iValue / 1000000f))).ToString() + "m";
        }
        else if (iValue >= 1000000000)
        {
            strResult = (((int)(iValue / 1000000000f))).ToString() + "b";
        }
        return strResult;
    }

    /// <summary>
    /// Int inputs top out near 2.1 billion, so the b tier of this overload yields at most "2b".
    /// </summary>
    public static string GetKgNoDecimal(int iValue)
    {
        string strResult = string.Empty;
        if (iValue < 1000)
        {
            strResult = iValue.ToString();
        }
        else if (iValue >= 1000 && iValue < 1000000)
        {
            strResult = (((int)(iValue / 1000f))).ToString() + "k";
        }
        else if (iValue >= 1000000 && iValue < 1000000000)
        {
            strResult = (((int)(iValue / 1000000f))).ToString() + "m";
        }
        else if (iValue >= 1000000000)
        {
            strResult = (((int)(iValue / 1000000000f))).ToString() + "b";
        }
        return strResult;
    }

    public static string GetKgMostLength4(long iValue)
    {
        string strResult = string.Empty;
        if (iValue < 1000)
        {
            strResult = iValue.ToString();
        }
        else if (iValue >= 1000 && iValue < 1000000)
        {
            // First tries one decimal. For example, 1234 gives "1.2k", which is four characters
            // and is kept.
            strResult = Math.Round((double)(iValue / 1000f), 1).ToString() + "k";

            // Longer results drop the decimal. For example, 12345 gives "12.3k", five characters,
            // so it becomes "12k".
            if (strResult.Length > 4)
            {
                strResult = Math.Round((double)(iValue / 1000f), 0).ToString() + "k";
            }
        }
        else if (iValue >= 1000000 && iValue < 1000000000)
        {
            strResult = Math.Round((double)(iValue / 1000000f), 1).ToString() + "m";

            if (strResult.Length > 4)
            {
                strResult = Math.Round((double)(iValue / 1000000f), 0).ToString() + "m";
            }
        }
        else if (iValue >= 1000000000)
        {
            strResult = Math.Round((double)(iValue / 1000000000f), 1).ToString() + "b";

            if (strResult.Length > 4)
            {
                strResult = Math.Round((double)(iValue / 1000000000f), 0).ToString() + "b";
            }
        }
        return strResult;
    }
}
