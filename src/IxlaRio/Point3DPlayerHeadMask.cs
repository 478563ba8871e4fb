/*
 * Shows a seat's turn countdown by driving a material's "_Angle" and color from the elapsed
 * fraction of the turn, measured in real time. PlayTimeCutDown starts or resumes the countdown
 * from millisecond values. Update then advances it each frame, plays the timeout sound once in the
 * last three seconds and hides the object when time runs out. CloseAnimation stops it early
 * without sound.
 */
using UnityEngine;

namespace IxlaRio
{
    public class Point3DPlayerHeadMask : MonoBehaviour
    {
        [SerializeField]
        private Material m_HeadMaskMaterial;
        /// <summary>
        /// Gradient stops for UpdateImageColor. They are shared by every instance.
        /// </summary>
        private static Color redColor = new Color(0.8980392f, 0.3019608f, 0.3019608f, 1);
        private static Color yellowColor = new Color(0.91764706f, 0.87058824f, 0.24313726f, 1);
        private static Color blueColor = new Color(0.38039216f, 0.9254902f, 0.43137255f, 1);

        /// <summary>
        /// Fraction of the countdown already elapsed, from 0 to 1. It drives both the angle and the
        /// color.
        /// </summary>
        private float _curFillAmount = 1;

        private float mStartChangeTime;
        private float mTotalTime;
        private bool mIsStartFillAmount = false;
        private bool mIsPlayrLastThreeSound;
        private Coroutine mNoticCor;

        private void Start()
        {
        }

        private void Update()
        {
            if (mIsStartFillAmount)
            {
                // Uses unscaled real time, so pausing or scaling game time does not slow the
                // countdown.
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;

                    gameObject.SetActive(false);
                }
                else
                {
                    _curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                    UpdateImageColor();

                    // The sound plays once, when 3 seconds or less remain. The flag keeps it from
                    // repeating.
                    if (!mIsPlayrLastThreeSound
                        && mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_TIME_OUT));
                        mIsPlayrLastThreeSound = true;
                    }
                }
            }
        }

        private void OnDestroy()
        {
        }

        public void PlayTimeCutDown(int iCurTime, int iTotalTime)
        {
            // Backdates the start so that a countdown can resume partway. For example, a total of
            // 15000 ms with 12000 ms remaining starts 3 s in the past, giving a fill of 0.2.
            mStartChangeTime = Time.realtimeSinceStartup - (iTotalTime - iCurTime) / 1000f;
            mTotalTime = iTotalTime / 1000f;

            gameObject.SetActive(true);

            _curFillAmount = 1 - (float)iCurTime / (float)iTotalTime * 1;

            UpdateImageColor();

            mIsStartFillAmount = true;

            mIsPlayrLastThreeSound = false;
        }

        public void UpdateImageColor()
        {
            if (m_HeadMaskMaterial != null)
            {
                // The elapsed fraction becomes degrees: 0.5 maps to 180.
                m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360);
            }

            // The color shifts in bands. Below 0.25 it is blueColor. From 0.25 to 0.5 it blends to
            // yellowColor. It holds yellow until 0.625, then blends to redColor by 0.75 and stays
            // red.
            if (_curFillAmount >= 0.75f)
            {
                m_HeadMaskMaterial.color = redColor;
            }
            else if (_curFillAmount >= 0.5f)
            {
                m_HeadMaskMaterial.color = yellowColor;
                m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, _curFillAmount < 0.625f ? 0 : (_curFillAmount - 0.625f) * 8f);
            }
            else
            {
                m_HeadMaskMaterial.color = blueColor;
                m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, _curFillAmount < 0.25f ? 0 : (_curFillAmount - 0.25f) * 4f);
            }
        }

        public void CloseAnimation()
        {
            mIsStartFillAmount = false;
            // Setting the sound flag here keeps the timeout sound from playing after an early
            // stop.
            mIsPlayrLastThreeSound = true;

            gameObject.SetActive(false);

            mStartChangeTime = -1;
        }
    }
}
