/// <summary>
/// 功能 ：  点击UI限定欲购买的数据
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ClientProto;

/// <summary>
/// Number-key panel. Each key in numItems reports press and release through ButtonPointerDown
/// callbacks, and every button hands its click to the UIGame40Root singleton, which holds the bet
/// state. This component only relays input and greys buttons out or restores them when told to.
/// </summary>
public class UIGame40Keys : MonoBehaviour
{
    [SerializeField] private Button luckly;
    [SerializeField] private Button delete;
    [SerializeField] private Button confirm;
    /// <summary>
    /// Each key object needs a ButtonPointerDown component, a name that parses as an integer and a
    /// child named ImageBig, because OnPointDown and OnPointerUp rely on all three.
    /// </summary>
    [SerializeField] private GameObject[] numItems;
    [SerializeField] private GameObject payObj;
    [SerializeField] private GameObject textTitle;
    [SerializeField] private Button payBet;
    [SerializeField] private RectTransform img;
    [SerializeField] private GameObject imgMask;

    [Space(10),Header("Vertical")]
    [SerializeField]private Button AddSlip;
    [SerializeField]private Button LastAmount;
    
    private string betNum = string.Empty;
    /// <summary>
    /// Long-press state shared by OnPointDown, Update and OnPointerUp: clickD is set on press,
    /// firstTime holds the press time, and curImage is the pressed key's ImageBig child, shown once
    /// the hold passes one second.
    /// </summary>
    private bool clickD = false;
    private float firstTime = 0;
    private GameObject curImage;
    void Start()
    {
        for (int i = 0; i < numItems.Length; i++)
        {
            // Press and release both go through these callbacks, so Update can measure how long a
            // key is held.
            numItems[i].GetComponent<ButtonPointerDown>().onPointDown = OnPointDown;
            numItems[i].GetComponent<ButtonPointerDown>().onPointUp = OnPointerUp;
        }
        delete.onClick.AddListener(OnClickDelte);
        luckly.onClick.AddListener(OnClickLuckly);
        confirm.onClick.AddListener(OnClickConfirm);
        AddSlip.onClick.AddListener(OnClickAddToSlip);
        // The Screen preference decides the setup. When it is not 1, LastAmount gets its listener
        // and both AddSlip and LastAmount start faded and disabled. When it is 1, neither button
        // is changed here and LastAmount gets no listener.
        int isScreen = PlayerPrefs.GetInt("Screen");
        if (isScreen != 1)
        {
            LastAmount.onClick.AddListener(WriteLastAmount);
            ChangeAddToSlipData(false);
            ChangeLastAmountData(false);
        }
    }
    private void Update()
    {
        // Shows the image once per press, because clickD is cleared as it fires. For example, a
        // press at 3.0 s shows the image on the first frame after 4.0 s.
        if (clickD && Time.time - firstTime > 1f)
        {
            Debug.Log("显示图片");
            clickD = false;
            if (curImage != null)
            {
                curImage.SetActive(true);
            }
        }
    }
    private void OnEnable()
    {

    }
    private void OnDisable()
    {

    }
    private void OnDestroy()
    {
        delete.onClick.RemoveListener(OnClickDelte);
        luckly.onClick.RemoveListener(OnClickLuckly);
        confirm.onClick.RemoveListener(OnClickConfirm);
        AddSlip.onClick.RemoveListener(OnClickAddToSlip);
        LastAmount.onClick.RemoveListener(WriteLastAmount);
    }
    private void OnPointDown(PointerEventData eventData)
    {
        Debug.Log("鼠标按下");
        clickD = true;
        firstTime = Time.time;
        // The object under the pointer must have a child named ImageBig; if Find returns null,
        // reading .gameObject throws a NullReferenceException.
        curImage = eventData.pointerCurrentRaycast.gameObject.transform.Find("ImageBig").gameObject;
    }
    private void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("退出长按 隐藏图片");
        clickD = false;
        // For game id 14 the root is switched to bet mode before the digit is passed on, so in
        // that game a key release always counts as bet input.
        if (UIGame40Root.GetInstance().curGameId == 14)
        {
            UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        }
        // The key's GameObject name is the digit sent, so a key named 7 sends CurClickNum(7); a
        // name that is not an integer makes int.Parse throw a FormatException.
        UIGame40Root.GetInstance().CurClickNum(int.Parse(eventData.pointerPress.name));

        // The image is hidden on release whether or not Update had shown it. Because clickD is
        // already false, a short tap never shows it.
        if (curImage != null)
        {
            curImage.SetActive(false);
            curImage = null;
        }
    }
    void OnClickDelte()
    {
        // Delete is sent as -1 through the same CurClickNum call that OnPointerUp uses for digits.
        UIGame40Root.GetInstance().CurClickNum(-1);
    }
    void OnClickLuckly()
    {
        UIGame40Root.GetInstance().LucklyNum();
    }
    void OnClickConfirm()
    {
        UIGame40Root.GetInstance().ConfirmBet();
    }

    void OnClickAddToSlip()
    {
        UIGame40Root.GetInstance().AddToSlip();
    }


    void WriteLastAmount()
    {
        UIGame40Root.GetInstance().WriteLastAmount();
    }



    /// <summary>
    /// 改变luckyData
    /// </summary>
    public void ChangeLucklyData()
    {
        Debug.Log("当前游戏的ID为：" + UIGame40Root.GetInstance().curGameId + "当前的DrowRowpID为：" + UIGame40Root.GetInstance().currentItem);
        // The button is active only in bet mode and when currentItem is neither 2 nor 3; otherwise
        // it fades to 0.2 alpha. A disabled Button component does not invoke onClick, so the
        // listener can stay attached.
        if (UIGame40Root.GetInstance().btnData == UIGame40Root.BtnData.bet && UIGame40Root.GetInstance().currentItem != 2 && UIGame40Root.GetInstance().currentItem != 3)
        {
            luckly.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 1);
            luckly.GetComponent<Button>().enabled = true;
        }
        else
        {
            luckly.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
            luckly.GetComponent<Button>().enabled = false;
        }
    }
    public void ChangeLastAmountData(bool isT)
    {
        // Both conditions must hold: isT true alone does not enable the button outside bet mode.
        if (UIGame40Root.GetInstance().btnData == UIGame40Root.BtnData.bet && isT == true)
        {
            LastAmount.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            LastAmount.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 1);
            LastAmount.GetComponent<Button>().enabled = true;
        }
        else
        {
            LastAmount.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            LastAmount.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
            LastAmount.GetComponent<Button>().enabled = false;
        }
    }
    public void ChangeAddToSlipData(bool add)
    {
        // Unlike the other two buttons, this one depends only on the flag passed in, not on the
        // root's mode.
        if (add == true)
        {
            AddSlip.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
            AddSlip.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 1f);
            AddSlip.GetComponent<Button>().enabled = true;
        }
        else
        {
            AddSlip.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            AddSlip.transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
            AddSlip.GetComponent<Button>().enabled = false;
        }
    }
    /// <summary>
    /// 显示或隐藏支付区域并调整UI
    /// </summary>
    public void ChangePayBetData(bool isShow)
    {
        payObj.SetActive(isShow);
        // When Screen is 1, the image is set to a fixed 1122 by 156 while the pay area shows, and
        // 1122 by 91 when it is hidden. Otherwise only the height changes, to 677 or 480.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (isShow == true)
            {
                img.sizeDelta = new Vector2(1122, 156);
            }
            else
            {
                img.sizeDelta = new Vector2(1122, 91);
                // This method only ever hides TextS; nothing here makes it visible again.
                payBet.transform.Find("TextS").gameObject.SetActive(false);
            }
        }
        else
        {
            if (isShow == true)
            {
                // The width is kept from the current sizeDelta.
                img.sizeDelta = new Vector2(img.sizeDelta.x, 677);
            }
            else
            {
                img.sizeDelta = new Vector2(img.sizeDelta.x, 480);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
            }
        }
    }
}
