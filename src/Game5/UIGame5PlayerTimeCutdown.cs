/*
 * Shows a countdown as an image whose fill grows from 0 to 1 as time runs out. Its tint moves from
 * blueColor through yellowColor to redColor. PlayTimeCutDown starts it from a remaining time and a
 * total time in milliseconds. Update then recomputes the fill from the real-time clock each frame,
 * fires the timeout sound and UIGame5Root's GirlShootingTable once in the last three seconds, and
 * hides the object when the total has passed. CloseAnimation stops it early.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game5
{
    /// <summary>
    /// 时间倒计时
    /// </summary>
    public class UIGame5PlayerTimeCutdown : MonoBehaviour
    {
        private static Color redColor = new Color(229.0f / 255, 77.0f / 255, 77.0f / 255, 1);
        private static Color yellowColor = new Color(234.0f / 255, 222.0f / 255, 62.0f / 255, 1);
        private static Color blueColor = new Color(97.0f / 255, 236.0f / 255, 110.0f / 255, 1);

        [SerializeField]
        private Image mCutTimeImage2;

        /// <summary>
        /// Real-time moment at which the full countdown would have begun, so elapsed time is always
        /// measured from here.
        /// </summary>
        private float mStartChangeTime;
        private float mTotalTime;
        private bool mIsStartFillAmount;
        private bool mIsPlayrLastThreeSound;
        private Coroutine mNoticCor;

        private void Start()
        {
        }

        private void Update()
        {
            if (mIsStartFillAmount)
            {
                // Time.realtimeSinceStartup ignores Time.timeScale. Deactivating this object stops
                // Update until PlayTimeCutDown reactivates it.
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    mCutTimeImage2.gameObject.SetActive(false);
                    this.gameObject.SetActive(false);
                }
                else
                {
                    mCutTimeImage2.fillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                    UpdateImageColor();

                    // The flag limits the sound and GirlShootingTable to one call per countdown;
                    // PlayTimeCutDown resets it.
                    if (!mIsPlayrLastThreeSound
						&& (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime)) <= 3.0f)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_TIME_OUT));
                        mIsPlayrLastThreeSound = true;
						UIGame5Root.GetInstance().GirlShootingTable();
                    }
                }
            }
        }

        void OnDestroy()
        {
            mCutTimeImage2 = null;
        }

        /// <summary>
        /// 开始倒计时 
        /// </summary>
        /// <param name="iCurTime">毫秒表示的倒计时</param>
        /// <param name="iTotalTime">毫秒表示的总的倒计时</param>
        public void PlayTimeCutDown(int iCurTime, int iTotalTime)
        {
            // Backdates the start by the time already used. For example, 5000 ms left of 15000
            // puts the start 10 s in the past with a 15 s total.
            mStartChangeTime = Time.realtimeSinceStartup - (iTotalTime - iCurTime) / 1000.0f;
            mTotalTime = iTotalTime / 1000.0f;

            this.gameObject.SetActive(true);
            mCutTimeImage2.gameObject.SetActive(true);
            // Equals the elapsed fraction: 1 - 5000/15000 ≈ 0.667, matching 10/15. iTotalTime must
            // be non-zero.
            mCutTimeImage2.fillAmount = 1.0f - ((float)iCurTime / (float)iTotalTime) * 1.0f;
            UpdateImageColor();

            mIsStartFillAmount = true;
            mIsPlayrLastThreeSound = false;
        }

        public void UpdateImageColor()
        {
            // Bands by fill: below 0.25 plain blueColor, 0.25 to 0.5 blending toward yellowColor,
            // 0.5 to 0.625 plain yellowColor, 0.625 to 0.75 blending toward redColor, then solid
            // redColor. For example, fill 0.6875 gives (0.6875 - 0.625) * 8 = 0.5, halfway from
            // yellow to red.
            if (mCutTimeImage2.fillAmount >= 0.75f)
            {
                mCutTimeImage2.color = redColor;
            }
            else if (mCutTimeImage2.fillAmount >= 0.5f)
            {
                mCutTimeImage2.color = yellowColor;
                mCutTimeImage2.color = Color.Lerp(yellowColor, redColor, mCutTimeImage2.fillAmount < 0.625f ? 0.0f : (mCutTimeImage2.fillAmount - 0.625f) * 8);
            }
            else
            {
                mCutTimeImage2.color = blueColor;
                mCutTimeImage2.color = Color.Lerp(blueColor, yellowColor, mCutTimeImage2.fillAmount < 0.25f ? 0.0f : (mCutTimeImage2.fillAmount - 0.25f) * 4);
            }
        }

        public void CloseAnimation()
        {
            mIsStartFillAmount = false;
            // Kills any DOTween tweens on the image without completing them.
            mCutTimeImage2.DOKill(false);
            mIsPlayrLastThreeSound = true;
            this.gameObject.SetActive(false);
            mStartChangeTime = -1;
        }
    }
}
