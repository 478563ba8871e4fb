/*
 * Pushes game numbers into paired landscape and portrait UI labels, and each setter fills both the
 * landscape field and its portrait twin (the V field), skipping any that is unassigned. Totals and
 * wins are shown with thousands separators, while jackpot pools and free-game counters are plain
 * digits. Animated setters start DOTween number tweens and store them in one shared list, and each
 * tween removes itself when it completes, so StopTween can kill whatever is still running.
 * Animated counters read the number currently shown in a label back out of its text to decide
 * where the count starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// Its only runtime state is the list of running tweens; everything else is a serialized
    /// reference to a label, so each label shows whatever the last setter call wrote.
    /// </summary>
    internal sealed class UIGame17Text : MonoBehaviour
    {
        #region 共有

        // 横屏模式提示界面 特殊显示文本
        [SerializeField] private Text m_SpecialTextForShowWin = null;
        // 横屏模式提示界面 遮罩
        [SerializeField] private RectTransform m_SpecialTextMask = null;
        // 竖屏模式提示界面 特殊显示文本
        [SerializeField] private Text m_SpecialTextForShowWinV = null;
        // 竖屏模式提示界面 遮罩
        [SerializeField] private RectTransform m_SpecialTextMaskV = null;


        #endregion

        #region Universal        
        /// <summary>
        /// Top-bar fields of the game screen: four pool values, ids, bet, win and one-bet labels.
        /// Each landscape field here has a portrait twin with the same name plus V.
        /// </summary>
        [Header("Universal")]
        // =================== 横屏模式 主游戏界面
        [SerializeField] private UIGame17ImageNumberText m_GameGrandImageText = null;
        [SerializeField] private UIGame17ImageNumberText m_GameMajorImageText = null;
        [SerializeField] private UIGame17ImageNumberText m_GameMinorImageText = null;
        [SerializeField] private UIGame17ImageNumberText m_GameMiniImageText = null;
        /// <summary>
        /// SetRoomUniqueIDForGame writes this as "P:" followed by the id.
        /// </summary>
        [SerializeField] private Text m_GameUniqueIdText = null;
        /// <summary>
        /// SetRoomIDForGame writes a localized label, a space and the room id here.
        /// </summary>
        [SerializeField] private Text m_GameRoomIDText = null;
        [SerializeField] private Text m_GameTotalBetText = null;
        /// <summary>
        /// This is the label the animated win counter parses, so its text must stay digits with
        /// optional commas for the count to resume from it.
        /// </summary>
        [SerializeField] private Text m_GameTotalWinText = null;
        /// <summary>
        /// SetOneBet fills this with plain float formatting, without thousands separators.
        /// </summary>
        [SerializeField] private Text m_GameOneBetText = null;
        // ==================== 竖屏模式
        [Space(5)]
        [SerializeField] private UIGame17ImageNumberText m_GameGrandImageTextV = null;
        [SerializeField] private UIGame17ImageNumberText m_GameMajorImageTextV = null;
        [SerializeField] private UIGame17ImageNumberText m_GameMinorImageTextV = null;
        [SerializeField] private UIGame17ImageNumberText m_GameMiniImageTextV = null;
        [SerializeField] private Text m_GameUniqueIdTextV = null;
        [SerializeField] private Text m_GameRoomIDTextV = null;
        [SerializeField] private Text m_GameTotalBetTextV = null;
        [SerializeField] private Text m_GameTotalWinTextV = null;
        [SerializeField] private Text m_GameOneBetTextV = null;

        #endregion

        #region Main Game
        /// <summary>
        /// SetLineCount writes the count here as plain digits.
        /// </summary>
        [Space(10)]
        [Header("Main Game")]
        // 横屏模式
        // 有效线数
        [SerializeField] private Text m_LineCountText = null;
        // 竖屏模式
        // 有效线数
        [Space(5)]
        [SerializeField] private Text m_LineCountTextV = null;

        #endregion

        #region Free Game
        /// <summary>
        /// Free game counters use image-number labels, while the free game total win uses a plain
        /// Text so it can take separators and the scale effect.
        /// </summary>
        [Space(10)]
        [Header("Free Game")]
        // 横屏模式
        // 免费游戏当前次数
        [SerializeField] private UIGame17ImageNumberText m_FreeGameCurTimesText = null;
        // 免费游戏总次数
        [SerializeField] private UIGame17ImageNumberText m_FreeGameTotalTimesText = null;
        // 免费游戏允许游戏次数 
        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeText = null;
        /// <summary>
        /// SetFreeGameEnvelopeTimes hides this label by scaling it to zero when the count is one or
        /// less, without deactivating it.
        /// </summary>
        [SerializeField] private UIGame17ImageNumberText m_FreeGameFreeGameEnvelopeTimes = null;
        // 免费游戏总赢
        [SerializeField] private Text m_FreeGameTotalWinText = null;
        // 竖屏模式
        // 免费游戏当前次数
        [Space(5)]
        [SerializeField] private UIGame17ImageNumberText m_FreeGameCurTimesTextV = null;
        // 免费游戏总次数
        [SerializeField] private UIGame17ImageNumberText m_FreeGameTotalTimesTextV = null;
        // 免费游戏允许游戏次数 
        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeTextV = null;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameFreeGameEnvelopeTimesV = null;
        // 免费游戏总赢
        [SerializeField] private Text m_FreeGameTotalWinTextV = null;

        #endregion

        #region Jackpot        
        /// <summary>
        /// The jackpot screen repeats the top-bar layout. Its win value label also gets a scale
        /// effect and a background resized to fit the text.
        /// </summary>
        [Space(10)]
        [Header("Jackpot")]
        // ================================== 横屏模式 Jackpot界面
        [SerializeField] private UIGame17ImageNumberText m_JackpotGrandImageText = null;
        [SerializeField] private UIGame17ImageNumberText m_JackpotMajorImageText = null;
        [SerializeField] private UIGame17ImageNumberText m_JackpotMinorImageText = null;
        [SerializeField] private UIGame17ImageNumberText m_JackpotMiniImageText = null;
        [SerializeField] private Text m_JackpotUniqueIdText = null;
        [SerializeField] private Text m_JackpotTotalBetText = null;
        [SerializeField] private Text m_JackpotTotalWinText = null;
        /// <summary>
        /// Its parent must have a child named image_text_bkg, which SetJackpotWinValueText resizes
        /// to fit the text.
        /// </summary>
        [SerializeField] private Text m_JackpotWinValueText = null;
        // ================================== 竖屏模式 Jackpot界面        
        [Space(5)]
        [SerializeField] private UIGame17ImageNumberText m_JackpotGrandImageTextV = null;
        [SerializeField] private UIGame17ImageNumberText m_JackpotMajorImageTextV = null;
        [SerializeField] private UIGame17ImageNumberText m_JackpotMinorImageTextV = null;
        [SerializeField] private UIGame17ImageNumberText m_JackpotMiniImageTextV = null;
        [SerializeField] private Text m_JackpotUniqueIdTextV = null;
        [SerializeField] private Text m_JackpotTotalBetTextV = null;
        [SerializeField] private Text m_JackpotTotalWinTextV = null;
        [SerializeField] private Text m_JackpotWinValueTextV = null;

        #endregion

        // 数字动画播放列表
        private System.Collections.Generic.List<Tweener> _tweenerLst = new System.Collections.Generic.List<Tweener>();

        #region 基础

        #region SCRIPT_FUNCTION 动画控制        
        /// <summary>
        /// Kills every recorded number tween and empties the list. Labels keep whatever value they
        /// showed at that moment.
        /// </summary>
        internal void StopTween()
        {
            // Entries can be null, because DoFourBigGoldTextJump returns null for an unassigned
            // label and the caller still adds that result.
            for (int i = 0; i < _tweenerLst.Count; i++)
            {
                if (_tweenerLst[i] != null)
                {
                    // With complete set to false the tween is not finished first, so its
                    // OnComplete does not run. No callback removes items from the list while this
                    // loop walks it, and no label jumps to its final value.
                    _tweenerLst[i].Kill(false);
                }
            }
            // Clearing also drops the null entries and any tween that had already finished.
            _tweenerLst.Clear();
        }
        #endregion

        #region SCRIPT_FUNCTION 4大BonusValue

        /// <summary>
        /// Sets the four pool values (grand, major, minor, mini) on the game screen, either
        /// instantly or by counting up from the numbers the labels show now.
        /// </summary>
        internal void SetFourBigGoldJustValueForGame(long grandVal, long majorVal, long minorVal, long miniVal, bool isNeedAni = false)
        {
            // In the instant path each label gets plain digits with no separators, for example
            // 1500000 becomes "1500000". This is the format DoFourBigGoldTextJump can parse later.
            if (!isNeedAni)
            {
                if (m_GameGrandImageText)
                {
                    m_GameGrandImageText.text = grandVal.ToString();
                }
                if (m_GameMajorImageText)
                {
                    m_GameMajorImageText.text = majorVal.ToString();
                }
                if (m_GameMinorImageText)
                {
                    m_GameMinorImageText.text = minorVal.ToString();
                }
                if (m_GameMiniImageText)
                {
                    m_GameMiniImageText.text = miniVal.ToString();
                }
                if (m_GameGrandImageTextV)
                {
                    m_GameGrandImageTextV.text = grandVal.ToString();
                }
                if (m_GameMajorImageTextV)
                {
                    m_GameMajorImageTextV.text = majorVal.ToString();
                }
                if (m_GameMinorImageTextV)
                {
                    m_GameMinorImageTextV.text = minorVal.ToString();
                }
                if (m_GameMiniImageTextV)
                {
                    m_GameMiniImageTextV.text = miniVal.ToString();
                }
            }
            else 
            {
                // Each tween starts from the digits already in its own label, so landscape and
                // portrait can start from different values and still end on the same one.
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
        /// Same as SetFourBigGoldJustValueForGame, but for the four pool labels on the jackpot
        /// screen.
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
                {
                    m_JackpotGrandImageText.text = grandVal.ToString();
                }
                if (m_JackpotMajorImageText)
                {
                    m_JackpotMajorImageText.text = majorVal.ToString();
                }
                if (m_JackpotMinorImageText)
                {
                    m_JackpotMinorImageText.text = minorVal.ToString();
                }
                if (m_JackpotMiniImageText)
                {
                    m_JackpotMiniImageText.text = miniVal.ToString();
                }
                if (m_JackpotGrandImageTextV)
                {
                    m_JackpotGrandImageTextV.text = grandVal.ToString();
                }
                if (m_JackpotMajorImageTextV)
                {
                    m_JackpotMajorImageTextV.text = majorVal.ToString();
                }
                if (m_JackpotMinorImageTextV)
                {
                    m_JackpotMinorImageTextV.text = minorVal.ToString();
                }
                if (m_JackpotMiniImageTextV)
                {
                    m_JackpotMiniImageTextV.text = miniVal.ToString();
                }
            }
        }

        /// <summary>
        /// Counts a pool label from its current number up or down to endValue over
        /// UIGame17Config._TEXT_JUMP_TIME_DEFALUT_ and returns the tween so the caller can record
        /// it. It returns null when the label is unassigned.
        /// </summary>
        private  Tweener DoFourBigGoldTextJump(UIGame17ImageNumberText target, long endValue)
        {
            if (target == null)
            {
                return null;
            }

            long curValue = 0;
            // A failed parse leaves curValue at 0, so an empty label or one with separators counts
            // from zero.
            long.TryParse(target.text, out curValue);

            Tweener tw = null;
            // The tween runs on a float from the parsed start to endValue, and the setter rewrites
            // the label text on every update.
            tw = DOTween.To(new DG.Tweening.Core.DOSetter<float>
                (    (value) => 
                    {
                        // Flooring keeps the shown value whole, for example 1234.7 shows as
                        // "1234".
                        long curLongValue = (long)(Mathf.Floor(value));
                        target.text = curLongValue.ToString();
                    }), 
                    (float)curValue, 
                    (float)(endValue), 
                    UIGame17Config._TEXT_JUMP_TIME_DEFALUT_)
                .OnComplete
                ( () =>
                    {
                        // tw is assigned before the tween can complete, so the closure sees the
                        // real tween. The Contains check keeps a second removal harmless after
                        // StopTween has cleared the list.
                        if (_tweenerLst.Contains(tw))
                        {
                            _tweenerLst.Remove(tw);
                        }
                    }
                );
            return tw;
        }
        #endregion

        #region SCRIPT_FUNCTION  房间ID

        /// <summary>
        /// Prefixes the id with "P:" on both game screen labels. A null id still gives "P:".
        /// </summary>
        internal void SetRoomUniqueIDForGame(string id)
        {
            if (m_GameUniqueIdText)
            {
                m_GameUniqueIdText.text = "P:"+id;
            }
            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = "P:"+id;
            }
        }

        /// <summary>
        /// The label text comes from LocManager, so it follows the current language each time this
        /// is called.
        /// </summary>
        internal void SetRoomIDForGame(string roomId)
        {
            if (m_GameRoomIDText != null)
            {
                m_GameRoomIDText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TEXT_ROOMID) + " " + roomId;
            }
            if (m_GameRoomIDTextV != null)
            {
                // The portrait text shows the same label and room id as the landscape text.
                m_GameRoomIDTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TEXT_ROOMID) + " " + roomId;
            }
        }

        /// <summary>
        /// Jackpot screen counterpart of SetRoomUniqueIDForGame, with the same "P:" prefix.
        /// </summary>
        internal void SetRoomUniqueIDForJackpot(string id)
        {
            if (m_JackpotUniqueIdText)
            {
                m_JackpotUniqueIdText.text = "P:"+id;
            }
            if (m_JackpotUniqueIdTextV)
            {
                m_JackpotUniqueIdTextV.text = "P:" + id;
            }
        }

        #endregion

        #region SCRIPT_FUNCTION 线数

        /// <summary>
        /// Writes the line count as plain digits to both orientations.
        /// </summary>
        internal void SetLineCount(int lineCount)
        {
            if (m_LineCountText)
            {
                m_LineCountText.text = lineCount.ToString();
            }
            if (m_LineCountTextV)
            {
                m_LineCountTextV.text = lineCount.ToString();
            }

        }

        #endregion

        #region SCRIPT_FUNCTION  投入总额

        /// <summary>
        /// The bet is formatted with thousands separators. The portrait field gets the same
        /// formatted text.
        /// </summary>
        internal void SetTotalBetForGame(long totalBet)
        {
            if (m_GameTotalBetText)
            {
                m_GameTotalBetText.text = MoneyConvert.GetThousandsSeparator(totalBet);
            }
            if (m_GameTotalBetTextV)
            {
                m_GameTotalBetTextV.text = MoneyConvert.GetThousandsSeparator(totalBet);
            }
        }

        /// <summary>
        /// Jackpot screen counterpart of SetTotalBetForGame. For example, 12500 shows as formatted
        /// by MoneyConvert.GetThousandsSeparator.
        /// </summary>
        internal void SetTotalBetForJackpot(long totalBet)
        {
            if (m_JackpotTotalBetText)
            {
                m_JackpotTotalBetText.text = MoneyConvert.GetThousandsSeparator(totalBet);
            }
            if (m_JackpotTotalBetTextV)
            {
                m_JackpotTotalBetTextV.text = MoneyConvert.GetThousandsSeparator(totalBet);
            }
        }

        #endregion

        #region SCRIPT_FUNCTION 赢得分数

        /// <summary>
        /// Sets the win without animation, and overwrites anything a running win tween is showing
        /// until that tween's next update.
        /// </summary>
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

        /// <summary>
        /// Animates the game win label from its shown value (or from zero) to fAddCount after
        /// delayTime seconds. fAddCount is converted to a long by UIGame17Config.FloatToLong first.
        /// </summary>
        internal void SetTotalWinForGameWithAni(double fAddCount, float delayTime = 0.0f, bool must = false)
        {
            long addCount = UIGame17Config.FloatToLong(fAddCount);
            if (m_GameTotalWinText)
            {
                long curValue = 0;
                // Commas are stripped before parsing, so "12,345" resumes from 12345. If parsing
                // fails, the count starts at 0.
                long.TryParse(m_GameTotalWinText.text.Replace(",", string.Empty), out curValue);

                // must set to true keeps the shown value as the start even in the common game
                // state.
                if (UIGame17Root.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame && must == false)
                {
                    // 如果是普通游戏，每次更新卷轴，全部清零。
                    curValue = 0;
                }

                // When the tween completes, the formatted final value is written again, so the
                // label ends exactly on addCount whatever the last interpolated frame showed.
                Tweener t1 = null;
                t1 = UIGame17Config.DoTextJump(m_GameTotalWinText, curValue, addCount, false)
                .OnComplete
                ( () =>
                    {
                        m_GameTotalWinText.text = MoneyConvert.GetThousandsSeparator(addCount);
                        _tweenerLst.Remove(t1);
                    }
                ).SetDelay(delayTime);

                _tweenerLst.Add(t1);

                Tweener t2 = null;
                // The portrait tween reuses curValue from the landscape label, so both
                // orientations count over the same range with the same delay.
                t2 = UIGame17Config.DoTextJump(m_GameTotalWinTextV, curValue, addCount, false)
                .OnComplete
                ( () =>
                    {
                        m_GameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(addCount);
                        _tweenerLst.Remove(t2);
                    }
                ).SetDelay(delayTime); ;

                _tweenerLst.Add(t2);
            }
        }

        /// <summary>
        /// Jackpot screen counterpart of SetTotalWInForGame, also with thousands separators.
        /// </summary>
        internal void SetTotalWInForJackpot(long totalWin)
        {
            if (m_JackpotTotalWinText)
            {
                m_JackpotTotalWinText.text = MoneyConvert.GetThousandsSeparator(totalWin);
            }
            if (m_JackpotTotalWinTextV)
            {
                m_JackpotTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(totalWin);
            }
        }

        /// <summary>
        /// Animates both jackpot win labels to faddCount. Unlike the game version, it has no state
        /// check, and each label resumes from its own parsed text.
        /// </summary>
        internal void SetTotalWinForJackpotWithAni(double faddCount)
        {
            if (m_JackpotTotalWinText)
            {
                long curValue = 0;
                long.TryParse(m_JackpotTotalWinText.text.Replace(",", string.Empty), out curValue);

                Tweener t1 = null;
                // The same FloatToLong conversion is done separately for each orientation, so both
                // end on the same number.
                long addCount = UIGame17Config.FloatToLong(faddCount);
                t1 = UIGame17Config.DoTextJump(m_JackpotTotalWinText, curValue, addCount, true)
                .OnComplete
                ( () =>
                    {
                        m_JackpotTotalWinText.text = MoneyConvert.GetThousandsSeparator(addCount);
                        if (_tweenerLst.Contains(t1))
                        {
                            _tweenerLst.Remove(t1);
                        }
                    }
                );
                _tweenerLst.Add(t1);
            }
            // This is parsed independently of the landscape label, so the two may start from
            // different values.
            if (m_JackpotTotalWinTextV)
            {
                long curValue = 0;
                long.TryParse(m_JackpotTotalWinTextV.text.Replace(",", string.Empty), out curValue);

                Tweener t1 = null;
                long addCount = UIGame17Config.FloatToLong(faddCount);
                t1 = UIGame17Config.DoTextJump(m_JackpotTotalWinTextV, curValue, addCount, true)
                .OnComplete
                ( () =>
                    {
                        m_JackpotTotalWinTextV.text = MoneyConvert.GetThousandsSeparator(addCount);
                        if (_tweenerLst.Contains(t1))
                        {
                            _tweenerLst.Remove(t1);
                        }
                    }
                );
                _tweenerLst.Add(t1);
            }
        }

        #region SCRIPT_FUNCTION WINVALUEUI分数

        /// <summary>
        /// Writes the formatted jackpot win and resizes the sibling image_text_bkg background to
        /// the text's preferred size. The width is 100 wider than the text, so a preferredWidth of
        /// 240 gives a background 340 wide.
        /// </summary>
        internal void SetJackpotWinValueText(long winScore)
        {
            if (m_JackpotWinValueText)
            {
                m_JackpotWinValueText.text = MoneyConvert.GetThousandsSeparator(winScore);
                try
                {
                    // The lookup chain fails if the label has no parent or the parent has no child
                    // named image_text_bkg. The catch logs that failure and leaves the text
                    // already set.
                    m_JackpotWinValueText.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(m_JackpotWinValueText.preferredWidth + 100, m_JackpotWinValueText.preferredHeight);
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("Can't find free game total win text parent. " + ex.Message);
                }
                
            }
            if (m_JackpotWinValueTextV)
            {
                m_JackpotWinValueTextV.text = MoneyConvert.GetThousandsSeparator(winScore);
                try
                {
                    m_JackpotWinValueTextV.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(m_JackpotWinValueTextV.preferredWidth + 100, m_JackpotWinValueTextV.preferredHeight);
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("Can't find free game total win text parent. " + ex.Message);
                }

            }
        }

        /// <summary>
        /// Counts the jackpot win label up from 0 with DoTextJumpWillWin. On completion it writes
        /// the formatted exact value, then plays DoTextScealChangeWillWin with 1.5f.
        /// </summary>
        internal void SetJackpotWinValueTextWithAni(double fwinScore)
        {
            if (m_JackpotWinValueText)
            {
                Tweener t1 = null;
                Tweener t2 = null;
                long winScore = UIGame17Config.FloatToLong(fwinScore);
                t1 = UIGame17Config.DoTextJumpWillWin(m_JackpotWinValueText, 0, winScore)
                    .OnComplete
                ( () =>
                    {
                        m_JackpotWinValueText.text = MoneyConvert.GetThousandsSeparator((winScore));
                        // The scale tween is only created when the count finishes, so t2 is
                        // assigned inside this callback rather than where the method starts the
                        // count.
                        t2 = UIGame17Config.DoTextScealChangeWillWin(m_JackpotWinValueText, 1.5f)
                        .OnComplete
                        ( () =>
                            {
                                if(_tweenerLst.Contains(t1))
                                {
                                    _tweenerLst.Remove(t1);
                                }
                                if(_tweenerLst.Contains(t2))
                                {
                                    _tweenerLst.Remove(t2);
                                }
                                // After the scale effect, the scale is reset to one so the next
                                // win starts from normal size.
                                m_JackpotWinValueText.transform.localScale = Vector3.one;
                            }
                        );
                    }
                );
                _tweenerLst.Add(t1);
                _tweenerLst.Add(t2);
            }
            if (m_JackpotWinValueTextV)
            {
                Tweener t1 = null;
                Tweener t2 = null;
                long winScore = UIGame17Config.FloatToLong(fwinScore);
                t1 = UIGame17Config.DoTextJumpWillWin(m_JackpotWinValueTextV, 0, winScore)
                    .OnComplete
                ( () =>
                    {
                        m_JackpotWinValueTextV.text = MoneyConvert.GetThousandsSeparator((winScore));
                        t2 = UIGame17Config.DoTextScealChangeWillWin(m_JackpotWinValueTextV, 1.5f)
                        .OnComplete
                        ( () =>
                            {
                                if(_tweenerLst.Contains(t1))
                                {
                                    _tweenerLst.Remove(t1);
                                }
                                if(_tweenerLst.Contains(t2))
                                {
                                    _tweenerLst.Remove(t2);
                                }
                                m_JackpotWinValueTextV.transform.localScale = Vector3.one;
                            }
                        );
                    }
                );
                _tweenerLst.Add(t1);
                _tweenerLst.Add(t2);
            }
        }

        #endregion
        #endregion

        #region SCRIPT_FUNCTION 免费游戏

        /// <summary>
        /// Writes the current and total free game counts as plain digits to both orientations. The
        /// two values are not compared.
        /// </summary>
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

        /// <summary>
        /// The label is hidden for zero or negative counts but still gets the text, so it shows the
        /// right number when a later positive count reactivates it.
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
        /// Writes the envelope count and hides it by scale rather than SetActive. For example, 1
        /// gives a zero scale, and 3 shows "3" at normal size.
        /// </summary>
        internal void SetFreeGameEnvelopeTimes(int times)
        {
            if (m_FreeGameFreeGameEnvelopeTimes)
            {
                m_FreeGameFreeGameEnvelopeTimes.text = times.ToString();
                if (times <= 1)
                {
                    m_FreeGameFreeGameEnvelopeTimes.transform.localScale = Vector3.zero;
                }
                else
                {
                    m_FreeGameFreeGameEnvelopeTimes.transform.localScale = Vector3.one;
                }
            }
            if (m_FreeGameFreeGameEnvelopeTimesV)
            {
                m_FreeGameFreeGameEnvelopeTimesV.text = times.ToString();
                if (times <= 1)
                {
                    m_FreeGameFreeGameEnvelopeTimesV.transform.localScale = Vector3.zero;
                }
                else
                {
                    m_FreeGameFreeGameEnvelopeTimesV.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Counts the free game total win from 0 up to fTotalWin, then sets the exact formatted
        /// value and plays the 1.5f scale effect. The scale is reset to one afterwards.
        /// </summary>
        internal void SetFreeGameTotalWin(long fTotalWin)
        {
            if (m_FreeGameTotalWinText)
            {
                Tweener t1 = null;
                Tweener t2 = null;
                long totalWin = fTotalWin;
                // The count always starts at 0, not at the shown text, so each call replays the
                // whole count.
                t1 = UIGame17Config.DoTextJumpWillWin(m_FreeGameTotalWinText, 0, totalWin)
                    .OnComplete
                ( () =>
                    {
                        m_FreeGameTotalWinText.text = MoneyConvert.GetThousandsSeparator((totalWin));
                        t2 = UIGame17Config.DoTextScealChangeWillWin(m_FreeGameTotalWinText, 1.5f)
                        .OnComplete
                        ( () =>
                            {
                                if(_tweenerLst.Contains(t1))
                                {
                                    _tweenerLst.Remove(t1);
                                }
                                if(_tweenerLst.Contains(t2))
                                {
                                    _tweenerLst.Remove(t2);
                                }
                                m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                            }
                        );
                    }
                );
                _tweenerLst.Add(t1);
                _tweenerLst.Add(t2);

            }
            if (m_FreeGameTotalWinTextV)
            {    
                Tweener t1 = null;
                Tweener t2 = null;
                long totalWin = fTotalWin;
                t1 = UIGame17Config.DoTextJumpWillWin(m_FreeGameTotalWinTextV, 0, totalWin)
                    .OnComplete
                ( () =>
                    {
                        m_FreeGameTotalWinTextV.text = MoneyConvert.GetThousandsSeparator((totalWin));
                        t2 = UIGame17Config.DoTextScealChangeWillWin(m_FreeGameTotalWinTextV, 1.5f)
                        .OnComplete
                        ( () =>
                            {
                                if(_tweenerLst.Contains(t1))
                                {
                                    _tweenerLst.Remove(t1);
                                }
                                if(_tweenerLst.Contains(t2))
                                {
                                    _tweenerLst.Remove(t2);
                                }
                                m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                            }
                        );
                    }
                );
                _tweenerLst.Add(t1);
                _tweenerLst.Add(t2);
            }
        }

        #endregion

        #region SCRIPT_FUNCTION 1倍投入金额

        /// <summary>
        /// Shows oneBet with the default float ToString in both orientations. lineCount does not
        /// affect the text.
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

        #endregion

        #region SCRIPT_FUNCTION 横屏提示界面，显示内容更新

        /// <summary>
        /// Sets the prompt text in both orientations and widens each mask to fit it.
        /// </summary>
        internal void SetSpecialText(string showContent)
        {
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = showContent;

                if (m_SpecialTextMask != null)
                {
                    // The mask width is the text's preferred width plus 10, so 300 gives 310. A
                    // height delta of 0 leaves the height to the mask's anchors.
                    m_SpecialTextMask.sizeDelta = new Vector2(10f + m_SpecialTextForShowWin.preferredWidth, 0f);
                }
            }

            if (m_SpecialTextForShowWinV != null)
            {
                // The portrait mask is only touched when its text exists, matching the landscape
                // order of writing the text first so preferredWidth reflects the new content.
                m_SpecialTextForShowWinV.text = showContent;
                if (m_SpecialTextMaskV != null)
                {
                    m_SpecialTextMaskV.sizeDelta = new Vector2(10f + m_SpecialTextForShowWinV.preferredWidth, 0f);
                }
            }
        }

        #endregion
        #endregion
    }
}
