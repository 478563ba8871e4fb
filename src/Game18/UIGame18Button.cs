/*
 * Wires the slot game's on-screen buttons (leave, music, bank, refresh, bet up/down, bet menu,
 * spin, free game, rules, and a scene-wide skip button) to sound effects and to requests on the
 * UIGame18Root singleton. The class also shows and hides panels and changes button states when the
 * root tells it to. MyStart must be called once by its owner, because it is not a Unity message;
 * it adds the click listeners that OnDestroy removes. The bet menu is rebuilt from an int array by
 * SetBetMenuShow, and each generated button reports its array index back to the root.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
    internal sealed class UIGame18Button : MonoBehaviour
    {
        #region Serialized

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

        [SerializeField]
        private Button m_FreeGameButton;

        /// <summary>
        /// Parent transform for the generated bet buttons. ClearAllBetMenuButton also destroys
        /// every Button found under it, so it should hold only those generated buttons.
        /// </summary>
        [SerializeField]
        private GameObject m_BetMenuRoot;

        /// <summary>
        /// Template for each bet-amount button. Every clone is activated after it is created, so
        /// the template itself can stay inactive in the scene.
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

        #endregion


        /// <summary>
        /// Rotation tween on the spin button's auto icon. SetSpinButton keeps it here so it can
        /// kill the running tween before starting another.
        /// </summary>
        private Tweener _spinTurnTW;
        /// <summary>
        /// Generated bet buttons indexed by their position in the bet array. An entry stays null if
        /// its clone had no Button component.
        /// </summary>
        private Button[] _BetMenuButtons;

        #region unity lifecircle

        /// <summary>
        /// Each call adds another full set of listeners, so calling it twice makes one click fire
        /// its handler twice.
        /// </summary>
        internal void MyStart()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }

            if (m_MusicButton != null)
            {
                // The flag passed in means "muted now", so it is the inverse of whether background
                // music is playing.
                SetMusicButtonShow(!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying());
                m_MusicButton.onClick.AddListener(this.HandleMusicButtonClick);
            }

            if (m_BankButton != null)
            {
                m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier());
                m_BankButton.gameObject.SetActive(!LMMonoSingleton<LoginManager>.GetInstance().IsShowStore);
                m_BankButton.onClick.AddListener(this.HandleBankButtonClick);
            }

            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(this.HandleRefreshButtonClick);
            }

            if (m_LeaveButton != null)
            {
                m_LeaveButton.onClick.AddListener(this.HandleLeaveClick);
            }

            if (m_BetAddButton != null)
            {
                // These lambdas cannot be removed by reference later, which is why OnDestroy
                // clears these buttons with RemoveAllListeners.
                m_BetAddButton.onClick.AddListener(() => { this.HandleBetAddClick(1); });
            }

            if (m_BetCutButton != null)
            {
                m_BetCutButton.onClick.AddListener(() => { this.HandleBetAddClick(-1); });
            }

            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.onClick.AddListener(this.HandleBetMenuButtonClick);
            }

            if (m_SpinButton != null)
            {
                m_SpinButton.onClick.AddListener(this.HandleSpinClick);
            }

            if (m_FreeGameButton != null)
            {
                m_FreeGameButton.onClick.AddListener(this.HandleFreeGameClick);
            }

            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.AddListener(this.HandleRuleOpenButtonClick);
            }

            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.AddListener(this.HandleSpecialButtonAtSceneClick);
            }
        }

        /// <summary>
        /// Method-group listeners are removed one by one. Buttons whose listeners were lambdas, or
        /// were treated the same way, are cleared in full.
        /// </summary>
        void OnDestroy()
        {
            if (m_LeaveButton != null)
            {
                m_LeaveButton.onClick.RemoveListener(this.HandleLeaveClick);
            }
            if (m_MusicButton != null)
            {
                m_MusicButton.onClick.RemoveListener(this.HandleMusicButtonClick);
            }
            if (m_BankButton != null)
            {
                m_BankButton.onClick.RemoveListener(this.HandleBankButtonClick);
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

            if (m_FreeGameButton != null)
            {
                m_FreeGameButton.onClick.RemoveAllListeners();
            }

            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.RemoveAllListeners();
            }

            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.RemoveAllListeners();
            }
        }
        #endregion


        /// <summary>
        /// Rebuilds the bet menu. Old buttons are cleared first, so a null or empty array leaves
        /// the menu empty. Each new button forwards its array index through HandleBetChange to
        /// UIGame18Root.SendBetChange.
        /// </summary>
        internal void SetBetMenuShow(int[] betArry)
        {
            this.ClearAllBetMenuButton();

            if (betArry == null || betArry.Length == 0)
            {
                return;
            }

            if (m_BetMenuButtonPrefab == null)
            {
                return;
            }

            _BetMenuButtons = new Button[betArry.Length];
            // The loop runs from the last amount to the first, and each clone's sibling index is
            // set to length minus i. For three amounts, i=2 gets index 1 and i=0 gets index 3, so
            // the largest index comes first in the layout.
            for (int i = betArry.Length - 1; i >= 0; --i)
            {
                // The for variable is shared by every iteration's closure, so each listener needs
                // its own copy to report the right index.
                int index = i;
                var go = Instantiate(this.m_BetMenuButtonPrefab, this.m_BetMenuRoot.transform);
                go.name = i.ToString();
                go.SetActive(true);
                go.transform.localScale = Vector3.one;
                go.transform.SetSiblingIndex(betArry.Length - i);
                var button = go.GetComponent<Button>();
                if (button == null)
                {
                    Destroy(button);
                    continue;
                }
                button.onClick.AddListener(() =>
               {
                   this.HandleBetChange(index);
               });
                // Amounts are shown divided by ten. A value of 55 is shown as "5.5" and 50 as "5".
                button.GetComponentInChildren<Text>().text = (betArry[i] / 10f).ToString();
                _BetMenuButtons[i] = button;
            }
        }

        internal void SetBetCanChange()
        {
            this.SetBetChangeStatus(true);
        }

        internal void SetBetCanNotChange()
        {
            this.SetBetChangeStatus(false);
        }

        /// <summary>
        /// Shows or hides both bank and refresh together, overriding the bank visibility that
        /// MyStart chose.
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

        #region UI task

        private void HandleLeaveClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            UIGame18Root.Instance.ShowTuichuBox();
        }

        /// <summary>
        /// Toggles background music and shows the matching icon: pausing shows the muted icon, and
        /// resuming shows the playing icon.
        /// </summary>
        private void HandleMusicButtonClick()
        {
            if (LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PauseBG();
                this.SetMusicButtonShow(true);
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
                this.SetMusicButtonShow(false);
            }
        }

        private void HandleBankButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            UIGame18Config.OpenBankPage(true);
        }

        private void HandleRefreshButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            UIGame18Root.Instance.SendRefreshBalanceReq();
        }

        private void HandleBetAddClick(int betCount)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            UIGame18Root.Instance.SendBetAdd(betCount);
        }

        private void HandleBetChange(int index)
        {
            UIGame18Root.Instance.SendBetChange(index);
        }

        /// <summary>
        /// The spin sound plays only when the root reports that a start request was actually sent,
        /// so a refused spin stays silent.
        /// </summary>
        private void HandleSpinClick()
        {
            bool isSendGameReq = UIGame18Root.Instance.SendGameStart();
            if (isSendGameReq)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK_SPIN));
            }
        }

        /// <summary>
        /// Free-game clicks are ignored, with no sound, unless the root says it is the player's
        /// turn.
        /// </summary>
        private void HandleFreeGameClick()
        {
            if (UIGame18Root.Instance.IsMyPlayNow)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
                UIGame18Root.Instance.HandleFreeGameButtonClick();
            }
        }

        /// <summary>
        /// When the root refuses a bet change, the panel is closed with no sound. Otherwise each
        /// click toggles the panel open or shut.
        /// </summary>
        private void HandleBetMenuButtonClick()
        {
            if (m_BetRootGo != null)
            {
                if (UIGame18Root.Instance.CheckForChangeBet() == false)
                {
                    m_BetRootGo.SetActive(false);
                    return;
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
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
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
            UIGame18Root.Instance.OpenRulePage();
        }

        /// <summary>
        /// The scene-wide button forwards to the root's HandleSpinSortClick, but only during the
        /// player's own turn.
        /// </summary>
        private void HandleSpecialButtonAtSceneClick()
        {
            if (UIGame18Root.Instance.IsMyPlayNow)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK));
                UIGame18Root.Instance.HandleSpinSortClick();
            }
        }
        #endregion

        #region Auto 

        internal void SetAutoStatus(bool isAuto, int autoTime, bool isTurnIcon)
        {
        }

        /// <summary>
        /// Toggles the auto panel. Passing isMustHide closes it even if it is already hidden, so it
        /// can never be left open by mistake.
        /// </summary>
        internal void SerAutoMenuStatus(bool isMustHide = false)
        {
            if (m_AutoRootGo != null)
            {
                if (m_AutoRootGo.activeSelf || isMustHide) //is must hide 紧紧是为了 收到 clear页 逻辑而做的特殊判断
                {
                    m_AutoRootGo.SetActive(false);
                }
                else
                {
                    m_AutoRootGo.SetActive(true);
                }
            }
        }
        #endregion

        #region BetMenu

        internal void HideBetMenu()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }
        }
        #endregion

        #region Music Button

        /// <summary>
        /// Expects two child Images: child 0 is shown while sound is on, and child 1 while muted. A
        /// missing child or Image throws, and the error is logged instead of rethrown.
        /// </summary>
        internal void SetMusicButtonShow(bool isMuteNow)
        {
            try
            {
                m_MusicButton.transform.GetChild(0).GetComponent<Image>().enabled = !isMuteNow;
                m_MusicButton.transform.GetChild(1).GetComponent<Image>().enabled = isMuteNow;
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }
        #endregion

        #region Hide Bet Menu Button

        internal void SetBetMenuButtonShow(bool isShow)
        {
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.gameObject.SetActive(isShow);
            }
        }

        #endregion


        #region Spin Button Controll
        /// <summary>
        /// Greys the spin button by showing its "image_mask" child and blocking clicks.
        /// SetSpinButtonNormal reverses both steps.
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
        /// Refreshes the spin button for auto mode. The auto value is a remaining count: 0 turns
        /// auto off, a value of 0 or less shows the plain "text_des" label, and a positive value
        /// shows the counter and the auto icon.
        /// </summary>
        private void SetSpinButton(bool isAuto, int auto, bool needAni)
        {
            try
            {
                if (this._spinTurnTW != null)
                {
                    // Kill(true) completes the old tween before it is dropped, so its OnComplete
                    // resets the icon's rotation to zero.
                    this._spinTurnTW.Kill(true);
                    this._spinTurnTW = null;
                }
                if (auto == 0)
                {
                    isAuto = false;
                }
                m_SpinButton.transform.Find("text_des").gameObject.SetActive(auto <= 0);
                m_SpinButton.transform.Find("text_auto").gameObject.SetActive(auto > 0);
                m_SpinButton.transform.Find("icon_auto").gameObject.SetActive(auto > 0);
                m_SpinButton.transform.Find("text_auto").GetComponent<Text>().text = auto.ToString();

                // The button is also greyed while the root reports reels still whirling, even when
                // auto is off.
                if (isAuto || UIGame18Root.Instance.IsWhirlingNow)
                {
                    this.SetSpinButtonGray();
                }
                else
                {
                    this.SetSpinButtonNormal();
                }

                // Turning the Button component off, not just making it non-interactable, stops it
                // reacting while auto runs.
                m_SpinButton.enabled = !isAuto;
                if (needAni)
                {
                    _spinTurnTW = m_SpinButton.transform.Find("icon_auto").GetComponent<RectTransform>()
                        .DoTransfromTurnATurnZ(null);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("set spain button error! " + e.Message);
            }

        }
        #endregion


        #region Bet Change Button


        /// <summary>
        /// Finds the Buttons under the bet-menu root and destroys their objects. Unity destroys
        /// them at the end of the frame, so they still exist during the rest of the current frame.
        /// </summary>
        private void ClearAllBetMenuButton()
        {
            _BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<Button>();
            if (_BetMenuButtons != null)
            {
                for (int i = 0; i < _BetMenuButtons.Length; ++i)
                {
                    UnityEngine.GameObject.Destroy(_BetMenuButtons[i].gameObject);
                }
            }
            _BetMenuButtons = null;
        }


        /// <summary>
        /// Locks or unlocks all three bet controls (menu, minus and plus) together. Each missing
        /// reference is skipped.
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
