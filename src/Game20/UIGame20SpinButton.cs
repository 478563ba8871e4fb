/*
 * Spin button that turns pointer presses into short and long clicks and draws one of three looks:
 * spin, stop or locked. OnPointerDown starts a timer, and Update fires the long click once the
 * hold reaches the configured threshold. OnPointerUp then either ends that long press quietly or
 * reports a short click, and both kinds of click are forwarded to the root passed to Init. The
 * button status picks which image pair is active, while the pressed flag only enables the up or
 * down image inside that pair. The click status, flipped by each long click, selects the bottom
 * label and blocks short clicks in the spin look.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game20
{
    /*
     *what kind of image to display means the current status of the spin button
     *1>spin status :
     *3>spinning status : only after we recieve the data, then we can stop spin the roll
     *limit status : can't main click
     */
    sealed internal class UIGame20SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Up and down images for the spin and stop looks; any of them may be left unassigned,
        /// since every use is null-checked.
        /// </summary>
        [Header("Image in Button")]
        [SerializeField]
        private Image m_ButtonSpinUpImg = null;

        [SerializeField]
        private Image m_ButtonSpinDownImg = null;

        [SerializeField]
        private Image m_ButtonStopUpImg = null;

        [SerializeField]
        private Image m_ButtonStopDownImg = null;

        /// <summary>
        /// Every status clears the top text; only the bottom text gets a label.
        /// </summary>
        [Header("Text in Button")]
        [SerializeField]
        private Text m_TopDesText = null;

        [SerializeField]
        private Text m_BotDesText = null;
        /******************************************************************************/
        private UIGame20Root _game17Root = null;

        /// <summary>
        /// Starts at None so the first SetButtonStatus in Init is not skipped by its same-status
        /// check.
        /// </summary>
        private EnButtonStatus _enButtonStatus = EnButtonStatus.None;

        /// <summary>
        /// SortStatus selects the short-press labels; LongStatus selects the long-press labels and
        /// blocks short clicks while the status is Defalut.
        /// </summary>
        private EnClickStatus _enClickStatus = EnClickStatus.SortStatus;

        /// <summary>
        /// English fallbacks, replaced by localized text in Init.
        /// </summary>
        private string _spinTopDes = "SPIN";
        private string _stopTopDes = "STOP";

        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        /******************************************************************************/
        [Header("Color")]
        [SerializeField]
        private Color m_BtnUnLimitCol = Color.white;
        /// <summary>
        /// Tint applied to the spin-up image in the locked status; ClearButtonShow restores
        /// m_BtnUnLimitCol.
        /// </summary>
        [SerializeField]
        private Color m_BtnLimitCol = new Color(1,1,1,0.43137255f);

        /// <summary>
        /// -1 means no press is being timed; after a long click the duration stays at the threshold
        /// until the next release.
        /// </summary>
        private float _clickStartTime = -1;
        private float _clickDuringTime = -1;
        /*******************************************************************************/
        internal enum EnButtonStatus
        {
            None = 0,// nothing 
            Defalut = 1,// spin button
            StopScroll = 2,// stop button
            StopSettlement = 3, //stop button
            CanNotClick = 4,// limit
        }

        internal enum EnClickStatus
        {
            /// <summary>
            /// Flipped by each long click in DoButtonLongClick.
            /// </summary>
            SortStatus = 0,
            LongStatus = 1,
        }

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

        internal void Init(UIGame20Root root)
        {
            _game17Root = root;
            // Localized strings are fetched once here, and later label changes reuse these cached
            // values.
            _spinTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN);
            _spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_SORT);
            _spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_LONG);
            _stopTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP);
            _stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_SORT);
            _stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_LONG);
            // Starts in short-press mode with the spin look and the button drawn released.
            _enClickStatus = EnClickStatus.SortStatus;
            SetButtonStatus(EnButtonStatus.Defalut);
            SetButtonDown(false);
        }

        private void Update()
        {
            // Float sentinel compare against -1; OnPointerDown sets the start time, and a release
            // or a long click clears it.
            if (_clickStartTime != -1)
            {
                _clickDuringTime = (Time.time - _clickStartTime);
                if (_clickDuringTime >= UIGame20Config._SPIN_BUTTON_LONG_CLICK_TIME_)
                {
                    // Clearing the start time makes the long click fire once per hold, and pinning
                    // the duration at the threshold tells OnPointerUp not to send a short click as
                    // well.
                    _clickStartTime = -1;
                    _clickDuringTime = UIGame20Config._SPIN_BUTTON_LONG_CLICK_TIME_;
                    DoButtonLongClick();
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A locked button does not start timing, so holding it never produces a long click.
            if (_enButtonStatus != EnButtonStatus.CanNotClick)
            {
               _clickStartTime = Time.time;
                SetButtonDown(true);
            }
            else
            {
                Debug.Log(GameConfig.GetColorContent(LMColor.RED_COLOR, "on point down  but can't do"));
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // A release with the button locked never reaches the short-click path.
            _clickStartTime = -1;
            // After a long click, releasing the pointer only resets the duration. Any other
            // release counts as a short click unless the button is locked.
            if (_clickDuringTime >= UIGame20Config._SPIN_BUTTON_LONG_CLICK_TIME_)
            {
                // Reached only after Update fired the long click; without this reset, a tap
                // released before Update runs again would still see the pinned value and be
                // swallowed.
                _clickDuringTime = -1;
            }
            else if (_enButtonStatus != EnButtonStatus.CanNotClick)
            {
                //short click
                DoButtonSortClick();
            }
            // The released look is restored on every pointer up, including presses on a locked
            // button.
            SetButtonDown(false);
        }

        internal void ResetButtonStatusForCLick()
        {
            // Only unlocks; any other status is left unchanged.
            if (_enButtonStatus == EnButtonStatus.CanNotClick)
            {
                SetButtonStatus(EnButtonStatus.Defalut);
                SetButtonDown(false);
            }
        }

        private void SetButtonDown(bool isDown)
        {
            if (m_ButtonSpinUpImg != null)
            {
                // Uses enabled rather than SetActive, so pressing swaps up and down within
                // whichever pair the status activated, and inactive pairs stay hidden either way.
                m_ButtonSpinUpImg.enabled = !isDown;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.enabled = isDown;
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.enabled = !isDown;
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.enabled = isDown;
            }
        }

        internal void SetButtonStatus(EnButtonStatus enButtonStatus)
        {
            // A same-status call does nothing, so a redraw needs a different value; SetClickStatus
            // relies on this through None.
            if (_enButtonStatus == enButtonStatus)
            {
                return;
            }
            _enButtonStatus = enButtonStatus;
            // Everything is hidden and untinted first, so each look only turns on its own parts.
            ClearButtonShow();
            switch (_enButtonStatus)
            {
                // Both stop statuses share the stop look.
                case EnButtonStatus.StopScroll:
                case EnButtonStatus.StopSettlement:
                    SetButtonInStop();
                    break;

                case EnButtonStatus.CanNotClick:
                    SetButtonLimit();
                    break;

                // None and any other value fall back to the spin look.
                case EnButtonStatus.Defalut:
                default:
                    SetButtonInSpin();
                    break;
            }
        }

        internal void SetClickStatus(EnClickStatus enClickStatus)
        {
            if(_enClickStatus == enClickStatus)
            {
                return;
            }
            _enClickStatus = enClickStatus;
            // Setting None briefly gets past the same-status check, so the current look is redrawn
            // with the new bottom label.
            EnButtonStatus currentStatus = _enButtonStatus;
            _enButtonStatus = EnButtonStatus.None;
            SetButtonStatus(currentStatus);
        }

        private void ClearButtonShow()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = string.Empty;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = string.Empty;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(false);
                // Undoes the tint that SetButtonLimit applies.
                m_ButtonSpinUpImg.color = m_BtnUnLimitCol;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(false);
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.gameObject.SetActive(false);
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.gameObject.SetActive(false);
            }
        }

        private void SetButtonInSpin()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = string.Empty;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = (_enClickStatus == EnClickStatus.SortStatus) ? _spinBotSortDes : _spinBotLongDes;
            }
            if (m_ButtonSpinUpImg != null)
            {
                // Activates both spin images; SetButtonDown decides which of them is enabled.
                m_ButtonSpinUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        private void SetButtonInStop()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = string.Empty;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = (_enClickStatus == EnClickStatus.SortStatus) ? _stopBotSortDes : _stopBotLongDes;
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.gameObject.SetActive(true);
            }
        }

        private void SetButtonLimit()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = string.Empty;
            }
            if (m_BotDesText != null)
            {
                // The locked look reuses the spin labels and images, dimmed by m_BtnLimitCol.
                m_BotDesText.text = (_enClickStatus == EnClickStatus.SortStatus) ? _spinBotSortDes : _spinBotLongDes;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
                m_ButtonSpinUpImg.color = m_BtnLimitCol;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        private void DoButtonSortClick()
        {
            // In long mode a short click on the spin look is ignored, while in the stop looks it
            // still goes through.
            if (_enClickStatus == EnClickStatus.LongStatus && _enButtonStatus == EnButtonStatus.Defalut)
            {
                return;
            }
            // The click sound plays before the root is notified, even when no root is set.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK_SPIN));
            if (_game17Root != null)
            {
                _game17Root.HandleSpinSortClick();
            }
        }

        private void DoButtonLongClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK_SPIN));
            // Each long click flips between short and long mode and passes the new mode to the
            // root; only the field changes here, so the bottom label keeps its text until the look
            // is redrawn.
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
