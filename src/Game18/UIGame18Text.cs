/*
 * Writes the game's numeric and text readouts. Most values go to a pair of labels, a plain one and
 * a "V" one, and each label is written only if it is assigned. Money values use MoneyConvert's
 * thousands format. Win amounts can count up through DOTween helpers from UIGame18Config, and
 * those tweens are kept in a list so StopTween can kill any that are still running. The free-game
 * win also plays a scale pulse once its count finishes.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
    /// <summary>
    /// 文本
    /// </summary>
    internal sealed class UIGame18Text : MonoBehaviour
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

        [Space(10)]
        [Header("Free Game")]
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameCurTimesText;

        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameTotalTimesText;

        [SerializeField]
        private Text m_FreeGameTotalWinText;

        [Space(5)]
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameCurTimesTextV;

        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameTotalTimesTextV;

        [SerializeField]
        private Text m_FreeGameTotalWinTextV;

        /// <summary>
        /// Holds tweens that are still running. Each completion callback removes its own entry, and
        /// StopTween kills and clears whatever is left.
        /// </summary>
        private List<Tweener> _tweenerLst = new List<Tweener>();

        /// <summary>
        /// DOTween's Kill() does not run OnComplete by default, so a killed count-up leaves the
        /// label at its intermediate value instead of the final amount. Null entries are skipped.
        /// </summary>
        internal void StopTween()
        {
            for (int i = 0; i < _tweenerLst.Count; i++)
            {
                if (_tweenerLst[i] != null)
                {
                    _tweenerLst[i].Kill();
                }
            }
            _tweenerLst.Clear();
        }

        internal void SetRoomUniqueIDForGame(string id)
        {
            if (m_GameUniqueIdText)
            {
                // The id is shown with a "P:" prefix and no localization.
                m_GameUniqueIdText.text = "P:" + id;
            }
            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = "P:" + id;
            }
        }

        internal void SetRoomIDForGame(string roomId)
        {
            if (m_GameRoomIDText != null)
            {
                // The localized room label and the room id are joined with a single space.
                m_GameRoomIDText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TEXT_ROOMID) + " " + roomId; //语言
            }
            if (m_GameRoomIDTextV != null)
            {
                // Builds the same text as the horizontal label.
                m_GameRoomIDTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TEXT_ROOMID) + " " + roomId; //语言
            }
        }

        internal void SetLineCount(int lineCount)
        {
        }

        /// <summary>
        /// The total bet is formatted by MoneyConvert, the same way as the total win, and is
        /// written straight to both labels with no animation.
        /// </summary>
        internal void SetTotalBetForGame(long totalBet)
        {
            if (m_GameTotalBetText)
            {
                m_GameTotalBetText.text = MoneyConvert.GetThousandsSeparator(totalBet);
            }
            if (m_GameTotalBetTextV)
            {
                // The V label shows the same value as the horizontal one.
                m_GameTotalBetTextV.text = MoneyConvert.GetThousandsSeparator(totalBet);
            }
        }

        internal void SetTotalWInForGame(long totalWin)
        {
            if (m_GameTotalWinText)
            {
                m_GameTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);
            }
            if (m_GameTotalWinTextV)
            {
                m_GameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);
            }
        }

        internal void SetTotalWinForGameWithAni(double fAddCount, float delayTime = 0, bool must = false)
        {
            // The double amount is converted through UIGame18Config.FloatToLong before it is used
            // as the tween target and the final text.
            long addCount = UIGame18Config.FloatToLong(fAddCount);
            if (m_GameTotalWinText)
            {
                long curShowValue = 0;
                // The start value is read back from what the label shows, with the commas removed.
                // For example, "1,250" parses to 1250. Unparseable text leaves it at 0.
                long.TryParse(m_GameTotalWinText.text.Replace(",", string.Empty), out curShowValue);
                // During the common game the count always starts from 0 unless must is true. In
                // other states it continues from the amount already displayed.
                if (UIGame18Root.Instance.CurGameStatus == CashCoveProto.enGameState.enGameState_In_CommonGame && !must)
                {
                    curShowValue = 0;
                }
                Tweener tweenerScropWillWin = null;
                // The variable is declared before it is assigned so that the OnComplete callback
                // can remove this exact tween from the list. The callback also writes the exact
                // formatted total, whatever the last interpolated frame showed.
                tweenerScropWillWin = UIGame18Config.DoTextJump(m_GameTotalWinText, curShowValue, addCount, false).OnComplete(delegate
                {
                    m_GameTotalWinText.text = MoneyConvert.GetThousandsSeparator(addCount);
                    _tweenerLst.Remove(tweenerScropWillWin);
                }).SetDelay(delayTime);
                _tweenerLst.Add(tweenerScropWillWin);
                // The V label is animated only when the plain label exists, and it reuses that
                // label's start value, so both count over the same range.
                if (m_GameTotalWinTextV)
                {
                    Tweener tweenerScropWillWinV = null;
                    tweenerScropWillWinV = UIGame18Config.DoTextJump(m_GameTotalWinTextV, curShowValue, addCount, false).OnComplete(delegate
                    {
                        m_GameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(addCount);
                        _tweenerLst.Remove(tweenerScropWillWinV);
                    }).SetDelay(delayTime);
                    _tweenerLst.Add(tweenerScropWillWinV);
                }
            }
        }

        internal void SetFreeGameTime(int curTimes, int totalTimes)
        {
            if (m_FreeGameCurTimesText)
            {
                m_FreeGameCurTimesText.text = curTimes.ToString();
            }
            if (m_FreeGameCurTimesTextV)
            {
                m_FreeGameCurTimesTextV.text = curTimes.ToString();
            }
            if (m_FreeGameTotalTimesText)
            {
                m_FreeGameTotalTimesText.text = totalTimes.ToString();
            }
            if (m_FreeGameTotalTimesTextV)
            {
                m_FreeGameTotalTimesTextV.text = totalTimes.ToString();
            }
        }

        internal void SetFreeGameTotalWin(long fTotalWin)
        {
            if (m_FreeGameTotalWinText)
            {
                Tweener tweenJump = null;
                Tweener tweenScale = null;
                long totalWin = fTotalWin;
                // The count always starts from 0. The scale pulse to 1.5 is created only inside
                // the count's completion callback, so it runs after the count has finished.
                tweenJump = UIGame18Config.DoTextJumpWillWin(m_FreeGameTotalWinText, 0, totalWin).OnComplete(delegate
                {
                    m_FreeGameTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);
                    tweenScale = UIGame18Config.DoTextScealChangeWillWin(m_FreeGameTotalWinText, 1.5f).OnComplete(delegate
                    {
                        // Both entries are removed after the pulse ends. Contains guards against
                        // entries that were already cleared by StopTween.
                        if (_tweenerLst.Contains(tweenJump))
                        {
                            _tweenerLst.Remove(tweenJump);
                        }
                        if (_tweenerLst.Contains(tweenScale))
                        {
                            _tweenerLst.Remove(tweenScale);
                        } 
                        // The scale is forced back to 1 so that a repeated win does not start from
                        // an enlarged label.
                        m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweenJump);
                _tweenerLst.Add(tweenScale);
            }
            if (m_FreeGameTotalWinTextV)
            {
                Tweener tweenJump = null;
                Tweener tweenScale = null;
                long totalWin = fTotalWin;
                tweenJump = UIGame18Config.DoTextJumpWillWin(m_FreeGameTotalWinTextV, 0, totalWin).OnComplete(delegate
                {
                    m_FreeGameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);
                    tweenScale = UIGame18Config.DoTextScealChangeWillWin(m_FreeGameTotalWinTextV, 1.5f).OnComplete(delegate
                    {
                        if (_tweenerLst.Contains(tweenJump))
                        {
                            _tweenerLst.Remove(tweenJump);
                        }
                        if (_tweenerLst.Contains(tweenScale))
                        {
                            _tweenerLst.Remove(tweenScale);
                        }
                        m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweenJump);
                _tweenerLst.Add(tweenScale);
            }
        }

        internal void SetOneBet(float oneBet, long lineCount)
        {
            if (m_GameOneBetText)
            {
                // Unlike the money fields, the per-line bet is written with float.ToString rather
                // than the thousands formatter.
                m_GameOneBetText.text = oneBet.ToString();
            }
            if (m_GameOneBetTextV)
            {
                m_GameOneBetTextV.text = oneBet.ToString();
            }
        }

        internal void SetSpecialText(string showContent)
        {
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = showContent;
                if (m_SpecialTextMask != null)
                {
                    // Each time the text changes, the mask rect is reset to a fixed 200 by 0 size
                    // delta.
                    m_SpecialTextMask.sizeDelta = new Vector2(200f, 0);
                }
            }
            if (m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = showContent;
                if (m_SpecialTextMaskV != null)
                {
                    m_SpecialTextMaskV.sizeDelta = new Vector2(200f, 0);
                }
            }
        }
    }
}
