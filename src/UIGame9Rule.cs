using UnityEngine;
using UnityEngine.UI;

public class UIGame9Rule : MonoBehaviour
{
    [SerializeField]
    Button close;
    [SerializeField]
    Button close_v;
    [SerializeField] GameObject RenRoom;
    [SerializeField] GameObject Root_h;
    [SerializeField] GameObject Root_v;
    [SerializeField] Text title1;
    [SerializeField] Text title2;
    [SerializeField] GameObject[] titleAll;
    /// <summary>
    /// Start sets this to false when the saved language tag contains "IN" and to true otherwise,
    /// then uses it to show or hide every object in titleAll.
    /// </summary>
    bool isIn = true;
    [SerializeField] Text titleMain;
    private void Start()
    {
        // Overrides whatever was assigned in the inspector; Find searches only active objects and
        // returns null if none is named "ButtonHoom".
        RenRoom = GameObject.Find("ButtonHoom");
        // Each localized title gets its "{CM}" placeholders turned into commas before display.
        title1.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderQ.KEY_GAME9BDQ_RULE_TITLE2).Replace("{CM}", ",");
        title2.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderQ.KEY_GAME9BDQ_RULE_TITLE3).Replace("{CM}", ",");
        titleMain.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderQ.KEY_GAME9BDQ_RULE_TITLE1).Replace("{CM}", ",");
        // Contains is a case-sensitive substring test, so any tag with "IN" anywhere in it counts.
        if (PlayerPrefs.GetString(GameConfig.LANGUAGE_TAG).Contains("IN"))
        {
            isIn = false;
        }
        else
        {
            isIn = true;
        }
        for (int i = 0; i < titleAll.Length; i++)
        {
            titleAll[i].SetActive(isIn);
        }
    }

    private void OnEnable()
    {
        // Listeners are added on every enable and removed again on disable, so each click makes
        // one ClosePage call.
        close.onClick.AddListener(ClosePage);
        close_v.onClick.AddListener(ClosePage);
    }

    private void OnDisable()
    {
        OnDisEnable();
    }

    private void OnDisEnable()
    {
        // Removes exactly the listeners OnEnable added, keeping one listener per button across
        // repeated enable cycles.
        close.onClick.RemoveListener(ClosePage);
        close_v.onClick.RemoveListener(ClosePage);
    }

    void Update()
    {

    }

    void ClosePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLOSE));
        // The close sound is started before the page is popped by its registry key.
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQRULE);
    }
}
