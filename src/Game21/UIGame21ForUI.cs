/*
 * Drives one game screen's horizontal and vertical layouts side by side: most setters write the
 * same value or state to a horizontal widget and to its vertical twin, so switching orientation
 * shows matching data. Init wires the buttons to private handlers, which either act locally
 * (music, rules, bet menu toggle) or forward to the onBack and onBetChange delegates set by the
 * owner, and OnDestroy removes that wiring. Level display goes through ImageShowForLevel entries
 * indexed by level minus one. The coroutines play timed sequences and keep their DOTween tweens in
 * one shared list, so StopTween can kill them mid-flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Game18;

namespace Game21
{
    /// <summary>
    /// 遊戲UI基本顯示
    /// </summary>
    class UIGame21ForUI : MonoBehaviour
    {
        #region Serilized Data
        #region 横版显示配置【Common】
        /// <summary>
        /// Background colour applied to the images of the active level.
        /// </summary>
        [Header("Resource")]
        [SerializeField]
        private Color m_BGShowCol = Color.white;
        /// <summary>
        /// White with zero alpha, so hidden backgrounds fade to transparent while their GameObjects
        /// stay active.
        /// </summary>
        [SerializeField]
        private Color m_BGHideCol = new Color(1, 1, 1, 0);
        /// <summary>
        /// One entry per level, indexed by level - 1. The vertical list is indexed with the same
        /// numbers, so it needs at least as many entries as this one.
        /// </summary>
        [SerializeField]
        private List<ImageShowForLevel> m_ImageForLevel = new List<ImageShowForLevel>() ;
        [SerializeField]
        private List<ImageShowForLevel> m_ImageForLevelV = new List<ImageShowForLevel>();
        [Header("Horizontal")]
        [SerializeField]
        private UISpriteAnimation m_LevelEliminateAni;
        [SerializeField]
        private UISpriteAnimation m_FreeTriggerAni;
        [SerializeField]
        private GameObject[] m_RootForPlayerMode;
        [SerializeField]
        private GameObject[] m_RootForViewMode;
        [SerializeField]
        private GameObject m_RootForFreeTrigger;
        [SerializeField]
        private GameObject m_RootForFreeGame;
        [SerializeField]
        private GameObject m_RootForFreeGameWin;
        [SerializeField]
        private UnityEngine.UI.Text m_PeriodeIdText;
        [SerializeField]
        private UnityEngine.UI.Text m_RoomIdText;
        [SerializeField]
        private GameObject m_BetMenuRoot;
        [SerializeField]
        private GameObject m_BetMenuButtonPrefab;
        [SerializeField]
        private GameObject m_BetMenuButtonGo;
        [SerializeField]
        private UnityEngine.UI.Text m_WinText;
        [SerializeField]
        private Text m_LevelInfoText;
        [SerializeField]
        private Text m_BetText;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeTriggerText;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeMultiText;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeGameCurText;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeGameTotalText;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeGameWinText;
        [SerializeField]
        private Button m_BackBtn;
        [SerializeField]
        private Button m_MusicBtn;
        [SerializeField]
        private Button m_RuleBtn;
        [SerializeField]
        private Button m_BetMenuRootBtn;
        [SerializeField]
        private Button m_BetReduceBtn;
        [SerializeField]
        private Button m_BetRaiseBtn;
        [SerializeField]
        private RectTransform m_FreeTriggerMoveRt;
        [SerializeField]
        private RectTransform m_FreeTriggerGrayRt;
        [SerializeField]
        private RectTransform m_FreeWinScaleRootRt;
        [SerializeField]
        private RectTransform m_FreeMulitTextLightRt;
        #endregion

        #region 直版显示配置【Common】
        [Space(10)]
        [Header("Vertical")]
        [SerializeField]
        private UISpriteAnimation m_LevelEliminateAniV;
        [SerializeField]
        private UISpriteAnimation m_FreeTriggerAniV;

        [SerializeField]
        private GameObject[] m_RootForPlayerModeV;
        [SerializeField]
        private GameObject[] m_RootForViewModeV;
        [SerializeField]
        private GameObject m_RootForFreeTriggerV;
        [SerializeField]
        private GameObject m_RootForFreeGameV;
        [SerializeField]
        private GameObject m_RootForFreeGameWinV;

        [SerializeField]
        private GameObject m_BetMenuRootV;
        [SerializeField]
        private GameObject m_BetMenuButtonPrefabV;
        [SerializeField]
        private GameObject m_BetMenuButtonGoV;
        [SerializeField]
        private UnityEngine.UI.Text m_PeriodeIdTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_RoomIdTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_WinTextV;
        [SerializeField]
        private Text m_LevelInfoTextV;
        [SerializeField]
        private Text m_BetTextV;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeTriggerTextV;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeMultiTextV;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeGameCurTextV;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeGameTotalTextV;
        [SerializeField]
        private UIGame18ImageNumberText m_FreeGameWinTextV;
        [SerializeField]
        private Button m_BackBtnV;
        [SerializeField]
        private Button m_MusicBtnV;
        [SerializeField]
        private Button m_RuleBtnV;
        [SerializeField]
        private Button m_BetMenuRootBtnV;
        [SerializeField]
        private Button m_BetReduceBtnV;
        [SerializeField]
        private Button m_BetRaiseBtnV;
        [SerializeField]
        private RectTransform m_FreeTriggerMoveRtV;
        [SerializeField]
        private RectTransform m_FreeTriggerGrayRtV;
        [SerializeField]
        private RectTransform m_FreeWinScaleRootRtV;
        [SerializeField]
        private RectTransform m_FreeMulitTextLightRtV;

        #endregion
        /// <summary>
        /// Groups the background images and the level badge objects (root, sprite, light) of one
        /// level, so the screen can show, hide or cross-fade a level as a unit. The null checks let
        /// a level leave out any badge object, but m_BgImg must be assigned because every method
        /// iterates it.
        /// </summary>
        [Serializable]
        public class ImageShowForLevel
        {
            public List<Image> m_BgImg;
            public GameObject m_LevelRootGo;
            public GameObject m_LevelSpriteGo;
            public GameObject m_LevelLightGo;

            /// <summary>
            /// Sets every background image to the given colour at once, with no tween; an empty
            /// list does nothing.
            /// </summary>
            public void ShowBg(Color showCol)
            {
                m_BgImg.ForEach(x => x.color = showCol);
            }

            /// <summary>
            /// Resets the badge to its start pose: root and sprite visible, sprite at scale 1,
            /// light unrotated and at scale zero. PlayLevelChangeLightWhirl grows the light and
            /// sprite from this pose.
            /// </summary>
            public void ShowLevelStatus()
            {
                if (m_LevelRootGo != null)
                {
                    m_LevelRootGo.gameObject.SetActive(true);
                }
                if (m_LevelSpriteGo != null)
                {
                    m_LevelSpriteGo.SetActive(true);
                    m_LevelSpriteGo.transform.localScale = Vector3.one;
                }
                if (m_LevelLightGo != null)
                {
                    m_LevelLightGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    m_LevelLightGo.transform.localScale = Vector3.zero;
                }
            }

            /// <summary>
            /// Makes the backgrounds transparent through the colour and deactivates the badge root;
            /// the sprite and light keep their transforms until the next ShowLevelStatus.
            /// </summary>
            public void Hide(Color hideCol)
            {
                m_BgImg.ForEach(x => x.color = hideCol);
                if (m_LevelRootGo != null)
                {
                    m_LevelRootGo.gameObject.SetActive(false);
                }
            }

            /// <summary>
            /// Snaps each image to startCol before tweening, so the fade starts from a known colour
            /// even if an earlier tween left it halfway. The returned tweens are index-matched to
            /// m_BgImg and run for _TIME_LIGHT_TO_HIDE_.
            /// </summary>
            public Tweener[] PlayBgColorChange(Color startCol, Color endCol)
            {
                Tweener[] tws = new Tweener[m_BgImg.Count];
                for (int i = 0; i < m_BgImg.Count; i++)
                {
                    m_BgImg[i].color = startCol;
                    tws[i] = m_BgImg[i].DOColor(endCol, UIGame21Config._TIME_LIGHT_TO_HIDE_);
                }
                return tws;
            }
        }
        #endregion

        #region Data
        #region excute Action regist
        /// <summary>
        /// Invoked by the back buttons of both layouts; nothing happens while it is unassigned.
        /// </summary>
        internal Action onBackEvent;
        /// <summary>
        /// Receives the index of the tapped bet menu entry in the array given to SetBetMenuShow,
        /// not the bet value.
        /// </summary>
        internal Action<int> onBetChangeByMenuEvent;
        /// <summary>
        /// Receives -1 from a reduce button and +1 from a raise button.
        /// </summary>
        internal Action<int> onBetChangeBySideBtnEvent;
        #endregion

        #region private member
        /// <summary>
        /// Start as empty arrays, not null, so the first ClearAllBetMenuButton has nothing to
        /// destroy; they are set to null once cleared.
        /// </summary>
        private Button[] _BetMenuButtons = new Button[0];
        private Button[] _BetMenuButtonsV = new Button[0];
        /// <summary>
        /// Count-up tween of the WIN text. Its OnKill callback resets the field to null, so a
        /// non-null value means a count is running.
        /// </summary>
        private Tweener _winTextTw = null;
        /// <summary>
        /// Looping rotations of the free-game multiplier light: slot 0 horizontal, slot 1 vertical.
        /// SetShowStatus kills and rebuilds them; StopTween leaves them alone.
        /// </summary>
        private Tweener[] _freeMultiLightTw = new Tweener[2];
        /// <summary>
        /// Tweens started by the coroutines. StopTween kills them all; a coroutine that runs to its
        /// end only clears the list, because by then its tweens have finished.
        /// </summary>
        private List<Tweener> _aniTwLst = new List<Tweener>();
        /// <summary>
        /// Scale the level light and sprite grow to during the whirl.
        /// </summary>
        private Vector3 _lightMaxBig = new Vector3(1.2f, 1.2f, 1.2f);
        /// <summary>
        /// Anchored position the flying free-trigger icon moves to; the value is not explained
        /// here.
        /// </summary>
        private Vector2 _freemoveEndPst = new Vector2(3, 52);
        private Vector3 _freemoveEndScale = new Vector3(2.5f, 2.5f, 2.5f);
        /// <summary>
        /// Used both as the duration of the trigger icon's move and scale tweens and as the wait
        /// before the animation swap, so the swap happens right when they end.
        /// </summary>
        private float _freeMoveTime = 1f;
        private float _freeWinTextJumpTime = 2f;
        #endregion

        #endregion

        #region 
        /// <summary>
        /// Meant to run once before use: every call adds another set of listeners. The music icon
        /// shows the opposite of the stored sound flag, so a flag of true, music on, hides the mute
        /// icon.
        /// </summary>
        internal void Init()
        {
            SetTotalWin(0);

            SetMusicBtnStatus(!UIGame21Config.GetBGSoundStatus());
            m_LevelEliminateAni.gameObject.SetActive(false);
            m_LevelEliminateAniV.gameObject.SetActive(false);

            m_BackBtn.onClick.AddListener(HandleBackBtnClick);
            m_BackBtnV.onClick.AddListener(HandleBackBtnClick);

            m_MusicBtn.onClick.AddListener(HandleMusicBtnClick);
            m_MusicBtnV.onClick.AddListener(HandleMusicBtnClick);

            m_RuleBtn.onClick.AddListener(HandleRuleBtnClick);
            m_RuleBtnV.onClick.AddListener(HandleRuleBtnClick);
            // These listeners are lambdas, so OnDestroy cannot remove them by reference and has to
            // use RemoveAllListeners.
            m_BetReduceBtn.onClick.AddListener(() => HandleBetChangeBySide(-1));
            m_BetReduceBtnV.onClick.AddListener(() => HandleBetChangeBySide(-1));
            m_BetRaiseBtn.onClick.AddListener(() => HandleBetChangeBySide(+1));
            m_BetRaiseBtnV.onClick.AddListener(() => HandleBetChangeBySide(+1));
            m_BetMenuRootBtn.onClick.AddListener(HandleBetMenuBtnClick);
            m_BetMenuRootBtnV.onClick.AddListener(HandleBetMenuBtnClick);
        }

        /// <summary>
        /// Named handlers are removed one by one; the side and menu-root buttons got anonymous
        /// lambdas and are cleared whole. The menu entries made by SetBetMenuShow are destroyed
        /// with this object's hierarchy only if they are its children.
        /// </summary>
        private void OnDestroy()
        {
            m_BackBtn.onClick.RemoveListener(HandleBackBtnClick);
            m_BackBtnV.onClick.RemoveListener(HandleBackBtnClick);

            m_MusicBtn.onClick.RemoveListener(HandleMusicBtnClick);
            m_MusicBtnV.onClick.RemoveListener(HandleMusicBtnClick);

            m_RuleBtn.onClick.RemoveListener(HandleRuleBtnClick);
            m_RuleBtnV.onClick.RemoveListener(HandleRuleBtnClick);

            _BetMenuButtons = null;
            _BetMenuButtonsV = null;
            m_BetReduceBtn.onClick.RemoveAllListeners();
            m_BetReduceBtnV.onClick.RemoveAllListeners();
            m_BetRaiseBtn.onClick.RemoveAllListeners();
            m_BetRaiseBtnV.onClick.RemoveAllListeners();
            m_BetMenuRootBtn.onClick.RemoveAllListeners();
            m_BetMenuRootBtnV.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Cuts any running sequence short: kills the coroutine tweens and the WIN count, stops and
        /// hides the level eliminate animation, and hides the free-trigger and free-win overlays.
        /// It does not stop the coroutines, which go on with their next steps after their waits.
        /// </summary>
        internal void StopTween()
        {
            _aniTwLst.ForEach(x => { x.Kill(); });
            _aniTwLst.Clear();
            if (_winTextTw != null)
            {
                _winTextTw.Kill();
                _winTextTw = null;
            }
            this.m_LevelEliminateAni.Stop();
            this.m_LevelEliminateAniV.Stop();
            this.m_LevelEliminateAni.gameObject.SetActive(false);
            this.m_LevelEliminateAniV.gameObject.SetActive(false);
            this.m_RootForFreeTrigger.SetActive(false);
            this.m_RootForFreeTriggerV.SetActive(false);
            this.m_RootForFreeGameWin.SetActive(false);
            this.m_RootForFreeGameWinV.SetActive(false);
        }

        private void HandleRuleBtnClick()
        {
            // Plays the click sound, then opens the rule page with the game name string as its
            // argument.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_BUTTON_CLICL));
            UGUITools.Push(UGUITools.S_GAME21_RULEPAGE, GameConfig.enGameName.BirdsParty.ToString());
        }

        private void HandleMusicBtnClick()
        {
            // The flag read is true while music is on and the setter takes a mute flag, so writing
            // it back switches the music over; the button then shows the new mute state.
            if (UIGame21Config.GetBGSoundStatus())
            {
                UIGame21Config.SetBGSoundStatus(true);
                SetMusicBtnStatus(true);
            }
            else
            {
                UIGame21Config.SetBGSoundStatus(false);
                SetMusicBtnStatus(false);
            }
        }

        /// <summary>
        /// The mute icon is child index 1 of each music button. A button with fewer than two
        /// children throws, and the error is only logged, so the rest of the screen keeps working.
        /// </summary>
        private void SetMusicBtnStatus(bool isMuteNow)
        {
            try
            {
                m_MusicBtn.transform.GetChild(1).gameObject.SetActive(isMuteNow);
                m_MusicBtnV.transform.GetChild(1).gameObject.SetActive(isMuteNow);
            }
            catch (System.Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        /// <summary>
        /// back btn click
        /// </summary>
        private void HandleBackBtnClick()
        {
            if (onBackEvent != null)
            {
                onBackEvent();
            }
        }

        /// <summary>
        /// Player mode shows the betting controls; view mode shows the other roots and disables bet
        /// reduce and raise. The vertical arrays are indexed with the horizontal lengths, so each
        /// must be at least as long as its horizontal counterpart.
        /// </summary>
        internal void SetPlayerIsMe(bool isMe)
        {
            for (int i = 0; i < m_RootForPlayerMode.Length; i++)
            {
                m_RootForPlayerMode[i].SetActive(isMe);
                m_RootForPlayerModeV[i].SetActive(isMe);
            }
            for (int i = 0; i < m_RootForViewMode.Length; i++)
            {
                m_RootForViewMode[i].SetActive(!isMe);
                m_RootForViewModeV[i].SetActive(!isMe);
            }
            m_BetMenuButtonGo.SetActive(isMe);
            m_BetMenuButtonGoV.SetActive(isMe);
            m_BetReduceBtn.interactable = isMe;
            m_BetReduceBtnV.interactable = isMe;
            m_BetRaiseBtn.interactable = isMe;
            m_BetRaiseBtnV.interactable = isMe;
        }

        /// <summary>
        /// Rebuilds the whole state screen from scratch: every level hidden, free-game overlays
        /// off, and both looping multiplier lights killed so they do not stack when this runs
        /// again. For the common states, level is 1-based: level 2 lights m_ImageForLevel[1], and a
        /// level outside 1..Count throws from the list indexer.
        /// </summary>
        internal void SetShowStatus(BirdsPartyProto.enGameState gameStatus, int level)
        {
            m_ImageForLevel.ForEach(x => { x.Hide(m_BGHideCol); });
            m_ImageForLevelV.ForEach(x => { x.Hide(m_BGHideCol); });
            m_RootForFreeTrigger.SetActive(false);
            m_RootForFreeTriggerV.SetActive(false);
            m_RootForFreeGame.SetActive(false);
            m_RootForFreeGameV.SetActive(false);
            if (_freeMultiLightTw[0] != null)
            {
                _freeMultiLightTw[0].Kill();
                _freeMultiLightTw[0] = null;
            }
            if (_freeMultiLightTw[1] != null)
            {
                _freeMultiLightTw[1].Kill();
                _freeMultiLightTw[1] = null;
            }
            SetLevelStatus(level);
            switch (gameStatus)
            {
                case BirdsPartyProto.enGameState.enGameState_Init:
                case BirdsPartyProto.enGameState.enGameState_In_CommonGame:
                    m_ImageForLevel[(level - 1)].ShowBg(m_BGShowCol);
                    m_ImageForLevelV[(level - 1)].ShowBg(m_BGShowCol);
                    SetAllOfBetBtnStatus(true);
                    break;
                case BirdsPartyProto.enGameState.enGameState_In_SmallGame:
                    // The small game uses the _LEVEL_3_ constant directly as the list index, with
                    // no subtraction, and locks every bet control.
                    m_ImageForLevel[UIGame21Config._LEVEL_3_].ShowBg(m_BGShowCol);
                    m_ImageForLevelV[UIGame21Config._LEVEL_3_].ShowBg(m_BGShowCol);
                    SetAllOfBetBtnStatus(false);
                    m_RootForFreeGame.SetActive(true);
                    m_RootForFreeGameV.SetActive(true);
                    // Each light turns from 0 to 180 degrees in 3 seconds at constant speed, and
                    // SetLoops(-1) repeats this until SetShowStatus kills it.
                    Vector3 endEuler = new Vector3(0, 0, 180);
                    this.m_FreeMulitTextLightRt.localRotation = Quaternion.Euler(Vector3.zero);
                    this.m_FreeMulitTextLightRtV.localRotation = Quaternion.Euler(Vector3.zero);
                    _freeMultiLightTw[0] = this.m_FreeMulitTextLightRt.DORotate(endEuler, 3, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1);
                    _freeMultiLightTw[1] = this.m_FreeMulitTextLightRtV.DORotate(endEuler, 3, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns the 1-based level into an index and shows only that badge. For example, level 3
        /// gives index 2, so entry 2 is reset to its start pose and entries 0, 1 and 3 onward are
        /// hidden; level 0 or one past the count hides all of them.
        /// </summary>
        internal void SetLevelStatus(int level)
        {
            level--;
            for (int i = 0; i < m_ImageForLevel.Count; i++)
            {
                if (i == level)
                {
                    m_ImageForLevel[i].ShowLevelStatus();
                    m_ImageForLevelV[i].ShowLevelStatus();
                }
                else
                {
                    m_ImageForLevel[i].Hide(m_BGHideCol);
                    m_ImageForLevelV[i].Hide(m_BGHideCol);
                }
            }
        }

        /// <summary>
        /// Writes text like "2 / 5" to both layouts.
        /// </summary>
        internal void SetLevelCount(int cur, int total)
        {
            string levelText = string.Format("{0} / {1}", cur, total);
            m_LevelInfoText.text = levelText;
            m_LevelInfoTextV.text = levelText;
        }

        internal void SetFreeGameCount(int cur, int total)
        {
            m_FreeGameCurText.text = cur.ToString();
            m_FreeGameCurTextV.text = cur.ToString();
            m_FreeGameTotalText.text = total.ToString();
            m_FreeGameTotalTextV.text = total.ToString();
        }

        internal void SetFreeGameMulti(int multi)
        {
            m_FreeMultiText.text = multi.ToString();
            m_FreeMultiTextV.text = multi.ToString();
        }

        /// <summary>
        /// Cross-fades the backgrounds from the current level to the target one: the current
        /// level's images go from show to hide colour while the target's go the other way, both
        /// over _TIME_LIGHT_TO_HIDE_. Both arguments are 1-based. The coroutine waits the same
        /// time, so the fade has finished when the caller resumes after yielding on it.
        /// </summary>
        internal IEnumerator PlayBgAlphaChange(int curLevel, int targetLevel)
        {
            curLevel -= 1;
            targetLevel -= 1;
            _aniTwLst.AddRange(m_ImageForLevel[curLevel].PlayBgColorChange(m_BGShowCol, m_BGHideCol));
            _aniTwLst.AddRange(m_ImageForLevelV[curLevel].PlayBgColorChange(m_BGShowCol, m_BGHideCol));
            _aniTwLst.AddRange(m_ImageForLevel[targetLevel].PlayBgColorChange(m_BGHideCol, m_BGShowCol));
            _aniTwLst.AddRange(m_ImageForLevelV[targetLevel].PlayBgColorChange(m_BGHideCol, m_BGShowCol));
            yield return new WaitForSeconds(UIGame21Config._TIME_LIGHT_TO_HIDE_);
            _aniTwLst.Clear();
        }

        /// <summary>
        /// The vertical text copies the horizontal string, so both show the same float formatting.
        /// </summary>
        internal void SetBetInfo(float betCount)
        {
            m_BetText.text = betCount.ToString();
            m_BetTextV.text = m_BetText.text;
        }

        /// <summary>
        /// Builds the dropdown from betArry. A null or empty array, or a missing prefab, leaves
        /// both menus empty, because clearing has already happened.
        /// </summary>
        internal void SetBetMenuShow(int[] betArry)
        {
            // Old buttons under both menu roots are destroyed first, so calling this again does
            // not stack menus.
            ClearAllBetMenuButton();
            if (betArry == null || betArry.Length == 0)
            {
                return;
            }
            if (m_BetMenuButtonPrefab == null)
            {
                return;
            }
            _BetMenuButtons = new Button[betArry.Length];
            _BetMenuButtonsV = new Button[betArry.Length];
            // Buttons are made from the last bet to the first. For three bets, i = 2, 1, 0 asks
            // for sibling positions 1, 2, 3, so bet 0 sits below the others and position 0 is left
            // to whatever child came first.
            for (int i = betArry.Length - 1; i >= 0; i--)
            {
                // A for-loop variable is shared by every iteration, so the lambdas would all see
                // its final value; the copy j gives each button its own index.
                int j = i;
                GameObject bet_Go = GameObject.Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                bet_Go.name = i.ToString();
                bet_Go.SetActive(true);
                bet_Go.transform.localScale = Vector3.one;
                bet_Go.transform.SetSiblingIndex(betArry.Length - i);
                Button bet_Btn = bet_Go.GetComponent<Button>();
                // The instance is kept only if it carries a Button; otherwise it is destroyed and
                // that array slot stays null, which ClearAllBetMenuButton skips.
                if (bet_Btn == null)
                {
                    UnityEngine.Object.Destroy(bet_Go);
                }
                else
                {
                    bet_Btn.onClick.AddListener(() => { HandleBetChange(j); });
                    bet_Btn.GetComponentInChildren<Text>(true).text = betArry[i].ToString();
                    _BetMenuButtons[i] = bet_Btn;

                    // The vertical copy is built only when the vertical prefab field is assigned,
                    // and it is placed under the vertical menu root with the same name, sibling
                    // position and index as its horizontal twin.
                    if (m_BetMenuButtonPrefabV != null)
                    {
                        bet_Go = GameObject.Instantiate(m_BetMenuButtonPrefab, m_BetMenuRootV.transform);
                        bet_Go.name = i.ToString();
                        bet_Go.SetActive(true);
                        bet_Go.transform.localScale = Vector3.one;
                        bet_Go.transform.SetSiblingIndex(betArry.Length - i);
                        bet_Btn = bet_Go.GetComponent<Button>();
                        if (bet_Btn == null)
                        {
                            UnityEngine.Object.Destroy(bet_Btn);
                        }
                        else
                        {
                            bet_Btn.onClick.AddListener(() => { HandleBetChange(j); });
                            bet_Btn.GetComponentInChildren<Text>(true).text = betArry[i].ToString();
                            _BetMenuButtonsV[i] = bet_Btn;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides both dropdowns; the entries stay built for the next opening.
        /// </summary>
        internal void HideBetMenu()
        {
            m_BetMenuRoot.gameObject.SetActive(false);
            m_BetMenuRootV.gameObject.SetActive(false);
        }

        /// <summary>
        /// Also closes an open dropdown when locking, because otherwise its entries would stay on
        /// screen and usable while the root button is disabled.
        /// </summary>
        private void SetAllOfBetBtnStatus(bool isCanClick)
        {
            m_BetMenuRootBtn.interactable = isCanClick;
            m_BetMenuRootBtnV.interactable = isCanClick;
            if (!isCanClick)
            {
                m_BetMenuRoot.SetActive(false);
                m_BetMenuRootV.SetActive(false);
            }
            m_BetReduceBtn.interactable = isCanClick;
            m_BetReduceBtnV.interactable = isCanClick;
            m_BetRaiseBtn.interactable = isCanClick;
            m_BetRaiseBtnV.interactable = isCanClick;
        }

        private void ClearAllBetMenuButton()
        {
            // Destroy only takes effect at the end of the frame, so the old buttons still exist
            // under the roots while the new ones are created in the same call. The buttons made
            // last time are destroyed from both menus, found even while a menu root is hidden.
            foreach (Button[] buttons in new[] { _BetMenuButtons, _BetMenuButtonsV })
            {
                for (int i = 0; buttons != null && i < buttons.Length; i++)
                {
                    if (buttons[i] != null)
                    {
                        UnityEngine.Object.Destroy(buttons[i].gameObject);
                    }
                }
            }
            _BetMenuButtons = null;
            _BetMenuButtonsV = null;
        }
        #endregion

        #region event handle
        /// <summary>
        /// Forwards the menu index untouched; the delegate owner maps it to a bet value.
        /// </summary>
        private void HandleBetChange(int index)
        {
            if (onBetChangeByMenuEvent != null)
            {
                onBetChangeByMenuEvent(index);
            }
        }

        private void HandleBetChangeBySide(int side)
        {
            if (onBetChangeBySideBtnEvent != null)
            {
                onBetChangeBySideBtnEvent(side);
            }
        }

        /// <summary>
        /// Reads only the horizontal root and gives both roots the opposite state, so the two menus
        /// open and close together even if they were out of step.
        /// </summary>
        private void HandleBetMenuBtnClick()
        {
            bool isShow = m_BetMenuRoot.activeSelf;
            m_BetMenuRoot.SetActive(!isShow);
            m_BetMenuRootV.SetActive(!isShow);
        }
        #endregion

        /// <summary>
        /// The vertical text copies the finished horizontal string, so the "Periode: " prefix is
        /// written in one place.
        /// </summary>
        internal void SetPeriode(long periode)
        {
            m_PeriodeIdText.text = "Periode: " + periode.ToString();
            m_PeriodeIdTextV.text = m_PeriodeIdText.text;
        }

        internal void SetRoomId(string roomId)
        {
            m_RoomIdText.text = "Room: " + roomId ;
            m_RoomIdTextV.text = m_RoomIdText.text;
        }

        /// <summary>
        /// Formats the amount with thousands separators and the "WIN " prefix, which is four
        /// characters long; SetTotalWinWithAni depends on that length when it parses the text back.
        /// </summary>
        internal void SetTotalWin(long totalWin)
        {
            m_WinText.text = "WIN " + MoneyConvert.GetThousandsSeparator(totalWin) ;
            m_WinTextV.text = m_WinText.text;
        }

        //Text Format Is 「WIN 0.00」
        internal void SetTotalWinWithAni(long totalWin)
        {
            if (_winTextTw != null)
            {
                _winTextTw.Kill();
            }
            //get origin number.
            StringBuilder builder = new StringBuilder(m_WinText.text);
            // Strips "WIN " and the separators to recover the shown number, so the count continues
            // from what the player sees. For example, "WIN 1,250" becomes "1250", and the tween
            // runs from 1250 to totalWin. If what is left is not a whole number, TryParse leaves
            // startNum at 0 and the count starts from zero.
            builder.Remove(0, 4);
            builder.Replace(",", string.Empty);
            long startNum = 0 ;
            long.TryParse(builder.ToString(), out startNum);
            // Each tween step converts the float to a long and rewrites both texts through
            // SetTotalWin, so the last frame shows totalWin in the same format as a direct call.
            _winTextTw = DOTween.To(x => SetTotalWin(UIGame21Config.FloatToLong(x)), startNum, totalWin, UIGame21Config._TEXT_JUMP_TIME_WIN_).OnKill(() => _winTextTw = null);
        }

        /// <summary>
        /// The trigger positions are world positions, one per layout. A gray marker stays at the
        /// trigger spot while a copy flies to the header and grows to 2.5x over _freeMoveTime. The
        /// copy is then swapped for the sprite animation and the multiplier text, which is also
        /// written to the free-game multiplier display. After 3 more seconds the whole trigger
        /// overlay is hidden again.
        /// </summary>
        internal IEnumerator PlayFreeGameTrigger(int mulite, Vector3 triggerPst,Vector3 triggerPstV)
        {
            m_RootForFreeTrigger.SetActive(true);
            m_RootForFreeTriggerV.SetActive(true);
            m_FreeTriggerGrayRt.position = triggerPst;
            m_FreeTriggerGrayRt.gameObject.SetActive(true);
            m_FreeTriggerGrayRtV.position = triggerPstV;
            m_FreeTriggerGrayRtV.gameObject.SetActive(true);
            m_FreeTriggerMoveRt.position = triggerPst;
            m_FreeTriggerMoveRt.localScale = Vector3.one;
            m_FreeTriggerMoveRt.gameObject.SetActive(true);
            m_FreeTriggerMoveRtV.position = triggerPstV;
            m_FreeTriggerMoveRtV.localScale = Vector3.one;
            m_FreeTriggerMoveRtV.gameObject.SetActive(true);
            m_FreeTriggerAni.gameObject.SetActive(false);
            m_FreeTriggerAniV.gameObject.SetActive(false);
            m_FreeTriggerText.gameObject.SetActive(false);
            m_FreeTriggerTextV.gameObject.SetActive(false);
            // The move tween works on anchored position while the start was set as a world
            // position, so the flight ends at the same anchored spot whatever the trigger's
            // position was.
            _aniTwLst.Add(m_FreeTriggerMoveRt.DOAnchorPos(_freemoveEndPst, _freeMoveTime, false));
            _aniTwLst.Add(m_FreeTriggerMoveRt.DOScale(_freemoveEndScale, _freeMoveTime));
            _aniTwLst.Add(m_FreeTriggerMoveRtV.DOAnchorPos(_freemoveEndPst, _freeMoveTime, false));
            _aniTwLst.Add(m_FreeTriggerMoveRtV.DOScale(_freemoveEndScale, _freeMoveTime));
            yield return new WaitForSeconds(_freeMoveTime);
            m_FreeTriggerMoveRt.gameObject.SetActive(false);
            m_FreeTriggerMoveRtV.gameObject.SetActive(false);
            m_FreeTriggerAni.gameObject.SetActive(true);
            m_FreeTriggerAni.PlayFromStart(true);
            m_FreeTriggerAniV.gameObject.SetActive(true);
            m_FreeTriggerAniV.PlayFromStart(true);
            m_FreeTriggerText.text = mulite.ToString();
            m_FreeTriggerTextV.text = m_FreeTriggerText.text;
            m_FreeTriggerText.gameObject.SetActive(true);
            m_FreeTriggerTextV.gameObject.SetActive(true);
            m_FreeMultiText.text = m_FreeTriggerText.text;
            m_FreeMultiTextV.text = m_FreeTriggerText.text;
            yield return new WaitForSeconds(3f);
            _aniTwLst.Clear();
            m_RootForFreeTrigger.SetActive(false);
            m_RootForFreeTriggerV.SetActive(false);
        }

        /// <summary>
        /// StopTween runs first, so any other running sequence's tweens are killed and the trigger
        /// overlay closes before the payout panel appears. The panel pops from scale 0 to 1 in 1
        /// second, the amount counts up from 0 over _freeWinTextJumpTime, and the panel stays 3
        /// more seconds before hiding, about 6 seconds in all.
        /// </summary>
        internal IEnumerator PlayFreeGameOver(long totalWin)
        {
            StopTween();
            m_RootForFreeGameWin.SetActive(true);
            m_RootForFreeGameWinV.SetActive(true);
            m_FreeGameWinText.gameObject.SetActive(false);
            m_FreeGameWinTextV.gameObject.SetActive(false);
            m_FreeWinScaleRootRt.localScale = Vector3.zero;
            m_FreeWinScaleRootRtV.localScale = Vector3.zero;
            _aniTwLst.Add(m_FreeWinScaleRootRt.DOScale(Vector3.one, 1f));
            _aniTwLst.Add(m_FreeWinScaleRootRtV.DOScale(Vector3.one, 1f));

            yield return new WaitForSeconds(1f);
            m_FreeGameWinText.gameObject.SetActive(true);
            m_FreeGameWinTextV.gameObject.SetActive(true);
            // The text is reset to "0" before the count starts, so the panel never shows an old
            // total while the count begins.
            m_FreeGameWinText.text = "0";
            m_FreeGameWinTextV.text = "0";
            _aniTwLst.Add(UIGame21Config.DoTextJump(m_FreeGameWinText, 0, totalWin, _freeWinTextJumpTime));
            _aniTwLst.Add(UIGame21Config.DoTextJump(m_FreeGameWinTextV, 0, totalWin, _freeWinTextJumpTime));
            yield return new WaitForSeconds(_freeWinTextJumpTime);
            _aniTwLst.Clear();
            yield return new WaitForSeconds(3f);
            m_RootForFreeGameWin.SetActive(false);
            m_RootForFreeGameWinV.SetActive(false);
        }

        /// <summary>
        /// level is 1-based. The light spins to 180 degrees over the full totalWaitTime, while
        /// light and sprite grow to _lightMaxBig, hold, then shrink. The eliminate animation runs
        /// for whatever time is left. With a total of 5 and config times of 0.5 to grow and 1 to
        /// hold, remainTime is 5 - 0.5 - 1 = 3.5 seconds of animation. The whole coroutine lasts
        /// totalWaitTime.
        /// </summary>
        internal IEnumerator PlayLevelChangeLightWhirl(int level, float totalWaitTime)
        {
            level -= 1;
            float remainTime = totalWaitTime;
            _aniTwLst.Add(m_ImageForLevel[level].m_LevelLightGo.transform.DOLocalRotate(new Vector3(0, 0, 180), totalWaitTime, RotateMode.Fast));
            _aniTwLst.Add(m_ImageForLevelV[level].m_LevelLightGo.transform.DOLocalRotate(new Vector3(0, 0, 180), totalWaitTime, RotateMode.Fast));
            _aniTwLst.Add(m_ImageForLevel[level].m_LevelLightGo.transform.DOScale(_lightMaxBig, UIGame21Config._TIME_LIGHT_TO_BIG_));
            _aniTwLst.Add(m_ImageForLevelV[level].m_LevelLightGo.transform.DOScale(_lightMaxBig, UIGame21Config._TIME_LIGHT_TO_BIG_));
            _aniTwLst.Add(m_ImageForLevel[level].m_LevelSpriteGo.transform.DOScale(_lightMaxBig, UIGame21Config._TIME_LIGHT_TO_BIG_));
            _aniTwLst.Add(m_ImageForLevelV[level].m_LevelSpriteGo.transform.DOScale(_lightMaxBig, UIGame21Config._TIME_LIGHT_TO_BIG_));
            remainTime -= UIGame21Config._TIME_LIGHT_TO_BIG_;
            yield return new WaitForSeconds(UIGame21Config._TIME_LIGHT_TO_BIG_);
            remainTime -= UIGame21Config._TIME_LIGHT_IN_BIG_;
            yield return new WaitForSeconds(UIGame21Config._TIME_LIGHT_IN_BIG_);
            // The shrink reuses the grow duration and starts together with the eliminate
            // animation, so the badge disappears while that animation plays.
            _aniTwLst.Add(m_ImageForLevel[level].m_LevelLightGo.transform.DOScale(Vector3.zero, UIGame21Config._TIME_LIGHT_TO_BIG_));
            _aniTwLst.Add(m_ImageForLevelV[level].m_LevelLightGo.transform.DOScale(Vector3.zero, UIGame21Config._TIME_LIGHT_TO_BIG_));
            _aniTwLst.Add(m_ImageForLevel[level].m_LevelSpriteGo.transform.DOScale(Vector3.zero, UIGame21Config._TIME_LIGHT_TO_BIG_));
            _aniTwLst.Add(m_ImageForLevelV[level].m_LevelSpriteGo.transform.DOScale(Vector3.zero, UIGame21Config._TIME_LIGHT_TO_BIG_));
            m_LevelEliminateAni.gameObject.SetActive(true);
            m_LevelEliminateAniV.gameObject.SetActive(true);
            m_LevelEliminateAni.PlayFromStart(true);
            m_LevelEliminateAniV.PlayFromStart(true);
            // If totalWaitTime is shorter than the grow and hold times together, remainTime is
            // negative, and a negative wait should end on the next frame, so the animation stops
            // at once.
            yield return new WaitForSeconds(remainTime);
            m_LevelEliminateAni.Stop();
            m_LevelEliminateAniV.Stop();
            m_LevelEliminateAni.gameObject.SetActive(false);
            m_LevelEliminateAniV.gameObject.SetActive(false);
        }
    }
}
