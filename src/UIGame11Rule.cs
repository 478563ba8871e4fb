/*
 * Shows a game rule panel: on start it fills four title texts with localized strings, and while
 * enabled it lets either of two close buttons dismiss the panel. Closing plays a sound before the
 * page is popped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame11Rule : MonoBehaviour
{
    #region UI 變數宣告區

    [SerializeField]
    private Button close;
    [SerializeField]
    private Button close_v;
    [SerializeField]
    private GameObject RenRoom;
    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;
    [SerializeField]
    private Text title1;
    [SerializeField]
    private Text title2;
    [SerializeField]
    private Text title3;
    [SerializeField]
    private Text title4;

    #endregion UI 變數宣告區

    // Use this for initialization
    void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");

        string key_GAME11BDSK_RULE_TITLE1 = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_WelmeTor.Key_GAME11BDSK_RULE_TITLE1);
        string key_GAME11BDSK_RULE_TITLE2 = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_WelmeTor.Key_GAME11BDSK_RULE_TITLE2);
        string key_GAME11BDSK_RULE_TITLE3 = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_WelmeTor.Key_GAME11BDSK_RULE_TITLE3);
        string key_GAME11BDSK_RULE_TITLE4 = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_WelmeTor.Key_GAME11BDSK_RULE_TITLE4);
        // Each localized title has its "{CM}" placeholder turned into a comma before display, so
        // "A{CM}B" shows as "A,B".
        title1.text = key_GAME11BDSK_RULE_TITLE1.Replace("{CM}", ",");
        title2.text = key_GAME11BDSK_RULE_TITLE2.Replace("{CM}", ",");
        title3.text = key_GAME11BDSK_RULE_TITLE3.Replace("{CM}", ",");
        title4.text = key_GAME11BDSK_RULE_TITLE4.Replace("{CM}", ",");
    }

    void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so that enabling the panel again
        // still gives one ClosePage call per click rather than a growing number.
        close.onClick.AddListener(ClosePage);
        close_v.onClick.AddListener(ClosePage);
    }

    void OnDisable()
    {
        close.onClick.RemoveListener(ClosePage);
        close_v.onClick.RemoveListener(ClosePage);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Plays the localized close sound, then pops this rule page from the UGUITools stack by its
    /// id.
    /// </summary>
    void ClosePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLOSE));
        UGUITools.Pop(UGUITools.S_GAME11_UIBDSKRULE);
    }
}
