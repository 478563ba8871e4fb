/*
 * Runs the settings page: music and sound switches stored in PlayerPrefs, a language dropdown,
 * logout with confirmation, and a landscape/portrait toggle pair. OpenSettingPage must be called
 * when the page is shown. It subscribes to the language-change event, fills the dropdown and sets
 * the switch sprites from the stored prefs. That subscription is removed again on close and on
 * destroy. For music and sound, a stored value above 0 means off and shows mCloseSprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UISettingGame40Page : MonoBehaviour
{
    [SerializeField]
    private Sprite mOpenSprite;
    [SerializeField]
    private Sprite mCloseSprite;
    [SerializeField]
    private Image mMusicImage;
    [SerializeField]
    private Image mSoundImage;
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mMusicButton;
    [SerializeField]
    private Button mSoundButton;
    [SerializeField]
    private Button mLogoutButton;
    [SerializeField]
    private GameObject mSettingItemObj;
    [SerializeField]
    private GameObject mSettingRootObj;
    [SerializeField]
    private UIDropDown mSettingDropdown;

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
    [SerializeField]
    private ToggleGroup toggleG;
    /// <summary>
    /// True for landscape; pushed to every UIWhirlSet when the orientation toggles change.
    /// </summary>
    private bool isHeng=true;
    private bool mLanguageOptionsAdded = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        // GetInstanceWithoutCreate is used so that tearing down the page does not create the
        // notifier just to unsubscribe.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, HandleLanguageChangeEvent);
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

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(HandleCloseEvent);
        mLogoutButton.onClick.AddListener(HandleLogoutEvent);
        mMusicButton.onClick.AddListener(HandleMusicEvent);
        mSoundButton.onClick.AddListener(HandleSoundEvent);
        // A stored "Screen" of 1 turns on the first child toggle; any other value, including a
        // missing key read as 0, turns on the second. The order of the toggle group's children
        // therefore matters.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            toggleG.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
            toggleG.transform.GetChild(1).GetComponent<Toggle>().isOn = false;
        }
        else
        {
            toggleG.transform.GetChild(0).GetComponent<Toggle>().isOn = false;
            toggleG.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
        }
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(HandleCloseEvent);
        mLogoutButton.onClick.RemoveListener(HandleLogoutEvent);
        mMusicButton.onClick.RemoveListener(HandleMusicEvent);
        mSoundButton.onClick.RemoveListener(HandleSoundEvent);
    }

    public void OpenSettingPage()
    {
        // Removing the handler before adding it keeps repeated opens from registering it twice.
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, HandleLanguageChangeEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, HandleLanguageChangeEvent);
        InitLanguageSetting();
        // A value of 0, the default, means sound is on and shows the open sprite.
        int sound = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND, 0);
        if (sound > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else
        {
            mSoundImage.sprite = mOpenSprite;
        }

        int music = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
        if (music > 0)
        {
            mMusicImage.sprite = mCloseSprite;
        }
        else
        {
            mMusicImage.sprite = mOpenSprite;
        }
    }

    /// <summary>
    /// 初始化语言设置
    /// </summary>
    public void InitLanguageSetting()
    {
        // "EN" is used when no language has been saved yet.
        string tag = PlayerPrefs.GetString(GameConfig.LANGUAGE_TAG, "EN");
        List<FenbeNex.LocalizationItem> allItemList = LocManager.GetInstance().GetAllLanguageList();
        // Adds every language as an option on the first call only, so repeated calls do not
        // append the list again.
        mSettingDropdown.onItemEvent = HandleChangeLanguage;
        for (int i = 0; i < allItemList.Count; i++)
        {
            if (!mLanguageOptionsAdded)
            {
                mSettingDropdown.AddOneOption(allItemList[i].mLanguageDes);
            }
            // If no language matches the saved tag, the dropdown's current text is left as it was.
            if (tag.Equals(allItemList[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = allItemList[i].mLanguageDes;
            }
        }
        mLanguageOptionsAdded = true;
    }

    private void HandleChangeLanguage(int index)
    {
        // The dropdown index is used directly on GetAllLanguageList, which matches because the
        // options were added in that list's order.
        string language = LocManager.GetInstance().GetAllLanguageList()[index].mLanguage;
        PlayerPrefs.SetString(GameConfig.LANGUAGE_TAG, language);
        GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, null);
        // Unity's FindObjectsOfType returns only active objects, so inactive UGUILocText labels
        // are not refreshed here.
        UGUILocText[] allText = FindObjectsOfType<UGUILocText>();
        foreach (UGUILocText item in allText)
        {
            item.changeText();
        }
    }

    private void HandleItemEvent(UISettingPageItem item)
    {
        // Every child of mSettingRootObj must carry a UISettingPageItem; all are deselected before
        // the clicked one is selected.
        for (int i = 0; i < mSettingRootObj.transform.childCount; i++)
        {
            mSettingRootObj.transform.GetChild(i).GetComponent<UISettingPageItem>().SetSelect(false);
        }
        item.SetSelect(true);
        PlayerPrefs.SetString(GameConfig.LANGUAGE_TAG, item.GetLanguageTag());
        GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, null);
    }

    /// <summary>
    /// Refreshes the page's five fixed labels from enLanguage keys whenever the language changes.
    /// </summary>
    private void HandleLanguageChangeEvent(int iEventID, object args)
    {
        mTitleText.text = LocManager.GetInstance().GetText(enLanguage.KEY_SETTING_TITLE);
        mMusicText.text = LocManager.GetInstance().GetText(enLanguage.KEY_SETTING_MUSIC);
        mSoundText.text = LocManager.GetInstance().GetText(enLanguage.KEY_SETTING_SOUND);
        mLanguageText.text = LocManager.GetInstance().GetText(enLanguage.KEY_SETTING_LANGUAGE);
        mLogOutText.text = LocManager.GetInstance().GetText(enLanguage.KEY_SETTING_LOG_OUT);
    }

    private void HandleCloseEvent()
    {
        Debug.Log("关闭设置页面");
        SoundManager.GetInstance().PlaySound(SoundConfig.CLOSE);
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            // Unsubscribes before popping so a closed page no longer reacts to language changes.
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LANGUAGE_CHANGE, HandleLanguageChangeEvent);
        }
        UGUITools.Pop(UGUITools.S_GAME40_SETPAGE);
    }

    private void HandleLogoutEvent()
    {
        Debug.Log("退出登录");
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // The logout confirmation uses an OK/Cancel message box, and HandleMessageBoxEvent
        // receives the choice.
        GameObject boxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (boxObj != null)
        {
            UIMessageBoxPage box = boxObj.GetComponent<UIMessageBoxPage>();
            if (box != null)
            {
                box.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                LocManager.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                LocManager.GetInstance().GetText(enLanguage.KEY_REGISTER_LOCAL_TIPS_9), HandleMessageBoxEvent);
            }
        }
    }

    private void HandleMessageBoxEvent(enBoxType eType)
    {
        // Only OK sends the logout and moves the state machine to the login state; either choice
        // pops the message box.
        if (eType == enBoxType.OK)
        {
            LobbyManager.GetInstance().SendLoginOut();
            com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateLogin", false);
        }
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    
    private void HandleMusicEvent()
    {
        Debug.Log("音乐设置");
        int music = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
        // Flips the stored value: 1 goes to 0, resuming the background music, and 0 goes to 1,
        // stopping it.
        if (music > 0)
        {
            PlayerPrefs.SetInt(GameConfig.SETTING_MUSIC, 0);
            mMusicImage.sprite = mOpenSprite;
            SoundManager.GetInstance().PlayBG(SoundConfig.BGM, false);
        }
        else
        {
            PlayerPrefs.SetInt(GameConfig.SETTING_MUSIC, 1);
            mMusicImage.sprite = mCloseSprite;
            SoundManager.GetInstance().StopBG();
        }
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
    }

    private void HandleSoundEvent()
    {
        Debug.Log("音效设置");
        int sound = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND, 0);
        // Flips the stored sound value the same way and updates the sprite; the click sound is
        // played after the new value is saved.
        if (sound > 0)
        {
            PlayerPrefs.SetInt(GameConfig.SETTING_SOUND, 0);
            mSoundImage.sprite = mOpenSprite;
        }
        else
        {
            PlayerPrefs.SetInt(GameConfig.SETTING_SOUND, 1);
            mSoundImage.sprite = mCloseSprite;
        }
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
    }

    public void OnClickHorizatol()
    {
        // Only the first active toggle that is on is used; its name decides the orientation,
        // "Vertical" giving portrait and any other name landscape.
        foreach (Toggle item in toggleG.ActiveToggles())
        {
            if (item.isOn)
            {
                if (item.name == "Vertical")
                {
                    isHeng = false;
                    Debug.Log("当前竖版");
                }
                else
                {
                    isHeng = true;
                     Debug.Log("当前横版");  
                }
                UIWhirlSet[] setw = GameObject.FindObjectsOfType<UIWhirlSet>();
                if (setw.Length > 0)
                {
                    for (int i = 0; i < setw.Length; i++)
                    {
                        setw[i].SetWhirl(isHeng);
                    }
                }
                break;
            }
        }
    }
}
