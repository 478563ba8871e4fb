/*
 * Drives three slot reels whose cells show frame-animated dragon sprites, mirrored into a
 * horizontal and a vertical set of images. MyStart must run first: it allocates the per-reel
 * state, seeds the random generator and draws a random opening strip. Before each spin
 * SetWinDragonData supplies the result cells. StartWhrill then builds a fake strip per reel that
 * begins with the cells now shown and ends with the win cells, and sets every reel playing. Update
 * steps each playing reel along its strip at a pace read from an animation curve and raises
 * onStatusChange as the reel enters each speed band. It then lands the reel on the win cells;
 * StopWhirl can move a reel close to the end of its strip early.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// UI game 19 滚动 真正显示逻辑处理。
    /// </summary>
    sealed class UIGame19ScrollReal : MonoBehaviour
    {
        /// <summary>
        /// Holds the last curve value computed in Update; it is shared by all reels and only
        /// meaningful within one pass of the loop.
        /// </summary>
        float _curCurveValue;
        // 用来判断加速边界
        float _AC_DEFAULT_VALUE_;

        [Header("Resource")]
        [SerializeField]
        Sprite[] m_DragonSptGold;
        [SerializeField]
        Sprite[] m_DragonSptBlue;
        [SerializeField]
        Sprite[] m_DragonSptGray;
        [SerializeField]
        Sprite[] m_DragonSptRed;
        /// <summary>
        /// 每个滚轴（列）应该显示元素个数。
        /// </summary>
        [SerializeField]
        int m_PerScrollImgCount = 3;
        /// <summary>
        /// RefreshImageShow indexes this array as cell + _totalScrollCount * reel, so three reels
        /// of three cells need at least nine images, with cell 0 at the bottom of each reel.
        /// </summary>
        [Header("Target")]
        [Tooltip("index bot to up")]
        [SerializeField]
        Image[] m_ScrollImg;
        /// <summary>
        /// Laid out like m_ScrollImg; every refresh writes the same sprite to both arrays.
        /// </summary>
        [SerializeField]
        Image[] m_ScrollImgV;

        /// <summary>
        /// Sets the length of each fake strip: the first m_PerScrollImgCount entries hold the cells
        /// shown before the spin and the last m_PerScrollImgCount hold the win cells. StartWhrill
        /// also uses it to scale the start offset.
        /// </summary>
        [Header("Config")]

        [Tooltip("It can't more than 45")]
        [SerializeField]
        int m_TotalFakeCount = 45;
        
        /// <summary>
        /// Divisor in StartWhrill: a scrollLastTime of 5 gives a ratio of 0.5, so a strip of 45
        /// starts at entry 22.
        /// </summary>
        float m_TotalWhrilTime = 10;
        /// <summary>
        /// 总滚动时间。（默认秒）
        /// </summary>
        [SerializeField]
        float[] m_EachWhirlTime = new float[] { 16, 16, 16 };
        /// <summary>
        /// 滚动间隔。
        /// </summary>
        [SerializeField]
        float[] m_EachWhrilInterval = new float[] { 0.1f, 0.1f, 0.1f };
        /// <summary>
        /// Each whirl frame
        /// （每次滚动，多少帧）
        /// </summary>
        [SerializeField]
        int[] m_EachWhrilFPS = new int[] { 3, 3, 3 };
        /// <summary>
        /// Maps progress along the strip (head index / strip length) to the value that picks the
        /// status band, the frames per step and the delay in Update; the default flat curve at 1
        /// gives one frame per step with the longest delay and falls in no status band.
        /// </summary>
        [SerializeField]
        AnimationCurve m_ScrollTimeClipAC = new AnimationCurve(new Keyframe(0f, 1), new Keyframe(1f, 1));
        /// <summary>
        /// Band edges on the curve value: above _AC_DEFAULT_VALUE_ (field default 0) up to this
        /// value is StartAccelerate, up to _AC_START_SLOW_VALUE_ is FullSpeed, and from there to
        /// just below _AC_STOP_VALUE_ is StartSlowdown.
        /// </summary>
        float _AC_START_ACCELE_VALUE_ = 0.085f;
        float _AC_START_SLOW_VALUE_ = 0.85f;
        float _AC_STOP_VALUE_ = 1f;

        /// <summary>
        /// Number of reels; MyStart sizes every per-reel array by it, and it is also the stride
        /// into the image arrays.
        /// </summary>
        int _totalScrollCount = 3;
        /// <summary>
        /// 记录当前滚动状态
        /// </summary>
        internal Action<int, ReelStatus> onStatusChange;
        /// <summary>
        /// 记录当前滚动状态
        /// </summary>
        ReelStatus[] _curRealStatus;
        /// <summary>
        /// Phases of one reel's spin: Default is set when the reel is placed at its start, the
        /// middle three come from the curve bands in Update, and ScrollEnd is set on landing.
        /// </summary>
        internal enum ReelStatus
        {
            Default,
            StartAccelerate,
            FullSpeed,
            StartSlowdown,
            ScrollEnd,
        }
        
       
        /// <summary>
        /// 记录滚轴（列）元素个数，元素总帧数
        /// SYMBOLs
        ///              row
        ///              ↓
        /// Col   | 8 | 14| 24 | scroll1
        /// Col   | 7 | 16| 23 | scroll2
        /// Col   | 9 | 15| 21 | scroll3
        /// </summary>
        int[][] _SYMBOL_IN_CONFIG_ = new int[][] 
        {
            new int[]{ 8, 14, 24 },
            new int[]{ 7, 16, 23 },
            new int[]{ 9, 15, 21 },
        };

        /// <summary>
        /// Per reel, the Time.time after which Update may take the next step; it is set to -1 once
        /// the reel stops.
        /// </summary>
        float[] _curScrollTime;
        /// <summary>
        /// _scrollStopDataIndex is the strip index the head must reach, which is where the win
        /// cells begin, and _scrollStopFrameIndex is the animation frame it must reach there.
        /// </summary>
        int[] _scrollStopDataIndex, _scrollStopFrameIndex;

        /// <summary>
        /// 当前的数据（局数）
        /// </summary>
        int[][] _curShowDataScroll, _curWinDataScroll, _fakeDataScroll /*假数据，用在滚动*/;
        /// <summary>
        /// 执行中状态
        /// </summary>
        int[][] _curDataIndex, _curFrameIndex;
        /// <summary>
        /// 每个龙分割的间隔。
        /// </summary>
        int _dragonIndexInterval;
        /// <summary>
        /// 是否处于滚动播放状态中。
        /// </summary>
        bool[] _isPlaying;
        System.Random _rdmNum;
        /// <summary>
        /// The spin methods index the arrays allocated here, and Update skips all work while
        /// _isPlaying is still null, so this must run before any spin.
        /// </summary>
        internal void MyStart()
        {
            _isPlaying = new bool[_totalScrollCount];
            _curScrollTime = new float[_totalScrollCount];
            _scrollStopDataIndex = new int[_totalScrollCount];
            _scrollStopFrameIndex = new int[_totalScrollCount];

            _curShowDataScroll = new int[_totalScrollCount][];
            _curWinDataScroll = new int[_totalScrollCount][];
            _fakeDataScroll = new int[_totalScrollCount][];
            _curDataIndex = new int[_totalScrollCount][];
            _curFrameIndex = new int[_totalScrollCount][];
            _curRealStatus = new ReelStatus[_totalScrollCount];

            for (int i = 0; i < _totalScrollCount; i++)
            {
                _curDataIndex[i] = new int[m_PerScrollImgCount];
                _curFrameIndex[i] = new int[m_PerScrollImgCount];
                _isPlaying[i] = false;
                _curRealStatus[i] = ReelStatus.Default;
            }

            //这世界本来就是随机的。
            _rdmNum = new System.Random(BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0));
            // Gives the number of animation frames per cell: the blue sprite count divided by
            // cells per reel, so 24 sprites over 3 cells give 8. The same interval is applied to
            // the gray and red sets.
            _dragonIndexInterval = m_DragonSptBlue.Length / m_PerScrollImgCount;
            CreateDefaultShowInStart();

            //防止中途资源加载失败。
            for (int i = 0; i < _totalScrollCount; i++)
            {
                // Places every reel at its strip head so the opening cells are drawn before the
                // first spin.
                MoveToStartFrame(i);
            }
        }

        /// <summary>
        /// 这一局 滚轮上每列显示的数据 创建
        /// </summary>
        void CreateDefaultShowInStart()
        {
            // Only the first m_PerScrollImgCount entries of each strip get random types 1 to 3,
            // since Next(1, 4) excludes 4; the rest stay 0 until CreateFakaData fills them. The
            // same values become the shown cells.
            for (int i = 0; i < _totalScrollCount; i++)
            {
                // total- count(last one )
                _fakeDataScroll[i] = new int[m_TotalFakeCount];
                _curShowDataScroll[i] = new int[m_PerScrollImgCount];

                for (int j = 0; j < m_PerScrollImgCount; j++)
                {
                    _fakeDataScroll[i][j] = _rdmNum.Next(1, 4);
                    _curShowDataScroll[i][j] = _fakeDataScroll[i][j];
                }
            }
        }

        /// <summary>
        /// 每次假数据生成。
        /// </summary>
        void CreateFakaData()
        {
            // destIndex is where the win cells begin: with the defaults 45 - 3 = 42, so entries 3
            // to 41 are random filler.
            int destIndex = m_TotalFakeCount - m_PerScrollImgCount;
            int lastValue = -1, rdmvalue = -1;
            int[] symbolList = null;

            for (int i = 0; i < _totalScrollCount; i++)
            {
                // A copy of this reel's row of counts is used in the retry condition to reject a
                // type whose count is not positive.
                symbolList = _SYMBOL_IN_CONFIG_[i].Clone() as int[];
                // Seeded with the top shown cell, so the first filler entry continues from what is
                // on screen.
                lastValue = _curShowDataScroll[i][m_PerScrollImgCount - 1];

                // Starts after the three leading entries, which are overwritten with the shown
                // cells below.
                for (int j = 3; j < destIndex; j++)
                {
                    do
                    {
                        // Draws 0 to 79 (80 of 101 values) pick a type different from the previous
                        // entry; the rest repeat it, which produces runs of the same dragon along
                        // the strip.
                        rdmvalue = _rdmNum.Next(0, 101);
                        if (rdmvalue < 80)
                        {
                            do
                            {
                                _fakeDataScroll[i][j] = _rdmNum.Next(1, 4);
                            } while (_fakeDataScroll[i][j] == lastValue);
                        }
                        else
                        {
                            _fakeDataScroll[i][j] = lastValue;
                        }
                    }// 超过该滚轴（列）允许最大帧图片类型的，重置。
                    while (symbolList[_fakeDataScroll[i][j] - 1] <= 0);

                    // The accepted value becomes the neighbour for the next draw.
                    lastValue = _fakeDataScroll[i][j];
                }

                // Shown cells go to the strip head and win cells to the tail, so the spin starts
                // on the current picture and ends on the result; SetWinDragonData must have
                // supplied _curWinDataScroll first.
                System.Array.ConstrainedCopy(_curShowDataScroll[i], 0, _fakeDataScroll[i], 0, m_PerScrollImgCount);
                System.Array.ConstrainedCopy(_curWinDataScroll[i], 0, _fakeDataScroll[i], destIndex, m_PerScrollImgCount);
            }
        }

        /// <summary>
        /// Each playing reel takes at most one step per frame, and only after Time.time passes its
        /// scheduled time.
        /// </summary>
        void Update()
        {
            if (_isPlaying != null)
            {
                for (int i = 0; i < _totalScrollCount; i++)
                {
                    if (_isPlaying[i] && _curScrollTime[i] < Time.time)
                    {
                        // Progress is the head cell's strip index over the strip length, so head
                        // 21 of 45 evaluates the curve at about 0.47.
                        _curCurveValue = m_ScrollTimeClipAC.Evaluate((float)_curDataIndex[i][0] / _fakeDataScroll[i].Length);

                        if (_AC_DEFAULT_VALUE_ < _curCurveValue
                            && _curCurveValue <= _AC_START_ACCELE_VALUE_)
                        {
                            // Status is reported only when it changes, so listeners get one event
                            // each time the reel enters a band.
                            if (_curRealStatus[i] != ReelStatus.StartAccelerate)
                            {
                                _curRealStatus[i] = ReelStatus.StartAccelerate;
                                if (onStatusChange != null)
                                {
                                    onStatusChange(i, _curRealStatus[i]);
                                }
                            }
                        }
                        else if (_AC_START_ACCELE_VALUE_ < _curCurveValue
                            && _curCurveValue <= _AC_START_SLOW_VALUE_)
                        {
                            if (_curRealStatus[i] != ReelStatus.FullSpeed)
                            {
                                _curRealStatus[i] = ReelStatus.FullSpeed;
                                if (onStatusChange != null)
                                {
                                    onStatusChange(i, _curRealStatus[i]);
                                }
                            }
                        }
                        else if (_AC_START_SLOW_VALUE_ < _curCurveValue
                            && _curCurveValue < _AC_STOP_VALUE_)
                        {
                            if (_curRealStatus[i] != ReelStatus.StartSlowdown)
                            {
                                _curRealStatus[i] = ReelStatus.StartSlowdown;
                                if (onStatusChange != null)
                                {
                                    onStatusChange(i, _curRealStatus[i]);
                                }
                            }
                        }

                        //update curr scroll data
                        tempFps = m_EachWhrilFPS[i] - (int)(_curCurveValue * m_EachWhrilFPS[i]);
                        // The step shrinks as the curve rises: with 3 frames per step, a curve
                        // value of 0.5 gives 3 - 1 = 2 frames, and a value near 1 would give 0,
                        // which is raised to 1.
                        tempFps = tempFps > 0 ? tempFps : 1;
                        // The delay before the next step is the curve value times the interval, so
                        // 0.5 with an interval of 0.1 waits 0.05 seconds.
                        MoveToNextFrame(i, tempFps);

                        //update next time
                        _curScrollTime[i] = Time.time + _curCurveValue * m_EachWhrilInterval[i];
                        // Once the head reaches the start of the win cells and the required frame,
                        // MoveToEndFrame redraws the result from strip start and the schedule is
                        // cleared.
                        if (_curDataIndex[i][0] >= _scrollStopDataIndex[i]
                            && _curFrameIndex[i][0] >= _scrollStopFrameIndex[i])
                        {
                            MoveToEndFrame(i);
                            _isPlaying[i] = false;
                            _curScrollTime[i] = -1;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scratch value used only inside Update.
        /// </summary>
        int tempFps;

        /// <summary>
        /// Moves to start frame 初始化化方便第一次加载。
        /// </summary>
        void MoveToStartFrame(int scrollIndex)
        {
            // Cell i takes strip entry i, and its frame is the stop frame plus i cell intervals,
            // so the reel shows the strip head.
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                _curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
            }
            RefreshImageShow(scrollIndex);
            //update status 
            _curRealStatus[scrollIndex] = ReelStatus.Default;
            // Announces Default even if the status was already Default.
            if (onStatusChange != null)
            {
                onStatusChange(scrollIndex, _curRealStatus[scrollIndex]);
            }
        }

        /// <summary>
        /// Moves to target frame 跳转到目标帧（第几帧）
        /// </summary>
        void MoveToTargetFrame(int scrollIndex, int targetFrame)
        {
            // Works like MoveToStartFrame but starts at targetFrame, wrapping past the strip end;
            // unlike MoveToStartFrame it does not change the status.
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                _curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(targetFrame + i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
            }
            RefreshImageShow(scrollIndex);
        }

        /// <summary>
        /// 滚动中处理方法。
        /// Moves to previous frame 向前移动帧。
        /// </summary>
        void MoveToPreviousFrame(int scrollIndex)
        {
            int dataIndex = 0, frameIndex = 0;

            dataIndex = _curDataIndex[scrollIndex][0];
            frameIndex = _curFrameIndex[scrollIndex][0];

            // Stepping back from frame 0 wraps to the last frame of the previous cell (interval -
            // 1), and stepping back from entry 0 wraps to the last strip entry.
            if ((--frameIndex) < 0)
            {
                frameIndex += _dragonIndexInterval;
                if ((--dataIndex) < 0)
                {
                    dataIndex += _fakeDataScroll[scrollIndex].Length;
                }
            }

            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                _curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(dataIndex + i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = frameIndex + _dragonIndexInterval * i;
            }
            RefreshImageShow(scrollIndex);
        }

        /// <summary>
        /// 滚动中处理方法。
        /// Moves to next frame 向后移动帧。
        /// Index增加浮动值。
        /// 为什么要加个变化值？
        /// 有 时间越长 转动越慢 用的（因为滚动时间变化值建立在与时间上）。
        /// 也有 平稳滚动 用的（ 逐桢显示）。
        /// </summary>
        void MoveToNextFrame(int scrollIndex, int frameChange = 1)
        {
            int dataIndex = 0, frameIndex = 0;

            dataIndex = _curDataIndex[scrollIndex][0];
            frameIndex = _curFrameIndex[scrollIndex][0];

            // Advances at most one strip entry per call and keeps the remainder as the frame: with
            // interval 8, frame 7 plus 2 gives frame 1 of the next entry. The index wraps to 0
            // past the strip end.
            frameIndex += frameChange;
            if (frameIndex >= _dragonIndexInterval)
            {
                frameIndex -= _dragonIndexInterval;
                if ((++dataIndex) >= _fakeDataScroll[scrollIndex].Length)
                {
                    dataIndex -= _fakeDataScroll[scrollIndex].Length;
                }
            }
            //
            // 根据滚轴（列）头 计算或遍历真正的滚轴元素。
            //
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                // Cells above the head take the following entries, and each cell's frame offset is
                // one interval larger than the one below.
                _curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(dataIndex + i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = frameIndex + _dragonIndexInterval * i;
            }
            RefreshImageShow(scrollIndex);
        }

        /// <summary>
        /// 滚动分割线处理方法。
        /// 停止Index变动。
        /// Show how alot, Moves to end frame 移动到帧结尾。
        /// </summary>
        void MoveToEndFrame(int scrollIndex)
        {
            // The win cells become the new shown cells and are also written to the strip head, so
            // the reel is drawn at index 0 and the next CreateFakaData continues from them.
            _curShowDataScroll[scrollIndex] = _curWinDataScroll[scrollIndex].Clone() as int[];
            System.Array.ConstrainedCopy(_curShowDataScroll[scrollIndex], 0, _fakeDataScroll[scrollIndex], 0,
                m_PerScrollImgCount);

            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                _curDataIndex[scrollIndex][i] =
                    CheckAndGetAvailableData(i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
            }
            RefreshImageShow(scrollIndex);
            //update status
            _curRealStatus[scrollIndex] = ReelStatus.ScrollEnd;
            if (onStatusChange != null)
            {
                onStatusChange(scrollIndex, _curRealStatus[scrollIndex]);
            }

            Debug.Log("stop time " + Time.time);
        }


        /// <summary>
        /// Refresh image View
        /// 成功调用滚轴（列）展示、刷新
        /// </summary>
        void RefreshImageShow(int scrollIndex)
        {
            // The reel's images are hidden first, so a failure part way through leaves cells
            // hidden rather than stale; the catch hides them all again.
            ClearImageShow(scrollIndex);
            try
            {
                int[] tempScroll = null;
                int dataIndex = 0, frameIndex = 0;

                tempScroll = _fakeDataScroll[scrollIndex];

                for (int i = 0; i < m_PerScrollImgCount; i++)
                {
                    dataIndex = _curDataIndex[scrollIndex][i];
                    // Data indices run forward while frames are read in reverse cell order: with
                    // interval 8 and head frame 1, cell 0 uses frame 17, cell 1 frame 9 and cell 2
                    // frame 1.
                    frameIndex = _curFrameIndex[scrollIndex][m_PerScrollImgCount - 1 - i];

                    var spt = GetDragonSpt(tempScroll[dataIndex], frameIndex);
                    // A null sprite, from an unknown type or an out-of-range frame, disables the
                    // image in both layouts.
                    m_ScrollImg[i + _totalScrollCount * scrollIndex].sprite = spt.Item1;
                    m_ScrollImg[i + _totalScrollCount * scrollIndex].enabled = spt.Item1 != null;

                    m_ScrollImgV[i + _totalScrollCount * scrollIndex].sprite = spt.Item1;
                    m_ScrollImgV[i + _totalScrollCount * scrollIndex].enabled = spt.Item1 != null;

                }
            }
            catch (System.Exception e)
            {
                Debug.Log("Error : " + e.Message);
                ClearImageShow(scrollIndex);
                return;
            }
        }

        /// <summary>
        /// 根据编号获取素材。
        /// </summary>
        Tuple<Sprite, int> GetDragonSpt(int dragonType, int frameIndex)
        {
            Sprite[] tempSpt = null;

            // Type 1 selects the blue set, 2 the gray and 3 the red; 0 and any other value select
            // none.
            switch (dragonType)
            {
                case 1:
                    tempSpt = m_DragonSptBlue;
                    break;
                case 2:
                    tempSpt = m_DragonSptGray;
                    break;
                case 3:
                    tempSpt = m_DragonSptRed;
                    break;
                case 0:
                default:
                    tempSpt = null;
                    break;
            }


            // A frame beyond this set's length returns a null sprite and length 0 instead of
            // throwing.
            if (tempSpt != null && 0 <= frameIndex && frameIndex < tempSpt.Length)
            {
                return new Tuple<Sprite, int>(tempSpt[frameIndex], tempSpt.Length);
            }
            else
            {
                return new Tuple<Sprite, int>(null, 0);
            }
        }

        /// <summary>
        /// Checks the and get available data 检查并且获取数据
        /// </summary>
        int CheckAndGetAvailableData(int targetData, int minValue, int maxValue)
        {
            // Wraps by one range length at most: with bounds 0 and 45, -1 gives 44 and 47 gives 2,
            // while a value more than one length outside stays outside the range.
            if (targetData < minValue)
            {
                targetData = maxValue - (minValue - targetData);
            }
            else if (targetData >= maxValue)
            {
                targetData = targetData - maxValue + minValue;
            }
            else
            {

            }
            return targetData;
        }

        /// <summary>
        /// Clears the image show 清除图片显示
        /// </summary>
        void ClearImageShow(int scrollIndex)
        {
            if (scrollIndex < 0 || m_ScrollImg.Length <= scrollIndex)
            {
                return;
            }

            int spriteIndex = 0;

            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                // Uses the same cell + _totalScrollCount * reel index as RefreshImageShow; images
                // are only disabled, and their sprites are kept.
                spriteIndex = i + _totalScrollCount * scrollIndex;

                if (m_ScrollImg != null && m_ScrollImg[spriteIndex] != null)
                {
                    m_ScrollImg[spriteIndex].enabled = false;
                }

                if (m_ScrollImgV != null && m_ScrollImgV[spriteIndex] != null)
                {
                    m_ScrollImgV[spriteIndex].enabled = false;
                }
            }
        }

        /// <summary>
        /// Sets the win dragon data 设置赢龙数据（当前数据）
        /// 指的是动效部分滚动的展示数据。
        /// </summary>
        internal void SetWinDragonData(int[][] winSymbol)
        {
            // Keeps the caller's row arrays rather than copies and reverses each row in place, so
            // the caller's data is reversed too; CreateFakaData later copies each row to its strip
            // tail.
            _curWinDataScroll = winSymbol;
            for (int i = 0; i < _curWinDataScroll.Length; i++)
            {
                Array.Reverse(_curWinDataScroll[i]);
            }
        }

        /// <summary>
        /// Starts the whrill 开始滚动
        /// </summary>
        /// <param name="scrollLastTime">检查网络的时间。</param>
        internal void StartWhrill(float scrollLastTime)
        {
            // 最总滚动时间占用 严重比(Scroll time / max total whril time)  * 总滚动个数(eg. 10. 表示10的整数的特征)
            int startFrame = Mathf.FloorToInt(Mathf.Clamp01(scrollLastTime / m_TotalWhrilTime) * m_TotalFakeCount);
            // The strip is rebuilt before positioning, because MoveToTargetFrame reads the strip
            // and CreateFakaData needs the win cells.
            CreateFakaData();
            int tempIndex = 0;
            for (int i = 0; i < _totalScrollCount; i++)
            {
                //每次都会初始化
                MoveToTargetFrame(i, startFrame);

                // Setting the time to now lets Update take the first step on the next frame.
                _curScrollTime[i] = Time.time;

                // The head stops where the win cells begin, for example 45 - 3 = 42.
                _scrollStopDataIndex[i] = _fakeDataScroll[i].Length - m_PerScrollImgCount;

                tempIndex = _fakeDataScroll[i].Length - 2;
                // If the middle win cell at the second-to-last strip entry has type 0, it takes
                // the first win cell's value in both the strip and the win data, and the reel
                // stops half a cell further on (frame 4 with an interval of 8).
                if (_fakeDataScroll[i][tempIndex] == 0)
                {//扩充 >0 scroll
                    _fakeDataScroll[i][tempIndex] = _fakeDataScroll[i][tempIndex - 1];
                    _scrollStopFrameIndex[i] = _dragonIndexInterval / 2;

                    _curWinDataScroll[i][1] = _curWinDataScroll[i][0];
                }
                else
                {
                    _scrollStopFrameIndex[i] = 0;
                }

                // The reel is handed to Update only after its stop targets are set.
                _isPlaying[i] = true;
            }
        }

        /// <summary>
        /// 结果网络停止Index 变化。
        /// Stops the whirl. AnimationCurve修正滚动时长。
        /// </summary>
        internal void StopWhirl(int scrollIndex)
        {
            // Out-of-range indices and reels that are not playing are ignored.
            if (scrollIndex < 0 || _totalScrollCount <= scrollIndex)
            {
                return;
            }

            if (!_isPlaying[scrollIndex])
            {
                return;
            }

            //小时间Index小
            int dataIndex = _curDataIndex[scrollIndex][0];
            // If the head is still before the three entries just ahead of the stop index, the
            // entries it currently shows are copied there and the head jumps to them. The picture
            // stays the same with only three entries left to travel: head 10 with stop 42 copies
            // entries 10 to 12 onto 39 to 41.
            int destIndex = (_scrollStopDataIndex[scrollIndex] - 3);
            if (dataIndex < destIndex)
            {
                _fakeDataScroll[scrollIndex][destIndex] = _fakeDataScroll[scrollIndex][dataIndex];
                _fakeDataScroll[scrollIndex][destIndex + 1] = _fakeDataScroll[scrollIndex][dataIndex + 1];
                _fakeDataScroll[scrollIndex][destIndex + 2] = _fakeDataScroll[scrollIndex][dataIndex + 2];
                _curDataIndex[scrollIndex][0] = CheckAndGetAvailableData(destIndex, 0, _fakeDataScroll[scrollIndex].Length);
            }
            else
            {

            }
        }

        /// <summary>
        /// Returns cell 1, the middle of three, for each reel under the cell + 3 * reel layout:
        /// images 1, 4 and 7, first horizontal and then vertical.
        /// </summary>
        internal GameObject[][] GetMidThreeDragon()
        {
            GameObject[][] gArray =
            {
                new GameObject[]
                {
                    m_ScrollImg[1].gameObject,
                    m_ScrollImg[4].gameObject,
                    m_ScrollImg[7].gameObject
                },
                new GameObject[]
                {
                    m_ScrollImgV[1].gameObject,
                    m_ScrollImgV[4].gameObject,
                    m_ScrollImgV[7].gameObject
                }
            };
            return gArray;
        }
    }
}
