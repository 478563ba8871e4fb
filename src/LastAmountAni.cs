/*
 * Rolls one digit column from a start value to a target, one step at a time, then raises aniEnd.
 * Each step writes the current digit and its neighbour into two Text labels. DOTween then moves
 * them vertically so the new digit slides into the resting position at y = 20. SetCurBouns starts
 * the coroutine, and StopTextUpDown halts it without raising aniEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LotteryProto;
using UnityEngine.UI;
using DG.Tweening;

public class LastAmountAni : MonoBehaviour {

    [SerializeField]
    private Text mCurText;

    [SerializeField]
    private Text mTargetText;

    private Coroutine corution;
    private int curNum;
    private int targetNum;
    List<Tweener> mJumpTweenerLst = new List<Tweener>();
    /// <summary>
    /// Vertical distance a label travels off or onto the resting line.
    /// </summary>
    private int textHeigh = 140;
    private float delaying = 0.5f;

    public delegate void AniEnd();
    public event AniEnd aniEnd = null;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetCurTargetPos(int x)
    {
        mCurText.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, mCurText.GetComponent<RectTransform>().anchoredPosition.y);
        mTargetText.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, mTargetText.GetComponent<RectTransform>().anchoredPosition.y);
    }

    public void SetCurTargetActive(bool isT)
    {
        mCurText.gameObject.SetActive(isT);
        mTargetText.gameObject.SetActive(isT);
    }

    public void StopTextUpDown()
    {
        if(corution != null)
        {
            StopCoroutine(corution);
        }
    }

    public void SetCurBouns(int curNumS, int targetNumS)
    {
        this.curNum = curNumS;
        this.targetNum = targetNumS;
        // Spreads about 0.7 seconds over the whole roll: going from 2 to 7 is five steps of 0.14
        // seconds each.
        this.delaying = 0.7f / Mathf.Abs(curNum - targetNum);
        SetCurTargetActive(true);
        corution = StartCoroutine(IEDoTextUpDown());
    }
    IEnumerator IEDoTextUpDown()
    {
        // Ends on the target or when the digit leaves 0..9; there is no wraparound.
        while (curNum != targetNum && curNum >= 0 && curNum <= 9)
        {
            // Completing leftover tweens snaps both labels to their previous end positions before
            // they are placed again.
            while (mJumpTweenerLst.Count > 0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }
            if (curNum < targetNum)
            {
                SetUpDownNum(curNum, false);
                curNum++;
            }
            else
            {
                // Counting down passes isUp = true: the lower digit starts at y = 140 and drops in
                // while the old one moves to -140. Counting up mirrors this from below.
                SetUpDownNum(curNum, true);
                curNum--;
            }
            yield return new WaitForSeconds(delaying);
        }
        // Raised whenever the loop exits, including when it exits by leaving 0..9.
        if(this.aniEnd != null)
        {
            Debug.Log("进入结束");
            this.aniEnd();
        }
    }
    void SetUpDownNum(int curN, bool isUp)
    {

        mCurText.text = curN.ToString();
        mTargetText.text = isUp ? (curN - 1).ToString() : (curN + 1).ToString();
        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x, 20);
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x, (isUp ? 1 : -1) * textHeigh);
        DoJumpTweenS(mCurText, (isUp ? -1 : 1) * textHeigh, delaying);
        DoJumpTweenS(mTargetText, 20, delaying);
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
