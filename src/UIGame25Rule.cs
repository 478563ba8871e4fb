/*
 * Shows a two-page rules screen that exists in two layouts, a normal one and an "S" one, and keeps
 * both in step. Each page click updates a shared page counter, the page objects and the page text
 * in both layouts. Return closes the screen through UGUITools. WriteData fills the icon slots of
 * both layouts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIGame25Rule : MonoBehaviour 
{
    #region GAME2_5普通版面标注
    [SerializeField]
    private Button returnBtn;
    [SerializeField]
    private Button previousBtn;
    [SerializeField]
    private Button nextBtn;
    [SerializeField]
    private Image[] imgAll;
    [SerializeField]
    private Text pageTxt;
    [SerializeField]
    private GameObject page1;
    [SerializeField]
    private GameObject page2;
    #endregion

    #region GAME2_5金童玉女版图标说明
    [SerializeField]
    private Button returnBtnS;
    [SerializeField]
    private Button previousBtnS;
    [SerializeField]
    private Button nextBtnS;
    [SerializeField]
    private Image[] imgAllS;
    [SerializeField]
    private Text pageTxtS;
    [SerializeField]
    private GameObject page1S;
    [SerializeField]
    private GameObject page2S;
    #endregion

    /// <summary>
    /// Current page, shared by both layouts and kept within 1..2 by the click handlers; it is not
    /// reset when the object is re-enabled.
    /// </summary>
    private int pageN = 1;

    void Start()
    {
        pageTxtS.text = "1/2";
        pageTxt.text = "1/2";
    }
    void Update()
    {

    }
    /// <summary>
    /// Listeners are added here and removed in OnDisable, so enabling the screen again does not
    /// register each handler twice.
    /// </summary>
    void OnEnable()
    {
        returnBtn.onClick.AddListener(OnClickReturn);
        previousBtn.onClick.AddListener(OnClickPre);
        nextBtn.onClick.AddListener(OnClickNext);

        returnBtnS.onClick.AddListener(OnClickReturn);
        previousBtnS.onClick.AddListener(OnClickPre);
        nextBtnS.onClick.AddListener(OnClickNext);
    }
    void OnDisable()
    {
        returnBtn.onClick.RemoveListener(OnClickReturn);
        previousBtn.onClick.RemoveListener(OnClickPre);
        nextBtn.onClick.RemoveListener(OnClickNext);

        returnBtnS.onClick.RemoveListener(OnClickReturn);
        previousBtnS.onClick.RemoveListener(OnClickPre);
        nextBtnS.onClick.RemoveListener(OnClickNext);
    }
    void OnClickReturn()
    {
        UGUITools.Pop(UGUITools.S_GAME25_RulePage);
    }
    void OnClickPre()
    {
        pageN--;
        // From page 1 the decrement gives 0, which is clamped back to 1, so the text stays "1/2".
        if (pageN <= 1)
        {
            pageN = 1;
        }
        ShowPage(true);
        pageTxtS.text = pageN + "/2";
        pageTxt.text = pageN + "/2";
    }
    void OnClickNext()
    {
        pageN++;
        if (pageN >= 2)
        {
            pageN = 2;
        }
        ShowPage(false);
        pageTxtS.text = pageN + "/2";
        pageTxt.text = pageN + "/2";
    }
    /// <summary>
    /// Slot i in both layouts gets the icon at index type - 1 and its odds in the "TextCoin" child,
    /// so oddsUnits must be no longer than imgAll or imgAllS.
    /// </summary>
    public void WriteData(SuperDragonProto.GameOddsUnit[] oddsUnits)
    { 
        for (int i = 0; i < oddsUnits.Length; i++)
        {
            imgAll[i].sprite = UIGame25Root.GetInstance().m_BothScrollIcon[oddsUnits[i].type - 1];
            imgAll[i].transform.Find("TextCoin").GetComponent<Text>().text = oddsUnits[i].odds.ToString();

            imgAllS[i].sprite = UIGame25Root.GetInstance().m_BothScrollIcon[oddsUnits[i].type - 1];
            imgAllS[i].transform.Find("TextCoin").GetComponent<Text>().text = oddsUnits[i].odds.ToString();
        }
    }
    /// <summary>
    /// true shows page1 and hides page2, and false does the opposite.
    /// </summary>
    void ShowPage(bool show)
    {
        page1.SetActive(show);
        page2.SetActive(!show);

        page1S.SetActive(show);
        page2S.SetActive(!show);
    }
}
