/*
 * Drives the live panel's two channel buttons and close button for a UILotteryPage. Button
 * listeners are added on enable and removed on disable. The first Update after each enable starts
 * the live view on channel 0, checks the first button and hands both button labels to the page.
 * Clicking a channel swaps the check marks and switches the page to index 0 or 1.
 */
using UnityEngine;
using LotteryProto;
using UnityEngine.UI;

public class UILotteryLiveInit : MonoBehaviour {

    [SerializeField]
    private UILotteryPage lp;
    [SerializeField]
    private Button cn1;
    [SerializeField]
    private Button cn2;
    [SerializeField]
    private Button close;
    private bool isStart;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    // Running this from Update makes it run once per enable, after Start.
	    if(!isStart)
        {
            isStart = true;
            lp.LiveInit(0);
            // Children are found by the names "ImageCheck" and "Text"; if they are renamed, Find
            // returns null.
            cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
            cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
            InitBtnName();
        }
	}

    void OnEnable()
    {
        isStart = false;
        cn1.onClick.AddListener(OnClickCn1);
        cn2.onClick.AddListener(OnClickCn2);
        close.onClick.AddListener(OnClickClose);
    }

    void OnDisable()
    {
        cn1.onClick.RemoveListener(OnClickCn1);
        cn2.onClick.RemoveListener(OnClickCn2);
        close.onClick.RemoveListener(OnClickClose);
    }

    void OnClickCn1()
    {
        cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
        lp.OnClickToggle(0);
    }

    void OnClickCn2()
    {
        cn1.transform.Find("ImageCheck").gameObject.SetActive(false);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(true);
        lp.OnClickToggle(1);
    }

    void OnClickClose()
    {
        lp.StopLive();
    }

    void InitBtnName()
    {
        lp.InitBtnN(cn1.transform.Find("Text").GetComponent<Text>(), cn2.transform.Find("Text").GetComponent<Text>());
    }
}
