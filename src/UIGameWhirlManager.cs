/*
 * Moves a set of UI elements between two layouts, one used for VerticalScreen and one for any
 * other status. Each target is tweened toward a matching reference RectTransform in position,
 * scale and rotation, and its size and sprite are swapped. The current status is kept in
 * CurSceneStaus. ChangeWhirl and the test button change it and then animate through DoWhirl, while
 * InitWhirl jumps straight to the layout without tweening. DoWhirl keeps the tweens it starts in
 * TweenerLst so that the next call can finish them first through StopAllTween.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;//使用EventTrigger//协程//文本组件
using UnityEngine;
using UnityEngine.UI;//游戏平台
using System;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
public class UIGameWhirlManager : MonoBehaviour
{
    [SerializeField]
    private Button mTextButton;

    enSceneStatus CurSceneStaus;
    [Tooltip("将要旋转的对象和它对应的位置存在这里面")]
    [SerializeField]
    private List<TFData> mTargetWhirl = new List<TFData>() { new TFData() };
    /// <summary>
    /// Holds the move, scale and rotate tweens for each animated target from the latest DoWhirl
    /// call, and is emptied by StopAllTween.
    /// </summary>
    List<Tweener> TweenerLst = new List<Tweener>();
    [SerializeField]
    private float WhirlTime = 0.5f;
    void Start()
    {
        if (mTextButton) mTextButton.onClick.AddListener(TestClick);
    }
    void OnDestroy()
    {
        if (mTextButton) mTextButton.onClick.RemoveListener(TestClick);
        mTextButton = null;
        mTargetWhirl = null;
        TweenerLst = null;
    }
    //播放动画
    void DoWhirl(float whirlTime=-1)
    {
        whirlTime =whirlTime==-1? WhirlTime: whirlTime;
        StopAllTween();
        // VerticalScreen uses slot 0 of hengShuTf and hengShuImg; every other status uses slot 1.
        int index = CurSceneStaus == enSceneStatus.VerticalScreen ? 0 : 1;
        for (int i = 0; i < mTargetWhirl.Count; i++)
        {
            if (mTargetWhirl[i].TargetTf)
            {
                // A C# for loop shares one variable i across iterations, so the OnComplete
                // closures capture this per-iteration copy; capturing i instead would leave every
                // callback reading the final count and indexing past the list.
                int indexForTween = i;
                if (mTargetWhirl[i].hengShuTf[index])
                {
                    if(mTargetWhirl[i].TargetTf.gameObject.name== "ButtonStUp")
                    {
                        Debug.Log("ButtonSmGameMoveTo:ButtonStUp:" + CurSceneStaus+":" + mTargetWhirl[i].TargetTf.position+ ":" + mTargetWhirl[indexForTween].hengShuTf[index].position);
                    }
                    if (mTargetWhirl[i].TargetTf.gameObject.name  == "ButtonSmGame")
                    {
                        Debug.Log("ButtonSmGameMoveTo:" +CurSceneStaus + ":" + mTargetWhirl[i].TargetTf.position + ":" + mTargetWhirl[indexForTween].hengShuTf[index].position);
                    }
                   
                    // The true argument snaps the moving position to whole units. On completion
                    // the position is then set exactly to the reference position, and scale and
                    // rotation are set the same way below, so each target ends precisely on its
                    // reference values.
                    TweenerLst.Add(mTargetWhirl[i].TargetTf.DOMove(mTargetWhirl[i].hengShuTf[index].position, WhirlTime, true).OnComplete(delegate()
                    {
                        mTargetWhirl[indexForTween].TargetTf.position = mTargetWhirl[indexForTween].hengShuTf[index].position;
                        if (mTargetWhirl[indexForTween].TargetTf.gameObject.name == "ButtonStUp")
                        {
                            Debug.Log("ButtonSmGameMoveTo:Final:ButtonStUp:" + CurSceneStaus + ":" + mTargetWhirl[indexForTween].TargetTf.position + ":" + mTargetWhirl[indexForTween].hengShuTf[index].position);
                        }
                        if (mTargetWhirl[indexForTween].TargetTf.gameObject.name == "ButtonSmGame")
                        {
                            Debug.Log("ButtonSmGameMoveTo:Final:" + CurSceneStaus + ":" + mTargetWhirl[indexForTween].TargetTf.position + ":" + mTargetWhirl[indexForTween].hengShuTf[index].position);
                        }
                    }));
                    TweenerLst.Add(mTargetWhirl[i].TargetTf.DOScale(mTargetWhirl[i].hengShuTf[index].localScale, WhirlTime).OnComplete(delegate () { mTargetWhirl[indexForTween].TargetTf.localScale = mTargetWhirl[indexForTween].hengShuTf[index].localScale; }));
                    TweenerLst.Add(mTargetWhirl[i].TargetTf.DORotate(mTargetWhirl[i].hengShuTf[index].eulerAngles, WhirlTime).OnComplete(delegate () { mTargetWhirl[indexForTween].TargetTf.eulerAngles = mTargetWhirl[indexForTween].hengShuTf[index].eulerAngles; }));
                    // Size is applied at once rather than tweened, so the rect takes its new size
                    // at the start of the animation.
                    mTargetWhirl[i].TargetTf.sizeDelta = mTargetWhirl[i].hengShuTf[index].sizeDelta;
           
                }
                else
                {
                    // With no reference for this slot, the target is placed 10000 units along
                    // local x instead of being animated.
                    mTargetWhirl[i].TargetTf.localPosition = new Vector3(10000f, 1, 1);
                }
                // A null sprite slot keeps the current image; GetComponentInChildren checks the
                // target itself before its children.
                if (mTargetWhirl[i].hengShuImg[index]!=null)
                {
                    mTargetWhirl[i].TargetTf.GetComponentInChildren<Image>().sprite = mTargetWhirl[i].hengShuImg[index];
                }
            }
        }
    }
    void StopAllTween()
    {
        if (TweenerLst != null)
        {
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    // Kill(true) completes each tween before killing it, so its end values and
                    // OnComplete callback apply and a new transition starts from the finished
                    // layout rather than a midpoint.
                    TweenerLst[i].Kill(true);
                }
            }
            TweenerLst.Clear();
        }
    }
    void TestClick()
    {
        // Swaps between the two statuses, e.g. VerticalScreen becomes HorizontalScreen.
        CurSceneStaus = (CurSceneStaus == enSceneStatus.VerticalScreen) ? enSceneStatus.HorizontalScreen : enSceneStatus.VerticalScreen;
       
        DoWhirl(-1);
    }
    /// <summary>
    /// Animates and returns true only when the status actually changes; passing the current status
    /// does nothing and returns false.
    /// </summary>
    public bool ChangeWhirl(enSceneStatus status)
    {
        if (status != CurSceneStaus)
        {
            CurSceneStaus = status;
            DoWhirl(-1);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the same slot choice, off-side placement and sprite swap as DoWhirl, but sets position,
    /// scale, rotation and size immediately and never touches TweenerLst.
    /// </summary>
    public void InitWhirl(enSceneStatus status)
    {
        CurSceneStaus = status;
        int index = CurSceneStaus == enSceneStatus.VerticalScreen ? 0 : 1;
        for (int i = 0; i < mTargetWhirl.Count; i++)
        {
            if (mTargetWhirl[i].TargetTf)
            {
                int indexForTween = i;
                if (mTargetWhirl[i].hengShuTf[index])
                {
                    mTargetWhirl[indexForTween].TargetTf.position = mTargetWhirl[indexForTween].hengShuTf[index].position;
                    mTargetWhirl[indexForTween].TargetTf.localScale = mTargetWhirl[indexForTween].hengShuTf[index].localScale;
                    mTargetWhirl[indexForTween].TargetTf.eulerAngles = mTargetWhirl[indexForTween].hengShuTf[index].eulerAngles;
                    mTargetWhirl[i].TargetTf.sizeDelta = mTargetWhirl[i].hengShuTf[index].sizeDelta;

                }
                else
                {
                    mTargetWhirl[i].TargetTf.localPosition = new Vector3(10000f, 1, 1);
                }
                if (mTargetWhirl[i].hengShuImg[index] != null)
                {
                    mTargetWhirl[i].TargetTf.GetComponentInChildren<Image>().sprite = mTargetWhirl[i].hengShuImg[index];
                }
            }
        }
    }
    /// <summary>
    /// 获取当前状态
    /// </summary>
    public enSceneStatus GetCurScenceStatus()
    {
        return CurSceneStaus;
    }
}
/// <summary>
/// 旋转对象的类
/// </summary>
[Serializable]
public class TFData
{
    [Tooltip("将被控制选择的对象")]
    public RectTransform TargetTf;
    /// <summary>
    /// Both arrays are read with the status slot from DoWhirl and InitWhirl, so each needs at least
    /// two entries.
    /// </summary>
    [Tooltip("数组存值顺序为：【0】横屏 【1】竖屏")]
    public RectTransform[] hengShuTf = new RectTransform[2];
    [Tooltip("旋转对象显示的图片")]
    public Sprite[] hengShuImg = new Sprite[2];
}
