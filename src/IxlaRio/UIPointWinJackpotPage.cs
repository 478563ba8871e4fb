/*
 * Shows a jackpot win as a number that counts up from zero, then closes itself. OpenWinJackpotPage
 * sets a count window that ends two seconds before the close, and it starts the ribbon particles
 * and the close coroutine. Update redraws the number every frame through UpdateMoney. A tap during
 * the count, or within 0.2 s after it, jumps straight to the full amount.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

namespace IxlaRio
{
    public class UIPointWinJackpotPage : MonoBehaviour
    {
        [SerializeField]
        private Text mContentText;
        [SerializeField]
        private GameObject mAnimatorGameObject;

        [SerializeField]
        private Button mCloseMask;
        //飘带特效
        [SerializeField]
        private ParticleSystem mPiaodaiPS;

        private float mShowNumberEndTime; //展示数字的瞬间结束有  个时间
        private float mShowNumberStartTime;
        private int mShowMoney;

        private int mClosetTouchTime = 0;

        private void Start()
        {
            mCloseMask.onClick.AddListener(HandCloseEvent);
        }
        void Update()
        {
            UpdateMoney();
        }

        private void OnDestroy()
        {
            mContentText = null;
            mAnimatorGameObject = null;
            mPiaodaiPS = null;
        }

        private void OnEnable()
        {

        }

        private void OnDisable()
        {

        }

        private void HandCloseEvent()
        {
            if (mClosetTouchTime == 0 && Time.realtimeSinceStartup < (mShowNumberEndTime + 0.2f))
            {
                // With the end a second in the past, UpdateMoney's end check forces the full
                // amount at once.
                mShowNumberEndTime = Time.realtimeSinceStartup - 1.0f;

                UpdateMoney();
                mAnimatorGameObject.SetActive(false);
            }
        }

        public void OpenWinJackpotPage(int iValue, float fAnimationTime)
        {
            // Example: fAnimationTime 5 at realtime 100 gives start 100 and end 103, so the full
            // amount shows for the last two seconds.
            mShowNumberEndTime = fAnimationTime - 2.0f + Time.realtimeSinceStartup;
            mShowNumberStartTime = Time.realtimeSinceStartup;
            mShowMoney = iValue;

            UpdateMoney();
            if (mPiaodaiPS != null)
            {
                mPiaodaiPS.Play();
            }
            StartCoroutine(WaitAndDo(fAnimationTime));
        }

        private void UpdateMoney()
        {
            // Mathf.Lerp clamps the fraction to 0..1. At 101.5 in that example, 1000 shows as 500.
            int iShowValue = (int)Mathf.Lerp(0, mShowMoney, (Time.realtimeSinceStartup - mShowNumberStartTime) / (mShowNumberEndTime - mShowNumberStartTime));

            if (Time.realtimeSinceStartup >= mShowNumberEndTime)
            {
                iShowValue = mShowMoney;
            }
            //设置字符串左侧补零
            int iMaxShowMoneyLength = mShowMoney.ToString().Length;
            mContentText.text = (iShowValue.ToString()).PadLeft(iMaxShowMoneyLength, '0');
        }

        private IEnumerator WaitAndDo(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            UGUITools.Pop(UGUITools.S_GAME5_JACKPOTPAGE);
        }
    }
}
