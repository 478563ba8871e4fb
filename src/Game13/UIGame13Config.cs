/*
 * Holds static tables and settings for the Game13 UI: which numbers count as which color on the
 * 24-, 36- and 50-number boards, layout offsets and transforms, tween durations, bet start numbers
 * and the type labels of history rows. It also offers two helpers. One gives a short amount format
 * with a "k" suffix, and the other is a loop that shrinks a Text's font until it fits its rect.
 * Nothing here holds state; every field is readonly and every method is static.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    class UIGame13Config
    {
        /// <summary>
        /// Each black/red pair splits its range with no overlap: the 24 pair covers 1 to 24 with
        /// twelve numbers each, and the 36 pair covers 1 to 36 with eighteen each.
        /// </summary>
        public static readonly int[] NUM_TABLE_24_BLACK = new int[12] { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24 };
        public static readonly int[] NUM_TABLE_24_RED = new int[12] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23 };
        public static readonly int[] NUM_TABLE_36_BLACK = new int[18] { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35 };
        public static readonly int[] NUM_TABLE_36_RED = new int[18] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
        /// <summary>
        /// The 50 pair covers 0 to 49 with 25 numbers each, and parity switches by tens: in 0-9,
        /// 20-29 and 40-49 the even numbers are blue, while in 10-19 and 30-39 the odd ones are, so
        /// 11 and 20 are blue while 10 and 21 are red.
        /// </summary>
        public static readonly int[] NUM_TABLE_50_BLUE = new int[25] { 0, 2, 4, 6, 8, 11, 13, 15, 17, 19, 20, 22, 24, 26, 28, 31, 33, 35, 37, 39, 40, 42, 44, 46, 48 };
        public static readonly int[] NUM_TABLE_50_RED = new int[25] { 1, 3, 5, 7, 9, 10, 12, 14, 16, 18, 21, 23, 25, 27, 29, 30, 32, 34, 36, 38, 41, 43, 45, 47, 49 };
        public static readonly int[] VALUE_TABLE_THREEDIFF = new int[] { 123, 1345, 2345, 3124 };
        /// <summary>
        /// Lists the digits 1 to 5 and then every increasing two-digit pair of them, 15 entries in
        /// all.
        /// </summary>
        public static readonly int[] VALUE_TABLE_DOUBLEDIFF = new int[] { 1, 2, 3, 4, 5, 12, 13, 14, 15, 23, 24, 25, 34, 35, 45 };

        public static readonly float MoveBgYH = -100f;
        public static readonly float MoveBGYV = -100;
        public static readonly float MoveBtnBetYH = -100;
        public static readonly float MoveBtnBetXV = 150;
        public static readonly float MoveBtnChips = -100;

        public static readonly Vector2 Table3DPositionH = new Vector2(0, 17);
        public static readonly Vector2 Table3DPositionV = new Vector2(34, -166);
        public static readonly Vector2 Table3DRotationH = new Vector2(16, 0);
        public static readonly Vector3 Table3DScaleH = new Vector3(0.95f, 0.95f, 1);
        public static readonly Vector3 Table3DScaleV = new Vector3(0.75f, 0.75f, 1);
        public static readonly float TWEEN_TIME_TEXTJUMP = 0.5f;
        public static readonly float TWEEN_CHIP_FLYTIME = 0.5f;
        #region 押注点配置
        /// <summary>
        /// The big and big-odd/even starts have separate values for the 24/36 boards and the 50
        /// board; the other starts are shared.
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
        public static readonly string HISTORY_SPECIAL_TYEP_VOID = "VOID";
        public static readonly string HISTORY_SPECIAL_TYEP_PENDING = "PENDING";
        public static readonly float TweenTime = 0.5f;
        public static readonly float TweenShanShuoTime = 0.5f;
        
        /// <summary>
        /// 最大Index
        /// </summary>
        /// <returns></returns>
        internal static int GetMaxIndex()
        {
            // Returns a fixed 51 whatever the board size.
            return 51;
        }

        /// <summary>
        /// Amounts under 1000, negatives included, are printed as they are. Larger ones are divided
        /// by 1000 with the remainder dropped before grouping, so 1999 becomes 1 and shows as "1k",
        /// and 1234567 becomes 1234, which goes to MoneyConvert.GetThousandsSeparator and gets "k"
        /// added.
        /// </summary>
        internal static string GetKg(long iValue)
        {
            string sValue = string.Empty;
            if (iValue < 1000)
            {
                sValue = iValue.ToString();
            }
            else
            {
                iValue /= 1000;
                sValue = MoneyConvert.GetThousandsSeparator(iValue) + "k";
            }
            return sValue;
        }
        /// <summary>
        /// Starts at startSize and lowers the size by 2 while the text's preferred width exceeds
        /// its rect width and the size is still above 10. Preferred width is read again after each
        /// step, so the loop stops as soon as the text fits. The result can end one step under 10:
        /// a start of 31 that never fits goes 31, 29, ..., 11, 9, while a start of 30 stops at 10.
        /// </summary>
        internal static void AutoFixTextSize(Text target,int startSize )
        {

            target.fontSize = startSize;

            int iSize = startSize;
            while (iSize > 10)
            {
                if (target.preferredWidth > target.rectTransform.sizeDelta.x)
                {
                    target.fontSize -= 2;
                    iSize = target.fontSize;
                }
                else
                {
                    break;
                }
            }

        }

        /// <summary>
        /// Bet kinds as a history row shows them: the OGLOK kinds (values of OGLOKProto.enOddsType)
        /// and the SICBO kinds (values of SICBOProto.enOddsType), which share the first four.
        /// </summary>
        internal enum enBetType
        {
            /// <summary>
            /// Values run 0 to 7 in order up to Sum4, then Sum17 jumps to 20. BigSmall and oddEven
            /// reuse 4 and 5, so they equal FourNumber and DoubleNumber, and a comparison or switch
            /// cannot tell those pairs apart.
            /// </summary>
            single = 0,
            AnyTriple,
            Triple,
            Double,
            FourNumber,
            DoubleNumber,
            total,
            Sum4,
            Sum17 = 20,
            BigSmall = 4,
            oddEven = 5
        }

        //the betStart of a SICBO big/small or odd/even bet
        internal enum enBetType13
        {
            /// <summary>
            /// Values are explicit and not consecutive, so casting an int such as 7 gives an
            /// unnamed value.
            /// </summary>
            small = 4,
            odd = 5,
            even = 6,
            big = 17
        }

    }
}
