/*
 * Keypad popup for typing a positive whole amount. Init wires the digit, delete, OK and close
 * buttons, and OpenPage clears the value each time the panel is shown. Digit and delete presses
 * rebuild mNowNum and redraw mNumText from it through SetNumShow. OK or close then hides the panel
 * and reports through onInputOk or onInputClose.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game13
{
    public class UIGame13TableInputChips : MonoBehaviour 
    {
        public delegate void InputOk_Delegate(long num);
        /// <summary>
        /// Receives the typed amount, and is invoked only when that amount is greater than zero.
        /// </summary>
        public  InputOk_Delegate  onInputOk;
        /// <summary>
        /// Invoked with 0 after the close button hides the panel.
        /// </summary>
        public  InputOk_Delegate  onInputClose;

        [SerializeField]
        private Button mCloseBtn;
        [SerializeField]
        private Button mOkBtn;
        [SerializeField]
        private Button mDeleteBtn;
        [SerializeField]
        private Button[] mNumberButton;
        [SerializeField]
        private Text    mNumText;

        private long    mNowNum = 0;

        private void OnDestroy()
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
            mDeleteBtn= null;
            mNumberButton = null;
            mNumText = null;
        }
        
        /// <summary>
        /// Call once per instance: each call adds the handlers again, so repeated calls would make
        /// one press run its handler more than once.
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

        private void HandNumberEvent(GameObject go, PointerEventData eventData)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
			//号码显示宽度不可超过18
            if (mNumText.text.Length >= 18)
                return;
            // The pressed button's GameObject name is its digit, and a name that isn't an integer
            // makes int.Parse throw. Appending shifts the value one place: 12 then "5" gives 12 *
            // 10 + 5 = 125, while "0" on an empty value stays 0.
            int digit = int.Parse(go.name);
            mNowNum = mNowNum * 10 + digit;
            SetNumShow();
        }

        private void SetNumShow()
        {
            // Zero shows as an empty label rather than as 0, so a cleared keypad looks blank.
            if (mNowNum == 0)
            {
                mNumText.text = string.Empty;
            }
            else
            {
                mNumText.text = MoneyConvert.GetThousandsSeparator(mNowNum);
            }
        }

        private void HandCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
            gameObject.SetActive(false);
            if (onInputClose != null)
            {
                onInputClose.Invoke(0);
            }
        }

        private void HandDeleteEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
            // Integer division drops the last digit: 125 becomes 12, and a single digit such as 7
            // becomes 0, which blanks the label.
            mNowNum = mNowNum / 10;
            SetNumShow();
        }

        private void HandOKEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
            // Zero is rejected with a tip and the panel stays open; only a positive amount hides
            // the panel and is passed on.
            if (mNowNum > 0)
            {
                gameObject.SetActive(false);
                if (onInputOk != null)
                {
                    onInputOk.Invoke(mNowNum);
                }
            }
            else
            {
                // 请输入正确数值
                UIGame13Root.Instances.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_INPUT_ERROR), 2);
            }
        }
    }
}
