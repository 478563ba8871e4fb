/*
 * Drives a three-reel dragon scroll display: each physics step it reads every ScrollRect's
 * vertical normalized position and, when that moved, picks an animation frame and an X scale for
 * each visible slot of that reel. Callers supply dragon types through Init, SetWinDragonData,
 * SetOneScrollShow and SetFakeDragonData, which build a per-reel strip with the current dragons at
 * its head and the win dragons at its tail. Init must run first, since it allocates the caches the
 * other methods read and write. The position chooses which strip entries map to slots, and the
 * fraction within one content item chooses the frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// 滚轮的效果
    /// 1. 根据滚轮已经转的多少，进入不同帧序列的真实动画展示
    /// 2. 加入动画曲线，控制滚轮图片的缩放程度
    /// </summary>
    internal sealed class UIGame19SpecialAniForScroll : MonoBehaviour
    {
        [SerializeField]
        private int m_FPS = 60;

        // 每个滚动看得见的龙的个数
        [SerializeField]
        private int m_PerScrollImgCount = 3;

        /// <summary>
        /// Scale curve for reel 1; GetDragonFrame evaluates it at each slot's frame index divided
        /// by its sequence length (0 up to but not including 1) and applies the result as the
        /// image's X scale. The default flat curve at 1 leaves images unscaled.
        /// </summary>
        [SerializeField]
        private AnimationCurve m_ScaleCurver1 = new AnimationCurve(new[] { new Keyframe(0f, 1f), new Keyframe(1f, 1f) });

        /// <summary>
        /// Scale curve shared by reels 0 and 2, evaluated the same way as m_ScaleCurver1.
        /// </summary>
        [SerializeField]
        private AnimationCurve m_ScaleCurver2 = new AnimationCurve(new[] { new Keyframe(0f, 1f), new Keyframe(1f, 1f) });

        /// <summary>
        /// Frame sequences per dragon type. Frame indices for every slot are derived from slot 0's
        /// sequence length, so the four arrays should share one length. The gold array's length
        /// also sizes the empty sequence returned for type 0.
        /// </summary>
        [SerializeField]
        private Sprite[] m_DragonSptGold;
        [SerializeField]
        private Sprite[] m_DragonSptBlue;
        [SerializeField]
        private Sprite[] m_DragonSptGray;
        [SerializeField]
        private Sprite[] m_DragonSptRed;

        /// <summary>
        /// One ScrollRect per reel, indexed 0 to 2; FixedUpdate reads all three.
        /// </summary>
        [SerializeField]
        private ScrollRect[] m_ScrollTarget;
        /// <summary>
        /// Slot images laid out reel by reel: reel r's slots start at r * m_PerScrollImgCount, so
        /// with three per reel, reel 1 uses indices 3 to 5. m_ScrollImgV follows the same layout
        /// and receives the same sprite and scale.
        /// </summary>
        [SerializeField]
        private Image[] m_ScrollImg;
        [SerializeField]
        private Image[] m_ScrollImgV;

        /// <summary>
        /// 滚轮数据缓存
        /// </summary>
        private int[] _scrollChildCountCache;
        /// <summary>
        /// Last vertical position drawn for each reel; OnScrollValueChange skips the redraw while
        /// the new value is equal.
        /// </summary>
        private float[] _curScrollPositionValueCache;
        /// <summary>
        /// Normalized distance between neighbouring content items, 1 divided by the content child
        /// count; 10 children give 0.1.
        /// </summary>
        private float[] _scrollPerItemOffset;
        /// <summary>
        /// Dragon types currently on each reel, indexed [reel][slot]; they form the head of each
        /// strip.
        /// </summary>
        private int[][] _scrollCurShowDragonTypeData;
        /// <summary>
        /// Per-reel strip of at least six dragon types: entries 0 to 2 hold the current dragons,
        /// the last three hold the win dragons, and any entries between come from
        /// SetFakeDragonData.
        /// </summary>
        private int[][] _scrollFakeDragonTypeData;
        /// <summary>
        /// Latest win dragons per reel, the tail of each strip; the next SetWinDragonData call
        /// turns them into the current dragons.
        /// </summary>
        private int[][] _scrollWinDragonTypeData;

        /// <summary>
        /// Public fields pointing at the same arrays as the three strips, refreshed on every
        /// SetFakeDataHeadAndTail call.
        /// </summary>
        public int[] m_FakeFake0;
        public int[] m_FakeFake1;
        public int[] m_FakeFake2;

        /// <summary>
        /// Dragon type values stored in the strips; GetDraogonAniByType maps 1, 2 and 3 to the
        /// blue, gray and red frames, and 0 or any other value to an empty sequence.
        /// </summary>
        internal enum enScrollDragon
        {
            Gold = 0,
            Blue = 1,
            Gray = 2,
            Red = 3,
            DragonEnd,
        }

        /// <summary>
        /// Allocates the caches, keeps dragonShow itself (the array is stored, not copied) as the
        /// current dragons, fills each strip's head and tail with those dragons, and draws each
        /// reel once at its present position. dragonShow needs three reels with at least three
        /// entries each.
        /// </summary>
        internal void Init(int[][] dragonShow)
        {
            Debug.Log("------" + gameObject.name);

            _scrollChildCountCache = new int[m_PerScrollImgCount];
            _curScrollPositionValueCache = new float[m_PerScrollImgCount];
            _scrollPerItemOffset = new float[m_PerScrollImgCount];
            _scrollCurShowDragonTypeData = new int[3][];
            // The strip array has to exist before the loop below, because SetFakeDataHeadAndTail
            // indexes into it.
            _scrollFakeDragonTypeData = new int[3][];

            SetCurrentShowDragon(dragonShow);
            _scrollCurShowDragonTypeData = dragonShow;

            for (int scrollIndex = 0; scrollIndex < 3; scrollIndex++)
            {
                SetFakeDataHeadAndTail(scrollIndex, _scrollCurShowDragonTypeData[scrollIndex], _scrollCurShowDragonTypeData[scrollIndex]);
                SetFrameAni(scrollIndex, m_ScrollTarget[scrollIndex].normalizedPosition);
            }
        }

        /// <summary>
        /// Replaces one reel's current dragons and writes them into both the head and the tail of
        /// its strip; a null array leaves everything unchanged.
        /// </summary>
        internal void SetOneScrollShow(int index, int[] dragonShow)
        {
            if (dragonShow == null)
            {
                return;
            }

            _scrollCurShowDragonTypeData[index] = dragonShow;
            SetFakeDataHeadAndTail(index, _scrollCurShowDragonTypeData[index], _scrollCurShowDragonTypeData[index]);
        }

        internal void SetCurrentShowDragon(int[][] dragonShow)
        {
            if (dragonShow == null)
            {
                return;
            }
        }

        /// <summary>
        /// Each call first turns the previous win dragons into the current ones, cloning only the
        /// outer array so the per-reel arrays stay shared. It then stores windata and rebuilds
        /// every strip with current dragons at the head and win dragons at the tail. On the first
        /// call the current dragons stay as Init set them.
        /// </summary>
        internal void SetWinDragonData(int[][] windata)
        {
            if (_scrollWinDragonTypeData != null)
            {
                _scrollCurShowDragonTypeData = _scrollWinDragonTypeData.Clone() as int[][];
            }

            _scrollWinDragonTypeData = windata;
            for (int scrollIndex = 0; scrollIndex < 3; scrollIndex++)
            {
                SetFakeDataHeadAndTail(scrollIndex, _scrollCurShowDragonTypeData[scrollIndex], _scrollWinDragonTypeData[scrollIndex]);
            }
        }

        /// <summary>
        /// Installs a caller-supplied strip for one reel, then overwrites its first and last three
        /// entries. A caller array with six or more entries is therefore modified in place, and a
        /// shorter one is replaced by a fresh six-entry array. SetWinDragonData must have run
        /// first, since the tail comes from the win data.
        /// </summary>
        internal void SetFakeDragonData(int scrollIndex, int[] fakeData)
        {
            _scrollFakeDragonTypeData[scrollIndex] = fakeData;
            SetFakeDataHeadAndTail(scrollIndex, _scrollCurShowDragonTypeData[scrollIndex], _scrollWinDragonTypeData[scrollIndex]);
        }

        /// <summary>
        /// Returns the middle slot of each reel from both image arrays. Indices 1, 4 and 7 are the
        /// centres of slots 0 to 2, 3 to 5 and 6 to 8, which matches the layout with three slots
        /// per reel.
        /// </summary>
        internal GameObject[][] GetMidThreeDragon()
        {
            GameObject[][] threeDragon = new GameObject[][]{
                new GameObject[]{ m_ScrollImg[1].gameObject, m_ScrollImg[4].gameObject, m_ScrollImg[7].gameObject },
                new GameObject[]{ m_ScrollImgV[1].gameObject, m_ScrollImgV[4].gameObject, m_ScrollImgV[7].gameObject },
            };
            return threeDragon;
        }

        //**********************************以下为内部方法，不对外公开*****************************************//

        // 设置该滚轮动画缓存数据的前3个和后3个
        private void SetFakeDataHeadAndTail(int scrollIndex, int[] head, int[] tail)
        {
            // 六组数据
            if (_scrollFakeDragonTypeData[scrollIndex] == null || _scrollFakeDragonTypeData[scrollIndex].Length < 6)
            {
                _scrollFakeDragonTypeData[scrollIndex] = new int[6];
            }

            // The tail fills the last three positions and the head fills positions 0 to 2, so with
            // six or more entries the two never overlap. Each source array needs at least three
            // entries, or Array.Copy throws.
            Array.Copy(tail, 0, _scrollFakeDragonTypeData[scrollIndex], _scrollFakeDragonTypeData[scrollIndex].Length - 3, 3);
            Array.Copy(head, 0, _scrollFakeDragonTypeData[scrollIndex], 0, 3);

            m_FakeFake0 = _scrollFakeDragonTypeData[0];
            m_FakeFake1 = _scrollFakeDragonTypeData[1];
            m_FakeFake2 = _scrollFakeDragonTypeData[2];
        }

        /// <summary>
        /// Polls all three reels every physics step; a redraw happens only in steps where a reel's
        /// position moved.
        /// </summary>
        private void FixedUpdate()
        {
            OnScrollValueChange(0, m_ScrollTarget[0].normalizedPosition);
            OnScrollValueChange(1, m_ScrollTarget[1].normalizedPosition);
            OnScrollValueChange(2, m_ScrollTarget[2].normalizedPosition);
        }

        private void OnScrollValueChange(int scrollIndex, Vector2 normalizeValue)
        {
            // 滚轮的位置没有进行变化时，就不会帧序列动画
            if (_curScrollPositionValueCache == null || _curScrollPositionValueCache.Length <= scrollIndex)
            {
                return;
            }
            // This is an exact float comparison, so any movement, however small, triggers a
            // redraw.
            if (Mathf.Abs(_curScrollPositionValueCache[scrollIndex] - normalizeValue.y) == 0)
            {
                return;
            }

            SetFrameAni(scrollIndex, normalizeValue);
        }

        private void SetFrameAni(int scrollIndex, Vector2 normalizeValue)
        {
            // The per-item offset is recomputed only when the content's child count changes.
            if (_scrollChildCountCache[scrollIndex] != m_ScrollTarget[scrollIndex].content.childCount)
            {
                _scrollChildCountCache[scrollIndex] = m_ScrollTarget[scrollIndex].content.childCount;
                // 每个元素相差的滚轮滚动值
                _scrollPerItemOffset[scrollIndex] = 1f / _scrollChildCountCache[scrollIndex];
            }

            _curScrollPositionValueCache[scrollIndex] = normalizeValue.y;
            float curClip = Mathf.Clamp01(normalizeValue.y);

            // First image slot of this reel; reel 2 with three slots starts at index 6.
            int index = scrollIndex * m_PerScrollImgCount;
            Tuple<Sprite[], float[]> frameCache = GetDragonFrame(scrollIndex, normalizeValue.y);
            if (null != frameCache && null != frameCache.Item1)
            {
                for (int i = 0; i < frameCache.Item1.Length; i++)
                {
                    m_ScrollImg[index + i].sprite = frameCache.Item1[i];
                    m_ScrollImg[index + i].gameObject.transform.localScale = new Vector3(frameCache.Item2[i], 1, 1);
                    // A slot whose sequence is empty (type 0 or an unknown type) gets a null
                    // sprite, and its image is disabled instead of drawn blank.
                    if (m_ScrollImg[index + i].sprite == null)
                    {
                        m_ScrollImg[index + i].enabled = false;
                    }
                    else
                    {
                        m_ScrollImg[index + i].enabled = true;
                    }

                    m_ScrollImgV[index + i].sprite = frameCache.Item1[i];
                    m_ScrollImgV[index + i].gameObject.transform.localScale = new Vector3(frameCache.Item2[i], 1, 1);
                    if (m_ScrollImgV[index + i].sprite == null)
                    {
                        m_ScrollImgV[index + i].enabled = false;
                    }
                    else
                    {
                        m_ScrollImgV[index + i].enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 获取滚轮的龙值对于真实展示出来的帧
        /// </summary>
        private Tuple<Sprite[], float[]> GetDragonFrame(int index, float scrollVal)
        {
            Sprite[] dragonFrame = new Sprite[m_PerScrollImgCount];
            // get val by index
            float frameOffset = Mathf.Clamp01((scrollVal % _scrollPerItemOffset[index]) / _scrollPerItemOffset[index]);

            Sprite[][] scrollCurDragonType = GetScrollCurDragonType(index, scrollVal);
            AnimationCurve targetCurve = GetScrollAnimationCurve(index);

            // Slots are spaced evenly across slot 0's sequence. With 30 frames and three slots the
            // spacing is 10, so an offset of 0.5 puts the slots at frames 15, 25, and 35 wrapped
            // to 5.
            int perFrameSpace = scrollCurDragonType[0].Length / m_PerScrollImgCount;
            int curFrame = (int)(scrollCurDragonType[0].Length * frameOffset);
            int[] framePosition = new int[m_PerScrollImgCount];
            framePosition[0] = curFrame;
            dragonFrame[0] = scrollCurDragonType[0][curFrame];

            for (int i = 1; i < m_PerScrollImgCount; i++)
            {
                curFrame = curFrame + perFrameSpace;
                // Wraps only once, by subtracting this slot's own length, which works while the
                // step stays below a sequence length.
                curFrame = curFrame >= scrollCurDragonType[i].Length ? curFrame - scrollCurDragonType[i].Length : curFrame;

                framePosition[i] = curFrame;
                dragonFrame[i] = scrollCurDragonType[i][curFrame];
            }

            float[] curveValue = new float[m_PerScrollImgCount];
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                // The curve sees each slot's place in its sequence as a value from 0 up to 1;
                // frame 15 of 30 gives 0.5.
                curveValue[i] = targetCurve.Evaluate((float)framePosition[i] / scrollCurDragonType[i].Length);
            }

            return new Tuple<Sprite[], float[]>(dragonFrame, curveValue);
        }

        /// <summary>
        /// 获取滚动动画曲线
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private AnimationCurve GetScrollAnimationCurve(int index)
        {
            // Reel 1 gets its own curve; reels 0 and 2 share the other one.
            if (index == 1)
            {
                return m_ScaleCurver1;
            }
            else
            {
                return m_ScaleCurver2;
            }
        }

        /// <summary>
        /// Maps the raw position to a start index in the strip and assigns strip entries to slots
        /// from the last slot upward. With six entries the index ranges over 0 to 4. Position 0.6
        /// gives round(2.4) = 2, so slots 2, 1 and 0 get entries 2, 3 and 4. Position 1 gives 4, so
        /// they get entries 4, 5 and, after wrapping, 0.
        /// </summary>
        private Sprite[][] GetScrollCurDragonType(int scrollIndex, float curClip)
        {
            // 去除两端的两个值
            int fakeDataCnt = _scrollFakeDragonTypeData[scrollIndex].Length - 2;
            int curIndex = Mathf.RoundToInt(curClip * fakeDataCnt);
            int theIndex = curIndex;
            Sprite[][] dragonType = new Sprite[m_PerScrollImgCount][];

            //  修改必然会崩溃的bug，也无法复制出来，只能捕获打印消息
            try
            {
                for (int i = m_PerScrollImgCount - 1; i >= 0; i--)
                {
                    dragonType[i] = GetDraogonAniByType(_scrollFakeDragonTypeData[scrollIndex][theIndex]);
                    // After the strip's last entry the index wraps back to 0.
                    theIndex = ++theIndex >= _scrollFakeDragonTypeData[scrollIndex].Length ? 0 : theIndex;
                }
            }
            catch
            {
                // Any exception lands here, including the negative index produced by a position
                // below 0. The fallback gives gold frames to exactly three slots, whatever
                // m_PerScrollImgCount is.
                Debug.Log("error at get dragon type -------" + theIndex);
                dragonType = new Sprite[][] { m_DragonSptGold, m_DragonSptGold, m_DragonSptGold };
            }

            return dragonType;
        }

        /// <summary>
        /// Type 0 and any unknown value return an array of null sprites sized like the gold
        /// sequence. Frame indexing still works on it, but SetFrameAni then hides the slot.
        /// </summary>
        private Sprite[] GetDraogonAniByType(int type)
        {
            switch (type)
            {
                case 1:
                    return m_DragonSptBlue;
                case 2:
                    return m_DragonSptGray;
                case 3:
                    return m_DragonSptRed;
                case 0:
                default:
                    return new Sprite[m_DragonSptGold.Length];
            }
        }
    }
}
