/*
 * Animates a nine-digit counter as a row of rolling digit texts, with the ones digit first in each
 * list. SetCurBouns stores the start and target and starts IEDoTextJump. Each mJumpTime, that
 * coroutine advances every unsettled digit by one and passes the chars to SetCenterNumber.
 * SetCenterNumber writes the new digits onto mOtherText, slides the pairs that changed and swaps
 * them, so mCenterText always holds the visible texts. SkipAnimation instead writes the final
 * value at once; both paths set IsEnd on UIGame30Root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class TextAnimation : MonoBehaviour {
    #region GETSET

    #endregion

    #region 属性
    /// <summary>
    /// 中间跳动文本
    /// </summary>
    [SerializeField]
    List<Text> mCenterText;

    /// <summary>
    /// 底下跳动文本
    /// </summary>
    [SerializeField]
    List<Text> mOtherText;
    /// <summary>
    /// 跳动速度
    /// </summary>
    public int mJumpSpeed;
    long mCurJumpValue;
    long mToJumpValue;
    bool mJumpTemp = false;
    long index = 0;
    /// <summary>
    /// 数值缓存
    /// </summary>
    Vector3 mCachePos;

    Tween chipTween;
    float time = 0;

    /// <summary>
    /// 跳动动画间隔
    /// </summary>
    public float mJumpTime = 0.1f;

    public float mJumpDelay = 0.02f;

    List<Tweener> mJumpTweenerLst = new List<Tweener>();

    int textHeigh = 35;
    #endregion

    private void Start() {
        mCachePos = new Vector3(-239, 65, 0);
    }

    private void Update() {
    }

    /// <summary>
    /// A num of 0 keeps the stored target, so zero cannot be passed here as a new target.
    /// </summary>
    public void SkipAnimation(int num = 0) {
        StopAllCoroutines();
        if(num!=0) {
            mToJumpValue = num;            
        }

        char[] cEndVal = mToJumpValue.ToString().PadLeft(9, '0').ToCharArray();

        for(int i = 0; i < mCenterText.Count; i++) {
            mCenterText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, 0);
            // Puts each pair at rest: the shown text at 0, and the spare text one height above
            // when mJumpSpeed is positive, otherwise below.
            mOtherText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, (mJumpSpeed > 0 ? 1 : -1) * textHeigh);
        }

        SetCenterNumber(cEndVal, false);

        if(UIGame30Root.GetInstance()!=null) {
            UIGame30Root.GetInstance().IsEnd = true;
        }
    }

    /// <summary>
    /// mJumpSpeed is 1 when the start exceeds the target and -1 otherwise. Its sign picks the slide
    /// direction in SetCenterNumber and SkipAnimation.
    /// </summary>
    public void SetCurBouns(int curNum, long targetNum,int textH) {
        if (curNum > targetNum)
            mJumpSpeed = 1;
        else
            mJumpSpeed = -1;
        mCurJumpValue = curNum;
        mToJumpValue = targetNum;
        textHeigh = textH;
        StartCoroutine(IEDoTextJump());        
    }

    /// <summary>
    /// 执行数字跳动增加
    /// </summary>
    IEnumerator IEDoTextJump() {
        long curValue = mCurJumpValue;

        char[] cEndVal = mToJumpValue.ToString().PadLeft(9, '0').ToCharArray();
        char[] cCurVal = mCurJumpValue.ToString().PadLeft(9, '0').ToCharArray();

        // curEndTurn keeps one state per digit, most significant first: 0 means still spinning, 1
        // means back at its start digit after a full turn, 2 means settled. The leading run of
        // digits that match in start and target is settled at once, unless the start value is 0.
        int curEndCount = 0;
        int[] curEndTurn = new int[cEndVal.Length];
        for(int i = 0; i < curEndTurn.Length; i++) {
            if(curValue==0) {
                continue;
            }
            if(cEndVal[i]==cCurVal[i]) {
                curEndTurn[i] = 2;
                curEndCount++;
            }else {
                break;
            }
        }

        while(curEndCount < cEndVal.Length) {
            char[] cValue = curValue.ToString().PadLeft(9, '0').ToCharArray();
            if(mJumpTemp) {
                curValue = (int)Mathf.Min(curValue + mJumpSpeed, mToJumpValue);
                for(int i = 0; i < cValue.Length; i++) {
                    if(curEndTurn[i]!= 2) {
                        cValue[i]++;
                        cValue[i] = cValue[i] > '9' || cValue[i] < '0' ? (char)48 : cValue[i];
                    }

                    if(i == curEndCount) {
                        if(cValue[i] == cCurVal[i] && curEndTurn[i] == 0) {
                            curEndTurn[i] = 1;
                        }

                        if(cValue[i] == cEndVal[i] && curEndTurn[i] == 1) {
                            curEndTurn[i] = 2;
                            curEndCount++;
                        }
                        continue;
                    }
                }
            }
            else {
                // Example from 12 to 15: the first eight chars are preset as settled, so only the
                // last digit spins. It goes 3,4,…,9,0,1,2, reaching state 1 after ten ticks, then
                // 3,4,5, and settles after thirteen ticks.
                for(int i = 0; i < cValue.Length; i++) {
                    int index = i;
                    if(curEndTurn[index]!= 2) {
                        cValue[i]++;
                        cValue[i] = cValue[i] > '9' || cValue[i] < '0' ? (char)48 : cValue[i];                        

                        if(57 - cValue[i] + cEndVal[i]>5&& curEndTurn[index] == 2) {
                            cValue[i]++;
                            cValue[i] = cValue[i] > '9' || cValue[i] < '0' ? (char)48 : cValue[i];
                        }
                    }

                    // The return to the start digit must be seen before the target can count. A
                    // digit whose target equals its start therefore still spins a full turn.
                    if(cValue[index] == cCurVal[index] && curEndTurn[index] == 0) {
                        curEndTurn[index] = 1;
                    }

                    if(cValue[index] == cEndVal[index] && curEndTurn[index] == 1) {
                        curEndTurn[index] = 2;
                        curEndCount++;
                    }
                }
            }

            SetCenterNumber(cValue, true);
            // Rebuilding curValue from the shown chars makes the next tick start from what is on
            // screen.
            curValue = int.Parse(new string(cValue));
            yield return new WaitForSeconds(mJumpTime);
        }

        if(UIGame30Root.GetInstance() != null) {
            UIGame30Root.GetInstance().IsEnd = true;
        }        
        mCurJumpValue = mToJumpValue;
    }

    /// <summary>
    /// The chars are reversed so that index 0 of the text lists is the ones digit. Text slots past
    /// the value's length show "0".
    /// </summary>
    void SetCenterNumber(char[] value,bool isTween) {
        char[] dddd = new char[value.Length];
        value.CopyTo(dddd, 0);
        System.Array.Reverse(dddd);        
        string valueStr = new string(dddd);
        if(!isTween) {
            for(int i = 0; i < mCenterText.Count; i++) {
                if(i < valueStr.Count()) {
                    mCenterText[i].text =valueStr[i]+string.Empty;
                } else {
                    mCenterText[i].text = "0";
                }
            }
        } else {
            // Unfinished slides are completed first so every pair is at rest before it is laid out
            // again.
            while(mJumpTweenerLst.Count > 0) {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }                        
            for(int i = 0; i < mCenterText.Count; i++) {
                if(i < valueStr.Count()) {
                    mOtherText[i].text = valueStr[i] + string.Empty;
                }
                else {
                    mOtherText[i].text ="0";
                }
                mCenterText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, 0);
                mOtherText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, (mJumpSpeed>0?1:-1) * textHeigh);
                // Only changed digits slide. The pair is then swapped so mCenterText keeps
                // referencing the visible text and mOtherText the spare one.
                if(mCenterText[i].text!=mOtherText[i].text) {
                    DoJumpTween(mCenterText[i], (mJumpSpeed > 0 ? -1 : 1) * textHeigh, mJumpDelay * i);
                    DoJumpTween(mOtherText[i], 0, mJumpDelay * i);
                    Text tc = mCenterText[i];
                    mCenterText[i] = mOtherText[i];
                    mOtherText[i] = tc;
                }
            }
        }        
    }

    /// <summary>
    /// 数字动画
    /// </summary>
    /// <param name="target">控制数字增加的文本对象</param>
    Tween DoJumpTween(Text target, float endValue, float delay) {
        // Each slide lasts mJumpTime, the same as the coroutine's tick interval.
        Tweener tweener = DOTween.To(() => target.rectTransform.anchoredPosition, x => target.rectTransform.anchoredPosition = x, new Vector2(target.rectTransform.anchoredPosition.x, endValue), mJumpTime);
        mJumpTweenerLst.Add(tweener);
        return tweener;
    }

    void AnimationA() {
    }
}
