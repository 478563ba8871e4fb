/*
 * Sorts a four-card hand into one of four special types. Each card number is split into its tens
 * and units digits, treated as the card's two halves. GetCardType fills shared static buffers and
 * tests the types in a fixed priority order, returning the first match. GetCardTypeStr checks that
 * there are exactly four cards and turns the result into localized text. All state is static, so
 * each call overwrites the previous hand.
 */
namespace IxlaRio
{
    using UnityEngine;
    using System.Collections.Generic;
    public class UIPointCardTypeJudgeLogic
    {
        /// <summary>
        /// Shared across every call; GetCardType clears these lists at the start of each
        /// classification.
        /// </summary>
        private static List<int> cardLists = new List<int>();
        private static List<int> cardValueLists = new List<int>();
        private static List<int> cardFlushLists = new List<int>();
        /// <summary>
        /// Row i holds card i; column 0 is its tens digit and column 1 its units digit.
        /// </summary>
        private static int[,] cardValue = new int[4, 2];

        /// <summary>
        /// 取牌型
        /// </summary>
        /// <param name="holeCards"></param>
        /// <returns></returns>
        public static string GetCardTypeStr(int[] holeCards)
        {
            // Any count other than four logs an error and yields an empty string.
            if (holeCards.Length != 4)
            {
                UnityEngine.Debug.LogError("CardTypeJudgeLogic : Error cards count: " + holeCards.Length);
                return string.Empty;
            }
            enLanguage_Domino type = GetCardType(holeCards);
            if (type == enLanguage_Domino.KEY_NONE)
                return string.Empty;

            return LMMonoSingleton<LocManager>.GetInstance().GetText(type);
        }

        public static enLanguage_Domino GetCardType(int[] holeCards)
        {
            for (int i = 0; i < 4; i++)//重置手牌分数
            {
                cardValue[i, 1] = 0;
                cardValue[i, 0] = 0;
            }
            cardLists.Clear();
            cardValueLists.Clear();
            cardFlushLists.Clear();
            if (holeCards != null)
            {
                for (int i = 0; i < holeCards.Length; i++)
                    cardLists.Add((int)holeCards[i]);
            }
            for (int i = 0; i < 4; i++)//求出手牌分数
            {
                // For example, card 35 becomes halves 3 and 5, and card 106 becomes 0 and 6
                // because only two digits are kept.
                cardValue[i, 1] = holeCards[i] % 10;
                cardValue[i, 0] = (holeCards[i] / 10) % 10;
            }
            // Order decides ties: four cards of 33 satisfy both six-devil and twin, so the hand
            // reports six-devil.
            if (IsSixDevil) return enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD;
            if (IsTwinCards) return enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES;
            if (IsBigSeries) return enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES;
            if (IsSmallSeries) return enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES;

            return enLanguage_Domino.KEY_NONE;
        }

        /// <summary>
        /// 六癞子
        /// </summary>
        private static bool IsSixDevil
        {
            get
            {
                for (int i = 0; i < 4; i++)
                {
                    if ((cardValue[i, 0] + cardValue[i, 1]) != 6)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 对子系列
        /// </summary>
        private static bool IsTwinCards
        {
            get
            {
                for (int i = 0; i < 4; i++)
                {
                    if (cardValue[i, 0] != cardValue[i, 1])
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 点大系列
        /// </summary>
        private static bool IsBigSeries
        {
            get
            {
                // For example, 66, 66, 55, 66 gives 12 + 12 + 10 + 12 = 46, which is at least 39.
                return GetCardValueTotal(true) >= 39;
            }
        }

        /// <summary>
        /// 点小系列
        /// </summary>
        private static bool IsSmallSeries
        {
            get
            {
                // For example, 00, 01, 12, 23 gives 0 + 1 + 3 + 5 = 9, which qualifies.
                return GetCardValueTotal(false) <= 9;
            }
        }

        /// <summary>
        /// 求牌值和，isBigSeries-求9为规则-大牌系列
        /// 点大系列要排除0-0的牌
        /// </summary>
        private static int GetCardValueTotal(bool isBigSeries)
        {
            int total = 0;
            for (int i = 0; i < 4; i++)
            {
                if (cardValue[i, 0] == 0 && cardValue[i, 1] == 0 && isBigSeries)
                {
                    continue;
                }
                total += cardValue[i, 0] + cardValue[i, 1];
            }
            return total;
        }

        /// <summary>
        /// 每两张牌点数和个位为9
        /// </summary>
        private static bool IsQiuQiu
        {
            // Sums cards 0–1 and cards 2–3 as separate pairs, and each pair's total must end in 9.
            // For example, 45 with 00 gives 9, but 45 with 63 gives 18.
            get
            {
                int total = 0;
                for (int i = 0; i < 4; i++)
                {
                    total += cardValue[i, 0] + cardValue[i, 1];
                    if (i % 2 != 0)
                    {
                        if (total % 10 != 9)
                        {
                            return false;
                        }
                        total = 0;
                    }
                }

                return true;
            }
        }

    }
}
