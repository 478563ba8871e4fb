/*
 * Big Two rule page that shows one of two layouts depending on screen orientation. Either of its
 * two close buttons plays a close sound and removes the page through UGUITools.Pop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBig2RulePage : MonoBehaviour {

    [SerializeField]
    private Button  btnClose;
    [SerializeField]
    private Button  btnCloseS;

    [SerializeField]
    private GameObject horizontalRoot;
    [SerializeField]
    private GameObject verticalRoot;
    
    void Start() {

    }

    void Update()
    {

        // This check runs every frame, so a rotation switches the layout at once; the unused
        // layout is flattened with a y scale of 0 rather than deactivated.
        if (Screen.width > Screen.height)
        {
            horizontalRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            verticalRoot.transform.localScale = new Vector3(1.0f, 0, 1.0f);
        }
        else
        {
            horizontalRoot.transform.localScale = new Vector3(1.0f, 0, 1.0f);
            verticalRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }


    }

    void OnEnable() {
        btnClose.onClick.AddListener(CloseRule);
        btnCloseS.onClick.AddListener(CloseRule);
    }

    void OnDisable() {
        btnClose.onClick.RemoveListener(CloseRule);
        btnCloseS.onClick.RemoveListener(CloseRule);
    }

    void CloseRule() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Close));
        UGUITools.Pop(UGUITools.S_GAME14_BIG2Rule);
    }
}
