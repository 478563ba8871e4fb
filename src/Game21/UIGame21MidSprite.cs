/*
 * Drives an animated symbol board. It fills a column-major grid of images from per-column symbol
 * lists and drops the symbols in. It then plays the round's elimination groups one by one,
 * refilling columns from above and showing a per-group win panel. It ends with an optional big-win
 * display before raising onDropOver. Visual changes are made in pairs, once on each image or
 * animator array and once on its V-suffixed twin. Init must run first, because it sizes the tween
 * caches and position tables that every other method reads. A round runs StartSpriteDrop,
 * IEStartDrop, IEDoForExplosion, DoForWinAfterExplosion and then DoForBigWin or DoAfterWin,
 * reporting each stage through onDropStatusChange.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using BirdsPartyProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Game18;

namespace Game21
{
	/// <summary>
	/// State lives in the tween and coroutine caches below, which is what lets StopTween or
	/// ClearSprite cut any stage short.
	/// </summary>
	class UIGame21MidSprite : MonoBehaviour 
    {
        //图标图片
        [SerializeField]
        RectTransform m_LeavesRootRt;
        [SerializeField]
        RectTransform m_LeavesRootRtV;
        /// <summary>
        /// Grid cells in column-major order: cell (x, y) is index x * m_SpriteVerticalMax + y, so
        /// these arrays need m_SpriteHorizontalMax * m_SpriteVerticalMax entries. Drops and
        /// eliminations move and scale each image's parent, while the tilt and the board explosion
        /// act on the image itself.
        /// </summary>
        [SerializeField]
        Image[] m_SpriteImg;
        [SerializeField]
        Image[] m_SpriteImgV;
        /// <summary>
        /// Frame animators in three bands: indices below m_SpriteImg.Length belong to grid cells,
        /// the next m_LeavesMaxCount are leaves, and index m_SpriteImg.Length + m_LeavesMaxCount
        /// plays the right-win effect. With a 6 by 6 grid and 30 leaves that is 0-35, 36-65 and 66.
        /// PlaySpriteFrameAni skips indices past the array end, but StopLeavesTweenAndResetPst
        /// indexes the leaf band directly.
        /// </summary>
        [SerializeField]
        UISpriteAnimation[] m_SpriteFrameAniScp;
        [SerializeField]
        UISpriteAnimation[] m_SpriteFrameAniScpV;
        /// <summary>
        /// Panel showing the symbol, count and score of the group just played;
        /// ShowRightWinInfoAndPlayAni fills it, and the explosion loop hides it again after each
        /// group's wait.
        /// </summary>
        [Header("Right Win")]
        [SerializeField]
        GameObject m_RightWinRoot;
        [SerializeField]
        Image m_RightWinSpriteImg;
        [SerializeField]
        Text m_RightWinCountText;
        [SerializeField]
        Text m_RightWinScoreText;
        [SerializeField]
        GameObject m_RightWinRootV;
        [SerializeField]
        Image m_RightWinSpriteImgV;
        [SerializeField]
        Text m_RightWinCountTextV;
        [SerializeField]
        Text m_RightWinScoreTextV;
        //大赢
        [Header("Big Win")]
        [SerializeField]
        GameObject m_BigWinRootGo;
        [SerializeField]
        RectTransform m_BigWinTitleRT;
        [SerializeField]
        UIGame18ImageNumberText m_BigWinText;
        [SerializeField]
        GameObject m_BigWinRootGoV;
        [SerializeField]
        RectTransform m_BigWinTitleRTV;
        [SerializeField]
        UIGame18ImageNumberText m_BigWinTextV;
        //资源
        [Header("Resource")]
        [SerializeField]
        Sprite[] m_SpriteRes;
        /// <summary>
        /// Three clover overlays picked by GetLeaves: index 0 for green and any unmatched level, 1
        /// for yellow, 2 for blue.
        /// </summary>
        [SerializeField]
        Sprite[] m_CloverRes;
        [SerializeField]
        List<Sprite> m_FrameAniEliminateSpts;
        [SerializeField]
        List<Sprite> m_FrameAniExplosionSpts;
        [SerializeField]
        List<Sprite> m_FrameAniTreeGreen;
        [SerializeField]
        List<Sprite> m_FrameAniTreeYellow;
        [SerializeField]
        List<Sprite> m_FrameAniTreeBlue;
        [SerializeField]
        List<Sprite> m_FrameAniRightWin;
        //参数
        [Header("Config")]
        [SerializeField]
        float m_SpriteSpaceYPst = 80;
        /// <summary>
        /// Row y rests at m_SpriteStartYPst + y * m_SpriteSpaceYPst; with the defaults, rows 0 to 5
        /// rest at 0, 80, 160, 240, 320 and 400.
        /// </summary>
        [SerializeField]
        float m_SpriteStartYPst = 0;
        /// <summary>
        /// Height added to a row's rest Y to get its start above the board; with the defaults, row
        /// 0 starts at 512 and row 5 at 912, before m_SpriteHalfHeight.
        /// </summary>
        [SerializeField]
        float m_SpriteDropDistanceYPst = 512;
        [SerializeField]
        Vector3 m_SpriteScaleDefualt = Vector3.one;
        /// <summary>
        /// Landing squash target: IEOneSpriteDrop tweens each parent to this scale and back in a
        /// two-loop yoyo, each leg taking m_SpriteDropScaleTime.
        /// </summary>
        [SerializeField]
        Vector3 m_SpriteScaleDrop = new Vector3(1, 0.8f, 1);

        /// <summary>
        /// Times in seconds. A cell lands m_SpriteDropTime after its delay, and callers then wait
        /// an extra m_SpriteDropScaleDelayTime. With the defaults, that 0.5 outlasts the 0.1 + 0.1
        /// landing squash.
        /// </summary>
        [SerializeField]
        float m_SpriteDropTime = 0.5f;
        [SerializeField]
        float m_SpriteDropScaleTime = 0.1f;
        [SerializeField]
        float m_SpriteDropScaleDelayTime = 0.5f;
        [SerializeField]
        float m_SpriteDropSpaceTime = 0.2f;
        [SerializeField]
        float m_SpriteEliminateTime = 0.1f;
        [SerializeField]
        float m_SpriteDropAfterEliminateTime = 0.2f;
        [SerializeField]
        float m_SpriteExplosionTime = 0.4f;
        [SerializeField]
        float m_SpriteExplosionSpaceTime = 0.05f;
        /// <summary>
        /// Starting delay for the first redrawn row of a column in DropOneColumnAfterEliminate;
        /// each later row adds a random gap of up to m_SpriteDropSpaceTime.
        /// </summary>
        [SerializeField]
        float m_SpriteDropAfterExplosionDelayTime = 0.2f;

        [SerializeField]
        float m_LeavesDropSpaceTime = 0.2f;
        [SerializeField]
        float m_LeavesDropFromTopTime = 0.5f;

        /// <summary>
        /// Cells entering from above start tilted by a random angle in [-m_SpriteRotateMax,
        /// m_SpriteRotateMax] degrees and turn back to zero while falling.
        /// </summary>
        [SerializeField]
        float m_SpriteRotateMax = 90;
        [SerializeField]
        float m_BigWinTitleChangeTime = 1;
        [SerializeField]
        float m_BigWinTextJumpTime = 1.5f;
        [SerializeField]
        float m_BigWinShowTime = 2;
        /// <summary>
        /// Offset added to most Y targets computed in this class; the _spriteRTFDefaultPstY table
        /// and RefreshSpriteShow do not include it.
        /// </summary>
        float m_SpriteHalfHeight;

        /// <summary>
        /// Configured grid size, used by CheckIndexRange and the image layout; the visible board
        /// size is _sideMax from SetSprite, so cells past _sideMax stay hidden.
        /// </summary>
        [SerializeField]
        int m_SpriteHorizontalMax = 6;
        [SerializeField]
        int m_SpriteVerticalMax = 6;

        [SerializeField]
        int m_FrameFPSEliminate = 15;
        [SerializeField]
        int m_FrameFPSExplosion = 15;
        [SerializeField]
        int m_FrameFPSTree = 15;
        [SerializeField]
        int m_FrameFPSRightWin = 16;
        /// <summary>
        /// Number of leaf animators after the grid band. m_LeavesHalfCount sizes the leaf Y tables,
        /// and leaf positions repeat every m_LeavesHalfCount entries, so with 30 leaves, leaf 0 and
        /// leaf 15 share a Y.
        /// </summary>
        [SerializeField]
        int m_LeavesMaxCount = 30;
        int m_LeavesHalfCount = 15;

        [SerializeField]
        Vector2 m_LeaveRootDefaultPst = new Vector2(0, 16);
        [SerializeField]
        Vector2 m_LeaveRootDefaultPstV = new Vector2(0, 16);

        //事件
        internal Action onDropOver;
        /// <summary>
        /// Raised once per played group with the running _curHavenWin, the symbol of that group's
        /// lowest-row point and the number of visible cells removed.
        /// </summary>
        internal Action<long, int, int> onSpriteExplosion;//总赢分，消除的图标类型，消除的个数
        /// <summary>
        /// Receives every stage change; onDropOver fires at the end of DoAfterWin, on both the
        /// plain and the big-win path.
        /// </summary>
        internal Action<EnSpriteStatus> onDropStatusChange;

        //Tween Cache
        Tweener[] _bigwinTw;
        /// <summary>
        /// Leaf fall tweens, one slot per leaf for each copy; cleared by StopLeavesTweenAndResetPst
        /// and at the start of IELeavesDropFromTop.
        /// </summary>
        Tweener[] _leavesRootDropFromTopTw;
        Tweener[] _leavesRootDropFromTopTwV;

        /// <summary>
        /// Per-cell tween slots indexed like m_SpriteImg. Drop tweens null their own slot when they
        /// finish, while elimination and explosion tweens stay in their slot until
        /// StopSpriteMoveAndScaleIndex kills them.
        /// </summary>
        Tweener[] _spriteMoveTw;
        Tweener[] _spriteRotateTw;
        Tweener[] _spriteScaleTw;
        Tweener[] _spriteMoveTwV;
        Tweener[] _spriteRotateTwV;
        Tweener[] _spriteScaleTwV;
        //Coroutine
        Coroutine _startDropCor;
        Coroutine _bigwinCor;
        /// <summary>
        /// Stopped per cell by StopSpriteMoveAndScaleIndex; _startDropCor and _explosionCor let a
        /// new run cancel the previous one.
        /// </summary>
        Coroutine[] _spriteDropCor;
        Coroutine _explosionCor;

        /// <summary>
        /// Rest Y and start Y per sprite row and per leaf position, filled once by Init.
        /// </summary>
        float[] _spriteRTFDefaultPstY;
        float[] _spriteRTFWillDropPstY;
        float[] _leavesRTDefaultPstY;
        float[] _leavesRTWillDropPstY;

        //game data
        int _sideMax;
        int _curGameSymbol;
        long _curTotalWin;
        /// <summary>
        /// _curHavenWin starts from the value passed to StartSpriteDrop and grows by each played
        /// group's winScore; _curRoundWin is reset in IEDoForExplosion and sums only this round.
        /// </summary>
        long _curHavenWin;
        long _curRoundWin;
        /// <summary>
        /// Largest winScore / _curBetCount among the round's groups, in whole multiples because of
        /// long division; compared with UIGame21Config._BIG_WIN_ODDS_ to choose the big-win path.
        /// </summary>
        long _curRoundWinOdds;
        long _curBetCount;

        /// <summary>
        /// Round stages in order Default, Drop, Explosion, Settlement, then Default again;
        /// ClearSprite also forces Default. The values are distinct bits but are only ever assigned
        /// one at a time.
        /// </summary>
        internal enum EnSpriteStatus
        {
            Default = 1,
            Drop = 2,
            Explosion = 4,
            Settlement = 8,
        }
        EnSpriteStatus _curSpriteStatus = EnSpriteStatus.Default;

        /// <summary>
        /// Per column, the symbol values with row 0 first. Entries at index _sideMax or above are
        /// not shown and slide into view as lower entries are removed. Cleared cells are marked -1
        /// and then removed during IEDoForExplosion.
        /// </summary>
        List<int>[] _curShowDataCache;
        /// <summary>
        /// Elimination groups of the current round; IEDoForExplosion sorts each group's allPoint
        /// array by row in place.
        /// </summary>
        List<DelSymbolList> _curDelDataCache;
        /// <summary>
        /// Maps an explosion slot [x, y] to an image index: slot x holds column x - 1, and slot 0
        /// wraps to the last column. On a 6 by 6 grid, [1, y] is y, [5, y] is 24 + y and [0, y] is
        /// 30 + y.
        /// </summary>
        int[,] _indexCacheForExplosion;//已从上往下给爆炸动画赋值

        internal EnSpriteStatus CurSpriteStatus
        {
            get { return _curSpriteStatus; }
        }

        /// <summary>
        /// Allocates every cache from the serialized sizes, fills the lookup tables and then clears
        /// the board. It must run before anything else, because StopTween, reached through
        /// ClearSprite, walks the tween arrays created here.
        /// </summary>
        internal void Init()
        {
            int spriteImgLen = m_SpriteImg.Length;
            _bigwinTw = new Tweener[4];
            _spriteMoveTw = new Tweener[spriteImgLen];
            _spriteRotateTw = new Tweener[spriteImgLen];
            _spriteScaleTw = new Tweener[spriteImgLen];
            _spriteMoveTwV = new Tweener[spriteImgLen];
            _spriteRotateTwV = new Tweener[spriteImgLen];
            _spriteScaleTwV = new Tweener[spriteImgLen];
            _spriteDropCor = new Coroutine[spriteImgLen];

            _spriteRTFDefaultPstY = new float[m_SpriteVerticalMax];
            _spriteRTFWillDropPstY = new float[m_SpriteVerticalMax];
            _leavesRTDefaultPstY = new float[m_LeavesHalfCount];
            _leavesRTWillDropPstY = new float[m_LeavesHalfCount];
            _leavesRootDropFromTopTw = new Tweener[m_LeavesMaxCount];
            _leavesRootDropFromTopTwV = new Tweener[m_LeavesMaxCount];

            _curDelDataCache = new List<DelSymbolList>();
            _curSpriteStatus = EnSpriteStatus.Default;

            // Row rest Y grows by m_SpriteSpaceYPst from m_SpriteStartYPst, and each start Y sits
            // m_SpriteDropDistanceYPst plus the half height above its rest row.
            float tempPstY = m_SpriteStartYPst;
            for (int i = 0; i < m_SpriteVerticalMax; i++)
            {
                _spriteRTFDefaultPstY[i] = tempPstY;
                _spriteRTFWillDropPstY[i] = tempPstY + m_SpriteDropDistanceYPst + m_SpriteHalfHeight;
                tempPstY += m_SpriteSpaceYPst;
            }
            int j = 0;
            // Leaf rest Y runs from -240 in steps of 30, so the 15 positions cover -240 to 180;
            // each leaf starts 600 higher, from 360 to 780.
            tempPstY = -240;
            for (j = 0; j < m_LeavesHalfCount; j++)
            {
                _leavesRTDefaultPstY[j] = tempPstY;
                _leavesRTWillDropPstY[j] = tempPstY + 600;
                tempPstY += 30;
            }
            _indexCacheForExplosion = new int[m_SpriteHorizontalMax, m_SpriteVerticalMax];

            // Slots 1 onward get consecutive image indices first, then slot 0 receives the last
            // block, giving the wrap-around described on _indexCacheForExplosion.
            int firstIndex = 1;
            int value = 0;
            for (; firstIndex < m_SpriteHorizontalMax; firstIndex++)
            {
                for (j = 0; j < m_SpriteVerticalMax; j++)
                {
                    _indexCacheForExplosion[firstIndex, j] = value++;
                }
            }
            firstIndex = 0;
            for (j = 0; j < m_SpriteVerticalMax; j++)
            {
                _indexCacheForExplosion[firstIndex, j] = value++;
            }

            // ClearSprite stops everything and hides every cell; it depends on the arrays above,
            // so it has to stay after them.
            ClearSprite();
            ClearFrameAni();
        }

        /// <summary>
        /// Cancels every animation stage: the drop coroutine, all per-cell tweens, frame animations
        /// and the right-win panel, the board explosion, the leaf falls and the big win. Killed
        /// tweens do not complete, so cells stay where they stopped, while leaves are snapped back
        /// to rest.
        /// </summary>
        internal void StopTween()
        {
            if (_startDropCor != null)
            {
                StopCoroutine(_startDropCor);
                _startDropCor = null;
            }
            for (int i = 0; i < _spriteMoveTw.Length; i++)
            {
                StopSpriteMoveAndScaleIndex(i);
            }
            ClearFrameAni();

            //开始消除
            if (_explosionCor != null)
            {
                StopCoroutine(_explosionCor);
                _explosionCor = null;
            }

            StopLeavesTweenAndResetPst();

            //大赢
            StopBigWin();
        }

        /// <summary>
        /// Stops the big-win coroutine and kills its four tweens without completing them; by
        /// default it also hides both big-win roots.
        /// </summary>
        void StopBigWin(bool needHide = true)
        {
            if (_bigwinCor != null)
            {
                StopCoroutine(_bigwinCor);
                _bigwinCor = null;
            }
            for (int i = 0; i < _bigwinTw.Length; i++)
            {
                if (_bigwinTw[i] != null)
                {
                    _bigwinTw[i].Kill(false);
                    _bigwinTw[i] = null;
                }
            }
            if (needHide)
            {
                m_BigWinRootGo.gameObject.SetActive(false);
                m_BigWinRootGoV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Kills every leaf fall tween and places each leaf at its rest position. Leaf i is
        /// animator m_SpriteImg.Length + i, and its Y comes from a half-table index that wraps at
        /// m_LeavesHalfCount.
        /// </summary>
        void StopLeavesTweenAndResetPst()
        {
            int leaveIndex = m_SpriteImg.Length;
            int halfIndex = 0;
            Vector2 tempPst = Vector2.zero;
            for (int i = 0; i < m_LeavesMaxCount; i++)
            {
                if (halfIndex == m_LeavesHalfCount)
                {
                    halfIndex = 0;
                }
                if (_leavesRootDropFromTopTw[i] != null)
                {
                    _leavesRootDropFromTopTw[i].Kill(false);
                    _leavesRootDropFromTopTw[i] = null;
                }
                if (_leavesRootDropFromTopTwV[i] != null)
                {
                    _leavesRootDropFromTopTwV[i].Kill(false);
                    _leavesRootDropFromTopTwV[i] = null;
                }
                // x is 2 for even leaves and 1 for odd ones; IELeavesDropFromTop uses the same
                // rule, so leaves fall straight down onto these spots.
                tempPst.x = i % 2 == 0 ? 2 : 1;
                tempPst.y = _leavesRTDefaultPstY[halfIndex];
                m_SpriteFrameAniScp[leaveIndex].transform.GetComponent<RectTransform>().anchoredPosition = tempPst;
                m_SpriteFrameAniScpV[leaveIndex].transform.GetComponent<RectTransform>().anchoredPosition = tempPst;
                leaveIndex++;
                halfIndex++;
            }
        }

        /// <summary>
        /// Returns to Default, reports it, cancels all animation and hides every cell by zeroing
        /// its parent scale. StopTween runs once for each image array that is set.
        /// </summary>
        internal void ClearSprite()
        {
            _curSpriteStatus = EnSpriteStatus.Default;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(_curSpriteStatus);
            }
            if (m_SpriteImg != null)
            {
                StopTween();
                for (int i = 0; i < m_SpriteImg.Length; i++)
                {
                    m_SpriteImg[i].rectTransform.parent.localScale = Vector3.zero;
                }
            }

            if (m_SpriteImgV != null)
            {
                StopTween();
                for (int i = 0; i < m_SpriteImgV.Length; i++)
                {
                    m_SpriteImgV[i].rectTransform.parent.localScale = Vector3.zero;
                }
            }

        }

        /// <summary>
        /// Stops frame animation in every slot, including the leaves and the right-win slot, then
        /// hides both right-win panels.
        /// </summary>
        internal void ClearFrameAni()
        {
            if (m_SpriteFrameAniScp != null)
            {
                for (int i = 0; i < m_SpriteFrameAniScp.Length; i++)
                {
                    StopFrameAni(i);
                }
            }

            m_RightWinRoot.SetActive(false);
            m_RightWinRootV.SetActive(false);
        }

        /// <summary>
        /// Loads a board from per-column arrays, where data[x][y] is the symbol at column x, row y.
        /// _sideMax becomes the column count and serves as the size on both axes, so cells with x
        /// or y at or past it are hidden. Null data leaves the current board as it was.
        /// </summary>
        internal void SetSprite(int[][] data)
        {
            if (data == null)
            {
                return;
            }
            _sideMax = data.Length;
            _curShowDataCache = new List<int>[_sideMax];
            for (int i = 0; i < _sideMax; i++)
            {
                _curShowDataCache[i] = new List<int>();
                _curShowDataCache[i].AddRange(data[i]);
            }

            // indexForInImg follows the column-major image order, so it equals i *
            // m_SpriteVerticalMax + j.
            int indexForInImg = 0;
            for (int i = 0; i < m_SpriteHorizontalMax; i++)
            {
                for (int j = 0; j < m_SpriteVerticalMax; j++)
                {
                    SetDataLocal(indexForInImg, i, j);
                    indexForInImg++;
                }
            }
        }

        //刷新位置
        internal void RefreshSpriteShow()
        {
            // Snaps every cell to its rest Y with unit scale, reloads its symbol and resets its
            // rotation. Each column's x is read from its row-0 cell and reused for the whole
            // column and for the V copy.
            int firstIndex = 0;
            Vector2 posV2 = Vector2.zero;
            Vector3 localScaleV3 = Vector3.one;
            Quaternion localRotation = new Quaternion(0, 0, 0, 0);
            for (int i = 0; i < m_SpriteHorizontalMax; i++)
            {
                posV2 = (m_SpriteImg[firstIndex].rectTransform.parent as RectTransform).anchoredPosition;
                for (int j = 0; j < m_SpriteVerticalMax; j++)
                {
                    SetDataLocal(firstIndex, i, j);
                    posV2.y = _spriteRTFDefaultPstY[j];
                    (m_SpriteImg[firstIndex].rectTransform.parent as RectTransform).anchoredPosition = posV2;
                    (m_SpriteImgV[firstIndex].rectTransform.parent as RectTransform).anchoredPosition = posV2;
                    m_SpriteImg[firstIndex].rectTransform.localRotation = localRotation;
                    m_SpriteImgV[firstIndex].rectTransform.localRotation = localRotation;
                    m_SpriteImg[firstIndex].rectTransform.parent.localScale = localScaleV3;
                    m_SpriteImgV[firstIndex].rectTransform.parent.localScale = localScaleV3;
                    m_SpriteImg[firstIndex].rectTransform.localScale = localScaleV3;
                    m_SpriteImgV[firstIndex].rectTransform.localScale = localScaleV3;
                    firstIndex++;
                }
            }
        }

        /// <summary>
        /// Shows the symbol for cell (axisX, axisY) when it lies inside the _sideMax by _sideMax
        /// board; otherwise it clears and hides the cell. The V copy always takes the same sprite.
        /// </summary>
        void SetDataLocal(int indexInImg, int axisX, int axisY)
        {
            if (axisX < _sideMax && axisY < _sideMax)
            {
                m_SpriteImg[indexInImg].sprite = GetSpriteByIndex(_curShowDataCache[axisX][axisY]);
                m_SpriteImg[indexInImg].gameObject.SetActive(true);
                m_SpriteImgV[indexInImg].sprite = m_SpriteImg[indexInImg].sprite;
                m_SpriteImgV[indexInImg].gameObject.SetActive(true);
            }
            else
            {
                m_SpriteImg[indexInImg].sprite = null;
                m_SpriteImg[indexInImg].gameObject.SetActive(false);
                m_SpriteImgV[indexInImg].sprite = null;
                m_SpriteImgV[indexInImg].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Finds the first cell holding symbol value 9, scanning columns from 0 and rows from 0. It
        /// hides that cell in both copies and returns the world positions of the two images. For
        /// example, a 9 at list index 2 of column 3 gives image index 3 * m_SpriteVerticalMax + 2.
        /// A 9 must be on the board, since firstIndex otherwise stays -1.
        /// </summary>
        internal Tuple<Vector3, Vector3> GetFreeSpriteWorldPst()
        {
            int firstIndex = -1;
            for (int i = 0; i < _curShowDataCache.Length; i++)
            {
                firstIndex = _curShowDataCache[i].IndexOf(9);
                if (firstIndex != -1)
                {
                    firstIndex = i * m_SpriteVerticalMax + firstIndex;
                    break;
                }
            }
            m_SpriteImg[firstIndex].gameObject.SetActive(false);
            m_SpriteImgV[firstIndex].gameObject.SetActive(false);
            var v3 = new Vector3(0, 0, 0);
            return new Tuple<Vector3, Vector3>(m_SpriteImg[firstIndex].transform.position + v3, m_SpriteImgV[firstIndex].transform.position + v3);
        }

        #region Drop

        /// <summary>
        /// Ends the drop and elimination stage: stops leftover animation, snaps the board to rest,
        /// enters Settlement and picks the win path by odds.
        /// </summary>
        void DoForWinAfterExplosion()
        {
            // StopTween also stops any big-win coroutine and hides the big-win roots, so it has to
            // run before DoForBigWin is started below.
            StopTween();
            RefreshSpriteShow();
            _curSpriteStatus = EnSpriteStatus.Settlement;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(_curSpriteStatus);
            }
            Debug.Log(GameConfig.GetColorContent(LMColor.RED_COLOR, " --------------- Odds is " + _curRoundWinOdds.ToString()));
            // For example, with a threshold of 20, odds of 25 start the big-win display, while
            // odds of 19 go straight to DoAfterWin.
            if (_curRoundWinOdds >= UIGame21Config._BIG_WIN_ODDS_)
            {
                _bigwinCor = StartCoroutine(DoForBigWin());
            }
            else
            {
                DoAfterWin();
            }
        }

        /// <summary>
        /// Last step of a round on both win paths: back to Default, then onDropOver.
        /// </summary>
        void DoAfterWin()
        {
            _curSpriteStatus = EnSpriteStatus.Default;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(_curSpriteStatus);
            }
            if (onDropOver != null)
            {
                onDropOver();
            }
        }

        /// <summary>
        /// Plays the sound and pops both titles in with OutBack. It then counts the text from 0 to
        /// _curRoundWin, holds for m_BigWinShowTime and calls DoAfterWin. Slots 0 and 2 of
        /// _bigwinTw hold the title tweens and slots 1 and 3 the text tweens; only the non-V tween
        /// of each pair is awaited, as both use the same duration. The roots stay active until
        /// StopBigWin hides them.
        /// </summary>
        IEnumerator DoForBigWin()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_WIN_BIG));
            m_BigWinRootGo.SetActive(true);
            m_BigWinRootGoV.SetActive(true);
            m_BigWinTitleRT.localScale = Vector3.zero;
            m_BigWinTitleRTV.localScale = Vector3.zero;
            m_BigWinText.gameObject.SetActive(false);
            m_BigWinTextV.gameObject.SetActive(false);
            _bigwinTw[0] = m_BigWinTitleRT.DOScale(Vector3.one, m_BigWinTitleChangeTime).SetEase(Ease.OutBack);
            _bigwinTw[2] = m_BigWinTitleRTV.DOScale(Vector3.one, m_BigWinTitleChangeTime).SetEase(Ease.OutBack);
            yield return _bigwinTw[0].WaitForCompletion();
            _bigwinTw[0] = null;
            _bigwinTw[2] = null;

            m_BigWinText.gameObject.SetActive(true);
            m_BigWinTextV.gameObject.SetActive(true);
            m_BigWinText.text = "0";
            m_BigWinTextV.text = "0";
            _bigwinTw[1] = UIGame21Config.DoTextJump(m_BigWinText, 0, _curRoundWin, m_BigWinTextJumpTime);
            _bigwinTw[3] = UIGame21Config.DoTextJump(m_BigWinTextV, 0, _curRoundWin, m_BigWinTextJumpTime);
            yield return _bigwinTw[1].WaitForCompletion();
            _bigwinTw[1] = null;
            _bigwinTw[3] = null;

            yield return new WaitForSeconds(m_BigWinShowTime);
            _bigwinCor = null;
            DoAfterWin();
        }
        #endregion

        #region Sprite Drop

        /// <summary>
        /// Starts a round: caches the groups and amounts, enters Drop and restarts IEStartDrop. The
        /// board must already be loaded by SetSprite, because IEStartDrop drops the cells it set
        /// up. _curRoundWinOdds is reset so the big-win check only sees this round.
        /// </summary>
        internal void StartSpriteDrop(DelSymbolList[] delInfo, long totalWin, int curLevelSymbol, long havenWin, long betCount)
        {
            _curDelDataCache.Clear();
            _curDelDataCache.AddRange(delInfo);
            _curRoundWinOdds = 0;
            _curTotalWin = totalWin;
            _curHavenWin = havenWin;
            _curGameSymbol = curLevelSymbol;
            _curBetCount = betCount;

            _curSpriteStatus = EnSpriteStatus.Drop;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(_curSpriteStatus);
            }
            // The previous run's coroutine is stopped here, and OneSpriteDrop kills each cell's
            // earlier tweens before starting its new ones.
            if (_startDropCor != null)
            {
                StopCoroutine(_startDropCor);
            }
            _startDropCor = StartCoroutine(IEStartDrop());
        }

        /// <summary>
        /// Drops the whole visible board from above, column by column, waits for the last landing,
        /// then plays the elimination groups and settles.
        /// </summary>
        IEnumerator IEStartDrop()
        {
            float willWaiteTime = 0;
            float curDelayTime = 0;
            for (int i = 0; i < _sideMax; i++)
            {
                curDelayTime = 0;
                for (int j = 0; j < _sideMax; j++)
                {
                    // Delays add up within a column, so rows land from row 0 upward with random
                    // gaps of up to m_SpriteDropSpaceTime; every column restarts at zero, so the
                    // columns fall side by side.
                    curDelayTime += UnityEngine.Random.Range(0, m_SpriteDropSpaceTime);
                    OneSpriteDrop(i, j, _spriteRTFWillDropPstY[j], curDelayTime, true);
                }
                willWaiteTime = Mathf.Max(curDelayTime, willWaiteTime);
            }

            // Waits for the slowest column: with six rows and the default 0.2 gap, the largest
            // delay is at most 1.2, so the wait is at most 1.2 + 0.5 + 0.5 = 2.2 seconds.
            yield return new WaitForSeconds(willWaiteTime + m_SpriteDropTime + m_SpriteDropScaleDelayTime);

            //开始消除
            if (_curDelDataCache != null)
            {
                // With an empty group list, IEDoForExplosion does nothing and settlement follows
                // at once.
                _curSpriteStatus = EnSpriteStatus.Explosion;
                if (onDropStatusChange != null)
                {
                    onDropStatusChange(_curSpriteStatus);
                }
                yield return IEDoForExplosion();
            }

            // Settlement starts from inside this coroutine, and _startDropCor is cleared after it.
            DoForWinAfterExplosion();
            _startDropCor = null;
        }

        /// <summary>
        /// 爆炸
        /// </summary>
        IEnumerator IEDoForExplosion()
        {
            // Plays the round's groups one at a time. A group is played when it has points on the
            // visible board. Its visible cells are eliminated and set to -1, each touched column
            // is compacted and redrawn, and the off-board points of every group in that column
            // move down. After the win values update and the refill wait ends, scanning restarts
            // from the first group.
            var havenChangeIndexLst = new Dictionary<int, int>();
            int tempFirstIndex = 0;
            int tempDropCount = 0;
            float willWaiteTime = 0;
            _curRoundWin = 0;
            int tempCurExplodCount = 0;
            int delIndex = 0;
            // Working copies of each group's points, sorted by row so the visible points sit at
            // the front; played entries are later removed from that front.
            List<SymbolInfo>[] dropSymbolCache = new List<SymbolInfo>[_curDelDataCache.Count];
            for (delIndex = 0; delIndex < _curDelDataCache.Count; delIndex++)
            {
                // The sort runs on the group's own allPoint array, so allPoint[0] used below is
                // the group's lowest-row point.
                Array.Sort(_curDelDataCache[delIndex].allPoint, delegate (SymbolInfo x, SymbolInfo y)
                {
                    return x.posy.CompareTo(y.posy);
                });
                dropSymbolCache[delIndex] = new List<SymbolInfo>();
                dropSymbolCache[delIndex].AddRange(_curDelDataCache[delIndex].allPoint);
            }
            int wileCount = 0;
            int tempCacheCount = 0;
            // The 300 pass cap ends the loop even if groups never drain, since a group made only
            // of off-board low symbols may be skipped forever and _curDelDataCache never emptied.
            while (_curDelDataCache.Count != 0 && wileCount < 300)
            {
                wileCount++;
                delIndex = 0;
                while (delIndex < _curDelDataCache.Count)
                {
                    havenChangeIndexLst.Clear();
                    tempCurExplodCount = 0;
                    // A group is skipped when it has no entries left, or when its highest-row
                    // entry is off the board with a symbol value below 5.
                    tempCacheCount = dropSymbolCache[delIndex].Count - 1;
                    if (tempCacheCount < 0 || (dropSymbolCache[delIndex][tempCacheCount].symbol < 5 && dropSymbolCache[delIndex][tempCacheCount].posy >= _sideMax))
                    {
                        delIndex++;
                        continue;
                    }

                    // Only points inside the board are played now; points at row _sideMax or above
                    // wait until shifts bring them into view.
                    foreach (var item in dropSymbolCache[delIndex])
                    {
                        if (item.posy < _sideMax)
                        {
                            OneSpriteEliminate(item.posx, item.posy);
                            _curShowDataCache[item.posx][item.posy] = -1;
                            if (havenChangeIndexLst.ContainsKey(item.posx))
                            {
                                havenChangeIndexLst[item.posx]++;
                            }
                            else
                            {
                                havenChangeIndexLst.Add(item.posx, 1);
                            }
                            tempCurExplodCount++;
                        }
                    }
                    // Every point was off the board, so nothing was played for this group.
                    if (tempCurExplodCount == 0)
                    {
                        delIndex++;
                        continue;
                    }
                    foreach (var item in havenChangeIndexLst)
                    {
                        // tempFirstIndex is the lowest cleared row, where this column's redraw
                        // starts.
                        tempFirstIndex = _curShowDataCache[item.Key].IndexOf(-1);
                        tempDropCount = item.Value;
                        _curShowDataCache[item.Key].RemoveAll(x => x == -1);
                        try
                        {
                            // Example with _sideMax 6: clearing rows 1 and 3 of an 8-entry column
                            // leaves 6 entries, and GetRange(0, 6) gives the new symbols for rows
                            // 0 to 5. If fewer than _sideMax entries remain, GetRange throws, the
                            // catch logs it, and that column is not redrawn.
                            willWaiteTime = Mathf.Max(willWaiteTime, DropOneColumnAfterEliminate(item.Key, tempFirstIndex, _curShowDataCache[item.Key].GetRange(0, _sideMax).ToArray()));
                        }
                        catch (Exception e)
                        {
                            Debug.Log("-----------error" + e.Message);
                        }

                        // Groups with entries left move their off-board entries down
                        // by the number of cells just removed from that column, then re-sort by
                        // row so the visible part stays at the front.
                        foreach (var dropGroup in dropSymbolCache)
                        {
                            if (dropGroup.Count > 0)
                            {
                                foreach (var symbolInfo in dropGroup)
                                {
                                    // For example, after two cells of this column are removed, a
                                    // waiting point at row 7 moves to row 5 and becomes visible
                                    // for the next pass.
                                    if (symbolInfo.posy >= _sideMax && symbolInfo.posx == item.Key)
                                    {
                                        symbolInfo.posy -= havenChangeIndexLst[item.Key];
                                    }
                                }
                                dropGroup.Sort(delegate (SymbolInfo x, SymbolInfo y)
                                {
                                    return x.posy.CompareTo(y.posy);
                                });
                            }
                        }
                    }
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_ELIMINATE));

                    _curRoundWin += _curDelDataCache[delIndex].winScore;
                    // Long division: a winScore of 2500 on a bet of 100 gives 25, and 150 on 100
                    // gives 1. A zero _curBetCount throws DivideByZeroException.
                    _curRoundWinOdds = Math.Max(_curRoundWinOdds, _curDelDataCache[delIndex].winScore / _curBetCount);
                    _curHavenWin += _curDelDataCache[delIndex].winScore;
                    if (onSpriteExplosion != null)
                    {
                        onSpriteExplosion(_curHavenWin, _curDelDataCache[delIndex].allPoint[0].symbol, tempCurExplodCount);
                    }
                    // The panel shows the full group's winScore but only the count of cells played
                    // in this pass.
                    ShowRightWinInfoAndPlayAni(_curDelDataCache[delIndex].allPoint[0].symbol, tempCurExplodCount, _curDelDataCache[delIndex].winScore);
                    // willWaiteTime keeps the largest refill delay seen so far in this call, not
                    // just this group's, so the wait never shrinks from one group to the next.
                    yield return new WaitForSeconds(willWaiteTime + m_SpriteDropTime + m_SpriteDropScaleDelayTime);
                    m_RightWinRoot.SetActive(false);
                    m_RightWinRootV.SetActive(false);
                    // Removes the entries just played from the front of the row-sorted list.
                    dropSymbolCache[delIndex].RemoveRange(0, tempCurExplodCount);
                    // Restarts from the first group, because refills may have moved points of
                    // earlier groups onto the board.
                    delIndex = 0;
                }
            }
        }

        /// <summary>
        /// Fills the right-win panel for symbol values up to 5, showing the count as "x4" for four
        /// cells, and plays its frames in the slot after the leaves; larger symbol values show
        /// nothing.
        /// </summary>
        void ShowRightWinInfoAndPlayAni(int winSymbol, int delSymbolCount, long winScore)
        {
            if (winSymbol > 5)
            {
                return;
            }
            m_RightWinSpriteImg.sprite = GetSpriteByIndex(winSymbol);
            m_RightWinSpriteImgV.sprite = m_RightWinSpriteImg.sprite;
            m_RightWinCountText.text = "x" + delSymbolCount.ToString();
            m_RightWinCountTextV.text = m_RightWinCountText.text;
            m_RightWinScoreText.text = MoneyConvert.GetThousandsSeparator(winScore);
            m_RightWinScoreTextV.text = m_RightWinScoreText.text;
            m_RightWinRoot.SetActive(true);
            m_RightWinRootV.SetActive(true);
            PlaySpriteFrameAni(this.m_SpriteImg.Length + this.m_LeavesMaxCount, EnSpriteAniType.RightWin);
        }

        /// <summary>
        /// Redraws column dropIndexX from row firstDropIndexY upward. Each row gets its new symbol
        /// from newDataValue and falls from where that symbol was shown before: a surviving cell
        /// higher up or, once those run out, a start position above the board. Returns the last
        /// row's delay plus one further random gap. An out-of-range column or row returns 0 and
        /// changes nothing.
        /// </summary>
        float DropOneColumnAfterEliminate(int dropIndexX, int firstDropIndexY, int[] newDataValue)
        {
            if (!CheckIndexRange(dropIndexX, firstDropIndexY))
            {
                return 0;
            }
            int transIndex = 1;//偏移量Y，到达最高位置是设为0
            int indexForInImg = firstDropIndexY + dropIndexX * m_SpriteVerticalMax;
            float pstY = 0;
            bool markHaveNone = false;
            float delayDropTime = m_SpriteDropAfterExplosionDelayTime;
            while (firstDropIndexY < _sideMax)
            {
                if (!markHaveNone)
                {
                    // No survivors are left above, so the loop switches to entering from above,
                    // restarts transIndex at the first start position and re-runs this row.
                    if (transIndex + firstDropIndexY >= _sideMax)
                    {
                        markHaveNone = true;
                        transIndex = 0;
                        continue;
                    }

                    // A parent scale other than m_SpriteScaleDefualt marks a cell removed in this
                    // pass, so it is skipped by widening transIndex. The check works before the
                    // shrink tween advances because OneSpriteEliminate sets the scale below
                    // default at once.
                    if (m_SpriteImg[indexForInImg + transIndex].transform.parent.localScale != m_SpriteScaleDefualt)
                    {
                        transIndex++;
                        continue;
                    }
                    else
                    {
                        // Trace with _sideMax 6, rows 1 and 3 cleared and firstDropIndexY 1: row 1
                        // starts from row 2's spot, and row 2 skips row 3 to start from row 4. Row
                        // 3 starts from row 5. Row 4 reaches the top, so rows 4 and 5 enter from
                        // start positions 0 and 1.
                        pstY = _spriteRTFDefaultPstY[transIndex + firstDropIndexY] + m_SpriteHalfHeight;
                    }
                }
                else
                {
                    pstY = _spriteRTFWillDropPstY[transIndex] + m_SpriteHalfHeight;
                    transIndex++;
                }
                m_SpriteImg[indexForInImg].sprite = GetSpriteByIndex(newDataValue[firstDropIndexY]);
                m_SpriteImgV[indexForInImg].sprite = GetSpriteByIndex(newDataValue[firstDropIndexY]);
                indexForInImg++;
                // Only rows entering from above get the random starting tilt.
                OneSpriteDrop(dropIndexX, firstDropIndexY, pstY, delayDropTime, markHaveNone);
                firstDropIndexY++;
                delayDropTime += UnityEngine.Random.Range(0, m_SpriteDropSpaceTime);
            }
            return delayDropTime;
        }

        /// <summary>
        /// Places cell (indexX, indexY) in both copies at startYPst with default scale and an
        /// optional random tilt, then starts its fall to the row's rest Y. Tweens already on the
        /// cell are killed first, so a new drop overrides an unfinished one; out-of-range cells are
        /// ignored.
        /// </summary>
        void OneSpriteDrop(int indexX, int indexY, float startYPst, float delayDropTime, bool needChangeRotate)
        {
            if (!CheckIndexRange(indexX, indexY))
            {
                return;
            }
            int indexInImg = indexX * m_SpriteVerticalMax + indexY;
            StopSpriteMoveAndScaleIndex(indexInImg);
            // Same as _spriteRTFDefaultPstY[indexY] + m_SpriteHalfHeight; with the defaults, row 2
            // lands at 160 plus the half height.
            float endYPst = m_SpriteStartYPst + m_SpriteSpaceYPst * indexY + m_SpriteHalfHeight;

            float tempXPst = (m_SpriteImg[indexInImg].rectTransform.parent as RectTransform).anchoredPosition.x;
            Quaternion localRotation = needChangeRotate ? Quaternion.Euler(0, 0, UnityEngine.Random.Range(-m_SpriteRotateMax, m_SpriteRotateMax)) : Quaternion.Euler(Vector3.zero);
            (m_SpriteImg[indexInImg].rectTransform.parent as RectTransform).anchoredPosition = new Vector2(tempXPst, startYPst);
            m_SpriteImg[indexInImg].rectTransform.parent.localScale = m_SpriteScaleDefualt;
            m_SpriteImg[indexInImg].rectTransform.localScale = m_SpriteScaleDefualt;
            m_SpriteImg[indexInImg].rectTransform.localRotation = localRotation;
            (m_SpriteImgV[indexInImg].rectTransform.parent as RectTransform).anchoredPosition = new Vector2(tempXPst, startYPst);
            m_SpriteImgV[indexInImg].rectTransform.parent.localScale = m_SpriteScaleDefualt;
            m_SpriteImgV[indexInImg].rectTransform.localScale = m_SpriteScaleDefualt;
            m_SpriteImgV[indexInImg].rectTransform.localRotation = localRotation;
            IEOneSpriteDrop(indexInImg, endYPst, delayDropTime, _spriteRTFDefaultPstY[indexY]);
        }

        /// <summary>
        /// Starts the tweens for one cell in both copies, with no coroutine: an InQuad fall to
        /// endYPst and a turn back to zero rotation after delayDropTime, then a squash once the
        /// fall ends. With the defaults and a 0.3 delay, the fall ends at 0.8 and the squash at
        /// 1.0.
        /// </summary>
        void IEOneSpriteDrop(int indexInImg, float endYPst, float delayDropTime, float defaultPstY)
        {
            _spriteMoveTw[indexInImg] = (m_SpriteImg[indexInImg].rectTransform.parent as RectTransform).DOAnchorPosY(endYPst, m_SpriteDropTime).SetEase(Ease.InQuad)
            .SetDelay(delayDropTime).OnComplete(() =>
            {
                _spriteMoveTw[indexInImg] = null;
            });
            _spriteRotateTw[indexInImg] = m_SpriteImg[indexInImg].rectTransform.DORotate(Vector3.zero, m_SpriteDropTime).SetEase(Ease.InQuad)
            .SetDelay(delayDropTime).OnComplete(() =>
            {
                _spriteRotateTw[indexInImg] = null;
            });
            _spriteMoveTwV[indexInImg] = (m_SpriteImgV[indexInImg].rectTransform.parent as RectTransform).DOAnchorPosY(endYPst, m_SpriteDropTime).SetEase(Ease.InQuad)
            .SetDelay(delayDropTime).OnComplete(() =>
            {
                _spriteMoveTwV[indexInImg] = null;
            });
            _spriteRotateTwV[indexInImg] = m_SpriteImgV[indexInImg].rectTransform.DORotate(Vector3.zero, m_SpriteDropTime).SetEase(Ease.InQuad)
            .SetDelay(delayDropTime).OnComplete(() =>
            {
                _spriteRotateTwV[indexInImg] = null;
            });
            var tempTime = m_SpriteDropScaleDelayTime + delayDropTime;
            // Two Yoyo loops go to the squash scale and back, so the parent ends at the scale
            // OneSpriteDrop set, m_SpriteScaleDefualt.
            _spriteScaleTw[indexInImg] = m_SpriteImg[indexInImg].rectTransform.parent.DOScale(m_SpriteScaleDrop, m_SpriteDropScaleTime).SetLoops(2, LoopType.Yoyo)
            .SetDelay(m_SpriteDropTime + delayDropTime).OnComplete(() =>
            {
                _spriteScaleTw[indexInImg] = null;
            });
            _spriteScaleTwV[indexInImg] = m_SpriteImgV[indexInImg].rectTransform.parent.DOScale(m_SpriteScaleDrop, m_SpriteDropScaleTime).SetLoops(2, LoopType.Yoyo)
            .SetDelay(m_SpriteDropTime + delayDropTime).OnComplete(() =>
            {
                _spriteScaleTwV[indexInImg] = null;
            });
        }
        #endregion

        #region Sprite Explosion

        /// <summary>
        /// Snaps every active cell to its rest position with default scale and no tilt, then starts
        /// IEAllSpriteExplosion. The return value is one cell's shrink plus one gap, 0.45 s with
        /// the defaults, while the whole sequence also waits one gap per active cell.
        /// </summary>
        internal float PlayAllSprieExplosion()
        {
            if (_explosionCor != null)
            {
                StopCoroutine(_explosionCor);
            }
            int indexForInImg = 0;
            float tempXPst = 0;
            // i walks the rows from the top, and indexForInImg steps across the columns by
            // m_SpriteVerticalMax; j only counts the columns.
            for (int i = m_SpriteVerticalMax - 1; i >= 0; i--)
            {
                indexForInImg = i;
                for (int j = m_SpriteHorizontalMax - 1; j >= 0; j--)
                {
                    if (m_SpriteImg[indexForInImg].gameObject.activeSelf)
                    {
                        StopSpriteMoveAndScaleIndex(indexForInImg);
                        tempXPst = (m_SpriteImg[indexForInImg].rectTransform.parent as RectTransform).anchoredPosition.x;
                        (m_SpriteImg[indexForInImg].rectTransform.parent as RectTransform).anchoredPosition = new Vector2(tempXPst, _spriteRTFDefaultPstY[i] + m_SpriteHalfHeight);
                        m_SpriteImg[indexForInImg].rectTransform.parent.localScale = m_SpriteScaleDefualt;
                        m_SpriteImg[indexForInImg].rectTransform.localScale = m_SpriteScaleDefualt;
                        m_SpriteImg[indexForInImg].rectTransform.localRotation = Quaternion.Euler(Vector3.zero);
                        (m_SpriteImgV[indexForInImg].rectTransform.parent as RectTransform).anchoredPosition = new Vector2(tempXPst, _spriteRTFDefaultPstY[i] + m_SpriteHalfHeight);
                        m_SpriteImgV[indexForInImg].rectTransform.parent.localScale = m_SpriteScaleDefualt;
                        m_SpriteImgV[indexForInImg].rectTransform.localScale = m_SpriteScaleDefualt;
                        m_SpriteImgV[indexForInImg].rectTransform.localRotation = Quaternion.Euler(Vector3.zero);
                    }
                    indexForInImg += m_SpriteVerticalMax;
                }
            }
            _explosionCor = StartCoroutine(IEAllSpriteExplosion());
            return m_SpriteExplosionTime + m_SpriteExplosionSpaceTime;
        }

        /// <summary>
        /// Shrinks active cells one at a time, from the top row down, in an order read through
        /// _indexCacheForExplosion. Even rows read slots upward and odd rows read them downward. On
        /// a 6 by 6 board, row 5 goes through columns 4, 3, 2, 1, 0, 5 and row 4 through 5, 0, 1,
        /// 2, 3, 4. Each step scales the image rather than its parent and plays the explosion
        /// frames, and inactive cells add no wait.
        /// </summary>
        IEnumerator IEAllSpriteExplosion()
        {
            int horizontalLastIndex = m_SpriteHorizontalMax - 1;
            int indexXForImgInExplosionCache = 0;
            int indexForNext = 0;
            int realIndex = 0;
            for (int indexY = m_SpriteVerticalMax - 1; indexY >= 0; indexY--)
            {
                if (indexY % 2 == 0)
                {
                    indexXForImgInExplosionCache = 0;
                    indexForNext = 1;
                }
                else
                {
                    indexXForImgInExplosionCache = horizontalLastIndex;
                    indexForNext = -1;
                }

                for (int indexX = m_SpriteHorizontalMax - 1; indexX >= 0; indexX--)
                {
                    realIndex = _indexCacheForExplosion[indexXForImgInExplosionCache, indexY];
                    if (m_SpriteImg[realIndex].gameObject.activeSelf)
                    {
                        _spriteScaleTw[realIndex] = m_SpriteImg[realIndex].rectTransform.DOScale(0, m_SpriteExplosionTime);
                        _spriteScaleTwV[realIndex] = m_SpriteImgV[realIndex].rectTransform.DOScale(0, m_SpriteExplosionTime);
                        PlaySpriteFrameAni(realIndex, EnSpriteAniType.Explosion);
                        yield return new WaitForSeconds(m_SpriteExplosionSpaceTime);
                    }
                    indexXForImgInExplosionCache += indexForNext;
                }
            }
            _explosionCor = null;
        }

        /// <summary>
        /// Kills the cell's tweens and frame animation and snaps it to its rest Y. It then shrinks
        /// both copies to zero with InExpo and plays the elimination frames over it.
        /// </summary>
        void OneSpriteEliminate(int indexX, int indexY)
        {
            if (!CheckIndexRange(indexX, indexY))
            {
                return;
            }
            int indexInImg = indexX * m_SpriteVerticalMax + indexY;
            StopSpriteMoveAndScaleIndex(indexInImg);
            StopFrameAni(indexInImg);
            float tempYPst = m_SpriteStartYPst + m_SpriteSpaceYPst * indexY + m_SpriteHalfHeight;
            float tempXPst = (m_SpriteImg[indexInImg].rectTransform.parent as RectTransform).anchoredPosition.x;
            (m_SpriteImg[indexInImg].rectTransform.parent as RectTransform).anchoredPosition = new Vector2(tempXPst, tempYPst);
            // Starting 0.05 below default on each axis is what DropOneColumnAfterEliminate reads
            // as a removed cell.
            m_SpriteImg[indexInImg].rectTransform.parent.localScale = m_SpriteScaleDefualt - new Vector3(0.05f, 0.05f, 0.05f);
            _spriteScaleTw[indexInImg] = m_SpriteImg[indexInImg].rectTransform.parent.DOScale(Vector3.zero, m_SpriteEliminateTime).SetEase(Ease.InExpo);
            (m_SpriteImgV[indexInImg].rectTransform.parent as RectTransform).anchoredPosition = new Vector2(tempXPst, tempYPst);
            m_SpriteImgV[indexInImg].rectTransform.parent.localScale = m_SpriteScaleDefualt - new Vector3(0.05f, 0.05f, 0.05f);
            _spriteScaleTwV[indexInImg] = m_SpriteImgV[indexInImg].rectTransform.parent.DOScale(Vector3.zero, m_SpriteEliminateTime).SetEase(Ease.InExpo);
            PlaySpriteFrameAni(indexInImg, EnSpriteAniType.Eliminate);
        }

        //大树掉落
        internal IEnumerator IELeavesDropFromTop()
        {
            // Drops every leaf from its start position to rest in two halves of m_LeavesHalfCount
            // leaves, with delays adding up within each half and restarting at zero for the
            // second. The final wait uses only the second half's total delay. Any first-half leaf
            // still falling at that point is killed and placed at rest by
            // StopLeavesTweenAndResetPst.
            float dropClipTime = 0;
            float dropClipLeftTime = 0;
            int leaveStartIndex = m_SpriteImg.Length;
            int indexForPst = 0;

            RectTransform tempRt = null;
            Vector2 tempPst = Vector2.zero;
            for (int i = 0; i < m_LeavesMaxCount; i++)
            {
                if (indexForPst == m_LeavesHalfCount)
                {
                    indexForPst = 0;
                    dropClipLeftTime = dropClipTime;
                    dropClipTime = 0;
                }

                if (_leavesRootDropFromTopTw[i] != null)
                {
                    _leavesRootDropFromTopTw[i].Kill(false);
                    _leavesRootDropFromTopTw[i] = null;
                }
                if (_leavesRootDropFromTopTwV[i] != null)
                {
                    _leavesRootDropFromTopTwV[i].Kill(false);
                    _leavesRootDropFromTopTwV[i] = null;
                }
                tempRt = m_SpriteFrameAniScp[leaveStartIndex].gameObject.GetComponent<RectTransform>();
                tempPst.x = i % 2 == 0 ? 2 : 1;
                tempPst.y = _leavesRTWillDropPstY[indexForPst];
                tempRt.anchoredPosition = tempPst;
                dropClipTime += UnityEngine.Random.Range(0, m_LeavesDropSpaceTime);
                tempRt.gameObject.SetActive(true);
                // Example: leaf 3 starts at Y -150 + 600 = 450 and falls to -150 after its
                // accumulated delay.
                _leavesRootDropFromTopTw[i] = tempRt.DOAnchorPosY(_leavesRTDefaultPstY[indexForPst], m_LeavesDropFromTopTime).SetDelay(dropClipTime);

                tempRt = m_SpriteFrameAniScpV[leaveStartIndex].gameObject.GetComponent<RectTransform>();
                tempRt.anchoredPosition = tempPst;
                tempRt.gameObject.SetActive(true);
                _leavesRootDropFromTopTwV[i] = tempRt.DOAnchorPosY(_leavesRTDefaultPstY[indexForPst], m_LeavesDropFromTopTime).SetDelay(dropClipTime);
                leaveStartIndex++;
                indexForPst++;
            }

            yield return new WaitForSeconds(dropClipTime + m_LeavesDropFromTopTime);
            StopLeavesTweenAndResetPst();
        }

        /// <summary>
        /// Plays the tree animation on one leaf. lastIndex counts from the first leaf and is
        /// shifted past the grid band. Level n selects EnSpriteAniType 1 &lt;&lt; n, where 1 is
        /// green, 2 yellow and 4 blue; other levels keep the animator's current frames. The leaf's
        /// first child, shown by SetLeaves, is hidden during playback.
        /// </summary>
        internal void PlayLeaves(int lastIndex, int level)
        {
            if (lastIndex < 0 || lastIndex > m_LeavesMaxCount)
            {
                return;
            }
            lastIndex = lastIndex + m_SpriteImg.Length;
            StopFrameAni(lastIndex);
            PlaySpriteFrameAni(lastIndex, (EnSpriteAniType)(1 << level));
            if (m_SpriteFrameAniScp[lastIndex].transform.childCount > 0)
            {
                m_SpriteFrameAniScp[lastIndex].transform.GetChild(0).gameObject.SetActive(false);
                m_SpriteFrameAniScpV[lastIndex].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置叶子
        /// </summary>
        /// <returns>开始下标</returns>
        internal int SetLeaves(int remainCount, int level)
        {
            // Resets the leaves to static images for a tree level. The first remainCount leaves,
            // clamped to 0 through m_LeavesMaxCount, show the first tree frame with the level's
            // clover on their first child. Every later slot to the array end shows the last frame
            // with the child hidden. The result is an absolute animator index: 36 cells and
            // remainCount 10 give 46, whereas PlayLeaves takes an index counted from the first
            // leaf.
            remainCount = Mathf.Clamp(remainCount, 0, m_LeavesMaxCount);
            var tempSprts = GetLeaves(level);
            int tempIndex = m_SpriteImg.Length + remainCount;
            for (int i = m_SpriteImg.Length; i < tempIndex; i++)
            {
                StopFrameAni(i);
                m_SpriteFrameAniScp[i].SpriteFrames = null;
                m_SpriteFrameAniScpV[i].SpriteFrames = null;
                m_SpriteFrameAniScp[i].GetComponent<Image>().sprite = tempSprts[0];
                m_SpriteFrameAniScpV[i].GetComponent<Image>().sprite = tempSprts[0];
                if (m_SpriteFrameAniScp[i].transform.childCount > 0)
                {
                    m_SpriteFrameAniScp[i].transform.GetChild(0).gameObject.SetActive(true);
                    m_SpriteFrameAniScp[i].transform.GetChild(0).GetComponent<Image>().sprite = tempSprts[2];
                    m_SpriteFrameAniScpV[i].transform.GetChild(0).gameObject.SetActive(true);
                    m_SpriteFrameAniScpV[i].transform.GetChild(0).GetComponent<Image>().sprite = tempSprts[2];
                }
            }
            for (int i = tempIndex; i < m_SpriteFrameAniScp.Length; i++)
            {
                StopFrameAni(i);
                m_SpriteFrameAniScp[i].SpriteFrames = null;
                m_SpriteFrameAniScpV[i].SpriteFrames = null;
                m_SpriteFrameAniScp[i].GetComponent<Image>().sprite = tempSprts[1];
                m_SpriteFrameAniScpV[i].GetComponent<Image>().sprite = tempSprts[1];
                if (m_SpriteFrameAniScp[i].transform.childCount > 0)
                {
                    m_SpriteFrameAniScp[i].transform.GetChild(0).gameObject.SetActive(false);
                    m_SpriteFrameAniScpV[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }

            return tempIndex;
        }

        /// <summary>
        /// Returns the first and last tree frames and the clover sprite for a level: 4 uses blue
        /// and clover 2, 2 uses yellow and clover 1, and every other level, including 1 and 3,
        /// falls back to green and clover 0.
        /// </summary>
        Sprite[] GetLeaves(int level)
        {
            var tempLevel = (EnSpriteAniType)(1 << level);
            Sprite[] tempSprts = new Sprite[3];
            switch (tempLevel)
            {
                case EnSpriteAniType.Level4ForBlue:
                    tempSprts[0] = m_FrameAniTreeBlue[0];
                    tempSprts[1] = m_FrameAniTreeBlue[m_FrameAniTreeBlue.Count - 1];
                    tempSprts[2] = m_CloverRes[2];
                    break;
                case EnSpriteAniType.Level2ForYellow:
                    tempSprts[0] = m_FrameAniTreeYellow[0];
                    tempSprts[1] = m_FrameAniTreeYellow[m_FrameAniTreeYellow.Count - 1];
                    tempSprts[2] = m_CloverRes[1];
                    break;
                default:
                    tempSprts[0] = m_FrameAniTreeGreen[0];
                    tempSprts[1] = m_FrameAniTreeGreen[m_FrameAniTreeGreen.Count - 1];
                    tempSprts[2] = m_CloverRes[0];
                    break;
            }
            return tempSprts;
        }
        #endregion

        /// <summary>
        /// Checks against the configured grid size rather than _sideMax, so cells outside the
        /// visible board but inside the grid still pass.
        /// </summary>
        bool CheckIndexRange(int indexX, int indexY)
        {
            if (0 <= indexX && indexX < m_SpriteHorizontalMax && 0 <= indexY && indexY < m_SpriteVerticalMax)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Kills the coroutine and every tween recorded for one cell in both copies. Kill(false)
        /// does not complete a tween, so the cell stays wherever it was stopped.
        /// </summary>
        void StopSpriteMoveAndScaleIndex(int indexInImg)
        {
            if (_spriteDropCor[indexInImg] != null)
            {
                StopCoroutine(_spriteDropCor[indexInImg]);
                _spriteDropCor[indexInImg] = null;
            }
            if (_spriteMoveTw[indexInImg] != null)
            {
                _spriteMoveTw[indexInImg].Kill(false);
                _spriteMoveTw[indexInImg] = null;
            }
            if (_spriteMoveTwV[indexInImg] != null)
            {
                _spriteMoveTwV[indexInImg].Kill(false);
                _spriteMoveTwV[indexInImg] = null;
            }
            if (_spriteScaleTw[indexInImg] != null)
            {
                _spriteScaleTw[indexInImg].Kill(false);
                _spriteScaleTw[indexInImg] = null;
            }
            if (_spriteScaleTwV[indexInImg] != null)
            {
                _spriteScaleTwV[indexInImg].Kill(false);
                _spriteScaleTwV[indexInImg] = null;
            }
            if (_spriteRotateTw[indexInImg] != null)
            {
                _spriteRotateTw[indexInImg].Kill(false);
                _spriteRotateTw[indexInImg] = null;
            }
            if (_spriteRotateTwV[indexInImg] != null)
            {
                _spriteRotateTwV[indexInImg].Kill(false);
                _spriteRotateTwV[indexInImg] = null;
            }
        }

        /// <summary>
        /// Stops and hides an animator pair when it has frames and either copy is playing; indices
        /// past the array are ignored. Grid-band animators are hidden even when idle, while idle
        /// leaf and right-win animators stay visible, keeping the static images set by SetLeaves on
        /// screen.
        /// </summary>
        void StopFrameAni(int indexInImg)
        {
            if (m_SpriteFrameAniScp != null && m_SpriteFrameAniScp.Length > indexInImg)
            {
                if (m_SpriteFrameAniScp[indexInImg].SpriteFrames != null && m_SpriteFrameAniScp[indexInImg].FrameCount > 0)
                {
                    if (m_SpriteFrameAniScp[indexInImg].IsPlaying || m_SpriteFrameAniScpV[indexInImg].IsPlaying)
                    {
                        m_SpriteFrameAniScp[indexInImg].Stop();
                        m_SpriteFrameAniScpV[indexInImg].Stop();
                        m_SpriteFrameAniScp[indexInImg].gameObject.SetActive(false);
                        m_SpriteFrameAniScpV[indexInImg].gameObject.SetActive(false);
                    }
                }
                if (indexInImg < this.m_SpriteImg.Length)
                {
                    m_SpriteFrameAniScp[indexInImg].gameObject.SetActive(false);
                    m_SpriteFrameAniScpV[indexInImg].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Loads the frame list and rate for aniType into both copies, without looping, and plays
        /// them from the start. Unmatched types such as Level3ForNone keep the frames already set,
        /// and indices past the array are ignored.
        /// </summary>
        void PlaySpriteFrameAni(int indexInImg, EnSpriteAniType aniType)
        {
            if (m_SpriteFrameAniScp == null || m_SpriteFrameAniScp.Length <= indexInImg)
            {
                return;
            }
            switch (aniType)
            {
                case EnSpriteAniType.Eliminate:
                    m_SpriteFrameAniScp[indexInImg].SpriteFrames = m_FrameAniEliminateSpts;
                    m_SpriteFrameAniScp[indexInImg].FPS = m_FrameFPSEliminate;
                    m_SpriteFrameAniScp[indexInImg].Loop = false;
                    m_SpriteFrameAniScpV[indexInImg].SpriteFrames = m_FrameAniEliminateSpts;
                    m_SpriteFrameAniScpV[indexInImg].FPS = m_FrameFPSEliminate;
                    m_SpriteFrameAniScpV[indexInImg].Loop = false;
                    break;
                case EnSpriteAniType.Explosion:
                    m_SpriteFrameAniScp[indexInImg].SpriteFrames = m_FrameAniExplosionSpts;
                    m_SpriteFrameAniScp[indexInImg].FPS = m_FrameFPSExplosion;
                    m_SpriteFrameAniScp[indexInImg].Loop = false;
                    m_SpriteFrameAniScpV[indexInImg].SpriteFrames = m_FrameAniExplosionSpts;
                    m_SpriteFrameAniScpV[indexInImg].FPS = m_FrameFPSExplosion;
                    m_SpriteFrameAniScpV[indexInImg].Loop = false;
                    break;

                case EnSpriteAniType.Level1ForGreen:
                    m_SpriteFrameAniScp[indexInImg].SpriteFrames = m_FrameAniTreeGreen;
                    m_SpriteFrameAniScp[indexInImg].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScp[indexInImg].Loop = false;
                    m_SpriteFrameAniScpV[indexInImg].SpriteFrames = m_FrameAniTreeGreen;
                    m_SpriteFrameAniScpV[indexInImg].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScpV[indexInImg].Loop = false;
                    break;
                case EnSpriteAniType.Level2ForYellow:
                    m_SpriteFrameAniScp[indexInImg].SpriteFrames = m_FrameAniTreeYellow;
                    m_SpriteFrameAniScp[indexInImg].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScp[indexInImg].Loop = false;
                    m_SpriteFrameAniScpV[indexInImg].SpriteFrames = m_FrameAniTreeYellow;
                    m_SpriteFrameAniScpV[indexInImg].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScpV[indexInImg].Loop = false;
                    break;
                case EnSpriteAniType.Level4ForBlue:
                    m_SpriteFrameAniScp[indexInImg].SpriteFrames = m_FrameAniTreeBlue;
                    m_SpriteFrameAniScp[indexInImg].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScp[indexInImg].Loop = false;
                    m_SpriteFrameAniScpV[indexInImg].SpriteFrames = m_FrameAniTreeBlue;
                    m_SpriteFrameAniScpV[indexInImg].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScpV[indexInImg].Loop = false;
                    break;

                case EnSpriteAniType.RightWin:
                    m_SpriteFrameAniScp[indexInImg].SpriteFrames = m_FrameAniRightWin;
                    m_SpriteFrameAniScp[indexInImg].FPS = m_FrameFPSRightWin;
                    m_SpriteFrameAniScp[indexInImg].Loop = false;
                    m_SpriteFrameAniScpV[indexInImg].SpriteFrames = m_FrameAniRightWin;
                    m_SpriteFrameAniScpV[indexInImg].FPS = m_FrameFPSRightWin;
                    m_SpriteFrameAniScpV[indexInImg].Loop = false;
                    break;
                default:
                    break;
            }
            // Only the non-V copy's frame count decides whether both copies start playing.
            if (m_SpriteFrameAniScp[indexInImg].SpriteFrames.Count > 0)
            {
                m_SpriteFrameAniScp[indexInImg].gameObject.SetActive(true);
                m_SpriteFrameAniScp[indexInImg].PlayFromStart(false);
                m_SpriteFrameAniScpV[indexInImg].gameObject.SetActive(true);
                m_SpriteFrameAniScpV[indexInImg].PlayFromStart(false);
            }
        }

        /// <summary>
        /// Animation kinds. Tree levels are reached as 1 &lt;&lt; level, so level 1 is
        /// Level1ForGreen and level 4 is Level4ForBlue; the values are bits but are only used one
        /// at a time in switches.
        /// </summary>
        internal enum EnSpriteAniType
        {
            Level1ForGreen = 1 << 1,
            Level2ForYellow = 1 << 2,
            Level3ForNone = 1 << 3,
            Level4ForBlue = 1 << 4,
            Eliminate = 1 << 5,
            Explosion = 1 << 6,
            RightWin = 1 << 7,
        }

        /// <summary>
        /// Symbol values start at 1, so value n returns m_SpriteRes[n - 1] and value 1 gives the
        /// first sprite. Values below 1, including the -1 clearing marker, and values past the
        /// array fall back to the first sprite.
        /// </summary>
        Sprite GetSpriteByIndex(int index)
        {
            index--;
            if (0 <= index && index < m_SpriteRes.Length)
            {
                return m_SpriteRes[index];
            }
            else
            {
                return m_SpriteRes[0];
            }
        }
    }
}
