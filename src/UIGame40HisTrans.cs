/*
 * Shows the player's lottery history five rows per page. OpenHistory sends a query for country 0
 * with isBetList false and subscribes HandleQueryHistoryEvent. That handler stores the list,
 * resets to page 1 and fills rows through UpdataFiveItem; the previous and next buttons move
 * curTab and refill. The plain and S sets of rows and page labels are written together, so both
 * layouts always show the same page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIGame40HisTrans : MonoBehaviour
{
    #region 变量声明
    [SerializeField] private GameObject[] obj = null;
    [SerializeField] private Text txtTab = null;
    [SerializeField] private Button lastBtn = null;
    [SerializeField] private Button nextBtn = null;
    [SerializeField] private Button closeBtn = null;
    [SerializeField] private Button close2Btn = null;

    [SerializeField] private GameObject[] objS = null;
    [SerializeField] private Text txtTabS = null;
    [SerializeField] private Button lastBtnS = null;
    [SerializeField] private Button nextBtnS = null;
    [SerializeField] private Button closeBtnS = null;
    [SerializeField] private Button close2BtnS = null;

    EventArgs_GameHistoryLottery his = new EventArgs_GameHistoryLottery();

    int curTab = 1;
    /// <summary>
    /// allTab is a double because it comes from Math.Ceiling, and the page label prints it as is.
    /// </summary>
    double allTab = 1;
    #endregion

    #region 继承方法

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        lastBtn.onClick.AddListener(OnClickLastBtn);
        nextBtn.onClick.AddListener(OnclickNextBtn);
        closeBtn.onClick.AddListener(OnClickCloseBtn);
        close2Btn.onClick.AddListener(OnClickCloseBtn);

        lastBtnS.onClick.AddListener(OnClickLastBtn);
        nextBtnS.onClick.AddListener(OnclickNextBtn);
        closeBtnS.onClick.AddListener(OnClickCloseBtn);
        close2BtnS.onClick.AddListener(OnClickCloseBtn);
    }

    void OnDisable()
    {
        lastBtn.onClick.RemoveListener(OnClickLastBtn);
        nextBtn.onClick.RemoveListener(OnclickNextBtn);
        closeBtn.onClick.RemoveListener(OnClickCloseBtn);
        close2Btn.onClick.RemoveListener(OnClickCloseBtn);

        lastBtnS.onClick.RemoveListener(OnClickLastBtn);
        nextBtnS.onClick.RemoveListener(OnclickNextBtn);
        closeBtnS.onClick.RemoveListener(OnClickCloseBtn);
        close2BtnS.onClick.RemoveListener(OnClickCloseBtn);
    }


    /// <summary>
    /// The subscription outlives OnDisable and is dropped only when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }

    void OnClickLastBtn()

    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // The page is clamped to 1..allTab; at either end a click only redraws the same page.
        if (curTab > 1)
        {
            curTab--;
        }
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;
        UpdataFiveItem();
    }

    void OnclickNextBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        if (curTab < allTab)
        {
            curTab++;
        }
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;
        UpdataFiveItem();
    }


    void OnClickCloseBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        UGUITools.Pop(UGUITools.S_GAME40_TRANSCTION);
    }


    public void OpenHistory()
    {
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

        ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY reqPb = new ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY();
        reqPb.cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY_LOTTERY;
        reqPb.countryType = 0;
        reqPb.isBetList = false;


        string json = JsonUtility.ToJson(reqPb);
        NetworkManager.Send(json, false);

        //取消订阅
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        // Unsubscribing before subscribing keeps exactly one handler registered when OpenHistory
        // is called repeatedly.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }
    void HandleQueryHistoryEvent(int iEventID, object args)
    {
        his = (EventArgs_GameHistoryLottery)args;
        // Five rows per page: 12 entries give Math.Ceiling(2.4) = 3 pages.
        allTab = Math.Ceiling(his.historyList.Count / 5.0f);
        curTab = 1;
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;

        UpdataFiveItem();
    }
    void UpdataFiveItem()
    {
        int rowCount = 0;
        // Full pages show five rows; the last partial page shows Count % 5. For example, page 3 of
        // 12 entries shows 2 rows, indices 10 and 11 from (curTab - 1) * 5 + i.
        if (curTab * 5 <= his.historyList.Count)
        {
            rowCount = 5;
        }
        else
        {
            rowCount = his.historyList.Count % 5;
        }
        //有多少个
        for (int i = 0; i < 5; i++)
        {
            // Slots beyond rowCount are hidden, so a short last page keeps no stale rows from an
            // earlier page.
            if (i >= rowCount)
            {
                obj[i].SetActive(false);
                objS[i].SetActive(false);
            }
            else
            {
                obj[i].SetActive(true);
                obj[i].GetComponent<UIGame40HisTransItem>().WriteAllData(his.historyList[(curTab - 1) * 5 + i]);

                objS[i].SetActive(true);
                objS[i].GetComponent<UIGame40HisTransItem>().WriteAllData(his.historyList[(curTab - 1) * 5 + i]);
            }
        }
    }
    #endregion
}
