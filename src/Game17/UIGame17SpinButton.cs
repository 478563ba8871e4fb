/*
 * Drives a spin button that tells a short press from a held press and shows one of three looks.
 * Pointer down records a start time, Update measures the hold, and once it reaches
 * UIGame17Config._SPIN_BUTTON_LONG_CLICK_TIME_ the long-press action fires once. Pointer up fires
 * the short-press action only if that threshold was not reached. A long press flips the click
 * status and passes it to the root, while a short press calls the root's HandleSpinSortClick.
 * Button status picks the green, red or gray look, and click status picks the bottom caption; Init
 * must run first to set the root and captions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game17
{
    internal sealed class UIGame17SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// StopScroll and StopSettlement both give the red look and CanNotClick gives gray; None
        /// and Defalut fall to green, and None also serves SetClickStatus as a value that forces a
        /// redraw.
        /// </summary>
        internal enum EnButtonStatus
        { 
            None,
            Defalut,
            StopScroll,
            StopSettlement,
            CanNotClick
        }

        /// <summary>
        /// Chooses which bottom caption set is shown; each long press toggles between the two
        /// values.
        /// </summary>
        internal enum EnClickStatus
        {
            SortStatus,
            LongStatus
        }

        [SerializeField] private Image m_ButtonClickImage;
        [SerializeField] private Image m_ButtonMaskImage;

        [SerializeField] private Text m_TopDesText;
        [SerializeField] private Text m_BotDesText;

        private UIGame17Root _game17Root;

        private EnButtonStatus _enButtonStatus;
        private EnClickStatus _enClickStatus;

        /// <summary>
        /// Fallback captions, overwritten with localized text in Init.
        /// </summary>
        private string _spinTopDes = "SPIN";
        private string _stopTopDes = "STOP";

        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        /// <summary>
        /// -1 means no press is being timed; Update and OnPointerUp compare against exactly this
        /// value.
        /// </summary>
        private float _clickStartTime = -1;
        private float _clickDuringTime = -1;

        internal EnButtonStatus CurButtonStatus { get { return _enButtonStatus; } }
        internal EnClickStatus CurClickStatus { get { return _enClickStatus; } }

        internal void Init(UIGame17Root root)
        {
            _game17Root = root;

            _spinTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN);
            _spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_SORT);
            _spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_LONG);

            _stopTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP);
            _stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_SORT);
            _stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_LONG);

            // Click status is set before SetButtonStatus so the first redraw shows the matching
            // bottom caption. The status field starts at None, its zero value, so this first call
            // is not skipped by the equality check.
            _enClickStatus = EnClickStatus.SortStatus;
            SetButtonStatus(EnButtonStatus.Defalut);
        }

        void Update()
        {
            if (_clickStartTime != -1)
            {
                _clickDuringTime = Time.time - _clickStartTime;
                if (_clickDuringTime >= UIGame17Config._SPIN_BUTTON_LONG_CLICK_TIME_)
                {
                    // Clearing the start time makes the long press fire only once per hold.
                    // Pinning the duration at the threshold lets OnPointerUp see that a long press
                    // already acted. Example: with a threshold of 1 s, a press at 10.0 and a frame
                    // at 11.02 give 1.02, so DoButtonLongClick runs and the duration is stored as
                    // 1.
                    _clickStartTime = -1f;
                    _clickDuringTime = UIGame17Config._SPIN_BUTTON_LONG_CLICK_TIME_;
                    DoButtonLongClick();
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A gray button does not start timing, so no long press can fire from it.
            if (_enButtonStatus != UIGame17SpinButton.EnButtonStatus.CanNotClick)
            {
                _clickStartTime = Time.time;
            }
            else
            {
                Debug.Log(GameConfig.GetColorContent(4, "on point down  but can't do"));
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _clickStartTime = -1;
            // After a long press, the release only clears the duration. Otherwise the release
            // counts as a short press, unless the button is gray.
            if (_clickDuringTime >= UIGame17Config._SPIN_BUTTON_LONG_CLICK_TIME_)
            {
                _clickDuringTime = -1;
            }
            else if (_enButtonStatus != EnButtonStatus.CanNotClick)
            {
                DoButtonSortClick();
            }
        }

        /// <summary>
        /// Leaves gray for green by setting the field directly, bypassing SetButtonStatus; any
        /// other status is left untouched.
        /// </summary>
        internal void ResetButtonStatusForCLick()
        {
            if (_enButtonStatus == EnButtonStatus.CanNotClick)
            {
                SetButtonGreen();
                _enButtonStatus = EnButtonStatus.Defalut;
            }
        }

        internal void SetButtonStatus(UIGame17SpinButton.EnButtonStatus enButtonStatus)
        {
            // Skipping an unchanged status avoids rewriting the captions and images.
            if (_enButtonStatus == enButtonStatus)
            {
                return;
            }

            _enButtonStatus = enButtonStatus;
            switch (_enButtonStatus)
            {
                case UIGame17SpinButton.EnButtonStatus.StopScroll:
                case UIGame17SpinButton.EnButtonStatus.StopSettlement:
                    SetButtonRed();
                    break;
                case UIGame17SpinButton.EnButtonStatus.CanNotClick:
                    SetButtonGray();
                    break;
                default:
                    SetButtonGreen();
                    break;
            }
        }

        internal void SetClickStatus(UIGame17SpinButton.EnClickStatus enClickStatus)
        {
            if (_enClickStatus == enClickStatus)
            {
                return;
            }

            _enClickStatus = enClickStatus;
            // Parking the status at None defeats the equality check in SetButtonStatus. This
            // forces a redraw in the same look but with the bottom caption for the new click
            // status.
            EnButtonStatus buttonStatus = _enButtonStatus;
            _enButtonStatus = EnButtonStatus.None;
            SetButtonStatus(buttonStatus);
        }

        /// <summary>
        /// Green hides both images and shows the spin captions.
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

        /// <summary>
        /// Gray keeps the spin captions but shows the mask image over the button.
        /// </summary>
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
        /// Red shows the click image with the stop captions.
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

        private void DoButtonSortClick()
        {
            // In LongStatus, a short press on a green button does nothing; in red states it still
            // reaches the root.
            if (_enClickStatus == EnClickStatus.LongStatus && _enButtonStatus == EnButtonStatus.Defalut)
            {
                return;
            }

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK_SPIN));
            if (_game17Root != null)
            {
                _game17Root.HandleSpinSortClick();
            }
        }

        private void DoButtonLongClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK_SPIN));
            // Each long press toggles the click status, and the root receives the new value.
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
    }
}
