/*
 * Drives a frame-by-frame dragon animation over three ScrollRects by polling their vertical scroll
 * position every frame. Each scroll owns a short strip of integer dragon types. The first three
 * entries of a strip are the symbols currently shown and the last three are the winning symbols.
 * The normalized y position picks which strip entries are on screen and which animation frame each
 * image shows. Init must run first to allocate the caches and build the strips, SetWinDragonData
 * then retargets the strip tails, and Update repaints m_ScrollImg and m_ScrollImgV with identical
 * sprites and scales.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    sealed internal class UIGame20SpecialAniForScroll : MonoBehaviour
    {
        /// <summary>
        /// Frame sequences per dragon colour; GetDraogonAniByType picks one array and
        /// GetDragonFrame indexes into it by scroll progress.
        /// </summary>
        [SerializeField]
        private Sprite[] m_DragonSptGold = null;

        [SerializeField]
        private Sprite[] m_DragonSptBlue = null;

        [SerializeField]
        private Sprite[] m_DragonSptGray = null;

        [SerializeField]
        private Sprite[] m_DragonSptRed = null;

        /// <summary>
        /// Exactly three scrolls are read, by index 0 to 2, in Init, Update and SetWinDragonData.
        /// </summary>
        [SerializeField]
        private ScrollRect[] m_ScrollTarget = null;

        /// <summary>
        /// Flat image list: scroll s uses the entries starting at s * m_PerScrollImgCount, and
        /// m_ScrollImgV gets the same sprite and scale at the same index.
        /// </summary>
        [SerializeField]
        private Image[] m_ScrollImg = null;

        [SerializeField]
        private Image[] m_ScrollImgV = null;

        [SerializeField]
        private int m_FPS = 60;

        /// <summary>
        /// Used both as the number of images per scroll and as the length of the per-scroll caches,
        /// which are indexed by scroll number.
        /// </summary>
        [SerializeField]
        private int m_PerScrollImgCount = 3;

        /// <summary>
        /// Both default to a flat curve at 1, so images keep full width unless the curves are
        /// edited in the inspector.
        /// </summary>
        [SerializeField]
        private AnimationCurve m_ScaleCurver1 = new AnimationCurve(new Keyframe[] { new Keyframe(0, 1), new Keyframe(1, 1) });

        [SerializeField]
        private AnimationCurve m_ScaleCurver2 = new AnimationCurve(new Keyframe[] { new Keyframe(0, 1), new Keyframe(1, 1) });

        /// <summary>
        /// Integer values stored in the show, win and strip arrays; GetDraogonAniByType maps them
        /// to sprite arrays.
        /// </summary>
        internal enum enScrollDragon
        {
            Gold = 0,
            Blue = 1,
            Gray = 2,
            Red = 3,
            DragonEnd = 4,
        }

        /// <summary>
        /// Per-scroll caches: the content child count, the last rendered y position, and the share
        /// of the scroll range covered by one child.
        /// </summary>
        private int[] _scrollChildCountCache = null;

        private float[] _curScrollPositionValueCache = null;

        private float[] _scrollPerItemOffset = null;

        /// <summary>
        /// Current symbols for each scroll; they become the head of that scroll's strip.
        /// </summary>
        private int[][] _scrollCurShowDragonTypeData = null;

        /// <summary>
        /// Per-scroll strip read by GetScrollCurDragonType; it holds at least six entries once
        /// SetFakeDataHeadAndTail has run.
        /// </summary>
        private int[][] _scrollFakeDragonTypeData = null;

        /// <summary>
        /// Target symbols used as strip tails; null until SetWinDragonData runs.
        /// </summary>
        private int[][] _scrollWinDragonTypeData = null;

        /// <summary>
        /// The same array references as the strips for scrolls 0 to 2, reassigned on each
        /// SetFakeDataHeadAndTail.
        /// </summary>
        public int[] m_FakeFake0;
        public int[] m_FakeFake1;
        public int[] m_FakeFake2;
        /// <summary>
        /// Last clip value, and clip times (strip length minus two), seen by
        /// GetScrollCurDragonType.
        /// </summary>
        public float m_CurIndex;
        public float m_CurClip;

        internal void Init(int[][] dragonShow)
        {
            Debug.Log("------" + gameObject.name);
            _scrollChildCountCache = new int[m_PerScrollImgCount];
            _curScrollPositionValueCache = new float[m_PerScrollImgCount];
            _scrollPerItemOffset = new float[m_PerScrollImgCount];

            _scrollCurShowDragonTypeData = new int[3][];
            _scrollFakeDragonTypeData = new int[3][];
            SetCurrentShowDragon(dragonShow);
            // The caller's array is kept by reference, not copied; each inner array needs at least
            // three entries for the strip copies.
            _scrollCurShowDragonTypeData = dragonShow;
            for (int i = 0; i < 3; i++)
            {
                // Head and tail are both the shown symbols, so the strip starts and ends on the
                // same row, and the first frame is drawn without waiting for a scroll change.
                SetFakeDataHeadAndTail(i, _scrollCurShowDragonTypeData[i], _scrollCurShowDragonTypeData[i]);
                SetFrameAni(i, m_ScrollTarget[i].normalizedPosition);
            }
        }

        internal void SetOneScrollShow(int index, int[] dragonShow)
        {
            if(dragonShow == null)
            {
                return;
            }
            // Replaces one scroll's current symbols and rebuilds its strip with those symbols at
            // both ends.
            _scrollCurShowDragonTypeData[index] = dragonShow;
            SetFakeDataHeadAndTail(index, _scrollCurShowDragonTypeData[index], _scrollCurShowDragonTypeData[index]);
        }

        internal void SetCurrentShowDragon(int[][] dragonShow)
        {
            if(dragonShow == null)
            {
                return;
            }
        }

        internal void SetWinDragonData(int[][] windata)
        {
            // From the second call on, the previous win becomes the current display, so the new
            // strip runs from the last result to the new one; Clone copies only the outer array.
            if(_scrollWinDragonTypeData != null)
            {
                _scrollCurShowDragonTypeData = _scrollWinDragonTypeData.Clone() as int[][];
            }
            _scrollWinDragonTypeData = windata;
            for (int i = 0; i < 3; i++)
            {
                SetFakeDataHeadAndTail(i, _scrollCurShowDragonTypeData[i], _scrollWinDragonTypeData[i]);
            }
        }

        internal void SetFakeDragonData(int scrollIndex, int[] fakeData)
        {
            // The strip ends are then overwritten with the current and win symbols, so only the
            // entries between the first three and last three survive; an array of exactly six
            // keeps none, and one shorter than six is replaced. SetWinDragonData must have run
            // first, because the win row is the tail.
            _scrollFakeDragonTypeData[scrollIndex] = fakeData;
            SetFakeDataHeadAndTail(scrollIndex, _scrollCurShowDragonTypeData[scrollIndex], _scrollWinDragonTypeData[scrollIndex]);
        }

        internal GameObject[][] GetMidThreeDragon()
        {
            // Indices 1, 4 and 7 are the middle image of scrolls 0, 1 and 2 when
            // m_PerScrollImgCount is 3.
            GameObject[][] dragon = new GameObject[][]
            {
                new GameObject[]{ m_ScrollImg[1].gameObject, m_ScrollImg[4].gameObject, m_ScrollImg[7].gameObject },
                new GameObject[]{ m_ScrollImgV[1].gameObject, m_ScrollImgV[4].gameObject, m_ScrollImgV[7].gameObject }
            };
            return dragon;
        }

        private void SetFakeDataHeadAndTail(int scrollIndex, int[] head, int[] tail)
        {
            // Example with six entries: head {a,b,c} and tail {d,e,f} give {a,b,c,d,e,f}; with
            // eight entries, slots 3 and 4 keep their old values.
            if (_scrollFakeDragonTypeData[scrollIndex] == null || _scrollFakeDragonTypeData[scrollIndex].Length < 6)
            {
                _scrollFakeDragonTypeData[scrollIndex] = new int[6];
            }
            Array.Copy(tail, 0, _scrollFakeDragonTypeData[scrollIndex], _scrollFakeDragonTypeData[scrollIndex].Length - 3, 3);
            Array.Copy(head, 0, _scrollFakeDragonTypeData[scrollIndex], 0, 3);
            m_FakeFake0 = _scrollFakeDragonTypeData[0];
            m_FakeFake1 = _scrollFakeDragonTypeData[1];
            m_FakeFake2 = _scrollFakeDragonTypeData[2];
        }

        private void Update()
        {
            // Polled every frame; OnScrollValueChange skips scrolls whose y value has not changed.
            OnScrollValueChange(0, m_ScrollTarget[0].normalizedPosition);
            OnScrollValueChange(1, m_ScrollTarget[1].normalizedPosition);
            OnScrollValueChange(2, m_ScrollTarget[2].normalizedPosition);
        }

        private void OnScrollValueChange(int scrollIndex, Vector2 normalizeValue)
        {
            // Returns until Init has allocated the caches.
            if (_curScrollPositionValueCache == null || _curScrollPositionValueCache.Length <= scrollIndex)
            {
                return;
            }
            // Exact float comparison, so any change in y, however small, triggers a repaint.
            if (Mathf.Abs(_curScrollPositionValueCache[scrollIndex] - normalizeValue.y) == 0)
            {
                return;
            }
            SetFrameAni(scrollIndex, normalizeValue);
        }

        private void SetFrameAni(int scrollIndex, Vector2 normalizeValue)
        {
            // The per-item share is recomputed only when the content's child count changes; four
            // children give 0.25.
            if (_scrollChildCountCache[scrollIndex] != m_ScrollTarget[scrollIndex].content.childCount)
            {
                _scrollChildCountCache[scrollIndex] = m_ScrollTarget[scrollIndex].content.childCount;
                _scrollPerItemOffset[scrollIndex] = 1f / _scrollChildCountCache[scrollIndex];
            }
            _curScrollPositionValueCache[scrollIndex] = normalizeValue.y;
            //display three pics
            int startIndex = scrollIndex * m_PerScrollImgCount;
            var dragonInfo = GetDragonFrame(scrollIndex, normalizeValue.y);
            if (dragonInfo != null && dragonInfo.Item1 != null)
            {
                for (int i = 0; i < dragonInfo.Item1.Length; i++)
                {
                    m_ScrollImg[startIndex + i].sprite = dragonInfo.Item1[i];
                    // Only the x scale comes from the curve, so images stretch horizontally.
                    m_ScrollImg[startIndex + i].gameObject.transform.localScale = new Vector3(dragonInfo.Item2[i], 1, 1);
                    // A null frame, as the Gold and unknown types produce, hides the image.
                    if (m_ScrollImg[startIndex + i].sprite == null)
                    {
                        m_ScrollImg[startIndex + i].enabled = false;
                    }
                    else
                    {
                        m_ScrollImg[startIndex + i].enabled = true;
                    }
                    m_ScrollImgV[startIndex + i].sprite = dragonInfo.Item1[i];
                    m_ScrollImgV[startIndex + i].gameObject.transform.localScale = new Vector3(dragonInfo.Item2[i], 1, 1);
                    if (m_ScrollImgV[startIndex + i].sprite == null)
                    {
                        m_ScrollImgV[startIndex + i].enabled = false;
                    }
                    else
                    {
                        m_ScrollImgV[startIndex + i].enabled = true;
                    }
                }
            }
        }

        private Tuple<Sprite[], float[]> GetDragonFrame(int index, float scrollVal)
        {
            Sprite[] pics = new Sprite[m_PerScrollImgCount];
            // Progress within the current item, from 0 to 1. Example: four children (offset 0.25)
            // and y 0.3 give 0.05 / 0.25 = 0.2.
            float perItemAmount = Mathf.Clamp01(scrollVal % _scrollPerItemOffset[index] / _scrollPerItemOffset[index]);
            Sprite[][] dragonType = GetScrollCurDragonType(index, scrollVal);
            var curveData = GetScrollAnimationCurve(index);
            // Images in one scroll are spaced evenly through the frame sequence: 30 frames and 3
            // images give a step of 10.
            int offset = dragonType[0].Length / m_PerScrollImgCount;
            // Continuing the example, 30 * 0.2 gives frame 6, so the three images show frames 6,
            // 16 and 26, wrapping past the end of each array.
            int curIndex = (int)(dragonType[0].Length * (perItemAmount));
            int[] curIndexes = new int[m_PerScrollImgCount];
            curIndexes[0] = curIndex;
            pics[0] = dragonType[0][curIndex];
            for (int i = 1; i < m_PerScrollImgCount; i++)
            {
                curIndex += offset;
                curIndex = curIndex >= dragonType[i].Length ? curIndex - dragonType[i].Length : curIndex;
                curIndexes[i] = curIndex;
                pics[i] = dragonType[i][curIndex];
            }
            float[] scales = new float[m_PerScrollImgCount];
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                // Scale is the curve evaluated at the frame's position in its sequence: 6/30,
                // 16/30 and 26/30 evaluate at 0.2, 0.53 and 0.87.
                scales[i] = curveData.Evaluate((float)curIndexes[i] / dragonType[i].Length);
            }
            return new Tuple<Sprite[], float[]>(pics, scales);
        }

        private AnimationCurve GetScrollAnimationCurve(int index)
        {
            //只效果第二轴
            if (index == 1)
            {
                return m_ScaleCurver1;
            }
            else
            {
                return m_ScaleCurver2;
            }
        }

        private Sprite[][] GetScrollCurDragonType(int scrollIndex, float curClip)
        {
            // Example with a six-entry strip: count is 4, and y 0.3 gives head round(1.2) = 1.
            int count = _scrollFakeDragonTypeData[scrollIndex].Length - 2;
            int head = Mathf.RoundToInt(curClip * count);
            int index = head;
            m_CurClip = curClip;
            m_CurIndex = curClip * count;
            Sprite[][] dragonDatas = new Sprite[m_PerScrollImgCount][];
            try
            {
                // Fills from the last image down: with head 1, image 2 gets strip entry 1, image 1
                // gets entry 2 and image 0 gets entry 3, wrapping to entry 0 past the end.
                for (int i = m_PerScrollImgCount - 1; i >= 0; i--)
                {
                    dragonDatas[i] = GetDraogonAniByType(_scrollFakeDragonTypeData[scrollIndex][index]);
                    index++;
                    index = index >= _scrollFakeDragonTypeData[scrollIndex].Length ? 0 : index;
                }
            }
            catch
            {
                // Any exception in the loop falls back to three gold sequences.
                Debug.Log("error at get dragon type -------" + index);
                dragonDatas = new Sprite[][] { m_DragonSptGold, m_DragonSptGold, m_DragonSptGold };
            }
            return dragonDatas;
        }

        private Sprite[] GetDraogonAniByType(int type)
        {
            // Gold and any unknown value return an empty array the length of the gold one, whose
            // null frames hide the image; DragonEnd returns the gold frames.
            switch (type)
            {
                case (int)enScrollDragon.Blue:
                    return m_DragonSptBlue;
                case (int)enScrollDragon.Gray:
                    return m_DragonSptGray;
                case (int)enScrollDragon.Red:
                    return m_DragonSptRed;
                case (int)enScrollDragon.DragonEnd:
                    return m_DragonSptGold;
                case (int)enScrollDragon.Gold:
                default:
                    return new Sprite[m_DragonSptGold.Length];
            }
        }
    }
}
