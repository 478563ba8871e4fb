/*
 * Drives a poker game's chip and jackpot display: it writes numbers into Unity UI Text elements,
 * animates counts with DOTween, and flashes labels and row masks. The game layer calls public
 * setters, such as SetChipsInfo for a status snapshot, or a Set/End pair for each win type, where
 * the End call counts the win text down while the credit text counts up and returns how long that
 * takes. Displayed numbers are parsed back from the Text components, so the texts must hold plain
 * numbers, optionally with commas and a "label:" prefix. Tween lists, the five-slot mJappyTween
 * array and the coroutine handles are shared state; Init or StopTweens clears them before the
 * display is reused.
 */
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    #region UIGame6Chips
    /// <summary>
    /// Expects each child of mJackPotRoot to be one jackpot row: a Text label whose first child is
    /// the row's value Text and which has a child named "Mask" holding an Image used as the
    /// highlight.
    /// </summary>
    public class UIGame6Chips : MonoBehaviour
    {
        #region Top Coins Text
        /// <summary>
        /// Shows the localized FUL label followed by a card rank, written by SetTFFulValue.
        /// </summary>
        [Header("上方FUL")]
        [SerializeField]
        Text mTFFULText = null;

        /// <summary>
        /// The localized label is written to this Text, and the number goes to its first child
        /// Text, which is index 1 of GetComponentsInChildren because index 0 is this Text itself.
        /// </summary>
        [Header("上方Credit")]
        [SerializeField]
        Text mTFCrditText = null;

        /// <summary>
        /// Same layout as the credit text: the label is on this Text and the multiplier is on its
        /// first child Text.
        /// </summary>
        [Header("上方Bet")]
        [SerializeField]
        Text mTFBetText = null;
        #endregion

        /***************************** Cash Start *****************************/
        [Header("取消Token 赢得影子Bonus值")]
        [SerializeField]
        Text mBonusShadowText = null;

        /// <summary>
        /// Holds "CASH: n"; the animated path keeps the "CASH" prefix because LetNumberJump splits
        /// on ':'.
        /// </summary>
        [Header("Cash值")]
        [SerializeField]
        Text mCashText = null;
        /***************************** Cash End *****************************/

        /***************************** Bonus Start *****************************/
        [Header("玩家Bonus值")]
        [SerializeField]
        Text mBonusCountText = null;
        /***************************** Bonus End *****************************/

        /***************************** Card Start *****************************/
        [SerializeField]
        Text mCurCardTypeText = null;
        /***************************** Card End *****************************/

        /***************************** JappyPoint Start *****************************/
        [Header("JappyPoint固定TEXT")]
        [SerializeField]
        Text mJappyPointText = null;
        /***************************** JappyPoint End *****************************/

        /***************************** Chips Start *****************************/
        [Header("玩家筹码Count值")]
        [SerializeField]
        Text[] mChipsCountTexts = null;

        /// <summary>
        /// SetChipsPrize writes into mChipsCountTexts in reverse order, and SetChipsCount writes
        /// bet amounts into these texts; ResetColor walks both arrays by the length of
        /// mChipsCountTexts.
        /// </summary>
        [Header("玩家筹码Value值")]
        [SerializeField]
        Text[] mChipsValueTexts = null;
        /***************************** Chips End *****************************/

        /***************************** Japp Start *****************************/
        [Header("Japp玩法的GameObject")]
        [SerializeField]
        GameObject mJackPotRoot = null;

        /// <summary>
        /// One value text per jackpot row, indexed like enJoppyType; SetJappyText writes indices 0
        /// to 9 and also indexes mJackPotRoot children by the same positions.
        /// </summary>
        [SerializeField]
        Text[] mJappyValueTexts = null;

        /// <summary>
        /// Handle of the running JappyBonusAnimation coroutine, kept so StopCor and StopJappyTween
        /// can stop it.
        /// </summary>
        Coroutine mJappyAniCor = null;
        Coroutine mJpTextAniCor = null;

        /***************************** Japp End *****************************/

        /***************************** Count Jump *****************************/
        Coroutine FullAniCor = null;

        /// <summary>
        /// Colour for even-numbered jackpot rows; SetJappyText and SetJappyTextWithAni give odd
        /// rows white.
        /// </summary>
        Color TextColor_Yellow = new Color(1f, 0.8f, 0.2f, 1f);

        /// <summary>
        /// Alpha-flash tweens from ControlTextFlashing; a tween removes itself when it completes,
        /// and StopTweens kills the rest.
        /// </summary>
        List<Tween> mTextFlashingTweenLst = null;

        List<Tween> mImgFlashingTweenLst = null;

        /// <summary>
        /// Number-jump tweens from LetNumberJump and OnlyWinTextJump, created on first use;
        /// StopTweens kills them with completion so each text snaps to its final value.
        /// </summary>
        List<Tween> mCountJumpTweenLst = null;

        #region JappyType
        /// <summary>
        /// The values double as child indices of mJackPotRoot and indices of mJappyValueTexts, so
        /// row 0 is RoyalFlush and row 9 is AcePair; the win methods map a cardType to row 10 -
        /// cardType.
        /// </summary>
        public enum enJoppyType
        {
            /// <summary>
            /// 同花大顺
            /// </summary>
            RoyalFlush = 0,
            /// <summary>
            /// 五条
            /// </summary>
            FiveOfKind = 1,
            /// <summary>
            /// 同花顺
            /// </summary>
            StraightFlush = 2,
            /// <summary>
            /// 四条
            /// </summary>
            FourOfKind = 3,
            /// <summary>
            /// 葫芦
            /// </summary>
            FullHouse = 4,
            /// <summary>
            /// 同花
            /// </summary>
            Flush = 5,
            /// <summary>
            /// 顺子
            /// </summary>
            Straight = 6,
            /// <summary>
            /// 三条
            /// </summary>
            ThreeOfKind = 7,
            /// <summary>
            /// 两对
            /// </summary>
            TwoPair = 8,
            /// <summary>
            /// A对
            /// </summary>
            AcePair = 9
        }
        #endregion

        #region 动画
        /// <summary>
        /// 显示和隐藏数值层
        /// </summary>
        Tween[] mJappyTween = null;

        /// <summary>
        /// Bonus Full Tween
        /// </summary>
        Tween mFullWinTween = null;

        private int mDefaultBlind = 0;

        int mCurBonusCount = 0;

        #region AppyPoint Bonus Animation

        /// <summary>
        /// Runs a roulette-style highlight over the jackpot rows: several full laps starting at
        /// startType, then a final partial lap that stops on jappyType. After that it stops the
        /// start-row flashes, jumps the start row's value to jappyCount and plays the win sound.
        /// </summary>
        IEnumerator JappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, System.Action soundAction)
        {
            // Divides the total animation time by a step count built from the lap count and both
            // row indices, so each mask stays lit for the same time.
            float jappyJumpTime = UIGame6Config.TWEEN_JAPPY_TIME_ALL / (10f * UIGame6Config.TWEEN_JAPPY_COUNT + (10 - (int)startType) + (int)jappyType);

            // Slot 0 belongs to the JackPoint text flash started by OnlyJPTextFlash; slots 1 to 4
            // are used below, so an existing array is kept rather than replaced.
            mJappyTween = mJappyTween != null ? mJappyTween : new Tween[5];

            Text curTypeText = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            Text targetTypeText = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            // Slots 1 and 2 flash the start row's label and value while the highlight runs.
            mJappyTween[1] = ControlTextFlashing(curTypeText, true);
            mJappyTween[2] = ControlTextFlashing(curTypeText.transform.GetChild(0).GetComponent<Text>());
            // Slots 3 and 4 are cleared so that StopJappyTween only sees target-row flashes
            // started by this run.
            mJappyTween[3] = null;
            mJappyTween[4] = null;
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_JIPPY_LOOP));
            bool isLastTurn = false;
            // Runs TWEEN_JAPPY_COUNT full laps and then one final lap, because the bound is
            // inclusive.
            for (int i = 0; i <= UIGame6Config.TWEEN_JAPPY_COUNT; i++)
            {
                isLastTurn = i == UIGame6Config.TWEEN_JAPPY_COUNT;
                enJoppyType curType = startType;
                while (true)
                {
                    // Lights the current row's mask at half alpha for one step and then clears it.
                    mJackPotRoot.transform.GetChild((int)curType).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);

                    yield return new WaitForSeconds(jappyJumpTime);

                    mJackPotRoot.transform.GetChild((int)curType).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    // On the final lap the walk stops at jappyType and leaves its mask lit; target
                    // flashes start only when the target row differs from the start row.
                    if (isLastTurn && curType == jappyType)
                    {
                        mJackPotRoot.transform.GetChild((int)curType).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                        if (curTypeText != targetTypeText)
                        {
                            mJappyTween[3] = ControlTextFlashing(targetTypeText);
                            mJappyTween[4] = ControlTextFlashing(targetTypeText.transform.GetChild(0).GetComponent<Text>());
                        }
                        break;
                    }
                    // A full lap ends after visiting the row just above startType, wrapping from
                    // AcePair to RoyalFlush. For example, with startType 3 a lap visits 3, 2, 1,
                    // 0, 9, 8, 7, 6, 5, 4, which is ten steps.
                    if (!isLastTurn && curType == (startType == enJoppyType.AcePair ? enJoppyType.RoyalFlush : startType + 1))
                    {
                        break;
                    }
                    // Moves toward lower indices and wraps from RoyalFlush back to AcePair, so the
                    // walk always reaches jappyType within ten steps.
                    curType = curType == enJoppyType.RoyalFlush ? enJoppyType.AcePair : curType - 1;
                }
                if (isLastTurn) break;
            }
            // Killing with completion triggers the flash's OnComplete; the explicit removal and
            // the full-alpha reset ensure the start label ends visible either way.
            if (mJappyTween[1] != null)
            {
                mJappyTween[1].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[1]);
                curTypeText.color = new Color(curTypeText.color.r, curTypeText.color.g, curTypeText.color.b, 1);
            }
            if (mJappyTween[2] != null)
            {
                mJappyTween[2].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[2]);
                curTypeText.transform.GetChild(0).GetComponent<Text>().color = new Color(curTypeText.transform.GetChild(0).GetComponent<Text>().color.r, curTypeText.transform.GetChild(0).GetComponent<Text>().color.g, curTypeText.transform.GetChild(0).GetComponent<Text>().color.b, 1);
            }

            mJappyTween[1] = null;
            mJappyTween[2] = null;
            long tempCount = 0;
            // The jump only runs when the target row's value text parses as a number after commas
            // are removed.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)jappyType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out tempCount))
            {
                // The value child of the start row, not the target row, is turned red and jumped
                // to jappyCount.
                Text targetText = curTypeText.transform.GetChild(0).GetComponent<Text>();
                Color tempColor = targetText.color;
                targetText.color = Color.red;
                LetNumberJump(jappyCount, targetText, true, false, null, 0);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_JIPPY_WIN));
                if (soundAction != null)
                {
                    soundAction();
                }
            }
            // Runs after the whole sequence, including the case where the parse failed.
            UIGame6Root.GetInstance().ShowSave();
        }
        #endregion

        #endregion

        void Start()
        {
        }

        /// <summary>
        /// Tweens are stopped before the fields are cleared, because StopJappyTween calls
        /// HideAllChipsMask and reads mJackPotRoot and mJappyPointText.
        /// </summary>
        private void OnDestroy()
        {
            StopTweens();
            DestroyText();
            DestroyGameObject();
            StopCor();
        }

        void Update()
        {
        }

        #region 销毁

        /// <summary>
        /// Clears only three of the serialized Text references; the rest keep their values.
        /// </summary>
        private void DestroyText()
        {
            mBonusShadowText = null;
            mCashText = null;
            mBonusCountText = null;
        }

        private void DestroyGameObject()
        {
            mJackPotRoot = null;
        }

        /// <summary>
        /// Stops each stored coroutine and nulls its handle, so calling this more than once does
        /// nothing extra.
        /// </summary>
        private void StopCor()
        {
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
                mJappyAniCor = null;
            }

            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
                mJpTextAniCor = null;
            }

            if (FullAniCor != null)
            {
                StopCoroutine(FullAniCor);
                FullAniCor = null;
            }
        }
        #endregion

        #region 数字Jump
        /// <summary>
        /// 让数字跳动
        /// </summary>
        /// <param name="targetCount">要改变的目标值</param>
        /// <param name="targetText">需要改变的Text</param>
        private void LetNumberJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, UIGame6Config.CountJumpDelegate onCountJumpEvent, float delayTime, float jumpTime = -1f)
        {
            // A jumpTime of -1 means that no duration was passed, and the configured default is
            // used instead.
            if (jumpTime == -1)
            {
                jumpTime = UIGame6Config.TWEEN_PLAY_TIME;
            }

            long curCount = -1;

            // Splitting on ':' keeps a "LABEL: value" prefix. For "CASH: 1,200" the last part "
            // 1,200" becomes " 1200", which long.TryParse accepts with its leading space.
            string[] strs = targetText.text.Split(':');

            // When the text is empty or not numeric, no tween is created and the text stays
            // unchanged.
            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out curCount))
            {
                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }

                // Tweens a float from the shown value to the target and floors each step before
                // formatting; the prefix parts are passed along so every frame rewrites "LABEL:
                // n".
                Tween tempTween = DOTween.To((float value) =>
                {
                    long tempValue = (long)(Mathf.Floor(value));
                    long tempcurCount = tempValue;

                    SetTextFormat(tempcurCount, targetText, isAddComma, isAddLeftZero, strs);

                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }, curCount, targetCount, jumpTime)
                .SetDelay(delayTime)
                .OnComplete(() =>
                {
                    // Writes the exact target at the end, because the floored float steps may not
                    // land on it.
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                });

                mCountJumpTweenLst.Add(tempTween);
            }
        }

        /// <summary>
        /// 设置目标文本的值
        /// </summary>
        /// <param name="targetCount">目标值</param>
        /// <param name="targetText">目标Text</param>
        /// <param name="isAddComma">是否需要左侧添加逗号</param>
        /// <param name="isAddLeftZero">是否需要左侧战位 </param>
        /// <param name="leftStr">左侧显示的文字，TEXT:value 这样的形式需要传入 TEXT这个字串</param>
        private void SetTextFormat(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, string[] leftStr)
        {
            string sCoin = string.Empty;
            // Zero padding takes priority over commas, giving nine digits: 42 becomes "000000042".
            if (isAddLeftZero)
            {
                sCoin = targetCount.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                sCoin = MoneyConvert.GetThousandsSeparator(targetCount);
            }
            else
            {
                sCoin = targetCount.ToString();
            }

            // A split array of length 1 means the text had no ':', and only the number is written.
            if (leftStr != null && leftStr.Length > 0)
            {
                SetTargetTextLetfValue(leftStr, targetText, sCoin);
            }
            else
            {
                targetText.text = sCoin;
            }
        }
        #endregion

        #region Tween 动效
        /// <summary>
        /// 控制TEXT闪亮
        /// </summary>
        /// <param name="targetText">目标Text</param>
        private Tween ControlTextFlashing(Text targetText, bool isLoop = true, float time = -1)
        {
            // Fades the text from alpha 0 to 1 and back (Yoyo), forever when isLoop is true, or
            // for a single pass otherwise; a time of -1 selects the configured text flash time.
            mTextFlashingTweenLst = mTextFlashingTweenLst != null ? mTextFlashingTweenLst : new List<Tween>();
            time = time == -1 ? UIGame6Config.TWEEN_FLASHING_TIME_TEXT : time;
            Color tempColor = targetText.GetComponent<Text>().color;
            // The colour captured before this line is used again on completion to restore full
            // alpha.
            targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
            Tween flashTween = null;
            flashTween = DOTween.ToAlpha(() =>
            {
                return targetText.GetComponent<Text>().color;

            }, x =>
            {
                targetText.GetComponent<Text>().color = x;
            }, 1f, time)
            .SetLoops(isLoop ? -1 : 1, LoopType.Yoyo)
            .OnComplete(() =>
            {
                targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1);
                // The null check matters because StopTweens nulls the list before StopJappyTween
                // completes the flashes that are still stored.
                if (mTextFlashingTweenLst != null && mTextFlashingTweenLst.Contains(flashTween))
                {
                    mTextFlashingTweenLst.Remove(flashTween);
                    flashTween = null;
                }
            });
            // The caller receives the tween so it can be killed separately; PriSetShadowBonusValue
            // and the jackpot slots rely on this.
            mTextFlashingTweenLst.Add(flashTween);

            return flashTween;
        }

        private void ControlImageFlashing(GameObject targetGo, bool isHide = false)
        {
            // Enables the row's Mask image and flashes it; a Yoyo with 2 loops ends transparent
            // and one with 3 ends opaque. OnKill sets the final alpha to match isHide, so the
            // result is the same whether the tween finishes or is killed.
            mImgFlashingTweenLst = mImgFlashingTweenLst != null ? mImgFlashingTweenLst : new List<Tween>();
            Image targetImg = targetGo.transform.Find("Mask").GetComponent<Image>();
            targetImg.enabled = true;
            Color tempColor = targetImg.color;
            targetImg.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
            Tween tempTween = null;
            tempTween = DOTween.ToAlpha(() =>
            {
                return targetImg.color;

            }, x =>
            {
                targetImg.color = x;
            }, 1f, UIGame6Config.TWEEN_FLASHING_TIME_IMG)
            .SetLoops(isHide ? 2 : 3, LoopType.Yoyo)
            .OnKill(() =>
            {
                targetImg.color = new Color(targetImg.color.r, targetImg.color.g, targetImg.color.b, isHide ? 0 : 1);
                mImgFlashingTweenLst.Remove(tempTween);
                tempTween = null;
            });
        }
        #endregion

        #region 设置TEXT 信息
        // 执行TF文本的操作
        private void SetTargetTextLetfValue(string[] strs, Text targetText, string sCoin)
        {
            // Joins every part before the last without the colons, then adds ": " and the number.
            // "CASH: 1,200" becomes "CASH: 1,300", and "A:B:5" becomes "AB: 9".
            if (strs.Length != 1)
            {
                targetText.text = string.Empty;
                for (int i = 0; i < strs.Length - 1; i++)
                {
                    targetText.text += strs[i];
                }
                targetText.text = targetText.text + ": " + sCoin;
            }
            else
            {
                targetText.text = sCoin;
            }
        }
        #endregion

        #region 销毁所有的动画
        /// <summary>
        /// 销毁所有的动画
        /// </summary>
        private void StopTweens()
        {
            // Count tweens are killed with completion, so their OnComplete writes the final
            // number, and the list is discarded; a later jump creates a new one.
            if (mCountJumpTweenLst != null)
            {
                for (int j = 0; j < mCountJumpTweenLst.Count; j++)
                {
                    mCountJumpTweenLst[j].Kill(true);
                }
                mCountJumpTweenLst.Clear();
                mCountJumpTweenLst = null;
            }

            if (mTextFlashingTweenLst != null)
            {
                // Flash tweens are killed without completion, so their OnComplete, which would
                // remove entries from this list during the loop, does not run.
                for (int j = 0; j < mTextFlashingTweenLst.Count; j++)
                {
                    mTextFlashingTweenLst[j].Kill();
                }
                mTextFlashingTweenLst.Clear();
                mTextFlashingTweenLst = null;
            }
            // The jackpot slots and coroutines are stopped after the list has been nulled, which
            // is why the flash OnComplete checks for null.
            StopJappyTween();
        }

        private void StopJappyTween()
        {
            // The coroutines are stopped but the handles are kept, unlike StopCor.
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
            }

            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
            }

            // Killing with completion lets flash OnComplete callbacks restore full alpha on their
            // texts before the masks are cleared.
            if (mJappyTween != null)
            {
                for (int i = 0; i < mJappyTween.Length; i++)
                {
                    if (mJappyTween[i] != null)
                    {
                        mJappyTween[i].Kill(true);
                        mJappyTween[i] = null;
                    }
                }
            }

            HideAllChipsMask();

            // Comes after the kills, so any completion that restored full alpha to the JackPoint
            // text cannot leave it visible.
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0);
        }
        private void HideAllChipsMask()
        {
            // Clears every row's mask, including one left lit by the final lap of
            // JappyBonusAnimation.
            for (int i = 0; i < mJackPotRoot.transform.childCount; i++)
            {
                mJackPotRoot.transform.GetChild(i).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1,0);
            }
        }
        #endregion

        #region 公有的接口
        /// <param name="isHideCHips">只有第一次进来的时候设置成true</param>
        public void Init(bool isHideCHips = true)
        {
            // Resets counters, stops coroutines and animations, and hides the jackpot highlight.
            // Coroutines are stopped before the tweens are killed, so a running animation cannot
            // start new flashes afterwards.
            mCurBonusCount = 0;
            mDefaultBlind = 0;
            StopCor();
            StopTweens();
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0);
            // The noStart state with a null list takes SetChipsCount's default branch: jackpot
            // values at multiplier 1, chip value texts cleared, and the bonus text cleared.
            if (isHideCHips)
            {
                SetChipsCount(Poker7Proto.enGameState.enGameState_noStart, false, null);
            }
            ResetColor();
        }

        public void SetChipsInfo(Poker7Proto.SC_SUBS_GAME_STATUS status)
        {
            ///Cash
            SetTFCrditValue(status.nowPlayer.totalJetton, false, true);
            //FUL Show
            SetFulShow(1);
            //下方Chips Prizes
            SetChipsPrize(status.bBet);
            //下方Chips Count
            SetChipsCount(status.gameStatus, false, status.nowPlayer.betLists);
            // Passing 0 clears the shadow bonus text and kills its flash.
            SetShadowBonusValue(0);
            SetCash(status.nowPlayer.allPacketJetton, false);
        }
        /******************************* Cash Start *******************************/
        /// <summary>
        /// 设置Cash值
        /// </summary>
        public void SetCash(long cash, bool isPlayTween = true)
        {
            // Negative cash is shown as 0 by SetPlayerCash.
            SetPlayerCash(cash, isPlayTween);
        }
        /*******************************   Cash End *******************************/

        /// <summary>
        /// 隐藏cash
        /// </summary>
        public void HideCash()
        {
            // Hides the whole cash GameObject; the text content is kept for ShowCash.
            mCashText.gameObject.SetActive(false);
        }
        /// <summary>
        /// 显示cash
        /// </summary>
        public void ShowCash()
        {
            mCashText.gameObject.SetActive(true);
        }

        /******************************* Bonus Start *******************************/
        /// <summary>
        /// 设置Bonus值
        /// </summary>
        public void SetBonus(int count, bool isPlayAni, float delayTime)
        {
            SetBonusText(count, isPlayAni, delayTime);
        }
        /*******************************   Bonus End *******************************/

        /******************************* Jappy Value Start  *******************************/
        /// <summary>
        /// 设置Jappy值
        /// </summary>
        public void SetJappyValue(int count, enJoppyType type, bool isAni, int beishu)
        {
            // Scales each base jackpot amount from the root's CurJpGet by beishu * count, or by 1
            // when count is -1. For example, a base of 50 with count 3 and beishu 2 gives 300; the
            // type argument does not affect the result.
            int[] tempValue = new int[UIGame6Root.GetInstance().CurJpGet.Length];
            int tempCount = count == -1 ? 1 : beishu * count;
            for (int i = 0; i < tempValue.Length; i++)
            {
                tempValue[i] = UIGame6Root.GetInstance().CurJpGet[i] * tempCount;
            }
            if (isAni)
            {
                SetJappyTextWithAni(tempValue);
            }
            else
            {
                SetJappyText(tempValue);
            }
        }

        public void PlayJappyBonus(enJoppyType startType, enJoppyType joppyType, long joppyCount, System.Action soundAction)
        {
            PlayJappyBonusAnimation(startType, joppyType, joppyCount, soundAction);
        }

        /// <summary>
        /// Finishes a jackpot win. It marks the start row, writes joppyCount into the winning row's
        /// value, counts that value down while the credit counts up by joppyCount, and returns the
        /// count duration so the caller can wait for it.
        /// </summary>
        public float EndJappyWin(enJoppyType joppyType, enJoppyType startType, long joppyCount)
        {
            float allTime = 0;
            Text tempJoppyText = mJackPotRoot.transform.GetChild((int)joppyType).GetComponent<Text>();
            Text tempStartText = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            // The start row's current value is copied over first and then replaced by joppyCount
            // on the next lines.
            mJappyValueTexts[(int)joppyType].text = mJappyValueTexts[(int)startType].text;
            mJappyValueTexts[(int)joppyType].color = Color.red;
            mJackPotRoot.transform.GetChild((int)startType).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            ControlTextFlashing(tempStartText);
            SetTextFormat(joppyCount, mJappyValueTexts[(int)joppyType], true, false, null);
            long tempBonusCount = joppyCount;
            // When the winning row's value child does not parse, no count runs, the credit is
            // unchanged, and 0 is returned.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)joppyType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out tempBonusCount))
            {
                Text targetText = tempJoppyText.transform.GetChild(0).GetComponent<Text>();
                Color tempColor = targetText.color;
                targetText.color = Color.red;
                // Counts toward the parsed value minus joppyCount, floored at 0; the returned time
                // depends only on the distance counted.
                allTime = OnlyWinTextJump(tempBonusCount > joppyCount ? tempBonusCount - joppyCount : 0, mJappyValueTexts[(int)joppyType], true, false, null, 0);
                // With isAdd and isPlayAni2 set, the credit target is the shown credit plus
                // joppyCount, and OnlyWinTextJump times it from its own distance. Equal distances
                // therefore end together.
                SetTFCrditValue(joppyCount, true, true, true, 0f, allTime, true);
                targetText.color = tempColor;
            }
            return allTime;
        }

        public void SetValueRed(int index, long val)
        {
            // Index 10 maps to row 9, because the rows run from 0 to 9.
            index = index == 10 ? 9 : index;

            mJappyValueTexts[index].color = Color.red;
            SetTextFormat(val, mJappyValueTexts[index], true, false, null);
        }

        /// <summary>
        /// Restarts the JackPoint flash in slot 0 and turns the row red without changing its
        /// number.
        /// </summary>
        public void SetJappyValue(int index)
        {
            OnlyJPTextFlash();
            index = index == 10 ? 9 : index;

            mJappyValueTexts[index].color = Color.red;
        }

        /// <summary>
        /// 设置Shadow Bonus值
        /// </summary>
        public void SetShadowBonusValue(long value)
        {
            PriSetShadowBonusValue(value);
        }
        /******************************* Jappy Value End  *******************************/

        /******************************* Card Start *******************************/
        /// <summary>
        /// 设置FUL值
        /// </summary>
        public void SetFulShow(int card)
        {
            // Converts a card number to a rank using modulo 13: 1 gives A, 11 gives J, 12 gives Q
            // and 0 gives K, and other results stay numeric. For example, 25 % 13 is 12, which
            // shows Q.
            string s = (card % 13).ToString();

            switch (s)
            {
                case "1":
                    s = "A";
                    break;
                case "11":
                    s = "J";
                    break;
                case "12":
                    s = "Q";
                    break;
                case "0":
                    s = "K";
                    break;
                default: break;
            }
            SetTFFulValue(s);
        }
        /*******************************   Card End   *******************************/
               
        /******************************* Chips Start *******************************/
        /// <summary>
        /// 设置奖金值
        /// </summary>
        public void SetChipsPrize(params int[] chips)
        {
            // Reverses the order before display: prizes [1, 2, 3] appear as 3, 2, 1 in
            // mChipsCountTexts, without commas. Texts beyond the array length are cleared.
            int[] tempValue = new int[chips.Length];

            for (int i = 0; i < tempValue.Length; i++)
            {
                tempValue[tempValue.Length - 1 - i] = chips[i];
            }
            SetChipsShow(tempValue, mChipsCountTexts, false);
        }

        public float SetChipsPrizeWin(long count, int index)
        {
            // long.Parse throws on an empty or non-numeric chip text. The target is the current
            // value minus count, floored at 0, and the credit label is rewritten before the jump.
            long curCount = long.Parse(mChipsCountTexts[index].text.Replace(",", string.Empty));
            curCount = curCount - count < 0 ? 0 : curCount - count;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_TEXT_CRDIT);
            return OnlyWinTextJump(curCount, mChipsCountTexts[index], true, false, null, 0);
        }

        public void SetFulWinAni(long count)
        {
            // Same floored countdown on the bonus text with a one-second delay; the duration is
            // not returned.
            long tempBonusCount = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
            tempBonusCount = tempBonusCount - count < 0 ? 0 : tempBonusCount - count;
            OnlyWinTextJump(tempBonusCount, mBonusCountText, true, false, null, 1);
        }

        public float SetJappyWin(long count, int index)
        {
            // Same pattern on a jackpot value text, which turns red; the returned duration lets
            // the caller wait for the count.
            long curCount = long.Parse(mJappyValueTexts[index].text.Replace(",", string.Empty));
            curCount = curCount - count < 0 ? 0 : curCount - count;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_TEXT_CRDIT);
            mJappyValueTexts[index].color = Color.red;
            return OnlyWinTextJump(curCount, mJappyValueTexts[index], true, false, null, 0);
        }
        /// <summary>
        /// 设置筹码显示个数
        /// </summary>
        public void SetChipsCount(Poker7Proto.enGameState enState, bool isAni, int[] list)
        {
            // Sums the bets and shows ten times the sum as the bonus, while the jackpot multiplier
            // uses only the last bet. For example, [2, 3] gives a bonus of 50 and multiplies the
            // jackpot base by 2 × 3 = 6.
            int count = 0;
            int jappyCount = 0;
            if (list != null)
            {
                for (int i = 0; i < list.Length; i++)
                {
                    count += list[i];
                    jappyCount = list[i];
                }
            }
            count *= 10;

            // Every betting state calls the same three setters with list.Length, so these states
            // need a non-null list; they differ only in the enJoppyType argument.
            switch (enState)
            {
                case Poker7Proto.enGameState.enGameState_sendCard_1:
                case Poker7Proto.enGameState.enGameState_waitBet_2:
                    SetChipsShow(list, mChipsValueTexts, true);
                    SetBonus(count, isAni,0);
                    SetJappyValue(list.Length, enJoppyType.FourOfKind, isAni, jappyCount);
                    break;
                case Poker7Proto.enGameState.enGameState_sendCard_2:
                case Poker7Proto.enGameState.enGameState_waitBet_3:
                    SetChipsShow(list, mChipsValueTexts, true);
                    SetBonus(count, isAni, 0);
                    SetJappyValue(list.Length, enJoppyType.FullHouse, isAni, jappyCount);
                    break;
                case Poker7Proto.enGameState.enGameState_sendCard_3:
                case Poker7Proto.enGameState.enGameState_waitBet_4:
                    SetChipsShow(list, mChipsValueTexts, true);
                    SetBonus(count, isAni, 0);
                    SetJappyValue(list.Length, enJoppyType.FullHouse, isAni, jappyCount);
                    break;
                case Poker7Proto.enGameState.enGameState_sendCard_4:
                case Poker7Proto.enGameState.enGameState_waitCompareCard:
                    SetChipsShow(list, mChipsValueTexts, true);
                    SetBonus(count, isAni, 0);
                    SetJappyValue(list.Length, enJoppyType.FullHouse, isAni, jappyCount);
                    break;
                // States outside the betting rounds show base jackpot values, fill or clear the
                // chip texts from the list, and clear the bonus.
                default:
                    SetJappyValue(-1, enJoppyType.FullHouse, isAni, 1);
                    SetChipsShow(list, mChipsValueTexts, true);
                    SetBonus(-1, false, 0);
                    break;
            }
        }

        /// <summary>
        /// JappyPoint的值
        /// </summary>
        public void SetJappyValue(params int[] jappyValue)
        {
            SetJappyText(jappyValue);
        }
        #endregion

        /// <summary>
        /// Writes val into the row's value text in red and starts a looping flash on the row label.
        /// </summary>
        public void SetCardType(enJoppyType type, long val)
        {
            Text targetType = mJackPotRoot.transform.GetChild((int)type).GetComponent<Text>();
            SetTextFormat(val, mJappyValueTexts[(int)type], true, false, null);
            mJappyValueTexts[(int)type].color = Color.red;
            ControlTextFlashing(targetType);
        }

        /// <summary>
        /// Flashes the FUL label and the bonus text after setting the bonus to fulVal.
        /// </summary>
        public void SetFullWin(long fulVal)
        {
            SetTextFormat(fulVal, mBonusCountText, true, false, null);
            ControlTextFlashing(mTFFULText);
            ControlTextFlashing(mBonusCountText);
        }

        public float EndFullWIn(long fulVal)
        {
            SetTextFormat(fulVal, mBonusCountText, true, false, null);
            float allTime = 0;
            ControlTextFlashing(mBonusCountText);
            // The bonus was just set to fulVal. When the separator is a comma, parsing it back
            // gives fulVal, so the countdown runs from fulVal to 0 while the credit rises by
            // fulVal.
            long tempBonusCount = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
            tempBonusCount = tempBonusCount - fulVal < 0 ? 0 : tempBonusCount - fulVal;
            allTime = OnlyWinTextJump(tempBonusCount, mBonusCountText, true, false, null, 0);
            SetTFCrditValue(fulVal, true, true, true, 0f, allTime, true);
            return allTime;
        }

        public void SetOnlyWin(long val, int cardType)
        {
            // Only cardType 1 to 10 passes the check, mapping to rows 9 down to 0; for example, 10
            // selects RoyalFlush.
            if (10 - cardType >= 0 && 10 - cardType <= 9)
            {
                SetCardType((enJoppyType)10 - cardType, val);
            }
        }

        public float EndOnlyWin(long val, int cardType)
        {
            if (10 - cardType >= 0 && 10 - cardType <= 9)
            {
                SetCardType((enJoppyType)10 - cardType, val);
            }
            // Counts the row down by val and adds val to the credit, returning the count duration.
            float allTime = SetJappyWin(val, 10 - cardType);
            SetTFCrditValue(val, true, true, true, 0f, allTime, true);
            return allTime;
        }

        public void SetMurinWin(long val, int cardType, long totalWin)
        {
            print("murni win" + val);
            Text targetText = mJappyValueTexts[10 - cardType];
            // GetComponentsInParent starts with the object itself, so index 0 is the value text
            // and index 1 is the nearest parent Text, the row label.
            long tempVal = long.Parse(targetText.GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            // Uses integer division: a totalWin of 301 compares against 150. The label turns red
            // only when the row's value equals half the total win.
            if (tempVal == totalWin / 2)
            {
                targetText.GetComponentsInParent<Text>()[1].color = Color.red;
            }
            ControlTextFlashing(mChipsCountTexts[10 - cardType]);
        }

        public float EndMurinWin(long val, int cardType, long totalWin)
        {
            float allTime = 0;
            print("murni win" + val);
            // Counts the chip prize text for row 10 - cardType down by val, clamped at 0, before
            // the credit is raised.
            allTime = SetChipsPrizeWin(val, 10 - cardType);
            SetTFCrditValue(val, true, true, true, 0f, allTime, true);
            Text targetText = mJappyValueTexts[10 - cardType];
            long tempVal = long.Parse(targetText.GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (tempVal == totalWin / 2)
            {
                targetText.GetComponentsInParent<Text>()[1].color = Color.red;
            }
            ControlTextFlashing(mChipsCountTexts[10 - cardType]);
            return allTime;
        }

        public void SetShadowWin(long val)
        {
            print("shadow bonus win");
            SetShadowBonusValue(val);
        }

        public float EndShadowWin(long val)
        {
            float allTime = 0;
            SetShadowBonusValue(val);
            // The shadow text holds a plain number without commas; it counts down to 0 while the
            // credit rises by val.
            allTime = OnlyWinTextJump(0, mBonusShadowText, false, false, null, 0);
            SetTFCrditValue(val, true, true, true, 0f, allTime, true);
            return allTime;
        }

        /// <summary>
        /// Sets the shadow bonus and then waits 1.5 seconds, so a caller starting it as a coroutine
        /// can sequence after the display.
        /// </summary>
        IEnumerator ENShadowWin(long value)
        {
            SetShadowBonusValue(value);
            yield return new WaitForSeconds(1.5f);
        }

        #region 私有方法

        private void SetPlayerCash(long cash, bool isPlayTween)
        {
            // Negative cash is clamped to 0 before display.
            cash = cash > 0 ? cash : 0;
            if (isPlayTween)
            {
                LetNumberJump(cash, mCashText, true, false, null, 0);
            }
            else
            {
                // The direct path writes the "CASH: " prefix itself, while the tween path keeps
                // whatever prefix is already shown.
                mCashText.text = "CASH: " + MoneyConvert.GetThousandsSeparator(cash);
            }
        }
        private void PriSetShadowBonusValue(long value)
        {
            if (value == 0)
            {
                if (mFullWinTween != null)
                {
                    // Killed without completion, so the flash's OnComplete does not restore full
                    // alpha before the text is cleared.
                    mFullWinTween.Kill(false);
                }
                mBonusShadowText.text = string.Empty;
            }
            else
            {
                mBonusShadowText.text = value + string.Empty;
                // The returned flash is kept so that a later call with 0 can stop it.
                mFullWinTween = ControlTextFlashing(mBonusShadowText);
            }
            
        }

        private void SetBonusText(int count, bool isPlayAni, float delayTime)
        {
            // Both -1 and 0 leave the bonus text empty rather than showing a number.
            if (count == -1 || count == 0)
            {
                mBonusCountText.text = string.Empty;
            }
            else
            {
                if (isPlayAni)
                {
                    // An empty text would fail LetNumberJump's parse and skip the animation, so
                    // "0" is written first as the start value.
                    if (mBonusCountText.text.CompareTo(string.Empty) == 0)
                    {
                        mBonusCountText.text = "0";
                    }
                    LetNumberJump(count, mBonusCountText, false, false, null, delayTime);
                }
                else
                {
                    SetTextFormat(count, mBonusCountText, false, false, null);
                }
            }
        }

        private void SetChipsShow(int[] chips, Text[] targetText, bool isAddComma)
        {
            // A null array clears every text; otherwise entries beyond the array length are
            // cleared.
            if (chips == null)
            {
                for (int i = 0; i < targetText.Length; i++)
                {
                    targetText[i].text = string.Empty;
                }
            }
            else
            {
                for (int i = 0; i < targetText.Length; i++)
                {
                    if (i < chips.Length)
                    {
                        SetTextFormat(chips[i], targetText[i], isAddComma, false, null);
                    }
                    else
                    {
                        targetText[i].text = string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// FUL
        /// </summary>
        public void SetTFFulValue(string ful)
        {
            // A null or empty rank shows the literal "error" instead of a label.
            if (!string.IsNullOrEmpty(ful))
            {
                mTFFULText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_TEXT_FUL) + " " + ful;
            }
            else
            {
                mTFFULText.text = "error";
            }
        }

        public void SetTFCrditValue(long value, bool isPlayAni = true, bool isShow = true, bool isAdd = false, float delayTime = 0f, float jumpTime = -1f, bool isPlayAni2 = false)
        {
            if (isAdd)
            {
                // Adds the credit currently shown, for example 1,000 + 250 = 1,250; long.Parse
                // throws when that text is empty or non-numeric.
                value += long.Parse(mTFCrditText.GetComponentsInChildren<Text>()[1].text.Replace(",", string.Empty));
            }

            // Rewrites the label on the parent Text; the number lives on the child at index 1.
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_TEXT_CRDIT);

            if (isShow)
            {
                if (isPlayAni)
                {
                    // isPlayAni2 selects the stepped count with the chips sound, which times
                    // itself from the distance; otherwise a plain jump over jumpTime is used.
                    if (isPlayAni2)
                    {
                        OnlyWinTextJump(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, delayTime, jumpTime);
                    }
                    else
                    {
                        LetNumberJump(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, delayTime, jumpTime);
                    }
                }
                else
                {
                    SetTextFormat(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null);
                }
            }
            else
            {
                mTFCrditText.GetComponentsInChildren<Text>()[1].text = string.Empty;
            }
        }

        /// <summary>
        /// Bet
        /// </summary>
        public void SetTFBetValue(string str)
        {
            mTFBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KET_GAME6_TEXT_BET);
            // Appends "X" to the multiplier, for example "5" becomes "5X", or shows "error" when
            // empty.
            mTFBetText.GetComponentsInChildren<Text>()[1].text = (string.IsNullOrEmpty(str)) ? "error" : str + "X";
        }

        /// <summary>
        /// 设置JappyPoint的值
        /// </summary>
        /// <param name="jappyValue">10~1的值</param>
        private void SetJappyText(int[] jappyValue)
        {
            // Reads indices 10 down to 1, so jappyValue needs at least 11 entries, and index 0 is
            // never shown.
            mJappyValueTexts[0].text = MoneyConvert.GetThousandsSeparator(jappyValue[10]);
            mJappyValueTexts[1].text = MoneyConvert.GetThousandsSeparator(jappyValue[9]);
            mJappyValueTexts[2].text = MoneyConvert.GetThousandsSeparator(jappyValue[8]);
            mJappyValueTexts[3].text = MoneyConvert.GetThousandsSeparator(jappyValue[7]);
            mJappyValueTexts[4].text = MoneyConvert.GetThousandsSeparator(jappyValue[6]);
            mJappyValueTexts[5].text = MoneyConvert.GetThousandsSeparator(jappyValue[5]);
            mJappyValueTexts[6].text = MoneyConvert.GetThousandsSeparator(jappyValue[4]);
            mJappyValueTexts[7].text = MoneyConvert.GetThousandsSeparator(jappyValue[3]);
            mJappyValueTexts[8].text = MoneyConvert.GetThousandsSeparator(jappyValue[2]);
            mJappyValueTexts[9].text = MoneyConvert.GetThousandsSeparator(jappyValue[1]);

            // Resets all labels and values to alternating colours, which also clears any red left
            // by a win.
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = TextColor_Yellow;
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = Color.white;
                }
            }
        }

        /// <summary>
        /// Uses the same index mapping as SetJappyText but animates each value and recolours only
        /// the value texts.
        /// </summary>
        private void SetJappyTextWithAni(int[] jappyValue)
        {
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                }
            }

            LetNumberJump(jappyValue[10], mJappyValueTexts[0], true, false, null, 0);
            LetNumberJump(jappyValue[9], mJappyValueTexts[1], true, false, null, 0);
            LetNumberJump(jappyValue[8], mJappyValueTexts[2], true, false, null, 0);
            LetNumberJump(jappyValue[7], mJappyValueTexts[3], true, false, null, 0);
            LetNumberJump(jappyValue[6], mJappyValueTexts[4], true, false, null, 0);
            LetNumberJump(jappyValue[5], mJappyValueTexts[5], true, false, null, 0);
            LetNumberJump(jappyValue[4], mJappyValueTexts[6], true, false, null, 0);
            LetNumberJump(jappyValue[3], mJappyValueTexts[7], true, false, null, 0);
            LetNumberJump(jappyValue[2], mJappyValueTexts[8], true, false, null, 0);
            LetNumberJump(jappyValue[1], mJappyValueTexts[9], true, false, null, 0);
        }

        private void ResetColor()
        {
            for (int i = 0; i < mChipsCountTexts.Length; i++)
            {
                // Every count and value text returns to a fixed colour, undoing red marks and
                // flashes from earlier wins.
                mChipsCountTexts[i].color = new Color(0, 238 / 255f, 0, 1);
                mChipsValueTexts[i].color = new Color(233 / 255f, 179 / 255f, 5 / 255f, 1);
            }
            mTFFULText.color = Color.white;
            mBonusCountText.color = Color.red;
        }
        #endregion
        #region 动画

        public void PlayJappyBonusAnimation(enJoppyType startType, enJoppyType joppyType, long joppyCount, System.Action soundAction)
        {
            // Clears the previous highlight, stored flashes and JackPoint text first, so two runs
            // do not write the same masks.
            StopJappyTween();
            // StartCoroutine runs the coroutine up to its first yield right away, so slots 1 to 4
            // are filled before this call returns.
            mJappyAniCor = StartCoroutine(JappyBonusAnimation(startType, joppyType, joppyCount, soundAction));
            OnlyJPTextFlash();
        }
        
        private void OnlyJPTextFlash()
        {
            // Slot 0 is not touched by JappyBonusAnimation, so this flash keeps running while the
            // coroutine steps.
            mJappyTween = mJappyTween != null ? mJappyTween : new Tween[5];
            mJappyTween[0] = ControlTextFlashing(mJappyPointText, true, UIGame6Config.TWEEN_JPTEXT_TIME);
        }

        /// <summary>
        /// Counts a text from its shown value to targetCount with a speed that grows by powers of
        /// ten, and returns the total seconds. The chips sound loops until the count completes.
        /// </summary>
        private float OnlyWinTextJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, UIGame6Config.CountJumpDelegate onCountJumpEvent, float delayTime, float jumpTime = -1f)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundLoop(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CHIPS_MOVETO_TABLE));

            float allTime = 0;
            long curCount = -1;

            string[] strs = targetText.text.Split(':');

            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out curCount))
            {
                // Breaks the distance into stages: each stage counts up to about a thousand units
                // of its own digit scale at 100 of those units per second.
                long tempDisCount = (curCount - targetCount > 0 ? curCount - targetCount : targetCount - curCount);
                List<float> tempList = new List<float>();
                while (tempDisCount > 0)
                {
                    long tempValue = tempDisCount % 1000;
                    if (tempValue < 100)
                    {
                        // Borrows 1000 so that a stage is not shorter than one second while higher
                        // digits remain. For 2050 the stages are 1050 units (10.5 s) and then 1000
                        // units at ten per step (1 s).
                        tempValue = tempDisCount >= 1000 ? 1000 + tempValue : 0;
                    }
                    allTime += (float)tempValue / 100.0f;
                    tempList.Add((float)tempValue / 100.0f);
                    tempDisCount -= tempValue;
                    // Dividing by 10 after subtracting a stage moves the next stage up one decimal
                    // place. For 1250 the stages are 2.5 s for 250 units and then 1.0 s for 1000
                    // units, 3.5 s in total.
                    tempDisCount /= 10;
                }
                // An empty stage list means that the distance was zero; the target is written and
                // 0 is returned. A distance below 100 produces zero-second stages and also returns
                // 0.
                if (tempList.Count <= 0)
                {
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    return 0f;
                }
                print("all time is " + allTime);
                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }
                long nowCurCount = 0;
                // The tween runs linearly from 0 to allTime over allTime seconds, so its value is
                // the elapsed time, which the stages turn back into a counted amount.
                Tween tempTween = DOTween.To((float value) =>
                {
                    float tempTime = value;
                    // Within the first stage the amount is time × 100. Later stages add time ×
                    // 10^j × 100 until their own duration is used up.
                    if (tempTime <= tempList[0])
                    {
                        nowCurCount = (long)(tempTime * 100f);
                    }
                    else
                    {
                        tempTime -= tempList[0];
                        nowCurCount = (long)(tempList[0] * 100f);
                        int j = 1;
                        while (tempTime > 0 && j < tempList.Count)
                        {
                            float tempVal = tempList[j] - tempTime;
                            if (tempVal > 0)
                            {
                                nowCurCount += (long)(tempTime * Mathf.Pow(10f, j) * 100f);
                            }
                            else
                            {
                                nowCurCount += (long)(tempList[j] * Mathf.Pow(10f, j) * 100f);
                            }
                            tempTime -= tempList[j];
                            j++;
                        }
                    }
                    // The counted amount is applied in the direction of the target and clamped, so
                    // rounding cannot overshoot targetCount.
                    if (curCount > targetCount)
                    {
                        nowCurCount = curCount - nowCurCount;
                        if (nowCurCount < targetCount)
                        {
                            nowCurCount = targetCount;
                        }
                    }
                    else if (curCount < targetCount)
                    {
                        nowCurCount = curCount + nowCurCount;
                        if (nowCurCount > targetCount)
                        {
                            nowCurCount = targetCount;
                        }
                    }

                    SetTextFormat(nowCurCount, targetText, isAddComma, isAddLeftZero, strs);

                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }, 0, allTime, allTime)
                .SetDelay(delayTime)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    // The looping chips sound stops only when this tween completes, including a
                    // kill with completion in StopTweens.
                    LMMonoSingleton<SoundManager>.GetInstance().StopLoopSound();

                });
                mCountJumpTweenLst.Add(tempTween);
            }
            // Returns 0 when the text could not be parsed, so callers waiting on this time do not
            // wait.
            return allTime;
        }
        #endregion
    }
    #endregion
}
