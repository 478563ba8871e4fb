/*
 * Classifies a four-card hand as one of a few named hand types and can return the matching
 * localized label. Each card is an integer whose tens digit and units digit are read as its two
 * halves into the shared static cardValue table. GetCardType resets and fills that table, then
 * checks the type properties in a fixed order, so those properties are only meaningful right after
 * a GetCardType call. GetCardTypeStr checks the card count and maps the result through LocManager,
 * returning an empty string when no type matches.
 */
using System;
using System.Collections.Generic;
using DominoProto;

namespace Game5
{
    public class UIGame5CardTypeJudgeLogic
    {
        static private List<int> cardLists = new List<int>(); //传入4张牌牌值
        static private List<int> cardValueLists = new List<int>();
        static private List<int> cardFlushLists = new List<int>();

        /// <summary>
        /// Row i holds card i's halves: column 0 is the tens digit and column 1 is the units digit.
        /// All rows are overwritten on every GetCardType call.
        /// </summary>
        static private int[,] cardValue = new int[4, 2] {
            {0, 0},
            {0, 0},
            {0, 0},
            {0, 0}
        };

        public UIGame5CardTypeJudgeLogic()
        {
        }
        public static string GetCardTypeStr(int[] holeCards)
        {
            // Only exactly four cards are classified. Any other length logs an error and returns
            // empty before the shared tables are touched.
            if (holeCards.Length != CARD_COUNT)
            {
                UnityEngine.Debug.LogError("CardTypeJudgeLogic : Error cards count: " + holeCards.Length);
                return String.Empty;
            }

            enLanguage_Domino cardType = GetCardType(holeCards);
            if(enLanguage_Domino.KEY_NONE == cardType)
            {
                return string.Empty;
            }
            return LMMonoSingleton<LocManager>.GetInstance().GetText(cardType);
        }

        /// <summary>
        /// Precondition: holeCards needs at least four entries, because the decode loop below reads
        /// indices 0 to 3 whatever its length.
        /// </summary>
        public static enLanguage_Domino GetCardType(int[] holeCards)
        {
            for (int i = 0; i < CARD_COUNT; i++)
            {
                cardValue[i,1] = 0;
                cardValue[i,0] = 0;
            }
            cardLists.Clear();
            cardValueLists.Clear();
            cardFlushLists.Clear();
            if (holeCards != null)
            {
                for (int i = 0; i < holeCards.Length; i++)
                {
                    cardLists.Add(holeCards[i]);
                }
            }

            for (int i = 0; i < CARD_COUNT; i++)
            {
                // Example: 46 splits into tens 4 and units 6. 123 gives units 3 and tens (12 % 10)
                // = 2, so digits above the tens place are dropped.
                cardValue[i,1] = holeCards[i] % 10;
                cardValue[i,0] = (holeCards[i] / 10) % 10;

             }

            // The checks run in order and the first match wins. A hand of 33,33,33,33 is both
            // all-six and all-twin, but it returns the six-god type.
            if (IsSixDevil)
            {
                return enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD;
            }
            if (IsTwinCards)
            {
                return enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES;
            }
            if (IsBigSeries)
            {
                return enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES;
            }
            if (IsSmallSeries)
            {
                return enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES;
            }
            
            return enLanguage_Domino.KEY_NONE;
        }


        
        #region 是否存在某卡牌类型
        private static bool IsSixDevil
        {
            get
            {
                for (int i = 0; i < CARD_COUNT; i++)
                {
                    if (cardValue[i,0] + cardValue[i,1] != 6)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private static bool IsTwinCards
        {
            get
            {
                for (int i = 0; i < CARD_COUNT; i++)
                {
                    if (cardValue[i,0] != cardValue[i,1])
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private static bool IsBigSeries
        {
            get
            {
                // Example: 66,66,65,55 totals 12+12+11+10 = 45, which meets the 39 threshold.
                return GetCardValueTotal(true) >= 39;
            }
        }

        private static bool IsSmallSeries
        {
            get
            {
                // Example: 00,01,12,22 totals 0+1+3+4 = 8, which is at most 9.
                return GetCardValueTotal(false) <= 9;
            }
        }

       
        #endregion

        #region 逻辑判断
        private const int CARD_COUNT = 4;

        /// <summary>
        /// 是否 大板子 细板子
        /// </summary>
        private static int GetCardValueTotal(bool isBigSeries)
        {
            int total = 0;
            for (int i = 0; i < CARD_COUNT; i++)
            {
                // 0|0牌特殊处理
                if (cardValue[i,0] == 0 && cardValue[i,1] == 0 && isBigSeries)
                {
                    total = total;
                }
                else
                {
                    total += cardValue[i,0] + cardValue[i,1];
                }
            }

            return total;
        }

        /// <summary>
        /// Sums the first two cards and then the last two, and requires each pair's total mod 10 to
        /// be 9. Example: 45 with 00 gives 9 and passes, while 36 with 12 gives 12, whose last
        /// digit 2 fails.
        /// </summary>
        private static bool IsQiuQiu
        {
            get 
            {
                int iTotal = 0;
                for (int i = 0; i < CARD_COUNT; i++)
                {
                    iTotal += cardValue[i, 0] + cardValue[i, 1];

                    if (i % 2 != 0)
                    {
                        if (iTotal % 10 != 9)
                        {
                            return false;
                        }
                        else
                        {
                            iTotal = 0;
                        }
                    }
                }
                return true;
            }
        }

        #endregion
    }
}
