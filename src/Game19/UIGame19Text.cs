/*
 * Drives the in-game labels for both the horizontal and vertical layouts: unique ID, room ID,
 * totals, odds, one-bet value, free-game win and a width-fitted special text. Count-up animations
 * come from UIGame19Config as DOTween tweeners kept in _tweenerLst, and StopTween kills any that
 * are still pending. Most setters write the horizontal label and then the vertical one, skipping
 * any that are not assigned.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    internal sealed class UIGame19Text : MonoBehaviour
    {
        [SerializeField]
        private Text m_SpecialTextForShowWin;
        [SerializeField]
        private RectTransform m_SpecialTextMask;
        [SerializeField]
        private Text m_SpecialTextForShowWinV;
        [SerializeField]
        private RectTransform m_SpecialTextMaskV;

        [Header("Universal")]
        [SerializeField]
        private Text m_GameUniqueIdText;
        [SerializeField]
        private Text m_GameRoomIDText;
        [SerializeField]
        private Text m_GameTotalBetText;
        [SerializeField]
        private Text m_GameTotalWinText;
        [SerializeField]
        private Text m_GameOneBetText;
        [Tooltip("It must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        private Game18.UIGame18ImageNumberText[] m_GameOddsTexts;

        [Space(5)]
        [SerializeField]
        private Text m_GameUniqueIdTextV;
        [SerializeField]
        private Text m_GameRoomIDTextV;
        [SerializeField]
        private Text m_GameTotalBetTextV;
        [SerializeField]
        private Text m_GameTotalWinTextV;
        [SerializeField]
        private Text m_GameOneBetTextV;
        [Tooltip("It must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        private Game18.UIGame18ImageNumberText[] m_GameOddsTextsV;

        [Space(10)]
        [Header("Free Game")]
        [SerializeField]
        private Text m_FreeGameTotalWinText;

        [Space(5)]
        [SerializeField]
        private Text m_FreeGameTotalWinTextV;

        /// <summary>
        /// Tweens that StopTween can kill. Finished tweens remove themselves, and entries may be
        /// null.
        /// </summary>
        List<Tweener> _tweenerLst = new List<Tweener>();

        internal void StopTween()
        {
            for(int i = 0; i < _tweenerLst.Count; ++i)
            {
                // Kill(false) stops a tween without completing it, so its OnComplete callback does
                // not run and the label keeps whatever value the tween last wrote.
                if (_tweenerLst[i] != null)
                    _tweenerLst[i].Kill(false);
            }
            _tweenerLst.Clear();
        }

        internal void SetRoomUniqueIDForGame(string id)
        {
            // These checks use Unity's object-to-bool conversion, so a destroyed label counts as
            // missing too.
            if (m_GameUniqueIdText)
                m_GameUniqueIdText.text = id;

            if (m_GameUniqueIdTextV)
                m_GameUniqueIdTextV.text = id;
        }

        internal void SetRoomIDForGame(string roomId)
        {
            if (m_GameRoomIDText != null)
                m_GameRoomIDText.text = roomId;

            // Shows the same text as the horizontal label, which may be unassigned.
            if (m_GameRoomIDTextV != null)
                m_GameRoomIDTextV.text = roomId;
        }

        internal void SetLineCount(int lineCount)
        {
        }

        /// <summary>
        /// Each unit's type is used as the index into both odds arrays, so the arrays have to
        /// follow enWinSuperDragonDeluxeType order. The vertical entry copies the horizontal
        /// entry's text. Any exception in the loop, such as a null list or a type past the end of
        /// an array, sets every assigned odds text in both arrays to "-1", including entries
        /// already written.
        /// </summary>
        internal void SetOddsShow(SuperDragonProto.GameOddsUnit[] gameOddsLst)
        {
            try
            {
                for (int i = 0; i < gameOddsLst.Length; ++i)
                {
                    if (m_GameOddsTexts[gameOddsLst[i].type] != null)
                        m_GameOddsTexts[gameOddsLst[i].type].text = gameOddsLst[i].odds.ToString();

                    if (m_GameOddsTextsV[gameOddsLst[i].type] != null)
                        m_GameOddsTextsV[gameOddsLst[i].type].text = m_GameOddsTexts[gameOddsLst[i].type].text;
                }
            }
            catch
            {
                if(m_GameOddsTexts != null)
                    for(int i = 0; i < m_GameOddsTexts.Length; ++i)
                    {
                        if (m_GameOddsTexts[i] != null)
                            m_GameOddsTexts[i].text = "-1";
                    }

                if (m_GameOddsTextsV != null)
                    for(int i = 0; i < m_GameOddsTextsV.Length; ++i)
                    {
                        if (m_GameOddsTextsV[i] != null)
                            m_GameOddsTextsV[i].text = "-1";
                    }
            }
        }

        internal void SetTotalBetForGame(long totalBet)
        {
            if (m_GameTotalBetText)
                m_GameTotalBetText.text = MoneyConvert.GetThousandsSeparator(totalBet);

            if (m_GameTotalBetTextV)
                m_GameTotalBetTextV.text = MoneyConvert.GetThousandsSeparator(totalBet);
        }

        /// <summary>
        /// Sets the total win at once, without animation.
        /// </summary>
        internal void SetTotalWInForGame(long totalWin)
        {
            if (m_GameTotalWinText)
                m_GameTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);

            if (m_GameTotalWinTextV)
                m_GameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);
        }

        internal void SetTotalWinForGameWithAni(double fAddCount, float delayTime = 0f, bool must = false)
        {
            // The incoming double is converted once and used as the target for both tweens.
            long addCount = UIGame19Config.FloatToLong(fAddCount);
            if (m_GameTotalWinText)
            {
                long lastCount = 0;
                // The start value is read back from the label with commas removed, so "1,250"
                // starts at 1250 and unparsable text starts at 0. The vertical tween reuses this
                // same start value.
                long.TryParse(m_GameTotalWinText.text.Replace(",", string.Empty), out lastCount);
                Tweener tween = null;
                // On completion the target is written with thousands separators and the tween
                // removes itself from the list. SetDelay postpones the start by delayTime.
                tween = UIGame19Config.DoTextJump(m_GameTotalWinText, lastCount, addCount, false).OnComplete(() => { m_GameTotalWinText.text = MoneyConvert.GetThousandsSeparator(addCount); _tweenerLst.Remove(tween); }).SetDelay(delayTime);
                _tweenerLst.Add(tween);
                // The vertical tween runs only when the horizontal label exists.
                if (m_GameTotalWinTextV)
                {
                    Tweener tweenV = null;
                    tweenV = UIGame19Config.DoTextJump(m_GameTotalWinTextV, lastCount, addCount, false).OnComplete(() => { m_GameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(addCount); _tweenerLst.Remove(tweenV); }).SetDelay(delayTime);
                    _tweenerLst.Add(tweenV);
                }
            }
        }

        internal void SetFreeGameTime(int curTimes, int totalTimes)
        {

        }

        internal void SetFreeGameAllowTimes(int times)
        {

        }

        internal void SetFreeGameEnvelopeTimes(int times)
        {

        }

        /// <summary>
        /// Counts the label up from 0 to the total, then plays a 1.5 scale tween, and finally
        /// resets the scale to one and drops both tweens from the list. The vertical label repeats
        /// the same sequence independently.
        /// </summary>
        internal void SetFreeGameTotalWin(long fTotalWin)
        {
            if(m_FreeGameTotalWinText)
            {
                Tweener tweenerAdd = null, tweenerScal = null;
                long totalWin = fTotalWin;
                tweenerAdd = UIGame19Config.DoTextJumpWillWin(m_FreeGameTotalWinText, 0, totalWin).OnComplete(() =>
                 {
                     m_FreeGameTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);
                     tweenerScal = UIGame19Config.DoTextScealChangeWillWin(m_FreeGameTotalWinText, 1.5f).OnComplete(() =>
                     {
                         if (_tweenerLst.Contains(tweenerAdd)) _tweenerLst.Remove(tweenerAdd);
                         if (_tweenerLst.Contains(tweenerScal)) _tweenerLst.Remove(tweenerScal);
                         m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                     });
                 });
                // tweenerScal is still null when it is added here, because it is only created in
                // the count tween's completion callback. StopTween skips that null entry.
                _tweenerLst.Add(tweenerAdd); _tweenerLst.Add(tweenerScal);
            }

            if(m_FreeGameTotalWinTextV)
            {
                Tweener tweenerAdd = null, tweenerScal = null;
                long totalWin = fTotalWin;
                tweenerAdd = UIGame19Config.DoTextJumpWillWin(m_FreeGameTotalWinTextV, 0, totalWin).OnComplete(() =>
                {
                    m_FreeGameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);
                    tweenerScal = UIGame19Config.DoTextScealChangeWillWin(m_FreeGameTotalWinTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweenerAdd)) _tweenerLst.Remove(tweenerAdd);
                        if (_tweenerLst.Contains(tweenerScal)) _tweenerLst.Remove(tweenerScal);
                        m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweenerAdd); _tweenerLst.Add(tweenerScal);
            }
        }

        internal void SetOneBet(float oneBet, long lineCount)
        {
            if (m_GameOneBetText)
                m_GameOneBetText.text = oneBet.ToString();

            if (m_GameOneBetTextV)
                m_GameOneBetTextV.text = oneBet.ToString();
        }

        /// <summary>
        /// The mask width follows the text: 10 plus the preferred width, so a preferred width of
        /// 240 gives 250. The height delta is set to 0.
        /// </summary>
        internal void SetSpecialText(string showContent)
        {
            if(m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = showContent;
                if(m_SpecialTextMask != null)
                    m_SpecialTextMask.sizeDelta = new Vector2(10f + m_SpecialTextForShowWin.preferredWidth,0f);
            }

            if(m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = showContent;
                if (m_SpecialTextMaskV != null)
                    m_SpecialTextMaskV.sizeDelta = new Vector2(10f + m_SpecialTextForShowWinV.preferredWidth,0f);
            }
        }
    }
}
