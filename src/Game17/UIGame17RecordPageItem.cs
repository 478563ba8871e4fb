/*
 * Fills one record page of a slot game: a base spin, a free spin, a jackpot win or a gamble win.
 * Each Set method sets the title, fills the icon images and appends info lines through
 * SetTextShow, which writes the m_WinInfoText slots in order using the shared cursor
 * _curWillShowTextIndex. ClearData resets that cursor, and every Set method except
 * SetBaseGameRecord calls it first. So after SetBaseGameRecord, the SetBaseGameTotal methods can
 * add their lines below. For spin records, SetScrollShow parses the server strings into three
 * symbol rows and pay lines, fills the 3x5 icon grid and draws each winning line with ShowWinLine.
 */
using System;
using System.Collections.Generic;
using Dragons5Proto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game17
{
    internal sealed class UIGame17RecordPageItem : MonoBehaviour
    {
        /// <summary>
        /// 有几个元素，後面就几个图片
        /// for scorll is [3 ,5]
        /// for jackpot and gamble is 1
        /// </summary>
        [Tooltip(" for scorll is [3 ,5], for jackpot and gamble is 1")]
        [SerializeField] private Image[] m_ScrollIconImgs;
        /// <summary>
        /// One item per grid cell, indexed column * 3 + row as in ShowWinLine, so a full 5-column
        /// grid needs 15 items.
        /// </summary>
        [SerializeField] private UIGame17WinLineItem[] m_WinLineItem;
        [SerializeField] private Text m_TitleText;
        /// <summary>
        /// Slots are filled top to bottom by SetTextShow; any lines beyond the array length are
        /// dropped.
        /// </summary>
        [SerializeField] private Text[] m_WinInfoText;

        [Header("Special")]
        [SerializeField] private GameObject[] m_SpecialSelectGoAry;


        /// <summary>
        /// Index of the next free m_WinInfoText slot; it goes up by one per shown line and is reset
        /// only by ClearData or in OnEnable.
        /// </summary>
        private int _curWillShowTextIndex;

        /// <summary>
        /// Multiplier applied to every parsed pay-line score in TransformPaylineData2Local; set
        /// before SetScrollShow runs.
        /// </summary>
        private float _betCnt;
        private void OnEnable()
        {
            // When enabled with no lines written yet, hide every info text so nothing from an
            // earlier use stays visible; if lines were already appended before enabling, they are
            // kept.
            if (m_WinInfoText != null)
            {
                if(_curWillShowTextIndex == 0)
                {
                    for (int i = 0; i < m_WinInfoText.Length; i++)
                    {
                        m_WinInfoText[i].gameObject.SetActive(false);
                    }
                    _curWillShowTextIndex = 0;
                }
            }
        }

        #region Basic Show & Hide
        internal void Show()
        {
            gameObject.SetActive(true);
        }

        internal void Hide()
        {
            gameObject.SetActive(false);
        } 
        #endregion


        /// <summary>
        /// 清除很多資料
        /// </summary>
        internal void ClearData()
        {
            // Hides all info lines and rewinds the cursor, so the next SetTextShow call writes
            // slot 0 again.
            for (int i = 0; i < m_WinInfoText.Length; i++)
            {
                m_WinInfoText[i].gameObject.SetActive(false);
            }
            _curWillShowTextIndex = 0;
        }

        /// <summary>
        /// 基礎遊戲時調用
        /// </summary>
        /// <param name="betCnt"></param>
        /// <param name="data"></param>
        /// <param name="symbolIndexDic"></param>
        internal void SetBaseGameRecord(float betCnt, BaseGameRecord data, Dictionary<string, Sprite> symbolIndexDic)
        {
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            }

            if(m_ScrollIconImgs != null)
            {
                // No ClearData here: lines continue from the current cursor, so a caller that
                // reuses this item must clear it first.
                Show();
                _betCnt = betCnt;
                int[] winLineCnt = null;
                // On any exception SetScrollShow hides the item and returns an empty array, so the
                // loop below then appends nothing. The returned money total is not used for the
                // text; data.te is shown instead.
                long winMoney = SetScrollShow(data.lb, data.wo, symbolIndexDic, out winLineCnt);
                System.Text.StringBuilder showStr = new System.Text.StringBuilder();
                showStr.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_WIN), data.te));

                for (int i = 0; i < winLineCnt.Length; i++)
                {
                    showStr.Append(", ");
                    showStr.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_WIN_APPEND_LINE), winLineCnt[i]));
                }

                SetTextShow(showStr.ToString()); 
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// 基礎遊戲獲得 Free Game 時調用
        /// </summary>
        /// <param name="totalFreeGameWin"></param>
        /// <param name="freeTotalTimes"></param>
        internal void SetBaseGameTotalFreeGameWinInfo(long totalFreeGameWin, long freeTotalTimes)
        {
            // Two lines are appended in turn: the free-spin bonus total in the next slot, then the
            // free game count in the slot after it.
            SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_FREESPIN_BONUS),
                MoneyConvert.GetThousandsSeparator( totalFreeGameWin)));
            SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_FREEGAMECOUNT),
                MoneyConvert.GetThousandsSeparator(freeTotalTimes)));
        }

        /// <summary>
        /// 基礎遊戲獲得 Jackpot 時調用
        /// </summary>
        /// <param name="totalJackpotWin"></param>
        internal void SetBaseGameTotalJackpotWinInfo(long totalJackpotWin)
        {
            // Appends one line at the current cursor, after whatever the base game record already
            // wrote.
            SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_JACKPOT_WIN),
                MoneyConvert.GetThousandsSeparator(totalJackpotWin)));
        }

        /// <summary>
        /// 基礎遊戲獲得 Gamble 時調用
        /// </summary>
        /// <param name="totalGambleWin"></param>
        internal void SetBaseGameTotalGambleWinInfo(long totalGambleWin)
        {
            SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_GAMBLE_WIN),
                MoneyConvert.GetThousandsSeparator(totalGambleWin)));
        }

        /// <summary>
        /// 免費遊戲時調用
        /// </summary>
        /// <param name="betCnt"></param>
        /// <param name="data"></param>
        /// <param name="symbolIndexDic"></param>
        internal long SetFreeGameRecord(float betCnt, FreeGameRecord data, Dictionary<string, Sprite> symbolIndexDic)
        {
            // Starts from slot 0 so the round, win and extra lines below fill the slots in a fixed
            // order.
            ClearData();
            if (m_TitleText != null)
            {
                // The title template gets the record fields cfs and tcfs as its two arguments.
                m_TitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_TITLE), data.cfs, data.tcfs);
            }

            long freeGameWin = 0;
            if (m_ScrollIconImgs != null)
            {
                _betCnt = betCnt;

                Show();
                int[] resultAry;
                // The summed line money returned here is ignored; the free game win comes from
                // data.tw.
                SetScrollShow(data.lb, data.wo, symbolIndexDic, out resultAry);

                SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_ROUND), data.cfs));
                // Returned so the caller can total free game wins; it stays 0 when the item is
                // hidden.
                freeGameWin = data.tw;

                System.Text.StringBuilder showStr = new System.Text.StringBuilder();
                showStr.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_WIN), data.tw));

                for (int i = 0; i < resultAry.Length; i++)
                {
                    showStr.Append(", ");
                    showStr.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_WIN_APPEND_LINE), resultAry[i]));
                }

                SetTextShow(showStr.ToString());

                
                // The red envelope line appears only when rt is above 1, so a value of 0 or 1 adds
                // no line.
                if (data.rt > 1)
                {
                    SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_REDENVELOPETIMES), data.rt));
                }

                // When bsg is set, one extra line is shown with the fixed count 1.
                if (data.bsg)
                {
                    SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }
            }
            else
            {
                Hide();
            }

            return freeGameWin;
        }

        /// <summary>
        /// 基礎遊戲獲得 Jackpot 時調用
        /// </summary>
        internal void SetJackpotRecord(JackPotWinRecord jackPotWinRecord, Sprite[] jpSptAry, bool[] selectAry)
        {
            ClearData();
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_JACKPOT_TITLE);
            }

            // The sprite and selection arrays must have equal length. The loop also indexes
            // m_ScrollIconImgs and m_SpecialSelectGoAry by i, so each must have at least
            // jpSptAry.Length entries or an IndexOutOfRangeException is thrown.
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0 
                && jpSptAry != null && selectAry != null && jpSptAry.Length == selectAry.Length)
            {
                Show();
                for (int i = 0; i < jpSptAry.Length; i++)
                {
                    m_ScrollIconImgs[i].sprite = jpSptAry[i];
                    m_SpecialSelectGoAry[i].SetActive(selectAry[i]);
                }

                // The jackpot type name key is found by offset from KEY_GAME17_JACKPOT_MINI using
                // the 1-based e: e = 1 gives that key itself, and e = 2 gives the next enum value.
                // This relies on the jackpot keys being consecutive.
                SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_JACKPOT_WINTYPE), 
                    LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_FIVEDRAGON)(enLanguage_FIVEDRAGON.KEY_GAME17_JACKPOT_MINI + (jackPotWinRecord.e - 1)))));
                SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_JACKPOT_WIN_AMOUNT),
                    MoneyConvert.GetThousandsSeparator(jackPotWinRecord.w)));
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// 基礎遊戲獲得 Gamble 時調用
        /// </summary>
        internal void SetGambleRecord(GambolRecord gambolRecord, Sprite cardSpt)
        {
            ClearData();
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_GAMBLE_TITLE);
            }

            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0)
            {
                Show();
                // A gamble record shows only one image, the card, in the first icon slot.
                m_ScrollIconImgs[0].sprite = cardSpt;
                SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_GAMBLE_WIN), MoneyConvert.GetThousandsSeparator( gambolRecord.w)));
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// 設定顯示列表 info 字串
        /// </summary>
        /// <param name="showContent"></param>
        private void SetTextShow(string showContent)
        {
            // Silently does nothing when all slots are used or the slot is null, so extra lines
            // are lost and the cursor stops moving.
            if (m_WinInfoText != null && m_WinInfoText.Length > _curWillShowTextIndex
                && m_WinInfoText[_curWillShowTextIndex] != null)
            {
                m_WinInfoText[_curWillShowTextIndex].text = showContent;
                m_WinInfoText[_curWillShowTextIndex].gameObject.SetActive(true);
                _curWillShowTextIndex++;
            }
        }

        /// <summary>
        /// A server row such as "A-B-C-D-E" becomes five symbol keys, one per column, tagged with
        /// its row index.
        /// </summary>
        private SymbolList TransformSymbol2Local(int index, string severSymbol)
        {
            return new SymbolList()
            {
                row = index,
                Symbol = severSymbol.Split('-')
            };
        }

        /// <summary>
        /// Fields are dash-separated in the order line number, win symbol, score, wild count,
        /// selected multiplier. Missing trailing fields keep their defaults, and int.TryParse /
        /// long.TryParse write 0 when a field does not parse.
        /// </summary>
        private PayLineData TransformPaylineData2Local(string paylineStr)
        {
            PayLineData result = new PayLineData();

            string[] dataAry = paylineStr.Split('-');
            if (dataAry.Length > 0)
            {
                int.TryParse(dataAry[0], out result.iLineNum);
            }

            if (dataAry.Length > 1)
            {
                result.WinSymbol = dataAry[1];
            }

            if (dataAry.Length > 2)
            {
                long.TryParse(dataAry[2], out result.winScore);
            }

            if (dataAry.Length > 3)
            {
                int.TryParse(dataAry[3], out result.WildCnt);
            }

            if(dataAry.Length > 4)
            {
                int.TryParse(dataAry[4], out result.SelectMultiplier);
            }

            // The score is scaled by the bet: "7-Q-20" with _betCnt 1.5 gives winScore 30. The
            // long times float product is rounded by Convert.ToInt64, which rounds halves to even
            // (2.5 becomes 2).
            result.winScore = Convert.ToInt64(result.winScore * _betCnt);


            return result;
        }

        /// <summary>
        /// 顯示 Scroll 視窗
        /// </summary>
        private long SetScrollShow(string[] lineBolckStr, string[] winLineInfoStr,
            Dictionary<string, Sprite> symbolIndexDic, out int[] lineInfo)
        {
            try
            {
                // Needs at least three row strings, each with at least five symbols, or indexing
                // throws and the catch below hides the item.
                SymbolList[] lineBolck = new SymbolList[3];
                for (int i = 0; i < 3; i++)
                {
                    lineBolck[i] = TransformSymbol2Local(i, lineBolckStr[i]);
                }
                PayLineData[] winLineInfo = new PayLineData[winLineInfoStr.Length];
                for (int i = 0; i < winLineInfoStr.Length; i++)
                {
                    winLineInfo[i] = TransformPaylineData2Local(winLineInfoStr[i]);
                }

                long winMoney = 0;
                //先建立滾輪
                for (int headIndex = 0; headIndex < 3; headIndex++)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // Image index is row * 5 + column. A symbol key missing from
                        // symbolIndexDic throws KeyNotFoundException, which also ends in the
                        // catch.
                        m_ScrollIconImgs[headIndex * 5 + i].sprite = symbolIndexDic[ lineBolck[headIndex].Symbol[i] ];
                        m_ScrollIconImgs[headIndex * 5 + i].SetNativeSize();
                    }
                }

                int winPLitIndex = 0;
                int winLineIndex = 0;
                // Clears every cell first so lines from the previously shown record do not remain.
                if (m_WinLineItem != null)
                {
                    for (int i = 0; i < m_WinLineItem.Length; i++)
                    {
                        m_WinLineItem[i].ClearAll();
                    }
                }

                // One entry per pay line, holding the line number that the callers list in the win
                // text.
                lineInfo = new int[winLineInfo.Length];

                if (winLineInfoStr != null && winLineInfoStr.Length > 0)
                {
                    for (int i = 0; i < winLineInfo.Length; i++)
                    {
                        winPLitIndex = 0;

                        // The colour comes from _SCROLL_LIGHT_COLOR_ at winPLitIndex, which is set
                        // back to 0 at the start of each pass.
                        int[] lineBallArray = UIGame17Config._PAY_LINE_30_[winLineInfo[i].iLineNum];
                        Color winLineColor = UIGame17Config._SCROLL_LIGHT_COLOR_[winPLitIndex];
                        if (winLineInfo[i] != null)
                        {
                            ShowWinLine(winLineInfo[i], winLineColor, lineBolck);
                            lineInfo[i] = winLineInfo[i].iLineNum;
                        }
                        winPLitIndex++;
                        winPLitIndex = winPLitIndex >= UIGame17Config._SCROLL_LIGHT_COLOR_.Length ? 0 : winPLitIndex;

                        winLineIndex++;
                        // Sums the already bet-scaled scores of all pay lines into the returned
                        // total.
                        winMoney += winLineInfo[i].winScore;
                    }
                }
                return winMoney;
            }
            catch(Exception ex)
            {
                // Any parse, index or lookup failure logs the message, hides the item and returns
                // 0 with an empty lineInfo, so callers still get a usable array.
                Debug.LogError("error at scroll show " + ex.Message);
                Hide();
                lineInfo = new int[0];
                return 0;
            }
        }

        /// <summary>
        /// 顯示 Win Line 在圖上
        /// </summary>
        /// <param name="payLineData"></param>
        /// <param name="col"></param>
        private void ShowWinLine(PayLineData payLineData, Color col, SymbolList[] lineBolck)
        {
            // The pay-line table gives one row offset per column. Rows are read from lineBolck as
            // 2 - offset, so the table's row order is the reverse of the parsed row order.
            int[] lineBallArray = UIGame17Config._PAY_LINE_30_[payLineData.iLineNum];
            bool isWinSymbol = true;
            // The first column is always drawn as a long line entering from the left, whether or
            // not its symbol matches.
            m_WinLineItem[lineBallArray[0]].SetWinLineItemShow(col,
                UIGame17WinLineItem.EnWinLineType.LongLine, UIGame17WinLineItem.EnWinLineStatus.LeftMid, -1);

            UIGame17WinLineItem.EnWinLineStatus cur = UIGame17WinLineItem.EnWinLineStatus.None;
            UIGame17WinLineItem.EnWinLineType nextType = UIGame17WinLineItem.EnWinLineType.None;
            UIGame17WinLineItem.EnWinLineType showType = UIGame17WinLineItem.EnWinLineType.None;
            // Walks columns 1 to 4. If every column matches, the loop ends and the last-column
            // cell (offset + 12) gets a RightMid end carrying the line number.
            for (int i = 1; i < lineBallArray.Length; i++)
            {
                // Cell indices are column * 3 + offset: offsets 1 then 0 give preIndex 1 and
                // curIndex 3.
                int curIndex = i * 3 + lineBallArray[i];
                int preIndex = (i - 1) * 3 + lineBallArray[i - 1];

                //本次的-前次的，
                int diff = lineBallArray[i] - lineBallArray[i - 1];

                // The status is taken from 3 + diff, so a step of -1, 0 or +1 between columns
                // gives enum value 2, 3 or 4.
                cur = (UIGame17WinLineItem.EnWinLineStatus)(3 + diff);

                //是否是有得到 line
                bool isContain = false;
                if (isWinSymbol)
                {
                    //確認當前是否是中獎物件
                    isContain = lineBolck[2 - lineBallArray[i] ].Symbol[i].Equals(payLineData.WinSymbol);

                    // 是否也是 Wild
                    string wildStr = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Wild)[0];
                    if (lineBolck[ 2 - lineBallArray[i] ].Symbol[i].Equals(wildStr))
                    {
                        isContain = true;
                    }

                    isWinSymbol = isContain;
                }
                else
                {
                    isContain = false;
                }

                // On a match the current cell becomes a long line, and the previous cell keeps its
                // type but gets an exit status of RightMid - diff so the segment bends toward this
                // cell.
                if (isContain)
                {
                    //如果是則將當前 & 前一個設為長線
                    nextType = UIGame17WinLineItem.EnWinLineType.LongLine;
                    m_WinLineItem[curIndex].SetWinLineItemShow(col, nextType, cur, -1);

                    showType = m_WinLineItem[preIndex].GetCurWinLineType();
                    m_WinLineItem[preIndex].
                        SetWinLineItemShow(col, showType, (UIGame17WinLineItem.EnWinLineStatus)(UIGame17WinLineItem.EnWinLineStatus.RightMid - diff), -1);

                    // The previous cell now continues into a long line, so its short end piece is
                    // hidden.
                    m_WinLineItem[preIndex].HideSortLineWinNextIsLongLine();
                }
                else
                {
                    /*
                     * 如果不是則前一個設為短線(如果中斷後	，才會出現在下一行)
                     *  1. @(01) X @X
                     *  2. X @(01) @X
                     */
                    m_WinLineItem[preIndex].
                        SetWinLineItemShow(col, nextType, UIGame17WinLineItem.EnWinLineStatus.RightMid, payLineData.iLineNum);
                    // The first non-matching column ends the drawing: the previous cell gets a
                    // RightMid end with the line number, and later columns are left clear.
                    return;
                }
            }
            //最後設置收尾的部分
            m_WinLineItem[lineBallArray[4] + 3 * 4].SetWinLineItemShow(col, nextType, UIGame17WinLineItem.EnWinLineStatus.RightMid, payLineData.iLineNum);
        }
    }
} 
