/*
 * Runs a numeric keypad for typing a bet amount. Init wires the digit, delete, OK and close
 * buttons, and OpenPage resets the amount to zero. Each key edits one long held in mNowNum, and
 * SetNumShow then redraws it with thousands separators. OK hides the panel and passes the amount
 * to onInputOk only when it is above zero, while close hides it and calls onInputClose with 0. The
 * buttons do nothing until Init attaches the handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game7;
using DG.Tweening;


namespace Game7
{
    /// <summary>
    /// 赌桌下注
    /// </summary>
    public class UIGame7TableInputChips : MonoBehaviour
    {
        /// <summary>
        /// Both callbacks use this signature; in this class onInputClose is only ever called with
        /// 0.
        /// </summary>
        public delegate void InputOk_Delegate(long num);
        public InputOk_Delegate onInputOk;
        public InputOk_Delegate onInputClose; 

        [SerializeField]
        private Button mCloseBtn;
        [SerializeField]
        private Button mOkBtn;
        [SerializeField]
        private Button mDeleteBtn;
        [SerializeField]
        private Button[] mNumberButton;
        [SerializeField]
        private Text mNumText;

        /// <summary>
        /// The amount being typed. Zero is shown as an empty field rather than "0".
        /// </summary>
        private long mNowNum; 

        // Use this for initialization
        void Start()
        {
        }

        void OnDestroy()
        {
            mCloseBtn.onClick.RemoveAllListeners();
            mOkBtn.onClick.RemoveAllListeners();
            mDeleteBtn.onClick.RemoveAllListeners();
            for (int i = 0; i < mNumberButton.Length; i++)
            {
                EventTriggerListener.Get(mNumberButton[i].gameObject).onClick = null;
            }
            onInputOk = null;
            onInputClose = null;
            mCloseBtn = null;
            mOkBtn = null;
            mDeleteBtn = null;
            mNumberButton = null;
            mNumText = null;
        }


        /// <summary>
        /// Digit keys go through EventTriggerListener rather than Button.onClick, and OnDestroy
        /// clears both kinds.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < mNumberButton.Length; i++)
            {
                EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += HandNumberEvent;
            }
            mCloseBtn.onClick.AddListener(HandCloseEvent);
            mOkBtn.onClick.AddListener(HandOKEvent);
            mDeleteBtn.onClick.AddListener(HandDeleteEvent);
            mNumText.text = string.Empty;
        }

        public void OpenPage()
        {
            mNowNum = 0;
            SetNumShow();

        }

        // Update is called once per frame
        void Update()
        {

        }

        void HandNumberEvent(GameObject go, PointerEventData eventData)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
            // The check is on the displayed text, so any separators count toward the 18
            // characters.
            if (mNumText.text.Length < 18)
            {
                // Each digit key's GameObject name is its digit. For example, pressing 5 after 12
                // gives 12 * 10 + 5 = 125.
                int numTag = int.Parse(go.name);
                mNowNum = mNowNum * 10 + numTag;
                SetNumShow();
            }
        }

        void SetNumShow()
        {
            if (mNowNum == 0)
            {
                mNumText.text = string.Empty;
            }
            else
            {
                mNumText.text = MoneyConvert.GetThousandsSeparator(mNowNum);
            }
        }

        void HandCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
            gameObject.SetActive(false);
            if (onInputClose != null)
                onInputClose(0);
        }

        void HandDeleteEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
            // Integer division drops the last digit: 125 becomes 12, and 0 stays 0.
            mNowNum = mNowNum / 10;
            SetNumShow();

        }

        void HandOKEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));

            // A zero amount keeps the panel open and shows the error tip for 2 seconds instead.
            if (mNowNum > 0)
            {
                gameObject.SetActive(false);
                if (onInputOk != null)
                    onInputOk(mNowNum);
            }
            else
            {
                UIGame7Root.Instance.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_INPUT_ERROR), 2.0f);
            }
        }

    }
}
