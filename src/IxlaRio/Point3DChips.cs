/*
 * Draws an amount of chips as 3D stacks of meshes, with an optional UI label showing the same
 * amount. The controller passed to Init splits an amount into heaps of meshes, and
 * CreateAndSetChipsHeapByData reuses or clones MeshFilter children to match them. Chip positions
 * are cached per slot in _chipsPstLst, so redraws keep the same layout. ReduceChips and FoldChips
 * lower the stored amount and can start IEChipsFly. That coroutine builds a separate fly stack,
 * tweens it toward the given target positions, and ends in StopBothAni, which tears it down and
 * reports through the stored callback. Init must run before any other call, because it creates the
 * lists and sets the controller.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>
    /// 點
    /// </summary>
    internal sealed class Point3DChips : MonoBehaviour
    {
        /// <summary>
        /// When set, the x and y parts of each chip's stacking offset are scaled by a random
        /// factor, giving an uneven stack.
        /// </summary>
        [SerializeField] private bool m_IsNeedMessy = false;
        /// <summary>
        /// 每個籌碼物件本體Prefab
        /// </summary>
        [SerializeField] private GameObject m_ChipsPrefab;
        /// <summary>
        /// 收到這個點時要偏移的出生點
        /// </summary>
        [SerializeField] private Vector3 m_CollectOffset;
        /// <summary>
        /// 在籌碼區階現了什麼字
        /// </summary>
        [SerializeField] private TextMesh m_CheckAndFoldShowText;
        /// <summary>
        /// 在籌碼UI上推砌的高度偏移
        /// </summary>
        [SerializeField] private Vector3 m_HeapClipValue = new Vector3(-0.17f, 0f, 0f);
        [SerializeField] private Text m_UIChipsText;
        [SerializeField] private GameObject m_UIChipsRootGo;

        /// <summary>
        /// Fly timing in seconds: a wait before the fly stack is built, the tween length
        /// (_flyTime2), and the total delay spread across one heap's chips. _flyTime1 is not read
        /// here.
        /// </summary>
        private float _flyCacheTime = 0.1f;
        private float _flyTime1 = 0.3f;
        private float _flyTime2 = 0.5f;
        private float _flyDelay = 0.2f;
        /// <summary>
        /// The amount the resting stack represents; it is what GetChipsValue returns and what
        /// StopBothAni redraws.
        /// </summary>
        private long _curTotalChipsCount = 0;
        private long[] _chipsValAry;
        private int _topGoIndex = 0;
        private Point3DController _3DCtr;

        /// <summary>
        /// 堆疊的籌碼物件子物件
        /// </summary>
        private List<List<MeshFilter>> _chipsGoLst;
        /// <summary>
        /// 飛行時堆疊的籌碼物件子物件
        /// </summary>
        private List<List<MeshFilter>> _chipsGoForFlyLst;

        /// <summary>
        /// Local position cached per heap and chip slot. It is generated once per slot and reused
        /// afterwards, so the random offsets do not jump on each redraw. It is shared by whichever
        /// stack list is being built, so fly chips start on the same slots as the resting chips.
        /// </summary>
        private List<List<Vector3>> _chipsPstLst;
        /// <summary>
        /// 會被飛行到的堆疊籌碼高度(UI的籌碼高度)
        /// </summary>
        private Vector3[] _flyTargetPst;
        /// <summary>
        /// The running fly coroutine. A new fly stops the previous one before starting.
        /// </summary>
        private Coroutine _flyCor;
        private List<Tweener> _flyTweenerLst;

        /// <summary>
        /// Callback for the current fly. It is invoked with true once, either at the end of the fly
        /// or when StopBothAni interrupts it, and is then cleared.
        /// </summary>
        private ChipsCallback _callback;

        internal void Init(Point3DController controller)
        {
            _curTotalChipsCount = 0;
            _topGoIndex = 0;
            _3DCtr = controller;
            _chipsGoLst = new List<List<MeshFilter>>();
            _chipsGoForFlyLst = new List<List<MeshFilter>>();
            _chipsPstLst = new List<List<Vector3>>();
            _flyTweenerLst = new List<Tweener>();
            if (m_CheckAndFoldShowText != null)
            {
                m_CheckAndFoldShowText.text = string.Empty;
            }
            // The active MeshFilters already under this object become heap 0.
            // GetBottomWorldPosition indexes its first entry without a check.
            var sss = gameObject.GetComponentsInChildren<MeshFilter>();
            _chipsGoLst.Add(new List<MeshFilter>(sss));
        }

        internal void Close()
        {
            this.gameObject.SetActive(false);
            if (m_UIChipsRootGo != null)
            {
                m_UIChipsRootGo.SetActive(false);
            }
            if (m_CheckAndFoldShowText != null)
            {
                m_CheckAndFoldShowText.text = string.Empty;
            }
        }

        internal void Open()
        {
            this.gameObject.SetActive(true);
            if (m_UIChipsRootGo != null)
            {
                m_UIChipsRootGo.SetActive(true);
            }
            if (m_CheckAndFoldShowText != null)
            {
                m_CheckAndFoldShowText.text = string.Empty;
            }
        }

        internal void ClearChips()
        {
            // StopBothAni redraws and may invoke a pending callback before the amount and position
            // cache are reset. Discarding the cache makes the next draw lay out fresh positions.
            StopBothAni();
            _curTotalChipsCount = 0;
            _topGoIndex = 0;
            if (m_CheckAndFoldShowText != null)
            {
                m_CheckAndFoldShowText.text = string.Empty;
            }
            _chipsPstLst = new List<List<Vector3>>();
            SetChipsPrivate(0);
        }

        internal void SetChips(enChipType chipType, long chips)
        {
            SetBetText(chipType);
            _curTotalChipsCount = chips;
            SetChipsPrivate(chips);
        }

        /// <summary>
        /// Adds to the stored amount and redraws. A negative argument is ignored, and zero just
        /// redraws. The bet text is always cleared.
        /// </summary>
        internal void AddChips(long totalCount)
        {
            if (totalCount < 0L)
                return;

            _curTotalChipsCount += totalCount;
            SetChipsPrivate(_curTotalChipsCount);
            SetBetText(enChipType.NONE);
        }

        internal bool ReduceChips(long totalCount, bool needAni, Vector3[] targetTopPst, ChipsCallback callBack)
        {
            // The difference between the current amount and totalCount is what flies away, and
            // totalCount is what stays shown. The range check accepts only 0 ≤ totalCount ≤
            // current. For example, with a current amount of 500 and totalCount 200, 300 chips fly
            // and 200 remain; a totalCount of 600 gives -100 and returns false.
            var lastTotalCount = _curTotalChipsCount - totalCount;
            if (lastTotalCount < 0 || lastTotalCount > _curTotalChipsCount)
            {
                return false;
            }
            _curTotalChipsCount = totalCount;
            _flyTargetPst = targetTopPst;
            //需要得知飛行後剩餘籌碼數針對此數清算可以購成的MeshAry
            long[] chipsValAry;
            Mesh[][] chipsMeshData;
            var heapCount = _3DCtr.GetChipsLstAndMesh(lastTotalCount, out chipsValAry, out chipsMeshData);

            if (needAni)
            {
                #region 程式
                _callback = callBack;
                if (_flyCor != null)
                {
                    StopCoroutine(_flyCor);
                }
                _flyCor = StartCoroutine(IEChipsFly(lastTotalCount));
                #endregion
            }
            else
            {
                #region 非飛行籌碼
                // Without animation, the stack is redrawn at once and the callback gets false.
                SetChipsPrivate(_curTotalChipsCount);
                if (callBack != null)
                {
                    callBack(false);
                }
                #endregion
            }
            return true;
        }

        internal void FoldChips(bool needAni, Vector3[] targetTopPst, ChipsCallback callBack)
        {
            // With nothing on the table, the display is simply cleared and the callback reports
            // false, with no fly.
            if (_curTotalChipsCount <= 0L)
            {
                SetBetText(enChipType.NONE);
                ClearChips();
                if (callBack != null)
                {
                    callBack(false);
                }
                return;
            }
            _flyTargetPst = targetTopPst;
            // The whole amount flies, and the resting stack will be redrawn empty.
            var temp = _curTotalChipsCount;
            _curTotalChipsCount = 0L;
            if (needAni)
            {
                #region 程式
                _callback = callBack;
                if (_flyCor != null)
                {
                    StopCoroutine(_flyCor);
                }
                _flyCor = StartCoroutine(IEChipsFly(temp));
                #endregion
            }
            else
            {
                #region 非飛行籌碼
                SetChipsPrivate(0);
                if (callBack != null)
                {
                    callBack(false);
                }
                #endregion
            }
        }

        internal Vector3 GetBottomWorldPosition()
        {
            return _chipsGoLst[0][0].gameObject.transform.position;
        }

        /// <summary>
        /// Returns one world position above the top chip of each column, for use as fly targets;
        /// IEChipsFly indexes the targets by heap. To read each position, the top chip is moved one
        /// stacking step, its world position is read, and it is moved back. The first loop stops at
        /// the first empty column. Missing columns up to maxHeapColumn are filled by shifting the
        /// bottom chip of heap 0 by m_HeapClipValue times the column index. The result therefore
        /// has maxHeapColumn entries, or a single zero vector when there is no column or chip.
        /// </summary>
        internal Vector3[] GetTopWorldPst(int maxHeapColumn)
        {
            if (maxHeapColumn <= 0 || _chipsGoLst.Count <= 0 || _chipsGoLst[0].Count <= 0)
            {
                return new Vector3[1] { Vector3.zero };
            }
            var pstLst = new List<Vector3>();
            var topMeshCount = 0;
            var backFirstLoc = Vector3.zero;
            var tempPst = Vector3.zero;
            var realHeapCount = Mathf.Min(maxHeapColumn, _chipsGoLst.Count);
            for (var a = 0; a < realHeapCount; a++)
            {
                if (_chipsGoLst[a].Count > 0)
                {
                    topMeshCount = _chipsGoLst[a].Count - 1;
                    backFirstLoc = _chipsGoLst[a][topMeshCount].transform.localPosition;
                    _chipsGoLst[a][topMeshCount].transform.localPosition += GetPositionOffset(1f);
                    tempPst = _chipsGoLst[a][topMeshCount].transform.position;
                    pstLst.Add(tempPst);
                    _chipsGoLst[a][topMeshCount].transform.localPosition = backFirstLoc;
                }
                else
                {
                    break;
                }
            }
            if (pstLst.Count < maxHeapColumn)
            {
                for (var a = pstLst.Count; a < maxHeapColumn; a++)
                {
                    backFirstLoc = _chipsGoLst[0][0].transform.localPosition + (m_HeapClipValue * a);
                    tempPst = _chipsGoLst[0][0].transform.parent.InverseTransformPoint(backFirstLoc);
                    backFirstLoc = _chipsGoLst[0][0].transform.localPosition;
                    _chipsGoLst[0][0].transform.localPosition += m_HeapClipValue * a;
                    tempPst = _chipsGoLst[0][0].transform.position;
                    pstLst.Add(tempPst);
                    _chipsGoLst[0][0].transform.localPosition = backFirstLoc;
                }
            }
            return pstLst.ToArray();
        }

        internal long GetChipsValue()
        {
            return _curTotalChipsCount;
        }

        private void SetChipsPrivate(long chips)
        {
            // The UI label is hidden at zero; otherwise it shows the amount with thousands
            // separators.
            if (m_UIChipsText != null && m_UIChipsRootGo != null)
            {
                if (chips == 0L)
                {
                    m_UIChipsRootGo.SetActive(false);
                }
                else
                {
                    m_UIChipsRootGo.SetActive(true);
                    m_UIChipsText.text = MoneyConvert.GetThousandsSeparator(chips);
                }
            }
            Mesh[][] chipsMeshData;
            var chipsValAryCount = _3DCtr.GetChipsLstAndMesh(chips, out _chipsValAry, out chipsMeshData);
            // When the controller yields no heaps, every cached chip is hidden and the position
            // cache is dropped. No filter is destroyed.
            if (chipsValAryCount <= 0)
            {
                _chipsGoLst.ForEach(lst =>
                {
                    lst.ForEach(x =>
                    {
                        x.gameObject.SetActive(false);
                    });
                });
                _chipsPstLst.Clear();
                _topGoIndex = -1;
                return;
            }
            // _topGoIndex is the index of the last heap drawn, or -1 when nothing is shown.
            CreateAndSetChipsHeapByData(chipsMeshData, _chipsGoLst);
            _topGoIndex = chipsMeshData.Length - 1;
        }
        /// <summary>
        /// 依照Mesh Ary建立與之相符的堆疊MeshFilter
        /// </summary>
        /// <param name="chipsMeshData"></param>
        /// <param name="chipsGoCacheLst"></param>
        private void CreateAndSetChipsHeapByData(Mesh[][] chipsMeshData, List<List<MeshFilter>> chipsGoCacheLst)
        {
            if (chipsMeshData == null) return;
            if (chipsGoCacheLst == null)
            {
                chipsGoCacheLst = new List<List<MeshFilter>>();
            }
            for (var a = 0; a < chipsMeshData.Length; a++)
            {
                #region 檢查數量是否足夠並增減
                if (chipsGoCacheLst.Count <= a)
                {
                    chipsGoCacheLst.Add(new List<MeshFilter>());
                }
                // Missing chips are cloned from the prefab. Surplus chips are only hidden, so they
                // can be reused by a later, larger amount.
                if (chipsMeshData[a].Length > chipsGoCacheLst[a].Count)
                {
                    for (var a1 = chipsGoCacheLst[a].Count; a1 < chipsMeshData[a].Length; a1++)
                    {
                        chipsGoCacheLst[a].Add(CreateChildChips());
                    }
                }
                else
                {
                    for (var a1 = chipsMeshData[a].Length; a1 < chipsGoCacheLst[a].Count; a1++)
                    {
                        if (chipsGoCacheLst[a][a1] != null)
                        {
                            chipsGoCacheLst[a][a1].gameObject.SetActive(false);
                        }
                    }
                }
                #endregion
                #region 位移
                if (_chipsPstLst.Count <= a)
                {
                    _chipsPstLst.Add(new List<Vector3>());
                }
                else if (_chipsPstLst[a].Count > chipsMeshData[a].Length)
                {
                    _chipsPstLst[a].RemoveRange(chipsMeshData[a].Length, _chipsPstLst[a].Count - chipsMeshData[a].Length);
                }
                for (var a1 = 0; a1 < chipsMeshData[a].Length; a1++)
                {
                    if (_chipsPstLst[a].Count <= a1)
                    {
                        // A new slot's position is chip index times the stacking offset plus
                        // column index times m_HeapClipValue. For example, with a stacking offset
                        // of (0,0,0.05), chip 3 of heap 1 sits at (-0.17,0,0.15) under the default
                        // m_HeapClipValue.
                        chipsGoCacheLst[a][a1].transform.localPosition = GetPositionOffset(1f) * a1 + (m_HeapClipValue * a);
                        _chipsPstLst[a].Add(chipsGoCacheLst[a][a1].transform.localPosition);
                    }
                    else
                    {
                        chipsGoCacheLst[a][a1].transform.localPosition = _chipsPstLst[a][a1];
                    }
                    chipsGoCacheLst[a][a1].gameObject.SetActive(true);
                    // The mesh is assigned per chip, so a reused filter can show a different chip
                    // face each redraw.
                    chipsGoCacheLst[a][a1].mesh = chipsMeshData[a][a1];
                    chipsGoCacheLst[a][a1].name = a.ToString() + "-" + a1.ToString();
                }
                #endregion
            }
        }

        private MeshFilter CreateChildChips()
        {
            // Clones sit beside the prefab under its parent, with local position, rotation and
            // scale reset.
            var backGo = Instantiate(m_ChipsPrefab, m_ChipsPrefab.transform.parent);
            backGo.transform.localPosition = Vector3.zero;
            backGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
            backGo.transform.localScale = Vector3.one;
            return backGo.GetComponent<MeshFilter>();
        }

        private void SetBetText(enChipType chipType)
        {
            // Only FOLD and CHECK produce text; every other type clears the label.
            if (m_CheckAndFoldShowText != null)
            {
                switch (chipType)
                {
                    case enChipType.MIN_BLIND:
                    case enChipType.BIG_BLIND:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                    case enChipType.CALL:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                    case enChipType.FOLD:
                        m_CheckAndFoldShowText.text = "FOLD";
                        break;
                    case enChipType.CHECK:
                        m_CheckAndFoldShowText.text = "CHECK";
                        break;
                    case enChipType.NONE:
                    case enChipType.RIASE:
                    case enChipType.ALLIN:
                    default:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                }
            }
        }

        /// <summary>
        /// Fly chips are destroyed rather than hidden, because each fly builds a new fly stack.
        /// </summary>
        private void ClearFlyChips()
        {
            if (_chipsGoForFlyLst.Count > 0)
            {
                for (var a = 0; a < _chipsGoForFlyLst.Count; a++)
                {
                    for (var a1 = 0; a1 < _chipsGoForFlyLst[a].Count; a1++)
                    {
                        Destroy(_chipsGoForFlyLst[a][a1].gameObject);
                    }
                }
                _chipsGoForFlyLst.Clear();
            }
        }

        private void StopTween()
        {
            _flyTweenerLst.ForEach(x => x.Kill());
            _flyTweenerLst.Clear();
        }

        /// <summary>
        /// The order matters. The coroutine and tweens are stopped before the fly chips are
        /// destroyed, so no tween moves a destroyed object. The resting stack is then redrawn at
        /// the stored amount. The callback fires last, once, and is cleared.
        /// </summary>
        internal void StopBothAni()
        {
            if (_flyCor != null)
            {
                StopCoroutine(_flyCor);
                _flyCor = null;
            }
            StopTween();
            ClearFlyChips();
            SetChipsPrivate(_curTotalChipsCount);
            if (_callback != null)
            {
                _callback(true);
                _callback = null;
            }
        }

        private IEnumerator IEChipsFly(long flyChipsCount)
        {
            ClearFlyChips();
            StopTween();
            yield return new WaitForSeconds(_flyCacheTime);
            GameObject tempFlyGo = null;
            long[] heapArray; Mesh[][] heapMeshArray;
            // The fly stack is built from the amount leaving the table. The resting stack is then
            // redrawn at the new stored amount, so both are visible while the fly runs.
            var flyHeapCount = _3DCtr.GetChipsLstAndMesh(flyChipsCount, out heapArray, out heapMeshArray);

            CreateAndSetChipsHeapByData(heapMeshArray, _chipsGoForFlyLst);
            SetChipsPrivate(_curTotalChipsCount);

            if (_chipsGoForFlyLst.Count > 0)
            {
                var perHeapOffset = _chipsGoLst[0][0].transform.InverseTransformPoint(m_CollectOffset);
                var perFlyDelayTime = 0f;

                for (var a = 0; a < _chipsGoForFlyLst.Count; a++)
                {
                    perFlyDelayTime = _flyDelay / _chipsGoForFlyLst[a].Count;
                    // After reversing, index 0 is the top chip. It leaves with no delay, and lower
                    // chips follow. For example, a heap of 4 chips gets 0.2/4 = 0.05, giving
                    // delays of 0, 0.05, 0.10 and 0.15. _flyTargetPst needs an entry for each fly
                    // heap.
                    _chipsGoForFlyLst[a].Reverse();
                    for (var a1 = 0; a1 < _chipsGoForFlyLst[a].Count; a1++)
                    {
                        tempFlyGo = _chipsGoForFlyLst[a][a1].gameObject;
                        _flyTweenerLst.Add(ChipsFly(tempFlyGo, _flyTargetPst[a], _flyTime2, perFlyDelayTime * a1));
                    }
                }
                // Waiting for the tween length plus the full delay spread covers the last chip's
                // arrival.
                yield return new WaitForSeconds(_flyTime2 + _flyDelay);
            }
            // The callback is cleared here, so the following StopBothAni does not invoke it a
            // second time.
            if (_callback != null)
            {
                _callback(true);
                _callback = null;
            }
            StopBothAni();
        }

        /// <summary>
        /// Uses m_CollectOffset as the per-chip stacking step. In messy mode, x and y are
        /// multiplied by a random value in [-random, random], while z is kept.
        /// </summary>
        private Vector3 GetPositionOffset(float random = 1f)
        {
            var offset = m_CollectOffset;
            if (m_IsNeedMessy)
            {
                offset.x *= Random.Range(-random, random);
                offset.y *= Random.Range(-random, random);
            }
            return offset;
        }
        /// <summary>
        /// 籌碼飛入動畫
        /// </summary>
        /// <param name="target"></param>
        /// <param name="targetPst"></param>
        /// <param name="time"></param>
        /// <param name="delayTime"></param>
        /// <returns></returns>
        private Tweener ChipsFly(GameObject target, Vector3 targetPst, float time, float delayTime = 0f)
        {
            // The move is in world space, with InQuad easing so each chip starts slowly and speeds
            // up toward the target.
            var ease = Ease.InQuad;
            var tween = target.transform.DOMove(targetPst, time).SetEase(ease).SetDelay(delayTime);
            return tween;
        }

        /// <summary>
        /// true when the fly ended or was stopped through StopBothAni; false when no animation was
        /// played.
        /// </summary>
        internal delegate void ChipsCallback(bool isPlayAniSuccess);
    }
}
