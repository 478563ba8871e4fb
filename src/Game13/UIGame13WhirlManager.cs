/*
 * Moves a configured set of RectTransforms between two layouts: index 0 for the horizontal screen
 * status and 1 for any other status. Each TFData entry pairs a target with one anchor
 * RectTransform and one optional sprite per layout. InitWhirl places the targets on a status's
 * anchors instantly. ChangeWhirl acts only when the status changes: it finishes running tweens,
 * then tweens position, scale and rotation to the new anchors over half a second. CurSceneStaus is
 * the state that both paths read and write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game13
{
    [Serializable]
    public class TFData
    {
        [Tooltip("将被控制选择的对象")]
        public RectTransform TargetTf;
        [Tooltip("数组存值顺序为：【0】横屏 【1】竖屏")]
        public RectTransform[] hengShuTf = new RectTransform[2];
        [Tooltip("旋转对象显示的图片")]
        public Sprite[] hengShuImg = new Sprite[2];
    }

    /// <summary>
    /// 旋转管理类
    /// </summary>
    public class UIGame13WhirlManager : MonoBehaviour
    {
        //用于测试
        [SerializeField]
        private Button mTextButton;


        /// <summary>
        /// 当前状态
        /// </summary>
        private enSceneStatus CurSceneStaus;

        /// <summary>
        /// 这里存所有的要旋转对象和竖状态下依赖的对象
        /// </summary>
        [Tooltip("将要旋转的对象和它对应的位置存在这里面")]
        [SerializeField]
        private List<TFData> mTargetWhirl = new List<TFData>()
        {
            new TFData()
        };

        /// <summary>
        /// Holds the tweens of the current whirl, so that a new whirl can finish them first.
        /// </summary>
        private List<Tweener> TweenerLst = new List<Tweener>(); 
        private float WhirlTime = 0.5f;

        private void Start()
        {
            if (mTextButton)
            {
                mTextButton.onClick.AddListener(TestClick);
            }
        }

        private void OnDestroy()
        {
            if(mTextButton)
            {
                mTextButton.onClick.RemoveListener(TestClick);
            }
            mTextButton = null;
            mTargetWhirl = null;
            TweenerLst = null;
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        private void DoWhirl(float whirlTime = -1)
        {
            whirlTime = whirlTime == -1 ? WhirlTime : whirlTime;
            //停止未完成的tween
            StopAllTween();
            // HorizontalScreen uses slot 0; every other status uses slot 1.
            int index = CurSceneStaus == enSceneStatus.HorizontalScreen ? 0 : 1;
            for (int i = 0; i < mTargetWhirl.Count; i++)
            {
                if (mTargetWhirl[i].TargetTf)
                {
                    // The OnComplete lambdas need a per-iteration copy: a for loop shares one i
                    // across iterations, so capturing i itself would read its final value.
                    int indexForTween = i;
                    ////tween 动画播放
                    if (mTargetWhirl[i].hengShuTf[index])//如果有目标点
                    {
                        // The snapping flag on DOMove rounds positions to whole units during the
                        // tween; each OnComplete then sets the anchor's exact value.
                        TweenerLst.Add(mTargetWhirl[i].TargetTf.DOMove(mTargetWhirl[i].hengShuTf[index].position, WhirlTime, true).OnComplete(() =>
                             {
                                 mTargetWhirl[indexForTween].TargetTf.position = mTargetWhirl[indexForTween].hengShuTf[index].position;
                             }));
                        TweenerLst.Add(mTargetWhirl[i].TargetTf.DOScale(mTargetWhirl[i].hengShuTf[index].localScale, WhirlTime).OnComplete(() =>
                        {
                            mTargetWhirl[indexForTween].TargetTf.localScale = mTargetWhirl[indexForTween].hengShuTf[index].localScale;
                        }));
                        TweenerLst.Add(mTargetWhirl[i].TargetTf.DORotate(mTargetWhirl[i].hengShuTf[index].eulerAngles, WhirlTime).OnComplete(() =>
                        {
                            mTargetWhirl[indexForTween].TargetTf.eulerAngles = mTargetWhirl[indexForTween].hengShuTf[index].eulerAngles;
                        }));
                        // Size is not tweened and jumps to the anchor's size at once.
                        mTargetWhirl[i].TargetTf.sizeDelta = mTargetWhirl[i].hengShuTf[index].sizeDelta;
                    }
                    else//如果目标点不存在则隐藏对象
                    {
                        // When there is no anchor for this layout, scale (1, 0, 0) collapses the
                        // target to hide it.
                        mTargetWhirl[i].TargetTf.localScale = new Vector3(1, 0);
                    }


                    //拥有图片切换需求
                    if (mTargetWhirl[i].hengShuImg[index] != null)
                    {
                        // The sprite goes to the first Image found on the target itself or on its
                        // children.
                        mTargetWhirl[i].TargetTf.GetComponentInChildren<Image>().sprite = mTargetWhirl[i].hengShuImg[index];
                    }
                }
            }
        }
        /// <summary>
        /// 关闭所有未完成动画
        /// </summary>
        private void StopAllTween()
        {
            if (TweenerLst != null)
            {
                for (int i = 0; i < TweenerLst.Count; i++)
                {
                    if (TweenerLst[i] != null)
                    {
                        // Kill(true) completes each tween first, so its OnComplete snaps the
                        // target to the previous layout before the new whirl begins.
                        TweenerLst[i].Kill(true);
                    }
                }
                TweenerLst.Clear();
            }
        }

        /// <summary>
        /// 测试
        /// </summary>
        private void TestClick()
        {
            // Flips to the other layout whatever the current one is.
            CurSceneStaus = CurSceneStaus == enSceneStatus.HorizontalScreen ? enSceneStatus.VerticalScreen : enSceneStatus.HorizontalScreen;
            DoWhirl();
        }

        /// <summary>
        /// 切换状态
        /// </summary>
        /// <param name="status">要切换成的状态</param>
        /// <returns>是否切换成功</returns>
        public bool ChangeWhirl(enSceneStatus status)
        {
            // Nothing happens when the status is already current. Call InitWhirl first, since
            // until then CurSceneStaus holds the enum's default value.
            if (status != CurSceneStaus)
            {
                CurSceneStaus = status;
                DoWhirl();
                return true;
            }
            return false;
        }
       
        /// <summary>
        /// 初始化布局
        /// </summary>
        /// <param name="status">当前需要初始化的状态</param>
        public void InitWhirl(enSceneStatus status)
        {
            // Applies the same layout rules as DoWhirl, but instantly and with no tween.
            this.CurSceneStaus = status;
            int index = CurSceneStaus == enSceneStatus.HorizontalScreen ? 0 : 1;
            for (int i = 0; i < mTargetWhirl.Count; i++)
            {
                if (mTargetWhirl[i].TargetTf)
                {
                    int index2 = i;
                    if (mTargetWhirl[i].hengShuTf[index])//如果有目标点
                    {
                        mTargetWhirl[index2].TargetTf.position = mTargetWhirl[index2].hengShuTf[index].position;
                        mTargetWhirl[index2].TargetTf.localScale = mTargetWhirl[index2].hengShuTf[index].localScale;
                        mTargetWhirl[index2].TargetTf.eulerAngles = mTargetWhirl[index2].hengShuTf[index].eulerAngles;
                        mTargetWhirl[i].TargetTf.sizeDelta = mTargetWhirl[i].hengShuTf[index].sizeDelta;
                    }
                    else//如果目标点不存在则隐藏对象
                    {
                        mTargetWhirl[i].TargetTf.localScale = new Vector3(1, 0);
                    }


                    //拥有图片切换需求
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
        /// <returns>当前状态</returns>
        public enSceneStatus GetCurScenceStatus()
        {
            return CurSceneStaus;
        }
    }
}
