/*
 * Spins five slot reels held in ScrollRects and presents their result. StartWhirl builds a random
 * filler strip per reel, then runs a staggered DOTween wind-up, roll and landing on each; when
 * reel one ends its roll, ResetScrollForWin copies the result grid into every reel's resting
 * cells, and reel five's landing starts settlement, which flashes and draws the winning pay lines.
 * So SetWinSpriteBySymbolDefault must run before reel one stops, and SetPayLineData before
 * settlement. Grids are [reel, row] with row 0 on top, while pay-line values count rows from the
 * bottom. Every live tween is tracked so StopBothAni can kill the whole timeline.
 */
using DG.Tweening;
using FenbeNex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// MyStart must run before any spin, because it builds the random source, the icon maps and the
    /// symbol order that the other methods read. OnEnable may reset the reels before that, since
    /// RestSceneStatus only touches serialized references. The status moves Scrolling, ScrollEnd,
    /// Settlement, None, and listeners hear every step except ScrollEnd.
    /// </summary>
    internal sealed class UIGame17ScrollWhirlScp : MonoBehaviour
    {
        /// <summary>
        /// needLoop is true only for the whirl-start sound, which reel one and StopBothAni later
        /// stop by name.
        /// </summary>
        internal delegate void OnPlaySound(enSound_FiveDragon soundName, bool needLoop = false);

        /// <summary>
        /// Asked to play a frame animation on cell 3 * reel + row, with row 0 on top. Returning
        /// true makes the caller hide the static icon under it with MaskLocalSpecialIcon.
        /// </summary>
        internal delegate bool OnPlayScrollAni(int index, UIGame17FrameAnimation.enFrameAni frameAni);

        /// <summary>
        /// Raised with a reel and a row when a scatter's animation plays on one of the middle three
        /// reels.
        /// </summary>
        internal delegate void OnRecharged(int x, int y);

        /// <summary>
        /// Receives every red-envelope cell on the two outer reels as {reel, row} pairs. The array
        /// can be empty.
        /// </summary>
        internal delegate void OnRedBagFly(int[][] pst);

        internal delegate void OnScrollStatusChange(EnWhirlStatus enWhirlStatus);

        /// <summary>
        /// DoSomethingsEndOfWin raises this once per settlement and passes the total from
        /// SetPayLineData as both arguments.
        /// </summary>
        internal delegate void OnScrollWin(long totalWin, long curWin);

        /// <summary>
        /// ScrollToPosition has the same value 0 as None, so no comparison or switch can tell the
        /// two apart.
        /// </summary>
        internal enum EnWhirlStatus
        {
            None = 0,
            Scrolling = 1,
            ScrollEnd = 2,
            Settlement = 3,
            ScrollToPosition = None
        }

        /// <summary>
        /// Ordered by priority. DoSomethingForWin2 keeps the highest numeric value seen in a spin,
        /// so Dragon outranks Coin and Coin outranks Frame. Reordering the members changes which
        /// win sound plays.
        /// </summary>
        private enum EnWinType
        {
            None = 0,
            Flicker = 1,
            Frame = 2,
            Coin = 3,
            Dragon = 4
        }

        /// <summary>
        /// Remaining filler counts for one symbol, one entry per reel index 0 to 4, kept apart for
        /// the common game and the small game. The arrays are references, so a decrement made
        /// through a struct copy taken from the dictionary still changes the stored counts.
        /// </summary>
        private struct SymbolPoolData
        {
            internal int[] mainReelPool;

            internal int[] freeReelPool;
        }

        /// <summary>
        /// Sprite names for one symbol, read from columns 1 to 7 of its row, plus the display name
        /// from column 8. GetCurSpriteBySymbol picks one of the icon fields according to the game
        /// state.
        /// </summary>
        private struct SymbolToIconData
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

        internal OnScrollStatusChange onScrollStatusChangeEvent;

        internal OnScrollWin onScrollWinEvent;

        internal OnRedBagFly onRedBagFlyEvent;

        internal OnRecharged onPlayRechargedEvent;

        internal OnPlayScrollAni onPlayScrollAniEvent;

        internal OnPlaySound onPlaySound;

        /// <summary>
        /// Raised with false when a spin with red envelopes or with multiplied wild lines settles,
        /// and with true from the skip handler.
        /// </summary>
        internal System.Action<bool> onPlayLianhuaEvent;

        /// <summary>
        /// Raised after the win cells have finished flashing and before the scene is reset.
        /// </summary>
        internal System.Action onStopFrameAniEvent;

        internal System.Action onScatterWinEvent;

        /// <summary>
        /// Receives a line's SelectMultiplier and the character 'x' while that line is drawn.
        /// </summary>
        internal System.Action<int, char> onSetLianhuaValueEvent;

        [SerializeField]
        private Sprite m_CubeDefaultBgIcon;

        [SerializeField]
        private Sprite m_CubeIconBgIcon;

        /// <summary>
        /// Holds every sprite a cell can show. MyStart indexes these by sprite name, and the icon
        /// columns of SymbolToIconData must match those names.
        /// </summary>
        [SerializeField]
        private Sprite[] m_BothScrollIcon;

        /// <summary>
        /// The reels for grid indices 0 to 4, in the order one to five. Each content needs at least
        /// three UIGame17ScrollWhirlItem children, and the last three are the resting cells that
        /// show when a reel stops.
        /// </summary>
        [SerializeField]
        private ScrollRect m_ScrollOne;

        [SerializeField]
        private ScrollRect m_ScrollTwo;

        [SerializeField]
        private ScrollRect m_ScrollThree;

        [SerializeField]
        private ScrollRect m_ScrollFour;

        [SerializeField]
        private ScrollRect m_ScrollFive;

        /// <summary>
        /// Win amount labels; MyStart needs at least three. IEPlayWinLine picks a label by the
        /// first-reel row value of the line it is showing.
        /// </summary>
        [SerializeField]
        private Text[] m_WinValueText;

        [SerializeField]
        private Button m_SkipButton;

        /// <summary>
        /// Line segments indexed as reel * 3 + row value, with the row counted from the bottom.
        /// ShowWinLine reaches index 14, so it needs at least fifteen of them.
        /// </summary>
        [SerializeField]
        private UIGame17WinLineItem[] m_WinLineItem;

        private EnWhirlStatus _enCurWhirlStatus;

        /// <summary>
        /// Maps a symbol code to its icon names. MyStart fills it once.
        /// </summary>
        private Dictionary<string, SymbolToIconData> _symbolToIconDataDic;

        /// <summary>
        /// Maps a sprite name to its sprite, built from m_BothScrollIcon.
        /// </summary>
        private Dictionary<string, Sprite> _scrollIconDic;

        /// <summary>
        /// LoadSymbolPool rebuilds this from configuration at the start of every spin, and
        /// CreateFakeReel then spends the counts.
        /// </summary>
        private Dictionary<string, SymbolPoolData> _symbolPoolDataDic;

        /// <summary>
        /// Symbol codes that give the random starting icons and serve as the draw table for filler
        /// symbols.
        /// </summary>
        private string[] _symbolSortName;

        /// <summary>
        /// MyStart seeds this from the first four bytes of a new GUID.
        /// </summary>
        private System.Random _rdmNum;

        /// <summary>
        /// The result grid [reel, row], row 0 on top. SetWinSpriteBySymbolDefault sets it, and it
        /// is read when reel one stops and at settlement.
        /// </summary>
        private string[,] _curWinSymbol;

        /// <summary>
        /// The winning lines of the spin. A null or empty array skips the win presentation.
        /// </summary>
        private Dragons5Proto.PayLineData[] _curWinPayLineInfo;

        private long _lCurTotalWin;

        private bool _bIsHaveRedBag;

        /// <summary>
        /// The reel and row of the chosen coin cell; -1, -1 means none was found. Each finder
        /// method replaces it with a new array, so an array returned earlier keeps its old values.
        /// </summary>
        private int[] _coinHavePS = new int[2]
        {
            -1,
            -1
        };

        /// <summary>
        /// Start and end normalized positions of the wind-up phase, which lasts timeRaise.
        /// </summary>
        public float raise0;

        public float raise1;

        /// <summary>
        /// One roll pass tweens the position from roll0 to roll1. quanshu passes fill timeRoll plus
        /// the reel's stagger.
        /// </summary>
        public float roll0;

        public float timeRaise;

        /// <summary>
        /// Update overwrites v1 to v5 each frame with the normalized positions of reels one to
        /// five.
        /// </summary>
        public float v1;

        public float v2;

        public float v3;

        public float v4;

        public float v5;

        public float roll1 = 1f;

        public float down0 = 1f;

        public float down1 = 1.1f;

        /// <summary>
        /// How far the content moves in the landing dip before it rebounds to its start height.
        /// </summary>
        public float downAxisY = -120f;

        public float timeRoll = 2.5f;

        /// <summary>
        /// Nominal length of the landing dip; timeRebound is the length of the return.
        /// </summary>
        public float timeDown = 0.18f;

        public float timeRebound = 0.32f;

        /// <summary>
        /// Stagger between reels. Reel n gets n * timeClip added to its roll, so with 0.5 the reels
        /// stop 0.5 apart.
        /// </summary>
        public float timeClip = 0.5f;

        /// <summary>
        /// The number of passes a full roll is split into. With timeRoll 2.5 and no stagger, each
        /// pass takes 2.5 / 3 ≈ 0.83.
        /// </summary>
        public int quanshu = 3;

        /// <summary>
        /// The remaining time given to a reel that has not yet reached its own start. It is also
        /// part of the catch-up bound in StartWhirl.
        /// </summary>
        public float _eachWhirlTime = 6f;

        /// <summary>
        /// Caps the remaining time of a reel that is already past its start. Five of these are
        /// added to the StartWhirl bound, giving 6 + 5 * 0.4 = 8 with the defaults.
        /// </summary>
        public float _eachDelayTime = 0.4f;

        /// <summary>
        /// Only ScrollFlickerTween reads this; it is the length of each shrink and grow.
        /// </summary>
        private float _cubeFlickerTime = 0.02f;

        /// <summary>
        /// The pause after hiding a line's icons, and again after showing them.
        /// </summary>
        private float _cubeFlickerTimeDelay = 0.16f;

        /// <summary>
        /// How many times DoSomethingForWin2 cycles through all winning lines.
        /// HandleSkipAniButtonClick repeats its loop the same number of times.
        /// </summary>
        private int _cubeFlickerTimes = 3;

        /// <summary>
        /// Every tween that is running is added here and removes itself when it completes, so
        /// StopBothAni can kill whatever is still live.
        /// </summary>
        private List<Tweener> _curTweenerList;

        private string _coinSymbolStr = string.Empty;

        private int _coinSymbolCount;

        /// <summary>
        /// The coroutine handles are kept so StopBothAni can stop them.
        /// </summary>
        private Coroutine _doForWinCor;

        private Coroutine _doForLineCor;

        internal EnWhirlStatus CurWhirlStatus => _enCurWhirlStatus;

        /// <summary>
        /// Returns the array last set by one of the two coin finders, or the initial -1, -1.
        /// </summary>
        internal int[] CoinHavePS => _coinHavePS;

        /// <summary>
        /// Builds the random source, the icon maps and the symbol order, then shows a random icon
        /// in each resting cell. It must run before StartWhirl and before any settlement.
        /// </summary>
        internal void MyStart()
        {
            // Once this reference is cleared, every later m_SkipButton check in this class is
            // false. The button stays hidden, and the listener setup further down is passed over.
            if (m_SkipButton != null)
            {
                m_SkipButton.gameObject.SetActive(value: false);
                m_SkipButton = null;
            }
            _enCurWhirlStatus = EnWhirlStatus.None;
            int seed = BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0);
            _rdmNum = new System.Random(seed);
            _symbolSortName = LMMonoSingleton<LocManager>.GetInstance().GetDraonBothIcon();
            _symbolToIconDataDic = new Dictionary<string, SymbolToIconData>();
            _symbolPoolDataDic = new Dictionary<string, SymbolPoolData>();
            _scrollIconDic = new Dictionary<string, Sprite>();
            _curTweenerList = new List<Tweener>();
            var firstSymbol = enDragon_Symbol.KEY_Phoenix;
            var symbolCount = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbolCount();
            // Symbol enum values are taken as consecutive from KEY_Phoenix, so symbol i is
            // firstSymbol + i. Each row holds the symbol code in column 0, icon names in columns 1
            // to 7 and the display name in column 8. A short row or a duplicate code is logged
            // with its index and skipped, and the other symbols still load.
            for (int i = 0; i < symbolCount; i++)
            {
                try
                {
                    SymbolToIconData symbolToIconData = default(SymbolToIconData);
                    var symbolRow = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(firstSymbol + i);
                    symbolToIconData.defaultIcon = symbolRow[1];
                    symbolToIconData.jackpotIcon = symbolRow[2];
                    symbolToIconData.whiteDGIcon = symbolRow[3];
                    symbolToIconData.redDragIcon = symbolRow[4];
                    symbolToIconData.blackDGIcon = symbolRow[5];
                    symbolToIconData.blueDraIcon = symbolRow[6];
                    symbolToIconData.yellowDIcon = symbolRow[7];
                    symbolToIconData.symbolName = symbolRow[8];
                    _symbolToIconDataDic.Add(symbolRow[0], symbolToIconData);
                }
                catch (Exception ex)
                {
                    Debug.LogError("Load data error. " + i + " " + ex.Message);
                }
            }
            // A duplicate sprite name makes Add throw here. There is no catch, so MyStart stops
            // before the reels get their icons.
            for (int j = 0; j < m_BothScrollIcon.Length; j++)
            {
                _scrollIconDic.Add(m_BothScrollIcon[j].name, m_BothScrollIcon[j]);
            }
            // Clears the first three win labels.
            m_WinValueText[0].text = string.Empty;
            m_WinValueText[1].text = string.Empty;
            m_WinValueText[2].text = string.Empty;
            // Fifteen random indexes into the symbol order, three per reel in top, middle, bottom
            // order, give each resting cell a starting icon.
            int[] randomGroup = new int[15];
            for (int k = 0; k < 15; k++)
            {
                randomGroup[k] = _rdmNum.Next(0, _symbolSortName.Length);
            }
            SetCurThreeCubeSprite(m_ScrollOne, GetCurSpriteBySymbol(_symbolSortName[randomGroup[0]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[1]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[2]]));
            SetCurThreeCubeSprite(m_ScrollTwo, GetCurSpriteBySymbol(_symbolSortName[randomGroup[3]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[4]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[5]]));
            SetCurThreeCubeSprite(m_ScrollThree, GetCurSpriteBySymbol(_symbolSortName[randomGroup[6]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[7]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[8]]));
            SetCurThreeCubeSprite(m_ScrollFour, GetCurSpriteBySymbol(_symbolSortName[randomGroup[9]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[10]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[11]]));
            SetCurThreeCubeSprite(m_ScrollFive, GetCurSpriteBySymbol(_symbolSortName[randomGroup[12]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[13]]), GetCurSpriteBySymbol(_symbolSortName[randomGroup[14]]));
            if (m_SkipButton)
            {
                m_SkipButton.onClick.AddListener(HandleSkipAniButtonClick);
                m_SkipButton.gameObject.SetActive(value: false);
            }
            _coinSymbolStr = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Scatter)[0];
        }

        /// <summary>
        /// Runs on every enable, possibly before MyStart. RestSceneStatus only needs the serialized
        /// reels, labels and line items, so it works before the maps exist.
        /// </summary>
        private void OnEnable()
        {
            RestSceneStatus();
        }

        private void Update()
        {
            v1 = m_ScrollOne.verticalNormalizedPosition;
            v2 = m_ScrollTwo.verticalNormalizedPosition;
            v3 = m_ScrollThree.verticalNormalizedPosition;
            v4 = m_ScrollFour.verticalNormalizedPosition;
            v5 = m_ScrollFive.verticalNormalizedPosition;
        }

        /// <summary>
        /// Only the status and win callbacks are cleared; the other callbacks keep their targets.
        /// </summary>
        private void OnDestroy()
        {
            if (m_SkipButton)
            {
                m_SkipButton.onClick.RemoveAllListeners();
            }
            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
        }

        /// <summary>
        /// Starts a spin. timeStamp is subtracted from UIGame17Root's LastServerTimestamp to find
        /// how far the spin should already be. DoScrollMove treats that result on the same scale as
        /// the tween durations.
        /// </summary>
        internal void StartWhirl(long timeStamp)
        {
            // Scrolling is set and reported before the strips are rebuilt.
            _enCurWhirlStatus = EnWhirlStatus.Scrolling;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(_enCurWhirlStatus);
            }
            // New filler strips are built before any tween starts. CreateFakeReel also resets
            // scales and positions through RestSceneStatus.
            CreateFakeReel();
            long lastServerTimestamp = UIGame17Root.Instance.LastServerTimestamp;
            float elapsedTime = lastServerTimestamp - timeStamp;
            float maxElapsedTime = _eachWhirlTime + 5f * _eachDelayTime;
            // A negative difference clamps to 0, which gives every reel its full time. The upper
            // bound is _eachWhirlTime + 5 * _eachDelayTime, which is 8 with the defaults.
            elapsedTime = Mathf.Clamp(elapsedTime, 0f, maxElapsedTime);
            if (onPlaySound != null)
            {
                onPlaySound(enSound_FiveDragon.FIVEDRAGON_WHIRL_START, needLoop: true);
            }
            _coinSymbolCount = 0;
            // The third argument is not a tween delay. DoScrollMove adds it to the roll length, so
            // reel n rolls n * timeClip longer and the reels stop one after another: 0, 0.5, 1.0,
            // 1.5 and 2.0 extra with timeClip 0.5.
            DoScrollMove(m_ScrollOne, elapsedTime, 0f * timeClip, delegate
            {
                PlaySoundForCoin(0);
            });
            DoScrollMove(m_ScrollTwo, elapsedTime, 1f * timeClip, delegate
            {
                PlaySoundForCoin(1);
            });
            DoScrollMove(m_ScrollThree, elapsedTime, 2f * timeClip, delegate
            {
                PlaySoundForCoin(2);
            });
            DoScrollMove(m_ScrollFour, elapsedTime, 3f * timeClip, delegate
            {
                PlaySoundForCoin(3);
            });
            // Only the last reel's callback starts settlement, so settlement waits until all five
            // reels have landed.
            DoScrollMove(m_ScrollFive, elapsedTime, 4f * timeClip, SetStartSpriteAfterEndWhril);
        }

        /// <summary>
        /// Stores the result grid and the red-envelope flag, and writes the result into the first
        /// three cells of each strip. ResetScrollForWin later writes the same result into the last
        /// three cells. Both ends of the strip then match when a reel snaps from the end of its
        /// roll back to position 0.
        /// </summary>
        internal void SetWinSpriteBySymbolDefault(string[,] winSymbol, bool isHaveRedBag = false)
        {
            int reelIndex = 0;
            int firstRow = 0;
            _curWinSymbol = winSymbol;
            _bIsHaveRedBag = isHaveRedBag;
            // reelIndex++ runs on the third index of each line, so each line fills one reel (0 to 4)
            // with rows 0, 1 and 2 for top, middle and bottom.
            SetWillWinCubeSprite(m_ScrollOne, GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(winSymbol[reelIndex++, firstRow + 2]));
            SetWillWinCubeSprite(m_ScrollTwo, GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(winSymbol[reelIndex++, firstRow + 2]));
            SetWillWinCubeSprite(m_ScrollThree, GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(winSymbol[reelIndex++, firstRow + 2]));
            SetWillWinCubeSprite(m_ScrollFour, GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(winSymbol[reelIndex++, firstRow + 2]));
            SetWillWinCubeSprite(m_ScrollFive, GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(winSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(winSymbol[reelIndex++, firstRow + 2]));
        }

        /// <summary>
        /// Both values are read at settlement. A null or empty array ends the spin at once, and the
        /// total is reported straight away.
        /// </summary>
        internal void SetPayLineData(Dragons5Proto.PayLineData[] payInfo, long totalWin)
        {
            _curWinPayLineInfo = payInfo;
            _lCurTotalWin = totalWin;
        }

        /// <summary>
        /// Stops the whole presentation: the two whirl sounds by name, then the StopSound call with
        /// no argument, both coroutines, every tracked tween and any tween whose id is this
        /// GameObject's name. DOTween's Kill without arguments does not fire OnComplete, so no
        /// chained phase starts and nothing edits the list during ForEach. No status change is
        /// raised here.
        /// </summary>
        internal void StopBothAni()
        {
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_WHIRL_START));
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_WHIRL_END));
            LMMonoSingleton<SoundManager>.GetInstance().StopSound();
            if (_doForWinCor != null)
            {
                StopCoroutine(_doForWinCor);
            }
            if (_doForLineCor != null)
            {
                StopCoroutine(_doForLineCor);
            }
            _curTweenerList.ForEach(delegate (Tweener x)
            {
                x.Kill();
            });
            _curTweenerList.Clear();
            DOTween.Kill(base.gameObject.name);
        }

        /// <summary>
        /// After stopping, every reel goes back to rest, with its icons shown and its lines and
        /// labels cleared.
        /// </summary>
        internal void StopBothAniAndRestSceneStatus()
        {
            StopBothAni();
            RestSceneStatus();
        }

        /// <summary>
        /// Cuts a spin short. After the running timelines are killed, each reel plays a short
        /// ending with the same stagger and the same landing. Reel five's landing still starts
        /// settlement. The result grid must already be set, because reel one's ending copies it
        /// into the resting cells.
        /// </summary>
        internal void SkipScrollingToEnd()
        {
            StopBothAni();
            DoEndScrollAni(m_ScrollOne, 0f * timeClip);
            DoEndScrollAni(m_ScrollTwo, 1f * timeClip);
            DoEndScrollAni(m_ScrollThree, 2f * timeClip);
            DoEndScrollAni(m_ScrollFour, 3f * timeClip);
            DoEndScrollAni(m_ScrollFive, 4f * timeClip, SetStartSpriteAfterEndWhril);
        }

        internal void SkipScrollStatus()
        {
        }

        /// <summary>
        /// SetPayLineData must have stored a non-null array first, because the skip handler reads
        /// its Length.
        /// </summary>
        internal void SkipSettlement()
        {
            HandleSkipAniButtonClick();
        }

        /// <summary>
        /// Finds the cell of the third scatter on the first scatter pay line whose first three
        /// reels all show the scatter. Example: line values [1,1,1,1,1] give row 2 - 1 = 1 on each
        /// reel, and scatters on reels 0, 1 and 2 give {2, 1}. Any exception, such as a missing
        /// grid, is logged and yields -1, -1.
        /// </summary>
        internal int[] GetCoinPSForJackpotAgain()
        {
            _coinHavePS = new int[2]
            {
                -1,
                -1
            };
            try
            {
                if (_curWinPayLineInfo != null)
                {
                    string scatterSymbol = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Scatter)[0];
                    for (int i = 0; i < _curWinPayLineInfo.Length; i++)
                    {
                        // Lines are chosen by comparing their win symbol with the scatter code;
                        // lines for other symbols are passed over.
                        if (_curWinPayLineInfo[i].WinSymbol.Equals(scatterSymbol))
                        {
                            int[] payLine = UIGame17Config._PAY_LINE_30_[_curWinPayLineInfo[i].iLineNum];
                            int scatterCount = 0;
                            for (int j = 0; j < payLine.Length; j++)
                            {
                                int reelIndex = j;
                                // Pay-line values count rows from the bottom, while the grid
                                // counts them from the top.
                                int rowIndex = 2 - payLine[j];
                                if (_curWinSymbol[reelIndex, rowIndex].Equals(scatterSymbol))
                                {
                                    scatterCount++;
                                    if (scatterCount == 3)
                                    {
                                        _coinHavePS[0] = reelIndex;
                                        _coinHavePS[1] = rowIndex;
                                        // Moving i to the end makes the outer loop stop after this
                                        // break, so the first qualifying line wins.
                                        i = _curWinPayLineInfo.Length;
                                        break;
                                    }
                                    continue;
                                }
                                // Counting runs from reel 0 without gaps, so the first non-scatter
                                // ends this line.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log("find coin ps for jackpot error ! " + ex.Message);
                _coinHavePS = new int[2]
                {
                    -1,
                    -1
                };
            }
            return _coinHavePS;
        }

        /// <summary>
        /// Collects every scatter on reels 1 to 3 and picks one with UnityEngine.Random, not the
        /// seeded _rdmNum. It returns -1, -1 when there is none, or when a null cell or a missing
        /// grid throws.
        /// </summary>
        internal int[] GetCoinAtMidThreeWhirl()
        {
            _coinHavePS = new int[2]
            {
                -1,
                -1
            };
            try
            {
                string scatterSymbol = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Scatter)[0];
                List<int[]> scatterCells = new List<int[]>();
                for (int i = 1; i <= 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (_curWinSymbol[i, j].Equals(scatterSymbol))
                        {
                            int[] cell = new int[2]
                            {
                                i,
                                j
                            };
                            scatterCells.Add(cell);
                        }
                    }
                }
                if (scatterCells.Count > 0)
                {
                    int index = UnityEngine.Random.Range(0, scatterCells.Count);
                    _coinHavePS = scatterCells[index];
                }
            }
            catch (Exception ex)
            {
                Debug.Log("find mid three coin error ! " + ex.Message);
                _coinHavePS = new int[2]
                {
                    -1,
                    -1
                };
            }
            return _coinHavePS;
        }

        /// <summary>
        /// Plays the wind-up, roll and drop for one reel. Each phase shortens itself by the time
        /// already used up, so a late client lands in sync. Example: with stampTime 0.3 and a 0
        /// delay, usedTime is 0.3 and the remaining time is 0.4 - 0.3 = 0.1. With stampTime 0, usedTime is
        /// not above 0, so the full _eachWhirlTime applies.
        /// </summary>
        private void DoScrollMove(ScrollRect scroll, float stampTime, float theoreticalDelayTime, TweenCallback callBack = null)
        {
            // usedTime is how far this reel is past its own start, taking the stagger as that
            // start.
            float usedTime = stampTime - theoreticalDelayTime;
            float realDelayTime = theoreticalDelayTime;
            float remainTime = 0f;
            if (usedTime > 0f)
            {
                remainTime = Mathf.Clamp(_eachDelayTime - usedTime, 0f, _eachDelayTime);
            }
            else
            {
                remainTime = _eachWhirlTime;
            }
            Tweener scrollMoveTween = null;
            // With remainTime 0.1 and timeRaise 0.3, the wind-up lasts 0.3 - 0.1 = 0.2. With
            // remainTime at or above timeRaise it lasts the full timeRaise. With no time left it
            // lasts 0.
            float curScrollTime = (remainTime < timeRaise) ? (timeRaise - remainTime) : timeRaise;
            curScrollTime = ((remainTime <= 0f) ? 0f : curScrollTime);
            // The tween variable is declared first so its callback can remove this exact tween
            // from the tracking list.
            scrollMoveTween = DOTween.To(delegate (float x)
            {
                scroll.verticalNormalizedPosition = x;
            }, raise0, raise1, curScrollTime).SetEase(Ease.InOutCubic).OnComplete(delegate
            {
                if (_curTweenerList.Contains(scrollMoveTween))
                {
                    _curTweenerList.Remove(scrollMoveTween);
                }
                // remainTime is one variable shared by every nested callback of this call. Each
                // phase subtracts its full nominal length before the next phase works out its own
                // length.
                remainTime -= timeRaise;
                // The stagger lengthens the roll. Example: reel two with timeRoll 2.5, a delay of
                // 0.5 and quanshu 3 rolls 3.0 in total at 1.0 per pass. With remainTime at least
                // 3.0, it makes 3 passes.
                float realRollTime = timeRoll + realDelayTime;
                float oneCircleTime = realRollTime / quanshu;
                curScrollTime = ((remainTime < realRollTime) ? (realRollTime - remainTime) : realRollTime);
                curScrollTime = ((remainTime <= 0f) ? 0f : curScrollTime);
                // Passes are whole, so the count rounds up: 2.5 of needed roll at 1.0 per pass
                // gives 3 passes.
                int loops = Mathf.CeilToInt(curScrollTime / oneCircleTime);
                scroll.verticalNormalizedPosition = raise1;
                Tweener rollTween = null;
                rollTween = DOTween.To(delegate (float x)
                {
                    scroll.verticalNormalizedPosition = x;
                }, roll0, roll1, oneCircleTime).SetEase(Ease.Linear).SetLoops(loops)
                    .OnComplete(delegate
                    {
                        if (_curTweenerList.Contains(rollTween))
                        {
                            _curTweenerList.Remove(rollTween);
                        }
                        remainTime -= realRollTime;
                        curScrollTime = ((remainTime < timeDown) ? (timeDown - remainTime) : timeDown);
                        curScrollTime = ((remainTime <= 0f) ? 0f : curScrollTime);
                        // Reel one has the shortest roll, so with equal remaining time it ends
                        // first. It stops the looping start sound and writes the result into the
                        // resting cells of all five reels.
                        if (scroll == m_ScrollOne)
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_WHIRL_START));
                            ResetScrollForWin();
                        }
                        // Position 0 shows the resting cells, which now hold the result.
                        scroll.verticalNormalizedPosition = 0f;
                        ScrollEndMethod(scroll, curScrollTime, remainTime, callBack);
                    });
                _curTweenerList.Add(rollTween);
            });
            _curTweenerList.Add(scrollMoveTween);
        }

        /// <summary>
        /// The ending played by SkipScrollingToEnd. The final factor makes snapTime always 0, so
        /// the reel jumps to roll1 at once. It then makes one pass as long as its stagger, capped
        /// at a normal pass. Example: reel three with a delay of 1.0, timeRoll 2.5 and quanshu 3
        /// has a pass of 3.5 / 3 ≈ 1.17, which is capped to 1.0. Reel one, with a delay of 0,
        /// passes in no time.
        /// </summary>
        private void DoEndScrollAni(ScrollRect scroll, float delayTime, TweenCallback callBack = null)
        {
            float oneCircleTime = (timeRoll + delayTime) / quanshu;
            float startPos = scroll.verticalNormalizedPosition;
            float snapTime = (1f - startPos) * oneCircleTime * 0f;
            Tweener scrollMoveTween = null;
            scrollMoveTween = DOTween.To(delegate (float x)
            {
                scroll.verticalNormalizedPosition = x;
            }, startPos, roll1, snapTime).SetEase(Ease.Linear).OnComplete(delegate
            {
                if (_curTweenerList.Contains(scrollMoveTween))
                {
                    _curTweenerList.Remove(scrollMoveTween);
                }
                scrollMoveTween = null;
                float curScrollTime = delayTime - snapTime;
                curScrollTime = ((curScrollTime <= 0f) ? 0f : curScrollTime);
                int loops = 1;
                if (curScrollTime < oneCircleTime)
                {
                    oneCircleTime = curScrollTime;
                }
                Tweener rollTween = null;
                rollTween = DOTween.To(delegate (float x)
                {
                    scroll.verticalNormalizedPosition = x;
                }, roll0, roll1, oneCircleTime).SetEase(Ease.Linear).SetLoops(loops)
                    .OnComplete(delegate
                    {
                        if (_curTweenerList.Contains(rollTween))
                        {
                            _curTweenerList.Remove(rollTween);
                        }
                        rollTween = null;
                        scroll.verticalNormalizedPosition = 0f;
                        if (scroll == m_ScrollOne)
                        {
                            ResetScrollForWin();
                        }
                        curScrollTime = timeDown;
                        // A remainTime of timeDown + timeRebound leaves timeRebound after the dip,
                        // so neither phase is shortened.
                        ScrollEndMethod(scroll, curScrollTime, timeDown + timeRebound, callBack);
                    });
                _curTweenerList.Add(rollTween);
            });
            _curTweenerList.Add(scrollMoveTween);
        }

        /// <summary>
        /// The landing. The content dips by downAxisY, then returns to its start height, both with
        /// OutCubic easing. Then the scroll and content positions are reset and callBack runs. The
        /// status becomes ScrollEnd as each reel begins to land, without raising the status event.
        /// Only reel one plays the end sound.
        /// </summary>
        private void ScrollEndMethod(ScrollRect scroll, float curScrollTime, float remainTime, TweenCallback callBack = null)
        {
            if (scroll == m_ScrollOne && curScrollTime >= 0f && onPlaySound != null)
            {
                onPlaySound(enSound_FiveDragon.FIVEDRAGON_WHIRL_END);
            }
            _enCurWhirlStatus = EnWhirlStatus.ScrollEnd;
            float startAptY = scroll.content.anchoredPosition.y;
            float endnAptY = startAptY + downAxisY;
            Tweener endMoveTween = null;
            endMoveTween = scroll.content.DOAnchorPosY(endnAptY, curScrollTime).SetEase(Ease.OutCubic).OnComplete(delegate
            {
                remainTime -= timeDown;
                // The remainTime left after the dip sets the rebound length, which is 0 when
                // nothing is left.
                curScrollTime = ((remainTime < timeRebound) ? (timeRebound - remainTime) : timeRebound);
                curScrollTime = ((remainTime <= 0f) ? 0f : curScrollTime);
                if (_curTweenerList.Contains(endMoveTween))
                {
                    _curTweenerList.Remove(endMoveTween);
                }
                Tweener rebuldTween = null;
                rebuldTween = scroll.content.DOAnchorPosY(startAptY, curScrollTime).SetEase(Ease.OutCubic).OnComplete(delegate
                {
                    // Resetting both positions gives the next spin a known start, wherever the
                    // rebound tween stopped.
                    scroll.verticalNormalizedPosition = 0f;
                    scroll.content.anchoredPosition = Vector2.zero;
                    if (_curTweenerList.Contains(rebuldTween))
                    {
                        _curTweenerList.Remove(rebuldTween);
                    }
                    if (callBack != null)
                    {
                        callBack();
                    }
                });
                _curTweenerList.Add(rebuldTween);
            });
            _curTweenerList.Add(endMoveTween);
        }

        /// <summary>
        /// Sets the last three active items, the resting cells, from top to bottom.
        /// GetComponentsInChildren skips inactive items, so filler that CreateFakeReel has hidden
        /// is not counted. Fewer than three items throws, and the error is logged with the count
        /// and the reel name.
        /// </summary>
        private void SetCurThreeCubeSprite(ScrollRect targetScroll, Sprite topSpt, Sprite midSpt, Sprite bottomSpt, bool needChangeBg = false)
        {
            int itemCount = 0;
            try
            {
                UIGame17ScrollWhirlItem[] reelItems = targetScroll.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>();
                itemCount = reelItems.Length;
                targetScroll.verticalNormalizedPosition = 0f;
                targetScroll.content.anchoredPosition = Vector2.zero;
                reelItems[itemCount - 3].sprite = topSpt;
                reelItems[itemCount - 2].sprite = midSpt;
                reelItems[itemCount - 1].sprite = bottomSpt;
            }
            catch (Exception ex)
            {
                Debug.Log(GameConfig.GetColorContent(4, ex.Message + " " + itemCount + " " + targetScroll.name));
            }
        }

        /// <summary>
        /// Sets the first three items of the strip from top to bottom. Failures are logged with the
        /// reel name, and the count in that log is always 0 here.
        /// </summary>
        private void SetWillWinCubeSprite(ScrollRect targetScroll, Sprite topSpt, Sprite midSpt, Sprite bottomSpt, bool needChangeBg = false)
        {
            int itemCount = 0;
            try
            {
                UIGame17ScrollWhirlItem[] reelItems = targetScroll.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>();
                targetScroll.verticalNormalizedPosition = 0f;
                targetScroll.content.anchoredPosition = Vector2.zero;
                reelItems[0].sprite = topSpt;
                reelItems[1].sprite = midSpt;
                reelItems[2].sprite = bottomSpt;
            }
            catch (Exception ex)
            {
                Debug.Log(GameConfig.GetColorContent(4, ex.Message + " " + itemCount + " " + targetScroll.name));
            }
        }

        private void PlaySoundForCoin(int whirlIndex)
        {
        }

        /// <summary>
        /// Searches only reels 0 and 4. Equals is called on the symbol string, so a null cell fails
        /// the test instead of throwing.
        /// </summary>
        private void PlayRedEnvelopeAni()
        {
            string redEnvelopeSymbol = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_RedEnvelope)[0];
            List<int[]> redEnvelopeCells = new List<int[]>();
            for (int i = 0; i < 5; i++)
            {
                if (i == 0 || i == 4)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (redEnvelopeSymbol.Equals(_curWinSymbol[i, j]))
                        {
                            redEnvelopeCells.Add(new int[2]
                            {
                                i,
                                j
                            });
                        }
                    }
                }
            }
            if (onRedBagFlyEvent != null)
            {
                onRedBagFlyEvent(redEnvelopeCells.ToArray());
            }
        }

        /// <summary>
        /// The settlement entry, called by reel five's landing. Without a result grid nothing
        /// happens, and the status stays ScrollEnd.
        /// </summary>
        private void SetStartSpriteAfterEndWhril()
        {
            if (_curWinSymbol != null)
            {
                _enCurWhirlStatus = EnWhirlStatus.Settlement;
                if (onScrollStatusChangeEvent != null)
                {
                    onScrollStatusChangeEvent(_enCurWhirlStatus);
                }
                PlaySoundForCoin(4);
                // Red envelopes fire the lotus event with false and the fly-out before any line is
                // shown. DoSomethingForWin2 then waits 0.5 seconds.
                if (_bIsHaveRedBag)
                {
                    if (onPlayLianhuaEvent != null)
                    {
                        onPlayLianhuaEvent(obj: false);
                    }
                    PlayRedEnvelopeAni();
                }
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

        /// <summary>
        /// Copies the result into the resting cells of every reel. One bad cell stops the remaining
        /// reels, and reelIndex in the log tells how far it got.
        /// </summary>
        private void ResetScrollForWin()
        {
            if (_curWinSymbol != null)
            {
                int reelIndex = 0;
                int firstRow = 0;
                try
                {
                    SetCurThreeCubeSprite(m_ScrollOne, GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex++, firstRow + 2]));
                    SetCurThreeCubeSprite(m_ScrollTwo, GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex++, firstRow + 2]));
                    SetCurThreeCubeSprite(m_ScrollThree, GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex++, firstRow + 2]));
                    SetCurThreeCubeSprite(m_ScrollFour, GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex++, firstRow + 2]));
                    SetCurThreeCubeSprite(m_ScrollFive, GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex, firstRow + 1]), GetCurSpriteBySymbol(_curWinSymbol[reelIndex++, firstRow + 2]));
                }
                catch (Exception ex)
                {
                    Debug.Log(reelIndex.ToString() + "  " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Settlement when there are wins. It marks each line's matching cells and plays their
        /// special animations, then flashes them and resets the scene. It waits for the lotus
        /// display if needed, starts the looping line display, and ends the spin after one second
        /// per shown line.
        /// </summary>
        private IEnumerator DoSomethingForWin2()
        {
            if (_bIsHaveRedBag)
            {
                yield return new WaitForSeconds(0.5f);
            }
            // Only the first _PAY_LINE_MAX_SHOW_ lines are marked and flashed.
            int maxWinLineCount = Mathf.Min(_curWinPayLineInfo.Length, UIGame17Config._PAY_LINE_MAX_SHOW_);
            bool[,] willPlayAni = new bool[5, 3];
            // winLineIndex[line, reel] holds that reel's pay-line row value while the line's
            // left-to-right run of win symbol or wild lasts, and -1 after the run breaks. Example:
            // with win symbol A and cells A, W, A, B, A, the first three reels keep their values
            // and the last two get -1, even though reel 4 shows A.
            int[,] winLineIndex = new int[maxWinLineCount, 5];
            string wildSymbol = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Wild)[0];
            string tweenId = base.gameObject.name;
            // Kills any earlier sequence with this id before the new one takes it, so StopBothAni
            // can find it by name.
            DOTween.Kill(tweenId);
            Sequence winSequence = DOTween.Sequence();
            winSequence.SetId(tweenId);
            EnWinType winType = EnWinType.None;
            // The scan stops at the first line whose number is not between 1 and the table length
            // minus 1. Later lines are not marked.
            for (int i = 0; i < maxWinLineCount && 0 < _curWinPayLineInfo[i].iLineNum && _curWinPayLineInfo[i].iLineNum < UIGame17Config._PAY_LINE_30_.Length; i++)
            {
                int[] tempLineInfo = UIGame17Config._PAY_LINE_30_[_curWinPayLineInfo[i].iLineNum];
                bool isInWildArea = true;
                for (int j = 0; j < tempLineInfo.Length; j++)
                {
                    try
                    {
                        int rowIndex = 2 - tempLineInfo[j];
                        if (!_curWinSymbol[j, rowIndex].Equals(_curWinPayLineInfo[i].WinSymbol) && !_curWinSymbol[j, rowIndex].Equals(wildSymbol))
                        {
                            winLineIndex[i, j] = -1;
                            isInWildArea = false;
                            continue;
                        }
                        if (isInWildArea)
                        {
                            winLineIndex[i, j] = tempLineInfo[j];
                            // Special animations play only for cells inside the run, and the
                            // highest EnWinType seen decides the single win sound.
                            winType = (EnWinType)Mathf.Max((int)winType, (int)AtferScrollWinPlaySpecialAniAndReturnRedBagHave(j, rowIndex));
                        }
                        else
                        {
                            winLineIndex[i, j] = -1;
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("!!!!!! Error at will play ani !!!!!!!" + j + ex.Message);
                    }
                }
            }
            PlaySpecialWinSound(winType);
            // Each cycle hides and then shows each line's cells in turn, taking 0.32 seconds per
            // line with the defaults. Two lines over three cycles take 3 * 2 * 0.32 = 1.92
            // seconds.
            for (int cycleCount = 0; cycleCount < _cubeFlickerTimes; cycleCount++)
            {
                for (int index = 0; index < maxWinLineCount; index++)
                {
                    if (winLineIndex[index, 0] != -1)
                    {
                        // The stored values are pay-line rows from the bottom, and
                        // SetChildScaleStastus turns them into children counted from the last one.
                        // Cells marked -1 are skipped.
                        SetChildScaleStastus(m_ScrollOne, winLineIndex[index, 0], Vector2.zero);
                    }
                    if (winLineIndex[index, 1] != -1)
                    {
                        SetChildScaleStastus(m_ScrollTwo, winLineIndex[index, 1], Vector2.zero);
                    }
                    if (winLineIndex[index, 2] != -1)
                    {
                        SetChildScaleStastus(m_ScrollThree, winLineIndex[index, 2], Vector2.zero);
                    }
                    if (winLineIndex[index, 3] != -1)
                    {
                        SetChildScaleStastus(m_ScrollFour, winLineIndex[index, 3], Vector2.zero);
                    }
                    if (winLineIndex[index, 4] != -1)
                    {
                        SetChildScaleStastus(m_ScrollFive, winLineIndex[index, 4], Vector2.zero);
                    }
                    yield return new WaitForSeconds(_cubeFlickerTimeDelay);
                    if (winLineIndex[index, 0] != -1)
                    {
                        SetChildScaleStastus(m_ScrollOne, winLineIndex[index, 0], Vector2.one);
                    }
                    if (winLineIndex[index, 1] != -1)
                    {
                        SetChildScaleStastus(m_ScrollTwo, winLineIndex[index, 1], Vector2.one);
                    }
                    if (winLineIndex[index, 2] != -1)
                    {
                        SetChildScaleStastus(m_ScrollThree, winLineIndex[index, 2], Vector2.one);
                    }
                    if (winLineIndex[index, 3] != -1)
                    {
                        SetChildScaleStastus(m_ScrollFour, winLineIndex[index, 3], Vector2.one);
                    }
                    if (winLineIndex[index, 4] != -1)
                    {
                        SetChildScaleStastus(m_ScrollFive, winLineIndex[index, 4], Vector2.one);
                    }
                    yield return new WaitForSeconds(_cubeFlickerTimeDelay);
                }
            }
            if (onStopFrameAniEvent != null)
            {
                onStopFrameAniEvent();
            }
            // Clears scales, labels and lines, and shows again the icons that were hidden under
            // frame animations.
            RestSceneStatus();
            bool needShowLianhua = false;
            // Unlike the marking above, this check covers every line, not only the capped ones.
            for (int lineIndex = 0; lineIndex < _curWinPayLineInfo.Length; lineIndex++)
            {
                if (_curWinPayLineInfo[lineIndex].WildCnt > 0 && _curWinPayLineInfo[lineIndex].SelectMultiplier > 1)
                {
                    needShowLianhua = true;
                    break;
                }
            }
            if (needShowLianhua)
            {
                if (onPlayLianhuaEvent != null)
                {
                    onPlayLianhuaEvent(obj: false);
                }
                yield return new WaitForSeconds(UIGame17Config._FREE_GAME_SHOW_LIAN_HUA_TIME_);
            }
            // The line display loops until it is stopped, and each line takes 0.7 + 0.3 = 1
            // second. Waiting maxWinLineCount seconds lets about one full pass run before the spin
            // is reported done, and the loop keeps going after that.
            _doForLineCor = StartCoroutine(IEPlayWinLine());
            yield return new WaitForSeconds(maxWinLineCount);
            DoSomethingsEndOfWin();
        }

        /// <summary>
        /// Shows the winning lines one by one until StopBothAni stops it. For each line it shows
        /// the amount in the label chosen by the line's first-reel row value, draws the line in the
        /// next highlight color, and sends the lotus multiplier if the line has wilds and a
        /// multiplier above 1.
        /// </summary>
        private IEnumerator IEPlayWinLine()
        {
            int colIndex = 0;
            while (true)
            {
                // The color index restarts with every pass, so the same line always gets the same
                // color.
                colIndex = 0;
                for (int i = 0; i < _curWinPayLineInfo.Length && 0 < _curWinPayLineInfo[i].iLineNum && _curWinPayLineInfo[i].iLineNum < UIGame17Config._PAY_LINE_30_.Length && i < UIGame17Config._PAY_LINE_MAX_SHOW_; i++)
                {
                    int[] lineIndex = UIGame17Config._PAY_LINE_30_[_curWinPayLineInfo[i].iLineNum];
                    Color col = UIGame17Config._SCROLL_LIGHT_COLOR_[colIndex];
                    if (_curWinPayLineInfo[i] != null && m_WinValueText != null && 0 <= i && i < m_WinValueText.Length)
                    {
                        m_WinValueText[lineIndex[0]].gameObject.SetActive(value: true);
                        m_WinValueText[lineIndex[0]].text = MoneyConvert.GetThousandsSeparator(_curWinPayLineInfo[i].winScore);
                        ShowWinLine(_curWinPayLineInfo[i], col);
                        if (_curWinPayLineInfo[i].WildCnt > 0 && _curWinPayLineInfo[i].SelectMultiplier > 1 && onSetLianhuaValueEvent != null)
                        {
                            onSetLianhuaValueEvent(_curWinPayLineInfo[i].SelectMultiplier, 'x');
                        }
                    }
                    yield return new WaitForSeconds(0.7f);
                    m_WinValueText[lineIndex[0]].text = string.Empty;
                    ClearWinLine();
                    // Wraps to the first color after the last one.
                    colIndex = ((++colIndex >= UIGame17Config._SCROLL_LIGHT_COLOR_.Length) ? 0 : colIndex);
                    yield return new WaitForSeconds(0.3f);
                }
                // Yields one frame per pass, so the endless while loop still yields when the for
                // loop shows nothing.
                yield return null;
            }
        }

        /// <summary>
        /// None and Flicker share the line-win sound, and every EnWinType value has a case.
        /// </summary>
        private void PlaySpecialWinSound(EnWinType enWinType)
        {
            enSound_FiveDragon soundName = enSound_FiveDragon.FIVEDRAGON_NONE;
            switch (enWinType)
            {
                case EnWinType.None:
                case EnWinType.Flicker:
                    soundName = enSound_FiveDragon.FIVEDRAGON_WIN_LINE;
                    break;
                case EnWinType.Frame:
                    soundName = enSound_FiveDragon.FIVEDRAGON_WIN_MEDIUM;
                    break;
                case EnWinType.Dragon:
                    soundName = enSound_FiveDragon.FIVEDRAGON_WIN_WILD_FREEGAME;
                    break;
                case EnWinType.Coin:
                    soundName = enSound_FiveDragon.FIVEDRAGON_SCATTER_HAVE;
                    break;
            }
            if (onPlaySound != null)
            {
                onPlaySound(soundName);
            }
        }

        /// <summary>
        /// childIndexInPayLine counts from the last child: 0 picks childCount - 1, the bottom
        /// resting cell, and 2 picks childCount - 3. The scale is applied to the child's first
        /// child, the icon. A value of -1 would point past the last child and throw, so callers
        /// skip it.
        /// </summary>
        private void SetChildScaleStastus(ScrollRect targetSR, int childIndexInPayLine, Vector2 scale)
        {
            if (!(targetSR == null) && childIndexInPayLine < targetSR.content.childCount)
            {
                int index = targetSR.content.childCount - childIndexInPayLine - 1;
                targetSR.content.GetChild(index).GetChild(0).localScale = scale;
            }
        }

        /// <summary>
        /// Builds one flash of a single cell. The icon shrinks to 0 over _cubeFlickerTime, and if
        /// payLineData is given it shows the line's amount and line as it starts. After
        /// _cubeFlickerTimeDelay the icon grows back, and then the label and lines are cleared.
        /// index serves both as the row value from the bottom and as the label index.
        /// </summary>
        private Tween ScrollFlickerTween(ScrollRect target, int index, int lightIndex, Color col, Dragons5Proto.PayLineData payLineData = null)
        {
            Tween result = null;
            int childIndex = Mathf.Clamp(target.content.childCount - index - 1, 0, target.content.childCount);
            result = target.content.GetChild(childIndex).GetChild(0).DOScale(0f, _cubeFlickerTime).OnStart(delegate
            {
                if (payLineData != null && m_WinValueText != null && 0 <= index && index < m_WinValueText.Length)
                {
                    m_WinValueText[index].text = MoneyConvert.GetThousandsSeparator(payLineData.winScore);
                    ShowWinLine(payLineData, col);
                }
                Debug.Log(target.name + " Start now " + Time.time);
            })
                .OnComplete(delegate
                {
                    target.content.GetChild(childIndex).GetChild(0).DOScale(1f, _cubeFlickerTime).OnComplete(delegate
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

        /// <summary>
        /// Draws one pay line through m_WinLineItem, where reel r with row value v uses item r * 3
        /// + v. The first reel's item always starts a long line at LeftMid. Each later reel
        /// continues it while its cell shows the win symbol or a wild, and the last item reached
        /// gets a RightMid end tagged with the line number. All items are cleared first, and errors
        /// are logged.
        /// </summary>
        internal void ShowWinLine(Dragons5Proto.PayLineData payLineData, Color col)
        {
            try
            {
                if (m_WinLineItem != null)
                {
                    for (int i = 0; i < m_WinLineItem.Length; i++)
                    {
                        m_WinLineItem[i].ClearAll();
                    }
                }
                int[] payLine = UIGame17Config._PAY_LINE_30_[payLineData.iLineNum];
                bool isLineMatching = true;
                m_WinLineItem[payLine[0]].SetWinLineItemShow(col, UIGame17WinLineItem.EnWinLineType.LongLine, UIGame17WinLineItem.EnWinLineStatus.LeftMid);
                UIGame17WinLineItem.EnWinLineStatus enWinLineStatus = UIGame17WinLineItem.EnWinLineStatus.None;
                UIGame17WinLineItem.EnWinLineType enWinLineType = UIGame17WinLineItem.EnWinLineType.None;
                UIGame17WinLineItem.EnWinLineType preWinLineType = UIGame17WinLineItem.EnWinLineType.None;
                for (int j = 1; j < payLine.Length; j++)
                {
                    int index = j * 3 + payLine[j];
                    int preIndex = (j - 1) * 3 + payLine[j - 1];
                    // wan is the row step between neighbouring reels, from -2 to 2. The current
                    // item gets status 3 + wan (1 to 5) and the previous item 8 - wan (6 to 10).
                    // Example: values 1 then 0 give wan -1, status 2 on the new item and 9 on the
                    // previous one.
                    int wan = payLine[j] - payLine[j - 1];
                    enWinLineStatus = (UIGame17WinLineItem.EnWinLineStatus)(3 + wan);
                    bool isMatch = false;
                    if (isLineMatching)
                    {
                        isMatch = _curWinSymbol[j, 2 - payLine[j]].Equals(payLineData.WinSymbol);
                        string wildSymbol = LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Wild)[0];
                        if (_curWinSymbol[j, 2 - payLine[j]].Equals(wildSymbol))
                        {
                            isMatch = true;
                        }
                        isLineMatching = isMatch;
                    }
                    else
                    {
                        isMatch = false;
                    }
                    if (isMatch)
                    {
                        enWinLineType = UIGame17WinLineItem.EnWinLineType.LongLine;
                        m_WinLineItem[index].SetWinLineItemShow(col, enWinLineType, enWinLineStatus);
                        preWinLineType = m_WinLineItem[preIndex].GetCurWinLineType();
                        m_WinLineItem[preIndex].SetWinLineItemShow(col, preWinLineType, (UIGame17WinLineItem.EnWinLineStatus)(8 - wan));
                        m_WinLineItem[preIndex].HideSortLineWinNextIsLongLine();
                    }
                    else
                    {
                        // At the first mismatch the line ends on the previous reel and the method
                        // returns. If that happens on reel 1, enWinLineType is still None, so the
                        // first item's end gets type None.
                        m_WinLineItem[preIndex].SetWinLineItemShow(col, enWinLineType, UIGame17WinLineItem.EnWinLineStatus.RightMid, payLineData.iLineNum);
                        return;
                    }
                }
                // Reached only when all five reels match. Item 4 * 3 + value belongs to the last
                // reel.
                m_WinLineItem[payLine[4] + 12].SetWinLineItemShow(col, enWinLineType, UIGame17WinLineItem.EnWinLineStatus.RightMid, payLineData.iLineNum);
            }
            catch (Exception ex)
            {
                Debug.Log("Show win line error !!" + ex.Message);
            }
        }

        /// <summary>
        /// Puts every reel back to rest. It clears the amounts and lines, restores the scale of the
        /// icons of the last three children (the resting cells that the win lines shrink), and
        /// re-shows the resting cells hidden by MaskLocalSpecialIcon.
        /// Each reel needs at least three children.
        /// </summary>
        private void RestSceneStatus()
        {
            if (m_WinValueText != null)
            {
                for (int i = 0; i < m_WinValueText.Length; i++)
                {
                    m_WinValueText[i].text = string.Empty;
                }
            }
            if (m_ScrollOne != null)
            {
                m_ScrollOne.content.GetChild(m_ScrollOne.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollOne.content.GetChild(m_ScrollOne.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollOne.content.GetChild(m_ScrollOne.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17ScrollWhirlItem[] reelOneItems = m_ScrollOne.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>();
                if (reelOneItems != null)
                {
                    reelOneItems[reelOneItems.Length - 1].ReShowImageSprite();
                    reelOneItems[reelOneItems.Length - 2].ReShowImageSprite();
                    reelOneItems[reelOneItems.Length - 3].ReShowImageSprite();
                }
                // Puts the scroll and content positions in the same rest state that a landing
                // leaves.
                m_ScrollOne.verticalNormalizedPosition = 0f;
                m_ScrollOne.content.anchoredPosition = Vector2.zero;
            }
            if (m_ScrollTwo != null)
            {
                m_ScrollTwo.content.GetChild(m_ScrollTwo.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollTwo.content.GetChild(m_ScrollTwo.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollTwo.content.GetChild(m_ScrollTwo.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17ScrollWhirlItem[] reelTwoItems = m_ScrollTwo.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>();
                if (reelTwoItems != null)
                {
                    reelTwoItems[reelTwoItems.Length - 1].ReShowImageSprite();
                    reelTwoItems[reelTwoItems.Length - 2].ReShowImageSprite();
                    reelTwoItems[reelTwoItems.Length - 3].ReShowImageSprite();
                }
                m_ScrollTwo.verticalNormalizedPosition = 0f;
                m_ScrollTwo.content.anchoredPosition = Vector2.zero;
            }
            if (m_ScrollThree != null)
            {
                m_ScrollThree.content.GetChild(m_ScrollThree.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollThree.content.GetChild(m_ScrollThree.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollThree.content.GetChild(m_ScrollThree.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17ScrollWhirlItem[] reelThreeItems = m_ScrollThree.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>();
                if (reelThreeItems != null)
                {
                    reelThreeItems[reelThreeItems.Length - 1].ReShowImageSprite();
                    reelThreeItems[reelThreeItems.Length - 2].ReShowImageSprite();
                    reelThreeItems[reelThreeItems.Length - 3].ReShowImageSprite();
                }
                m_ScrollThree.verticalNormalizedPosition = 0f;
                m_ScrollThree.content.anchoredPosition = Vector2.zero;
            }
            if (m_ScrollFour != null)
            {
                m_ScrollFour.content.GetChild(m_ScrollFour.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollFour.content.GetChild(m_ScrollFour.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollFour.content.GetChild(m_ScrollFour.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17ScrollWhirlItem[] reelFourItems = m_ScrollFour.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>();
                if (reelFourItems != null)
                {
                    reelFourItems[reelFourItems.Length - 1].ReShowImageSprite();
                    reelFourItems[reelFourItems.Length - 2].ReShowImageSprite();
                    reelFourItems[reelFourItems.Length - 3].ReShowImageSprite();
                }
                m_ScrollFour.verticalNormalizedPosition = 0f;
                m_ScrollFour.content.anchoredPosition = Vector2.zero;
            }
            if (m_ScrollFive != null)
            {
                m_ScrollFive.content.GetChild(m_ScrollFive.content.childCount - 1).GetChild(0).localScale = Vector3.one;
                m_ScrollFive.content.GetChild(m_ScrollFive.content.childCount - 2).GetChild(0).localScale = Vector3.one;
                m_ScrollFive.content.GetChild(m_ScrollFive.content.childCount - 3).GetChild(0).localScale = Vector3.one;
                UIGame17ScrollWhirlItem[] reelFiveItems = m_ScrollFive.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>();
                if (reelFiveItems != null)
                {
                    reelFiveItems[reelFiveItems.Length - 1].ReShowImageSprite();
                    reelFiveItems[reelFiveItems.Length - 2].ReShowImageSprite();
                    reelFiveItems[reelFiveItems.Length - 3].ReShowImageSprite();
                }
                m_ScrollFive.verticalNormalizedPosition = 0f;
                m_ScrollFive.content.anchoredPosition = Vector2.zero;
            }
            if (m_WinLineItem != null)
            {
                for (int j = 0; j < m_WinLineItem.Length; j++)
                {
                    m_WinLineItem[j].ClearAll();
                }
            }
        }

        /// <summary>
        /// Ends a spin: status None is raised, then the total from SetPayLineData is reported as
        /// both the total and the current win.
        /// </summary>
        private void DoSomethingsEndOfWin()
        {
            if (m_SkipButton)
            {
                m_SkipButton.gameObject.SetActive(value: false);
            }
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

        /// <summary>
        /// Plays the frame animation for one cell and ranks it. i is the reel and j the row from
        /// the top, so the animation index is 3 * i + j; reel 2, row 1 gives 7. With no handler it
        /// returns None at once. When the handler accepts, the static icon is hidden. Phoenix,
        /// Fish, Kirin and Turtle give Frame, Scatter gives Coin, and Wild gives Dragon only in the
        /// small game.
        /// </summary>
        private EnWinType AtferScrollWinPlaySpecialAniAndReturnRedBagHave(int i, int j)
        {
            EnWinType result = EnWinType.None;
            if (onPlayScrollAniEvent == null)
            {
                return result;
            }
            int index = 3 * i + j;
            if (_curWinSymbol[i, j].Equals(LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Phoenix)[0]))
            {
                if (onPlayScrollAniEvent(index, UIGame17FrameAnimation.enFrameAni.Bird))
                {
                    MaskLocalSpecialIcon(i, j);
                    result = EnWinType.Frame;
                }
            }
            else if (_curWinSymbol[i, j].Equals(LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Fish)[0]))
            {
                if (onPlayScrollAniEvent(index, UIGame17FrameAnimation.enFrameAni.Fish))
                {
                    MaskLocalSpecialIcon(i, j);
                    result = EnWinType.Frame;
                }
            }
            else if (_curWinSymbol[i, j].Equals(LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Kirin)[0]))
            {
                if (onPlayScrollAniEvent(index, UIGame17FrameAnimation.enFrameAni.Lion))
                {
                    MaskLocalSpecialIcon(i, j);
                    result = EnWinType.Frame;
                }
            }
            else if (_curWinSymbol[i, j].Equals(LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_RedEnvelope)[0]))
            {
                if (onPlayScrollAniEvent(index, UIGame17FrameAnimation.enFrameAni.RedBag))
                {
                    MaskLocalSpecialIcon(i, j);
                }
                // A red envelope returns Flicker even when the handler declines the animation.
                result = EnWinType.Flicker;
            }
            else if (_curWinSymbol[i, j].Equals(LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Turtle)[0]))
            {
                if (onPlayScrollAniEvent(index, UIGame17FrameAnimation.enFrameAni.Tortoise))
                {
                    MaskLocalSpecialIcon(i, j);
                    result = EnWinType.Frame;
                }
            }
            else if (_curWinSymbol[i, j].Equals(LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Scatter)[0]))
            {
                if (onPlayScrollAniEvent(index, UIGame17FrameAnimation.enFrameAni.Coin))
                {
                    MaskLocalSpecialIcon(i, j);
                    // The recharge event fires only for scatters on reels 1 to 3.
                    if (0 < i && i < 4 && onPlayRechargedEvent != null)
                    {
                        onPlayRechargedEvent(i, j);
                    }
                    result = EnWinType.Coin;
                }
            }
            else if (_curWinSymbol[i, j].Equals(LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbol(enDragon_Symbol.KEY_Wild)[0]) && onPlayScrollAniEvent(index, UIGame17FrameAnimation.enFrameAni.Dragon))
            {
                MaskLocalSpecialIcon(i, j);
                if (UIGame17Root.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
                {
                    result = EnWinType.Dragon;
                }
                else
                {
                    result = EnWinType.None;
                }
            }
            return result;
        }

        /// <summary>
        /// Hides the icon in resting cell y (0 at the top) of reel x. An x outside 0 to 4 leaves
        /// scrollRect null, and the resulting exception is caught and logged.
        /// </summary>
        private void MaskLocalSpecialIcon(int x, int y)
        {
            try
            {
                ScrollRect scrollRect = null;
                switch (x)
                {
                    case 0:
                        scrollRect = m_ScrollOne;
                        break;
                    case 1:
                        scrollRect = m_ScrollTwo;
                        break;
                    case 2:
                        scrollRect = m_ScrollThree;
                        break;
                    case 3:
                        scrollRect = m_ScrollFour;
                        break;
                    case 4:
                        scrollRect = m_ScrollFive;
                        break;
                    default:
                        break;
                }
                UIGame17ScrollWhirlItem[] reelItems = scrollRect.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>();
                reelItems[reelItems.Length - 3 + y].HideImageSprite();
            }
            catch (Exception ex)
            {
                Debug.Log("Hide spcial count error!!!!!!!" + ex.Message);
            }
        }

        /// <summary>
        /// Jumps to the end of settlement. It stops and resets everything and fires the lotus event
        /// with true for each line that has wilds and a multiplier above 1. Then it restarts the
        /// looping line display and reports the spin done at once. The loop repeats
        /// _cubeFlickerTimes times, so a qualifying line raises the event three times with the
        /// defaults. _curWinPayLineInfo must not be null.
        /// </summary>
        private void HandleSkipAniButtonClick()
        {
            StopBothAniAndRestSceneStatus();
            bool[,] shownCells = new bool[5, 3];
            for (int i = 0; i < _cubeFlickerTimes; i++)
            {
                for (int j = 0; j < _curWinPayLineInfo.Length && 0 < _curWinPayLineInfo[j].iLineNum && _curWinPayLineInfo[j].iLineNum < UIGame17Config._PAY_LINE_30_.Length && j < UIGame17Config._PAY_LINE_MAX_SHOW_; j++)
                {
                    int[] payLine = UIGame17Config._PAY_LINE_30_[_curWinPayLineInfo[j].iLineNum];
                    for (int k = 0; k < payLine.Length; k++)
                    {
                        shownCells[k, 2 - payLine[k]] = true;
                    }
                    if (_curWinPayLineInfo[j].WildCnt > 0 && _curWinPayLineInfo[j].SelectMultiplier > 1 && onPlayLianhuaEvent != null)
                    {
                        onPlayLianhuaEvent(obj: true);
                    }
                }
            }
            // The new line loop is stored in _doForWinCor, and a later StopBothAni stops it
            // through that handle.
            _doForWinCor = StartCoroutine(IEPlayWinLine());
            DoSomethingsEndOfWin();
            if (m_SkipButton)
            {
                m_SkipButton.gameObject.SetActive(value: false);
            }
        }

        /// <summary>
        /// The pools are reloaded first to restore the counts the previous spin spent, because the
        /// per-reel fill subtracts from them.
        /// </summary>
        private void CreateFakeReel()
        {
            LoadSymbolPool();
            CreateFakeReel(m_ScrollOne, enDragon_ReelProbability.KEY_REEL1);
            CreateFakeReel(m_ScrollTwo, enDragon_ReelProbability.KEY_REEL2);
            CreateFakeReel(m_ScrollThree, enDragon_ReelProbability.KEY_REEL3);
            CreateFakeReel(m_ScrollFour, enDragon_ReelProbability.KEY_REEL4);
            CreateFakeReel(m_ScrollFive, enDragon_ReelProbability.KEY_REEL5);
            RestSceneStatus();
        }

        /// <summary>
        /// Builds one reel's filler strip. Items 0 to 2 hold the result, the items from 3 up to the
        /// end of the filler get random symbols, and the last three are the resting cells. If the
        /// probability row is missing, the strip stays as it was.
        /// </summary>
        private void CreateFakeReel(ScrollRect targetRect, enDragon_ReelProbability enReel)
        {
            Dragon_ReelProbabilityItem dragonReelProbability = LMMonoSingleton<LocManager>.GetInstance().GetDragonReelProbability(enReel);
            if (dragonReelProbability == null)
            {
                return;
            }
            // includeInactive is needed so filler hidden by the previous spin can be used again.
            UIGame17ScrollWhirlItem[] reelItems = targetRect.content.GetComponentsInChildren<UIGame17ScrollWhirlItem>(includeInactive: true);
            if (reelItems == null)
            {
                Debug.LogError("get reel child error !!!!!!!!! " + targetRect.name);
                return;
            }
            int stripLength = -1;
            // Draws a filler length from three cumulative bands. Example: probabilities 0.3, 0.5
            // and 0.2 give bands [0,30), [30,80) and [80,100), and a draw of 45 picks
            // mFakeSymbol1. A draw past the last band is drawn again, so the loop only ends if the
            // bands cover some of 0 to 99.
            while (stripLength == -1)
            {
                int draw = _rdmNum.Next(0, 100);
                float band0End = dragonReelProbability.mProbability0 * 100f;
                float band1End = (dragonReelProbability.mProbability0 + dragonReelProbability.mProbability1) * 100f;
                float band2End = (dragonReelProbability.mProbability0 + dragonReelProbability.mProbability1 + dragonReelProbability.mProbability2) * 100f;
                if (0f <= draw && draw < band0End)
                {
                    stripLength = dragonReelProbability.mFakeSymbol0;
                    continue;
                }
                if (band0End <= draw && draw < band1End)
                {
                    stripLength = dragonReelProbability.mFakeSymbol1;
                    continue;
                }
                if (band1End <= draw && draw < band2End)
                {
                    stripLength = dragonReelProbability.mFakeSymbol2;
                    continue;
                }
                stripLength = -1;
            }
            // The six extra items make room for the three result cells and the three resting
            // cells.
            stripLength += 6;
            // When the strip is too short, the first item is cloned under the same parent. Each
            // clone gets sibling index 4 in the hierarchy and is appended to the end of the
            // working array, and its scale and rotation are reset.
            if (stripLength > reelItems.Length)
            {
                UIGame17ScrollWhirlItem[] grownItems = new UIGame17ScrollWhirlItem[stripLength];
                reelItems.CopyTo(grownItems, 0);
                for (int i = reelItems.Length; i < stripLength; i++)
                {
                    GameObject templateObj = grownItems[0].gameObject;
                    GameObject cloneObj = UnityEngine.Object.Instantiate(templateObj, templateObj.transform.parent);
                    cloneObj.transform.localScale = Vector3.one;
                    cloneObj.transform.rotation = Quaternion.Euler(Vector3.zero);
                    cloneObj.transform.SetSiblingIndex(4);
                    grownItems[i] = cloneObj.GetComponent<UIGame17ScrollWhirlItem>();
                }
                reelItems = (grownItems.Clone() as UIGame17ScrollWhirlItem[]);
            }
            // From here stripLength marks the end of the filler. Only indices 3 to stripLength - 1 are filled.
            stripLength -= 3;
            // Example: a filler length of 20 gives 26 items, then 23 here, so items 3 to 22 are
            // filled. With 30 items, items 23 to 26 are then hidden and 27 to 29 stay as resting
            // cells.
            for (int j = 3; j < stripLength; j++)
            {
                reelItems[j].gameObject.SetActive(value: true);
                string symbol = string.Empty;
                int poolCount = -1;
                int filledCount = 0;
                // Repeats until a symbol is drawn whose sprite differs from the item above. The
                // empty-symbol test forces at least one draw even when the sprites already differ.
                while (reelItems[j].sprite == reelItems[j - 1].sprite || string.IsNullOrEmpty(symbol))
                {
                    poolCount = -1;
                    // Draws until a symbol has a positive count for this reel in the current game
                    // state. Outside the common and small game every count reads -1, and once all
                    // counts are spent no draw passes, so in those cases the loop keeps drawing.
                    // Indexes go up to GetDragonSymbolCount, so _symbolSortName needs at least
                    // that many entries.
                    while (poolCount <= 0)
                    {
                        int index = _rdmNum.Next(0, LMMonoSingleton<LocManager>.GetInstance().GetDragonSymbolCount());
                        symbol = _symbolSortName[index];
                        if (_symbolPoolDataDic.ContainsKey(symbol))
                        {
                            if (UIGame17Root.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame)
                            {
                                // enReel is cast to an index from 0 to 4, so the reel keys must
                                // have those values.
                                poolCount = _symbolPoolDataDic[symbol].mainReelPool[(int)enReel];
                            }
                            else if (UIGame17Root.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
                            {
                                poolCount = _symbolPoolDataDic[symbol].freeReelPool[(int)enReel];
                            }
                            else
                            {
                                poolCount = -1;
                            }
                        }
                        else
                        {
                            poolCount = -1;
                        }
                    }
                    reelItems[j].sprite = GetCurSpriteBySymbol(symbol);
                    filledCount = 1;
                    if (reelItems[j].sprite == null)
                    {
                        Debug.Log(GameConfig.GetColorContent(5, "Will show symbol is " + symbol));
                    }
                }
                // One draw decides runs. A value below mThreeSameSymbol * 100 copies the symbol to
                // the next two items; otherwise a value below mTwoSameSymbol * 100 copies it to
                // the next one. Each needs room in the strip and enough pool entries. Example:
                // rates 0.1 and 0.3 with a draw of 20 give a pair.
                int runDraw = _rdmNum.Next(0, 100);
                if (stripLength - j >= 3 && runDraw < dragonReelProbability.mThreeSameSymbol * 100f && poolCount >= 3)
                {
                    reelItems[j + 1].sprite = reelItems[j].sprite;
                    reelItems[j + 2].sprite = reelItems[j].sprite;
                    j += 2;
                    filledCount = 3;
                }
                else if (stripLength - j >= 2 && runDraw < dragonReelProbability.mTwoSameSymbol * 100f && poolCount >= 2)
                {
                    reelItems[j + 1].sprite = reelItems[j].sprite;
                    j++;
                    filledCount = 2;
                }
                // Spends one pool entry per filled item. The array inside the struct copy is the
                // stored one, so the count changes in the dictionary.
                if (_symbolPoolDataDic.ContainsKey(symbol))
                {
                    if (UIGame17Root.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame)
                    {
                        _symbolPoolDataDic[symbol].mainReelPool[(int)enReel] -= filledCount;
                    }
                    else if (UIGame17Root.Instance.CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
                    {
                        _symbolPoolDataDic[symbol].freeReelPool[(int)enReel] -= filledCount;
                    }
                }
            }
            // Hides the filler beyond this strip but keeps the last three resting cells active.
            for (int k = stripLength; k < reelItems.Length - 3; k++)
            {
                reelItems[k].gameObject.SetActive(value: false);
            }
        }

        /// <summary>
        /// Returns the display name from column 8, or an empty string for an unknown code.
        /// </summary>
        internal string GetSymbolNameBySymbol(string symbol)
        {
            string result = string.Empty;
            if (_symbolToIconDataDic.ContainsKey(symbol))
            {
                result = _symbolToIconDataDic[symbol].symbolName;
            }
            return result;
        }

        /// <summary>
        /// Maps a symbol code to a sprite for the current game state. Init and common game use
        /// defaultIcon; the turnover state uses jackpotIcon. The small game uses whiteDGIcon,
        /// redDragIcon, blackDGIcon, blueDraIcon or yellowDIcon, whichever matches ChoiceDragonName
        /// against _WILD_NAME_ entries 0 to 4. An unknown code, an unmatched name or another state
        /// leaves iconName empty. A name with no sprite is logged and returns null.
        /// </summary>
        private Sprite GetCurSpriteBySymbol(string willShowSymbol)
        {
            if (string.IsNullOrEmpty(willShowSymbol))
            {
                return null;
            }
            string iconName = string.Empty;
            if (_symbolToIconDataDic.ContainsKey(willShowSymbol))
            {
                switch (UIGame17Root.Instance.CurGameStatus)
                {
                    case Dragons5Proto.enGameState.enGameState_Init:
                    case Dragons5Proto.enGameState.enGameState_In_CommonGame:
                        iconName = _symbolToIconDataDic[willShowSymbol].defaultIcon;
                        break;
                    case Dragons5Proto.enGameState.enGameState_In_SmallGame:
                        if (UIGame17Root.Instance.ChoiceDragonName.Equals(UIGame17Config._WILD_NAME_[0]))
                        {
                            iconName = _symbolToIconDataDic[willShowSymbol].whiteDGIcon;
                        }
                        else if (UIGame17Root.Instance.ChoiceDragonName.Equals(UIGame17Config._WILD_NAME_[1]))
                        {
                            iconName = _symbolToIconDataDic[willShowSymbol].redDragIcon;
                        }
                        else if (UIGame17Root.Instance.ChoiceDragonName.Equals(UIGame17Config._WILD_NAME_[2]))
                        {
                            iconName = _symbolToIconDataDic[willShowSymbol].blackDGIcon;
                        }
                        else if (UIGame17Root.Instance.ChoiceDragonName.Equals(UIGame17Config._WILD_NAME_[3]))
                        {
                            iconName = _symbolToIconDataDic[willShowSymbol].blueDraIcon;
                        }
                        else if (UIGame17Root.Instance.ChoiceDragonName.Equals(UIGame17Config._WILD_NAME_[4]))
                        {
                            iconName = _symbolToIconDataDic[willShowSymbol].yellowDIcon;
                        }
                        else
                        {
                            Debug.LogError("load dragon symbol icon error !!!!");
                        }
                        break;
                    case Dragons5Proto.enGameState.enGameState_In_TURNOVER_DRAGON:
                        iconName = _symbolToIconDataDic[willShowSymbol].jackpotIcon;
                        break;
                    default:
                        Debug.LogError("error to load get symbol icon at unuseful scene !!!!");
                        break;
                }
            }
            if (_scrollIconDic.ContainsKey(iconName))
            {
                return _scrollIconDic[iconName];
            }
            Debug.Log("sptname " + iconName + " is null!!!!!!!!!" + willShowSymbol);
            return null;
        }

        /// <summary>
        /// Rebuilds the per-symbol counts for five main reels and five free reels from
        /// configuration. A duplicate symbol makes Add throw, and the exception is not caught here.
        /// With no pool data an error is logged and the dictionary stays empty, so no symbol passes
        /// the pool check in CreateFakeReel.
        /// </summary>
        private void LoadSymbolPool()
        {
            _symbolPoolDataDic.Clear();
            Dragon_SymbolPoolItem[] bothDragonPool = LMMonoSingleton<LocManager>.GetInstance().GetBothDragonPool();
            if (bothDragonPool != null)
            {
                for (int i = 0; i < bothDragonPool.Length; i++)
                {
                    SymbolPoolData symbolPoolData = default(SymbolPoolData);
                    symbolPoolData.mainReelPool = new int[5];
                    symbolPoolData.mainReelPool[0] = bothDragonPool[i].mMainReel1;
                    symbolPoolData.mainReelPool[1] = bothDragonPool[i].mMainReel2;
                    symbolPoolData.mainReelPool[2] = bothDragonPool[i].mMainReel3;
                    symbolPoolData.mainReelPool[3] = bothDragonPool[i].mMainReel4;
                    symbolPoolData.mainReelPool[4] = bothDragonPool[i].mMainReel5;
                    symbolPoolData.freeReelPool = new int[5];
                    symbolPoolData.freeReelPool[0] = bothDragonPool[i].mFreeReel1;
                    symbolPoolData.freeReelPool[1] = bothDragonPool[i].mFreeReel2;
                    symbolPoolData.freeReelPool[2] = bothDragonPool[i].mFreeReel3;
                    symbolPoolData.freeReelPool[3] = bothDragonPool[i].mFreeReel4;
                    symbolPoolData.freeReelPool[4] = bothDragonPool[i].mFreeReel5;
                    _symbolPoolDataDic.Add(bothDragonPool[i].mSymbol, symbolPoolData);
                }
            }
            else
            {
                Debug.LogError("Get symbol pool error !!!!!");
            }
        }
    }
}
