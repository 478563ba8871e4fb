/*
 * Writes a slot game's on-screen text in two parallel layouts: each plain field has a V-suffixed
 * twin, and most setters write the same value to both, skipping unassigned references. The text
 * covers the four jackpot tier values, bets, wins, room and player IDs, free game counters and a
 * masked special message. Animated setters start count-up tweens through UIGame17NewConfig and
 * record them in one shared list; StopTween kills and clears that list, and completion callbacks
 * remove their own entries. Start values are read back by parsing a label's current text with
 * commas removed, so the shown text is the only record of the displayed number.
 */
using DG.Tweening;
using Game17;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    internal sealed class UIGame17NewText : MonoBehaviour
    {
        /// <summary>
        /// The special message label and the RectTransform whose width SetSpecialText fits to the
        /// text's preferred width; the V pair does the same for the second layout.
        /// </summary>
        [SerializeField] private Text m_SpecialTextForShowWin;
        [SerializeField] private RectTransform m_SpecialTextMask;
        [SerializeField] private Text m_SpecialTextForShowWinV;
        [SerializeField] private RectTransform m_SpecialTextMaskV;

        [Header("Universal")]
        [SerializeField] private Text m_GameGrandImageText;
        [SerializeField] private Text m_GameMajorImageText;
        [SerializeField] private Text m_GameMinorImageText;
        [SerializeField] private Text m_GameMiniImageText;
        [SerializeField] private Text m_GameUniqueIdText;
        [SerializeField] private Text m_GameRoomIDText;
        [SerializeField] private Text m_GameTotalBetText;
        [SerializeField] private Text m_GameTotalWinText;
        [SerializeField] private Text m_GameOneBetText;

        [Space(5.0f)]
        [SerializeField] private Text m_GameGrandImageTextV;
        [SerializeField] private Text m_GameMajorImageTextV;
        [SerializeField] private Text m_GameMinorImageTextV;
        [SerializeField] private Text m_GameMiniImageTextV;
        [SerializeField] private Text m_GameUniqueIdTextV;
        [SerializeField] private Text m_GameRoomIDTextV;
        [SerializeField] private Text m_GameTotalBetTextV;
        [SerializeField] private Text m_GameTotalWinTextV;
        [SerializeField] private Text m_GameOneBetTextV;

        [Header("Main Game")]
        [Space(10.0f)]
        [SerializeField] private Text m_LineCountText;

        [Space(5.0f)]
        [SerializeField] private Text m_LineCountTextV;

        [Header("Free Game")]
        [Space(10.0f)]
        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeText;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameFreeGameEnvelopeTimes;
        [SerializeField] private Text m_FreeGameTimesTextH;
        [SerializeField] private Text m_FreeGameTotalWinText;

        [Space(5.0f)]
        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeTextV;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameFreeGameEnvelopeTimesV;
        [SerializeField] private Text m_FreeGameTimesTextV;
        [SerializeField] private Text m_FreeGameTotalWinTextV;
        
        [Header("Jackpot")]
        [Space(10.0f)]
        [SerializeField] private Text m_JackpotGrandImageText;
        [SerializeField] private Text m_JackpotMajorImageText;
        [SerializeField] private Text m_JackpotMinorImageText;
        [SerializeField] private Text m_JackpotMiniImageText;
        [SerializeField] private Text m_JackpotUniqueIdText;
        [SerializeField] private Text m_JackpotTotalBetText;
        [SerializeField] private Text m_JackpotTotalWinText;
        [SerializeField] private Text m_JackpotWinValueText;
        
        [Space(5.0f)]
        [SerializeField] private Text m_JackpotGrandImageTextV;
        [SerializeField] private Text m_JackpotMajorImageTextV;
        [SerializeField] private Text m_JackpotMinorImageTextV;
        [SerializeField] private Text m_JackpotMiniImageTextV;
        [SerializeField] private Text m_JackpotUniqueIdTextV;
        [SerializeField] private Text m_JackpotTotalBetTextV;
        [SerializeField] private Text m_JackpotTotalWinTextV;
        [SerializeField] private Text m_JackpotWinValueTextV;

        /// <summary>
        /// Tweens started by this component, kept so StopTween can kill them together. Entries can
        /// be null, for example when DoFourBigGoldTextJump gets an unassigned label, which is why
        /// StopTween checks each entry.
        /// </summary>
        private List<Tweener> _tweenerLst = new List<Tweener>();

        /// <summary>
        /// DOTween's Kill() without the complete flag does not run OnComplete callbacks. Labels are
        /// therefore left at whatever intermediate number they reached, and a later animated call
        /// parses that number as its start value.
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
            // Cleared after the loop, so each callback that later finds its tween missing simply
            // skips the Remove.
            _tweenerLst.Clear();
        }

        /// <summary>
        /// The game panel's four tier values. Without animation, each label is set at once to the
        /// value with thousands separators. With animation, each label counts from the number it
        /// currently shows to the new value; for example, "1,200" with grandVal 1500 tweens from
        /// 1200 to 1500.
        /// </summary>
        internal void SetFourBigGoldJustValueForGame(long grandVal, long majorVal, long minorVal, long miniVal, bool isNeedAni = false)
        {
            if (isNeedAni == false)
            {
                if (m_GameGrandImageText)
                    m_GameGrandImageText.text = MoneyConvert.GetThousandsSeparator(grandVal);

                if (m_GameMajorImageText)
                    m_GameMajorImageText.text = MoneyConvert.GetThousandsSeparator(majorVal);

                if (m_GameMinorImageText)
                    m_GameMinorImageText.text = MoneyConvert.GetThousandsSeparator(minorVal);

                if (m_GameMiniImageText)
                    m_GameMiniImageText.text = MoneyConvert.GetThousandsSeparator(miniVal);

                
                if (m_GameGrandImageTextV)
                    m_GameGrandImageTextV.text = MoneyConvert.GetThousandsSeparator(grandVal);

                if (m_GameMajorImageTextV)
                    m_GameMajorImageTextV.text = MoneyConvert.GetThousandsSeparator(majorVal);

                if (m_GameMinorImageTextV)
                    m_GameMinorImageTextV.text = MoneyConvert.GetThousandsSeparator(minorVal);

                if (m_GameMiniImageTextV)
                    m_GameMiniImageTextV.text = MoneyConvert.GetThousandsSeparator(miniVal);
            }
            else
            {
                // The result is added even when it is null because the label is unassigned;
                // StopTween tolerates these entries.
                _tweenerLst.Add(DoFourBigGoldTextJump(m_GameGrandImageText, grandVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_GameMajorImageText, majorVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_GameMinorImageText, minorVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_GameMiniImageText, miniVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_GameGrandImageTextV, grandVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_GameMajorImageTextV, majorVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_GameMinorImageTextV, minorVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_GameMiniImageTextV, miniVal));
            }
        }

        /// <summary>
        /// The same as SetFourBigGoldJustValueForGame, but for the jackpot panel's eight tier
        /// labels, with the branches in the opposite order.
        /// </summary>
        internal void SetFourBigGoldJustValueForJackpot(long grandVal, long majorVal, long minorVal, long miniVal, bool isNeedAni = false)
        {
            if (isNeedAni)
            {
                _tweenerLst.Add(DoFourBigGoldTextJump(m_JackpotGrandImageText, grandVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_JackpotMajorImageText, majorVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_JackpotMinorImageText, minorVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_JackpotMiniImageText, miniVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_JackpotGrandImageTextV, grandVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_JackpotMajorImageTextV, majorVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_JackpotMinorImageTextV, minorVal));
                _tweenerLst.Add(DoFourBigGoldTextJump(m_JackpotMiniImageTextV, miniVal));
            }
            else
            {
                if (m_JackpotGrandImageText)
                    m_JackpotGrandImageText.text = MoneyConvert.GetThousandsSeparator(grandVal);

                if (m_JackpotMajorImageText)
                    m_JackpotMajorImageText.text = MoneyConvert.GetThousandsSeparator(majorVal);

                if (m_JackpotMinorImageText)
                    m_JackpotMinorImageText.text = MoneyConvert.GetThousandsSeparator(minorVal);

                if (m_JackpotMiniImageText)
                    m_JackpotMiniImageText.text = MoneyConvert.GetThousandsSeparator(miniVal);

                
                if (m_JackpotGrandImageTextV)
                    m_JackpotGrandImageTextV.text = MoneyConvert.GetThousandsSeparator(grandVal);

                if (m_JackpotMajorImageTextV)
                    m_JackpotMajorImageTextV.text = MoneyConvert.GetThousandsSeparator(majorVal);

                if (m_JackpotMinorImageTextV)
                    m_JackpotMinorImageTextV.text = MoneyConvert.GetThousandsSeparator(minorVal);

                if (m_JackpotMiniImageTextV)
                    m_JackpotMiniImageTextV.text = MoneyConvert.GetThousandsSeparator(miniVal);
            }
        }

        /// <summary>
        /// Starts a count-up on one tier label from its shown number to endValue. It returns null,
        /// and starts nothing, when the label is unassigned.
        /// </summary>
        private Tweener DoFourBigGoldTextJump(Text target, long endValue)
        {
            if (target == null)
                return null;

            long targetVal = 0;
            // Commas are stripped so that "12,345" parses as 12345. The TryParse result is
            // ignored: for text that is not a whole number, targetVal becomes 0 and the jump
            // starts from zero.
            Int64.TryParse(target.text.Replace(",", string.Empty), out targetVal);

            return UIGame17NewConfig.DoTextJump(target, targetVal, endValue, false);
        }

        /// <summary>
        /// The player ID is shown with a "P:" prefix in both layouts, for example "P:" followed by
        /// the id.
        /// </summary>
        internal void SetRoomUniqueIDForGame(string id)
        {
            if (m_GameUniqueIdText)
            {
                m_GameUniqueIdText.text = "P:" + id;
            }

            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// The room label is the localized room-ID prefix, a space, then the ID, in both layouts.
        /// </summary>
        internal void SetRoomIDForGame(string roomId)
        {
            // The localized prefix is looked up separately for each label, so both layouts read
            // the same text in the current language.
            if (m_GameRoomIDText != null)
                m_GameRoomIDText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TEXT_ROOMID) + " " + roomId;

            if (m_GameRoomIDTextV != null)
                m_GameRoomIDTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TEXT_ROOMID) + " " + roomId;
        }

        /// <summary>
        /// The jackpot panel's copy of SetRoomUniqueIDForGame, using the same "P:" prefix.
        /// </summary>
        internal void SetRoomUniqueIDForJackpot(string id)
        {
            if (m_JackpotUniqueIdText)
            {
                m_JackpotUniqueIdText.text = "P:" + id;
            }
            if (m_JackpotUniqueIdTextV)
            {
                m_JackpotUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// The count is written with int.ToString, with no separators.
        /// </summary>
        internal void SetLineCount(int lineCount)
        {
            if (m_LineCountText != null)
                m_LineCountText.text = lineCount.ToString();
            if (m_LineCountTextV != null)
                m_LineCountTextV.text = lineCount.ToString();
        }

        /// <summary>
        /// Sets the game panel's total bet with thousands separators, for example 12000 becomes
        /// "12,000" in the separator style MoneyConvert uses.
        /// </summary>
        internal void SetTotalBetForGame(long totalBet)
        {
            if (m_GameTotalBetText != null)
                m_GameTotalBetText.text = MoneyConvert.GetThousandsSeparator(totalBet);

            if (m_GameTotalBetTextV != null)
                m_GameTotalBetTextV.text = MoneyConvert.GetThousandsSeparator(totalBet);
        }

        /// <summary>
        /// The jackpot panel's counterpart of SetTotalBetForGame.
        /// </summary>
        internal void SetTotalBetForJackpot(long totalBet)
        {
            if (m_JackpotTotalBetText != null)
                m_JackpotTotalBetText.text = MoneyConvert.GetThousandsSeparator(totalBet);

            if (m_JackpotTotalBetTextV != null)
                m_JackpotTotalBetTextV.text = MoneyConvert.GetThousandsSeparator(totalBet);
        }

        /// <summary>
        /// Sets both game total-win labels at once. Tweens already in the list are left running.
        /// </summary>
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
        /// Counts both game total-win labels up to addCount, which is the final shown total and not
        /// an amount added to it. In the common game state, unless must is true, the count starts
        /// from 0. Otherwise it continues from the number shown: with "300" shown and addCount 500,
        /// it runs 300 to 500 in other states, and 0 to 500 in the common game. delayTime postpones
        /// the start of both tweens.
        /// </summary>
        internal void SetTotalWinForGameWithAni(double fAddCount, float delayTime = 0, bool must = false)
        {
            // The double is converted to the whole number used for display by
            // UIGame17NewConfig.FloatToLong.
            long addCount = UIGame17NewConfig.FloatToLong(fAddCount);
            if (m_GameTotalWinText != null)
            {
                long original = 0;
                // The start value comes only from the horizontal label and is reused for the V
                // label, so both layouts count over the same range.
                Int64.TryParse(m_GameTotalWinText.text.Replace(",", string.Empty), out original);
                if (UIGame17NewRoot.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame && !must)
                    original = 0;

                // Declared before assignment so the completion lambda can capture the variable and
                // remove its own tween from the list.
                Tweener tween1 = null;
                tween1 = UIGame17NewConfig.DoTextJump(m_GameTotalWinText, original, addCount).OnComplete(() =>
                {
                    // The final text is written exactly, whatever rounding the tween showed on its
                    // last frame.
                    m_GameTotalWinText.text = MoneyConvert.GetThousandsSeparator(addCount);
                    _tweenerLst.Remove(tween1);
                }).SetDelay(delayTime);
                
                _tweenerLst.Add(tween1);
                Tweener tween2 = null;
                // The V tween is started only inside the horizontal label's null check, so it
                // depends on that label being assigned.
                tween2 = UIGame17NewConfig.DoTextJump(m_GameTotalWinTextV, original, addCount).OnComplete(() =>
                {
                    m_GameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(addCount);
                    _tweenerLst.Remove(tween2);
                }).SetDelay(delayTime);
                _tweenerLst.Add(tween2);
            }
        }

        /// <summary>
        /// Sets the jackpot total-win labels immediately, with no tween.
        /// </summary>
        internal void SetTotalWInForJackpot(long totalWin)
        {
            if (m_JackpotTotalWinText != null)
            {
                m_JackpotTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);
            }
            if (m_JackpotTotalWinTextV != null)
            {
                m_JackpotTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);
            }
        }

        /// <summary>
        /// Animates the jackpot total-win labels to the converted value. Unlike the game version,
        /// each layout parses its own shown text as the start value, there is no delay or state
        /// check, and true is passed to DoTextJump.
        /// </summary>
        internal void SetTotalWinForJackpotWithAni(double faddCount)
        {
            if (m_JackpotTotalWinText != null)
            {
                long original = 0;
                Int64.TryParse(m_JackpotTotalWinText.text.Replace(",", string.Empty), out original);

                Tweener tween = null;
                long addCount = UIGame17NewConfig.FloatToLong(faddCount);
                tween = UIGame17NewConfig.DoTextJump(m_JackpotTotalWinText, original, addCount, true).OnComplete(() =>
                {
                    m_JackpotTotalWinText.text = MoneyConvert.GetThousandsSeparator(addCount);
                    // The callback removes the tween only if it is still listed.
                    if (_tweenerLst.Contains(tween))
                        _tweenerLst.Remove(tween);
                });

                _tweenerLst.Add(tween);
            }

            if (m_JackpotTotalWinTextV != null)
            {
                long original = 0;
                Int64.TryParse(m_JackpotTotalWinTextV.text.Replace(",", string.Empty), out original);

                Tweener tween = null;
                long addCount = UIGame17NewConfig.FloatToLong(faddCount);
                tween = UIGame17NewConfig.DoTextJump(m_JackpotTotalWinTextV, original, addCount, true).OnComplete(() =>
                {
                    m_JackpotTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(addCount);
                    if (_tweenerLst.Contains(tween))
                        _tweenerLst.Remove(tween);
                });

                _tweenerLst.Add(tween);
            }
        }

        /// <summary>
        /// Shows the jackpot win amount and widens the sibling "image_text_bkg" to the text's
        /// preferred width plus 100, at the text's preferred height; a preferred width of 220 gives
        /// a width of 320.
        /// </summary>
        internal void SetJackpotWinValueText(long winScore)
        {
            if (m_JackpotWinValueText != null)
            {
                m_JackpotWinValueText.text = MoneyConvert.GetThousandsSeparator(winScore);
                try
                {
                    // If the parent has no child with that name, Find returns null and
                    // GetComponent throws. The catch logs the error and leaves the text already
                    // set.
                    m_JackpotWinValueText.transform.parent.Find("image_text_bkg").
                        GetComponent<RectTransform>().sizeDelta = new Vector2(m_JackpotWinValueText.preferredWidth + 100,
                        m_JackpotWinValueText.preferredHeight);
                }
                catch (Exception e)
                {
                    Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }
            }

            if (m_JackpotWinValueTextV != null)
            {
                m_JackpotWinValueTextV.text = MoneyConvert.GetThousandsSeparator(winScore);
                try
                {
                    m_JackpotWinValueTextV.transform.parent.Find("image_text_bkg").
                        GetComponent<RectTransform>().sizeDelta = new Vector2(m_JackpotWinValueTextV.preferredWidth + 100,
                        m_JackpotWinValueTextV.preferredHeight);
                }
                catch (Exception e)
                {
                    Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }
            }
        }

        /// <summary>
        /// For each assigned layout, counts the jackpot win label from 0 to the converted score,
        /// then writes the exact value, then runs a scale effect with 1.5f. When that effect ends,
        /// it restores unit scale and removes both tweens from the list.
        /// </summary>
        internal void SetJackpotWinValueTextWithAni(double fwinScore)
        {
            if (m_JackpotWinValueText != null)
            {
                Tweener tween1 = null;
                Tweener tween2 = null;
                // Each layout block converts the value on its own; both blocks produce the same
                // number.
                var winScore = UIGame17NewConfig.FloatToLong(fwinScore);
                tween1 = UIGame17NewConfig.DoTextJumpWillWin(m_JackpotWinValueText, 0, winScore).OnComplete(() =>
                {
                    m_JackpotWinValueText.text = MoneyConvert.GetThousandsSeparator(winScore);
                    // tween2 is created only when tween1 completes, so the count-up and the scale
                    // effect run one after the other.
                    tween2 = UIGame17NewConfig.DoTextScealChangeWillWin(m_JackpotWinValueText, 1.5f).OnComplete(() => 
                    {
                        if (_tweenerLst.Contains(tween1))
                            _tweenerLst.Remove(tween1);
                        if (_tweenerLst.Contains(tween2))
                            _tweenerLst.Remove(tween2);
                        // Scale is reset to one so the next display starts from normal size,
                        // whatever the scale tween left behind.
                        m_JackpotWinValueText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tween1);
                _tweenerLst.Add(tween2);
            }

            if (m_JackpotWinValueTextV != null)
            {
                Tweener tween1 = null;
                Tweener tween2 = null;
                var winScore = UIGame17NewConfig.FloatToLong(fwinScore);
                tween1 = UIGame17NewConfig.DoTextJumpWillWin(m_JackpotWinValueTextV, 0, winScore).OnComplete(() =>
                {
                    m_JackpotWinValueTextV.text = MoneyConvert.GetThousandsSeparator(winScore);
                    tween2 = UIGame17NewConfig.DoTextScealChangeWillWin(m_JackpotWinValueTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tween1))
                            _tweenerLst.Remove(tween1);
                        if (_tweenerLst.Contains(tween2))
                            _tweenerLst.Remove(tween2);
                        m_JackpotWinValueTextV.transform.localScale = Vector3.one;
                    });
                });

                _tweenerLst.Add(tween1);
                _tweenerLst.Add(tween2);
            }
        }

        /// <summary>
        /// Shows progress as "current/total", for example 3 of 10 as "3/10". Both labels are used
        /// without a null check, so both must be assigned.
        /// </summary>
        internal void SetFreeGameTime(int curTimes, int totalTimes)
        {
            var timeText = curTimes.ToString() + "/" + totalTimes.ToString();
            m_FreeGameTimesTextH.text = timeText;
            m_FreeGameTimesTextV.text = timeText;
        }

        /// <summary>
        /// The label is deactivated when times is 0 or less, but its text is still updated, so it
        /// shows the current count when it is reactivated.
        /// </summary>
        internal void SetFreeGameAllowTimes(int times)
        {
            if (m_FreeGameAllowTimeText)
            {
                m_FreeGameAllowTimeText.gameObject.SetActive(times > 0);
                m_FreeGameAllowTimeText.text = times.ToString();
            }

            if (m_FreeGameAllowTimeTextV)
            {
                m_FreeGameAllowTimeTextV.gameObject.SetActive(times > 0);
                m_FreeGameAllowTimeTextV.text = times.ToString();
            }
        }

        /// <summary>
        /// Hides the counter by scaling it to zero when times is 1 or less, keeping its GameObject
        /// active; 1 hides it and 2 shows "2".
        /// </summary>
        internal void SetFreeGameEnvelopeTimes(int times)
        {
            if (m_FreeGameFreeGameEnvelopeTimes)
            {
                m_FreeGameFreeGameEnvelopeTimes.text = times.ToString();
                if (times <= 1)
                    m_FreeGameFreeGameEnvelopeTimes.transform.localScale = Vector3.zero;
                else
                    m_FreeGameFreeGameEnvelopeTimes.transform.localScale = Vector3.one;
            }

            if (m_FreeGameFreeGameEnvelopeTimesV)
            {
                m_FreeGameFreeGameEnvelopeTimesV.text = times.ToString();
                if (times <= 1)
                    m_FreeGameFreeGameEnvelopeTimesV.transform.localScale = Vector3.zero;
                else
                    m_FreeGameFreeGameEnvelopeTimesV.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Counts both free game total-win labels from 0 to the given total, then writes the exact
        /// value, runs the 1.5f scale effect and restores unit scale, following the same sequence
        /// as SetJackpotWinValueTextWithAni.
        /// </summary>
        internal void SetFreeGameTotalWin(long fTotalWin)
        {
            if (m_FreeGameTotalWinText)
            {
                Tweener tween1 = null;
                Tweener tween2 = null;
                // The value is already a long, so unlike the jackpot version no FloatToLong
                // conversion is needed.
                var totalWin = fTotalWin;
                tween1 = UIGame17NewConfig.DoTextJumpWillWin(m_FreeGameTotalWinText, 0, totalWin).OnComplete(() =>
                {
                    m_FreeGameTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);
                    tween2 = UIGame17NewConfig.DoTextScealChangeWillWin(m_FreeGameTotalWinText, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tween1))
                            _tweenerLst.Remove(tween1);
                        if (_tweenerLst.Contains(tween2))
                            _tweenerLst.Remove(tween2);
                        m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tween1);
                _tweenerLst.Add(tween2);
            }

            if (m_FreeGameTotalWinTextV)
            {
                Tweener tween1 = null;
                Tweener tween2 = null;
                var totalWin = fTotalWin;
                tween1 = UIGame17NewConfig.DoTextJumpWillWin(m_FreeGameTotalWinTextV, 0, totalWin).OnComplete(() =>
                {
                    m_FreeGameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);
                    tween2 = UIGame17NewConfig.DoTextScealChangeWillWin(m_FreeGameTotalWinTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tween1))
                            _tweenerLst.Remove(tween1);
                        if (_tweenerLst.Contains(tween2))
                            _tweenerLst.Remove(tween2);
                        m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tween1);
                _tweenerLst.Add(tween2);
            }
        }

        /// <summary>
        /// Shows the per-line bet with float.ToString, which uses the current culture and adds no
        /// thousands separators, unlike the money fields.
        /// </summary>
        internal void SetOneBet(float oneBet, long lineCount)
        {
            if (m_GameOneBetText)
            {
                m_GameOneBetText.text = oneBet.ToString();
            }
            if (m_GameOneBetTextV)
            {
                m_GameOneBetTextV.text = oneBet.ToString();
            }
        }

        /// <summary>
        /// Sets the special message, then sets the mask's width to the text's preferred width plus
        /// 10; a width of 240 gives 250. A sizeDelta y of 0 makes the mask's height equal the
        /// distance between its vertical anchors.
        /// </summary>
        internal void SetSpecialText(string showContent)
        {
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = showContent;

                if (m_SpecialTextMask != null)
                    m_SpecialTextMask.sizeDelta = new Vector2(10 + m_SpecialTextForShowWin.preferredWidth, 0);
            }

            if (m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = showContent;

                if (m_SpecialTextMaskV != null)
                    m_SpecialTextMaskV.sizeDelta = new Vector2(10 + m_SpecialTextForShowWinV.preferredWidth, 0);
            }
        }
    }
}
