/*
 * Shows a modal box with a title, content text and a set of buttons, and hides it when one of its
 * active buttons or the background is clicked. OpenBox activates the object, fills both texts,
 * clears every button's listeners and then wires them for the chosen layout: Ok plus Close, or one
 * single button. Only the Ok or single button runs the caller's callback; the background, Close
 * and cancel buttons just hide the box. Each handler plays the same click sound first. CloseBox
 * hides the box and clears the listeners of every button except the single one.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game13
{
    class UIGame13Box : MonoBehaviour
    {
        /// <summary>
        /// Callback type for OpenBox; it runs after the box has already been hidden.
        /// </summary>
        public delegate void OnClick();
        [SerializeField]
        private Text mTitleText = null;
        [SerializeField]
        private Text mContenText = null;
        [SerializeField]
        private Button mButtonOk = null;
        [SerializeField]
        private Button mBuutonCancle = null;
        [SerializeField]
        private Button mBkgClick = null;
        [SerializeField]
        private Button mButtonClose = null;
        [SerializeField]
        private Button m_ButtonSingle = null;
        /// <summary>
        /// Reads the object's own active flag, so it stays true even while a parent is inactive.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return this.gameObject.activeSelf;
            }
        }
        void Start()
        {
        }
        void OnDestroy()
        {
            mTitleText = null;
            mContenText = null;
            mButtonOk = null;
            mBuutonCancle = null;
            mBkgClick = null;
            mButtonClose = null;
        }
        internal enum enBoxType : int
        {
            Button_Ok_Close = 0,
            Button_Ok_Single = 1,//一个按钮
        }
        public void OpenBox(string title, string content, OnClick okEvent, enBoxType enBoxType)
        {
            this.gameObject.SetActive(true);
            mTitleText.text = title;
            mContenText.text = content;
            // Listeners are cleared first because the same box is opened many times; without this,
            // each OpenBox call would add another handler and one click would run okEvent once per
            // earlier call.
            mButtonOk.onClick.RemoveAllListeners();
            mBuutonCancle.onClick.RemoveAllListeners();
            mBkgClick.onClick.RemoveAllListeners();
            mButtonClose.onClick.RemoveAllListeners();
            m_ButtonSingle.onClick.RemoveAllListeners();
            // The background closes the box without running okEvent, whichever layout is chosen.
            mBkgClick.onClick.AddListener(() =>
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
                this.gameObject.SetActive(false);
            });
            switch (enBoxType)
            {
                // The cancel button gets a handler here, but its visibility is left as set in the
                // scene.
                case enBoxType.Button_Ok_Close:
                    {
                        m_ButtonSingle.gameObject.SetActive(false);
                        mButtonOk.gameObject.SetActive(true);
                        mButtonClose.gameObject.SetActive(true);
                        mButtonOk.onClick.AddListener(() =>
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
                            this.gameObject.SetActive(false);
                            // Hiding comes before the callback so okEvent can call OpenBox again:
                            // that call reactivates the box and replaces these listeners.
                            if (okEvent != null)
                            {
                                okEvent();
                            }
                        });
                        mBuutonCancle.onClick.AddListener(() =>
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
                            this.gameObject.SetActive(false);
                        });
                        mButtonClose.onClick.AddListener(() =>
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
                            this.gameObject.SetActive(false);
                        });
                    }
                    break;
                case enBoxType.Button_Ok_Single:
                // Any value other than Button_Ok_Close, including unnamed casts, falls into the
                // single-button layout.
                default:
                    {
                        m_ButtonSingle.gameObject.SetActive(true);
                        mButtonOk.gameObject.SetActive(false);
                        mButtonClose.gameObject.SetActive(false);
                        m_ButtonSingle.onClick.AddListener(() =>
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
                            this.gameObject.SetActive(false);
                            if (okEvent != null)
                            {
                                okEvent();
                            }
                        });
                    }
                    break;
            }
        }
        public void CloseBox()
        {
            this.gameObject.SetActive(false);
            // m_ButtonSingle keeps its listener here; the next OpenBox clears it.
            mButtonOk.onClick.RemoveAllListeners();
            mBuutonCancle.onClick.RemoveAllListeners();
            mBkgClick.onClick.RemoveAllListeners();
            mButtonClose.onClick.RemoveAllListeners();
        }
    }
}
