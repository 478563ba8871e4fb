/*
 * Shows a message box with a title, body text and a button layout chosen by enMessageBoxType, and
 * reports the player's choice through a HandleMessageBoxDelegate. OpenMessageBox stores the
 * callback and picks which of the single OK, OK/Cancel and close buttons are visible. The OK and
 * Cancel handlers pass enBoxType.OK or enBoxType.CANCEL to that callback. The close button pops
 * the page directly and does not call it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game6
{

    public class UIGame6TishiPage : UIGame6DialogBase
    {

        [SerializeField]
        Button mCloseButton;
        
        [SerializeField]            
        Button mOkButton;
        
        [SerializeField]            
        public Button mSingleOkButton;
        
        [SerializeField]            
        Button mCancelButton;
       
        [SerializeField]            
        Text mTitleText;

        [SerializeField]            
        Text mContentText;


        /// <summary>
        /// Holds null until OpenMessageBox supplies a callback. Each button handler checks it
        /// before invoking, so a box opened with a null callback still plays sounds but reports
        /// nothing.
        /// </summary>
        public HandleMessageBoxDelegate mCallback;


        void Start()
        {
            base.Start();
        }

        void OnDestroy()
        {
            base.OnDestroy();
            mCloseButton = null;
            mOkButton = null;
            mSingleOkButton = null;
            mCancelButton = null;
            mTitleText = null;
            mContentText = null;
            mCallback = null;
        }


        /// <summary>
        /// Listeners are added on enable and removed on disable, so turning the object off and on
        /// does not stack duplicate handlers.
        /// </summary>
        void OnEnable()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mOkButton.onClick.AddListener(HandleOkEvent);
            mSingleOkButton.onClick.AddListener(HandleSingleOkEvent);
            mCancelButton.onClick.AddListener(HandleCancelEvent);            
        }

        void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mOkButton.onClick.RemoveListener(HandleOkEvent);

            mSingleOkButton.onClick.RemoveListener(HandleSingleOkEvent);

            mCancelButton.onClick.RemoveListener(HandleCancelEvent);
        }

        public void OpenMessageBox(enMessageBoxType messageboxType, string strTitle, string strContent, HandleMessageBoxDelegate callback)
        {
            mCallback = callback;

            mTitleText.text = strTitle;
            mContentText.text = strContent;

            // Types not matched below leave the buttons as they were last set. mCloseButton is
            // changed only in the OK_NO_CLOSE branch, which hides it; the other branches leave it
            // as it is.
            if(messageboxType == enMessageBoxType.enMessageBoxType_OK)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
            }
            else if(messageboxType == enMessageBoxType.enMessageBoxType_OK_CACNEL)
            {
                mOkButton.gameObject.SetActive(true);
                mCancelButton.gameObject.SetActive(true);
                mSingleOkButton.gameObject.SetActive(false);
            }
            else if (messageboxType == enMessageBoxType.enMessageBoxType_OK_NO_CLOSE)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(false);
            }
        }

        // OK OR CLOSE
        void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
            UGUITools.Pop(UIGame6Config.S_GAME6_TISHIPAGE);
            
        }
        // OK OR YES
        void HandleOkEvent()
        {
            // Unlike HandleCloseEvent, this does not pop the page itself; it only plays the sound
            // and reports OK.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
            if(mCallback !=null)
            {
                mCallback(enBoxType.OK);
            }
        }

        /// <summary>
        /// Gives the same result as HandleOkEvent; this separate handler serves the single OK
        /// button shown in the OK and OK_NO_CLOSE layouts.
        /// </summary>
        void HandleSingleOkEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);

            if (mCallback != null)
            {
                mCallback(enBoxType.OK);
            }
        }

        // NO OR CANCEL
        void HandleCancelEvent()
        {
            // Reports CANCEL and, like the OK handlers, leaves the page open.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
            if(mCallback !=null)
            {
                mCallback(enBoxType.CANCEL);
            }
        }
    }
}
