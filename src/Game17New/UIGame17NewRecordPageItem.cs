/*
 * Fills one page of a game-history view with a base spin, a free spin, a jackpot or a gamble
 * record. Each Set...Record method writes the title. For spins it turns the server's reel strings
 * and payline strings into a 3x5 grid of symbol sprites with coloured highlight boxes, and for
 * jackpot and gamble it assigns icons directly. Every body line goes through SetTextShow, which
 * fills a fixed pool of Text slots in order using a shared cursor that ClearData and OnEnable
 * rewind. Because that cursor persists between calls, the SetBaseGameTotal... methods append lines
 * after whatever the last record call wrote, and _betCnt must be set before paylines are parsed
 * because win scores are scaled by it.
 */
using Dragons5Proto;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// 乐透大顺-记录单页组件.
    /// </summary>
    internal sealed class UIGame17NewRecordPageItem : MonoBehaviour
    {
        /// <summary>
        /// 每一排的小图标.
        /// </summary>
        [Tooltip(" for scorll is [3 ,5], for jackpot and gamble is 1")]
        [SerializeField] private Image[] m_ScrollIconImgs;

        /// <summary>
        /// 每一排的背景.
        /// </summary>
        [SerializeField] private Image[] m_ScrollBoxImgs;

        /// <summary>
        /// 游戏玩法标题.
        /// </summary>
        [SerializeField] private Text m_TitleText;

        /// <summary>
        /// 游戏赢取中奖信息文本.
        /// </summary>
        [SerializeField] private Text[] m_WinInfoText;

        /// <summary>
        /// 特殊标记线.
        /// </summary>
        [Header("Special")]
        [SerializeField] private GameObject[] m_SpecialSelectGoAry;

        /// <summary>
        /// 下一个将会显示的中奖文本显示组件的序号.
        /// </summary>
        private int _curWillShowTextIndex;

        /// <summary>
        /// 投住的大小.
        /// </summary>
        private float _betCnt;

        /// <summary>
        /// At when first enable.
        /// </summary>
        private void OnEnable()
        {
            // Slots are reset only while the cursor is still at zero. A page whose cursor has
            // advanced keeps its filled lines visible across a disable and re-enable, and
            // ClearData is what clears a used page.
            if (m_WinInfoText != null && _curWillShowTextIndex == 0)
            {
                for (int i = 0; i < m_WinInfoText.Length; i++)
                {
                    m_WinInfoText[i].gameObject.SetActive(false);
                }

                _curWillShowTextIndex = 0;
            }
        }

        /// <summary>
        /// show the current game object.
        /// </summary>
        internal void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hide the current game object.
        /// </summary>
        internal void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 清理上次的信息及设置.
        /// </summary>
        internal void ClearData()
        {
            // Hides every text slot and rewinds the shared cursor so the next SetTextShow call
            // writes to slot 0. The free, jackpot and gamble setters call this first so lines from
            // a previous record are not left behind.
            for (int i = 0; i < m_WinInfoText.Length; i++)
            {
                m_WinInfoText[i].gameObject.SetActive(false);
            }

            _curWillShowTextIndex = 0;
        }
        #region For base game

        /// <summary>
        /// 设置基本游戏记录.
        /// </summary>
        /// <param name="betCnt">投注的大小.</param>
        /// <param name="data">滚动条的记录数据.</param>
        /// <param name="symbolIndexDic">Symbol index dictionary.</param>
        internal void SetBaseGameRecord(float betCnt, Dragons5Proto.BaseGameRecord data,
            Dictionary<string, Sprite> symbolIndexDic)
        {
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            }

            // Without icon images the spin cannot be drawn, so the page is hidden rather than
            // half-filled.
            if (m_ScrollIconImgs != null)
            {
                Show();
                // _betCnt has to be stored before SetScrollShow runs, because
                // TransformPaylineData2Local multiplies each payline's score by it.
                _betCnt = betCnt;
                int[] lineInfo;
                // lineInfo receives the line number of each winning payline in server order. If
                // parsing fails it comes back empty, and SetScrollShow has already hidden the
                // page.
                SetScrollShow(data.lb, data.wo, symbolIndexDic, out lineInfo);

                StringBuilder showContentSB = new StringBuilder();
                showContentSB.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                        enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_WIN), data.te));

                // Appends one localized fragment per winning line, separated by commas. For
                // example, lineInfo {3, 12} gives the win text, then ", " and the line text for 3,
                // then ", " and the line text for 12. With no winning lines only the win text is
                // shown.
                for (int arrayDataVar = 0; arrayDataVar < lineInfo.Length; arrayDataVar++)
                {
                    showContentSB.Append(", ");
                    showContentSB.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                            enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_WIN_APPEND_LINE), lineInfo[arrayDataVar]));
                }

                // The whole summary occupies a single text slot.
                SetTextShow(showContentSB.ToString());
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// 设置免费游戏总中奖信息.
        /// </summary>
        /// <param name="totalFreeGameWin">总获取的奖励.</param>
        /// <param name="freeTotalTimes">总免费游戏的次数.</param>
        internal void SetBaseGameTotalFreeGameWinInfo(long totalFreeGameWin,long freeTotalTimes)
        {
            // These two lines, like the jackpot and gamble totals below, take the next free text
            // slots after whatever the preceding record call wrote, since none of these methods
            // rewinds the cursor.
            SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_FREESPIN_BONUS), MoneyConvert.GetThousandsSeparator(totalFreeGameWin)));
            SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_FREEGAMECOUNT),
                MoneyConvert.GetThousandsSeparator(freeTotalTimes)));
        }

        /// <summary>
        /// 设置总的中奖的Jackpot.
        /// </summary>
        /// <param name="totalJackpotWin">总的中了Jackpot中的获取数量.</param>
        internal void SetBaseGameTotalJackpotWinInfo(long totalJackpotWin)
        {
            SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_JACKPOT_WIN),
                MoneyConvert.GetThousandsSeparator(totalJackpotWin)));
        }

        /// <summary>
        /// 设置总的赌博中奖金额.
        /// </summary>
        /// <param name="totalGambleWin">总的中了赌博中的获取数量.</param>
        internal void SetBaseGameTotalGambleWinInfo(long totalGambleWin)
        {
            // Uses the same template key as the amount line written by SetGambleRecord.
            SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_GAMBLE_WIN),
                MoneyConvert.GetThousandsSeparator(totalGambleWin)));
        }

        #endregion For base game

        #region For free game

        /// <summary>
        /// 设置免费游戏记录.
        /// </summary>
        /// <param name="betCnt">投注的大小.</param>
        /// <param name="data">免费游戏的数据.</param>
        /// <param name="symbolIndexDic">Symbol index dictionary.</param>
        /// <returns>总共的红包游戏的赢取数量.</returns>
        internal long SetFreeGameRecord( float betCnt,Dragons5Proto.FreeGameRecord data,
            Dictionary<string, Sprite> symbolIndexDic)
        {
            // Rewinds the text cursor so this record's lines start at slot 0.
            ClearData();
            if (m_TitleText != null)
            {
                // The title template receives data.cfs and data.tcfs as its two format arguments,
                // and cfs is reused below for the round line.
                m_TitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_TITLE),data.cfs , data.tcfs);
            }

            long totalRewardGameWin = 0;
            if (m_ScrollIconImgs != null)
            {
                _betCnt = betCnt;
                Show();
                int[] lineInfo;
                SetScrollShow(data.lb, data.wo, symbolIndexDic,out lineInfo);
                SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                        enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_ROUND), data.cfs));

                // The returned total is data.tw taken as is, not the sum SetScrollShow computes.
                // It stays 0 when the page is hidden for lack of icon images.
                totalRewardGameWin = data.tw;
                StringBuilder showContentSB = new StringBuilder();
                showContentSB.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                        enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_WIN), data.tw));
                for (int i = 0; i < lineInfo.Length; i++)
                {
                    showContentSB.Append(", ");
                    showContentSB.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                            enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_WIN_APPEND_LINE), lineInfo[i]));
                }

                SetTextShow(showContentSB.ToString());

                // The extra line appears only when data.rt exceeds 1, so a value of 0 or 1 adds
                // nothing.
                if (data.rt > 1)
                {
                    SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                            enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_REDENVELOPETIMES), data.rt));
                }

                // When data.bsg is true, one more line is added with the constant 1 as its format
                // argument.
                if (data.bsg)
                {
                    SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                            enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }
            }
            else
            {
                Hide();
            }

            return totalRewardGameWin;
        }

        #endregion For free game

        #region For jackpot game

        /// <summary>
        /// 设置jackpot游戏记录.
        /// </summary>
        /// <param name="jackPotWinRecord">jackpot中奖游戏记录.</param>
        /// <param name="jpSptAry">Jp image ary.</param>
        /// <param name="jpBgColAry">Jp bg color ary.</param>
        /// <param name="selectAry">Select ary.</param>
        internal void SetJackpotRecord(Dragons5Proto.JackPotWinRecord jackPotWinRecord,
            Sprite[] jpSptAry,Color[] jpBgColAry, bool[] selectAry)
        {
            ClearData();
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_JACKPOT_TITLE);
            }

            // The loop below also indexes m_ScrollBoxImgs, jpBgColAry and m_SpecialSelectGoAry by
            // the same i, so each needs at least jpSptAry.Length entries. Otherwise an
            // IndexOutOfRangeException is thrown.
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0
                && jpSptAry != null && selectAry != null
                && jpSptAry.Length == selectAry.Length)
            {
                Show();
                for (int i = 0; i < jpSptAry.Length; i++)
                {
                    m_ScrollIconImgs[i].sprite = jpSptAry[i];
                    m_ScrollBoxImgs[i].color = jpBgColAry[i];
                    // Each position's special marker is shown or hidden according to selectAry at
                    // that position.
                    m_SpecialSelectGoAry[i].SetActive(selectAry[i]);
                }

                // The win-type name is looked up by casting 34 + e - 1 to the language enum, so e
                // of 1 selects the key at value 34 and each higher e selects the next key.
                SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                        enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_JACKPOT_WINTYPE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_FIVEDRAGON)(
                        34 + jackPotWinRecord.e - 1))));
                SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_JACKPOT_WIN_AMOUNT),
                    MoneyConvert.GetThousandsSeparator(jackPotWinRecord.w)));
            }
            else
            {
                Hide();
            }
        }

        #endregion For jackpot game

        #region For gamble game

        /// <summary>
        /// 设置gamble游戏记录.
        /// </summary>
        /// <param name="gambolRecord">Gambol record.</param>
        /// <param name="cardSpt">Card spt.</param>
        internal void SetGambleRecord(Dragons5Proto.GambolRecord gambolRecord,
            Sprite cardSpt)
        {
            ClearData();
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_GAMBLE_TITLE);
            }

            // Only the first icon is used, for the card sprite, and the win amount is the sole
            // text line.
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0)
            {
                Show();
                m_ScrollIconImgs[0].sprite = cardSpt;
                SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(
                        enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_GAMBLE_WIN),
                    MoneyConvert.GetThousandsSeparator(gambolRecord.w)));
            }
            else
            {
                Hide();
            }
        }

        #endregion For gamble game

        #region Other Methods
        /// <summary>
        /// 设置文本显示.
        /// </summary>
        /// <param name="showContent">显示内容.</param>
        private void SetTextShow(string showContent)
        {
            // Writes to the slot at the cursor and advances it only when that slot exists and is
            // non-null. Once every slot is used, or at a null slot, further lines are dropped
            // silently and the cursor stays put.
            if (m_WinInfoText != null && m_WinInfoText.Length > _curWillShowTextIndex &&
                m_WinInfoText[_curWillShowTextIndex] != null)
            {
                m_WinInfoText[_curWillShowTextIndex].text = showContent;
                m_WinInfoText[_curWillShowTextIndex].gameObject.SetActive(true);
                _curWillShowTextIndex++;
            }
        }

        /// <summary>
        /// 转换服务器的数据到slot.
        /// </summary>
        /// <param name="index">对应的行编号.</param>
        /// <param name="severSymbol">服务器的symbol数据.</param>
        /// <returns>适用于slot的symbol数据.</returns>
        private SymbolList TransformSymbol2Local(int index ,string severSymbol)
        {
            // Splits a reel-row string on '-', so "A-B-C-D-E" becomes a SymbolList with its row
            // index and five symbol names. SetScrollShow then reads Symbol[0] to Symbol[4] and
            // looks each up in the sprite dictionary.
            SymbolList symbolList = new SymbolList() { row = index,
                Symbol = severSymbol.Split(new char[] { '-' })};
            return symbolList;
        }

        /// <summary>
        /// 将字符的paylinar数据转换到对象数据.
        /// </summary>
        /// <param name="paylineStr">Payline string.</param>
        /// <returns>Payline data.</returns>
        private PayLineData TransformPaylineData2Local(string paylineStr)
        {
            PayLineData payLineData = new PayLineData();
            // Fields are positional: line number, winning symbol, score, wild count and
            // multiplier. Missing trailing fields keep their defaults, and a numeric field that
            // fails to parse becomes 0.
            string[] paylineStringAry = paylineStr.Split(new char[] { '-' });
            if (paylineStringAry.Length > 0)
            {
                int.TryParse(paylineStringAry[0], out payLineData.iLineNum);
            }
            if (paylineStringAry.Length > 1)
            {
                payLineData.WinSymbol = paylineStringAry[1];
            }
            if (paylineStringAry.Length > 2)
            {
                long.TryParse(paylineStringAry[2], out payLineData.winScore);
            }
            if (paylineStringAry.Length > 3)
            {
                int.TryParse(paylineStringAry[3], out payLineData.WildCnt);
            }
            if (paylineStringAry.Length > 4)
            {
                int.TryParse(paylineStringAry[4], out payLineData.SelectMultiplier);
            }
            payLineData.winScore = Convert.ToInt64(payLineData.winScore * _betCnt);
            return payLineData;
        }

        /// <summary>
        /// 设置滚动显示的数据,非奖励类型游戏来用.
        /// </summary>
        /// <param name="lineBolckStr">转轴的数据.</param>
        /// <param name="winLineInfoStr">If it is equal to null return default data total 0, lineInfo empty.</param>
        /// <param name="symbolIndexDic">Symbol index dictionary.</param>
        /// <param name="lineInfo">每条paylineId的输出.</param>
        /// <returns>赢取的数量.</returns>
        private long SetScrollShow(string[] lineBolckStr, string[] winLineInfoStr,
          Dictionary<string, Sprite> symbolIndexDic, out int[] lineInfo)
        {
            // Any failure while parsing or drawing falls into the catch, which hides the page and
            // yields an empty lineInfo and a total of 0. Examples are fewer than three reel
            // strings, a symbol missing from symbolIndexDic, or too few images.
            try
            {
                Dragons5Proto.SymbolList[] lineBolck = new Dragons5Proto.SymbolList[3];
                for (int i = 0; i < 3; i++)
                {
                    // Row i of lineBolck comes from lineBolckStr[i], and only the first three
                    // strings are read.
                    lineBolck[i] = TransformSymbol2Local(i, lineBolckStr[i]);
                }
                Dragons5Proto.PayLineData[] winLineInfo = new Dragons5Proto.PayLineData[winLineInfoStr.Length];
                for (int i = 0; i < winLineInfoStr.Length; i++)
                {
                    winLineInfo[i] = TransformPaylineData2Local(winLineInfoStr[i]);
                }

                long totalGameWin = 0;

                for (int row = 0; row < 3; row++)
                {
                    for (int column = 0; column < 5; column++)
                    {
                        // Icons are laid out row-major with five per row, so row 1, column 2 uses
                        // image 7. SetNativeSize then resizes each image to its sprite.
                        m_ScrollIconImgs[row * 5 + column].sprite = symbolIndexDic[lineBolck[row].Symbol[column]];
                        m_ScrollIconImgs[row * 5 + column].SetNativeSize();
                    }
                }

                // All highlight boxes are switched off first, so only boxes lit by this record's
                // paylines remain visible.
                for (int i = 0; i < m_ScrollBoxImgs.Length; i++)
                {
                    m_ScrollBoxImgs[i].enabled = false;
                }

                lineInfo = new int[winLineInfo.Length];
                if (winLineInfoStr != null && winLineInfoStr.Length > 0)
                {
                    for (int i = 0; i < winLineInfo.Length; i++)
                    {
                        // Colours cycle through the configured palette by payline position. With a
                        // palette of 4 colours, the fifth winning line reuses the first colour.
                        Color boxCurColor = UIGame17NewConfig._SCROLL_LIGHT_COLOR_[i %
                            UIGame17NewConfig._SCROLL_LIGHT_COLOR_.Length];
                        if (winLineInfo[i] != null)
                        {
                            ShowWinLine(winLineInfo[i], boxCurColor, lineBolck);
                            // lineInfo keeps the payline number rather than its array index, for
                            // the caller's text.
                            lineInfo[i] = winLineInfo[i].iLineNum;
                        }

                        // The total sums the bet-scaled scores of every payline.
                        totalGameWin += winLineInfo[i].winScore;
                    }
                }

                return totalGameWin;
            }
            catch (Exception e)
            {
                Debug.LogError("error at scroll show " + e.Message);
                Hide();
                lineInfo = new int[0];
                return 0;
            }
        }

        /// <summary>
        /// 显示赢取paylang.
        /// </summary>
        /// <param name="payLineData">Pay line data.</param>
        /// <param name="col">Col.</param>
        /// <param name="lineBolck">Line bolck.</param>
        private void ShowWinLine(Dragons5Proto.PayLineData payLineData, Color col, Dragons5Proto.SymbolList[] lineBolck)
        {
            // The config entry for this payline gives one value per reel column. Row 2 minus that
            // value picks the row in lineBolck, so a value of 0 selects row 2 and a value of 2
            // selects row 0.
            int[] lineIndexArray = UIGame17NewConfig._PAY_LINE_30_[payLineData.iLineNum];
            for (int i = 0; i < lineIndexArray.Length; i++)
            {
                // The wild symbol is the first string returned for the wild key, and it counts as
                // a match for any winning symbol.
                string wildSymbol = LMMonoSingleton<LocManager>.GetInstance().
                    GetGameLocmanager<Game17NewLocManager>().
                                   GetSymbol(enDragon_SymbolNew.KEY_Wild)[0];
                // Highlighting runs left to right and stops at the first column whose symbol is
                // neither the winning symbol nor wild, so only the leading run of matches is lit.
                if (lineBolck[2- lineIndexArray[i]].Symbol[i] == payLineData.WinSymbol ||
                    lineBolck[2- lineIndexArray[i]].Symbol[i] == wildSymbol)
                {
                    // Boxes are laid out column-major with three per column, unlike the row-major
                    // icons, so column 2 on row 0 lights box 6.
                    int boxIndex = i * 3 + (2 - lineIndexArray[i]);
                    m_ScrollBoxImgs[boxIndex].enabled = true;
                    m_ScrollBoxImgs[boxIndex].color = col;
                }
                else
                {
                    break;
                }
            }
        }
        #endregion Other Methods
    }
}
