/*
 * Wires the buttons of a game screen to the game root and keeps their look in step with game
 * state. MyStart must be called to subscribe the click handlers and set the initial sound icons,
 * and OnDestroy unsubscribes them. Most handlers ask UIGame19Root.Instance to act and play a click
 * sound, some only when that request returns true. Display is driven back through the internal
 * methods: they rebuild the bet menu from a bet array, enable or disable bet and hold buttons,
 * toggle the auto and bet panels, and gray the spin button while showing its remaining auto count.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    internal sealed class UIGame19Button : MonoBehaviour {
        [SerializeField]
        private Button m_LeaveButton;
        [SerializeField]
        private Button m_MusicButton;
        [SerializeField]
        private Button m_SoundButton;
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
        /// Hold buttons and reel-area buttons are matched by index: SetHoldButtonClick disables
        /// entry i in both arrays for the same i.
        /// </summary>
        [SerializeField]
        private Button[] m_HoldButton;
        [SerializeField]
        private Button[] m_HoldReelButton;
        [SerializeField]
        private GameObject m_BetMenuRoot;
        /// <summary>
        /// Template cloned once per bet value by SetBetMenuShow. Each clone is expected to carry a
        /// Button with a child Text.
        /// </summary>
        [SerializeField]
        private GameObject m_BetMenuButtonPrefab;
        [Header("Auto")]
        [SerializeField]
        private GameObject m_AutoRootGo;
        [Header("Bet")]
        [SerializeField]
        private GameObject m_BetRootGo;
        [Header("Rule")]
        [SerializeField]
        private Button m_RuleOpenButton;
        [Header("Special")]
        [SerializeField]
        private Button m_SpecialForSkipAniButton;

        /// <summary>
        /// Rotation tween on the spin button's auto icon. SetSpinButton kills it with completion
        /// before starting another, so at most one runs at a time.
        /// </summary>
        private Tweener _spinTurnTW;
        /// <summary>
        /// Buttons built by the latest SetBetMenuShow call, indexed like the bet array. An entry
        /// stays null where a clone had no Button.
        /// </summary>
        private Button[] _BetMenuButtons;

        /// <summary>
        /// This is not a Unity message, so no button responds until the owner calls it. Calling it
        /// twice adds every listener twice.
        /// </summary>
        internal void MyStart()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }

            if (m_MusicButton != null)
            {
                // SetMusicButtonShow takes a mute flag, so a true background-sound status shows
                // the unmuted icon. The effects button below follows the same rule.
                SetMusicButtonShow(!UIGame19Config.GetBGSoundStatus());
                m_MusicButton.onClick.AddListener(HandleMusicButtonClick);
            }
            if (m_SoundButton != null)
            {
                SetSoundButtonShow(!UIGame19Config.GetEffectSoundStatus());
                m_SoundButton.onClick.AddListener(HandleSoundButtonClick);
            }
            if (m_BankButton != null)
            {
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
                m_LeaveButton.onClick.AddListener(HandleLeaveClick);
            }

            if (m_BetAddButton != null)
            {
                // Both bet steps share one handler, with +1 for add and -1 for cut passed on to
                // SendBetAdd.
                m_BetAddButton.onClick.AddListener(() => { HandleBetAddClick(1); });
            }
            if (m_BetCutButton != null)
            {
                m_BetCutButton.onClick.AddListener(() => { HandleBetAddClick(-1); });
            }
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.onClick.AddListener(HandleBetMenuButtonClick);
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.onClick.AddListener(HandleSpinClick);
            }
            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.AddListener(HandleRuleOpenButtonClick);
            }
            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.AddListener(HandleSpecialButtonAtSceneClick);
            }

            if (m_HoldButton != null)
            {
                for (int i = 0; i < m_HoldButton.Length; i++)
                {
                    // Copying i into a per-iteration local gives each lambda its own index. A
                    // for-loop variable is shared across iterations, so capturing i directly would
                    // make every hold button report m_HoldButton.Length.
                    int tempIndex = i;
                    m_HoldButton[tempIndex].onClick.AddListener(() => { HandleBetHold(tempIndex); });
                }
            }

            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < m_HoldReelButton.Length; i++)
                {
                    int tempIndex = i;
                    // The same per-iteration copy makes reel button i report i to
                    // HandleScreenBtnClick.
                    m_HoldReelButton[tempIndex].onClick.AddListener(() => { HandleScreenBtnClick(tempIndex); });
                }
            }
        }

        /// <summary>
        /// Named handlers are removed one by one. Lambda listeners cannot be removed by reference,
        /// so RemoveAllListeners clears them along with any other listener on those buttons.
        /// </summary>
        private void OnDestroy()
        {
            if (m_LeaveButton != null)
            {
                m_LeaveButton.onClick.RemoveListener(HandleLeaveClick);
            }
            if (m_MusicButton != null)
            {
                m_MusicButton.onClick.RemoveListener(HandleMusicButtonClick);
            }
            if (m_SoundButton != null)
            {
                m_SoundButton.onClick.RemoveListener(HandleSoundButtonClick);
            }
            if (m_BankButton != null)
            {
                m_BankButton.onClick.RemoveListener(HandleBankButtonClick);
            }

            if (m_BetAddButton != null)
            {
                m_BetAddButton.onClick.RemoveAllListeners();
            }
            if (m_BetCutButton != null)
            {
                m_BetCutButton.onClick.RemoveAllListeners();
            }
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.onClick.RemoveAllListeners();
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.onClick.RemoveAllListeners();
            }
            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.RemoveAllListeners();
            }
            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.RemoveAllListeners();
            }
            if (m_HoldButton != null)
            {
                for (int i = 0; i < m_HoldButton.Length; i++)
                {
                    int tempIndex = i;
                    m_HoldButton[tempIndex].onClick.RemoveAllListeners();
                }
            }
            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < m_HoldReelButton.Length; i++)
                {
                    int tempIndex = i;
                    m_HoldReelButton[tempIndex].onClick.RemoveAllListeners();
                }
            }
        }

        #region 外部函数

        /// <summary>
        /// 设置可用表flag
        /// </summary>
        /// <param name="betArry"></param>
        internal void SetBetMenuShow(int[] betArry)
        {
            // Old entries are cleared before any check, so a null or empty array, or a missing
            // prefab, leaves the menu empty.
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
                // Each clone is named and ordered by its position, so entry i sits at sibling
                // index i and its click sends index i.
                GameObject newGo = Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                newGo.name = i.ToString();
                newGo.SetActive(true);
                newGo.transform.localScale = Vector3.one;
                newGo.transform.SetSiblingIndex(i);
                Button newButton = newGo.GetComponent<Button>();
                if (newButton == null)
                {
                    Destroy(newButton);
                    continue;
                }
                // The click sends the position in betArry, not the bet amount.
                newButton.onClick.AddListener(() => { HandleBetChange(index); });
                // The label shows the bet value divided by 10, so 25 shows as 2.5 and 100 as 10.
                newButton.GetComponentInChildren<Text>().text = Convert.ToString(betArry[i] / 10f);
                //注册到按钮数组中。用于关闭点击。
                _BetMenuButtons[i] = newButton;
            }
        }

        internal void SetBetCanChange()
        {
            SetBetChangeStatus(true);
        }

        internal void SetBetCanNotChange()
        {
            SetBetChangeStatus(false);
        }

        /// <summary>
        /// Both buttons are shown only while isMyPlayNow is true, which replaces whatever
        /// visibility MyStart gave the bank button.
        /// </summary>
        internal void SetBankAndRefreshStatue(bool isMyPlayNow)
        {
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

        #region 按钮响应事件

        private void HandleLeaveClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.ShowTuichuBox();
        }

        private void HandleMusicButtonClick()
        {
            if (UIGame19Config.GetBGSoundStatus())
            {
                UIGame19Config.SetBGSoundStatus(true);
                SetMusicButtonShow(true);
            }
            else
            {
                UIGame19Config.SetBGSoundStatus(false);
                SetMusicButtonShow(false);
            }
        }

        private void HandleSoundButtonClick()
        {
            if (UIGame19Config.GetEffectSoundStatus())
            {
                UIGame19Config.SetEffectSoundStatus(true);
                SetSoundButtonShow(true);
            }
            else
            {
                UIGame19Config.SetEffectSoundStatus(false);
                SetSoundButtonShow(false);
            }
        }

        private void HandleBankButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Config.OpenBankPage(true);
        }

        private void HandleRefreshButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.SendRefreshBalanceReq();
        }

        /// <summary>
        /// The click sound plays only when SendBetAdd returns true. The hold, reel-area and spin
        /// handlers below follow the same pattern.
        /// </summary>
        private void HandleBetAddClick(int betCount)
        {
            if (UIGame19Root.Instance.SendBetAdd(betCount))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            }
        }

        private void HandleBetHold(int holdIndex)
        {
            if (UIGame19Root.Instance.SendScrollHold(holdIndex, false))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            }
        }

        /// <summary>
        /// Reel-area clicks use a different sound enum from the other buttons.
        /// </summary>
        private void HandleScreenBtnClick(int screenBtnIndex)
        {
            if (UIGame19Root.Instance.HandleScreenClick(screenBtnIndex))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
            }
        }

        /// <summary>
        /// No sound is played here. The index is the bet menu position assigned in SetBetMenuShow.
        /// </summary>
        private void HandleBetChange(int index)
        {
            UIGame19Root.Instance.SendBetChange(index);
        }

        /// <summary>
        /// The sound plays before the request and regardless of its result, unlike the bet and spin
        /// handlers.
        /// </summary>
        private void HandleAutoSetClick(int autoTimes)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.SendAutoTimes(autoTimes);
        }

        private void HandleSpinClick()
        {
            if (UIGame19Root.Instance.SendGameStart())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_SPINCLICK));
            }
        }

        /// <summary>
        /// Ignored unless the root's IsMyPlayNow is true.
        /// </summary>
        private void HandleFreeGameClick()
        {
            if (UIGame19Root.Instance.IsMyPlayNow)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
                UIGame19Root.Instance.HandleFreeGameButtonClick();
            }
        }

        private void HandleAutoTimeStop()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.StopAutoTime();
        }

        private void HandleAutoTimeRestart()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.RestartAutoTimeWithSetButton();
        }

        private void HandleAutoButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.PasumeAutoTimeForButton();
        }

        /// <summary>
        /// If CheckForChangeBet returns false, the panel is forced closed without sound. Otherwise
        /// the click plays a sound and flips the panel between open and closed.
        /// </summary>
        private void HandleBetMenuButtonClick()
        {
            if (m_BetRootGo != null)
            {
                if (!UIGame19Root.Instance.CheckForChangeBet())
                {
                    m_BetRootGo.SetActive(false);
                    return;
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            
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

        private void HandleRuleOpenButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.OpenRulePage();
        }

        /// <summary>
        /// Like HandleFreeGameClick, this does nothing unless IsMyPlayNow is true. In MyStart it is
        /// bound to m_SpecialForSkipAniButton.
        /// </summary>
        private void HandleSpecialButtonAtSceneClick()
        {
            if (UIGame19Root.Instance.IsMyPlayNow)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
                UIGame19Root.Instance.HandleSpinSortClick();
            }
        }

        #endregion

        #region 表现函数

        internal void SetAutoStatus(bool isAuto, int autoTime, bool isTurnIcon)
        {
            SetSpinButton(isAuto, autoTime, isTurnIcon);
            SetAutoButton(isAuto, autoTime);
        }

        /// <summary>
        /// Toggles the auto panel open or closed, but isMustHide forces it closed whatever its
        /// current state.
        /// </summary>
        internal void SerAutoMenuStatus(bool isMustHide = false)
        {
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
        /// Child 0 of the button is shown when not muted and child 1 when muted. A missing child is
        /// logged instead of thrown.
        /// </summary>
        internal void SetMusicButtonShow(bool isMuteNow)
        {
            try
            {
                m_MusicButton.transform.GetChild(0).gameObject.SetActive(!isMuteNow);
                m_MusicButton.transform.GetChild(1).gameObject.SetActive(isMuteNow);
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        /// <summary>
        /// Uses the same two-child layout as SetMusicButtonShow, for the effects button.
        /// </summary>
        internal void SetSoundButtonShow(bool isMuteNow)
        {
            try
            {
                m_SoundButton.transform.GetChild(0).gameObject.SetActive(!isMuteNow);
                m_SoundButton.transform.GetChild(1).gameObject.SetActive(isMuteNow);
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        internal void SetBetMenuButtonShow(bool isShow)
        {
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// Relies on a child named image_mask. If it is missing, Find returns null and the
        /// exception is logged before interactable is touched, so the button stays clickable.
        /// </summary>
        internal void SetSpinButtonGray()
        {
            if (m_SpinButton != null)
            {
                try
                {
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
        /// Reverses SetSpinButtonGray and has the same dependence on the image_mask child.
        /// </summary>
        internal void SetSpinButtonNormal()
        {
            if (m_SpinButton != null)
            {
                try
                {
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
        /// Every hold and reel button is re-enabled first, then the listed ones are disabled. An
        /// index outside an array is ignored for that array, so (0, 7) with five buttons disables
        /// only button 0. No arguments re-enables all, and a null m_HoldButton leaves the reel
        /// buttons untouched too.
        /// </summary>
        internal void SetHoldButtonClick(params int[] holdBtnIndex)
        {
            if (m_HoldButton == null)
            {
                return;
            }
            ResetHoldBtnStatus();
            if (holdBtnIndex != null)
            {
                for (int i = 0; i < holdBtnIndex.Length; i++)
                {
                    if (0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldButton.Length)
                    {
                        m_HoldButton[holdBtnIndex[i]].interactable = false;
                    }
                    if (m_HoldReelButton != null && 0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldReelButton.Length)
                    {
                        m_HoldReelButton[holdBtnIndex[i]].interactable = false;
                    }
                }
            }
        }

        private void ResetHoldBtnStatus()
        {
            if (m_HoldButton != null)
            {
                for (int i = 0; i < m_HoldButton.Length; i++)
                {
                    m_HoldButton[i].interactable = true;
                }
            }
            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < m_HoldReelButton.Length; i++)
                {
                    m_HoldReelButton[i].interactable = true;
                }
            }
        }

        /// <summary>
        /// Shows the remaining auto count in text_auto with icon_auto when auto is above zero, and
        /// the plain text_des label otherwise. For example, auto 5 shows "5" with the icon, while
        /// auto 0 shows text_des.
        /// </summary>
        private void SetSpinButton(bool isAuto, int auto, bool needAni)
        {
            try
            {
                if (m_SpinButton == null)
                {
                    return;
                }
                if (_spinTurnTW != null)
                {
                    _spinTurnTW.Kill(true);
                    _spinTurnTW = null;
                }
                // A count of zero turns auto off for display, so the button can become usable
                // again once the count runs out. A negative count keeps the caller's isAuto but is
                // displayed like zero.
                if (auto == 0)
                {
                    isAuto = false;
                }

                m_SpinButton.transform.Find("text_des").gameObject.SetActive(auto <= 0);
                m_SpinButton.transform.Find("text_auto").gameObject.SetActive(auto > 0);
                m_SpinButton.transform.Find("icon_auto").gameObject.SetActive(auto > 0);

                // The count is written even while hidden, so a zero count leaves "0" in the hidden
                // text.
                m_SpinButton.transform.Find("text_auto").GetComponent<Text>().text = auto.ToString();

                // While IsWhirlingNow is true the button is grayed and not interactable. During
                // auto play the Button component is also disabled on the next line.
                if (isAuto || UIGame19Root.Instance.IsWhirlingNow)
                {
                    SetSpinButtonGray();
                }
                else
                {
                    SetSpinButtonNormal();
                }
                m_SpinButton.enabled = !isAuto;
                // A new turn tween starts only on request, after any previous one was killed
                // above.
                if (needAni)
                {
                    _spinTurnTW = UIGame19Config.DoTransfromTurnATurnZ(m_SpinButton.transform.Find("icon_auto").GetComponent<RectTransform>(), null);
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
        /// 每次重置会清理按钮
        /// </summary>
        private void ClearAllBetMenuButton()
        {
            // Collects the active buttons under the root, which are all the entries an earlier
            // call built, and destroys them.
            _BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<Button>();
            // Destroy takes effect at the end of the frame, so the old entries still exist while
            // SetBetMenuShow adds the new ones right after this call.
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
        /// The bet menu, add and cut buttons are switched together. The bet panel's open state is
        /// left as it is.
        /// </summary>
        private void SetBetChangeStatus(bool canWork)
        {
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.interactable = canWork;
            }
            if (m_BetCutButton != null)
            {
                m_BetCutButton.interactable = canWork;
            }
            if (m_BetAddButton != null)
            {
                m_BetAddButton.interactable = canWork;
            }
        }

        #endregion
    }
}
