/*
 * Switches a set of UI RectTransforms between a landscape and a portrait layout. Each TFData entry
 * pairs a target with two reference RectTransforms and two optional sprites, slot 0 for landscape
 * and slot 1 for portrait. InitWhirl snaps every target into the layout for a given status and
 * installs the table sprites. ChangeWhirl, or the optional test button, records a new status and
 * calls DoWhirl to tween position, scale and rotation toward the matching references. StopAllTween
 * runs before each switch so that tweens from an earlier switch are finished first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game7
{
    public class UIGame7WhirlManager : MonoBehaviour
    {
        [SerializeField]
        Button mTextButton;
        /// <summary>
        /// Table sprites indexed by the integer value of enTableType; InitWhirl reads that index
        /// and the next one, so the array needs at least (int)tableTp + 2 entries.
        /// </summary>
        [SerializeField] Sprite[] mTableImg;

        /// <summary>
        /// 将要旋转的对象和它对应的位置存在这里面
        /// </summary>
        [Tooltip("将要旋转的对象和它对应的位置存在这里面")]
        [SerializeField]
        List<TFData> mTargetWhirl = new List<TFData>() { new TFData() };

        private enSceneStatus CurSceneStaus;
        /// <summary>
        /// Tweens started by the latest DoWhirl, kept so that StopAllTween can finish them before
        /// the next switch.
        /// </summary>
        private List<Tweener> TweenerLst = new List<Tweener>();
        /// <summary>
        /// Duration in seconds used by each tween that DoWhirl starts.
        /// </summary>
        private float WhirlTime=0.5f;

        void Start()
        {
            if (mTextButton)
            {
                mTextButton.onClick.AddListener(TestClick);
            }
        }

        void OnDestroy()
        {
            if (mTextButton)
            {
                mTextButton.onClick.RemoveListener(TestClick);
            }
            // StopAllTween checks TweenerLst for null, so it tolerates this cleared state.
            mTextButton = null;
            mTableImg = null;
            mTargetWhirl = null;
            TweenerLst = null;
        }

        /// <summary>
        /// 执行旋转切换
        /// </summary>
        /// <param name="whirlTime">旋转需要的时间</param>
        void DoWhirl(float whirlTime = -1)
        {
            // -1 is a sentinel meaning the WhirlTime field's value is used.
            whirlTime = whirlTime == -1? WhirlTime: whirlTime;

            // Kill(true) completes each old tween, so its OnComplete snaps the target to the
            // earlier destination before the new tweens start from there.
            StopAllTween();
            // Slot 0 of hengShuTf and hengShuImg is landscape (HorizontalScreen), slot 1 is portrait; any
            // other status maps to 1.
            int index = CurSceneStaus == enSceneStatus.HorizontalScreen ? 0 : 1;

            for (int i=0;i<mTargetWhirl.Count;i++)
            {
                if (mTargetWhirl[i].TargetTf)
                {
                    // Copy of i for the OnComplete lambdas; a for loop has one shared variable, so
                    // capturing i directly would make every callback read its final value,
                    // mTargetWhirl.Count, which is out of range.
                    int indexForTween = i;

                    if (mTargetWhirl[i].hengShuTf[index])
                    {
                        // Snapping is on, so the tweened position lands on whole-number values;
                        // each OnComplete then sets the exact reference value.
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

                        // sizeDelta is not tweened; it jumps to the new size at the start of the
                        // switch.
                        mTargetWhirl[i].TargetTf.sizeDelta = mTargetWhirl[i].hengShuTf[index].sizeDelta;
                    }
                    else
                    {
                        // With no reference for this orientation, the target gets scale (1, 0, 0),
                        // which flattens it out of view.
                        mTargetWhirl[i].TargetTf.localScale = new Vector3(1, 0);
                    }

                    // A null sprite slot leaves the current sprite in place;
                    // GetComponentInChildren checks the target's own GameObject before its
                    // children.
                    if (mTargetWhirl[i].hengShuImg[index] != null)
                    {
                        mTargetWhirl[i].TargetTf.GetComponentInChildren<Image>().sprite = mTargetWhirl[i].hengShuImg[index];
                    }
                }
            }
        }

        //停止补间动画
        void StopAllTween()
        {
            if (TweenerLst != null)
            {
                for (int i=0;i<TweenerLst.Count;i++)
                {
                    if (TweenerLst[i] != null)
                    {
                        TweenerLst[i].Kill(true);
                    }
                }
                TweenerLst.Clear();
            }
        }

        //测试用的点击切屏方法
        void TestClick()
        {
            // Any status other than HorizontalScreen becomes HorizontalScreen, so the button flips
            // between the two layouts.
            CurSceneStaus = 
                CurSceneStaus == enSceneStatus.HorizontalScreen ? enSceneStatus.VerticalScreen : enSceneStatus.HorizontalScreen;

            DoWhirl();
        }

        /// <summary>
        /// 改变显示状态，横屏/竖屏
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool ChangeWhirl(enSceneStatus status)
        {
            // Returns false and starts nothing when the status is unchanged, so repeated calls
            // don't restart the tweens.
            if (status != CurSceneStaus)
            {
                CurSceneStaus = status;

                DoWhirl();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 初始化转动
        /// </summary>
        /// <param name="tableTp">桌子类型（拿哪种桌子的贴图）</param>
        /// <param name="status">横屏/竖屏</param>
        public void InitWhirl(enTableType tableTp, enSceneStatus status)
        {
            // Entries 2 and 11 are hard-coded, so mTargetWhirl must hold at least 12 entries; for
            // a tableTp with value 3, entry 2 gets landscape sprite mTableImg[3] and entry 11 gets
            // portrait sprite mTableImg[4].
            mTargetWhirl[2].hengShuImg[0] = mTableImg[(int)tableTp];
            mTargetWhirl[11].hengShuImg[1] = mTableImg[(int)tableTp + 1];
            CurSceneStaus = status;
            int index = CurSceneStaus == enSceneStatus.HorizontalScreen ? 0 : 1;
            // Applies the same per-entry rules as DoWhirl, but sets the values at once with no
            // tweens and leaves TweenerLst untouched.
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
                        mTargetWhirl[i].TargetTf.localScale = new Vector3(1, 0);
                    }

                    if (mTargetWhirl[i].hengShuImg[index] != null)
                    {
                        mTargetWhirl[i].TargetTf.GetComponentInChildren<Image>().sprite = mTargetWhirl[i].hengShuImg[index];
                    }
                }
            }
        }

        public enSceneStatus GetCurScenceStatus()
        {
            return CurSceneStaus;
        }
    }

    /// <summary>
    /// 要执行旋转动作的数据结构体
    /// </summary>
    [System.Serializable]
    public class TFData
    {
        /// <summary>
        /// 将被控制选择的对象
        /// </summary>
        [Tooltip("将被控制选择的对象")]
        public RectTransform TargetTf;

        /// <summary>
        /// 数组存值顺序为：【0】横屏 【1】竖屏
        /// </summary>
        [Tooltip("数组存值顺序为：【0】横屏 【1】竖屏")]
        public RectTransform[] hengShuTf = new RectTransform[2];

        /// <summary>
        /// 旋转对象显示的图片
        /// </summary>
        [Tooltip("旋转对象显示的图片")]
        public Sprite[] hengShuImg = new Sprite[2];
    }

}
