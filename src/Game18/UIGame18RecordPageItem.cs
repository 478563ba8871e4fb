/*
 * Fills one page of a slot game's history view. The page has a 3-by-5 reel grid of symbol sprites,
 * highlight images for winning cells, a title and a stack of text lines. SetBaseGameRecord or
 * SetFreeGameRecord first draws the grid through SetScrollShow, which parses the reel strings and
 * the JSON pay lines, and then builds a summary string. Text goes through SetTextShow, which fills
 * m_WinInfoText slots in call order using _curWillShowTextIndex as a shared cursor, so the order
 * of calls decides which slot gets which line. ClearData rewinds that cursor; SetFreeGameRecord
 * calls it itself but SetBaseGameRecord does not, and SetBaseGameTotalFreeGameWinInfo adds its two
 * lines after whatever came before.
 */
namespace Game18
{
    using CashCoveProto;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame18RecordPageItem : MonoBehaviour
    {
        /// <summary>
        /// Laid out row by row, five per row: cell (row, column) is at row * 5 + column, so row 1
        /// column 2 is entry 7; SetScrollShow needs all 15.
        /// </summary>
        [Tooltip(" for scorll is [3 ,5], for jackpot and gamble is 1"), SerializeField]
        private Image[] m_ScrollIconImgs;
        /// <summary>
        /// Highlight images with the same row * 5 + column layout; all are disabled before each
        /// draw and only the winning positions are enabled again.
        /// </summary>
        [SerializeField]
        private Image[] m_ScrollWinImgs;
        [SerializeField]
        private Text m_TitleText;
        /// <summary>
        /// Text slots filled top to bottom by SetTextShow; writes beyond the last slot are dropped.
        /// </summary>
        [SerializeField]
        private Text[] m_WinInfoText;
        [SerializeField]
        private UIGame18TextForMultiplier m_MultiplierScp;
        /// <summary>
        /// Next free slot in m_WinInfoText; advanced by SetTextShow and reset to 0 by ClearData.
        /// </summary>
        private int _curWillShowTextIndex;
        private float _betCnt;

        private void OnEnable()
        {
            // Only hides the text slots when nothing has been written yet, so lines filled in
            // before the object was enabled stay visible.
            if ((this.m_WinInfoText != null) && (this._curWillShowTextIndex == 0))
            {
                for (int i = 0; i < this.m_WinInfoText.Length; i++)
                {
                    this.m_WinInfoText[i].gameObject.SetActive(false);
                }
                this._curWillShowTextIndex = 0;
            }
        }

        internal void Show()
        {
            base.gameObject.SetActive(true);
        }

        internal void Hide()
        {
            base.gameObject.SetActive(false);
        }

        internal void ClearData()
        {
            // Hides every slot and rewinds the cursor so the next record starts at the first slot.
            for (int i = 0; i < this.m_WinInfoText.Length; i++)
            {
                this.m_WinInfoText[i].gameObject.SetActive(false);
            }
            this._curWillShowTextIndex = 0;
        }

        /// <summary>
        /// Draws a base-game spin and writes one summary line with best fit. Earlier text is not
        /// cleared, so the new line goes into the next free slot.
        /// </summary>
        internal void SetBaseGameRecord(float betCnt, BaseGameRecord data, Dictionary<string, Sprite> symbolIndexDic)
        {
            if (this.m_TitleText != null)
            {
                this.m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            }
            if (this.m_ScrollIconImgs != null)
            {
                this.Show();
                this._betCnt = betCnt;
                StringBuilder builder = new StringBuilder();
                string[] winLineInfoStr = null;
                // A failure inside SetScrollShow hides the item and leaves winLineInfoStr null,
                // which the loop below checks.
                long winMoney = this.SetScrollShow(data.lb, data.wo, symbolIndexDic, out winLineInfoStr);
                // A te of zero or less writes the loss text with 0; otherwise the win text gets
                // the per-line amount, the multiplier and te, followed by the symbol of each win
                // line.
                if (data.te <= 0L)
                {
                    builder.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_BASEGAME_LOSS), 0));
                }
                else
                {
                    // betMul is the bet divided by the game's bet multiple, truncated to int.
                    // Example: bet 50 with a multiple of 25 gives 2, so a te of 400 reads as 200
                    // per line. A bet below the multiple gives 0, which shows 0 per line.
                    int betMul = (int) (betCnt / UIGame18Root._betMultiple);
                    long reWardPerLine = betMul != 0 ? data.te / betMul : 0;
                    builder.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_BASEGAME_WIN), reWardPerLine, betMul, data.te));
                    for (int i = 0; (winLineInfoStr != null) && (i < winLineInfoStr.Length); i++)
                    {
                        builder.Append(", ");
                        builder.Append(winLineInfoStr[i]);
                    }
                }
                this.SetTextShow(builder.ToString(), true);
            }
            else
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Adds two plain lines, the total free-game win and the free-spin count, each formatted
        /// with thousands separators, into the next two free slots.
        /// </summary>
        internal void SetBaseGameTotalFreeGameWinInfo(long totalFreeGameWin, long freeTotalTimes)
        {
            this.SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_FREESPIN_BONUS), MoneyConvert.GetThousandsSeparator(totalFreeGameWin)), false);
            this.SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_FREEGAMECOUNT), MoneyConvert.GetThousandsSeparator(freeTotalTimes)), false);
        }

        /// <summary>
        /// Resets the text slots, draws a free-game spin and writes the round, result and optional
        /// bonus lines in that order; returns tw when it is positive, otherwise 0.
        /// </summary>
        internal long SetFreeGameRecord(float betCnt, FreeGameRecord data, Dictionary<string, Sprite> symbolIndexDic)
        {
            this.ClearData();
            if (this.m_TitleText != null)
            {
                // The title takes cfs and tcfs as its two format arguments.
                this.m_TitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_TITLE), data.cfs, data.tcfs);
            }
            long totalWin = 0L;
            if (this.m_ScrollIconImgs != null)
            {
                this._betCnt = betCnt;
                this.Show();
                string[] winLineInfoStr = null;
                this.SetScrollShow(data.lb, data.wo, symbolIndexDic, out winLineInfoStr);
                this.SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_ROUND), data.cfs), false);
                StringBuilder builder = new StringBuilder();
                if (data.tw <= 0L)
                {
                    builder.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_FREEGAME_LOSS), data.tw));
                }
                else
                {
                    // The per-line amount is tw divided by rts with integer division: tw 600 and
                    // rts 3 gives 200, while tw 700 gives 233.
                    long reWardPerLine = data.tw / data.rts;
                    totalWin = data.tw;
                    builder.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_FREEGAME_WIN), reWardPerLine, data.rts, data.tw));
                    for (int i = 0; (winLineInfoStr != null) && (i < winLineInfoStr.Length); i++)
                    {
                        builder.Append(", ");
                        builder.Append(winLineInfoStr[i]);
                    }
                }
                this.SetTextShow(builder.ToString(), true);
                // When bsg is set, an extra line is written with the fixed argument 1.
                if (data.bsg)
                {
                    this.SetTextShow(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_ANOTHERTIMES), 1), false);
                }
                if (this.m_MultiplierScp != null)
                {
                    // Passes rts minus one, so rts 3 becomes 2.
                    this.m_MultiplierScp.SetSpecialShow(data.rts - 1);
                }
            }
            else
            {
                this.Hide();
            }
            return totalWin;
        }

        /// <summary>
        /// Writes into the slot at the cursor and advances it. If the slots are used up or that
        /// slot is null, nothing is written and the cursor does not move, so every later call also
        /// writes nothing until ClearData.
        /// </summary>
        private void SetTextShow(string showContent, bool needBestFit = false)
        {
            if (((this.m_WinInfoText != null) && (this.m_WinInfoText.Length > this._curWillShowTextIndex)) && (this.m_WinInfoText[this._curWillShowTextIndex] != null))
            {
                this.m_WinInfoText[this._curWillShowTextIndex].text = showContent;
                this.m_WinInfoText[this._curWillShowTextIndex].gameObject.SetActive(true);
                if (needBestFit)
                {
                    // Best fit may shrink the text from the slot's own font size down to 10, but
                    // never grows it above that size.
                    int fontSize = this.m_WinInfoText[this._curWillShowTextIndex].fontSize;
                    this.m_WinInfoText[this._curWillShowTextIndex].resizeTextForBestFit = true;
                    this.m_WinInfoText[this._curWillShowTextIndex].resizeTextMinSize = 10;
                    this.m_WinInfoText[this._curWillShowTextIndex].resizeTextMaxSize = fontSize;
                }
                else
                {
                    this.m_WinInfoText[this._curWillShowTextIndex].resizeTextForBestFit = false;
                }
                this._curWillShowTextIndex++;
            }
        }

        private string[] TransformSymbol2Local(int index, string severSymbol)
        {
            // Splits a reel row string on '-' into symbol keys; index is not used.
            return severSymbol.Split(new char[] { '-' });
        }

        /// <summary>
        /// Parses three reel rows and the JSON pay lines, sets the 15 grid sprites, highlights the
        /// winning cells and returns the sum of winScore over all lines; winSymbol receives the
        /// first symbol of each line.
        /// </summary>
        private long SetScrollShow(string[] lineBolckStr, string[] winLineInfoStr, Dictionary<string, Sprite> symbolIndexDic, out string[] winSymbol)
        {
            try
            {
                int column;
                int index;
                string[][] symbolRows = new string[3][];
                // Only the first three entries of lineBolckStr are read. Each row must split into
                // at least five keys, each present in symbolIndexDic, or the catch below runs.
                for (index = 0; index < 3; index++)
                {
                    symbolRows[index] = this.TransformSymbol2Local(index, lineBolckStr[index]);
                }
                winPayLine[] lineArray = new winPayLine[winLineInfoStr.Length];
                for (index = 0; index < winLineInfoStr.Length; index++)
                {
                    lineArray[index] = JsonUtility.FromJson<winPayLine>(winLineInfoStr[index]);
                }
                long totalWin = 0L;
                for (index = 0; index < 3; index++)
                {
                    for (column = 0; column < 5; column++)
                    {
                        // SetNativeSize resizes each image to match its new sprite.
                        this.m_ScrollIconImgs[(index * 5) + column].sprite = symbolIndexDic[symbolRows[index][column]];
                        this.m_ScrollIconImgs[(index * 5) + column].SetNativeSize();
                    }
                }
                if (this.m_ScrollWinImgs != null)
                {
                    for (index = 0; index < this.m_ScrollWinImgs.Length; index++)
                    {
                        this.m_ScrollWinImgs[index].enabled = false;
                    }
                }
                winSymbol = new string[lineArray.Length];
                // winSymbol entries stay null for lines that parsed to null.
                if ((winLineInfoStr != null) && (winLineInfoStr.Length > 0))
                {
                    for (index = 0; index < lineArray.Length; index++)
                    {
                        if (lineArray[index] != null)
                        {
                            this.ShowWinLine(lineArray[index]);
                            winSymbol[index] = lineArray[index].symbolList[0].Symbol;
                        }
                        totalWin += lineArray[index].winScore;
                    }
                }
                return totalWin;
            }
            catch (Exception exception)
            {
                // Any exception, such as a missing dictionary key or malformed JSON, ends up here;
                // the whole item is hidden and 0 is returned.
                Debug.LogError("error at scroll show " + exception.Message);
                this.Hide();
                // winSymbol is null after a failure, so callers must check it before looping over
                // it.
                winSymbol = null;
                return 0L;
            }
        }

        private void ShowWinLine(winPayLine payLineData)
        {
            if ((this.m_ScrollWinImgs != null) && (payLineData.symbolList != null))
            {
                int index = 0;
                for (int i = 0; i < payLineData.symbolList.Length; i++)
                {
                    // posX is the column and posY the row: posX 3 and posY 2 give index 13.
                    index = payLineData.symbolList[i].posX + (payLineData.symbolList[i].posY * 5);
                    this.m_ScrollWinImgs[index].enabled = true;
                }
            }
        }
    }
}
