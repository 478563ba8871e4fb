/*
 * Shows a prompt with "no" and "buy in" buttons in two layout copies, switching between them by
 * rotation as the stakes page does. OpenTakeCoinPage stores the balance, minimum, bander and seat;
 * BuyIn pushes the buy page, hands these values on with the room id as a string, and pops this
 * prompt. No only pops it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DaduProto;
using ClientProto;

/// <summary>
/// 当筹码不够时，提示买入页面
/// </summary>
public class UIBandarSaKongTip : MonoBehaviour
{

    #region 竖屏
    [SerializeField] private Button no;                  // 不要按钮
    [SerializeField] private Button Buy_In;             // 买入按钮
    #endregion


    #region 横屏
    [SerializeField] private Button no_v;                  // 不要按钮
    [SerializeField] private Button Buy_In_v;             // 买入按钮

    #endregion

    /// <summary>
    /// Serialized, but replaced by the find in Start.
    /// </summary>
    [SerializeField] GameObject RenRoom;
    [SerializeField] GameObject Root_h;
    [SerializeField] GameObject Root_v;
    long myCoin;                         // 自己的金币
    long minCoin;                       // 最小的金币
    long bander;                        // 最大的金币
    int mRoomID;                        // 所在房间ID
    int mChairID;                       // 椅子ID

    // Use this for initialization
    void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");
    }

    // Update is called once per frame
    void Update()
    {
        // Below 45 degrees Root_h is shown; otherwise Root_v is shown.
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

    private void OnEnable()
    {
        // Removes any handlers left from an earlier enable before adding them, so each button
        // holds one of each.
        OnDisEnable();
        no.onClick.AddListener(No);
        Buy_In.onClick.AddListener(BuyIn);
        no_v.onClick.AddListener(No);
        Buy_In_v.onClick.AddListener(BuyIn);
    }

    void OnDisEnable()
    {
        no.onClick.RemoveListener(No);
        Buy_In.onClick.RemoveListener(BuyIn);
        no_v.onClick.RemoveListener(No);
        Buy_In_v.onClick.RemoveListener(BuyIn);
    }

    // 传数据
    public void OpenTakeCoinPage(long myCoin, long minCoin, long bander, int roomId, int chairId)
    {
        // Must be called before BuyIn, which passes these values on unchanged.
        this.myCoin = myCoin;
        this.minCoin = minCoin;
        this.bander = bander;
        mRoomID = roomId;
        mChairID = chairId;
    }

    private void BuyIn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        // 开启筹码界面
        GameObject go = UGUITools.Push(UGUITools.S_GAME11_UIBDSKBUY,false);
        // If the push returns null or lacks the page component, no data is handed on, but the
        // prompt still pops.
        if (go != null)
        {
            UIBandarSaKongBuyPage page = go.GetComponent<UIBandarSaKongBuyPage>();
            if (page != null)
            {
                page.OpenTakeCoinPage(myCoin, minCoin, bander, mRoomID.ToString(), mChairID, true);
            }
        }
        UGUITools.Pop(UGUITools.S_GAME11_UIBDSKTip);
    }

    private void No()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        UGUITools.Pop(UGUITools.S_GAME11_UIBDSKTip);
    }
}
