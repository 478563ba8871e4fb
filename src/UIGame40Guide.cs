/*
 * Shows one game-guide panel at a time, chosen by a dropdown, and fills it with localized text.
 * Update polls the dropdown every frame. A "Screen" preference of 1 selects the first set of
 * dropdown, panels and close button; any other value selects the S set. Both sets share curGameId,
 * and both close buttons pop the guide screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame40Guide : MonoBehaviour
{
    #region 变量声明
    //玩法说明切换按钮
    [SerializeField] private Dropdown dropdown = null;
    //玩法说明预制体
    [SerializeField] private GameObject[] obj = null;
    //玩法说明关闭按钮
    [SerializeField] private Button close = null;

    //玩法说明切换按钮
    [SerializeField] private Dropdown dropdownS = null;
    //玩法说明预制体
    [SerializeField] private GameObject[] objS = null;
    //玩法说明关闭按钮
    [SerializeField] private Button closeS = null;


    //当前玩法
    int curGameId = 9;



    #endregion

    #region 继承方法
    // Use this for initialization
    void Start()
	{

    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so enabling the panel again does not
    /// stack duplicate handlers.
    /// </summary>
    void OnEnable()
    {
        close.onClick.AddListener(OnClickClose);
        closeS.onClick.AddListener(OnClickClose);
    }

    private void OnDisable()
    {
        close.onClick.RemoveListener(OnClickClose);
        closeS.onClick.RemoveListener(OnClickClose);
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            // Work happens only when the selection changes. Because curGameId starts at 9, any
            // other dropdown value triggers a load on the first frame.
            if (curGameId != dropdown.value)
            {
                obj[curGameId].SetActive(false);
                curGameId = dropdown.value;
                obj[curGameId].SetActive(true);
                // The text key is the panel index plus one, so panel 0 reads entry 1 of
                // enLanguage_Lottery. The string's "{CM}" becomes a comma and "<br>" a newline
                // before it is shown.
                string guideText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Lottery)(curGameId + 1));
                guideText = guideText.Replace("{CM}", ",");
                obj[curGameId].transform.Find("Scroll View/Viewport/Text").GetComponent<Text>().text = guideText.Replace("<br>", "\n");
            }
        }
        else
        {
            if (curGameId != dropdownS.value)
            {
                objS[curGameId].SetActive(false);
                curGameId = dropdownS.value;
                objS[curGameId].SetActive(true);
                string guideText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Lottery)(curGameId + 1));
                guideText = guideText.Replace("{CM}", ",");
                objS[curGameId].transform.Find("Scroll View/Viewport/Text").GetComponent<Text>().text = guideText.Replace("<br>", "\n");
            }

        }
        
    }

    private void OnClickClose()
    {
        UGUITools.Pop(UGUITools.S_GAME40_GAMEGUIDE);
    }
    #endregion
}
