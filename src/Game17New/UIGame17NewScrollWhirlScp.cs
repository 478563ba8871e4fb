using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// Game17new scroll whirl scp.
    /// </summary>
    internal sealed class UIGame17NewScrollWhirlScp : MonoBehaviour
    {
        /// <summary>
        /// En whirl status.
        /// </summary>
        internal enum EnWhirlStatus
        {
            /// <summary>
            /// Round cycle: StartWhirl sets Scrolling, ScrollEndMethod sets ScrollEnd as each reel
            /// drops, SetStartSpriteAfterEndWhril sets Settlement, and DoSomethingsEndOfWin returns
            /// to None; Init is an alias of None, so the two compare equal.
            /// </summary>
            None = 0,
            Scrolling,
            ScrollEnd,
            Settlement,
            Init = None
        }

        /// <summary>
        /// Declaration order is a ranking: DoSomethingForWin2 keeps the Mathf.Max of the integer
        /// values over all winning cells, so one Coin cell outranks any number of Frame cells, and
        /// PlaySpecialWinSound picks a single sound from the top rank.
        /// </summary>
        private enum EnWinType
        { 
            None = 0,
            Flicker, 
            Frame,
            Coin,
            Dragon
        }

        /// <summary>
        /// Raised with the new status on the Scrolling, Settlement and None transitions; ScrollEnd
        /// is set without raising it.
        /// </summary>
        internal delegate void OnScrollStatusChange(EnWhirlStatus enWhirlStatus);

        /// <summary>
        /// DoSomethingsEndOfWin passes _lCurTotalWin as both arguments, so listeners receive the
        /// same value twice.
        /// </summary>
        internal delegate void OnScrollWin(long totalWin, long curWin);

        /// <summary>
        /// Each inner array is a {column, row} pair of a red-envelope cell, collected from the two
        /// outer columns by PlayRedEnvelopeAni.
        /// </summary>
        internal delegate void OnRedBagFly(int[][] pst);

        /// <summary>
        /// Receives the column and row of a scatter cell in the three middle columns whose
        /// animation started.
        /// </summary>
        internal delegate void OnRecharged(int x, int y);

        /// <summary>
        /// The index is 3 * column + row; a true return means the animation ran, and the caller
        /// then hides the static icon in that cell through MaskLocalSpecialIcon.
        /// </summary>
        internal delegate bool OnPlayScrollAni(int index, UIGame17NewFrameAnimation.enFrameAni frameAni);

        /// <summary>
        /// StartWhirl passes needLoop true for the spin-start sounds; the stop and win sounds use
        /// false.
        /// </summary>
        internal delegate void OnPlaySound(enSound_FiveDragonNew soundName, bool needLoop = false);

        internal OnScrollStatusChange onScrollStatusChangeEvent = null;

        internal OnScrollWin onScrollWinEvent = null;

        internal OnRedBagFly onRedBagFlyEvent = null;

        internal OnRecharged onPlayRechargedEvent = null;

        internal OnPlayScrollAni onPlayScrollAniEvent = null;

        internal OnPlaySound onPlaySound = null;

        /// <summary>
        /// Called with false before red-envelope and multiplier presentations in the normal flow,
        /// and with true from the skip path.
        /// </summary>
        internal Action<bool> onPlayLianhuaEvent = null;

        internal Action onStopFrameAniEvent = null;

        internal Action onScatterWinEvent = null;

        /// <summary>
        /// Receives a pay line's SelectMultiplier with the character 'x' while IEPlayWinLine shows
        /// that line.
        /// </summary>
        internal Action<int, char> onSetLianhuaValueEvent = null;

        /// <summary>
        /// One row of the symbol table loaded in MyStart: sprite names for the same symbol in each
        /// game state and for each chosen dragon, plus a display name; GetCurSpriteBySymbol picks
        /// one field and resolves it through _scrollIconDic.
        /// </summary>
        struct SymbolToIconData
        {
            internal string defaultIcon;

            internal string jackpotIcon;

            internal string whiteDGIcon;

            internal string redDragIcon;

            internal string blackDGIcon;

            internal string blueDraIcon;

            internal string yellowDIcon;

            internal string symbolName;
        }

        /// <summary>
        /// Remaining filler budget for one symbol on each reel, indexed by the reel enum's integer
        /// value; CreateFakeReel decrements it and LoadSymbolPool rebuilds it every spin.
        /// </summary>
        struct SymbolPoolData
        {
            internal int[] mainReelPool;

            internal int[] freeReelPool;
        }

        #region Serialize field

        /// <summary>
        /// Registered into _scrollIconDic by asset name, so two sprites with the same name make
        /// Dictionary.Add throw in MyStart.
        /// </summary>
        [SerializeField] private Sprite[] m_BothScrollIcon = null;

        /// <summary>
        /// The reels map to result columns 0 to 4 in declaration order, in
        /// SetWinSpriteBySymbolDefault, ResetScrollForWin and MaskLocalSpecialIcon alike.
        /// </summary>
        [SerializeField] private ScrollRect m_ScrollOne;

        [SerializeField] private ScrollRect m_ScrollTwo;

        [SerializeField] private ScrollRect m_ScrollThree;

        [SerializeField] private ScrollRect m_ScrollFour;

        [SerializeField] private ScrollRect m_ScrollFive;

        /// <summary>
        /// Indexed by a pay line's first-column value in the line coroutines; MyStart clears the
        /// first three entries directly by index.
        /// </summary>
        [SerializeField] private Text[] m_WinValueText = null;

        [SerializeField] private Button m_SkipButton = null;

        /// <summary>
        /// Indexed as column * 3 + pay-line value in ShowWinLine, so items 12 to 14 belong to the
        /// last column.
        /// </summary>
        [SerializeField] private UIGame17WinLineItem[] m_WinLineItem = null;
        #endregion

        #region Field
        private EnWhirlStatus _enCurWhirlStatus;

        /// <summary>
        /// Symbol key to its sprite-name row; filled once in MyStart and only read afterwards.
        /// </summary>
        private Dictionary<string, SymbolToIconData> _symbolToIconDataDic;

        private Dictionary<string, Sprite> _scrollIconDic;

        /// <summary>
        /// Per-symbol filler counts for the current spin, rebuilt by LoadSymbolPool and consumed by
        /// CreateFakeReel.
        /// </summary>
        private Dictionary<string, SymbolPoolData> _symbolPoolDataDic;

        /// <summary>
        /// Symbol keys from the localisation table; the opening board and the filler strips pick
        /// random indices into it.
        /// </summary>
        private string[] _symbolSortName;

        /// <summary>
        /// Seeded from the first four bytes of a new GUID, so each MyStart call gets its own
        /// sequence; drives the opening board and filler generation.
        /// </summary>
        private System.Random _rdmNum;

        /// <summary>
        /// A {column, row} pair, or {-1, -1} when no scatter cell was found; each Get method
        /// replaces it with a fresh array.
        /// </summary>
        private int[] _coinHavePS = { -1, -1 };

        /// <summary>
        /// Result grid indexed [column, row] with five columns and three rows, where row 0 is the
        /// top sprite; a pay-line value v addresses row 2 - v.
        /// </summary>
        private string[,] _curWinSymbol;

        /// <summary>
        /// Server pay lines for the current round; null or empty means no line win, and settlement
        /// ends at once.
        /// </summary>
        private Dragons5Proto.PayLineData[] _curWinPayLineInfo;

        /// <summary>
        /// Fully transparent white, written into a cell's box image to hide its highlight while
        /// leaving the image enabled.
        /// </summary>
        private Color _boxHideCol = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        private long _lCurTotalWin;

        /// <summary>
        /// Used only for the big-win ratio test in DoSomethingForWin2.
        /// </summary>
        private long _lCurRoundWin;

        /// <summary>
        /// When set, settlement fires the red-envelope flight and waits 0.5 seconds before the line
        /// animation.
        /// </summary>
        private bool _bIsHaveRedBag;

        /// <summary>
        /// 滚轴时间
        /// </summary>
        public float roll1 = 1;
        /// <summary>
        /// raise0 to raise1 is the normalized range of the first tween, which runs for timeRaise.
        /// </summary>
        public float raise0;
        public float raise1;
        public float down0 = 1;
        public float down1 = 1.1f;
        /// <summary>
        /// Each loop of the main spin tweens verticalNormalizedPosition linearly from roll0 to
        /// roll1; DoEndScrollAni's first tween also ends at roll1.
        /// </summary>
        public float roll0;
        /// <summary>
        /// Anchored-y offset of the drop after a reel stops; the content moves by this much, then
        /// eases back over timeRebound.
        /// </summary>
        public float downAxisY = -120;
        /// <summary>
        /// 滚轴时间
        /// </summary>
        public float timeRaise;
        /// <summary>
        /// Base loop time of the main spin; each reel adds its stagger, so reel three gets 2.5 + 2
        /// * 0.5 = 3.5 with the defaults.
        /// </summary>
        public float timeRoll = 2.5f;
        public float timeDown = 0.18f;
        public float timeRebound = 0.32f;
        /// <summary>
        /// Stagger between reels: reel index k gets k * timeClip extra, so with the defaults reel
        /// five rolls 2 seconds longer than reel one.
        /// </summary>
        public float timeClip = 0.5f;
        /// <summary>
        /// The loop time is split into this many turns: rollOnce = realRollTime / quanshu.
        /// </summary>
        public int quanshu = 3;

        /// <summary>
        /// Together with _eachDelayTime, this bounds the server-lag catch-up: StartWhirl clamps the
        /// lag to 6 + 5 * 0.4 = 8 with the defaults.
        /// </summary>
        public float _eachWhirlTime = 6f;

        public float _eachDelayTime = 0.4f;

        /// <summary>
        /// Written every frame by Update with each reel's normalized position.
        /// </summary>
        public float v1;
        public float v2;
        public float v3;
        public float v4;
        public float v5;

        /// <summary>
        /// Scale tween duration and regrow delay used by ScrollFlickerTween.
        /// </summary>
        private float _cubeFlickerTime = 0.02f;

        private float _cubeFlickerTimeDelay = 0.16f;

        /// <summary>
        /// Repeat count of the pay-line pass in HandleSkipAniButtonClick.
        /// </summary>
        private int _cubeFlickerTimes = 3;

        /// <summary>
        /// Reel tweens in flight; each removes itself on completion, and StopBothAni kills whatever
        /// remains.
        /// </summary>
        private List<Tweener> _curTweenerList;

        private int _coinSymbolCount;

        /// <summary>
        /// Handles of the settlement coroutine and the line-cycling coroutine, kept so StopBothAni
        /// can stop them.
        /// </summary>
        private Coroutine _doForWinCor;

        private Coroutine _doForLineCor;

        /// <summary>
        /// Cells of scatter symbols whose animation played this round, stored as column * 3 + row
        /// without duplicates; StartWhirl clears it.
        /// </summary>
        private List<int> _coinWinIndex = new List<int>();

        /// <summary>
        /// Symbol keys compared against result cells; they stay empty until MyStart reads them from
        /// the table.
        /// </summary>
        private string _sPhoenix = string.Empty; // 凤凰

        private string _sFish = string.Empty; // 鱼

        private string _sKirin = string.Empty; // 麒麟

        private string _sRedEnvelope = string.Empty; // 小玺兔，红包

        private string _sTurtle = string.Empty; // 龟

        private string _sScatter = string.Empty; // bonus

        private string _sWildStr = string.Empty; // wildStr

        #endregion

        #region Property
        internal EnWhirlStatus CurWhirlStatus { get { return _enCurWhirlStatus; } }

        /// <summary>
        /// Returns the array itself, so it reflects whichever coin search ran last.
        /// </summary>
        internal int[] CoinHavePS { get { return _coinHavePS; } }
        #endregion

        #region Scene call
        /// <summary>
        /// On Start
        /// </summary>
        internal void MyStart()
        {
            if (m_SkipButton != null)
            {
                m_SkipButton.gameObject.SetActive(false);
                m_SkipButton = null;
            }

            _enCurWhirlStatus = EnWhirlStatus.None;

            // A GUID-derived seed keeps instances created close together from producing the same
            // symbol sequences.
            int seed = BitConverter.ToInt32(System.Guid.NewGuid().ToByteArray(), 0);
            _rdmNum = new System.Random(seed);
            Game17NewLocManager game17NewLoc = LMMonoSingleton<LocManager>.GetInstance().GetGameLocmanager<Game17NewLocManager>();
            _symbolSortName = game17NewLoc.GetBothIcon();
            _symbolToIconDataDic = new Dictionary<string, SymbolToIconData>();
            _symbolPoolDataDic = new Dictionary<string, SymbolPoolData>();
            _scrollIconDic = new Dictionary<string, Sprite>();
            _curTweenerList = new List<Tweener>();
            enDragon_SymbolNew iii = enDragon_SymbolNew.KEY_Phoenix;
            // Reads rows for consecutive enum values starting at KEY_Phoenix. Each row holds the
            // key at 0, seven sprite names at 1 to 7 and the display name at 8. A short row or a
            // duplicate key throws, is logged with its index, and that row is skipped.
            for (int i = 0, iSize = game17NewLoc.GetSymbolCount(); i < iSize; i++)
            {
                try
                {
                    SymbolToIconData tempSTID = new SymbolToIconData();
                    string[] temp = game17NewLoc.GetSymbol((enDragon_SymbolNew)((int)iii + i));
                    tempSTID.defaultIcon = temp[1];
                    tempSTID.jackpotIcon = temp[2];
                    tempSTID.whiteDGIcon = temp[3];
                    tempSTID.redDragIcon = temp[4];
                    tempSTID.blackDGIcon = temp[5];
                    tempSTID.blueDraIcon = temp[6];
                    tempSTID.yellowDIcon = temp[7];
                    tempSTID.symbolName = temp[8];
                    _symbolToIconDataDic.Add(temp[0], tempSTID);
                }
                catch (System.Exception e)
                {
                    Debug.LogError("Load data error. " + i + " " + e.Message);
                }
            }
            for (int i = 0; i < m_BothScrollIcon.Length; i++)
            { 
                _scrollIconDic.Add(m_BothScrollIcon[i].name, m_BothScrollIcon[i]);
            }
            m_WinValueText[0].text = string.Empty;
            m_WinValueText[1].text = string.Empty;
            m_WinValueText[2].text = string.Empty;

            // Fifteen random symbols, three per reel in column order, form the opening board
            // before any result arrives; they go into each strip's last three items, which are the
            // ones shown at position 0.
            int[] thirdNum = new int[15];
            for (int i = 0; i < 15; i++)
                thirdNum[i] = _rdmNum.Next(0, _symbolSortName.Length);

            SetCurThreeCubeSprite(m_ScrollOne, GetCurSpriteBySymbol(_symbolSortName[thirdNum[0]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[1]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[2]]));
            SetCurThreeCubeSprite(m_ScrollTwo, GetCurSpriteBySymbol(_symbolSortName[thirdNum[3]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[4]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[5]]));
            SetCurThreeCubeSprite(m_ScrollThree, GetCurSpriteBySymbol(_symbolSortName[thirdNum[6]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[7]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[8]]));
            SetCurThreeCubeSprite(m_ScrollFour, GetCurSpriteBySymbol(_symbolSortName[thirdNum[9]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[10]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[11]]));
            SetCurThreeCubeSprite(m_ScrollFive, GetCurSpriteBySymbol(_symbolSortName[thirdNum[12]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[13]]), GetCurSpriteBySymbol(_symbolSortName[thirdNum[14]]));

            if (m_SkipButton)
            {
                m_SkipButton.onClick.AddListener(HandleSkipAniButtonClick);
                m_SkipButton.gameObject.SetActive(false);
            }

            // 凤凰
            _sPhoenix = game17NewLoc.GetSymbol(enDragon_SymbolNew.KEY_Phoenix)[0];
            // 鱼
            _sFish = game17NewLoc.GetSymbol(enDragon_SymbolNew.KEY_Fish)[0];
            // 麒麟
            _sKirin = game17NewLoc.GetSymbol(enDragon_SymbolNew.KEY_Kirin)[0];
            // 龟
            _sTurtle = game17NewLoc.GetSymbol(enDragon_SymbolNew.KEY_Turtle)[0];
            // bonus
            _sScatter = game17NewLoc.GetSymbol(enDragon_SymbolNew.KEY_Scatter)[0];
            // 小玺兔，红包
            _sRedEnvelope = game17NewLoc.GetSymbol(enDragon_SymbolNew.KEY_RedEnvelope)[0];
            // wildStr
            _sWildStr = game17NewLoc.GetSymbol(enDragon_SymbolNew.KEY_Wild)[0];
        }


        private void OnEnable()
        {
            // Each enable clears highlights, scales, hidden icons and scroll offsets, so a
            // reopened panel does not show the previous round's animation state.
            RestSceneStatus();
        }

        private void Update()
        {
            // Mirrors each reel's live normalized position into the public v fields every frame.
            v1 = m_ScrollOne.verticalNormalizedPosition;
            v2 = m_ScrollTwo.verticalNormalizedPosition;
            v3 = m_ScrollThree.verticalNormalizedPosition;
            v4 = m_ScrollFour.verticalNormalizedPosition;
            v5 = m_ScrollFive.verticalNormalizedPosition;
        }

        private void OnDestroy()
        {
            // Only the listener and the two core callbacks are released here; the other delegate
            // fields keep their targets.
            if (m_SkipButton)
            {
                m_SkipButton.onClick.RemoveAllListeners();
            }
            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
        }
        
        /// <summary>
        /// 滚动开始
        /// </summary>
        internal void StartWhirl(long timeStamp, bool isTurbo)
        {
            // Cleared first so that GetWinCoinIndex cannot return cells from the previous round.
            _coinWinIndex.Clear();
            _enCurWhirlStatus = EnWhirlStatus.Scrolling;

            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(_enCurWhirlStatus);
            }

            // Rebuilding the filler strips also runs RestSceneStatus, which clears last round's
            // highlights before motion starts.
            CreateFakeReel();

            // Turbo skips the timed spin and runs the short end animation on every reel.
            if (isTurbo)
            {
                SkipScrollingToEnd();
            }
            else
            {
                // The lag between the server's last timestamp and this spin's timestamp lets a
                // late client join mid-spin. For example, lag 0 gives full timing, lag 3 leaves
                // every reel with no remaining time, and any lag above 8 is clamped to 8 with the
                // defaults.
                long lastServerTime = UIGame17NewRoot.Instance.LastServerTimestamp;
                float stampTime = lastServerTime - timeStamp;
                float realWhirlTime = _eachWhirlTime + 5 * _eachDelayTime;
                stampTime = Mathf.Clamp(stampTime, 0, realWhirlTime);

                if (onPlaySound != null)
                {
                    if (UIGame17NewRoot.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
                    {
                        onPlaySound(enSound_FiveDragonNew.WHIRL_START_FREE, true);
                    }
                    else
                    {
                        onPlaySound(enSound_FiveDragonNew.FIVEDRAGON_WHIRL_START, true);
                    }
                }

                _coinSymbolCount = 0;
                // Each reel starts now with its stagger k * timeClip folded into its loop time, so
                // the reels stop left to right; only reel five's callback starts settlement.
                DoScrollMove(m_ScrollOne, stampTime, 0 * timeClip, delegate ()
                {
                    PlaySoundForCoin(0);
                });

                DoScrollMove(m_ScrollTwo, stampTime, 1 * timeClip, delegate ()
                {
                    PlaySoundForCoin(1);
                });

                DoScrollMove(m_ScrollThree, stampTime, 2 * timeClip, delegate ()
                {
                    PlaySoundForCoin(2);
                });

                DoScrollMove(m_ScrollFour, stampTime, 3 * timeClip, delegate ()
                {
                    PlaySoundForCoin(3);
                });

                DoScrollMove(m_ScrollFive, stampTime, 4 * timeClip, SetStartSpriteAfterEndWhril);
            }
        }

        /// <summary>
        /// winSymbol must be at least 5 by 3. The iindex++ in each call's third argument moves to
        /// the next column after that reel's three cells are read, because arguments evaluate left
        /// to right. The grid and the red-bag flag are kept for ResetScrollForWin and settlement.
        /// </summary>
        internal void SetWinSpriteBySymbolDefault(string[,] winSymbol, bool isHaveRedBag)
        {
            int iindex = 0;
            int jindex = 0;
            _curWinSymbol = winSymbol;
            _bIsHaveRedBag = isHaveRedBag;
            SetWillWinCubeSprite(m_ScrollOne, GetCurSpriteBySymbol(winSymbol[iindex, jindex]), GetCurSpriteBySymbol(winSymbol[iindex, jindex + 1]), GetCurSpriteBySymbol(winSymbol[iindex++, jindex + 2]));
            SetWillWinCubeSprite(m_ScrollTwo, GetCurSpriteBySymbol(winSymbol[iindex, jindex]), GetCurSpriteBySymbol(winSymbol[iindex, jindex + 1]), GetCurSpriteBySymbol(winSymbol[iindex++, jindex + 2]));
            SetWillWinCubeSprite(m_ScrollThree, GetCurSpriteBySymbol(winSymbol[iindex, jindex]), GetCurSpriteBySymbol(winSymbol[iindex, jindex + 1]), GetCurSpriteBySymbol(winSymbol[iindex++, jindex + 2]));
            SetWillWinCubeSprite(m_ScrollFour, GetCurSpriteBySymbol(winSymbol[iindex, jindex]), GetCurSpriteBySymbol(winSymbol[iindex, jindex + 1]), GetCurSpriteBySymbol(winSymbol[iindex++, jindex + 2]));
            SetWillWinCubeSprite(m_ScrollFive, GetCurSpriteBySymbol(winSymbol[iindex, jindex]), GetCurSpriteBySymbol(winSymbol[iindex, jindex + 1]), GetCurSpriteBySymbol(winSymbol[iindex++, jindex + 2]));
        }
        
        /// <summary>
        /// Must be set before reel five finishes, because SetStartSpriteAfterEndWhril reads
        /// _curWinPayLineInfo to choose between ending at once and running the win coroutine.
        /// </summary>
        internal void SetPayLineData(Dragons5Proto.PayLineData[] payInfo, long totalWin, long curRoundWin)
        {
            _curWinPayLineInfo = payInfo;
            _lCurTotalWin = totalWin;
            _lCurRoundWin = curRoundWin;
        }

        /// <summary>
        /// DOTween's Kill does not complete a tween by default, so OnComplete callbacks do not run;
        /// a stopped spin therefore never reaches ScrollEndMethod or SetStartSpriteAfterEndWhril.
        /// </summary>
        internal void StopBothAni()
        {
            LMMonoSingleton<SoundManager>.GetInstance().StopSound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_WHIRL_START);
            LMMonoSingleton<SoundManager>.GetInstance().StopSound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_WHIRL_END);
            LMMonoSingleton<SoundManager>.GetInstance().StopSound<enSound_FiveDragonNew>(enSound_FiveDragonNew.WHIRL_START_FREE);
            LMMonoSingleton<SoundManager>.GetInstance().StopSound<enSound_FiveDragonNew>(enSound_FiveDragonNew.WHIRL_END_FREE);
            LMMonoSingleton<SoundManager>.GetInstance().StopSound();

            if (_doForWinCor != null)
                StopCoroutine(_doForWinCor);

            if (_doForLineCor != null)
                StopCoroutine(_doForLineCor);

            for (int i = 0; i < m_WinValueText.Length; i++)
            {
                m_WinValueText[i].text = string.Empty;
            }
            _curTweenerList.ForEach(x => x.Kill());
            _curTweenerList.Clear();
            // Also kills anything tagged with the object's name, which is the id
            // DoSomethingForWin2 gives its sequence.
            DOTween.Kill(gameObject.name);
        }
        /// <summary>
        /// 停止所有动表
        /// </summary>
        internal void StopBothAniAndRestSceneStatus()
        {
            // Stopping comes first because RestSceneStatus resets positions and scales, and a live
            // tween would overwrite them on its next update.
            StopBothAni();
            RestSceneStatus();
        }
        /// <summary>
        /// 跳到滚动结果
        /// </summary>
        internal void SkipScrollingToEnd()
        {
            // Stops the timed spin before starting the short end tweens, which reuse the same
            // per-reel stagger; reel five still triggers settlement.
            StopBothAni();
            DoEndScrollAni(m_ScrollOne, 0 * timeClip);
            DoEndScrollAni(m_ScrollTwo, 1 * timeClip);
            DoEndScrollAni(m_ScrollThree, 2 * timeClip);
            DoEndScrollAni(m_ScrollFour, 3 * timeClip);
            DoEndScrollAni(m_ScrollFive, 4 * timeClip, SetStartSpriteAfterEndWhril);
        }

        internal void SkipScrollStatus()
        {
            
        }

        internal void SkipSettlement()
        {
            // Same effect as pressing the skip button.
            HandleSkipAniButtonClick();
        }

        internal int[] GetWinCoinIndex()
        {
            // ToArray returns a copy, so callers cannot alter the recorded cells.
            return _coinWinIndex.ToArray();
        }

        internal int[] GetCoinPSForJackpotAgain()
        {
            _coinHavePS = new int[] { -1, -1 };
            
            // Walks each scatter pay line from column 0 and returns the cell of the third
            // consecutive scatter; a line stops at its first other symbol. Example: line values
            // {1, 1, 1, 1, 1} with scatters in columns 0 to 2 give {2, 1}.
            try
            {
                if (_curWinPayLineInfo != null)
                {
                    string coinSymbol = _sScatter;
                    for (int i = 0; i < _curWinPayLineInfo.Length; i++)
                    {
                        if (_curWinPayLineInfo[i].WinSymbol.Equals(coinSymbol))
                        {
                            int[] winLine = UIGame17NewConfig._PAY_LINE_30_[_curWinPayLineInfo[i].iLineNum];

                            int lIndex = 0;
                            for (int j = 0; j < winLine.Length; j++)
                            {
                                int x = j;
                                // Pay-line values count from the bottom, so the row is 2 - value.
                                int y = 2 - winLine[j];
                                if (_curWinSymbol[x, y].Equals(coinSymbol))
                                {
                                    ++lIndex;
                                    if (lIndex == 3)
                                    {
                                        _coinHavePS[0] = x;
                                        _coinHavePS[1] = y;
                                        // Setting i to the length ends the outer loop once the
                                        // break leaves the inner one, so only the first qualifying
                                        // line counts.
                                        i = _curWinPayLineInfo.Length;
                                        break;
                                    }
                                    else
                                    { 
                                        
                                    }
                                }
                                else
                                { 
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception er)
            {
                // Any indexing or null failure yields {-1, -1} rather than a partial position.
                Debug.Log("find coin ps for jackpot error ! " + er.Message);
                _coinHavePS = new int[] { -1, -1 };
            }
            return _coinHavePS;
        }

        internal int[] GetCoinAtMidThreeWhirl()
        {
            _coinHavePS = new int[] { -1, -1 };
            
            try
            {
                // Collects every scatter cell in columns 1 to 3 and returns one at random, or {-1,
                // -1} when there are none or on error; the pick uses UnityEngine.Random, not
                // _rdmNum.
                string coinSymbol = _sScatter;
                List<int[]> temPS = new List<int[]>();
                for (int i = 1; i <= 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (_curWinSymbol[i, j].Equals(coinSymbol))
                        {
                            int[] ps = new int[2];
                            ps[0] = i;
                            ps[1] = j;
                            temPS.Add(ps);
                        }
                    }
                }
                if (temPS.Count > 0)
                {
                    int index = UnityEngine.Random.Range(0, temPS.Count);
                    _coinHavePS = temPS[index];
                }
            }
            catch (System.Exception er)
            {
                Debug.Log("find mid three coin error ! " + er.Message);
                _coinHavePS = new int[] { -1, -1 };
            }
            return _coinHavePS;
        }
        #endregion

        #region Roll

        private void DoScrollMove(ScrollRect scroll, float stampTime, float theoreticalDelayTime, TweenCallback callBack = null)
        {
            // Three chained tweens: a raise, a looping roll, then ScrollEndMethod's drop and
            // rebound. With no lag, delayTime is not positive and remainTime is the full
            // _eachWhirlTime. Once the lag passes the reel's stagger, only what is left of
            // _eachDelayTime remains: lag 1.2 on reel two gives delayTime 0.7 and remainTime 0.
            float delayTime = stampTime - theoreticalDelayTime;
            float realDelayTime = theoreticalDelayTime;

            float remainTime = 0f;
            if (delayTime > 0)
            {
                remainTime = Mathf.Clamp(_eachDelayTime - delayTime, 0f, _eachDelayTime);
            }
            else
            {
                remainTime = _eachWhirlTime;
            }

            //1 滚动第一下
            Tweener tweenerOne = null;
            // If remainTime lies between 0 and timeRaise, the duration is timeRaise - remainTime;
            // if it is larger, the full timeRaise; if it is zero or less, no time at all.
            float curScrollTime = remainTime < timeRaise ? timeRaise - remainTime : timeRaise;
            curScrollTime = remainTime <= 0 ? 0 : curScrollTime;
            tweenerOne = DOTween.To(delegate (float x)
            {
                scroll.verticalNormalizedPosition = x;
            }, raise0, raise1, curScrollTime).SetEase(Ease.InOutCubic).OnComplete(delegate ()
            {
                // Each completion removes its own tweener, so StopBothAni only kills tweens that
                // are still running.
                if (_curTweenerList.Contains(tweenerOne))
                {
                    _curTweenerList.Remove(tweenerOne);
                }

                remainTime -= timeRaise;
                //2 基本滚动
                float realRollTime = timeRoll + realDelayTime;
                float rollOnce = realRollTime / quanshu;
                curScrollTime = remainTime < realRollTime ? realRollTime - remainTime : realRollTime;
                curScrollTime = remainTime <= 0 ? 0 : curScrollTime;
                int rollCount = Mathf.CeilToInt(curScrollTime / rollOnce);

                scroll.verticalNormalizedPosition = raise1;

                Tweener tweenerTwo = null;
                tweenerTwo = DOTween.To(delegate (float x)
                {
                    scroll.verticalNormalizedPosition = x;
                }, roll0, roll1, rollOnce).SetEase(Ease.Linear).SetLoops(rollCount).OnComplete(delegate ()
                {
                    if (_curTweenerList.Contains(tweenerTwo))
                    {
                        _curTweenerList.Remove(tweenerTwo);
                    }
                    // Whatever is left after the raise and roll goes to the drop: 6 - 0 - 3.5 =
                    // 2.5 still exceeds timeDown, so reel three's drop takes the full 0.18.
                    remainTime -= realRollTime;

                    //5 回滚
                    curScrollTime = remainTime < timeDown ? timeDown - remainTime : timeDown;
                    curScrollTime = remainTime <= 0 ? 0 : curScrollTime;

                    // Reel one finishing its roll stops the looping start sound and writes the
                    // result into every reel's bottom items; each other reel shows those items
                    // when it snaps to position 0 at the end of its own roll.
                    if (scroll == m_ScrollOne)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().StopSound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_WHIRL_START);
                        ResetScrollForWin();
                    }
                    // Position 0 brings the bottom three items into view, and ResetScrollForWin
                    // has already filled them with the result.
                    scroll.verticalNormalizedPosition = 0f;
                    ScrollEndMethod(scroll, curScrollTime, remainTime, callBack);
                });

                _curTweenerList.Add(tweenerTwo);
            });
            _curTweenerList.Add(tweenerOne);
        }

        private void DoEndScrollAni(ScrollRect scroll, float delayTime, TweenCallback callBack = null)
        {
            // Short stop used by turbo and skip. toTopTime is multiplied by 0, so the first tween
            // has zero duration; then comes one roll no longer than the reel's stagger, then the
            // drop and rebound at their nominal times.
            float oneTurnTime = (timeRoll + delayTime) / quanshu;
            float aptY = scroll.verticalNormalizedPosition;
            float toTopTime = (1f - aptY) * oneTurnTime * 0f;

            Tweener tweenerEndOne = null;
            tweenerEndOne = DOTween.To(delegate (float x)
            {
                scroll.verticalNormalizedPosition = x;
            }, aptY, roll1, toTopTime).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                if (_curTweenerList.Contains(tweenerEndOne))
                {
                    _curTweenerList.Remove(tweenerEndOne);
                }
                tweenerEndOne = null;

                // The roll lasts the shorter of the stagger and oneTurnTime: with the defaults
                // that is 0, 0.5, 1, 1.333 and 1.5 for reels one to five, since (2.5 + 1.5) / 3
                // and (2.5 + 2) / 3 are below their delays.
                float curScrollTime = delayTime - toTopTime;
                curScrollTime = curScrollTime <= 0 ? 0 : curScrollTime;
                int rollCount = 1;
                if (curScrollTime < oneTurnTime)
                {
                    oneTurnTime = curScrollTime;
                }

                Tweener tweenerEndTwo = null;
                tweenerEndTwo = DOTween.To(delegate (float x)
                {
                    scroll.verticalNormalizedPosition = x;
                }, roll0, roll1, oneTurnTime).SetEase(Ease.Linear).SetLoops(rollCount).OnComplete(delegate ()
                {
                    if (_curTweenerList.Contains(tweenerEndTwo))
                    {
                        _curTweenerList.Remove(tweenerEndTwo);
                    }
                    tweenerEndTwo = null;
                    scroll.verticalNormalizedPosition = 0f;
                    if (scroll == m_ScrollOne)
                    {
                        ResetScrollForWin();
                    }

                    curScrollTime = timeDown;
                    // Passing timeDown + timeRebound as remainTime makes ScrollEndMethod run both
                    // the drop and the rebound at their full nominal lengths.
                    ScrollEndMethod(scroll, curScrollTime, timeDown + timeRebound, callBack);
                });
                _curTweenerList.Add(tweenerEndTwo);
            });
            _curTweenerList.Add(tweenerEndOne);
        }

        private void ScrollEndMethod(ScrollRect scroll, float curScrollTime, float remainTime, TweenCallback callBack = null)
        {
            // Reel one plays the stop sound for the whole board, chosen by game state.
            if (scroll == m_ScrollOne)
            {
                if (curScrollTime >= 0)
                {
                    if (onPlaySound != null)
                    {
                        if (UIGame17NewRoot.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
                        {
                            onPlaySound(enSound_FiveDragonNew.WHIRL_END_FREE, false);
                        }
                        else
                        {
                            onPlaySound(enSound_FiveDragonNew.FIVEDRAGON_WHIRL_END, false);
                        }
                    }
                }
            }

            // Status becomes ScrollEnd as soon as any reel starts its drop, and listeners are not
            // notified.
            _enCurWhirlStatus = EnWhirlStatus.ScrollEnd;
            // The drop is measured from the content's current anchored y; the rebound returns to
            // that same y before both position and offset are zeroed.
            float startAptY = scroll.content.anchoredPosition.y;
            float endAptY = startAptY + downAxisY;

            Tweener tweenerDownStart = null;
            tweenerDownStart = scroll.content.DOAnchorPosY(endAptY, curScrollTime).SetEase(Ease.OutCubic).OnComplete(delegate ()
            {
                remainTime -= timeDown;
                // With remainTime r after the drop, the rebound takes timeRebound - r when 0 < r <
                // timeRebound, the full timeRebound when r is larger, and no time when r is zero
                // or less.
                curScrollTime = remainTime < timeRebound ? timeRebound - remainTime : timeRebound;
                curScrollTime = remainTime <= 0 ? 0 : curScrollTime;

                if (_curTweenerList.Contains(tweenerDownStart))
                {
                    _curTweenerList.Remove(tweenerDownStart);
                }

                Tweener tweenerDownend = null;
                tweenerDownend = scroll.content.DOAnchorPosY(startAptY, curScrollTime).SetEase(Ease.OutCubic).OnComplete(delegate ()
                 {
                     scroll.verticalNormalizedPosition = 0;
                     scroll.content.anchoredPosition = Vector2.zero;

                     if (_curTweenerList.Contains(tweenerDownend))
                     {
                         _curTweenerList.Remove(tweenerDownend);
                     }

                     // The callback fires only after the rebound, so reel five starts settlement
                     // only when it is fully at rest.
                     if (callBack != null)
                     {
                         callBack();
                     }
                 });
                _curTweenerList.Add(tweenerDownend);
            });
            _curTweenerList.Add(tweenerDownStart);
        }

        #endregion

        #region Base function
        /// <summary>
        /// Sets the current three cube sprite.
        /// </summary>
        /// <param name="targetScroll">Target scroll.</param>
        /// <param name="topSpt">Top spt.</param>
        /// <param name="midSpt">Middle spt.</param>
        /// <param name="bottomSpt">Bottom spt.</param>
        /// <param name="needChangeBg">If set to <c>true</c> need change bg.</param>
        private void SetCurThreeCubeSprite(ScrollRect targetScroll, Sprite topSpt, Sprite midSpt, Sprite bottomSpt, bool needChangeBg = false)
        {

            // Writes the strip's last three items, the ones visible at position 0, after resetting
            // the scroll. A strip with fewer than three items throws, and the error is logged with
            // the item count and reel name.
            int iSize = 0;
            try
            {
                UIGame17NewScrollWhirlItem[] scrollSignChild = targetScroll.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>();
                iSize = scrollSignChild.Length;

                targetScroll.verticalNormalizedPosition = 0;
                targetScroll.content.anchoredPosition = Vector2.zero;
                scrollSignChild[iSize - 3].sprite = topSpt;
                scrollSignChild[iSize - 2].sprite = midSpt;
                scrollSignChild[iSize - 1].sprite = bottomSpt;
            }
            catch (System.Exception er)
            {
                Debug.Log(GameConfig.GetColorContent(LMColor.RED_COLOR,er.Message + " " + iSize +" " + targetScroll.name));
            }
        }

        private void SetWillWinCubeSprite(ScrollRect targetScroll, Sprite topSpt, Sprite midSpt, Sprite bottomSpt, bool needChangeBg = false)
        {

            int iSize = 0;
            try
            {
                // Writes the result into the strip's first three items, the opposite end from the
                // last three that SetCurThreeCubeSprite fills.
                UIGame17NewScrollWhirlItem[] scrollSignChild = targetScroll.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>();

                targetScroll.verticalNormalizedPosition = 0;
                targetScroll.content.anchoredPosition = Vector2.zero;
                scrollSignChild[0].sprite = topSpt;
                scrollSignChild[1].sprite = midSpt;
                scrollSignChild[2].sprite = bottomSpt;
            }
            catch (System.Exception er)
            {
                Debug.Log(GameConfig.GetColorContent(LMColor.RED_COLOR, er.Message + " " + iSize + " " + targetScroll.name));
            }
        }

        private void PlaySoundForCoin(int whirlIndex)
        {
        }

        private void PlayRedEnvelopeAni()
        {
            // Only columns 0 and 4 are scanned, and listeners receive an empty array when neither
            // holds an envelope.
            string redEnvelope = _sRedEnvelope;
            List<int[]> ps = new List<int[]>();
            for (int i = 0; i < 5; i++)
            {
                if (i == 0 || i == 4)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (redEnvelope.Equals(_curWinSymbol[i, j]))
                        {
                            ps.Add(new int[] { i, j });
                        }
                    }
                }
                else {
                    // nothing
                }
            }

            if (onRedBagFlyEvent != null)
            {
                onRedBagFlyEvent(ps.ToArray());
            }
        }

        private void SetStartSpriteAfterEndWhril()
        {
            // Runs as reel five's completion; without a result grid, the round stays in ScrollEnd.
            if (_curWinSymbol != null)
            {
                _enCurWhirlStatus = EnWhirlStatus.Settlement;
                if (onScrollStatusChangeEvent != null)
                {
                    onScrollStatusChangeEvent(_enCurWhirlStatus);
                }

                PlaySoundForCoin(4);

                if (_bIsHaveRedBag)
                {
                    if (onPlayLianhuaEvent != null)
                    {
                        onPlayLianhuaEvent(false);
                    }
                    PlayRedEnvelopeAni();
                }

                // No pay lines means no line animation: settlement ends at once and the win event
                // fires.
                if (_curWinPayLineInfo == null || _curWinPayLineInfo.Length == 0)
                {
                    DoSomethingsEndOfWin();
                }
                else
                {
                    _doForWinCor = StartCoroutine(DoSomethingForWin2());
                }
            }
        }

        private void ResetScrollForWin()
        {
            // The ii++ in each call moves to the next column after that reel's three cells, and
            // the value of ii in the log shows which column failed.
            if (_curWinSymbol == null)
            {
                return;
            }
            int ii = 0;
            int jj = 0;
            try
            {
                SetCurThreeCubeSprite(m_ScrollOne, GetCurSpriteBySymbol(_curWinSymbol[ii, jj]), GetCurSpriteBySymbol(_curWinSymbol[ii, jj + 1]), GetCurSpriteBySymbol(_curWinSymbol[ii++, jj + 2]));

                SetCurThreeCubeSprite(m_ScrollTwo, GetCurSpriteBySymbol(_curWinSymbol[ii, jj]), GetCurSpriteBySymbol(_curWinSymbol[ii, jj + 1]), GetCurSpriteBySymbol(_curWinSymbol[ii++, jj + 2]));

                SetCurThreeCubeSprite(m_ScrollThree, GetCurSpriteBySymbol(_curWinSymbol[ii, jj]), GetCurSpriteBySymbol(_curWinSymbol[ii, jj + 1]), GetCurSpriteBySymbol(_curWinSymbol[ii++, jj + 2]));

                SetCurThreeCubeSprite(m_ScrollFour, GetCurSpriteBySymbol(_curWinSymbol[ii, jj]), GetCurSpriteBySymbol(_curWinSymbol[ii, jj + 1]), GetCurSpriteBySymbol(_curWinSymbol[ii++, jj + 2]));

                SetCurThreeCubeSprite(m_ScrollFive, GetCurSpriteBySymbol(_curWinSymbol[ii, jj]), GetCurSpriteBySymbol(_curWinSymbol[ii, jj + 1]), GetCurSpriteBySymbol(_curWinSymbol[ii++, jj + 2]));
            }
            catch (Exception er)
            {
                Debug.Log(ii+ "  " + er.Message);
            }
        }

        private IEnumerator DoSomethingForWin2()
        {
            // Gives the red-envelope flight started by SetStartSpriteAfterEndWhril half a second
            // before the lines begin.
            if (_bIsHaveRedBag)
            {
                yield return new WaitForSeconds(0.5f);
            }

            // Lines beyond _PAY_LINE_MAX_SHOW_ are neither animated nor cycled.
            int maxWinLineCount = Mathf.Min(_curWinPayLineInfo.Length, UIGame17NewConfig._PAY_LINE_MAX_SHOW_);
            
            bool[,] willPlayAni = new bool[5, 3] { { false, false, false }, { false, false, false }, { false, false, false }, { false, false, false }, { false, false, false } };
            // For each shown line, holds the pay-line value of every column whose cell continues
            // the match from column 0, and -1 from the first mismatch on.
            int[,] winLineIndex = new int[maxWinLineCount, 5];
            string dragonSymbol = _sWildStr;

            string aniName = gameObject.name;
            // Killing by the object's name first clears any sequence left under the same id from
            // an earlier settlement.
            DG.Tweening.DOTween.Kill(aniName);
            Sequence seq = DOTween.Sequence().SetId<Sequence>(aniName);

            EnWinType enWinType = EnWinType.None;

            // Stops at the first line whose number is not in 1 to _PAY_LINE_30_.Length - 1; rows
            // of winLineIndex after it keep their default 0 entries.
            for (int i = 0; i < maxWinLineCount && 0 < _curWinPayLineInfo[i].iLineNum && _curWinPayLineInfo[i].iLineNum < UIGame17NewConfig._PAY_LINE_30_.Length; i++)
            {
                int[] currentWinLine = UIGame17NewConfig._PAY_LINE_30_[_curWinPayLineInfo[i].iLineNum];

                bool isCanPlayAni = true;

                for (int j = 0; j < currentWinLine.Length; j++)
                {
                    try
                    {
                        int realIndex = 2 - currentWinLine[j];
                        // A cell matches when it shows the line's symbol or the wild symbol. After
                        // the first failure isCanPlayAni stays false, so later matching cells get
                        // -1 and play no animation.
                        if (_curWinSymbol[j, realIndex].Equals(_curWinPayLineInfo[i].WinSymbol) || _curWinSymbol[j, realIndex].Equals(dragonSymbol))
                        {
                            if (isCanPlayAni)
                            {
                                winLineIndex[i, j] = currentWinLine[j];
                                // Only cells in the matched prefix trigger special animations, and
                                // the highest rank is kept: a fish (Frame) followed by a scatter
                                // (Coin) leaves Coin.
                                enWinType = (EnWinType)Mathf.Max((int)enWinType, (int)AtferScrollWinPlaySpecialAniAndReturnRedBagHave(j, realIndex));
                            }
                            else
                            {
                                winLineIndex[i, j] = -1;
                            }
                        }
                        else
                        {
                            winLineIndex[i, j] = -1;
                            isCanPlayAni = false;
                        }
                    }
                    catch (System.Exception er)
                    {
                        Debug.Log("!!!!!! Error at will play ani !!!!!!!" + j.ToString() + er.Message);
                    }
                }
            }

            PlaySpecialWinSound(enWinType);

            // Any line with at least one wild and a multiplier above 1 triggers a single
            // onPlayLianhuaEvent call and a fixed wait before the lines.
            bool needShowLianhua = false;
            for (int i = 0; i < _curWinPayLineInfo.Length; i++)
            {
                if (_curWinPayLineInfo[i].WildCnt > 0 && _curWinPayLineInfo[i].SelectMultiplier > 1)
                {
                    needShowLianhua = true;
                    break;
                }
            }

            if (needShowLianhua)
            {
                if (onPlayLianhuaEvent != null)
                {
                    onPlayLianhuaEvent(false);
                }
                yield return new WaitForSeconds(UIGame17NewConfig._FREE_GAME_SHOW_LIAN_HUA_TIME_);
            }

            // Line cycling runs as its own coroutine, so it keeps looping after this coroutine
            // finishes.
            _doForLineCor = StartCoroutine(IEPlayWinLine2(winLineIndex, maxWinLineCount));

            // Waits one second per shown line; one pass of a line in IEPlayWinLine2 takes 0.2 +
            // 0.4 + 0.2 = 0.8 seconds, so every line is shown at least once before settlement
            // ends.
            yield return new WaitForSeconds(maxWinLineCount);

            // Big-win check: the round win divided by BetCount and then by LineCount must exceed
            // _win_big_odds_, e.g. 5000 / 10 / 25 = 20. Only an object whose name ends with 'h'
            // opens the page, and the coroutine waits for it to finish.
            if (_lCurRoundWin / UIGame17NewRoot.Instance.BetCount / UIGame17NewRoot.Instance.LineCount > UIGame17NewConfig._win_big_odds_ && gameObject.name.EndsWith("h"))
            {
                UIGame17NewBigWinPage.Open(_lCurRoundWin);
                yield return UIGame17NewBigWinPage.WaitSuccess();
            }

            // Status returns to None and the win event fires while IEPlayWinLine2 keeps cycling
            // until StopBothAni stops it.
            DoSomethingsEndOfWin();

        }

        private IEnumerator IEPlayWinLine()
        {
            // Endless cycle for the skip path. Each shown line gets its value text, its drawn line
            // and, for a wild with a multiplier above 1, the multiplier event; the line is held
            // 0.7 seconds, then cleared, with a 0.3-second gap before the next. Colours rotate
            // through _SCROLL_LIGHT_COLOR_.
            int colIndex = 0;
            int seqIndex = 0;
            while (true)
            {
                colIndex = 0;
                for (int i = 0; i < _curWinPayLineInfo.Length && 0 < _curWinPayLineInfo[i].iLineNum && _curWinPayLineInfo[i].iLineNum < UIGame17NewConfig._PAY_LINE_30_.Length && i < UIGame17NewConfig._PAY_LINE_MAX_SHOW_; i++)
                {
                    int[] lineIndex = UIGame17NewConfig._PAY_LINE_30_[_curWinPayLineInfo[i].iLineNum];

                    Color col = UIGame17NewConfig._SCROLL_LIGHT_COLOR_[colIndex];

                    if (_curWinPayLineInfo[i] != null && m_WinValueText != null && 0 <= i && i < m_WinValueText.Length)
                    {
                        m_WinValueText[lineIndex[0]].gameObject.SetActive(true);
                        m_WinValueText[lineIndex[0]].text = MoneyConvert.GetThousandsSeparator(_curWinPayLineInfo[i].winScore);
                        ShowWinLine(_curWinPayLineInfo[i], col);

                        if (_curWinPayLineInfo[i].WildCnt > 0 && _curWinPayLineInfo[i].SelectMultiplier > 1)
                        {
                            if (onSetLianhuaValueEvent != null)
                            {
                                onSetLianhuaValueEvent(_curWinPayLineInfo[i].SelectMultiplier, 'x');
                            }
                        }
                    }

                    yield return new WaitForSeconds(0.7f);

                    m_WinValueText[lineIndex[0]].text = string.Empty;
                    ClearWinLine();

                    // Wraps the colour index to 0 after the last colour; with four colours, index
                    // 3 goes back to 0.
                    colIndex = ++colIndex >= UIGame17NewConfig._SCROLL_LIGHT_COLOR_.Length ? 0 : colIndex;

                    ++seqIndex;
                    yield return new WaitForSeconds(0.3f);
                }
                // Yielding once per pass keeps the loop from spinning within a single frame when
                // no line qualifies.
                yield return null;
            }

        }

        private IEnumerator IEPlayWinLine2(int[,] winLineIndex, int maxWinLineCount)
        {
            // Endless loop over the prepared lines. For each line: box highlight in the line
            // colour, symbols shrunk to scale 0 after 0.2 seconds, regrown after 0.4, then the box
            // hidden with _boxHideCol after another 0.2. Only cells not marked -1 are touched.
            while (true)
            {
                for (int i = 0; i < maxWinLineCount; ++i)
                {
                    // The value text is chosen by the line's first-column pay-line value, the same
                    // index that picks column 0's cell.
                    m_WinValueText[winLineIndex[i, 0]].gameObject.SetActive(true);
                    m_WinValueText[winLineIndex[i, 0]].text = MoneyConvert.GetThousandsSeparator(GetWinScore(_curWinPayLineInfo[i]));

                    // The colour comes from the line index modulo the colour table, so line i
                    // keeps the same colour on every pass.
                    Color tempCol = UIGame17NewConfig._SCROLL_LIGHT_COLOR_[i % UIGame17NewConfig._SCROLL_LIGHT_COLOR_.Length];
                    if (winLineIndex[i, 0] != -1)
                    {
                        SetChildBoxStastus(m_ScrollOne, winLineIndex[i, 0], tempCol);
                    }
                    if (winLineIndex[i, 1] != -1)
                    {
                        SetChildBoxStastus(m_ScrollTwo, winLineIndex[i, 1], tempCol);
                    }
                    if (winLineIndex[i, 2] != -1)
                    {
                        SetChildBoxStastus(m_ScrollThree, winLineIndex[i, 2], tempCol);
                    }
                    if (winLineIndex[i, 3] != -1)
                    {
                        SetChildBoxStastus(m_ScrollFour, winLineIndex[i, 3], tempCol);
                    }
                    if (winLineIndex[i, 4] != -1)
                    {
                        SetChildBoxStastus(m_ScrollFive, winLineIndex[i, 4], tempCol);
                    }

                    yield return new WaitForSeconds(0.2f);
                    
                    if (winLineIndex[i, 0] != -1)
                    {
                        SetChildScaleStastus(m_ScrollOne, winLineIndex[i, 0], Vector2.zero);
                    }
                    if (winLineIndex[i, 1] != -1)
                    {
                        SetChildScaleStastus(m_ScrollTwo, winLineIndex[i, 1], Vector2.zero);
                    }
                    if (winLineIndex[i, 2] != -1)
                    {
                        SetChildScaleStastus(m_ScrollThree, winLineIndex[i, 2], Vector2.zero);
                    }
                    if (winLineIndex[i, 3] != -1)
                    {
                        SetChildScaleStastus(m_ScrollFour, winLineIndex[i, 3], Vector2.zero);
                    }
                    if (winLineIndex[i, 4] != -1)
                    {
                        SetChildScaleStastus(m_ScrollFive, winLineIndex[i, 4], Vector2.zero);
                    }

                    yield return new WaitForSeconds(0.4f);

                    if (winLineIndex[i, 0] != -1)
                    {
                        SetChildScaleStastus(m_ScrollOne, winLineIndex[i, 0], Vector2.one);
                    }
                    if (winLineIndex[i, 1] != -1)
                    {
                        SetChildScaleStastus(m_ScrollTwo, winLineIndex[i, 1], Vector2.one);
                    }
                    if (winLineIndex[i, 2] != -1)
                    {
                        SetChildScaleStastus(m_ScrollThree, winLineIndex[i, 2], Vector2.one);
                    }
                    if (winLineIndex[i, 3] != -1)
                    {
                        SetChildScaleStastus(m_ScrollFour, winLineIndex[i, 3], Vector2.one);
                    }
                    if (winLineIndex[i, 4] != -1)
                    {
                        SetChildScaleStastus(m_ScrollFive, winLineIndex[i, 4], Vector2.one);
                    }

                    yield return new WaitForSeconds(0.2f);
                    tempCol = _boxHideCol;
                    if (winLineIndex[i, 0] != -1)
                    {
                        SetChildBoxStastus(m_ScrollOne, winLineIndex[i, 0], tempCol);
                    }
                    if (winLineIndex[i, 1] != -1)
                    {
                        SetChildBoxStastus(m_ScrollTwo, winLineIndex[i, 1], tempCol);
                    }
                    if (winLineIndex[i, 2] != -1)
                    {
                        SetChildBoxStastus(m_ScrollThree, winLineIndex[i, 2], tempCol);
                    }
                    if (winLineIndex[i, 3] != -1)
                    {
                        SetChildBoxStastus(m_ScrollFour, winLineIndex[i, 3], tempCol);
                    }
                    if (winLineIndex[i, 4] != -1)
                    {
                        SetChildBoxStastus(m_ScrollFive, winLineIndex[i, 4], tempCol);
                    }

                    m_WinValueText[winLineIndex[i, 0]].gameObject.SetActive(false);
                }
            }
        }

        private void PlaySpecialWinSound(EnWinType enWinType)
        {
            // None and Flicker share the plain line sound; the sound callback receives needLoop
            // false through its default.
            enSound_FiveDragonNew playSound = enSound_FiveDragonNew.FIVEDRAGON_NONE;
            switch (enWinType)
            {
                case EnWinType.None:
                case EnWinType.Flicker:
                    playSound = enSound_FiveDragonNew.FIVEDRAGON_WIN_LINE;
                    break;
                case EnWinType.Frame:
                    playSound = enSound_FiveDragonNew.FIVEDRAGON_WIN_MEDIUM;
                    break;
                case EnWinType.Dragon:
                    playSound = enSound_FiveDragonNew.FIVEDRAGON_WIN_WILD_FREEGAME;
                    break;
                case EnWinType.Coin:
                    playSound = enSound_FiveDragonNew.FIVEDRAGON_SCATTER_HAVE;
                    break;
                default:
                    break;
            }

            if (onPlaySound != null)
            {
                onPlaySound(playSound);
            }
        }

        private void SetChildScaleStastus(ScrollRect targetSR, int childIndexInPayLine, Vector2 scale)
        {
            // childIndexInPayLine is a pay-line value counted from the bottom: value 0 maps to the
            // last child and 2 to the third from last. The scale is applied to that child's first
            // child.
            if (targetSR == null || childIndexInPayLine >= targetSR.content.childCount)
            {
                return;
            }
            int childPos = targetSR.content.childCount - childIndexInPayLine - 1;
            (targetSR.content.GetChild(childPos).GetChild(0)).localScale = scale;
        }

        private void SetChildBoxStastus(ScrollRect targetSR, int childIndexInPayLine, Color col)
        {
            // Uses the same bottom-up child mapping. The image is enabled before its colour is
            // set, so a hidden box shows again; _boxHideCol makes it transparent without disabling
            // it.
            if (targetSR == null || childIndexInPayLine >= targetSR.content.childCount)
            {
                return;
            }
            int childPos = targetSR.content.childCount - childIndexInPayLine - 1;
            Image tempImage = targetSR.content.GetChild(childPos).GetComponent<Image>();
            tempImage.enabled = true;
            tempImage.color = col;
        }

        private Tween ScrollFlickerTween(ScrollRect target, int index, int lightIndex, Color col, Dragons5Proto.PayLineData payLineData = null)
        {
            // Builds a shrink and a delayed regrow on one cell's first child. The shrink's start
            // writes the line value and draws the line, and the regrow's end clears both and
            // restores scale 1. The returned tween is not added to _curTweenerList.
            Tween result = null;
            int childIndex = Mathf.Clamp(target.content.childCount - index - 1, 0, target.content.childCount);
            result = target.content.GetChild(childIndex).GetChild(0).DOScale(0, _cubeFlickerTime).OnStart(delegate ()
            {
                if (payLineData != null && m_WinValueText != null && 0 <= index && index < m_WinValueText.Length)
                {
                    m_WinValueText[index].text = MoneyConvert.GetThousandsSeparator(payLineData.winScore);
                    ShowWinLine(payLineData, col);
                }
                Debug.Log(target.name + " Start now " + Time.time);
            }).OnComplete(delegate ()
            {
                target.content.GetChild(childIndex).GetChild(0).DOScale(1, _cubeFlickerTime).OnComplete(delegate ()
                {
                    m_WinValueText[index].text = string.Empty;
                    target.content.GetChild(childIndex).GetChild(0).localScale = Vector3.one;
                    ClearWinLine();
                    Debug.Log(target.name + " End now " + Time.time);
                }).SetDelay(_cubeFlickerTimeDelay);
            });

            return result;
        }

        private void ClearWinLine()
        {
            if (m_WinLineItem != null)
            {
                for (int i = 0; i < m_WinLineItem.Length; i++)
                {
                    m_WinLineItem[i].ClearAll();
                }
            }
        }

        internal void ShowWinLine(Dragons5Proto.PayLineData payLineData, Color col)
        {
            // Draws a pay line segment by segment from column 0, continuing only while cells match
            // the line symbol or the wild, and closes it with an end segment labelled with the
            // line number at the last matching column.
            try
            {
                if (m_WinLineItem != null)
                {
                    for (int i = 0; i < m_WinLineItem.Length; i++)
                    {
                        m_WinLineItem[i].ClearAll();
                    }
                }
                // Items are indexed column * 3 + pay-line value: line {0, 1, 2, 1, 0} uses items
                // 0, 4, 8, 10 and 12.
                int[] curLine = UIGame17NewConfig._PAY_LINE_30_[payLineData.iLineNum];
                bool isCanAni = true;
                m_WinLineItem[curLine[0]].SetWinLineItemShow(col, UIGame17WinLineItem.EnWinLineType.LongLine, UIGame17WinLineItem.EnWinLineStatus.LeftMid);

                UIGame17WinLineItem.EnWinLineStatus enStatus = UIGame17WinLineItem.EnWinLineStatus.None;
                UIGame17WinLineItem.EnWinLineType enSltType = UIGame17WinLineItem.EnWinLineType.None;
                UIGame17WinLineItem.EnWinLineType comType = UIGame17WinLineItem.EnWinLineType.None;
                for (int i = 1; i < curLine.Length; i++)
                {
                    int index = i * 3 + curLine[i];
                    int preIndex = (i - 1) * 3 + curLine[i - 1];
                    int subIndex = curLine[i] - curLine[i - 1];
                    // Values index rows through 2 - v, so they lie in 0 to 2 and subIndex runs
                    // from -2 to 2. The incoming status is then 1 to 5 and the outgoing status on
                    // the previous item 6 to 10; a step up by 1 gives 4 and 7.
                    enStatus = (UIGame17WinLineItem.EnWinLineStatus)(3 + subIndex);

                    bool isEquals = false;
                    if (isCanAni)
                    {
                        isEquals = _curWinSymbol[i, 2 - curLine[i]].Equals(payLineData.WinSymbol);
                        string dragonSymbol = _sWildStr;
                        if (_curWinSymbol[i, 2 - curLine[i]].Equals(dragonSymbol))
                        {
                            isEquals = true;
                        }
                        isCanAni = isEquals;
                    }
                    else
                    {
                        isEquals = false;
                    }

                    if (isEquals)
                    {
                        enSltType = UIGame17WinLineItem.EnWinLineType.LongLine;
                        m_WinLineItem[index].SetWinLineItemShow(col, enSltType, enStatus);

                        // The previous item keeps its line type but takes the outgoing direction,
                        // and its short segment is hidden because a long line now follows.
                        comType = m_WinLineItem[preIndex].GetCurWinLineType();
                        m_WinLineItem[preIndex].SetWinLineItemShow(col, comType, (UIGame17WinLineItem.EnWinLineStatus)(8 - subIndex));
                        m_WinLineItem[preIndex].HideSortLineWinNextIsLongLine();
                    }
                    else
                    {
                        // At the first mismatch, the previous column's item becomes the line's end
                        // and drawing stops; enSltType is still None if column 1 already failed.
                        m_WinLineItem[preIndex].SetWinLineItemShow(col, enSltType, UIGame17WinLineItem.EnWinLineStatus.RightMid, payLineData.iLineNum);
                        return;
                    }
                }
                // All five matched: 12 + curLine[4] is the last column's item, which becomes the
                // end.
                m_WinLineItem[curLine[4] + 12].SetWinLineItemShow(col, enSltType, UIGame17WinLineItem.EnWinLineStatus.RightMid, payLineData.iLineNum);
            }
            catch (Exception er)
            {
                Debug.Log("Show win line error !!" + er.Message);
            }
        }

        private void RestSceneStatus()
        {
            // Resets each reel's visible three cells: boxes transparent, symbol scale 1, hidden
            // icons shown again, and the strip back at position 0 with no offset. Each reel needs
            // at least three items.
            if (m_WinValueText != null)
            {
                for (int i = 0; i < m_WinValueText.Length; i++)
                {
                    m_WinValueText[i].text = string.Empty;
                }
            }

            if (m_ScrollOne != null)
            {
                SetChildBoxStastus(m_ScrollOne, 0, _boxHideCol);
                SetChildBoxStastus(m_ScrollOne, 1, _boxHideCol);
                SetChildBoxStastus(m_ScrollOne, 2, _boxHideCol);

                m_ScrollOne.content.GetChild(m_ScrollOne.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollOne.content.GetChild(m_ScrollOne.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollOne.content.GetChild(m_ScrollOne.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17NewScrollWhirlItem[] cubeChild = m_ScrollOne.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>();
                if (cubeChild != null)
                {
                    // Undoes HideImageSprite from MaskLocalSpecialIcon, which hides a static icon
                    // while its frame animation plays.
                    cubeChild[cubeChild.Length - 1].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 2].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 3].ReShowImageSprite();
                }
                m_ScrollOne.verticalNormalizedPosition = 0f;
                m_ScrollOne.content.anchoredPosition = Vector2.zero;
            }
            if (m_ScrollTwo != null)
            {
                SetChildBoxStastus(m_ScrollTwo, 0, _boxHideCol);
                SetChildBoxStastus(m_ScrollTwo, 1, _boxHideCol);
                SetChildBoxStastus(m_ScrollTwo, 2, _boxHideCol);

                m_ScrollTwo.content.GetChild(m_ScrollTwo.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollTwo.content.GetChild(m_ScrollTwo.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollTwo.content.GetChild(m_ScrollTwo.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17NewScrollWhirlItem[] cubeChild = m_ScrollTwo.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>();
                if (cubeChild != null)
                {
                    cubeChild[cubeChild.Length - 1].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 2].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 3].ReShowImageSprite();
                }
                m_ScrollTwo.verticalNormalizedPosition = 0f;
                m_ScrollTwo.content.anchoredPosition = Vector2.zero;
            }
            if (m_ScrollThree != null)
            {
                SetChildBoxStastus(m_ScrollThree, 0, _boxHideCol);
                SetChildBoxStastus(m_ScrollThree, 1, _boxHideCol);
                SetChildBoxStastus(m_ScrollThree, 2, _boxHideCol);

                m_ScrollThree.content.GetChild(m_ScrollThree.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollThree.content.GetChild(m_ScrollThree.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollThree.content.GetChild(m_ScrollThree.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17NewScrollWhirlItem[] cubeChild = m_ScrollThree.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>();
                if (cubeChild != null)
                {
                    cubeChild[cubeChild.Length - 1].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 2].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 3].ReShowImageSprite();
                }
                m_ScrollThree.verticalNormalizedPosition = 0f;
                m_ScrollThree.content.anchoredPosition = Vector2.zero;
            }
            if (m_ScrollFour != null)
            {
                SetChildBoxStastus(m_ScrollFour, 0, _boxHideCol);
                SetChildBoxStastus(m_ScrollFour, 1, _boxHideCol);
                SetChildBoxStastus(m_ScrollFour, 2, _boxHideCol);

                m_ScrollFour.content.GetChild(m_ScrollFour.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollFour.content.GetChild(m_ScrollFour.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollFour.content.GetChild(m_ScrollFour.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17NewScrollWhirlItem[] cubeChild = m_ScrollFour.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>();
                if (cubeChild != null)
                {
                    cubeChild[cubeChild.Length - 1].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 2].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 3].ReShowImageSprite();
                }
                m_ScrollFour.verticalNormalizedPosition = 0f;
                m_ScrollFour.content.anchoredPosition = Vector2.zero;
            }
            if (m_ScrollFive != null)
            {
                SetChildBoxStastus(m_ScrollFive, 0, _boxHideCol);
                SetChildBoxStastus(m_ScrollFive, 1, _boxHideCol);
                SetChildBoxStastus(m_ScrollFive, 2, _boxHideCol);

                m_ScrollFive.content.GetChild(m_ScrollFive.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollFive.content.GetChild(m_ScrollFive.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollFive.content.GetChild(m_ScrollFive.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17NewScrollWhirlItem[] cubeChild = m_ScrollFive.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>();
                if (cubeChild != null)
                {
                    cubeChild[cubeChild.Length - 1].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 2].ReShowImageSprite();
                    cubeChild[cubeChild.Length - 3].ReShowImageSprite();
                }
                m_ScrollFive.verticalNormalizedPosition = 0f;
                m_ScrollFive.content.anchoredPosition = Vector2.zero;
            }
            if (m_WinLineItem != null)
            {
                for (int i = 0; i < m_WinLineItem.Length; i++)
                {
                    m_WinLineItem[i].ClearAll();
                }
            }
        }

        private void DoSomethingsEndOfWin()
        {
            if (m_SkipButton)
            {
                m_SkipButton.gameObject.SetActive(false);
            }
            // Ends the round: status None is announced before the win event, so win listeners
            // already see the reels idle.
            _enCurWhirlStatus = EnWhirlStatus.None;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(_enCurWhirlStatus);
            }
            if (onScrollWinEvent != null)
            {
                onScrollWinEvent(_lCurTotalWin, _lCurTotalWin);
            }
        }

        private EnWinType AtferScrollWinPlaySpecialAniAndReturnRedBagHave(int i, int j)
        {
            EnWinType enWinTyp = EnWinType.None;
            if (onPlayScrollAniEvent == null)
            {
                // Returns None without playing anything when no animation handler is set.
                return enWinTyp;
            }
            // The cell number is column * 3 + row, so column 2, row 1 is 7; _coinWinIndex uses the
            // same numbering.
            int index = 3 * i + j;
            if (_curWinSymbol[i, j] == _sPhoenix)
            {
                if (onPlayScrollAniEvent(index, UIGame17NewFrameAnimation.enFrameAni.Bird))
                {
                    MaskLocalSpecialIcon(i, j);
                    enWinTyp = EnWinType.Frame;
                }
            }
            else if (_curWinSymbol[i, j] == _sFish)
            {
                if (onPlayScrollAniEvent(index, UIGame17NewFrameAnimation.enFrameAni.Fish))
                {
                    MaskLocalSpecialIcon(i, j);
                    enWinTyp = EnWinType.Frame;
                }
            }
            else if (_curWinSymbol[i, j] == _sKirin)
            {
                if (onPlayScrollAniEvent(index, UIGame17NewFrameAnimation.enFrameAni.Lion))
                {
                    MaskLocalSpecialIcon(i, j);
                    enWinTyp = EnWinType.Frame;
                }
            }
            else if (_curWinSymbol[i, j] == _sRedEnvelope)
            {
                if (onPlayScrollAniEvent(index, UIGame17NewFrameAnimation.enFrameAni.RedBag))
                {
                    MaskLocalSpecialIcon(i, j);
                }
                // A red envelope counts as Flicker whether or not its animation started, unlike
                // the other symbols.
                enWinTyp = EnWinType.Flicker;
            }
            else if (_curWinSymbol[i, j] == _sTurtle)
            {
                if (onPlayScrollAniEvent(index, UIGame17NewFrameAnimation.enFrameAni.Tortoise))
                {
                    MaskLocalSpecialIcon(i, j);
                    enWinTyp = EnWinType.Frame;
                }
            }
            else if (_curWinSymbol[i, j] == _sScatter)
            {
                if (onPlayScrollAniEvent(index, UIGame17NewFrameAnimation.enFrameAni.Coin))
                {
                    MaskLocalSpecialIcon(i, j);
                    // Only scatters in the middle three columns raise the recharge event.
                    if (0 < i && i < 4)
                    { 
                        if (onPlayRechargedEvent != null)
                        {
                            onPlayRechargedEvent(i, j);
                        }
                    }
                    enWinTyp = EnWinType.Coin;

                    int seq = i * 3 + j;
                    if (!_coinWinIndex.Contains(seq))
                    {
                        _coinWinIndex.Add(seq);
                    }
                }
            }
            else if (_curWinSymbol[i, j] == _sWildStr)
            {
                if (onPlayScrollAniEvent(index, UIGame17NewFrameAnimation.enFrameAni.Dragon))
                {
                    MaskLocalSpecialIcon(i, j);
                    // A wild ranks Dragon only in the free game; in other states it stays None and
                    // adds no sound of its own.
                    if (UIGame17NewRoot.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
                    {
                        enWinTyp = EnWinType.Dragon;
                    }
                    else
                    {
                        enWinTyp = EnWinType.None;
                    }
                }
            }
            return enWinTyp;
        }

        private void MaskLocalSpecialIcon(int x, int y)
        {
            try
            {
                // Hides the row-y icon in column x so the frame animation shows instead; a column
                // outside 0 to 4 leaves tempSR null, and the resulting exception is logged.
                ScrollRect tempSR = null;
                switch (x)
                {
                    case 0:
                        tempSR = m_ScrollOne;
                        break;
                    case 1:
                        tempSR = m_ScrollTwo;
                        break;
                    case 2:
                        tempSR = m_ScrollThree;
                        break;
                    case 3:
                        tempSR = m_ScrollFour;
                        break;
                    case 4:
                        tempSR = m_ScrollFive;
                        break;
                    default:
                        break;
                }
                UIGame17NewScrollWhirlItem[] scrollSignChild = tempSR.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>();
                scrollSignChild[scrollSignChild.Length - 3 + y].HideImageSprite();
            }
            catch (Exception er)
            {
                Debug.Log("Hide spcial count error!!!!!!!" + er.Message);
            }
        }

        private void HandleSkipAniButtonClick()
        {
            // Everything stops and resets before the skip view, so no reel tween or settlement
            // coroutine can finish later and overwrite it.
            StopBothAniAndRestSceneStatus();
            bool[,] nines = new bool[5, 3] { { false, false, false }, { false, false, false }, { false, false, false }, { false, false, false }, { false, false, false } };
            // The multiplier event fires once per qualifying line on each of _cubeFlickerTimes
            // passes, three times per line with the default.
            for (int i = 0; i < _cubeFlickerTimes; i++)
            {
                for (int j = 0; j < _curWinPayLineInfo.Length && 0 < _curWinPayLineInfo[j].iLineNum && _curWinPayLineInfo[j].iLineNum < UIGame17NewConfig._PAY_LINE_30_.Length && j < UIGame17NewConfig._PAY_LINE_MAX_SHOW_; j++)
                {
                    int[] lineIndex = UIGame17NewConfig._PAY_LINE_30_[_curWinPayLineInfo[j].iLineNum];
                    for (int k = 0; k < lineIndex.Length; k++)
                    {
                        nines[k, 2 - lineIndex[k]] = true;
                    }
                    if (_curWinPayLineInfo[j].WildCnt > 0 && _curWinPayLineInfo[j].SelectMultiplier > 1)
                    {
                        if (onPlayLianhuaEvent != null)
                        {
                            onPlayLianhuaEvent(true);
                        }
                    }
                }
            }

            // Starts the endless line cycle in _doForWinCor, then ends the round immediately.
            _doForWinCor = StartCoroutine(IEPlayWinLine());

            DoSomethingsEndOfWin();
            if (m_SkipButton)
            {
                m_SkipButton.gameObject.SetActive(false);
            }
        }

        private void CreateFakeReel()
        {
            // Pool counts are reloaded first because building each reel consumes them;
            // RestSceneStatus then clears the previous round's cell states.
            LoadSymbolPool();
            CreateFakeReel(m_ScrollOne, enDragon_ReelProbabilityNew.KEY_REEL1);
            CreateFakeReel(m_ScrollTwo, enDragon_ReelProbabilityNew.KEY_REEL2);
            CreateFakeReel(m_ScrollThree, enDragon_ReelProbabilityNew.KEY_REEL3);
            CreateFakeReel(m_ScrollFour, enDragon_ReelProbabilityNew.KEY_REEL4);
            CreateFakeReel(m_ScrollFive, enDragon_ReelProbabilityNew.KEY_REEL5);
            RestSceneStatus();
        }

        private void CreateFakeReel(ScrollRect targetRect, enDragon_ReelProbabilityNew enReel)
        {
            // Builds one reel's filler strip from its probability row; the strip is left unchanged
            // when the row is missing.
            FenbeNex.Dragon_ReelProbabilityNewItem deFalut = LMMonoSingleton<LocManager>.GetInstance().GetGameLocmanager<Game17NewLocManager>().GetReelProbability(enReel);
            if (deFalut != null)
            {
                UIGame17NewScrollWhirlItem[] signChild = targetRect.content.GetComponentsInChildren<UIGame17NewScrollWhirlItem>(true);
                if (signChild == null)
                {
                    Debug.LogError("get reel child error !!!!!!!!! " + targetRect.name);
                    return;
                }

                int makeReelCount = -1;
                // Draws 0 to 99 against cumulative thresholds: probabilities 0.3, 0.5 and 0.2 give
                // thresholds 30, 80 and 100, so a roll of 45 picks mFakeSymbol1. A roll above the
                // last threshold is redrawn.
                while (makeReelCount == -1)
                {
                    int ranlotPro = _rdmNum.Next(0, 100);
                    float addPro0 = deFalut.mProbability0 * 100;
                    float addPro1 = (deFalut.mProbability0 + deFalut.mProbability1) * 100;
                    float addPro2 = (deFalut.mProbability0 + deFalut.mProbability1 + deFalut.mProbability2) * 100;
                    if (0 <= ranlotPro && ranlotPro < addPro0)
                    {
                        makeReelCount = (int)deFalut.mFakeSymbol0;
                    }
                    else if (addPro0 <= ranlotPro && ranlotPro < addPro1)
                    {
                        makeReelCount = (int)deFalut.mFakeSymbol1;
                    }
                    else if (addPro1 <= ranlotPro && ranlotPro < addPro2)
                    {
                        makeReelCount = (int)deFalut.mFakeSymbol2;
                    }
                    else
                    {
                        makeReelCount = -1;
                    }
                }

                // Six extra items cover the first three and last three, which hold the result and
                // the resting symbols; a filler count of 10 gives 16 items.
                makeReelCount += 6;
                if (makeReelCount > signChild.Length)
                {
                    // Missing items are cloned from the first item under the same parent, and the
                    // clones are appended to the array so it reaches the needed length.
                    UIGame17NewScrollWhirlItem[] exChild = new UIGame17NewScrollWhirlItem[makeReelCount];
                    signChild.CopyTo(exChild, 0);
                    for (int i = signChild.Length; i < makeReelCount; i++)
                    {
                        //实例化
                        GameObject goItem = exChild[0].gameObject;
                        GameObject insItem = UnityEngine.Object.Instantiate(goItem, goItem.transform.parent);
                        insItem.transform.localScale = Vector3.one;
                        insItem.transform.rotation = Quaternion.Euler(Vector3.zero);
                        insItem.transform.SetSiblingIndex(4 + 0);  // 4 为固定的最上面3个滚动内容的最后一个下标
                        exChild[i] = insItem.GetComponent<UIGame17NewScrollWhirlItem>();
                    }

                    signChild = exChild.Clone() as UIGame17NewScrollWhirlItem[];
                }
                // With the last three set aside, filler runs over indices 3 to makeReelCount - 1,
                // i.e. 3 to 12 for 16 items.
                makeReelCount -= 3;

                //从第3个下标为控制图标随机数
                for (int i = 3; i < makeReelCount; i++)
                {
                    signChild[i].gameObject.SetActive(true);

                    string randomName = string.Empty;

                    int randomNum = -1;
                    int offen = 0;

                    // Repeats until the draw finds a symbol that has budget left on this reel in
                    // the current game state and whose sprite differs from the previous item's;
                    // randomName starts empty, so at least one draw happens.
                    while (signChild[i].sprite == signChild[i - 1].sprite || string.IsNullOrEmpty(randomName))
                    {
                        randomNum = -1;
                        // A symbol without a pool entry, or any game state other than base or free
                        // game, counts as having no budget and is redrawn.
                        while (randomNum <= 0)
                        {
                            int addPro0 = _rdmNum.Next(0, LMMonoSingleton<LocManager>.GetInstance().GetGameLocmanager<Game17NewLocManager>().GetSymbolCount());
                            randomName = _symbolSortName[addPro0];
                            if (_symbolPoolDataDic.ContainsKey(randomName))
                            {
                                if (UIGame17NewRoot.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame)
                                {
                                    randomNum = _symbolPoolDataDic[randomName].mainReelPool[(int)enReel];
                                }
                                else if (UIGame17NewRoot.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
                                {
                                    randomNum = _symbolPoolDataDic[randomName].freeReelPool[(int)enReel];
                                }
                                else
                                {
                                    randomNum = -1;
                                }
                            }
                            else
                            {
                                randomNum = -1;
                            }
                        }

                        signChild[i].sprite = GetCurSpriteBySymbol(randomName);
                        offen = 1;
                        if (signChild[i].sprite == null)
                        {
                            Debug.Log(GameConfig.GetColorContent(LMColor.PINK_COLOR, "Will show symbol is " + randomName));
                        }
                    }

                    // A single roll decides runs. Below mThreeSameSymbol, with at least two items
                    // left after this one and a budget of at least 3, the next two items copy this
                    // sprite. Otherwise, below mTwoSameSymbol with a budget of at least 2, the
                    // next item copies it.
                    int lottoryThreeSame = _rdmNum.Next(0, 100);
                    if ((makeReelCount - i) >= 3 && lottoryThreeSame < deFalut.mThreeSameSymbol * 100 && randomNum >= 3)
                    {
                        signChild[i + 1].sprite = signChild[i].sprite;
                        signChild[i + 2].sprite = signChild[i].sprite;

                        // Skips the copied items so they keep their sprite; the loop's own
                        // increment moves past them.
                        i += 2;

                        offen = 3;
                    }
                    else if ((makeReelCount - i) >= 2 && lottoryThreeSame < deFalut.mTwoSameSymbol * 100 && randomNum >= 2)
                    {
                        signChild[i + 1].sprite = signChild[i].sprite;

                        ++i;

                        offen = 2;
                    }
                    else
                    { 
                   // nothing
                    }

                    // The budget drops by the number of items just filled: 1, 2 or 3.
                    if (_symbolPoolDataDic.ContainsKey(randomName))
                    {
                        if (UIGame17NewRoot.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame)
                        {
                            _symbolPoolDataDic[randomName].mainReelPool[(int)enReel] = _symbolPoolDataDic[randomName].mainReelPool[(int)enReel] - offen;
                        }
                        else if (UIGame17NewRoot.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
                        {
                            _symbolPoolDataDic[randomName].freeReelPool[(int)enReel] = _symbolPoolDataDic[randomName].freeReelPool[(int)enReel] - offen; ;
                        }
                    }
                }

                // Items between the filler and the last three are hidden, so the active strip
                // length matches this spin's filler count.
                for (int i = makeReelCount; i < signChild.Length - 3; i++)
                {
                    signChild[i].gameObject.SetActive(false);
                }
            }
        }

        internal string GetSymbolNameBySymbol(string symbol)
        {
            string result = string.Empty;

            // Returns the display name from the symbol table, or an empty string for an unknown
            // key.
            if (_symbolToIconDataDic.ContainsKey(symbol))
            {
                result = _symbolToIconDataDic[symbol].symbolName;
            }

            return result;
        }

        private Sprite GetCurSpriteBySymbol(string willShowSymbol)
        {
            // A null or empty key returns null without any lookup.
            if (string.IsNullOrEmpty(willShowSymbol))
            {
                return null;
            }
            string sptName = string.Empty;
            if (_symbolToIconDataDic.ContainsKey(willShowSymbol))
            {
                // Base game and init use the default sprite. The free game uses the variant of the
                // chosen dragon, matched against _WILD_NAME_ in order, and the turnover state uses
                // the jackpot sprite; any other state only logs an error.
                switch (UIGame17NewRoot.Instance.CurGameStatus)
                {
                    case Dragons5Proto.enGameState.enGameState_Init:
                    case Dragons5Proto.enGameState.enGameState_In_CommonGame:
                        sptName = _symbolToIconDataDic[willShowSymbol].defaultIcon;
                        break;
                    case Dragons5Proto.enGameState.enGameState_In_SmallGame:
                        if (UIGame17NewRoot.Instance.ChoiceDragonName.Equals(UIGame17NewConfig._WILD_NAME_[0]))
                        {
                            sptName = _symbolToIconDataDic[willShowSymbol].whiteDGIcon;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.Equals(UIGame17NewConfig._WILD_NAME_[1]))
                        {
                            sptName = _symbolToIconDataDic[willShowSymbol].redDragIcon;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.Equals(UIGame17NewConfig._WILD_NAME_[2]))
                        {
                            sptName = _symbolToIconDataDic[willShowSymbol].blackDGIcon;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.Equals(UIGame17NewConfig._WILD_NAME_[3]))
                        {
                            sptName = _symbolToIconDataDic[willShowSymbol].blueDraIcon;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.Equals(UIGame17NewConfig._WILD_NAME_[4]))
                        {
                            sptName = _symbolToIconDataDic[willShowSymbol].yellowDIcon;
                        }
                        else
                        {
                            Debug.LogError("load dragon symbol icon error !!!!");
                        }
                        break;
                    case Dragons5Proto.enGameState.enGameState_In_TURNOVER_DRAGON:
                        sptName = _symbolToIconDataDic[willShowSymbol].jackpotIcon;
                        break;
                    default:
                        Debug.LogError("error to load get symbol icon at unuseful scene !!!!");
                        break;
                }

            }

            // If no sprite name was chosen or the name is not registered, the result is null, and
            // both the name and the key are logged.
            if (_scrollIconDic.ContainsKey(sptName))
            {
                return _scrollIconDic[sptName];
            }
            else
            {
                Debug.Log("sptname " + sptName + " is null!!!!!!!!!" + willShowSymbol);
                return null;
            }
        }

        private void LoadSymbolPool()
        {
            // Cleared and rebuilt every spin, so counts consumed by the previous spin are
            // restored; a duplicate mSymbol makes Add throw.
            _symbolPoolDataDic.Clear();
            FenbeNex.Dragon_SymbolPoolNewItem[] allSymbol = LMMonoSingleton<LocManager>.GetInstance().GetGameLocmanager<Game17NewLocManager>().GetBothPool();
            if (allSymbol != null)
            {

                for (int i = 0; i < allSymbol.Length; i++)
                {
                    SymbolPoolData tempSPS = new SymbolPoolData();
                    // Both arrays hold five per-reel counts in reel order.
                    tempSPS.mainReelPool = new int[5];
                    tempSPS.mainReelPool[0] = allSymbol[i].mMainReel1;
                    tempSPS.mainReelPool[1] = allSymbol[i].mMainReel2;
                    tempSPS.mainReelPool[2] = allSymbol[i].mMainReel3;
                    tempSPS.mainReelPool[3] = allSymbol[i].mMainReel4;
                    tempSPS.mainReelPool[4] = allSymbol[i].mMainReel5;
                    tempSPS.freeReelPool = new int[5];
                    tempSPS.freeReelPool[0] = allSymbol[i].mFreeReel1;
                    tempSPS.freeReelPool[1] = allSymbol[i].mFreeReel2;
                    tempSPS.freeReelPool[2] = allSymbol[i].mFreeReel3;
                    tempSPS.freeReelPool[3] = allSymbol[i].mFreeReel4;
                    tempSPS.freeReelPool[4] = allSymbol[i].mFreeReel5;
                    _symbolPoolDataDic.Add(allSymbol[i].mSymbol, tempSPS);
                }
            }
            else
            {
                Debug.LogError("Get symbol pool error !!!!!");
            }
        }

        private long GetWinScore(Dragons5Proto.PayLineData data)
        {
            // The shown value is winScore × SelectMultiplier × BetCount × RoomType, e.g. 2 × 3 ×
            // 10 × 1 = 60, converted to long.
            return System.Convert.ToInt64(data.winScore * data.SelectMultiplier * UIGame17NewRoot.Instance.BetCount * UIGame17NewRoot.Instance.RoomType);
        }
        #endregion
    }
}
