/*
 * Drives the settings screen: music and sound toggles, language choice and logout. OpenSettingPage
 * is the entry point; it subscribes to the language-change event, fills the language dropdown and
 * sets both toggle images from PlayerPrefs. Music and sound flags are stored as ints where a value
 * above 0 means off (close sprite) and 0 means on, so a missing key counts as on. Choosing a
 * language saves its tag, raises the language-change event that relabels this page through
 * HandleLanguageChangeEvent, refreshes localized texts in the scene and calls the login manager's
 * SendCurChoseLanguage. The event subscription is removed again when the page is closed or
 * destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.CalriTia.StateMachine;

/// <summary>
/// 进入设置主界面
/// </summary>
public class UISettingPage : MonoBehaviour
{
    [SerializeField]
    private Sprite mOpenSprite;

    [SerializeField]
    private Sprite mCloseSprite;

    [SerializeField]
    private Image mMusicImage;       //音乐开关

    [SerializeField]
    private Image mSoundImage;       //音效开关

    [SerializeField]
    private Button mBackButton;

    [SerializeField]
    private Button mMusicButton;    //音乐设置

    [SerializeField]
    private Button mSoundButton;    //音效设置

    [SerializeField]
    private Button mLogoutButton;   //退出登录

    [SerializeField]
    private GameObject mSettingItemObj;

    [SerializeField]
    private GameObject mSettingRootObj;

    [SerializeField]
    private UIDropDown mSettingDropdown;

    /// <summary>
    /// Set at the end of the first InitLanguageSetting call, so each page instance adds its
    /// dropdown options only once.
    /// </summary>
    private bool mLanguageOptionsAdded = false;

    [SerializeField]
    private Text mTitleText;
    [SerializeField]
    private Text mMusicText;
    [SerializeField]
    private Text mSoundText;
    [SerializeField]
    private Text mLanguageText;
    [SerializeField]
    private Text mLogOutText;

    // Use this for initialization
    void Start()
    {

    }

    private void OnDestroy()
    {
        // Checks with GetInstanceWithoutCreate and skips unsubscribing when that returns null.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, HandleLanguageChangeEvent);
        }

        mOpenSprite = null;
        mCloseSprite = null;
        mMusicImage = null;
        mSoundImage = null;
        mBackButton = null;
        mMusicButton = null;
        mSoundButton = null;
        mLogoutButton = null;
        mSettingItemObj = null;
        mSettingRootObj = null;

        mTitleText = null;
        mMusicText = null;
        mSoundText = null;
        mLanguageText = null;
        mLogOutText = null;
}

    void OnEnable()
    {
        mBackButton.onClick.AddListener(HandleCloseEvent);
        mLogoutButton.onClick.AddListener(HandleLogoutEvent);
        mMusicButton.onClick.AddListener(HandleMusicEvent);
        mSoundButton.onClick.AddListener(HandleSoundEvent);
    }
    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(HandleCloseEvent);
        mLogoutButton.onClick.RemoveListener(HandleLogoutEvent);
        mMusicButton.onClick.RemoveListener(HandleMusicEvent);
        mSoundButton.onClick.RemoveListener(HandleSoundEvent);
    }

    public void OpenSettingPage()
    {
        // Unsubscribing first means opening the page several times leaves at most one registration
        // of the handler.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, HandleLanguageChangeEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, HandleLanguageChangeEvent);
        InitLanguageSetting();
        // A stored value above 0 means sound is off, so the close sprite is shown; the default 0
        // shows the open sprite.
        int iSoundOpen = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND, 0);
        if (iSoundOpen > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else
        {
            mSoundImage.sprite = mOpenSprite;
        }

        int iMusicOpen = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
        if (iMusicOpen > 0)
        {
            mMusicImage.sprite = mCloseSprite;
        }
        else
        {
            mMusicImage.sprite = mOpenSprite;
        }
    }

    /// <summary>
    /// 初始化语言设置面板
    /// </summary>
    public void InitLanguageSetting()
    {
        string strCurLanguage = UIDropDown.GetLanguageName();
        List<FenbeNex.LocalizationItem> arrLanguagelist = LMMonoSingleton<LocManager>.GetInstance().GetAllLanguageList();

        // Options are appended only on the first call, so opening the page again does not
        // add the list once more.
        mSettingDropdown.onItemEvent = HandleChangeLanguage;
        for (int i = 0; i < arrLanguagelist.Count; i++)
        {
            if (!mLanguageOptionsAdded)
            {
                mSettingDropdown.AddOneOption(arrLanguagelist[i].mLanguageDes);
            }
            // The current language is matched by its tag (mLanguage) but shown by its description;
            // if nothing matches, mCurText keeps its previous text.
            if (strCurLanguage.Equals(arrLanguagelist[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = arrLanguagelist[i].mLanguageDes;
            }
        }
        mLanguageOptionsAdded = true;
    }

    private void HandleChangeLanguage(int index)
    {
        // The index is used directly on GetAllLanguageList, so it relies on the dropdown options
        // having been added in that list's order; an index past the list's end throws.
        string strLanguage = LMMonoSingleton<LocManager>.GetInstance().GetAllLanguageList()[index].mLanguage;
        PlayerPrefs.SetString(GameConfig.LANGUAGE_TAG, strLanguage);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, null);

        // FindObjectsOfType returns only active objects, so texts on inactive objects are not
        // refreshed by this loop.
        UGUILocText[] arrTexts = UGUILocText.FindObjectsOfType<UGUILocText>();
        for (int i = 0; i < arrTexts.Length; ++i)
        {
            arrTexts[i].changeText();
        }

        // Runs after the local save and text refresh, so the UI has already switched language
        // whatever this call does.
        LMMonoSingleton<LoginManager>.GetInstance().SendCurChoseLanguage();
    }

    #region PRIVATE METHOD
    /// <summary>
    /// Clears the mark on every child of mSettingRootObj and then selects the clicked item; each
    /// child must carry UISettingPageItem, or GetComponent returns null and SetSelect throws.
    /// Unlike HandleChangeLanguage it only saves the tag and raises the event, without refreshing
    /// UGUILocText objects or calling the login manager.
    /// </summary>
    private void HandleItemEvent(UISettingPageItem item)
    {
        for (int i = 0; i < mSettingRootObj.transform.childCount; i++)
        {
            mSettingRootObj.transform.GetChild(i).GetComponent<UISettingPageItem>().SetSelect(false);
        }
        item.SetSelect(true);
        PlayerPrefs.SetString(GameConfig.LANGUAGE_TAG, item.GetLanguageTag());

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, null);

    }

    /// <summary>
    /// Ignores the event id and args and simply reloads all five labels from LocManager in the
    /// current language.
    /// </summary>
    private void HandleLanguageChangeEvent(int iEventID, object args)
    {
        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SETTING_TITLE);
        mMusicText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SETTING_MUSIC);
        mSoundText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SETTING_SOUND);
        mLanguageText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SETTING_LANGUAGE);
        mLogOutText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SETTING_LOG_OUT);
    }

    /// <summary>
    /// 进入设置主界面
    /// </summary>
    private void HandleCloseEvent()
    {
        Debug.Log("关闭设置页面");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        // Same null-guarded unsubscribe as OnDestroy, so a closed page stops relabelling until
        // OpenSettingPage subscribes it again.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, HandleLanguageChangeEvent);
        }
        UGUITools.Pop(UGUITools.S_SETTINGPAGE);
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    private void HandleLogoutEvent()
    {
        Debug.Log("退出登录");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        GameObject goMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        if (goMessageBox != null)
        {
            UIMessageBoxPage pageMessageBox = goMessageBox.GetComponent<UIMessageBoxPage>();

            if (pageMessageBox != null)
            {
                // Logout waits for the OK/Cancel answer, which arrives in HandleMessageBoxEvent.
                pageMessageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                                                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                                                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_9),
                                                        HandleMessageBoxEvent);
            }
        }
    }

    /// <summary>
    /// 退出游戏提示框事件
    /// </summary>
    /// <param name="eType"></param>
    private void HandleMessageBoxEvent(enBoxType eType)
    {
        // Only OK logs out; any other result just closes the box, which is popped in both cases.
        if (eType == enBoxType.OK)
        {
            //发送退出登录消息
            LMMonoSingleton<LobbyManager>.GetInstance().SendLoginOut();

            // The logout message is sent before the state machine switches to the login state.
            CStateMachine.ChangeState("CStateLogin", false);
        }

        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// 打开关闭背景音乐
    /// </summary>
    private void HandleMusicEvent()
    {
        Debug.Log("音乐设置");
        // Flips the flag: a stored value above 0 (off) becomes 0 and background music restarts,
        // otherwise it becomes 1 and background music stops.
        int iOpen = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
        if (iOpen > 0)
        {
            PlayerPrefs.SetInt(GameConfig.SETTING_MUSIC, 0);
            mMusicImage.sprite = mOpenSprite;
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(SoundConfig.BGM, false);
        }
        else
        {
            PlayerPrefs.SetInt(GameConfig.SETTING_MUSIC, 1);
            mMusicImage.sprite = mCloseSprite;
            LMMonoSingleton<SoundManager>.GetInstance().StopBG();
        }
        // The click sound plays after the flag has been saved.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
    }

    /// <summary>
    /// 打开关闭声效
    /// </summary>
    private void HandleSoundEvent()
    {
        Debug.Log("音效设置");
        // Same flip as music, but only the stored flag and sprite change; no background music call
        // is made.
        int iOpen = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND, 0);
        if (iOpen > 0)
        {
            PlayerPrefs.SetInt(GameConfig.SETTING_SOUND, 0);
            mSoundImage.sprite = mOpenSprite;
        }
        else
        {
            PlayerPrefs.SetInt(GameConfig.SETTING_SOUND, 1);
            mSoundImage.sprite = mCloseSprite;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
    }

    #endregion
}
