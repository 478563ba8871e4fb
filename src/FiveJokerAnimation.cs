/*
 * Animates one rolling digit that steps through 0–9 until it shows a target digit. SetCurBouns
 * stores the start and target, stops any running roll and starts IEDoTextUpDown. Each step, that
 * coroutine hands the current digit to SetUpDownNum, which slides the current and next digit by
 * one text height with DOTween. Every step and every restart first completes the tweens kept in
 * mJumpTweenerLst, which snaps both texts to their end positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FiveJokerAnimation: MonoBehaviour {    
    #region GETSET

    #endregion
    #region 属性
    /// <summary>
    /// 当前文本
    /// </summary>
    [SerializeField]
    Text mCurText;

    /// <summary>
    /// 目标文本
    /// </summary>
    [SerializeField]
    Text mTargetText;    

    private int curNum;
    private int targetNum;
    private List<Tweener> mJumpTweenerLst = new List<Tweener>();

    private Coroutine coroutine;
    private float mJumpDelay = 0.1f;
    private int textHeigh = 40;
    #endregion

    private void Start() {

    }

    private void Update() {

    }

    /// <summary>
    /// When direction is true, digits count upward and slide downward out of view; txtH is the
    /// slide distance in UI units.
    /// </summary>
    public void SetCurBouns(int curNumS,int targetNumS, bool direction,int txtH = 40) {
        curNum = curNumS;
        targetNum = targetNumS;
        textHeigh = txtH;
        if(coroutine!=null) {            
            StopCoroutine(coroutine);
            while(mJumpTweenerLst.Count>0) {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }           
        }

        coroutine=StartCoroutine(IEDoTextUpDown(direction));
    }

    public void SetCurBNums(string i) {
        mCurText.text = i.ToString();
        mTargetText.text = i.ToString();
        curNum =int.Parse(i);
    }

    public void SetTarget(int targetNumS) {
        targetNum = targetNumS;
    }

    /// <summary>
    /// Example counting up from 8 to a target of 1: the steps show 8→9, 9→0 and 0→1, after which
    /// curNum equals 1 and the loop ends, three steps in all.
    /// </summary>
    IEnumerator IEDoTextUpDown(bool dir) {
        while(curNum!=targetNum) {            
            while(mJumpTweenerLst.Count > 0) {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }

            SetUpDownNum(curNum, dir);            

            if(dir) {
                curNum++;
            }else {
                curNum--;
            }

            // Keeps curNum in 0–9 so it matches the digit SetUpDownNum just put on mTargetText.
            if(curNum<0) {
                curNum = 9;
            }else if(curNum > 9) {
                curNum = 0;
            }
            yield return new WaitForSeconds(mJumpDelay);
        }
    }

    void SetUpDownNum(int curN,bool isUp) {
        mCurText.text = curN.ToString();
        if(isUp) {
            if(curN + 1 > 9) {
                curN = 0;
            }
            else {
                curN++;
            }
        }else {
            if(curN - 1 < 0) {
                curN = 9;
            } else {
                curN--;
            }
        }

        mTargetText.text = curN.ToString();

        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x,0);
        // mCurText returns to 0 every step because it slid away in the previous one. The incoming
        // digit starts one height above when counting up and one height below when counting down.
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x,(isUp ? 1 : -1) * textHeigh);

        DoJumpTweenS(mCurText, (isUp?-1:1) * textHeigh, mJumpDelay);
        DoJumpTweenS(mTargetText,0, mJumpDelay);
    }
  
    /// <summary>
    /// 数字动画
    /// </summary>
    /// <param name="target">控制数字增加的文本对象</param>
    Tween DoJumpTweenS(Text target, float endValue, float delay) {
        // The delay argument sets the tween's duration, so each slide takes as long as one step of
        // the coroutine.
        Tweener tweener = DOTween.To(() => target.rectTransform.anchoredPosition, x => target.rectTransform.anchoredPosition = x, new Vector2(target.rectTransform.anchoredPosition.x, endValue), delay).SetEase(Ease.Linear);
        mJumpTweenerLst.Add(tweener);
        return tweener;
    }

}
