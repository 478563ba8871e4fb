/*
 * Rolls one digit column toward a target, with wraparound and in a direction chosen by the caller.
 * SetCurBouns replaces any running coroutine with one that steps the digit every 0.1 seconds. Each
 * step moves two Text labels so the next digit slides into y = 0. SetTarget changes the target of
 * a running roll, and the loop picks it up on its next check.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
public class TextAnimationtest : MonoBehaviour
{
    [SerializeField]
    private List<Text> mCenterText;
    [SerializeField]
    private List<Text> mOtherText;
    [SerializeField]
    private Text mCurText;
    [SerializeField]
    private Text mTargetText;
    private int curNum;
    private int targetNum;
    private Coroutine coroutine;
    List<Tweener> mJumpTweenerLst = new List<Tweener>();
    private float mJumpDelay = 0.1f;
    private int textHeigh = 40;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetCurBouns(int curNumS, int targetNumS, bool direction, bool final = true)
    {
        // With final set to false, the roll continues from the digit already shown and only the
        // target and direction change.
        if (final)
        {
            this.curNum = curNumS;
        }
        this.targetNum = targetNumS;
        // The previous coroutine is stopped here, so only one coroutine steps the digit.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(IEDoTextUpDown(direction));
    }

    public void SetTarget(int targetNumS)
    {
        this.targetNum = targetNumS;
    }

    IEnumerator IEDoTextUpDown(bool dir)
    {
        while (curNum != targetNum)
        {
            // Completing leftover tweens snaps both labels to their previous end positions before
            // they are placed again.
            while (mJumpTweenerLst.Count > 0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }
            SetUpDownNum(curNum, dir);
            // Upward steps wrap from 9 to 0 and downward steps from 0 to 9. Going up from 8 to 1
            // passes 9 and 0, three steps in all.
            if (dir)
            {
                curNum++;
            }
            else
            {
                curNum--;
            }
            if (curNum < 0)
            {
                curNum = 9;
            }
            else if (curNum > 9)
            {
                curNum = 0;
            }
            yield return new WaitForSeconds(mJumpDelay);
        }
    }
    private void SetUpDownNum(int curN, bool isUp)
    {
        mCurText.text = curN.ToString();
        // Here isUp means counting up: the next digit starts 40 above and slides down to 0 while
        // the current one moves to -40. LastAmountAni uses the reverse convention.
        if (isUp)
        {
            if (curN + 1 > 9)
            {
                curN = 0;
            }
            else
            {
                curN += 1;
            }
        }
        else
        {
            if (curN - 1 < 0)
            {
                curN = 9;
            }
            else
            {
                curN -= 1;
            }
        }
        mTargetText.text = curN.ToString();
        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x, 0);
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x, (isUp ? 1 : -1) * textHeigh);
        DoJumpTweenS(mCurText, (isUp ? -1 : 1) * textHeigh, mJumpDelay);
        DoJumpTweenS(mTargetText, 0, mJumpDelay);
    }

    private Tween DoJumpTweenS(Text target, float endValue, float delay)
    {
        Tweener tw = DOTween.To(() => target.rectTransform.anchoredPosition,
        x => target.rectTransform.anchoredPosition = x, new Vector2(target.rectTransform.anchoredPosition.x, endValue), delay)
        .SetEase(Ease.Linear);
        mJumpTweenerLst.Add(tw);
        return tw;
    }
}
