/*
 * A prompt with a cancel choice and a buy-in choice, laid out twice (horizontal under Root_h,
 * vertical under Root_v) and switched each frame by the z rotation of the object named
 * "ButtonHoom". OpenTakeCoinPage stores the balance, minimum, bander amount, room and chair. BuyIn
 * pushes the buy page, hands those values on with the room id as a string, and then pops this
 * prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBandarTip : MonoBehaviour {

    [SerializeField]
    private Button no;
    [SerializeField]
    private Button Buy_In;
    [SerializeField]
    private Button no_v;
    [SerializeField]
    private Button Buy_In_v;
    /// <summary>
    /// Whatever is assigned here in the inspector is replaced in Start by a lookup by name.
    /// </summary>
    [SerializeField]
    private GameObject RenRoom;
    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;
    //玩家的钱数
    private long myCoin;
    //最小的筹码数
    private long minCoin;
    //庄家带的最大筹码数
    private long bander;

    int mRoomID;
    int mChairID;

    private void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");
    }
    void OnEnable()
    {
        no.onClick.AddListener(No);
        Buy_In.onClick.AddListener(BuyIn);
        no_v.onClick.AddListener(No);
        Buy_In_v.onClick.AddListener(BuyIn);
    }

    void OnDisable()
    {
        no.onClick.RemoveListener(No);
        Buy_In.onClick.RemoveListener(BuyIn);
        no_v.onClick.RemoveListener(No);
        Buy_In_v.onClick.RemoveListener(BuyIn);
    }

    private void Update()
    {
        // Same 45-degree split as the stakes page: below it the horizontal layout shows.
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }
    }

    /// <summary>
    /// 打开下注详情小窗
    /// </summary>
    /// <param name="myCoin">我的筹码数</param>
    /// <param name="minCoin">最小筹码数</param>
    /// <param name="bander">庄家带的筹码数</param>
    public void OpenTakeCoinPage(long myCoin, long minCoin, long bander, int roomId, int chairId)
    {

        this.myCoin = myCoin;
        this.minCoin = minCoin;
        this.bander = bander;
        this.mRoomID = roomId;
        this.mChairID = chairId;
    }


    /// <summary>
    /// 处理买入事件
    /// </summary>
    private void BuyIn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // The buy page is pushed first; if the push or its component lookup gives null, the prompt
        // still closes.
        GameObject go = UGUITools.Push(UGUITools.S_GAME8_UIBDDADUBUY, false);
        if (go != null)
        {
            UIBdDaDuBuyPage buyPage = go.GetComponent<UIBdDaDuBuyPage>();
            if (buyPage != null)
            {
                buyPage.OpenTakeCoinPage(this.myCoin, this.minCoin, this.bander, mRoomID.ToString(), mChairID, true);
               
            }

        }
        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUTip);
    }
    /// <summary>
    /// 处理取消事件
    /// </summary>
    private void No()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // Cancel only plays the click sound and closes the prompt.
        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUTip);
    }
}
