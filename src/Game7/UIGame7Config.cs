/*
 * Static configuration and lookup helpers for a table game with 24-, 36- and 50-number layouts.
 * GetNumberColor picks the layout's two sorted color tables and tests membership with a binary
 * search. The index helpers map a bet's starting number to a dozen, head or column slot. The class
 * also holds layout offsets, tween times, bet-start numbers, history labels, a thousands formatter
 * and a font-shrinking helper. Every member is static and nothing is mutated, so calls can come in
 * any order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7Config
    {
        #region Number_Table
        /// <summary>
        /// Every number table is in ascending order, which the binary search in FindNumInArray
        /// depends on. Each 24 and 36 pair covers 1 through the table size once, and the 50 pair
        /// covers 0 through 49.
        /// </summary>
        public static readonly int[] NUM_TABLE_24_BLACK = new int[] { 2, 4, 6, 8, 10, 
                                                               11, 13, 15, 17, 20, 
                                                               22, 24 };
        public static readonly int[] NUM_TABLE_24_RED = new int[]{  1, 3, 5, 7, 9, 
                                                                12, 14, 16, 18, 19, 
                                                                21, 23 };
        public static readonly int[] NUM_TABLE_36_BLACK = new int[] { 2, 4, 6, 8, 10, 
                                                               11, 13, 15, 17, 20, 
                                                               22, 24, 26, 28, 29,
                                                               31, 33, 35};
        public static readonly int[] NUM_TABLE_36_RED = new int[]  {  1, 3, 5, 7, 9, 
                                                                12, 14, 16, 18, 19, 
                                                                21, 23, 25 ,27 ,30,
                                                                32, 34 ,36 };
        public static readonly int[] NUM_TABLE_50_BLUE = new int[]{ 0, 2, 4, 6, 8,
                                                                11 ,13 ,15 ,17 ,19 ,
                                                                20 ,22 ,24 ,26 ,28 , 
                                                                31 ,33 ,35 ,37 ,39,
                                                                40 , 42 ,44 ,46 , 48 };
        public static readonly int[] NUM_TABLE_50_RED = new int[] { 1, 3, 5, 7, 9,
                                                                10, 12, 14, 16, 18,
                                                                21, 23, 25, 27, 29, 
                                                                30, 32, 34, 36, 38, 
                                                                41, 43, 45, 47, 49  };
        #endregion
        #region POS
        /// <summary>
        /// Paired H and V values for layout offsets and 3D table transforms; none of the methods in
        /// this class read them.
        /// </summary>
        public static readonly float MoveBgYH = -100f;
        public static readonly float MoveBGYV = -100f;
        public static readonly float MoveBtnBetYH = -100f;
        public static readonly float MoveBtnBetXV = 150f;
        public static readonly float MoveBtnChips = -100f;
        public static readonly Vector2 Table3DPositionH = new Vector2(0, -25f);
        public static readonly Vector2 Table3DPositionV = new Vector2(34f, -146f);
        public static readonly Vector2 Table3DRotationH = new Vector2(16f, 0);
        public static readonly Vector3 Table3DScaleH = new Vector3(0.93f, 0.93f, 1f);
        public static readonly Vector3 Table3DScaleV = new Vector3(0.8f, 0.8f, 1f);
        #endregion
        #region Tween
        public static readonly float TWEEN_TIME_TEXTJUMP = 0.5f;
        public static readonly float TWEEN_CHIP_FLYTIME = 0.5f;
        #endregion

        #region Bet_Start
        /// <summary>
        /// Starting numbers per bet, in the form GetDozenOrHeadIndex and Get2To1Index take. For
        /// example, BET_START_SECONDTWELVE (13) on T36 maps to dozen 1, and BET_START_HEAD1 (11) on
        /// T50 maps to head 1.
        /// </summary>
        public static readonly int BET_START_RED = 1;
        public static readonly int BET_START_BLACK = 2;
        public static readonly int BET_START_SMALL = 1;

        public static readonly int BET_START_BIG_2436 = 20;

        public static readonly int BET_START_BIG_50 = 49;
        public static readonly int BET_START_EVEN = 2;
        public static readonly int BET_START_ODD = 1;
        public static readonly int BET_START_TWOTOONE1 = 1;
        public static readonly int BET_START_TWOTOONE2 = 2;
        public static readonly int BET_START_TWOTOONE3 = 3;
        public static readonly int BET_START_BIGEVEN_2436 = 20;
        public static readonly int BET_START_BIGEVEN_50 = 48;
        public static readonly int BET_START_BIGODD_2436 = 19;
        public static readonly int BET_START_BIGODD_50 = 49;
        public static readonly int BET_START_SMALLEVEN = 2;
        public static readonly int BET_START_SMALLODD = 1;
        public static readonly int BET_START_HEAD0 = 1;
        public static readonly int BET_START_HEAD1 = 11;
        public static readonly int BET_START_HEAD2 = 21;
        public static readonly int BET_START_HEAD3 = 31;
        public static readonly int BET_START_HEAD4 = 41;
        public static readonly int BET_START_FIRSTTWELVE = 1;
        public static readonly int BET_START_SECONDTWELVE = 13;
        public static readonly int BET_START_THIRDTWELVE = 31;
        #endregion

        public static readonly string HISTORY_SPECIAL_TYEP_BET = "BET";
        public static readonly string HISTORY_SPECIAL_TYEP_WIN = "WIN";
        public static readonly float TweenTime = 0.5f;
        public static readonly float TweenShanShuoTime = 0.5f;

        #region func

        /// <summary>
        /// Selects the two tables for the layout; any unlisted table type falls back to the 24
        /// tables. The first table is checked before the second. A hit in the first returns blue on
        /// T50 and black otherwise, a hit in the second returns red, and a miss returns yellow. So
        /// T36 with 29 is black, T50 with 10 is red, and 0 on T24 or 50 on T50 is yellow.
        /// </summary>
        public static Color GetNumberColor(enTableType tableType, int vale)
        {
            int[] NumBlack = null, NumRed = null;

            switch (tableType)
            {
                case enTableType.T24:
                    // Clone gives each call its own copy. The search only reads, so the cost is
                    // two array allocations per call while the shared tables stay untouched.
                    NumBlack = NUM_TABLE_24_BLACK.Clone() as int[];
                    NumRed = NUM_TABLE_24_RED.Clone() as int[];
                    break;
                case enTableType.T36:
                    NumBlack = NUM_TABLE_36_BLACK.Clone() as int[];
                    NumRed = NUM_TABLE_36_RED.Clone() as int[];
                    break;
                case enTableType.T50:
                    NumBlack = NUM_TABLE_50_BLUE.Clone() as int[];
                    NumRed = NUM_TABLE_50_RED.Clone() as int[];
                    break;
                default:
                    NumBlack = NUM_TABLE_24_BLACK.Clone() as int[];
                    NumRed = NUM_TABLE_24_RED.Clone() as int[];
                    break;
            }

            if (FindNumInArray(NumBlack, vale))
            {
                if (tableType == enTableType.T50)
                    return Color.blue;
                else
                    return Color.black;
            }
            else if (FindNumInArray(NumRed, vale))
            {
                return Color.red;
            }
            else
            {
                return Color.yellow;
            }
        }

        /// <summary>
        /// Returns half the layout size: 12, 18 or 25, and -1 for any other table type.
        /// </summary>
        public static int GetTableMidNum(enTableType tableType)
        {
            if (tableType == enTableType.T24)
                return 12;
            if (tableType == enTableType.T36)
                return 18;
            if (tableType == enTableType.T50)
                return 25;
            else
                return -1;
        }

        /// <summary>
        /// T36 splits into thirds with no lower bound: up to 12 gives 0, 13 to 24 gives 1, and
        /// anything above 24 gives 2, so BET_START_THIRDTWELVE (31) gives 2. T50 groups by tens
        /// into 0 to 4 and returns -1 above 50. T24 and any other type always return -1.
        /// </summary>
        public static int GetDozenOrHeadIndex(enTableType tableType, int betStart)
        {
            if (tableType == enTableType.T36)
            {
                if (betStart <= 12)
                    return 0;
                else if (betStart <= 24)
                    return 1;
                else
                    return 2;
            }
            else if (tableType == enTableType.T50)
            {
                // && binds tighter than ||, so this reads as "0 to 9, or exactly 50", which puts
                // 50 in the same group as 0 to 9.
                if (betStart >= 0 && betStart <= 9 || betStart == 50)
                    return 0;
                else if (betStart <= 19)
                    return 1;
                else if (betStart <= 29)
                    return 2;
                else if (betStart <= 39)
                    return 3;
                else if (betStart <= 49)
                    return 4;
                else
                    return -1;
            }
            else
                return -1;
        }
        /// <summary>
        /// Unknown table types fall back to 24, matching the 24 tables that GetNumberColor uses in
        /// its default case.
        /// </summary>
        public static int GetMaxIndex(enTableType tableType)
        {
            if (tableType == enTableType.T24)
                return 24;
            else if (tableType == enTableType.T36)
                return 36;
            else if (tableType == enTableType.T50)
                return 50;
            else
                return 24;
        }

        /// <summary>
        /// For every layout except T50, the remainder after dividing by 3 picks the column. 1, 4
        /// and 7 give 0; 2, 5 and 8 give 1; multiples of 3 give 2, so BET_START_TWOTOONE3 (3) gives
        /// 2. T50 always returns -1.
        /// </summary>
        public static int Get2To1Index(enTableType tableType, int betStart)
        {
            if (tableType != enTableType.T50)
            {
                if (betStart % 3 == 1)
                    return 0;
                if (betStart % 3 == 2)
                    return 1;
                return 2;
            }
            else
                return -1;
        }

        /// <summary>
        /// Binary search that halves the range from low to high until it finds the target or the
        /// range is empty. It is only correct on ascending arrays. An empty array starts with high
        /// at -1 and returns false at once.
        /// </summary>
        static bool FindNumInArray(int[] array, int target)
        {
            int low = 0;
            int high = array.Length - 1;

            while (low <= high)
            {
                int mid = (low + high) / 2;
                if (array[mid] == target)
                    return true;
                else if (array[mid] > target)
                    high = mid - 1;
                else
                    low = mid + 1;
            }

            return false;
        }

        /// <summary>
        /// Values below 1000 are printed unchanged. Larger values lose their remainder through
        /// integer division before separator formatting and the "k" suffix, so 1999 becomes the
        /// formatted 1 followed by "k".
        /// </summary>
        public static string GetKg(long iValue)
        {
            string str = string.Empty;

            if (iValue < 1000)
            {
                str = iValue.ToString();
            }
            else
            {
                iValue /= 1000;
                str = MoneyConvert.GetThousandsSeparator(iValue) + "k";
            }

            return str;
        }

        /// <summary>
        /// Starts at startSize (18 by default) and lowers the font by 2 while the preferred width
        /// is wider than the rect and the size is above 10. From 18 that is at most four steps,
        /// ending at 10 even if the text still overflows. A start of 10 or less is applied without
        /// checking the fit.
        /// </summary>
        public static void AutoFixTextSize(Text target, int startSize = 18)
        {
            target.fontSize = startSize;

            int size = startSize;

            while (size > 10)
            {
                if (target.preferredWidth > target.rectTransform.sizeDelta.x)
                {
                    target.fontSize -= 2;
                    size = target.fontSize;
                }
                else
                    break;
            }
        }
        #endregion
    }
}
