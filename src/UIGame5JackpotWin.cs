/*
 * Plays the jackpot-win banner: Play writes one digit of the amount into each text, then a
 * coroutine reveals the digits one at a time. Each digit flies up from mPositionFromY to
 * mPositionToY; the coroutine then waits five seconds and hides the banner. The first click on the
 * control button snaps every digit into place and stops the coroutine, leaving the banner up, and
 * the second click hides it. Stop and OnDisable end the coroutine and tweens the same way.
 */
using DominoProto;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame5JackpotWin : MonoBehaviour
{
    [SerializeField] Text[] mJackpotCountText;
    [SerializeField] Button mControlButton;
    /// <summary>
    /// Rest and start heights of the digits; Init overwrites both from texts 0 and 1.
    /// </summary>
    [SerializeField] float mPositionToY;
    [SerializeField] float mPositionFromY = -20f;
    /// <summary>
    /// Counts clicks since the last Play; only the first and second clicks act.
    /// </summary>
    private int mCurClickCount;
    private float mTextFlyTime = 0.3f;
    private float mTextGapTime = 0.1f;

    /// <summary>
    /// One tween per digit text, the same length as mJackpotCountText; entries stay null until
    /// their digit is revealed.
    /// </summary>
    Tweener[] mTextTweener;
    Coroutine mProgressCor;
    float mTotalTime = 5f;

    /// <summary>
    /// Cleared by the second click and checked when the coroutine finishes.
    /// </summary>
    bool mIsInGap = true;

    private void OnDisable()
    {
        // Play adds the listener each time, so removing it here keeps registrations from piling up
        // across plays.
        mControlButton.onClick.RemoveListener(HandleControlButtonEvent);
        if (mProgressCor != null)
        {
            StopCoroutine(mProgressCor);
            mProgressCor = null;
        }
        if (mTextTweener != null)
        {
            StopTextAnim();
        }
    }       

    /// <summary>
    /// Precondition: at least two texts, with text 0 at the rest height and text 1 at the start
    /// height when this runs.
    /// </summary>
    public void Init()
    {
        mPositionToY = mJackpotCountText[0].transform.localPosition.y;
        mPositionFromY = mJackpotCountText[1].transform.localPosition.y;
    }

    private void OnDestroy()
    {
        mJackpotCountText = null;
        mControlButton = null;
        mProgressCor = null;
        mTextTweener = null;
    }

    void HandleControlButtonEvent()
    {
        mCurClickCount++;
        if (mCurClickCount == 1)
        {
            StopTextAnim();
            if (mProgressCor != null)
            {
                StopCoroutine(mProgressCor);
                mProgressCor = null;
            }
        }
        if (mCurClickCount == 2)
        {
            mIsInGap = false;
            this.gameObject.SetActive(false);
        }
       
    }

    public void Stop()
    {
        StopTextAnim();
        if (mProgressCor != null)
        {
            StopCoroutine(mProgressCor);
            mProgressCor = null;
        }
        this.gameObject.SetActive(false);
    }

    public void Play(long jackpotValue)
    {
        mIsInGap = true;
        mControlButton.onClick.AddListener(HandleControlButtonEvent);
        mCurClickCount = 0;
        mTextTweener = new Tweener[mJackpotCountText.Length];
        this.gameObject.SetActive(true);
        ResetTextPosition(jackpotValue);
        mProgressCor = StartCoroutine(JackpotWinControl());
    }

    /// <summary>
    /// Timing: each non-null text waits 0.1 s, then flies for 0.3 s; with four digits the last
    /// starts at 0.4 s and the banner hides 5 s later, at about 5.4 s.
    /// </summary>
    IEnumerator JackpotWinControl()
    {
        for (int i = 0; i < mJackpotCountText.Length; i++)
        {
            if (mJackpotCountText[i] != null)
            {
                yield return new WaitForSeconds(mTextGapTime);
                mJackpotCountText[i].gameObject.SetActive(true);
                mTextTweener[i] = mJackpotCountText[i].transform.DOLocalMoveY(mPositionToY, mTextFlyTime).SetEase(Ease.InQuad);
            }
        }
        yield return new WaitForSeconds(mTotalTime);
        if (mIsInGap)
        {
            StopTextAnim();
        }
        this.gameObject.SetActive(false);
        mProgressCor = null;
    }

    void ResetTextPosition(long jackpotValue = 0)
    {
        for (int i = 0; i < mJackpotCountText.Length; i++)
        {
            if (mJackpotCountText[i] != null)
            {
                // The two-argument Vector3 constructor sets z to 0.
                mJackpotCountText[i].transform.localPosition = new Vector3(
                    mJackpotCountText[i].transform.localPosition.x, mPositionFromY);
                // Text i shows the digit for 10^i, e.g. 4823 gives 3, 2, 8, 4 for i = 0..3;
                // the power of ten is taken as long, so the digit arithmetic stays exact.
                mJackpotCountText[i].text = (jackpotValue / (long)System.Math.Pow(10, i) % 10).ToString();
                mJackpotCountText[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Completes each running tween, then forces every digit to its rest height and shows it, so
    /// the full amount is visible even if the coroutine had not reached every digit.
    /// </summary>
    void StopTextAnim()
    {
        if (mTextTweener == null)
        {
            return;
        }
        for (int i = 0; i < mTextTweener.Length; i++)
        {
            if (mTextTweener[i] != null && mTextTweener[i].IsPlaying())
            {
                // Kill(true) completes the tween before killing it, so it ends at its target.
                mTextTweener[i].Kill(true);
            }

            mJackpotCountText[i].transform.localPosition = new Vector3(
                mJackpotCountText[i].transform.localPosition.x, mPositionToY);
            mJackpotCountText[i].gameObject.SetActive(true);

        }
    }
}
