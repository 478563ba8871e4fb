/*
 * Shows a rules panel: on start it fills text1 with a localized string, turning each "{CM}"
 * placeholder into a comma. Either of two close buttons plays a close sound and pops the panel
 * through UGUITools.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UIGame8Rule : MonoBehaviour
{
    [SerializeField] private Button close;
    [SerializeField] private Button close_v;
    private GameObject RenRoom;

    [SerializeField]
    GameObject Root_h;
    [SerializeField]
    GameObject Root_v;


    [SerializeField]
    Text text1;
     
    void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");



        string bonusText = LocManager.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_RULESTitle);
        text1.text = bonusText.Replace("{CM}", ",");

 
    }

    private void OnEnable()
    {
        // Listeners are added on enable and removed on disable, so re-enabling the panel does not
        // stack duplicate ClosePage calls.
        close.onClick.AddListener(ClosePage);
        close_v.onClick.AddListener(ClosePage);
 
    }

    private void OnDisable()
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
        

        // The sound plays before the pop, while this component is still active.
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLOSE));

        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADURULE);
    }

}
