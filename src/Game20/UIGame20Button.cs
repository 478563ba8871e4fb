/*
 * Turns clicks on the game screen's buttons into requests on the shared UIGame20Root instance, and
 * lets that root push display state back onto the same buttons. MyStart must be called once by
 * another object to attach the click listeners, and OnDestroy detaches them. Most handlers play a
 * click sound only when the root's request method returns true, so a refused action stays silent.
 * The root drives the visuals through the internal setters: spin and auto display, hold locks, the
 * contents of the bet menu and the bet controls. The only state kept between calls is the running
 * spin-icon tween and the array of generated bet-menu buttons.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>
    /// Holds only serialized references and display state; every game decision is made by
    /// UIGame20Root, and this component only forwards clicks and shows results.
    /// </summary>
    internal sealed class UIGame20Button : MonoBehaviour
    {
        #region params
        #region normal
        [SerializeField]
        private Button m_LeaveButton;
        [SerializeField]
        private Button m_MusicButton;
        [SerializeField]
        private Button m_BankButton;
        [SerializeField]
        private Button m_RefreshButton;

        [Header("Main Game")]
        [SerializeField]
        private Button m_BetAddButton;
        [SerializeField]
        private Button m_BetCutButton;
        [SerializeField]
        private Button m_BetMenuButton;
        [SerializeField]
        private Button m_SpinButton;
        /// <summary>
        /// Indexed together with m_HoldReelButton: the same index is passed to the root by both
        /// arrays' listeners, and SetHoldButtonClick locks the same slot in both.
        /// </summary>
        [SerializeField]
        private Button[] m_HoldButton;//0 1 2 3 4
        /// <summary>
        /// A click here goes through HandleScreenBtnClick to the root's HandleScreenClick rather
        /// than to SendScrollHold, though it is locked and unlocked in step with m_HoldButton.
        /// </summary>
        [SerializeField]
        private Button[] m_HoldReelButton;//0 1 2 3 4
        /// <summary>
        /// Parent for the generated bet buttons; ClearAllBetMenuButton and SetBetMenuShow use it
        /// without a null check, so it must be assigned before either runs.
        /// </summary>
        [SerializeField]
        private GameObject m_BetMenuRoot;
        /// <summary>
        /// Template cloned once per bet value; its clones are expected to carry a Button and a
        /// child Text.
        /// </summary>
        [SerializeField]
        private GameObject m_BetMenuButtonPrefab;

        //auto
        [Header("Auto")]
        [SerializeField]
        private GameObject m_AutoRootGo;

        //Bet Menu
        [Header("Bet")]
        [SerializeField]
        private GameObject m_BetRootGo;

        [Header("Rule")]
        [SerializeField]
        private Button m_RuleOpenButton;//打开玩法说明面板

        [Header("Special")]
        [SerializeField]
        private Button m_SpecialForSkipAniButton;//中间部分的按钮点击 有ani的时候就跳过ani
        #endregion

        #region Ani
        /// <summary>
        /// The rotation tween on the spin button's auto icon; SetSpinButton kills the previous one
        /// before it may start a new one, so at most one runs at a time.
        /// </summary>
        private Tweener _spinTurnTW;
        #endregion

        #region Bet Menu button
        /// <summary>
        /// Filled by SetBetMenuShow in the same order as the bet values it received, so the index a
        /// button reports matches the position of its value in that array.
        /// </summary>
        private Button[] _BetMenuButtons;
        #endregion
        #endregion
        #region MonoBehavior func
        /// <summary>
        /// Not a Unity message, so nothing is wired until another object calls this; each call adds
        /// another listener to every button, so calling it twice makes each click fire twice.
        /// </summary>
        internal void MyStart()
        {
            if (m_BetRootGo != null)
            {
                // The bet menu panel starts hidden and is opened only by HandleBetMenuButtonClick.
                m_BetRootGo.SetActive(false);//默认隐藏
            }
            #region init Button
            if (m_MusicButton != null)
            {
                // The value passed is the negation of the stored background-sound status, so the
                // mute image is shown when that status is false.
                this.SetMusicButtonShow(!UIGame20Config.GetBGSoundStatus());
                m_MusicButton.onClick.AddListener(HandleMusicButtonClick);
            }
            if (m_BankButton != null)
            {
                // Both calls set the same object's active state, so the second one, based on
                // IsShowStore, decides whether the bank button is visible.
                m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier());
                m_BankButton.gameObject.SetActive(!LMMonoSingleton<LoginManager>.GetInstance().IsShowStore);
                m_BankButton.onClick.AddListener(HandleBankButtonClick);
            }
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(HandleRefreshButtonClick);
            }

            if (m_LeaveButton != null)
            {
                this.m_LeaveButton.onClick.AddListener(HandleLeaveClick);
            }


            if (m_BetAddButton != null)
            {
                // The add and cut buttons share one handler; the sign of the step (+1 or -1) tells
                // the root which way to move the bet.
                this.m_BetAddButton.onClick.AddListener(() => { HandleBetAddClick(1); });
            }
            if (m_BetCutButton != null)
            {
                this.m_BetCutButton.onClick.AddListener(() => { HandleBetAddClick(-1); });
            }
            if (m_BetMenuButton != null)
            {
                this.m_BetMenuButton.onClick.AddListener(HandleBetMenuButtonClick);
            }
            if (m_SpinButton != null)
            {
                this.m_SpinButton.onClick.AddListener(HandleSpinClick);
            }
            if (m_RuleOpenButton != null)
            {
                this.m_RuleOpenButton.onClick.AddListener(HandleRuleOpenButtonClick);
            }
            if (m_SpecialForSkipAniButton != null)
            {
                this.m_SpecialForSkipAniButton.onClick.AddListener(HandleSpecialButtonAtSceneClick);
            }
            if (m_HoldButton != null)
            {
                for (int i = 0; i < this.m_HoldButton.Length; i++)
                {
                    // A fresh copy is needed per pass because a C# for-loop variable is shared
                    // across iterations; capturing i directly would make every lambda report the
                    // array length instead of its own index.
                    int tempIndex = i;
                    this.m_HoldButton[tempIndex].onClick.AddListener(() =>
                    {
                        this.HandleBetHold(tempIndex);
                    });
                }
            }
            if(m_HoldReelButton != null)
            {
                for (int i = 0; i < this.m_HoldReelButton.Length; i++)
                {
                    int tempIndex = i;
                    this.m_HoldReelButton[tempIndex].onClick.AddListener(() =>
                    {
                        this.HandleScreenBtnClick(tempIndex);
                    });
                }
            }
            #endregion
        }
        /// <summary>
        /// Listeners given as method groups are removed one by one; buttons whose listeners are
        /// lambdas can only be cleared with RemoveAllListeners, because a new lambda would not
        /// match the one added.
        /// </summary>
        private void OnDestroy()
        {
            #region destroy Button
            if (m_LeaveButton != null)
            {
                this.m_LeaveButton.onClick.RemoveListener(HandleLeaveClick);
            }
            if (m_MusicButton != null)
            {
                this.m_MusicButton.onClick.RemoveListener(HandleMusicButtonClick);
            }
            if (m_BankButton != null)
            {
                this.m_BankButton.onClick.RemoveListener(HandleBankButtonClick);
            }

            if (m_BetAddButton != null)
            {
                this.m_BetAddButton.onClick.RemoveAllListeners();
            }
            if (m_BetCutButton != null)
            {
                this.m_BetCutButton.onClick.RemoveAllListeners();
            }
            if (m_BetMenuButton != null)
            {
                this.m_BetMenuButton.onClick.RemoveAllListeners();
            }
            if (m_SpinButton != null)
            {
                this.m_SpinButton.onClick.RemoveAllListeners();
            }
            if (m_RuleOpenButton != null)
            {
                this.m_RuleOpenButton.onClick.RemoveAllListeners();
            }
            if (m_SpecialForSkipAniButton != null)
            {
                this.m_SpecialForSkipAniButton.onClick.RemoveAllListeners();
            }
            if (m_HoldButton != null)
            {
                for (int i = 0; i < this.m_HoldButton.Length; i++)
                {
                    int tempIndex = i;
                    this.m_HoldButton[tempIndex].onClick.RemoveAllListeners();
                }
            }
            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < this.m_HoldReelButton.Length; i++)
                {
                    int tempIndex = i;
                    this.m_HoldReelButton[tempIndex].onClick.RemoveAllListeners();
                }
            }
            #endregion
        }
        #endregion
        #region 对外开放的功能
        #region 下注部分
        /// <summary>
        /// call to dynamic set bet menu  .
        /// </summary>
        /// <param name="betArry">bet values</param>
        internal void SetBetMenuShow(int[] betArry)
        {
            // Old buttons are cleared before the input is checked, so a null or empty array, or a
            // missing prefab, leaves the menu empty rather than showing stale values.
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
            for (int i = 0; i < betArry.Length; i++)
            {
                int index = i;
                // Clones go under m_BetMenuRoot; sibling index i and the name i keep the display
                // order equal to the array order.
                var go = GameObject.Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                go.name = i.ToString();
                go.SetActive(true);
                go.transform.localScale = Vector3.one;
                go.transform.SetSiblingIndex(i);
                var button = go.GetComponent<Button>();
                // A clone without a Button leaves its slot in _BetMenuButtons null and gets no
                // listener.
                if (button == null)
                {
                    Destroy(button);
                    continue;
                }
                button.onClick.AddListener(() =>
                {
                    this.HandleBetChange(index);
                });

                // Raw values are shown divided by 10 as floats, for example 50 shows "5" and 25
                // shows "2.5".
                button.GetComponentInChildren<Text>().text = (betArry[i] / 10f).ToString();
                _BetMenuButtons[i] = button;
            }
        }

        /// <summary>
        /// This pair, through SetBetChangeStatus, locks or unlocks the bet menu, add and cut
        /// buttons together.
        /// </summary>
        internal void SetBetCanChange()
        {
            this.SetBetChangeStatus(true);
        }
        internal void SetBetCanNotChange()
        {
            this.SetBetChangeStatus(false);
        }

        /// <summary>
        /// set bank and refresh button show or hide
        /// </summary>
        /// <param name="isMyPlayNow"></param>
        internal void SetBankAndRefreshStatue(bool isMyPlayNow)
        {
            // One flag controls both buttons, so they are always shown or hidden together.
            if (m_BankButton != null)
            {
                m_BankButton.gameObject.SetActive(isMyPlayNow);
            }
            if (m_RefreshButton != null)
            {
                m_RefreshButton.gameObject.SetActive(isMyPlayNow);
            }
        }
        #endregion
        #endregion

        #region button listener
        private void HandleLeaveClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            UIGame20Root.Instance.ShowTuichuBox();
        }

        /// <summary>
        /// music btn
        /// </summary>
        private void HandleMusicButtonClick()
        {
            // The stored status is read first, and the same value is written back and passed to
            // SetMusicButtonShow.
            if (UIGame20Config.GetBGSoundStatus())
            {
                UIGame20Config.SetBGSoundStatus(true);
                this.SetMusicButtonShow(true);
            }
            else
            {
                UIGame20Config.SetBGSoundStatus(false);
                this.SetMusicButtonShow(false);
            }
        }
        /// <summary>
        /// bank btn
        /// </summary>
        private void HandleBankButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            UIGame20Config.OpenBankPage(true);
        }

        /// <summary>
        /// refresh btn
        /// </summary>
        private void HandleRefreshButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            UIGame20Root.Instance.SendRefreshBalanceReq();
        }

        /// <summary>
        /// bet p +-
        /// </summary>
        /// <param name="betCount"></param>
        private void HandleBetAddClick(int betCount)
        {
            // The click sound plays only when SendBetAdd reports the change was accepted; a
            // refused step, such as at a bet limit if the root refuses it, makes no sound.
            if (UIGame20Root.Instance.SendBetAdd(betCount))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            }
        }
        /// <summary>
        /// bet hold button
        /// </summary>
        /// <param name="holdIndex"></param>
        private void HandleBetHold(int holdIndex)
        {
            // false is passed as the second argument for every hold click coming from these
            // buttons.
            if (UIGame20Root.Instance.SendScrollHold(holdIndex, false))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            }
        }

        /// <summary>
        /// hold screen button
        /// </summary>
        /// <param name="screenBtnIndex"></param>
        private void HandleScreenBtnClick(int screenBtnIndex)
        {
            if (UIGame20Root.Instance.HandleScreenClick(screenBtnIndex))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            }
        }

        /// <summary>
        /// bet change
        /// </summary>
        /// <param name="index"></param>
        private void HandleBetChange(int index)
        {
            // Sends the position in the bet array, not the bet value; the root must look the value
            // up in the same array it gave to SetBetMenuShow.
            UIGame20Root.Instance.SendBetChange(index);
        }
        /// <summary>
        /// auto click
        /// </summary>
        /// <param name="autoTimes"></param>
        private void HandleAutoSetClick(int autoTimes)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            UIGame20Root.Instance.SendAutoTimes(autoTimes);
        }
        /// <summary>
        /// main game spin button
        /// </summary>
        private void HandleSpinClick()
        {
            // The spin sound differs from the normal click and plays only when the root accepts
            // the start request.
            if (UIGame20Root.Instance.SendGameStart())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK_SPIN));
            }
        }
        /// <summary>
        /// free game button
        /// </summary>
        private void HandleFreeGameClick()
        {
            // Acts only while the root's IsMyPlayNow is true; otherwise the click does nothing,
            // with no sound.
            if (UIGame20Root.Instance.IsMyPlayNow)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
                UIGame20Root.Instance.HandleFreeGameButtonClick();
            }
        }   
        /// <summary>
        /// auto time stop
        /// </summary>
        private void HandleAutoTimeStop()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            UIGame20Root.Instance.StopAutoTime();
        }
        /// <summary>
        /// auto time restart
        /// </summary>
        private void HandleAutoTimeRestart()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            UIGame20Root.Instance.RestartAutoTimeWithSetButton();
        }

        /// <summary>
        /// auto start/cancel
        /// </summary>
        private void HandleAutoButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            UIGame20Root.Instance.PasumeAutoTimeForButton();
        }

        /// <summary>
        /// bet change
        /// </summary>
        private void HandleBetMenuButtonClick()
        {
            if (m_BetRootGo != null)
            {
                // When the root refuses a bet change, the panel is forced closed and no sound
                // plays; otherwise each accepted click flips the panel between shown and hidden.
                if (!UIGame20Root.Instance.CheckForChangeBet())
                {
                    m_BetRootGo.SetActive(false);
                    return;
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
                if (m_BetRootGo.activeSelf)
                {
                    m_BetRootGo.SetActive(false);
                }
                else
                {
                    m_BetRootGo.SetActive(true);
                }
            }
        }
        /// <summary>
        /// open rule button
        /// </summary>
        private void HandleRuleOpenButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            UIGame20Root.Instance.OpenRulePage();
        }

        /// <summary>
        /// skip the animation (symbol animation)
        /// </summary>
        private void HandleSpecialButtonAtSceneClick()
        {
            // Same guard as the free game handler: clicks on the central area are ignored unless
            // IsMyPlayNow is true.
            if (UIGame20Root.Instance.IsMyPlayNow)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
                UIGame20Root.Instance.HandleSpinSortClick();
            }
        }
        #endregion

        #region func： set auto button and spin button status
        /// <summary>
        /// combine  SetSpinButton and SetAutoButton
        /// </summary>
        /// <param name="isAuto"></param>
        /// <param name="autoTime"></param>
        /// <param name="isTurnIcon"></param>
        internal void SetAutoStatus(bool isAuto, int autoTime,bool isTurnIcon)
        {
            // The spin button is updated before SetAutoButton, and SetSpinButton handles its own
            // exceptions, so a failure there does not stop SetAutoButton from running.
            SetSpinButton(isAuto, autoTime, isTurnIcon);
            SetAutoButton(isAuto, autoTime);
        }

        /// <summary>
        /// do show auto times menu
        /// </summary>
        internal void SerAutoMenuStatus(bool isMustHide = false)
        {
            // Without isMustHide this toggles the auto panel; with isMustHide true it always hides
            // it, whatever its current state.
            if (m_AutoRootGo != null)
            {
                if (m_AutoRootGo.activeSelf || isMustHide)
                {
                    m_AutoRootGo.SetActive(false);
                }
                else
                {
                    m_AutoRootGo.SetActive(true);
                }
            }
        }

        internal void HideBetMenu()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }
        }

        /// <summary>
        /// set music button status
        /// </summary>
        /// <param name="isMuteNow"></param>
        internal void SetMusicButtonShow(bool isMuteNow)
        {
            try
            {
                // Toggles the Image on the button's second child; a null button, a missing child
                // or a missing Image throws, and the exception is caught and logged.
                m_MusicButton.transform.GetChild(1).GetComponent<Image>().enabled = isMuteNow;
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }
        /// <summary>
        /// set bet show or hide
        /// used for bonus show
        /// </summary>
        /// <param name="isShow"></param>
        internal void SetBetMenuButtonShow(bool isShow)
        {
            if (this.m_BetMenuButton != null)
            {
                this.m_BetMenuButton.gameObject.SetActive(isShow);
            }
        }
        /// <summary>
        /// change spin button show
        /// </summary>
        internal void SetSpinButtonGray()
        {
            if (m_SpinButton != null)
            {
                try
                {
                    // The "image_mask" child gives the gray look while interactable false blocks
                    // clicks; a missing child throws before interactable is set, so the button
                    // would still respond.
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(true);
                    m_SpinButton.interactable = false;
                }
                catch (Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }
        /// <summary>
        /// set spin button show normal
        /// </summary>
        internal void SetSpinButtonNormal()
        {
            if (m_SpinButton != null)
            {
                try
                {
                    // Mirrors SetSpinButtonGray: hides the mask, then restores clicks.
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(false);
                    m_SpinButton.interactable = true;
                }
                catch (Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        /// <summary>
        /// set hold button can do and can not do
        /// </summary>
        /// <param name="holdBtnIndex"></param>
        internal void SetHoldButtonClick(params int[] holdBtnIndex)
        {
            // Every hold and reel button is made clickable again first, so only the indexes given
            // here end up locked; with no arguments all are unlocked. For example,
            // SetHoldButtonClick(1, 3) locks slot 1 and slot 3 in both arrays, and an index such
            // as 7 with five buttons is skipped.
            if (m_HoldButton == null)
            {
                return;
            }
            this.ResetHoldBtnStatus();
            if (holdBtnIndex != null)
            {
                for (int i = 0; i < holdBtnIndex.Length; i++)
                {
                    if (0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldButton.Length)
                    {
                        this.m_HoldButton[holdBtnIndex[i]].interactable = false;
                    }
                    if(m_HoldReelButton != null)
                    {
                        if (0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldReelButton.Length)
                        {
                            this.m_HoldReelButton[holdBtnIndex[i]].interactable = false;
                        }
                    }
                }
            }
        }
        #endregion

        #region func : SetAutoButton( autoTime false) SetSpinButton(auto false gray? false)
        /// <summary>
        /// Assumes every element of both arrays is assigned; a null element would throw here.
        /// </summary>
        private void ResetHoldBtnStatus()
        {
            if (this.m_HoldButton != null)
            {
                for (int i = 0; i < this.m_HoldButton.Length; i++)
                {
                    this.m_HoldButton[i].interactable = true;
                }
            }
            if(this.m_HoldReelButton != null)
            {
                for (int i = 0; i < this.m_HoldReelButton.Length; i++)
                {
                    this.m_HoldReelButton[i].interactable = true;
                }
            }
        }


        private void SetSpinButton(bool isAuto, int auto, bool needAni)
        {
            try
            {
                if (this.m_SpinButton == null)
                {
                    return;
                }
                // Kill(true) completes the tween before stopping it, so the icon is left at the
                // tween's end pose rather than wherever it was mid-turn.
                if (_spinTurnTW != null)
                {
                    _spinTurnTW.Kill(true);
                    _spinTurnTW = null;
                }
                // A count of zero always means no auto play, even when the caller passes isAuto
                // true; a negative count leaves isAuto as given while still showing the normal
                // label.
                if (auto == 0)
                {
                    isAuto = false;
                }
                // With auto 3, text_des is hidden, text_auto and icon_auto are shown and the text
                // reads "3"; with auto 0 only text_des is shown.
                this.m_SpinButton.transform.Find("text_des").gameObject.SetActive((auto <= 0));//is auto ,you can go out,button will back 
                this.m_SpinButton.transform.Find("text_auto").gameObject.SetActive(auto > 0);
                this.m_SpinButton.transform.Find("icon_auto").gameObject.SetActive(auto > 0);
                this.m_SpinButton.transform.Find("text_auto").GetComponent<Text>().text = auto.ToString();
                // The button is grayed while auto play runs or while the root reports
                // IsWhirlingNow; otherwise it is restored.
                if (isAuto || UIGame20Root.Instance.IsWhirlingNow)//auto playing or no message,button is gray
                {
                    SetSpinButtonGray();
                }
                else//button is normal
                {
                    SetSpinButtonNormal();
                }
                // Disabling the Button component is separate from interactable, which the gray and
                // normal calls above already set.
                this.m_SpinButton.enabled = !isAuto;//stop auto and restart !!!
                if (needAni)
                {
                    // The new tween is stored so the next call can kill it; a missing child named
                    // "icon_auto" throws and is logged by the catch.
                    this._spinTurnTW = UIGame20Config.DoTransfromTurnATurnZ(this.m_SpinButton.transform.Find("icon_auto").GetComponent<RectTransform>(), null);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("set spain button error! " + e.Message);
            }
        }



        private void SetAutoButton(bool isAuto, int autoTime = 0)
        {
            try
            {
            }
            catch (Exception e)
            {
                Debug.LogError("set auto button error! " + e.Message);
            }
        }

        /// <summary>
        /// GetComponentsInChildren skips inactive objects by default, so only buttons on active
        /// objects are collected; Destroy is deferred to the end of the frame, so old buttons are
        /// still present while SetBetMenuShow adds the new ones.
        /// </summary>
        private void ClearAllBetMenuButton()
        {
            _BetMenuButtons = this.m_BetMenuRoot.GetComponentsInChildren<Button>();
            if (_BetMenuButtons != null)
            {
                for (int i = 0; i < _BetMenuButtons.Length; i++)
                {
                    Destroy(_BetMenuButtons[i].gameObject);
                }
            }
            _BetMenuButtons = null;
        }
        /// <summary>
        /// Sets the same interactable state on the menu, cut and add buttons so the bet cannot be
        /// changed through one of them while the others are locked.
        /// </summary>
        private void SetBetChangeStatus(bool canWork)
        {
            if (this.m_BetMenuButton != null)
            {
                this.m_BetMenuButton.interactable = canWork;
            }
            if (this.m_BetCutButton != null)
            {
                this.m_BetCutButton.interactable = canWork;
            }
            if (this.m_BetAddButton != null)
            {
                this.m_BetAddButton.interactable = canWork;
            }
        }
        #endregion
    }
}
