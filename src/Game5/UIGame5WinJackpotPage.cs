/*
 * Shows a jackpot win popup whose amount counts up from zero to the won value. OpenWinJackpotPage
 * records the start and end times and the target amount. Update then calls UpdateMoney every
 * frame, which sets the text from the elapsed real time. Tapping the close mask during the count
 * skips to the final amount, and a later tap closes the popup. A coroutine also pops the popup
 * once the full animation time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game5
{
    public class UIGame5WinJackpotPage : MonoBehaviour
    {
        [SerializeField] UnityEngine.UI.Text mContentText;
        [SerializeField] UnityEngine.GameObject mAnimatorGameObject;
        [SerializeField] UnityEngine.UI.Button mCloseMask;
        [SerializeField] ParticleSystem mPiaodaiPS;
        /// <summary>
        /// Both times are Time.realtimeSinceStartup timestamps, so the count-up runs on unscaled
        /// time.
        /// </summary>
        float mShowNumberEndTime;
        float mShowNumberStartTime;
        int mShowMoney;
        int mClosetTouchTime;
        // Use this for initialization
        void Start()
        {
            mCloseMask.onClick.AddListener(HandCloseEvent);
        }

        // Update is called once per frame
        void Update()
        {
            UpdateMoney();
        }

        void OnDestroy()
        {
            mContentText = null;
            mAnimatorGameObject = null;
            mPiaodaiPS = null;
        }
        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        void HandCloseEvent()
        {
            // A tap while the count is running, or up to 0.2 s after it ends, skips to the end
            // instead of closing. Moving the end time one second into the past makes UpdateMoney
            // show the full amount, and the next tap fails this test and closes the popup.
            if( mClosetTouchTime == 0 && Time.realtimeSinceStartup < (mShowNumberEndTime + 0.2f))
            {
                mShowNumberEndTime = Time.realtimeSinceStartup - 1f;
                UpdateMoney();
                mAnimatorGameObject.SetActive(false);
            }
            else
            {
                UGUITools.Pop(UGUITools.S_GAME5_WINJACKPOTPAGE);
            }
        }
        public void OpenWinJackpotPage(int iValue, float fAnimationTime)
        {
            // The count ends 2 s before the popup closes itself. For example, with fAnimationTime
            // 5 at real time 10, the count runs from 10 to 13 and the coroutine pops the popup
            // about 5 s later.
            mShowNumberEndTime = fAnimationTime - 2f + Time.realtimeSinceStartup;
            mShowNumberStartTime = Time.realtimeSinceStartup;
            mShowMoney = iValue;
            UpdateMoney();


            if ( mPiaodaiPS != null )
            {
                mPiaodaiPS.Play();
            }
            StartCoroutine(WaitAndDo(fAnimationTime));
        }

        void UpdateMoney()
        {
            // Mathf.Lerp clamps its fraction to the range 0..1. For example, with 1500 at the
            // halfway point it gives 750.
            int iTemp = (int)Mathf.Lerp(0f, (float)mShowMoney, (Time.realtimeSinceStartup - mShowNumberStartTime) / (mShowNumberEndTime - mShowNumberStartTime));
            if( Time.realtimeSinceStartup >= mShowNumberEndTime)
            {
                iTemp = mShowMoney;
            }
            // The text is padded with zeros to the number of digits in the final amount, so 750
            // shows as "0750" and the width stays the same.
            int iDigit = mShowMoney.ToString().Length;
            mContentText.text =  iTemp.ToString().PadLeft(iDigit, '0');
        }

        private IEnumerator WaitAndDo(float waitTime)
        {
            yield return new UnityEngine.WaitForSeconds(waitTime);
            UGUITools.Pop(UGUITools.S_GAME5_WINJACKPOTPAGE);
        }
    }
}
