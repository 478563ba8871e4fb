/*
 * Prompt with a decline choice and a buy-in choice, in horizontal and vertical copies switched
 * each frame by the z rotation of "ButtonHoom". OpenTakeCoinPage stores the coin amounts, bander,
 * room and chair. BuyIn pushes the buy page, passes those values to it (the room id as a string,
 * plus true), then pops this prompt. No only plays a sound and pops it.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 提示接收页面
/// </summary>
public class UIBandarADQTip : MonoBehaviour {

    [SerializeField]
    private Button no;
    [SerializeField]
    private Button Buy_In;
    [SerializeField]
    private Button no_v;
    [SerializeField]
    private Button Buy_In_v;

    [SerializeField]
    private GameObject RenRoom;
    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;

    private long myCoin;
    private long minCoin;
    private long bander;
    private int mRoomID;
    private int mChairID;
    void Start() {
        // Looked up by name; Update reads its rotation every frame.
        RenRoom = GameObject.Find("ButtonHoom");
    }
    void Update() {
        // Below 45 degrees the horizontal root is shown, otherwise the vertical one.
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

    void OnEnable() {
        // Listeners added here are removed in OnDisable, so each enable leaves one subscription
        // per button.
        no.onClick.AddListener(No);
        Buy_In.onClick.AddListener(BuyIn);
        no_v.onClick.AddListener(No);
        Buy_In_v.onClick.AddListener(BuyIn);
    }

    void OnDisable() {
        no.onClick.RemoveListener(No);
        Buy_In.onClick.RemoveListener(BuyIn);
        no_v.onClick.RemoveListener(No);
        Buy_In_v.onClick.RemoveListener(BuyIn);
    }

    /// <summary>
    /// 传递信息打开界面
    /// </summary>
    public void OpenTakeCoinPage(long myCoin, long minCoin, long bander, int roomId, int chairId) {
        this.myCoin = myCoin;
        this.minCoin = minCoin;
        this.bander = bander;
        this.mRoomID = roomId;
        this.mChairID = chairId;
    }

    /// <summary>
    /// 打开筹码界面
    /// </summary>
    void BuyIn() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // If the push or the component lookup yields null, the buy page gets no values, but this
        // prompt is still popped.
        GameObject boxObj = UGUITools.Push(UGUITools.S_GAME10_UIBDBUY, false);
        if (boxObj != null) {
            UIBdADQBuyPage boxPage = boxObj.GetComponent<UIBdADQBuyPage>();
            if (boxPage != null) {
                boxPage.OpenTakeCoinPage(this.myCoin, this.minCoin, this.bander, mRoomID.ToString(), this.mChairID, true);
            }
        }
        UGUITools.Pop(UGUITools.S_GAME10_UIBDTip);
    }
    //关闭界面
    void No()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        UGUITools.Pop(UGUITools.S_GAME10_UIBDTip);
    }
}
