/*
 * Runs the spin button's visuals and press handling. Pointer down records a start time, and Update
 * turns a hold that reaches UIGame19Config._SPIN_BUTTON_LONG_CLICK_TIME_ into one long click that
 * toggles the click status. Pointer up reports a short click only if that threshold was not
 * reached. The button status decides which image pair is active and which labels and colors show,
 * while SetButtonDown only flips enabled on the up and down images within that pair. Both kinds of
 * click play a sound and are forwarded to the UIGame19Root given to Init.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game19
{
    internal sealed class UIGame19SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [Header("Image in Button")]
        [SerializeField]
        private Image m_ButtonSpinUpImg;
        [SerializeField]
        private Image m_ButtonSpinDownImg;
        [SerializeField]
        private Image m_ButtonStopUpImg;
        [SerializeField]
        private Image m_ButtonStopDownImg;
        [Header("Text in Button")]
        [SerializeField]
        private Text m_TopDesText;
        [SerializeField]
        private Text m_BotDesText;
        /// <summary>
        /// English fallbacks; Init replaces all six with localized text.
        /// </summary>
        private string _spinTopDes = "SPIN";
        private string _stopTopDes = "STOP";
        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        [Header("Color")]
        [SerializeField]
        private Color m_BtnTextSpinCol = new Color(113f / 255f, 39f / 255f, 14f / 255f, 1f);
        [SerializeField]
        private Color m_BtnTextStopCol = new Color(33f / 255f, 76f / 255f, 12f / 255f, 1f);
        [SerializeField]
        private Color m_BtnTextLimitCol = new Color(113f / 255f, 39f / 255f, 14f / 255f, 158f / 255f);

        private UIGame19Root _game17Root;
        /// <summary>
        /// Starts as None, the enum's zero value, so Init's first SetButtonStatus(Defalut) is not
        /// skipped by the equality check.
        /// </summary>
        private EnButtonStatus _enButtonStatus;
        private EnClickStatus _enClickStatus;
        /// <summary>
        /// -1 means no press is being measured; Update measures only while this holds a real time.
        /// </summary>
        private float _clickStartTime = -1;
        /// <summary>
        /// Length of the current or last press. A long click or a rejected press sets it to the
        /// threshold, and a release after a long click resets it to -1.
        /// </summary>
        private float _clickDuringTime = -1;

        /// <summary>
        /// None lets SetClickStatus force a rebuild. StopScroll and StopSettlement share one look.
        /// </summary>
        internal enum EnButtonStatus
        {
            None,
            Defalut,
            StopScroll,
            StopSettlement,
            CanNotClick,
        }

        /// <summary>
        /// The two modes a long press toggles between. LongStatus picks the alternate bottom labels
        /// and makes a short tap on an idle Defalut button do nothing.
        /// </summary>
        internal enum EnClickStatus
        {
            SortStatus,
            LongStatus,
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

        /// <summary>
        /// Must run before the button is used: it stores the root that receives clicks, loads the
        /// localized labels, and draws the Defalut look in SortStatus with the up images.
        /// </summary>
        internal void Init(UIGame19Root root)
        {
            _game17Root = root;

            _spinTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN);
            _spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_SORT);
            _spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_LONG);

            _stopTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP);
            _stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_SORT);
            _stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_LONG);

            _enClickStatus = EnClickStatus.SortStatus;
            SetButtonStatus(EnButtonStatus.Defalut);
            SetButtonDown(false);
        }

        private void Update()
        {
            // The long click fires here while the pointer is still held, not on release. With a
            // threshold of 1 and a press at time 10, it fires in the first Update at or after time
            // 11.
            if (_clickStartTime != -1)
            {
                _clickDuringTime = Time.time - _clickStartTime;
                if (_clickDuringTime >= UIGame19Config._SPIN_BUTTON_LONG_CLICK_TIME_)
                {
                    // Clearing the start time makes the long click fire once per press, and
                    // pinning the duration at the threshold makes the following release skip the
                    // short click.
                    _clickStartTime = -1;
                    _clickDuringTime = UIGame19Config._SPIN_BUTTON_LONG_CLICK_TIME_;
                    DoButtonLongClick();
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A rejected press records no start time and never shows the pressed images.
            if (_enButtonStatus == EnButtonStatus.CanNotClick)
            {
                //do nothing
                Debug.Log(GameConfig.GetColorContent(4, "on point down  but can't do"));
                _clickDuringTime = UIGame19Config._SPIN_BUTTON_LONG_CLICK_TIME_;
                return;
            }

            _clickStartTime = Time.time;
            SetButtonDown(true);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // If no Update ran since the press, the decision below uses the value left by the
            // previous press. That value is below the threshold unless this press was rejected.
            _clickStartTime = -1;
            // A rejected press on CanNotClick sets this value to the threshold, so releasing it
            // does not trigger a short click.
            if (_clickDuringTime < UIGame19Config._SPIN_BUTTON_LONG_CLICK_TIME_)
            {
                // is Click
                DoButtonSortClick();
            }
            else
            {
                //do nothing end at update
                _clickDuringTime = -1;
            }

            SetButtonDown(false);
        }

        /// <summary>
        /// Lifts only the CanNotClick lock back to Defalut; every other status is left as it is.
        /// </summary>
        internal void ResetButtonStatusForCLick()
        {
            if (_enButtonStatus == EnButtonStatus.CanNotClick)
            {
                SetButtonStatus(EnButtonStatus.Defalut);
                SetButtonDown(false);
            }
        }

        // can chang status in this outer and inner
        private void SetButtonDown(bool isDown)
        {
            if(m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.enabled = !isDown;
            }

            if(m_ButtonSpinDownImg != null)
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

        /// <summary>
        /// Calls with the current status return early, so labels are rebuilt only on a change. Each
        /// change hides every image and clears both labels before drawing the new look.
        /// </summary>
        internal void SetButtonStatus(EnButtonStatus enButtonStatus)
        {
            if(_enButtonStatus == enButtonStatus)
            {
                return;
            }

            _enButtonStatus = enButtonStatus;
            ClearButtonShow();
            // Both stop statuses share the stop look, and None and Defalut both draw the spin
            // look.
            switch (_enButtonStatus)
            {
                case EnButtonStatus.StopScroll:
                case EnButtonStatus.StopSettlement:
                    SetButtonInStop();
                    break;

                case EnButtonStatus.CanNotClick:
                    SetButtonLimit();
                    break;

                case EnButtonStatus.Defalut:
                default:
                    SetButtonInSpin();
                    break;

            }
        }

        /// <summary>
        /// Rebuilds the current status's look with the other bottom label; an unchanged value
        /// returns early.
        /// </summary>
        internal void SetClickStatus(EnClickStatus enClickStatus)
        {
            if(_enClickStatus == enClickStatus)
            {
                return;
            }
            _enClickStatus = enClickStatus;
            // The stored status is cleared first so that SetButtonStatus rebuilds the labels.
            EnButtonStatus curStatus = _enButtonStatus;
            _enButtonStatus = EnButtonStatus.None;
            SetButtonStatus(curStatus);
        }

        private void ClearButtonShow()
        {
            if(m_TopDesText != null)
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

        /// <summary>
        /// Spin look: spin labels in the spin color, with the spin image pair active. Which image
        /// of the pair shows depends on the enabled flags set by SetButtonDown.
        /// </summary>
        private void SetButtonInSpin()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
                m_TopDesText.color = m_BtnTextSpinCol;
            }

            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == EnClickStatus.SortStatus ? _spinBotSortDes : _spinBotLongDes;
                m_BotDesText.color = m_BtnTextSpinCol;
            }

            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
            }

            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Stop look: the same pattern with the stop texts, the stop color and the stop image pair.
        /// </summary>
        private void SetButtonInStop()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _stopTopDes;
                m_TopDesText.color = m_BtnTextStopCol;
            }

            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == EnClickStatus.SortStatus ? _stopBotSortDes : _stopBotLongDes;
                m_BotDesText.color = m_BtnTextStopCol;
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

        /// <summary>
        /// CanNotClick look: the spin labels and spin images, drawn in the faded limit color.
        /// </summary>
        private void SetButtonLimit()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
                m_TopDesText.color = m_BtnTextLimitCol;
            }

            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == EnClickStatus.SortStatus ? _spinBotSortDes : _spinBotLongDes;
                m_BotDesText.color = m_BtnTextLimitCol;
            }

            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
            }

            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        private void DoButtonSortClick()
        {
            // In LongStatus, a short tap on an idle Defalut button is ignored, with no sound and
            // no call to the root. Every other short tap plays the click sound and is forwarded to
            // HandleSpinSortClick.
            if(_enClickStatus == EnClickStatus.LongStatus && _enButtonStatus == EnButtonStatus.Defalut)
            {
                return;
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_SPINCLICK));

            if (_game17Root != null)
            {
                _game17Root.HandleSpinSortClick();
            }
        }

        /// <summary>
        /// Toggles between SortStatus and LongStatus and passes the new value to the root. It
        /// writes the field directly, so the bottom label keeps its wording until the next status
        /// change, and a later SetClickStatus with the same value returns early.
        /// </summary>
        private void DoButtonLongClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_SPINCLICK));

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
