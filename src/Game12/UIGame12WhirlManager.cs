/*
 * Moves a set of UI RectTransforms between a landscape layout and a portrait layout. Each TFData
 * pairs a target with two reference transforms and two sprites, where index 0 is landscape and
 * index 1 is portrait. InitWhirl sets the targets straight to the layout for a status. ChangeWhirl
 * switches status and calls DoWhirl, which kills the running tweens and tweens position, scale and
 * rotation toward the references. An optional test button toggles the layout.
 */
namespace Game12
{
    using DG.Tweening;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 旋转组件
    /// </summary>
    public class UIGame12WhirlManager : MonoBehaviour
    {
        [SerializeField]
        private Button mTextButton;

        /// <summary>
        /// 旋转时间的长
        /// </summary>
        [SerializeField]
        private float WhirlTime = 0.5f;

        /// <summary>
        /// 将要旋转的目标
        /// </summary>
        [SerializeField, Tooltip("将要旋转的对象和它对应的位置存在这里面")]
        private List<TFData> mTargetWhirl = new List<TFData>() { new TFData() };

        /// <summary>
        /// The current layout. It is set by InitWhirl, ChangeWhirl or TestClick and read by
        /// DoWhirl.
        /// </summary>
        private enSceneStatus CurSceneStaus;

        /// <summary>
        /// 所有旋转 Tweening的存放点
        /// </summary>
        private List<Tweener> TweenerLst = new List<Tweener>();

        private void Start()
        {
            if (this.mTextButton)
            {
                this.mTextButton.onClick.AddListener(TestClick);
            }
        }

        /// <summary>
        /// 调用此脚本不在需要，可以删除数据指针
        /// </summary>
        private void OnDestroy()
        {
            if (this.mTextButton)
            {
                this.mTextButton.onClick.RemoveListener(TestClick);
            }
            mTextButton = null;
            mTargetWhirl = null;
            TweenerLst = null;
        }

        /// <summary>
        /// 执行旋转改变Lay
        /// </summary>
        private void DoWhirl(float whirlTime = -1)
        {
            // An argument of -1 means the serialized WhirlTime is used.
            whirlTime = whirlTime == -1 ? this.WhirlTime : whirlTime;
            StopAllTween();
            // Landscape uses reference 0, and any other status uses reference 1.
            int index = (this.CurSceneStaus == enSceneStatus.HorizontalScreen) ? 0 : 1;
            for (int i = 0; i < this.mTargetWhirl.Count; i++)
            {
                if (this.mTargetWhirl[i].TargetTf)
                {
                    // Each iteration gets its own copy of the index. The OnComplete lambdas run
                    // later, and capturing i would leave them with the loop's final value.
                    int indexForTween = i;
                    if (this.mTargetWhirl[i].hengShuTf[index])
                    {
                        // Each OnComplete sets the exact final value again after the tween ends.
                        Tweener t = this.mTargetWhirl[i].TargetTf.DOMove(this.mTargetWhirl[i].hengShuTf[index].position, WhirlTime, true).OnComplete(() => { mTargetWhirl[indexForTween].TargetTf.position = mTargetWhirl[indexForTween].hengShuTf[index].position; });
                        this.TweenerLst.Add(t);
                        t = this.mTargetWhirl[i].TargetTf.DOScale(this.mTargetWhirl[i].hengShuTf[index].localScale, WhirlTime).OnComplete(() => { mTargetWhirl[indexForTween].TargetTf.localScale = mTargetWhirl[indexForTween].hengShuTf[index].localScale; });
                        this.TweenerLst.Add(t);
                        t = this.mTargetWhirl[i].TargetTf.DORotate(this.mTargetWhirl[i].hengShuTf[index].eulerAngles, WhirlTime).OnComplete(() => { mTargetWhirl[indexForTween].TargetTf.eulerAngles = mTargetWhirl[indexForTween].hengShuTf[index].eulerAngles; });
                        this.TweenerLst.Add(t);
                        // sizeDelta is not tweened. It changes immediately when the switch starts.
                        this.mTargetWhirl[i].TargetTf.sizeDelta = this.mTargetWhirl[i].hengShuTf[index].sizeDelta;
                    }
                    else
                    {
                        // Without a reference for this layout, the target is scaled to (1,0,0),
                        // which flattens it out of view.
                        this.mTargetWhirl[i].TargetTf.localScale = new Vector3(1, 0);
                    }
                    if (this.mTargetWhirl[i].hengShuImg[index] != null)
                    {
                        // The sprite goes to the first Image found on the target or its children.
                        this.mTargetWhirl[i].TargetTf.GetComponentInChildren<Image>().sprite = this.mTargetWhirl[i].hengShuImg[index];
                    }
                }
            }
        }

        private void StopAllTween()
        {
            if (this.TweenerLst != null)
            {
                for (int i = 0; i < this.TweenerLst.Count; i++)
                {
                    if (this.TweenerLst[i] != null)
                    {
                        // Kill(true) completes a tween before killing it. The target jumps to the
                        // previous switch's end state and that tween's OnComplete runs.
                        this.TweenerLst[i].Kill(true);
                    }
                }
                this.TweenerLst.Clear();
            }
        }

        /// <summary>
        /// 测试执行方法
        /// </summary>
        private void TestClick()
        {
            // Flips between vertical and horizontal. Any other status also becomes vertical.
            this.CurSceneStaus = (this.CurSceneStaus == enSceneStatus.VerticalScreen) ? enSceneStatus.HorizontalScreen : enSceneStatus.VerticalScreen;
            DoWhirl();
        }

        /// <summary>
        /// 执行横竖屏切换，成功返回TRUE
        /// </summary>
        public bool ChangeWhirl(enSceneStatus status)
        {
            // Asking for the current status does nothing and returns false.
            if (status != this.CurSceneStaus)
            {
                this.CurSceneStaus = status;
                DoWhirl();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 初始化本地
        /// </summary>
        public void InitWhirl(enSceneStatus status)
        {
            // Uses the same reference lookup as DoWhirl, but sets the values directly with no
            // animation and does not touch running tweens.
            this.CurSceneStaus = status;
            int index = (this.CurSceneStaus == enSceneStatus.HorizontalScreen) ? 0 : 1;
            for (int i = 0; i < this.mTargetWhirl.Count; i++)
            {
                if (this.mTargetWhirl[i].TargetTf)
                {
                    int indexForTween = i;
                    if (this.mTargetWhirl[i].hengShuTf[index])
                    {

                        this.mTargetWhirl[indexForTween].TargetTf.position = this.mTargetWhirl[indexForTween].hengShuTf[index].position;
                        this.mTargetWhirl[indexForTween].TargetTf.localScale = this.mTargetWhirl[indexForTween].hengShuTf[index].localScale;
                        this.mTargetWhirl[indexForTween].TargetTf.eulerAngles = this.mTargetWhirl[indexForTween].hengShuTf[index].eulerAngles;
                        this.mTargetWhirl[i].TargetTf.sizeDelta = this.mTargetWhirl[i].hengShuTf[index].sizeDelta;
                    }
                    else
                    {
                        this.mTargetWhirl[i].TargetTf.localScale = new Vector3(1, 0);
                    }
                    if (this.mTargetWhirl[i].hengShuImg[index] != null)
                    {
                        this.mTargetWhirl[i].TargetTf.GetComponentInChildren<Image>().sprite = this.mTargetWhirl[i].hengShuImg[index];
                    }

                }
            }
        }

        /// <summary>
        /// 获取当前横竖屏状态
        /// </summary>
        public enSceneStatus GetCurScenceStatus()
        {
            return this.CurSceneStaus;
        }

        public float GetWhirlTime()
        {
            return this.WhirlTime;
        }
    }

    /// <summary>
    /// 管理的数据对象、横竖位置和横竖屏显示的信息
    /// </summary>
    [System.Serializable]
    public class TFData
    {
        [Tooltip("将被控制选择的对象")]
        public RectTransform TargetTf;

        [Tooltip("数组存值顺序为：【0】横屏 【1】竖屏")]
        public RectTransform[] hengShuTf = new RectTransform[2];

        [Tooltip("旋转对象显示的图片")]
        public Sprite[] hengShuImg = new Sprite[2];
    }
}
