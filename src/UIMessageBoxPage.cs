/*
 * Drives a reusable message box. OpenMessageBox fills in the title and content, stores the
 * caller's callback and shows one of several button layouts, and the OK and cancel handlers report
 * the choice back through that callback. Button listeners are added in OnEnable and removed in
 * OnDisable, so repeated enabling does not stack them. The close button plays a sound and pops the
 * page, while the OK and cancel handlers play the same sound and do not pop the page themselves.
 */
using UnityEngine.EventSystems;//使用EventTrigger//协程//文本组件
using UnityEngine;
using UnityEngine.UI;//游戏平台
using ClientProto;//协议

public class UIMessageBoxPage : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Button mOkButton;
    [SerializeField]
    public Button mSingleOkButton;
    [SerializeField]
    private Button mCancelButton;
    [SerializeField]
    private Text mTitleText;
    [SerializeField]
    private Text mContentText;

    /// <summary>
    /// Replaced on every OpenMessageBox call, so only the latest caller is notified; it may be
    /// null, which every handler checks.
    /// </summary>
    public HandleMessageBoxDelegate mCallback;
    void Start()
    {
       
    }
    void OnDestroy()
    {
        mCloseButton = null;
        mOkButton = null;
        mSingleOkButton = null;
        mCancelButton = null;
        mTitleText = null;
        mContentText = null;
        mCallback = null;
    }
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

    /// <summary>
    /// 打开消息框界面
    /// </summary>
    public void OpenMessageBox(enMessageBoxType messageboxType, string strTitle, string strContent, HandleMessageBoxDelegate callback)
    {
        mCallback = callback;
        mTitleText.text = strTitle;
        mContentText.text = strContent;
        // Shown first for every type, so a box reopened after the NO_CLOSE layout gets its close
        // button back.
        mCloseButton.gameObject.SetActive(true);
        if (messageboxType == enMessageBoxType.enMessageBoxType_OK)
        {
            mOkButton.gameObject.SetActive(false);
            mCancelButton.gameObject.SetActive(false);
            mSingleOkButton.gameObject.SetActive(true);
        }
        else if (messageboxType == enMessageBoxType.enMessageBoxType_OK_CACNEL)
        {
            mOkButton.gameObject.SetActive(true);
            // The same buttons serve every layout, so the localized-text components that the
            // READ_CLOSE branch turns off are switched back on here.
            mOkButton.GetComponentInChildren<UGUILocText>().enabled = true;
            mCancelButton.gameObject.SetActive(true);
            mCancelButton.GetComponentInChildren<UGUILocText>().enabled = true;
            mSingleOkButton.gameObject.SetActive(false);
        }
        else if (messageboxType == enMessageBoxType.enMessageBoxType_OK_NO_CLOSE)
        {
            mOkButton.gameObject.SetActive(false);
            mCancelButton.gameObject.SetActive(false);
            mSingleOkButton.gameObject.SetActive(true);
            // Only this type hides the close button.
            mCloseButton.gameObject.SetActive(false);
        }
        else if (messageboxType == enMessageBoxType.enMessageBoxType_READ_CLOSE)
        {
            mOkButton.gameObject.SetActive(true);
            // The localized-text component is turned off before the label is written from
            // LocManager, giving these two buttons read and close captions for this layout.
            mOkButton.GetComponentInChildren<UGUILocText>().enabled = false;
            mOkButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_UNREAD_MESSAGE_READ);
            mCancelButton.gameObject.SetActive(true);
            mCancelButton.GetComponentInChildren<UGUILocText>().enabled = false;
            mCancelButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_UNREAD_MESSAGE_CLOSE);
            mSingleOkButton.gameObject.SetActive(false);
        }
       
    }
    /// <summary>
    /// Sets how content text handles vertical overflow; for example, Overflow lets long text run
    /// past its rect instead of being cut off.
    /// </summary>
    public void SetContentAuto(VerticalWrapMode a)
    {
        mContentText.verticalOverflow = a;
    }
    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    private void HandleOkEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        if (mCallback != null)
        {
            mCallback(enBoxType.OK);
        }

    }
    /// <summary>
    /// Reports the same enBoxType.OK as the two-button OK, so a callback cannot tell which OK
    /// button was pressed.
    /// </summary>
    private void HandleSingleOkEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        if (mCallback != null)
        {
            mCallback(enBoxType.OK);
        }
    }
    private void HandleCancelEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        if (mCallback != null)
        {
            mCallback(enBoxType.CANCEL);
        }
    }
}
