/*
 * Runs the spin/stop button of the slot screen. It tells short taps from holds, toggles between
 * two click statuses, and redraws its images and labels for the current button state. Pointer down
 * starts a timer that Update checks each frame. Once the hold reaches
 * UIGame21Config._SPIN_BUTTON_LONG_CLICK_TIME_, the long-click path flips the click status and
 * raises onLongClick, and the following pointer up is then swallowed. A release before that raises
 * onSortClick instead. Callers change the look through SetButtonStatus and SetClickStatus, and
 * Init has to run first to load the labels and draw the default state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game21
{
    internal sealed class UIGame21SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// None is the zero value the field starts with, and here it serves only as a forced-redraw
        /// marker. Defalut shows the spin look, both Stop values show the stop look, and
        /// CanNotClick shows a dimmed spin look that ignores presses.
        /// </summary>
        internal enum EnButtonStatus
        {
            None = 0,
            Defalut,
            StopScroll,
            StopSettlement,
            CanNotClick
        }

        /// <summary>
        /// The values are chosen so that TransOp XOR one status gives the other: 3 ^ 1 = 2 and 3 ^
        /// 2 = 1.
        /// </summary>
        internal enum EnClickStatus
        {
            SortStatus = 1,
            LongStatus,
            TransOp
        }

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

        private EnButtonStatus _enButtonStatus;

        /// <summary>
        /// English defaults that Init replaces with localized texts. The Sort texts are shown while
        /// the click status is SortStatus, and the Long texts otherwise.
        /// </summary>
        private string _spinTopDes = "SPIN";
        private string _stopTopDes = "STOP";

        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        [Header("Color")]
        [SerializeField]
        private Color m_BtnUnLimitCol = Color.white;

        /// <summary>
        /// White at alpha 110/255, about 0.43. It is applied only to the spin-up image, and only in
        /// the CanNotClick state, to dim it.
        /// </summary>
        [SerializeField]
        private Color m_BtnLimitCol = new Color(255f / 255f, 255f / 255f, 255f / 255f, 110f / 255f);

        [SerializeField]
        private Color m_TextGreenCol = Color.white;
        [SerializeField]
        private Color m_TextGreenShadowCol = Color.white;

        [SerializeField]
        private Color m_TextRedCol = Color.white;
        [SerializeField]
        private Color m_TextRedShadowCol = Color.white;

        private EnClickStatus _enClickStatus = EnClickStatus.SortStatus;

        /// <summary>
        /// A value of -1 means no press is being timed. _clickDuringTime keeps the last measured
        /// hold length so OnPointerUp can tell whether the long click already fired.
        /// </summary>
        private float _clickStartTime = -1f;
        private float _clickDuringTime = -1f;

        internal Action onSortClick;

        internal Action<EnClickStatus> onLongClick;

        internal EnButtonStatus CurButtonStatus
        {
            get { return this._enButtonStatus; }
        }

        internal EnClickStatus CurClickStatus
        {
            get { return this._enClickStatus; }
        }

        /// <summary>
        /// Must run before the button is used. Because _enButtonStatus starts at None, the first
        /// Defalut call here passes the same-state check in SetButtonStatus and draws the spin
        /// look.
        /// </summary>
        internal void Init()
        {
            this._spinTopDes = LMMonoSingleton<LocManager>.GetInstance()
                .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN);
            this._spinBotSortDes =
                LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_SORT);
            this._spinBotLongDes =
                LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_SPIN_LONG);

            this._stopTopDes = LMMonoSingleton<LocManager>.GetInstance()
                .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP);
            this._stopBotSortDes =
                LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_SORT);
            this._stopBotLongDes =
                LMMonoSingleton<LocManager>.GetInstance().GetText(
                    enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP_LONG);

            this._enClickStatus = EnClickStatus.SortStatus;
            this.SetButtonStatus(EnButtonStatus.Defalut);
            this.SetButtonDown(false);
        }

        private void Update()
        {
            if (this._clickStartTime != -1f)
            {
                this._clickDuringTime = Time.time - this._clickStartTime;

                // Example with a threshold of 1: a press at 5.0 is measured at 1.02 on the frame
                // at 6.02. That fires the long click once, stops the timer and stores exactly the
                // threshold, which OnPointerUp then reads as a finished hold.
                if (this._clickDuringTime >= UIGame21Config._SPIN_BUTTON_LONG_CLICK_TIME_)
                {
                    this._clickStartTime = -1f;
                    this._clickDuringTime = UIGame21Config._SPIN_BUTTON_LONG_CLICK_TIME_;

                    this.DoButtonLongClick();
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A disabled button neither starts the timer nor shows the pressed image, so no long
            // click can follow from this press.
            if (this._enButtonStatus != EnButtonStatus.CanNotClick)
            {
                this._clickStartTime = Time.time;
                this.SetButtonDown(true);
            }
            else
            {
                Debug.Log(GameConfig.GetColorContent(4, "on point down  but can't do"));
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            this._clickStartTime = -1f;

            // A hold that already fired its long click is consumed here and the measurement is
            // reset to -1. Only a shorter press on a clickable button counts as a tap.
            if (this._clickDuringTime >= UIGame21Config._SPIN_BUTTON_LONG_CLICK_TIME_)
            {
                this._clickDuringTime = -1f;
            }
            else if (this._enButtonStatus != EnButtonStatus.CanNotClick)
            {
                this.DoButtonSortClick();
            }

            this.SetButtonDown(false);
        }

        internal void ResetButtonStatusForCLick()
        {
            // Only leaves CanNotClick; any other state, including the Stop ones, is kept.
            if (this._enButtonStatus == EnButtonStatus.CanNotClick)
            {
                this.SetButtonStatus(EnButtonStatus.Defalut);
                this.SetButtonDown(false);
            }
        }

        /// <summary>
        /// Swaps which of the up and down images render, using their enabled flag. Whether they are
        /// shown at all is decided by SetActive in the state drawers, so both are needed for the
        /// right picture.
        /// </summary>
        private void SetButtonDown(bool isDown)
        {
            if (this.m_ButtonSpinUpImg != null)
            {
                this.m_ButtonSpinUpImg.enabled = !isDown;
            }
            if (this.m_ButtonSpinDownImg != null)
            {
                this.m_ButtonSpinDownImg.enabled = isDown;
            }

            if (this.m_ButtonStopUpImg != null)
            {
                this.m_ButtonStopUpImg.enabled = !isDown;
            }
            if (this.m_ButtonStopDownImg != null)
            {
                this.m_ButtonStopDownImg.enabled = isDown;
            }
        }

        internal void SetButtonStatus(EnButtonStatus enButtonStatus)
        {
            // Same-state calls do nothing, which is why SetClickStatus clears the stored state
            // before re-applying it.
            if (this._enButtonStatus == enButtonStatus)
            {
                return;
            }

            this._enButtonStatus = enButtonStatus;
            // Clearing first hides all four images and blanks the labels, so each drawer only
            // turns on what its state needs. It also restores the spin-up colour that CanNotClick
            // dimmed.
            this.ClearButtonShow();

            switch (this._enButtonStatus)
            {
                case EnButtonStatus.StopScroll:
                case EnButtonStatus.StopSettlement:
                    this.SetButtonInStop();
                    break;

                case EnButtonStatus.CanNotClick:
                    this.SetButtonLimit();
                    break;

                case EnButtonStatus.Defalut:
                default:
                    this.SetButtonInSpin();
                    break;
            }
        }

        internal void SetClickStatus(EnClickStatus enClickStatus)
        {
            if (this._enClickStatus == enClickStatus)
            {
                return;
            }

            this._enClickStatus = enClickStatus;
            EnButtonStatus curStatus = this._enButtonStatus;
            // Setting None gets past the same-state check, so the current button state is redrawn
            // with the new bottom text.
            this._enButtonStatus = EnButtonStatus.None;
            this.SetButtonStatus(curStatus);
        }

        private void ClearButtonShow()
        {
            if (this.m_TopDesText != null)
            {
                this.m_TopDesText.text = string.Empty;
            }

            if (this.m_BotDesText != null)
            {
                this.m_BotDesText.text = string.Empty;
            }

            if (this.m_ButtonSpinUpImg != null)
            {
                this.m_ButtonSpinUpImg.gameObject.SetActive(false);
                this.m_ButtonSpinUpImg.color = this.m_BtnUnLimitCol;
            }
            if (this.m_ButtonSpinDownImg != null)
            {
                this.m_ButtonSpinDownImg.gameObject.SetActive(false);
            }

            if (this.m_ButtonStopUpImg != null)
            {
                this.m_ButtonStopUpImg.gameObject.SetActive(false);
            }

            if (this.m_ButtonStopDownImg != null)
            {
                this.m_ButtonStopDownImg.gameObject.SetActive(false);
            }
        }

        private void SetButtonInSpin()
        {
            if (this.m_TopDesText != null)
            {
                this.m_TopDesText.text = this._spinTopDes;
                this.m_TopDesText.color = this.m_TextGreenCol;
                // The top label must carry a Shadow component for this line to run.
                this.m_TopDesText.transform.GetComponent<Shadow>().effectColor = this.m_TextGreenShadowCol;
            }
            if (this.m_BotDesText != null)
            {
                this.m_BotDesText.text = this._enClickStatus == EnClickStatus.SortStatus
                    ? this._spinBotSortDes
                    : this._spinBotLongDes;
                this.m_BotDesText.color = this.m_TextGreenCol;
            }

            if (this.m_ButtonSpinUpImg != null)
            {
                this.m_ButtonSpinUpImg.gameObject.SetActive(true);
            }
            if (this.m_ButtonSpinDownImg != null)
            {
                this.m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        private void SetButtonInStop()
        {
            if (this.m_TopDesText != null)
            {
                this.m_TopDesText.text = this._stopTopDes;
                this.m_TopDesText.color = this.m_TextRedCol;
                this.m_TopDesText.transform.GetComponent<Shadow>().effectColor = this.m_TextRedShadowCol;
            }
            if (this.m_BotDesText != null)
            {
                this.m_BotDesText.text = this._enClickStatus == EnClickStatus.SortStatus
                    ? this._stopBotSortDes
                    : this._stopBotLongDes;
                this.m_BotDesText.color = this.m_TextRedCol;
            }

            if (this.m_ButtonStopUpImg != null)
            {
                this.m_ButtonStopUpImg.gameObject.SetActive(true);
            }
            if (this.m_ButtonStopDownImg != null)
            {
                this.m_ButtonStopDownImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Looks like the spin state but tints the spin-up image with m_BtnLimitCol. Presses are
        /// refused in OnPointerDown and OnPointerUp, not here.
        /// </summary>
        private void SetButtonLimit()
        {
            if (this.m_TopDesText != null)
            {
                this.m_TopDesText.text = this._spinTopDes;
                this.m_TopDesText.color = this.m_TextGreenCol;
                this.m_TopDesText.transform.GetComponent<Shadow>().effectColor = this.m_TextGreenShadowCol;
            }
            if (this.m_BotDesText != null)
            {
                this.m_BotDesText.text = this._enClickStatus == EnClickStatus.SortStatus
                    ? this._spinBotSortDes
                    : this._spinBotLongDes;
                this.m_BotDesText.color = this.m_TextGreenCol;
            }

            if (this.m_ButtonSpinUpImg != null)
            {
                this.m_ButtonSpinUpImg.gameObject.SetActive(true);
                this.m_ButtonSpinUpImg.color = this.m_BtnLimitCol;
            }
            if (this.m_ButtonSpinDownImg != null)
            {
                this.m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        private void DoButtonSortClick()
        {
            // A tap in the long status while the button is in the plain spin state is ignored, so
            // there only a hold changes the mode. In the Stop states the tap still goes through.
            if (this._enClickStatus == EnClickStatus.LongStatus
                && this._enButtonStatus == EnButtonStatus.Defalut)
            {
                return;
            }

            if (this.onSortClick != null)
            {
                this.onSortClick();
            }
        }

        private void DoButtonLongClick()
        {
            // XOR with TransOp flips the status: SortStatus (1) becomes 2 and LongStatus (2)
            // becomes 1.
            this._enClickStatus = EnClickStatus.TransOp ^ this._enClickStatus;

            if (this.m_BotDesText != null)
            {
                // Only the bottom label is rewritten, and always from the spin texts; the rest of
                // the button is left as drawn.
                this.m_BotDesText.text = this._enClickStatus == EnClickStatus.SortStatus
                    ? this._spinBotSortDes
                    : this._spinBotLongDes;
            }

            if (this.onLongClick != null)
            {
                this.onLongClick(this._enClickStatus);
            }
        }
    }
}
