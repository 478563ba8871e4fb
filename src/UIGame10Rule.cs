/*
 * Fills three title texts with localized strings on start and closes the page when either close
 * button is clicked, playing a close sound and popping the page by its id. Click handlers are
 * added in OnEnable and removed in OnDisable, so they exist only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame10Rule : MonoBehaviour
{

    [SerializeField]
    private Button close;
    [SerializeField]
    private Button close_v;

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

    // Use this for initialization
    void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");

        string strV0 = LocManager.GetInstance().GetText(enLanguage_BanderADuQ.KEY_GAME10BDADuQ_TITLE1);
        string strV1 = LocManager.GetInstance().GetText(enLanguage_BanderADuQ.KEY_GAME10BDADuQ_TITLE2);
        string strV2 = LocManager.GetInstance().GetText(enLanguage_BanderADuQ.KEY_GAME10BDADuQ_TITLE3);
        // Every "{CM}" placeholder in the localized text becomes a comma, so "A{CM}B" displays as
        // "A,B".
        title1.text = strV0.Replace("{CM}", ",");
        title2.text = strV1.Replace("{CM}", ",");
        title3.text = strV2.Replace("{CM}", ",");
    }

    void OnEnable()
    {
        // Each add here has a matching remove in OnDisable, so repeated enabling never registers
        // ClosePage twice.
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

    private void ClosePage()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLOSE));
        // The sound request comes first, then the page is popped by its id.
        UGUITools.Pop(UGUITools.S_GAME10_UIBDRULE);
    }

}
