/*
 * Numeric keypad panel for typing a chip amount. Init wires the digit, delete, OK and close
 * buttons and should run once; OpenPage resets the amount before each showing. Digit presses build
 * the value in mNowNum, and SetNumShow copies it into mNumText. OK hides the panel and passes a
 * positive amount to onInputOk, while close hides it and calls onInputClose with 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game12
{
    /// <summary>
    /// 設定 籌碼
    /// </summary>
    public class UIGame12TableInputChips : MonoBehaviour
    {
        public delegate void InputOk_Delegate(long num);
        public InputOk_Delegate onInputOk;
        public InputOk_Delegate onInputClose;


        [SerializeField] private Button mCloseBtn;
        [SerializeField] private Button mOkBtn;
        [SerializeField] private Button mDeleteBtn;
        [SerializeField] private Button[] mNumberButton;
        [SerializeField] private Text mNumText;

        private long mNowNum;//目前輸入數字


        private void Start()
        {
        }

        private void OnDestroy()
        {
            mCloseBtn.onClick.RemoveAllListeners();
            mOkBtn.onClick.RemoveAllListeners();
            mDeleteBtn.onClick.RemoveAllListeners();

            for (int i = 0; i < mNumberButton.Length; i++)
            {
                // These handlers were attached with += on the listener, not through
                // Button.onClick, so they are cleared by assigning null.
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

        /// <summary> init funcion </summary>
        public void Init()
        {
            // Each call adds another handler to every button, so a second call would make one
            // press append the digit twice.
            for (int i = 0; i < mNumberButton.Length; i++)
            {
                EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += HandNumberEvent;
            }
            mCloseBtn.onClick.AddListener(HandCloseEvent);
            mOkBtn.onClick.AddListener(HandOKEvent);
            mDeleteBtn.onClick.AddListener(HandDeleteEvent);

            mNumText.text = string.Empty;

        }


        #region Open Page
        /// <summary> 打開作函式 </summary>
        public void OpenPage()
        {
            mNowNum = 0;
            SetNumShow();
        }
        #endregion Open Page



        private void Update()
        {
        }




        #region Button Helper

        // 數字按鈕
        private void HandNumberEvent(GameObject go, PointerEventData eventData)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
            // The cap is on the length of the shown, formatted text, not on the digit count.
            if (mNumText.text.Length < 18)
            {
                // Each digit button's GameObject name must be its digit, or int.Parse throws; e.g.
                // mNowNum 12 and a button named 3 give 12*10+3 = 123.
                int inputNumber = int.Parse(go.name);
                mNowNum = (mNowNum * 10) + inputNumber;
                SetNumShow();
            }
        }

        /// <summary> 設定數字顯示 </summary>
        private void SetNumShow()
        {
            // Zero shows as blank rather than 0, so an untouched or fully deleted entry looks
            // empty.
            if (mNowNum == 0)
            {
                mNumText.text = string.Empty;
            }
            else
            {
                mNumText.text = MoneyConvert.GetThousandsSeparator(mNowNum);
            }
        }

        #region 板子上得按鈕

        private void HandCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));

            gameObject.SetActive(false);
            if (onInputClose != null)
            {
                onInputClose(0);
            }
        }

        private void HandDeleteEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));

            // Integer division drops the last digit: 123 becomes 12, and 0 stays 0.
            mNowNum = mNowNum / 10;
            SetNumShow();
        }

        private void HandOKEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));

            // A zero amount is refused with a tip and the panel stays open.
            if (mNowNum > 0)
            {
                gameObject.SetActive(false);
                if (onInputOk != null)
                {
                    onInputOk(mNowNum);
                }
            }
            else
            {
                UIGame12Root.Instance.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_INPUT_ERROR), 2);
            }
        }
        #endregion

        #endregion


    }
}
