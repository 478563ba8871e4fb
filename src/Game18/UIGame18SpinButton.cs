/*
 * Drives a hold-to-toggle SPIN/STOP button. OnPointerDown starts a press timer that Update checks
 * every frame, and once the hold reaches the configured threshold it fires a long click and flips
 * the click mode. OnPointerUp sends a short click only when no long click fired during that press.
 * The owning UIGame18Root pushes the button status and click mode in through SetButtonStatus and
 * SetClickStatus, which repaint the labels and images, and it receives both kinds of click back
 * through HandleSpinSortClick and HandleSpinLongClick. Init must run first so the localized labels
 * and the root reference are set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
    /// <summary>
    /// SPIN按钮
    /// </summary>
    internal sealed class UIGame18SpinButton : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
    {
        [SerializeField]
        private Image m_ButtonClickImage;

        [SerializeField]
        private Image m_ButtonMaskImage;

        [SerializeField]
        private Text m_TopDesText;

        [SerializeField]
        private Text m_BotDesText;

        /// <summary>
        /// Receives both click callbacks; each use is null-checked, so a click before Init only
        /// plays the sound.
        /// </summary>
        private UIGame18Root _game17Root;
        private EnButtonStatus _enButtonStatus;
        /// <summary>
        /// Chooses which bottom label is shown (Sort or Long text) and whether a tap in Defalut
        /// status is ignored; each long press flips it.
        /// </summary>
        private EnClickStatus _enClickStatus = EnClickStatus.SortStatus;

        /// <summary>
        /// 上部文本
        /// </summary>
        private string _spinTopDes = "SPIN";
        /// <summary>
        /// These literals show only until Init overwrites every label with localized text.
        /// </summary>
        private string _stopTopDes = "STOP";

        /// <summary>
        /// 下部文本
        /// </summary>
        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        /// <summary>
        /// 长按开始时间
        /// </summary>
        private float _clickStartTime = -1;

        /// <summary>
        /// 长按持续时间
        /// </summary>
        private float _clickDuringTime = -1;

        internal EnButtonStatus CurButtonStatus
        {
            get
            {
                return _enButtonStatus;
            }
        }

        internal EnClickStatus CurClickStatus
        {
            get
            {
                return _enClickStatus;
            }
        }

        /// <summary>
        /// Must be called before the button is used. It caches the localized strings, so a later
        /// language change is not reflected until Init runs again.
        /// </summary>
        internal void Init(UIGame18Root root)
        {
            _game17Root = root;

            _spinTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN); //语言
            _spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_SORT); //语言
            _spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_LONG); //语言
            _stopTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP); //语言
            _stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_SORT); //语言
            _stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_LONG); //语言
            // The mode is reset before painting so that the green bottom label uses the Sort text.
            _enClickStatus = EnClickStatus.SortStatus;
            SetButtonStatus(EnButtonStatus.Defalut);
        }

        void Update()
        {
            // _clickStartTime is -1 whenever no timed press is in progress. For example, with a 1
            // s threshold and a press at Time.time 10.0, frames at 10.5 and 11.0 give durations of
            // 0.5 and then 1.0, and the second frame fires the long click while the finger is
            // still down.
            if (_clickStartTime != -1)
            {
                _clickDuringTime = Time.time - _clickStartTime;
                if (_clickDuringTime >= UIGame18Config._SPIN_BUTTON_LONG_CLICK_TIME_)
                {
                    // Clearing the start time fires the long click once per hold. Clamping the
                    // duration to exactly the threshold is what OnPointerUp tests to swallow the
                    // release.
                    _clickStartTime = -1;
                    _clickDuringTime = UIGame18Config._SPIN_BUTTON_LONG_CLICK_TIME_;
                    DoButtonLongClick();
                }
            }
        }

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // A press on a grayed button is not timed, and OnPointerUp sends no short click for it.
            if (_enButtonStatus != EnButtonStatus.CanNotClick)
            {
                // Records the press time. A press that never reaches the threshold leaves
                // _clickDuringTime at its partial value, which is below the threshold, so the
                // release becomes a short click.
                _clickStartTime = Time.time;
            }
            else
            {
                Debug.Log(GameConfig.GetColorContent(4, "on point down  but can't do"));
            }
        }

        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Stopping the timer here means that releasing early can never trigger a long click
            // afterwards.
            _clickStartTime = -1;
            // After a long press the release is consumed and the duration reset; otherwise the
            // release counts as a short tap unless the button is grayed.
            if (_clickDuringTime >= UIGame18Config._SPIN_BUTTON_LONG_CLICK_TIME_)
            {
                _clickDuringTime = -1;
            }
            else if (_enButtonStatus != EnButtonStatus.CanNotClick)
            {
                DoButtonSortClick();
            }
        }

        /// <summary>
        /// Restores a grayed button to green and Defalut. Any other status is left alone. The field
        /// is written directly because SetButtonGreen has already painted.
        /// </summary>
        internal void ResetButtonStatusForCLick()
        {
            if (_enButtonStatus == EnButtonStatus.CanNotClick)
            {
                SetButtonGreen();
                _enButtonStatus = EnButtonStatus.Defalut;
            }
        }

        /// <summary>
        /// Repeating the current status is a no-op, which is why SetClickStatus clears the field
        /// before calling here.
        /// </summary>
        internal void SetButtonStatus(EnButtonStatus enButtonStatus)
        {
            if (_enButtonStatus == enButtonStatus)
            {
                return;
            }
            _enButtonStatus = enButtonStatus;
            // StopScroll and StopSettlement both paint red (STOP). CanNotClick paints gray.
            // Defalut and any other value, including None, paint green.
            switch (_enButtonStatus)
            {
                case EnButtonStatus.StopScroll:
                case EnButtonStatus.StopSettlement:
                    SetButtonRed();
                    break;
                case EnButtonStatus.CanNotClick:
                    SetButtonGray();
                    break;
                case EnButtonStatus.Defalut:
                default:
                    SetButtonGreen();
                    break;
            }
        }

        /// <summary>
        /// The labels are redrawn only when the mode actually changes.
        /// </summary>
        internal void SetClickStatus(EnClickStatus enClickStatus)
        {
            if (_enClickStatus == enClickStatus)
            {
                return;
            }
            _enClickStatus = enClickStatus;
            // Clearing the stored status first skips the early return in SetButtonStatus, so the
            // labels are redrawn for the new click mode here.
            EnButtonStatus curButtonStatus = _enButtonStatus;
            _enButtonStatus = EnButtonStatus.None;
            SetButtonStatus(curButtonStatus);
        }

        /// <summary>
        /// Green and gray set the same SPIN texts and differ only in the mask image, which is shown
        /// only when grayed. The click image stays hidden in both.
        /// </summary>
        private void SetButtonGreen()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == EnClickStatus.SortStatus ? _spinBotSortDes : _spinBotLongDes;
            }
            if (m_ButtonClickImage != null)
            {
                m_ButtonClickImage.enabled = false;
            }
            if (m_ButtonMaskImage != null)
            {
                m_ButtonMaskImage.enabled = false;
            }
        }

        private void SetButtonGray()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == EnClickStatus.SortStatus ? _spinBotSortDes : _spinBotLongDes;
            }
            if (m_ButtonClickImage != null)
            {
                m_ButtonClickImage.enabled = false;
            }
            if (m_ButtonMaskImage != null)
            {
                m_ButtonMaskImage.enabled = true;
            }
        }

        /// <summary>
        /// Red shows the STOP texts and the click image, and hides the mask. The bottom text still
        /// follows the current click mode.
        /// </summary>
        private void SetButtonRed()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _stopTopDes;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == EnClickStatus.SortStatus ? _stopBotSortDes : _stopBotLongDes;
            }
            if (m_ButtonClickImage != null)
            {
                m_ButtonClickImage.enabled = true;
            }
            if (m_ButtonMaskImage != null)
            {
                m_ButtonMaskImage.enabled = false;
            }
        }

        /// <summary>
        /// 按钮单击事件
        /// </summary>
        private void DoButtonSortClick()
        {
            // In Long mode a tap on a green (Defalut) button is swallowed without sound. A tap on
            // a red button still reaches the root, and grayed taps were already filtered in
            // OnPointerUp.
            if (_enClickStatus == EnClickStatus.LongStatus && _enButtonStatus == EnButtonStatus.Defalut)
            {
                return;
            }            
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK_SPIN));
            if (_game17Root != null)
            {
                _game17Root.HandleSpinSortClick();
            }
        }

        /// <summary>
        /// 长按事件
        /// </summary>
        private void DoButtonLongClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_CLICK_SPIN));
            // The mode field is flipped directly instead of through SetClickStatus, so this method
            // repaints nothing. The root gets the new mode and decides what follows.
            if (_enClickStatus == EnClickStatus.SortStatus)
            {
                _enClickStatus = EnClickStatus.LongStatus;
            }
            else
            {
                _enClickStatus = EnClickStatus.SortStatus;
            }
            if (_game17Root != null)
            {
                _game17Root.HandleSpinLongClick(_enClickStatus);
            }
        }

        /// <summary>
        /// SPIN按钮枚举
        /// </summary>
        internal enum EnButtonStatus : int
        {
            /// <summary>
            /// None is only set briefly by SetClickStatus to force a redraw; it differs from the default field value only by name, so the
            /// first SetButtonStatus(Defalut) call always paints.
            /// </summary>
            None,
            Defalut,
            StopScroll,
            StopSettlement,
            CanNotClick
        }

        /// <summary>
        /// 点击模式
        /// </summary>
        internal enum EnClickStatus : int
        {
            SortStatus,
            LongStatus
        }
    }
}
