/*
 * Pages through rule screens shown in two parallel layouts, obj with tabT and objS with tabTS,
 * keeping both on the same page and title. Enabling resets to the first page, picks each page's
 * language variant and hooks the arrow and close buttons; disabling unhooks them, and the close
 * button pops the screen through UGUITools.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame30Rule : MonoBehaviour {

	[SerializeField] private GameObject[] obj;
	[SerializeField] private Sprite[] title;
	[SerializeField] private Button left;
	[SerializeField] private Button right;
	[SerializeField] private Button Close;
	[SerializeField] private Image tabT;

    [SerializeField] private GameObject[] objS;
    [SerializeField] private Button leftS;
    [SerializeField] private Button rightS;
    [SerializeField] private Button CloseS;
    [SerializeField] private Image tabTS;
	private enLocalization lan;
    private int curPage = 0;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	}
    private void OnEnable()
    {
        // curPage is reset here, so a reopened screen shows the title of page 0
        // as the loop below shows page 0.
        curPage = 0;
        tabT.sprite = title[curPage];
        tabTS.sprite = title[curPage];
        // objS and title are indexed within obj's bounds, so each needs at least obj.Length
        // entries. Each page has children named "2" and "1"; "2" is shown only when the language
        // is KEY_IN.
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(i == 0 ? true : false);
            objS[i].SetActive(i == 0 ? true : false);
            if (LMMonoSingleton<LocManager>.GetInstance().GetLanguage() == enLocalization.KEY_IN)
            {
                obj[i].transform.Find("2").gameObject.SetActive(true);
                obj[i].transform.Find("1").gameObject.SetActive(false);
                objS[i].transform.Find("2").gameObject.SetActive(true);
                objS[i].transform.Find("1").gameObject.SetActive(false);
            }
            else
            {
                obj[i].transform.Find("2").gameObject.SetActive(false);
                obj[i].transform.Find("1").gameObject.SetActive(true);
                objS[i].transform.Find("2").gameObject.SetActive(false);
                objS[i].transform.Find("1").gameObject.SetActive(true);
            }
        }
        // Listeners are added on every enable and removed in OnDisable, so reopening the screen
        // does not stack duplicate handlers.
        left.onClick.AddListener(OnClickLeft);
        right.onClick.AddListener(OnClickRight);
        Close.onClick.AddListener(ClosePage);

        leftS.onClick.AddListener(OnClickLeft);
        rightS.onClick.AddListener(OnClickRight);
        CloseS.onClick.AddListener(ClosePage);
    }
    private void OnDisable()
    {
        left.onClick.RemoveListener(OnClickLeft);
        right.onClick.RemoveListener(OnClickRight);
        Close.onClick.RemoveListener(ClosePage);

        leftS.onClick.RemoveListener(OnClickLeft);
        rightS.onClick.RemoveListener(OnClickRight);
        CloseS.onClick.RemoveListener(ClosePage);
    }

    void OnClickLeft()
	{
		// On the first page this does nothing; otherwise it hides the current page in both
		// layouts, steps back, and shows the new page with its title.
		if (curPage > 0)
		{
			obj[curPage].SetActive(false);
            objS[curPage].SetActive(false);
            curPage--;

			obj[curPage].SetActive(true);
            objS[curPage].SetActive(true);

            tabT.sprite = title[curPage];
            tabTS.sprite = title[curPage];
        }
	}
	void OnClickRight()
	{
		// With three pages curPage stops at 2, and any further click is ignored.
		if (curPage < obj.Length - 1)
		{
			obj[curPage].SetActive(false);
            objS[curPage].SetActive(false);
            curPage++;

			obj[curPage].SetActive(true);
            objS[curPage].SetActive(true);

            tabT.sprite = title[curPage];
            tabTS.sprite = title[curPage];
        }
	}

	void ClosePage()
	{
		UGUITools.Pop(UGUITools.S_GAME30_RULE);
	}

}
