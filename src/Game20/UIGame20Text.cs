/*
 * Keeps the game screen's text labels in step across a landscape and a portrait layout, writing
 * every value to both copies and skipping any label left unassigned. Animated updates are DOTween
 * tweeners collected in _tweenerLst; they remove themselves on completion, and StopTween kills
 * whatever is still listed. SetTotalWinForGameWithAni counts the total win up from the value
 * currently shown, while SetFreeGameTotalWin counts up from zero and then runs a scale pulse
 * before setting the label's scale back to one. SetSpecialText also resizes a mask to fit its
 * text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SD's text for game ui.
/// </summary>
namespace Game20
{
    internal sealed class UIGame20Text : MonoBehaviour
    {
        #region Horizontal
        /// <summary>
        /// SetSpecialText resizes the mask of this landscape label to the width of its text.
        /// </summary>
        [UnityEngine.SerializeField]
        private Text m_SpecialTextForShowWin;
        [UnityEngine.SerializeField]
        private RectTransform m_SpecialTextMask;

        #endregion

        #region Vertical
        [UnityEngine.SerializeField]
        private Text m_SpecialTextForShowWinV;
        [UnityEngine.SerializeField]
        private RectTransform m_SpecialTextMaskV;
        #endregion

        [Header("Universal")]
        // score config
        [UnityEngine.SerializeField]
        private Text m_GameUniqueIdText;
        [UnityEngine.SerializeField]
        private Text m_GameRoomIDText;
        [UnityEngine.SerializeField]
        private Text m_GameTotalBetText;
        [UnityEngine.SerializeField]
        private Text m_GameTotalWinText;
        [UnityEngine.SerializeField]
        private Text m_GameOneBetText;
        /// <summary>
        /// Indexed directly by the type of each odds unit, so it needs one entry for every type
        /// value that arrives.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("It must be same with enWinSuperDragonDeluxeType")]
        private Text[] m_GameOddsTexts;

        #region Vertical
        // score config
        [UnityEngine.Space(5)]
        [UnityEngine.SerializeField]
        private Text m_GameUniqueIdTextV;
        [UnityEngine.SerializeField]
        private Text m_GameRoomIDTextV;
        [UnityEngine.SerializeField]
        private Text m_GameTotalBetTextV;
        [UnityEngine.SerializeField]
        private Text m_GameTotalWinTextV;
        [UnityEngine.SerializeField]
        private Text m_GameOneBetTextV;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("It must be same with enWinSuperDragonDeluxeType")]
        private Text[] m_GameOddsTextsV;
        #endregion

        [Header("Free Game")]
        [UnityEngine.Space(10)]
        [UnityEngine.SerializeField]
        private Text m_FreeGameTotalWinText;

        #region Vertical
        [UnityEngine.Space(5)]
        [UnityEngine.SerializeField]
        private Text m_FreeGameTotalWinTextV;
        #endregion


        /// <summary>
        /// Holds tweeners started by this component that may still be running; completion callbacks
        /// remove their own entries, and StopTween kills and empties the rest.
        /// </summary>
        private System.Collections.Generic.List<DG.Tweening.Tweener> _tweenerLst = new System.Collections.Generic.List<DG.Tweening.Tweener>();

        /// <summary>
        /// Kill is called without completing, so each label keeps whatever value its count-up had
        /// reached and no final text is written.
        /// </summary>
        internal void StopTween()
        {
            for (int i = 0; i < _tweenerLst.Count ; i++)
            {
                // Entries can be null, because SetFreeGameTotalWin adds its scale tweener before
                // that tweener exists.
                if (_tweenerLst[i] != null)
                {
                    DG.Tweening.TweenExtensions.Kill(_tweenerLst[i]);
                }
            }
            _tweenerLst.Clear();
        }

        internal void SetRoomUniqueIDForGame(string id)
        {
            // Uses Unity's object truth test, which is false for a label that is unassigned or
            // destroyed.
            if (m_GameUniqueIdText)
            {
                m_GameUniqueIdText.text = id;
            }
            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = id;
            }
        }

        /// <summary>
        /// The portrait label shows the same text as the landscape label.
        /// </summary>
        internal void SetRoomIDForGame(string roomId)
        {
            if (m_GameRoomIDText != null)
            {
                m_GameRoomIDText.text = roomId;
            }
            if (m_GameRoomIDTextV != null)
            {
                m_GameRoomIDTextV.text = roomId;
            }
        }

        internal void SetLineCount(int lineCount)
        {
        }

        /// <summary>
        /// Any exception in the loop, such as a null list or a type outside the label arrays, sets
        /// every odds label in both layouts to "-1", including ones already filled.
        /// </summary>
        internal void SetOddsShow(SuperDragonDeluxeProto.GameOddsUnit[] gameOddsLst)
        {
            try
            {
                for (int i = 0; i < gameOddsLst.Length; i++)
                {
                    if (m_GameOddsTexts[gameOddsLst[i].type] != null)
                    {
                        m_GameOddsTexts[gameOddsLst[i].type].text = gameOddsLst[i].odds.ToString();
                    }
                    if (m_GameOddsTextsV[gameOddsLst[i].type] != null)
                    {
                        // The portrait label copies the landscape label's text at the same index,
                        // so both show the same odds string.
                        m_GameOddsTextsV[gameOddsLst[i].type].text = m_GameOddsTexts[gameOddsLst[i].type].text;
                    }
                }

            }
            catch
            {
                if (m_GameOddsTexts != null)
                {
                    for (int i = 0; i < m_GameOddsTexts.Length; i++)
                    {
                        if (m_GameOddsTexts[i] != null)
                        {
                            m_GameOddsTexts[i].text = "-1";
                        }
                    }
                }
                
                if (m_GameOddsTextsV != null)
                {
                    for (int i = 0; i < m_GameOddsTextsV.Length; i++)
                    {
                        if (m_GameOddsTextsV[i] != null)
                        {
                            m_GameOddsTextsV[i].text = "-1";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats the amount with thousands separators for both labels.
        /// </summary>
        internal void SetTotalBetForGame(long totalBet)
        {
            if (m_GameTotalBetText != null)
            {
                m_GameTotalBetText.text = MoneyConvert.GetThousandsSeparator(totalBet);
            }
            if (m_GameTotalBetTextV != null)
            {
                m_GameTotalBetTextV.text = MoneyConvert.GetThousandsSeparator(totalBet);
            }
        }

        internal void SetTotalWInForGame(long totalWin)
        {
            if (m_GameTotalWinText != null)
            {
                m_GameTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);
            }
            if (m_GameTotalWinTextV != null)
            {
                m_GameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);
            }
        }

        /// <summary>
        /// Set total win.
        /// </summary>
        internal void SetTotalWinForGameWithAni(double fAddCount, float delayTime = 0, bool must = false)
        {
            // UIGame20Config.FloatToLong turns the target into a whole number before it is
            // animated.
            long addCount = UIGame20Config.FloatToLong(fAddCount);

            // change money
            if (m_GameTotalWinText != null)
            {
                long iCurShowCount = 0;
                // The start value is read back from the shown text with commas removed, e.g.
                // "12,500" starts at 12500; text that cannot be read starts at 0.
                long.TryParse(m_GameTotalWinText.text.Replace(",", string.Empty), out iCurShowCount);

                // Declared before assignment so the completion callback can remove this same
                // tweener from the list.
                Tweener t1 = null;
                t1 = UIGame20Config.DoTextJump(m_GameTotalWinText, iCurShowCount, addCount, false).OnComplete(() =>
                {
                    // The formatted final value is written at the end, whatever the jump animation
                    // showed last.
                    m_GameTotalWinText.text = MoneyConvert.GetThousandsSeparator(addCount);
                    _tweenerLst.Remove(t1);
                }).SetDelay(delayTime);
                _tweenerLst.Add(t1);

                // The portrait label starts from the landscape label's value, so both run the same
                // range. The portrait part is reached only when the landscape label is assigned,
                // and runs only when the portrait label is assigned as well.
                if (m_GameTotalWinTextV != null)
                {
                    Tweener t2 = null;
                    t2 = UIGame20Config.DoTextJump(m_GameTotalWinTextV, iCurShowCount, addCount, false).OnComplete(() =>
                    {
                        m_GameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(addCount);
                        _tweenerLst.Remove(t2);
                    }).SetDelay(delayTime);
                    _tweenerLst.Add(t2);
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
        /// The count-up always runs from 0 to fTotalWin, not from the value currently shown.
        /// </summary>
        internal void SetFreeGameTotalWin(long fTotalWin)
        {
            // change money
            if (m_FreeGameTotalWinText != null)
            {
                // Each layout runs its own pair of tweens with the same values.
                Tweener t1 = null;
                Tweener t2 = null;
                long totalWin = fTotalWin;
                t1 = UIGame20Config.DoTextJumpWillWin(m_FreeGameTotalWinText, 0, totalWin).OnComplete(
                                                () =>
                                                {
                                                    m_FreeGameTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);

                                                    // The pulse tween is created inside the count-up's
                                                    // completion, so it only starts once the count-up
                                                    // has ended.
                                                    t2 = UIGame20Config.DoTextScealChangeWillWin(m_FreeGameTotalWinText, 1.5f).OnComplete(
                                                     () =>
                                                     {
                                                         // Both entries are removed only after the pulse
                                                         // ends, so until then StopTween can still reach the
                                                         // count-up.
                                                         if (_tweenerLst.Contains(t1))
                                                         {
                                                             _tweenerLst.Remove(t1);
                                                         }
                                                         if (_tweenerLst.Contains(t2))
                                                         {
                                                             _tweenerLst.Remove(t2);
                                                         }

                                                         // The scale is set back to one when the pulse ends.
                                                         m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                                                     });
                                                });

                _tweenerLst.Add(t1);
                // t2 is still null at this point, so the list receives a null entry rather than
                // the pulse tweener.
                _tweenerLst.Add(t2);
            }


            // change money
            if (m_FreeGameTotalWinTextV != null)
            {
                Tweener t1 = null;
                Tweener t2 = null;
                long totalWin = fTotalWin;
                t1 = UIGame20Config.DoTextJumpWillWin(m_FreeGameTotalWinTextV, 0, totalWin).OnComplete(
                                                () =>
                                                {
                                                    m_FreeGameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);

                                                    t2 = UIGame20Config.DoTextScealChangeWillWin(m_FreeGameTotalWinTextV, 1.5f).OnComplete(
                                                     () =>
                                                     {
                                                         if (_tweenerLst.Contains(t1))
                                                         {
                                                             _tweenerLst.Remove(t1);
                                                         }
                                                         if (_tweenerLst.Contains(t2))
                                                         {
                                                             _tweenerLst.Remove(t2);
                                                         }

                                                         m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                                                     });
                                                });

                _tweenerLst.Add(t1);
                _tweenerLst.Add(t2);
            }
        }

        #region Bet

        /// <summary>
        /// The float's default string form is shown, e.g. 0.5 shows as 0.5.
        /// </summary>
        internal void SetOneBet(float oneBet, long lineCount)
        {
            if (m_GameOneBetText != null)
            {
                m_GameOneBetText.text = oneBet.ToString();
            }
            if (m_GameOneBetTextV != null)
            {
                m_GameOneBetTextV.text = oneBet.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Both texts are set first, then each mask is widened to the text's preferred width plus
        /// 10, e.g. a width of 240 gives 250; a y of 0 in sizeDelta keeps the height equal to the
        /// anchored area.
        /// </summary>
        internal void SetSpecialText(string showContent)
        {
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = showContent;

                if (m_SpecialTextMask != null)
                {
                    m_SpecialTextMask.sizeDelta = new Vector2(10f + m_SpecialTextForShowWin.preferredWidth, 0);
                }
            }

            if (m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = showContent;


                if (m_SpecialTextMaskV != null)
                {
                    m_SpecialTextMaskV.sizeDelta = new Vector2(10f + m_SpecialTextForShowWinV.preferredWidth, 0);
                }
            }

        }
    }
}
