/*
 * Shows a jackpot win as a row of digits that drop into place one after another. Play writes one
 * digit per text, hides the digits at the start height and starts JackpotWinControl. That
 * coroutine reveals and tweens each digit, waits, then hides the panel. The first click on the
 * control button snaps every digit into place and cancels the auto-close; the second click closes
 * the panel. Stop and OnDisable end the coroutine and the tweens from outside.
 */
using ClientProto;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 彩池中奖展示
/// </summary>
public class UIPointJackpotWin : MonoBehaviour
{
    [SerializeField]
    private Text[] mJackpotCountText;
    [SerializeField]
    private Button mControlButton;
    /// <summary>
    /// Target height of the digits; Init replaces it with the layout height of text 0.
    /// </summary>
    [SerializeField]
    private float mPositionToY;
    /// <summary>
    /// Start height of the digits; Init replaces it with the layout height of text 1, so Init must
    /// run before Play for the layout heights to apply.
    /// </summary>
    [SerializeField]
    private float mPositionFromY = -20f;

    /// <summary>
    /// Clicks since the last Play; only the first and second clicks act.
    /// </summary>
    int mCurClickCount;
    float mTextFlyTime = 0.3f;
    float mTextGapTime = 0.1f;
    float mTotalTime = 5f;

    DG.Tweening.Tweener[] mTextTweener;

    private Coroutine mProgressCor;

    /// <summary>
    /// Stays true until the second click. If the coroutine finishes while it is still true, the
    /// digits are snapped into place before the panel hides.
    /// </summary>
    private bool mIsInGap = true;

    #region MonoBehavior functions
    void OnDisable()
    {
        // Play adds this listener on every showing, so removing it here keeps one listener per
        // showing.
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
    public void Init()
    {
        mPositionToY = mJackpotCountText[0].transform.localPosition.y;
        mPositionFromY = mJackpotCountText[1].transform.localPosition.y;
    }
    void OnDestroy()
    {
        mJackpotCountText = null;
        mControlButton = null;
        mProgressCor = null;
        mTextTweener = null;
    }

    private void HandleControlButtonEvent()
    {
        mCurClickCount++;
        // The first click ends the drop animation and the auto-close timer, leaving the digits on
        // screen until a second click.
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
            gameObject.SetActive(false);
        }
    }
    #endregion

    #region Public methods
    public void Stop()
    {
        StopTextAnim();
        if (mProgressCor != null)
        {
            StopCoroutine(mProgressCor);
            mProgressCor = null;
        }
        gameObject.SetActive(false);
    }

    public void Play(long jackpotValue)
    {
        mIsInGap = true;
        mControlButton.onClick.AddListener(HandleControlButtonEvent);
        mCurClickCount = 0;
        // One tweener slot per digit text, filled as the coroutine reaches each digit.
        mTextTweener = new DG.Tweening.Tweener[mJackpotCountText.Length];

        gameObject.SetActive(true);
        ResetTextPosition(jackpotValue);
        mProgressCor = StartCoroutine(JackpotWinControl());
    }
    #endregion

    #region Private methods
    private System.Collections.IEnumerator JackpotWinControl()
    {
        for (int i = 0; i < mJackpotCountText.Length; i++)
        {
            if (mJackpotCountText[i] != null)
            {
                // Each digit waits mTextGapTime (0.1 s) and then flies for mTextFlyTime (0.3 s).
                // With five digits, the last one starts at 0.5 s, and the panel hides mTotalTime
                // (5 s) later.
                yield return new WaitForSeconds(mTextGapTime);
                mJackpotCountText[i].gameObject.SetActive(true);
                mTextTweener[i] = mJackpotCountText[i].transform.DOLocalMoveY(mPositionToY, mTextFlyTime).SetEase(DG.Tweening.Ease.InQuad);
            }
        }

        yield return new WaitForSeconds(mTotalTime);
        if (mIsInGap)
        {
            StopTextAnim();
        }
        gameObject.SetActive(false);
        mProgressCor = null;
    }

    private void ResetTextPosition(long jackpotValue = 0)
    {
        for (int i = 0; i < mJackpotCountText.Length; i++)
        {
            if (mJackpotCountText[i] != null)
            {
                mJackpotCountText[i].transform.localPosition = new Vector3(mJackpotCountText[i].transform.localPosition.x, mPositionFromY);
                // Text i gets the i-th decimal digit counted from the right. For 4023 with four
                // texts, texts 0 to 3 show 3, 2, 0 and 4; any higher texts show 0.
                mJackpotCountText[i].text = (jackpotValue / (long)System.Math.Pow(10, i) % 10).ToString();
                mJackpotCountText[i].gameObject.SetActive(false);
            }
        }
    }

    private void StopTextAnim()
    {
        if (mTextTweener == null)
        {
            return;
        }
        for (int i = 0; i < mTextTweener.Length; i++)
        {
            // Kill(true) completes each running tween. Every digit is then set to the target
            // height and shown, whether or not its tween had started.
            if (mTextTweener[i] != null && mTextTweener[i].IsPlaying())
            {
                mTextTweener[i].Kill(true);
            }
            mJackpotCountText[i].transform.localPosition = new Vector3(mJackpotCountText[i].transform.localPosition.x, mPositionToY);
            mJackpotCountText[i].gameObject.SetActive(true);
        }
    }
    #endregion
}
