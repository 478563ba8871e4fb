/*
 * Drives the game's button panel, which has two parallel sets of controls, an H set and a V set,
 * updated in pairs so they stay in step. MyStart must run first: it wires every button to a
 * private handler and builds the auto-count menu, and OnDestroy removes those listeners again.
 * Most handlers play a click sound and forward to UIGame17NewRoot.Instance, which holds the game
 * state and sends the requests. The root and other callers push state back through the internal
 * setters for the spin, auto, turbo, bet and gamble buttons. Three callbacks, onAutoClickCheck,
 * onTurboClick and onAutoSelectClick, let an outside owner decide what auto and turbo clicks do,
 * and the menu opens and closes through short DOTween scale tweens tracked in _menuTw.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Random = UnityEngine.Random;

namespace Game17New
{
    internal sealed class UIGame17NewButton : MonoBehaviour
    {
        /// <summary>
        /// Optional in the scene; MyStart and SetBankAndRefreshStatue check it for null before
        /// touching it.
        /// </summary>
        [SerializeField]
        private Button m_RefreshButton;

        #region 菜单按钮
        [Header("Menu - H")]
        [SerializeField]
        private GameObject m_MenuRootGoH;
        [SerializeField]
        private GameObject m_MenuBtnMaskGoH;

        [SerializeField]
        private Button m_MenuBtnH;
        [SerializeField]
        private Button m_LeaveButtonH;
        [SerializeField]
        private Button m_MusicButtonH;
        [SerializeField]
        private Button m_BankButtonH;
        [SerializeField]
        private Button m_RuleBtnH;

        [Header("Menu - V")]
        [SerializeField]
        private GameObject m_MenuRootGoV;
        [SerializeField]
        private GameObject m_MenuBtnMaskGoV;

        [SerializeField]
        private Button m_MenuBtnV;
        [SerializeField]
        private Button m_LeaveButtonV;
        [SerializeField]
        private Button m_MusicButtonV;
        [SerializeField]
        private Button m_BankButtonV;
        [SerializeField]
        private Button m_RuleBtnV;

        /// <summary>
        /// Running menu scale tweens, slot 0 for the H menu root and slot 1 for the V menu root.
        /// Each completion callback clears its slot, so a non-null entry is a tween still playing,
        /// and SetMenuStatus kills it before starting a new one.
        /// </summary>
        private Tweener[] _menuTw = new Tweener[2];
        /// <summary>
        /// Show and hide differ only in Y, so the menu opens and closes by stretching vertically
        /// between zero height and full height.
        /// </summary>
        private Vector3 _menuShow = new Vector3(1, 1, 1);
        private Vector3 _menuHide = new Vector3(1, 0, 1);
        #endregion

        #region 放大按钮
        [Header("Gamble")]
        [SerializeField]
        private Button m_GambleButtonH;

        [SerializeField]
        private Button m_GambleButtonV;
        /// <summary>
        /// Asked on each allowed auto button click. True stops the running auto spin and resets the
        /// auto button; false toggles the auto-count menu. When unset, an auto click only plays its
        /// sound.
        /// </summary>
        internal Func<bool> onAutoClickCheck;
        /// <summary>
        /// Invoked on a turbo click once UIGame17NewRoot allows turbo; when unset, the click only
        /// plays its sound.
        /// </summary>
        internal Action onTurboClick;

        #endregion

        #region 增加/减小下注按钮
        [Header("Bet - H")]
        [SerializeField]
        private Button m_BetAddButtonH;

        [SerializeField]
        private Button m_BetCutButtonH;

        [SerializeField]
        private Button m_BetMenuButtonH;

        [SerializeField]
        private GameObject m_BetMenuRootH;

        [SerializeField]
        private GameObject m_BetMenuButtonPrefabH;

        [Header("Bet - V")]
        [SerializeField]
        private Button m_BetAddButtonV;

        [SerializeField]
        private Button m_BetCutButtonV;

        /// <summary>
        /// Bet choice buttons indexed like the betArry given to SetBetMenuShow; that index is what
        /// a click sends through HandleBetChange.
        /// </summary>
        private Button[] _BetMenuButtonsH;
        private Button[] _BetMenuButtonsV;

        #endregion

        //自动按钮 - Start
        #region 自动按钮(选择自动次数)
        [Header("Auto - H")]
        [SerializeField]
        private Button m_AutoButtonH;

        [SerializeField]
        private Text m_AutoTimesTxtH;

        [SerializeField]
        private GameObject m_AutoSelectRootGoH;

        [SerializeField]
        private GameObject m_AutoSelectItemPrefabH;

        [Header("Auto - V")]
        [SerializeField]
        private Button m_AutoButtonV;

        [SerializeField]
        private Text m_AutoTimesTxtV;

        [SerializeField]
        private GameObject m_AutoSelectRootGoV;

        [SerializeField]
        private GameObject m_AutoSelectItemPrefabV;


        /// <summary>
        /// Auto-spin counts offered, in menu order. Each entry becomes one menu item whose click
        /// passes the value to onAutoSelectClick, and an entry of -1 would be labelled with
        /// _spinInfinity instead of a number.
        /// </summary>
        private int[] _spinCnt = new int[] { 999, 500, 200, 100, 50 };
        private string _spinInfinity = "∞";
        /// <summary>
        /// Menu items already built for each set, reused by DoForCreateAutoMenu so that only
        /// missing items are instantiated.
        /// </summary>
        private List<GameObject> _autoSelectItemCacheH = new List<GameObject>();
        private List<GameObject> _autoSelectItemCacheV = new List<GameObject>();
        #endregion
        //自动按钮 - End

        #region 加速按钮
        [Header("Trubo")]
        [SerializeField]
        private Button m_TurboH;

        [SerializeField]
        private Button m_TurboV;
        /// <summary>
        /// Receives the spin count picked from the auto menu, after both auto menus are hidden.
        /// </summary>
        internal Action<int> onAutoSelectClick;
        #endregion

        #region 旋转按钮
        [Header("Spin")]
        [SerializeField]
        private List<GameObject> m_SpinImgGoLstH = new List<GameObject>();

        [SerializeField]
        private List<GameObject> m_SpinImgGoLstV = new List<GameObject>();

        [SerializeField]
        private Button m_SpinButtonH;

        [SerializeField]
        private Button m_SpinButtonV;

        /// <summary>
        /// Rotation tweens on the stop icon while auto spin runs, slot 0 for H and slot 1 for V.
        /// </summary>
        private Tweener[] _spinTurnTW = new Tweener[2];
        #endregion

        //按钮 - Start
        #region 自由模式的转动按钮

        [Header("Free")]
        [SerializeField]
        private Button m_FreeGameButtonH;

        [SerializeField]
        private Button m_FreeGameButtonV;

        #endregion
        #region 中间转轴直接转的按钮
        [Header("Special")]
        [SerializeField]
        private Button m_SpecialForSkipAniButtonH;

        [SerializeField]
        private Button m_SpecialForSkipAniButtonV;
        #endregion
        //按钮 - End

        private void SetBankBtnStatus()
        {
            // Called once from MyStart; SetBankAndRefreshStatue later sets these buttons'
            // visibility again from the play state.
            m_BankButtonH.gameObject.SetActive(LoginManager.GetInstance().GetIsShowCashier());
            m_BankButtonH.gameObject.SetActive(!LoginManager.GetInstance().IsShowStore);
            m_BankButtonV.gameObject.SetActive(LoginManager.GetInstance().GetIsShowCashier());
            m_BankButtonV.gameObject.SetActive(!LoginManager.GetInstance().IsShowStore);
        }

        /// <summary>
        /// Call it once per instance: each call adds every listener again, and a listener added
        /// twice runs twice per click.
        /// </summary>
        internal void MyStart()
        {
            // Menus start closed; the H mask's active flag is what SetMenuStatus and
            // HandleMenuBtnClick read as the open state.
            m_MenuRootGoH.SetActive(false);
            m_MenuRootGoV.SetActive(false);
            m_MenuBtnMaskGoH.SetActive(false);
            m_MenuBtnMaskGoV.SetActive(false);
            m_MenuBtnH.onClick.AddListener(HandleMenuBtnClick);
            m_MenuBtnV.onClick.AddListener(HandleMenuBtnClick);
            m_LeaveButtonH.onClick.AddListener(HandleLeaveClick);
            m_LeaveButtonV.onClick.AddListener(HandleLeaveClick);

            // The music icons start from the current background playback and show as muted when
            // nothing is playing.
            SetMusicButtonShow(!SoundManager.GetInstance().IsBGPlaying());

            m_MusicButtonH.onClick.AddListener(HandleMusicButtonClick);
            m_MusicButtonV.onClick.AddListener(HandleMusicButtonClick);

            SetBankBtnStatus();
            m_BankButtonH.onClick.AddListener(HandleBankButtonClick);
            m_BankButtonV.onClick.AddListener(HandleBankButtonClick);

            m_RuleBtnH.onClick.AddListener(HandleRuleOpenButtonClick);
            m_RuleBtnV.onClick.AddListener(HandleRuleOpenButtonClick);


            m_GambleButtonH.onClick.AddListener(HandleGambleClick);
            m_GambleButtonV.onClick.AddListener(HandleGambleClick);

            // Add and cut share one handler; the sign of the step tells UIGame17NewRoot which way
            // to move the bet.
            m_BetAddButtonH.onClick.AddListener(() => { HandleBetAddClick(1); });
            m_BetAddButtonV.onClick.AddListener(() => { HandleBetAddClick(1); });
            m_BetCutButtonH.onClick.AddListener(() => { HandleBetAddClick(-1); });
            m_BetCutButtonV.onClick.AddListener(() => { HandleBetAddClick(-1); });
            // Only the H set has a bet menu button; its click toggles the H bet menu.
            m_BetMenuButtonH.onClick.AddListener(HandleBetMenuButtonClick);

            // Builds both auto-count menus and hides their roots before the auto buttons that
            // toggle them are wired.
            CreateAutoMenu();
            m_AutoButtonH.onClick.AddListener(HandleAutoButtonClick);
            m_AutoButtonV.onClick.AddListener(HandleAutoButtonClick);

            m_TurboH.onClick.AddListener(HandleTurboButtonClick);
            m_TurboV.onClick.AddListener(HandleTurboButtonClick);

            m_SpinButtonH.onClick.AddListener(HandleSpinClick);
            m_SpinButtonV.onClick.AddListener(HandleSpinClick);
            m_FreeGameButtonH.onClick.AddListener(HandleFreeGameClick);
            m_FreeGameButtonV.onClick.AddListener(HandleFreeGameClick);

            m_SpecialForSkipAniButtonH.onClick.AddListener(HandleSpecialButtonAtSceneClick);
            m_SpecialForSkipAniButtonV.onClick.AddListener(HandleSpecialButtonAtSceneClick);

            if (null != m_RefreshButton)
            {
                m_RefreshButton.onClick.AddListener(HandleRefreshButtonClick);
            }
        }

        /// <summary>
        /// Removes the listeners MyStart added. Method-group listeners come off with
        /// RemoveListener, because a delegate built from the same method and target compares equal.
        /// Lambda listeners have no such reference, so the bet, turbo, spin, special and free-game
        /// buttons are cleared with RemoveAllListeners.
        /// </summary>
        private void OnDestroy() 
        {


            m_MenuBtnH.onClick.RemoveListener(HandleMenuBtnClick);
            m_MenuBtnV.onClick.RemoveListener(HandleMenuBtnClick);
            m_LeaveButtonH.onClick.RemoveListener(HandleLeaveClick);
            m_LeaveButtonV.onClick.RemoveListener(HandleLeaveClick);

            m_MusicButtonH.onClick.RemoveListener(HandleMusicButtonClick);
            m_MusicButtonV.onClick.RemoveListener(HandleMusicButtonClick);
            m_BankButtonH.onClick.RemoveListener(HandleBankButtonClick);
            m_BankButtonV.onClick.RemoveListener(HandleBankButtonClick);
            m_RuleBtnH.onClick.RemoveListener(HandleRuleOpenButtonClick);
            m_RuleBtnV.onClick.RemoveListener(HandleRuleOpenButtonClick);

            m_GambleButtonH.onClick.RemoveListener(HandleGambleClick);
            m_GambleButtonV.onClick.RemoveListener(HandleGambleClick);

            m_BetAddButtonH.onClick.RemoveAllListeners();
            m_BetAddButtonV.onClick.RemoveAllListeners();
            m_BetCutButtonH.onClick.RemoveAllListeners();
            m_BetCutButtonV.onClick.RemoveAllListeners();

            m_BetMenuButtonH.onClick.RemoveAllListeners();

            m_TurboH.onClick.RemoveAllListeners();
            m_TurboV.onClick.RemoveAllListeners();

            m_SpinButtonH.onClick.RemoveAllListeners();
            m_SpinButtonV.onClick.RemoveAllListeners();
            m_SpecialForSkipAniButtonH.onClick.RemoveAllListeners();
            m_SpecialForSkipAniButtonV.onClick.RemoveAllListeners();

            m_FreeGameButtonH.onClick.RemoveAllListeners();
            m_FreeGameButtonV.onClick.RemoveAllListeners();
        }

        internal void SetGambleButtonStatus(bool isShow)
        {
            // Whenever the root exists and reports CanOpenGame as false, both gamble buttons are
            // hidden whatever isShow says; with no root instance, isShow is used as given.
            if(null != UIGame17NewRoot.Instance && ! UIGame17NewRoot.Instance.CanOpenGame)
            {
                isShow = false;
            }
            m_GambleButtonH.gameObject.SetActive(isShow);
           
            m_GambleButtonV.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Fills the H bet menu from a list of bet values and returns early on null or empty input
        /// or a missing prefab or root. Existing buttons are relabelled and shown again, and
        /// missing ones are created.
        /// </summary>
        internal void SetBetMenuShow(int[] betArry)
        {
            if (betArry == null || betArry.Length == 0)
            {
                return;
            }

            if (m_BetMenuButtonPrefabH == null || m_BetMenuRootH == null)
            {
                return;
            }

            // Both arrays are sized from the first non-empty betArry they see and grow when a
            // later call brings more bet levels.
            _BetMenuButtonsH = _BetMenuButtonsH ?? new Button[betArry.Length];
            _BetMenuButtonsV = _BetMenuButtonsV ?? new Button[betArry.Length];
            if (_BetMenuButtonsH.Length < betArry.Length)
            {
                Array.Resize(ref _BetMenuButtonsH, betArry.Length);
            }
            if (_BetMenuButtonsV.Length < betArry.Length)
            {
                Array.Resize(ref _BetMenuButtonsV, betArry.Length);
            }
            // Walks from the last bet to the first. For a three-entry array, i = 2, 1, 0 get
            // sibling indices 1, 2, 3, so the highest-indexed bet comes first among the created
            // children.
            for (int i = betArry.Length - 1; i >= 0; i--)
            {
                // Divides by 10 before formatting: 250 gives 25.0 and the label "25", and 255
                // gives 25.5, also labelled "25".
                string des = GetBetDesStr(betArry[i] / 10.0f);
                if (_BetMenuButtonsH[i] != null)
                {
                    _BetMenuButtonsH[i].GetComponentInChildren<Text>().text = des;
                    _BetMenuButtonsH[i].gameObject.SetActive(true);
                }
                else
                {
                    _BetMenuButtonsH[i] = CreateBetMenuButton(m_BetMenuButtonPrefabH, m_BetMenuRootH, betArry.Length - i, i, des);
                }
            }

            // Buttons beyond the current array length stay built but are hidden, so a later,
            // longer array can reuse them.
            for(int i = betArry.Length; i< _BetMenuButtonsH.Length; i++)
            {
                _BetMenuButtonsH[i].gameObject.SetActive(false);
                if (_BetMenuButtonsV[i] != null)
                {
                    _BetMenuButtonsV[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns a new bet choice button under root. If anything throws, it logs the error,
        /// destroys the half-built object and returns null. The label is also used as the object
        /// name, which SetBetMenuStatus compares against the current bet to mark the selected
        /// entry.
        /// </summary>
        Button CreateBetMenuButton(GameObject prefab, GameObject root, int siblingIndex, int i, string des)
        {
            GameObject go = null;
            try
            {
                // Copies the index for the click closure so the button later sends its own
                // position to SendBetChange.
                int index = i;
                go = GameObject.Instantiate(prefab, root.transform);
                go.name = des;
                go.SetActive(true);
                go.transform.localScale = Vector3.one;
                go.transform.SetSiblingIndex(siblingIndex);

                Button bt = go.GetComponent<Button>();
                bt.onClick.AddListener(() => { HandleBetChange(index); });

                bt.GetComponentInChildren<Text>().text = des;
                return bt;
            }
            catch (Exception ex)
            {
                Debug.LogError("error : " + ex.Message);
                if (go != null)
                {
                    Destroy(go);
                }
            }
            finally
            {
            }
            return null;
        }

        /// <summary>
        /// Re-enables the bet add and cut buttons and the H bet menu button through
        /// SetBetChangeStatus.
        /// </summary>
        internal void SetBetCanChange()
        {
            SetBetChangeStatus(true);
        }

        internal void SetBetCanNotChange()
        {
            SetBetChangeStatus(false);
        }

        /// <summary>
        /// Shows the bank and refresh buttons only when isMyPlayNow is true; this replaces the bank
        /// visibility set at start by SetBankBtnStatus.
        /// </summary>
        internal void SetBankAndRefreshStatue(bool isMyPlayNow)
        {
            m_BankButtonH.gameObject.SetActive(isMyPlayNow);
            m_BankButtonV.gameObject.SetActive(isMyPlayNow);
            if(null != m_RefreshButton)
            {
                m_RefreshButton.gameObject.SetActive(isMyPlayNow);
            }
        }

        #region event handle

        /// <summary>
        /// An inactive H mask means the menu is closed, so the click opens it, and an active mask
        /// closes it.
        /// </summary>
        private void HandleMenuBtnClick()
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            SetMenuStatus(!m_MenuBtnMaskGoH.activeSelf);

        }

        /// <summary>
        /// Returns before playing any sound when UIGame17NewRoot refuses auto.
        /// </summary>
        private void HandleAutoButtonClick()
        {
            if(!UIGame17NewRoot.Instance.CheckForAuto())
            {
                return;
            }
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            if (onAutoClickCheck != null)
            {
                // True stops the current auto run and shows -1 as the hidden count. False only
                // toggles the auto-count menu so the player can pick a count.
                bool beForDirectRun = onAutoClickCheck();
                if (!beForDirectRun)
                {
                    SerAutoMenuStatus(false);
                }
                else
                {
                    UIGame17NewRoot.Instance.StopAutoTime();
                    SetAutoButton(false, -1);
                }
            }
        }

        private void HandleTurboButtonClick()
        {
            // Gated the same way as auto: a refused turbo click plays no sound and calls nothing.
            if(!UIGame17NewRoot.Instance.CheckForTurbo())
            {
                return;
            }
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            if (onTurboClick != null)
            {
                onTurboClick();
            }
        }


        private void HandleLeaveClick()
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // Closes the menu first so it is not left open behind the exit box opened by
            // ShowTuichuBox.
            SetMenuStatus(false);
            UIGame17NewRoot.Instance.ShowTuichuBox();
        }

        private void HandleChoiceDragonClick(int index)
        {
            // Ignores indexes outside UIGame17NewConfig._WILD_NAME_ and sends the name stored at a
            // valid index.
            if (index < 0 || index >= UIGame17NewConfig._WILD_NAME_.Length)
            {
                return;
            }
            UIGame17NewRoot.Instance.SendChoiceDragon(UIGame17NewConfig._WILD_NAME_[index]);
        }
        private void HandleMusicButtonClick()
        {
            // Reads the playback state rather than a stored flag, so the icon follows the actual
            // background music. Playing music is paused and shows the muted icon; otherwise it
            // resumes and shows the playing icon.
            if (SoundManager.GetInstance().IsBGPlaying())
            {
                SoundManager.GetInstance().PauseBG();
                SetMusicButtonShow(true);
            }
            else
            {
                SoundManager.GetInstance().UnPauseBG();
                SetMusicButtonShow(false);
            }
        }

        private void HandleBankButtonClick()
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // Closes the menu before the bank page opens over it.
            SetMenuStatus(false);
            UIGame17NewConfig.OpenBankPage(true);
        }

        private void HandleRefreshButtonClick()
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.SendRefreshBalanceReq();
        }

        private void HandleGambleClick()
        {
            // Ignored unless IsMyPlayNow is true; an ignored click plays no sound either.
            if (UIGame17NewRoot.Instance.IsMyPlayNow)
            {
                SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
                UIGame17NewRoot.Instance.SendGambleStart();
            }
        }


        private void HandleBetAddClick(int betCount)
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.SendBetAdd(betCount);
        }

        private void HandleBetChange(int index)
        {
            // Sends the position of the chosen bet within the last array given to SetBetMenuShow.
            UIGame17NewRoot.Instance.SendBetChange(index);
        }

        private void HandleSpinClick()
        {
            // Unlike the special button, which calls the same root method, this has no IsMyPlayNow
            // check and plays no sound; any gating is left to UIGame17NewRoot.
            UIGame17NewRoot.Instance.HandleSpinSortClick();
        }

        private void HandleFreeGameClick()
        {
            if (UIGame17NewRoot.Instance.IsMyPlayNow)
            {
                SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
                UIGame17NewRoot.Instance.HandleFreeGameButtonClick();
            }
        }

        private void HandleBetMenuButtonClick()
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            // Passing false means the hide is not forced, so this toggles the bet menu open or
            // closed.
            SetBetMenuStatus(false);
        }

        private void HandleRuleOpenButtonClick()
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            SetMenuStatus(false);
            UIGame17NewRoot.Instance.OpenRulePage();
        }

        private void HandleSpecialButtonAtSceneClick()
        {
            if (UIGame17NewRoot.Instance.IsMyPlayNow)
            {
                SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
                UIGame17NewRoot.Instance.HandleSpinSortClick();
            }
        }

        #endregion



        #region Public Methods
        /// <summary>
        /// Applies one spin state to every related button. The auto button stays clickable while
        /// auto runs or while no spin is active, so an auto run can be stopped mid-spin. Turbo can
        /// be changed only between spins, and isTurnIcon starts the stop icon rotation when auto is
        /// on.
        /// </summary>
        internal void SetSpinStatus(bool isClick, bool isSpin, bool isTurbo, bool isAuto, int autoTimes, bool isTurnIcon = false) 
        {
            SetSpinButton(isClick, isSpin, isTurbo, isAuto, autoTimes, isTurnIcon);
            SetAutoButton(isAuto, autoTimes);
            SetAutoButtonClick(isAuto || !isSpin);
            SetTurboButtn(isTurbo);
            SetTurboButtonClick(!isSpin);
        }

        internal void SerAutoMenuStatus(bool isMustHide = false) 
        {
            // Toggles both auto menus from the H menu's state; isMustHide forces both closed
            // instead.
            if (m_AutoSelectRootGoH.activeSelf || isMustHide)
            {
                m_AutoSelectRootGoH.SetActive(false);
                m_AutoSelectRootGoV.SetActive(false);
            }
            else
            {
                m_AutoSelectRootGoH.SetActive(true);
                m_AutoSelectRootGoV.SetActive(true);
            }
        }

        void SetBetMenuStatus(bool isMustHide = false)
        {
            // Closing always works, but opening is refused when CheckForChangeBet fails. On open,
            // each bet button's img_on child is shown only if the button's name equals TotalBet
            // truncated to an int. For example, TotalBet 25 matches a button named "25", which
            // SetBetMenuShow builds from any bet value from 250 to 259.
            if (m_BetMenuRootH.activeSelf || isMustHide)
            {
                m_BetMenuRootH.SetActive(false);
            }
            else
            {
                if(!UIGame17NewRoot.Instance.CheckForChangeBet())
                {
                    return;
                }
                m_BetMenuRootH.SetActive(true);

                string nowBetDes = GetBetDesStr(UIGame17NewRoot.Instance.TotalBet);
                for(int i = 0; i< _BetMenuButtonsH.Length; i++)
                {
                    _BetMenuButtonsH[i].transform.Find("img_on").gameObject.SetActive(_BetMenuButtonsH[i].gameObject.name == nowBetDes);
                }
            }
        }

        internal void HideBetMenu()
        {
            SetBetMenuStatus(true);
        }

        internal void SetMusicButtonShow(bool isMuteNow)
        {
            // isMuteNow true shows ic_off and hides ic_on on both music buttons; a missing child
            // is logged instead of thrown.
            try
            {
                m_MusicButtonH.transform.Find("ic_on").gameObject.SetActive(!isMuteNow);
                m_MusicButtonH.transform.Find("ic_off").gameObject.SetActive(isMuteNow);
                m_MusicButtonV.transform.Find("ic_on").gameObject.SetActive(!isMuteNow);
                m_MusicButtonV.transform.Find("ic_off").gameObject.SetActive(isMuteNow);
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        internal void SetBetMenuButtonShow(bool isShow) 
        {
            // Only the H set has this button, so only its visibility changes.
            m_BetMenuButtonH.gameObject.SetActive(isShow);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Uses the H mask's active state as the open flag, so a repeat show or hide returns early.
        /// Opening activates the masks and the menu roots and scales the roots from _menuHide to
        /// _menuShow over 0.1 s. Closing hides only the masks and scales the roots back to zero
        /// height, which leaves them active but flat.
        /// </summary>
        void SetMenuStatus(bool isShow)
        {
            if (isShow)
            {
                if (m_MenuBtnMaskGoH.activeSelf)
                {
                    return;
                }
                m_MenuBtnMaskGoH.SetActive(true);
                m_MenuBtnMaskGoV.SetActive(true);
                m_MenuRootGoH.SetActive(true);
                m_MenuRootGoV.SetActive(true);

                // Kills a tween that is still running so two tweens never drive the same scale at
                // once.
                if (_menuTw[0] != null)
                {
                    _menuTw[0].Kill();
                }
                _menuTw[0] = UIGame17NewConfig.DoScaleChange(m_MenuRootGoH.transform as RectTransform, _menuHide, _menuShow, 0.1f).OnComplete(() => 
                {
                    _menuTw[0] = null;
                });

                if (_menuTw[1] != null)
                {
                    _menuTw[1].Kill();
                }
                _menuTw[1] = UIGame17NewConfig.DoScaleChange(m_MenuRootGoV.transform as RectTransform, _menuHide, _menuShow, 0.1f).OnComplete(() => 
                {
                    _menuTw[1] = null;
                });
            }
            else
            {
                if (!m_MenuBtnMaskGoH.activeSelf)
                {
                    return;
                }

                m_MenuBtnMaskGoH.SetActive(false);
                m_MenuBtnMaskGoV.SetActive(false);

                if (_menuTw[0] != null)
                {
                    _menuTw[0].Kill();
                }
                _menuTw[0] = UIGame17NewConfig.DoScaleChange(m_MenuRootGoH.transform as RectTransform, _menuShow, _menuHide, 0.1f).OnComplete(() =>
                {
                    _menuTw[0] = null;
                });

                if (_menuTw[1] != null)
                {
                    _menuTw[1].Kill();
                }
                _menuTw[1] = UIGame17NewConfig.DoScaleChange(m_MenuRootGoV.transform as RectTransform, _menuShow, _menuHide, 0.1f).OnComplete(() =>
                {
                    _menuTw[1] = null;
                });
            }
        }

        /// <summary>
        /// Clears both icon rotations, then shows exactly one face per set. The face index is 4 for
        /// auto with turbo, 2 for turbo, 3 for auto, 0 when not clickable and 1 otherwise. For
        /// example, isTurbo true with isAuto false picks 2 whatever isClick is. Within the chosen
        /// face, isSpin swaps the spin icon for the stop icon.
        /// </summary>
        void SetSpinButton(bool isClick, bool isSpin, bool isTurbo, bool isAuto, int autoTimes, bool needAni)
        {
            try
            {
                for (int i = 0; i < _spinTurnTW.Length; i++)
                {
                    if (_spinTurnTW[i] != null)
                    {
                        // Kill(true) completes the tween before killing it, so the stop icon ends
                        // at the tween's final rotation and not at whatever angle it had reached.
                        _spinTurnTW[i].Kill(true);
                        _spinTurnTW[i] = null;
                    }
                }

                m_SpinImgGoLstH.ForEach(x => { x.SetActive(false); });
                m_SpinImgGoLstV.ForEach(x => { x.SetActive(false); });
                int spinSelect = 0;
                if (isAuto && isTurbo)
                {
                    spinSelect = 4;
                }
                else if (isTurbo)
                {
                    spinSelect = 2;
                }
                else if (isAuto)
                {
                    spinSelect = 3;
                }
                else if (!isClick)
                {
                    spinSelect = 0;
                }
                else
                {
                    spinSelect = 1;
                }
                m_SpinImgGoLstH[spinSelect].SetActive(true);
                m_SpinImgGoLstH[spinSelect].transform.Find("icon_spin").gameObject.SetActive(!isSpin);
                m_SpinImgGoLstH[spinSelect].transform.Find("icon_stop").gameObject.SetActive(isSpin);

                m_SpinImgGoLstV[spinSelect].SetActive(true);
                m_SpinImgGoLstV[spinSelect].transform.Find("icon_spin").gameObject.SetActive(!isSpin);
                m_SpinImgGoLstV[spinSelect].transform.Find("icon_stop").gameObject.SetActive(isSpin);

                // Switches enabled, not interactable, on both the spin buttons and the special
                // buttons, so all four accept clicks only when isClick is true.
                m_SpinButtonH.enabled = isClick;
                m_SpinButtonV.enabled = isClick;
                m_SpecialForSkipAniButtonH.enabled = isClick;
                m_SpecialForSkipAniButtonV.enabled = isClick;

                // The rotation plays only in auto mode and only when needAni asks for it; any
                // earlier rotation was already killed above.
                if (needAni && isAuto)
                {
                    _spinTurnTW[0] = UIGame17NewConfig.DoTransfromTurnATurnZ(m_SpinImgGoLstH[spinSelect].transform.Find("icon_stop") as RectTransform);
                    _spinTurnTW[1] = UIGame17NewConfig.DoTransfromTurnATurnZ(m_SpinImgGoLstV[spinSelect].transform.Find("icon_stop") as RectTransform);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a face list shorter than five or a missing icon child, is
                // logged and the rest of the update is skipped.
                Debug.LogError("set spain button error! " + ex.Message);
            }
        }

        /// <summary>
        /// The count text is written even while hidden; HandleAutoButtonClick passes -1 when it
        /// stops auto.
        /// </summary>
        void SetAutoButton(bool isAuto, int autoTime = -1)
        {
            try
            {
                m_AutoButtonH.transform.Find("img_auto_on").gameObject.SetActive(isAuto);
                m_AutoButtonV.transform.Find("img_auto_on").gameObject.SetActive(isAuto);

                m_AutoTimesTxtH.gameObject.SetActive(isAuto);
                m_AutoTimesTxtH.text = autoTime.ToString();

                m_AutoTimesTxtV.gameObject.SetActive(isAuto);
                m_AutoTimesTxtV.text = autoTime.ToString();
            }
            catch (Exception ex)
            {
                Debug.LogError("set auto button error! " + ex.Message);
            }
        }

        void SetAutoButtonClick(bool canClick)
        {
            m_AutoButtonH.interactable = canClick;
            m_AutoButtonV.interactable = canClick;
        }
        void SetTurboButtonClick(bool canClick)
        {
            m_TurboH.interactable = canClick;
            m_TurboV.interactable = canClick;
        }

        void SetTurboButtn(bool isTurbo)
        {
            // With turbo on, the image is full white; with turbo off, it is tinted grey (200/255
            // per channel) at half alpha.
            Color color = isTurbo ? new Color(1f, 1f, 1f, 1f) : new Color(200/255.0f, 200/255.0f, 200/255.0f, 0.5f);
            m_TurboH.GetComponent<Image>().color = color;
            m_TurboV.GetComponent<Image>().color = color;
        }

        void SetBetChangeStatus(bool canWork)
        {
            // The bet menu button exists only in the H set, so the V set contributes only its add
            // and cut buttons.
            m_BetMenuButtonH.interactable = canWork;
            m_BetCutButtonH.interactable = canWork;
            m_BetCutButtonV.interactable = canWork;
            m_BetAddButtonH.interactable = canWork;
            m_BetAddButtonV.interactable = canWork;
        }

        void CreateAutoMenu()
        {
            DoForCreateAutoMenu(m_AutoSelectItemPrefabH, m_AutoSelectRootGoH, _autoSelectItemCacheH);
            DoForCreateAutoMenu(m_AutoSelectItemPrefabV, m_AutoSelectRootGoV, _autoSelectItemCacheV);
        }

        /// <summary>
        /// Hides the root, then makes sure cacheLst holds one item per _spinCnt entry. With a full
        /// cache it returns at once and leaves labels and listeners as they were. With too few
        /// items it instantiates the rest as last children, or stops if prefab is null. Items past
        /// _spinCnt.Length are left untouched.
        /// </summary>
        void DoForCreateAutoMenu(GameObject prefab, GameObject root, List<GameObject> cacheLst)
        {
            if (root == null)
            {
                return;
            }

            root.SetActive(false);

            if(_spinCnt.Length == cacheLst.Count)
            {
                return;
            }
            else if(_spinCnt.Length > cacheLst.Count)
            {
                if (prefab == null)
                {
                    return;
                }
                int createCnt = _spinCnt.Length - cacheLst.Count;
                GameObject go = null;
                for (int i =0; i< createCnt; i++)
                {
                    go = GameObject.Instantiate(prefab, root.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.SetAsLastSibling();
                    cacheLst.Add(go);
                }
            }

            for (int i = 0; i < _spinCnt.Length; i++)
            {
                // Copies the loop value so each item's closure passes its own count; for example,
                // the third item passes 200.
                int tempVal = _spinCnt[i];
                cacheLst[i].transform.GetComponentInChildren<Text>().text = (tempVal == -1) ? _spinInfinity : tempVal.ToString();
                cacheLst[i].transform.GetComponent<Button>().onClick.AddListener(() => { OnAutoSelectItemClick(tempVal); });
                cacheLst[i].SetActive(true);
            }
        }

        void OnAutoSelectItemClick(int times)
        {
            // Hides both auto menus before the chosen count is reported.
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            m_AutoSelectRootGoH.SetActive(false);
            m_AutoSelectRootGoV.SetActive(false);
            if (onAutoSelectClick != null)
            {
                onAutoSelectClick(times);
            }
        }

        string GetBetDesStr(float bet)
        {
            // Truncates toward zero, so 25.9 gives "25" and -0.5 gives "0".
            return ((int)bet).ToString();
        }

        #endregion
    }
}
