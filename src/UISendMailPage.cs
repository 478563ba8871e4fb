/*
 * Collects a mail title and body and hands them to the lobby manager. OnEnable and OnDisable
 * attach and detach the back and send handlers, so the buttons respond only while the page is
 * active. OpenSendMailPage pre-fills only the title; the body field keeps whatever text it already
 * holds. Sending checks the title first and then the body, and shows a tip page instead of sending
 * when either is blank.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Send mail page.
/// </summary>
public class UISendMailPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mSendButton;
    [SerializeField]
    private InputField mTitleInputField;
    [SerializeField]
    private InputField mContentField;

    // Use this for initialization
    void Start()
    {

    }

    private void OnDestroy()
    {
        mBackButton = null;
        mSendButton = null;
        mTitleInputField = null;
        mContentField = null;
    }

    void OnEnable()
    {
        mBackButton.onClick.AddListener(HandleCloseEvent);
        mSendButton.onClick.AddListener(HandleSendEvent);
    }

    /// <summary>
    /// Returns false for null, empty or whitespace-only text; "   " trims to length 0 and fails.
    /// </summary>
    private bool checkStringNotNull(string str)
    {
        if (str == null)
        {
            return false;
        }
        if (str.Trim().Length < 1)
        {
            return false;
        }
        return true;
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(HandleCloseEvent);
        mSendButton.onClick.RemoveListener(HandleSendEvent);
    }

    /// <summary>
    /// 打开发送邮件界面
    /// </summary>
    public void OpenSendMailPage(string strTitle)
    {
        mTitleInputField.text = strTitle;
    }

    private void HandleCloseEvent()
    {
        Debug.Log("关闭发送邮件");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_SENDMAILPAGE);
    }

    private void HandleSendEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        string tip = null;
        // The title is checked first, so when both fields are blank only the title message is
        // shown.
        if (!checkStringNotNull(mTitleInputField.text))
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_MAIL_INSERT_MESSAGE_TITLE_NOT_NULL);
        }
        else if (!checkStringNotNull(mContentField.text))
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_MAIL_INSERT_MESSAGE_MESSAGE_NOT_NULL);
        }
        if (tip != null)
        {
            GameObject goTips = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (goTips != null)
            {
                UITipsPage tipsPage = goTips.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(tip, 1.0f);
                }
            }
        }
        else
        {
            // Trimmed text is sent, so "  Hi  " goes out as "Hi"; the input fields are not cleared
            // afterwards.
            LMMonoSingleton<LobbyManager>.GetInstance().SendOneMail(mTitleInputField.text.Trim(), mContentField.text.Trim());
        }

        // Logged on both paths, including when validation failed and nothing was sent.
        Debug.Log("发送邮件");
    }
}
