/*
 * Shows a jackpot win as a number that counts up from zero to the won amount, zero-padded to the
 * final value's digit count. Then it applies the player's final chip total and pops this page.
 * OpenWinJackpotPage sets the value, timing and player, and Update recalculates the shown number
 * every frame. A tap during the count, or within 0.2 s after it, jumps to the full number and
 * hides the animator object. A later tap, or the coroutine after fAnimationTime, sets the chips
 * and pops the page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class UIGame4WinJackpotPage : MonoBehaviour
{
    [SerializeField]
    Text mContentText;
    [SerializeField]
    GameObject mAnimatorGameObject;
    [SerializeField]
    Button mCloseMask;
    float mShowNumberEndTime;
    float mShowNumberStartTime;
    int mShowMoney;
    int mClosetTouchTime;

    long mFinalJetton;
    UIGame4Player mMyselfPlayer;
    void Start()
    {
        mCloseMask.onClick.AddListener(HandCloseEvent);
    }

    private void Update()
    {
        UpdateMoney();
    }

    void OnDestroy()
    {
        mContentText = null;
        mAnimatorGameObject = null;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void HandCloseEvent()
    {
        // Moving the end time one second into the past makes UpdateMoney show the full value; the
        // page stays open until the next tap or the coroutine.
        if (mClosetTouchTime == 0 && Time.realtimeSinceStartup < mShowNumberEndTime + 0.2f)
        {
            mShowNumberEndTime = Time.realtimeSinceStartup - 1.0f;
            UpdateMoney();
            mAnimatorGameObject.SetActive(false);
            return;
        }
        if (mMyselfPlayer != null)
        {
            mMyselfPlayer.SetChips(mFinalJetton);
        }
        UGUITools.Pop(UGUITools.S_GAME4WINJACKPOTPAGE);
    }

    public void OpenWinJackpotPage(int iValue,float fAnimationTime,long finalJetton,UIGame4Player myselfPlayer)
    {
        mMyselfPlayer = myselfPlayer;
        mFinalJetton = finalJetton;
        // The count ends 2 s before the page closes, e.g. fAnimationTime 5 gives a 3 s count and 2
        // s of the final number.
        mShowNumberEndTime = fAnimationTime - 2.0f + Time.realtimeSinceStartup;
        mShowNumberStartTime = Time.realtimeSinceStartup;
        mShowMoney = iValue;
        UpdateMoney();
        StartCoroutine(WaitAndDo(fAnimationTime));
    }

    void UpdateMoney()
    {
        // Mathf.Lerp clamps its factor to 0..1, e.g. value 1000 at 1.5 s of a 3 s count gives 500,
        // padded to "0500".
        int showValue = (int)Mathf.Lerp(0, mShowMoney, (Time.realtimeSinceStartup - mShowNumberStartTime) / (mShowNumberEndTime - mShowNumberStartTime));
        if (Time.realtimeSinceStartup >= mShowNumberEndTime)
        {
            showValue = mShowMoney;
        }
        int mStringLen = mShowMoney.ToString().Length;
        mContentText.text = showValue.ToString().PadLeft(mStringLen,'0');
    }

    IEnumerator WaitAndDo(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (mMyselfPlayer != null)
        {
            mMyselfPlayer.SetChips(mFinalJetton);
        }
        UGUITools.Pop(UGUITools.S_GAME4WINJACKPOTPAGE);
    }
}
