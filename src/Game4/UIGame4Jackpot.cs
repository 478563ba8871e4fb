/*
 * Animates a nine-digit counter from its current value to a new one on a timer, one digit column
 * at a time. SetValueWithAni records the target and restarts the IEDoTextJump coroutine. On each
 * tick that coroutine moves every unsettled column up by one and passes the digits to
 * SetCenterNumber. SetCenterNumber slides each changed column's visible label out and a second
 * label in with DOTween, then swaps the two lists' entries so mCenterText keeps holding the digits
 * in view. A column stops only after it has wrapped back to its starting digit and then reached
 * its target digit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

namespace Game4
{
    sealed class UIGame4Jackpot : MonoBehaviour
    {
        /// <summary>
        /// One label per digit column, where index 0 is the rightmost column; each entry refers to
        /// the label currently in view.
        /// </summary>
        [SerializeField]
        private List<Text> mCenterText;
        /// <summary>
        /// Second label per column, parked one slot above or below its partner and swapped with
        /// mCenterText after each slide; it needs at least as many entries as mCenterText.
        /// </summary>
        [SerializeField]
        private List<Text> mOtherText;

        public float mAllJumpTime = 1.3f;
        /// <summary>
        /// Also the wait between ticks of IEDoTextJump, so one tick equals one slide.
        /// </summary>
        public float mJumpTime = 0.1f;  //单次数值跳转动画时间 
        public float mJumpDelay = 0.02f;  //单次动画梯队间延迟时间  
        public bool mJumpTemp = true; //true正常跳动，false飞轮效果
        public int mStopChar = 5;
        public long mCurJumpValue;
        public long mToJumpValue;
        /// <summary>
        /// +1 when the target exceeds the current value, otherwise -1 (equal included); it sets
        /// which way digits slide in SetCenterNumber.
        /// </summary>
        private int mJumpSpeed = 0;
        /// <summary>
        /// Tweens started by the previous tick, completed and cleared at the start of the next
        /// animated update.
        /// </summary>
        private List<Tweener> mJumpTweenerLst = new List<Tweener>();
        private Coroutine mJumpCor;

        internal void SetValueWithAni(long value)
        {
            mToJumpValue = value;
            long vSpeed = mToJumpValue - mCurJumpValue;
            mJumpSpeed = vSpeed > 0 ? 1 : -1;
            if (mJumpCor != null)
            {
                StopCoroutine(mJumpCor);
            }
            // StartCoroutine runs IEDoTextJump up to its first yield before returning, so the
            // coroutine reads the old mCurJumpValue; the new value is stored only after that.
            mJumpCor = StartCoroutine(IEDoTextJump());
            mCurJumpValue = value;
        }

        private IEnumerator IEDoTextJump()
        {
            long curValue = mCurJumpValue;
            // Both values are padded to at least nine digits so their columns line up by position.
            char[] cEndVal = mToJumpValue.ToString().PadLeft(9, '0').ToCharArray();
            char[] cCurVal = mCurJumpValue.ToString().PadLeft(9, '0').ToCharArray();
            int curEndCount = 0;
            int[] curEndTurn = new int[cEndVal.Length]; //0:未到调整数值2:到目标值1:过目标值在逆调整目标值
            // Leading columns that already match are settled up front and stay still. A start
            // value of zero skips this, so every column, matching leading zeros included, makes a
            // full turn.
            for (int i = 0; i < curEndTurn.Length; i++)
            {
                if (curValue == 0)
                {
                    break;
                }

                if (cEndVal[i] == cCurVal[i])
                {
                    curEndTurn[i] = 2;
                    curEndCount++;
                }
                else
                {
                    break;
                }
            }

            while (curEndCount < cEndVal.Length)
            {
                char[] cValue = curValue.ToString().PadLeft(9, '0').ToCharArray();
                if (mJumpTemp)
                {
                    // Sequential mode: every unsettled column spins, but only the leftmost
                    // unsettled one (index curEndCount) may change state, so columns stop from
                    // left to right. For example, from 120 to 135 the tens column returns to 2
                    // after 10 ticks and stops on 3 at tick 11. The units column keeps spinning,
                    // returns to 0 at tick 20 and stops on 5 at tick 25.
                    for (int i = 0; i < cValue.Length; i++)
                    {
                        if (curEndTurn[i] != 2)
                        {
                            cValue[i] += (char)1;
                            if (cValue[i] > '9' || cValue[i] < '0')
                            {
                                cValue[i] = (char)48;
                            }
                        }

                        // curEndCount can grow inside this loop, so the next column may begin its
                        // checks in the same tick.
                        if (i == curEndCount)
                        {
                            if (cValue[i] == cCurVal[i] && curEndTurn[i] == 0)
                            {
                                curEndTurn[i] = 1;
                            }

                            if (cValue[i] == cEndVal[i] && curEndTurn[i] == 1)
                            {
                                curEndTurn[i] = 2;
                                curEndCount++;
                            }
                        }
                    }
                }
                else
                {
                    // Flywheel mode: every column checks its own state on every tick, so columns
                    // stop independently of each other and curEndCount only counts how many have
                    // stopped.
                    for (int i = 0; i < cValue.Length; i++)
                    {
                        int index = i;
                        if (curEndTurn[index] != 2)
                        {
                            cValue[i] += (char)1;
                            if (cValue[i] > '9' || cValue[i] < '0')
                            {
                                cValue[i] = (char)48;
                            }
                        }

                        if (cValue[index] == cCurVal[index] && curEndTurn[index] == 0)
                        {
                            curEndTurn[index] = 1;
                        }

                        if (cValue[index] == cEndVal[index] && curEndTurn[index] == 1)
                        {
                            curEndTurn[index] = 2;
                            curEndCount++;
                        }
                    }
                }

                SetCenterNumber(cValue, true);
                // The shown digits are parsed back so the next tick starts from exactly what is on
                // screen.
                curValue = long.Parse(new string(cValue));
                yield return new WaitForSeconds(mJumpTime);
            }
            // Snaps the stored value to the target once every column has settled.
            mCurJumpValue = mToJumpValue;
            mJumpCor = null;
        }

        private void SetCenterNumber(char[] value, bool isTween)
        {
            // The digits are reversed so index 0 is the rightmost digit, matching the column order
            // of the label lists.
            char[] strTime = new char[value.Length];
            value.CopyTo(strTime, 0);
            System.Array.Reverse(strTime);
            string nuevoString = new string(strTime);
            if (!isTween)
            {
                for (int i = 0; i < mCenterText.Count; i++)
                {
                    if (i < nuevoString.Length)
                    {
                        mCenterText[i].text = nuevoString[i].ToString();
                    }
                    else
                    {
                        mCenterText[i].text = "0";
                    }
                }
                return;
            }
            // Unfinished slides are forced to their end first, so the position resets below start
            // from settled labels.
            while (mJumpTweenerLst.Count > 0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }
            // The label height is the distance one digit slides.
            float offsetX = mCenterText[0].rectTransform.sizeDelta.y;
            for (int i = 0; i < mCenterText.Count; i++)
            {
                if (i < nuevoString.Length)
                {
                    mOtherText[i].text = nuevoString[i].ToString();
                }
                else
                {
                    mOtherText[i].text = "0";
                }
                mCenterText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, 0f);
                // The incoming label is parked one slot above when counting up and one slot below
                // otherwise; the outgoing label moves the opposite way.
                mOtherText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, (mJumpSpeed > 0 ? 1 : -1) * offsetX);
                if (mCenterText[i].text != mOtherText[i].text)
                {
                    DoJumpTween(mCenterText[i], (mJumpSpeed > 0 ? -1 : 1) * offsetX, mJumpDelay * i);
                    DoJumpTween(mOtherText[i], 0, mJumpDelay * i);
                    // After the swap, mCenterText again refers to the label sliding into view.
                    Text tmep = mCenterText[i];
                    mCenterText[i] = mOtherText[i];
                    mOtherText[i] = tmep;
                }
            }
        }

        private Tween DoJumpTween(Text target, float endValue, float delay)
        {
            // Tweens only the anchored y to endValue over mJumpTime and keeps x; the tweener is
            // recorded so the next update can complete it.
            Tweener tweener = DOTween.To(() => target.rectTransform.anchoredPosition, x => target.rectTransform.anchoredPosition = x, new Vector2(target.rectTransform.anchoredPosition.x, endValue), mJumpTime);
            mJumpTweenerLst.Add(tweener);
            return tweener;
        }
    }
}
