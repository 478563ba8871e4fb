/*
 * Shows a two-button prompt in horizontal and vertical copies, switched each frame by the rotation
 * of the ButtonHoom object. OpenTakeCoinPage stores the money, minimum, bander value, room and
 * chair. Buy In pushes the buy page, hands those values on and closes this prompt, while No only
 * closes it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBandarQTip : MonoBehaviour
{
    [SerializeField] Button no;
    [SerializeField] Button Buy_In;

    [SerializeField] Button no_v;
    [SerializeField] Button Buy_In_v;
    [SerializeField] GameObject RenRoom;
    [SerializeField] GameObject Root_h;
    [SerializeField] GameObject Root_v;

    private long myCoin;
    private long minCoin;
    private long bander;
    private int mRoomID;
    private int mChairID;

    // Use this for initialization
    void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");
    }

    // Update is called once per frame
    void Update()
    {
        // Below 45 degrees the horizontal root is shown, otherwise the vertical one.
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            //横屏
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            //竖屏
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }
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
        OnDisEnable();
    }

    /// <summary>
    /// Unity calls OnDisable, not this name; OnDisable forwards here so listeners added in
    /// OnEnable are removed on disable.
    /// </summary>
    void OnDisEnable()
    {
        no.onClick.RemoveListener(No);
        Buy_In.onClick.RemoveListener(BuyIn);
        no_v.onClick.RemoveListener(No);
        Buy_In_v.onClick.RemoveListener(BuyIn);
    }

    /// <summary>
    /// 钱数，钱数下限，庄类型，房间id，位置id
    /// </summary>
    /// <param name="myCoin"></param>
    /// <param name="minCoin"></param>
    /// <param name="bander"></param>
    /// <param name="roomId"></param>
    /// <param name="chairId"></param>
    public void OpenTakeCoinPage(long myCoin, long minCoin, long bander, int roomId, int chairId)
    {
        // Only stores the values that BuyIn later passes on; nothing is shown or sent here.
        this.myCoin = myCoin;
        this.minCoin = minCoin;
        this.bander = bander;
        mRoomID = roomId;
        mChairID = chairId;
    }

    void BuyIn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // If Push returns null or an object without UIBdQBuyPage, nothing is passed on, but the
        // prompt still closes below.
        GameObject go = UGUITools.Push(UGUITools.S_GAME9_UIBDQBUY, GameConfig.GAME_NAME_BANDARDADU);
        if (go != null)
        {
            UIBdQBuyPage page = go.GetComponent<UIBdQBuyPage>();
            if (page != null)
            {
                // The room id is passed on as a string, with the chair id and a true flag.
                page.OpenTakeCoinPage(myCoin, minCoin, bander, this.mRoomID.ToString(), this.mChairID, true);
            }
        }
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQTip);
    }

    void No()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQTip);
    }

}
