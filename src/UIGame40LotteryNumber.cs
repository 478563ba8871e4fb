/// <summary>
/// 功能 ：  中奖号码界面
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using System;

/// <summary>
/// Winning-number list. It asks the server for one country's results, stores the reply in reverse
/// order and pages through it five entries at a time. Each shown entry is written to both the obj
/// and objS item sets. Changing the dropdown selection sends a new request.
/// </summary>
public class UIGame40LotteryNumber : MonoBehaviour
{
    //当前查询的国家Key
    private int curCountr = 0;
    [SerializeField] Button nextBtn;
    [SerializeField] Button lastBtn;
    [SerializeField] Button cloaseBtn;
    [SerializeField] Text tableTxt;
    [SerializeField] GameObject[] obj;
    [SerializeField] Dropdown dropdown;
    [SerializeField] Button nextBtnS;
    [SerializeField] Button lastBtnS;
    [SerializeField] Button cloaseBtnS;
    [SerializeField] Text tableTxtS;
    [SerializeField] GameObject[] objS;
    [SerializeField] Dropdown dropdownS;

    /// <summary>
    /// Latest server reply. UpdataFiveItem takes its page bounds from this object's lists length.
    /// </summary>
    SC_WIN_NUMBER_LOTTERY his = new SC_WIN_NUMBER_LOTTERY();
    //中奖号码的详情

    private int curTable = 1;
    private int allTable = 1;
    /// <summary>
    /// Country keys in the same order as the dropdown options, so a dropdown's value indexes
    /// straight into this list.
    /// </summary>
    List<int> cnType = new List<int>();
    //是否发送条件查询中奖号码的条件
    bool sendGameInfo = false;

    /// <summary>
    /// his.lists in reverse order. Pages are cut from this list, so page 1 starts with the last
    /// entry received.
    /// </summary>
    List<winNumber_Lottery> dataReverse = new List<winNumber_Lottery>();
    void Start()
    {
        ShowItem(false);
    }

    void Update()
    {
        // Checked every frame. When the selection in the active dropdown (dropdown for Screen 1,
        // dropdownS otherwise) maps to a key other than curCountr, curCountr is updated before the
        // request, so each change sends one request.
        if (cnType.Count > 0)
        {
            int isScreen = PlayerPrefs.GetInt("Screen");
            if (isScreen == 1)
            {
                if (curCountr != cnType[dropdown.value])
                {
                    curCountr = cnType[dropdown.value];
                    OpenWinnerNumber(0, false);
                }
            }
            else
            {
                if (curCountr != cnType[dropdownS.value])
                {
                    curCountr = cnType[dropdownS.value];
                    OpenWinnerNumber(0, false);
                }
            }

        }

    }
    private void OnEnable()
    {
        cloaseBtn.onClick.AddListener(OnclickClosePage);
        nextBtn.onClick.AddListener(OnClickNext);
        lastBtn.onClick.AddListener(OnClickLast);
        cloaseBtnS.onClick.AddListener(OnclickClosePage);
        nextBtnS.onClick.AddListener(OnClickNext);
        lastBtnS.onClick.AddListener(OnClickLast);
    }
    private void OnDisable()
    {
        cloaseBtn.onClick.RemoveListener(OnclickClosePage);
        nextBtn.onClick.RemoveListener(OnClickNext);
        lastBtn.onClick.RemoveListener(OnClickLast);
        cloaseBtnS.onClick.RemoveListener(OnclickClosePage);
        nextBtnS.onClick.RemoveListener(OnClickNext);
        lastBtnS.onClick.RemoveListener(OnClickLast);
    }
    private void OnDestroy()
    {
        // The reply handler is subscribed in OpenWinnerNumber, not OnEnable, so it is removed only
        // here and stays subscribed while the object is disabled.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LOTTERY_WINNER_GAME40, HandleQueryHistoryEvent);
    }
    /// <summary>
    /// 向服务器发消息请求数据
    /// </summary>
    public void OpenWinnerNumber(int ctry = 0, bool isShow = false)
    {
        Debug.Log("查询中奖号码 信息");
        tableTxt.text = "1/1";
        tableTxtS.text = "1/1";

        CS_WIN_NUMBER_LOTTERY getWinnerList = new CS_WIN_NUMBER_LOTTERY();
        getWinnerList.cmd = (int)ClientProto.command.CMD_QUERY_WINNUMBER_LOTTERY;
        // Until the reply arrives, all items are hidden and both labels read 1/1.
        ShowItem(false);
        UGUITools.Push(UGUITools.S_NETWORKPAGE);

        if (isShow == true)
        {
            dropdown.gameObject.SetActive(false);
            dropdownS.gameObject.SetActive(false);
            getWinnerList.countryType = ctry;
        }
        else
        {
            getWinnerList.countryType = curCountr;
        }

        string sendData = JsonUtility.ToJson(getWinnerList);
        NetworkManager.Send(sendData);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LOTTERY_WINNER_GAME40, HandleQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_LOTTERY_WINNER_GAME40, HandleQueryHistoryEvent);
    }
    /// <summary>
    /// 接收到数据
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandleQueryHistoryEvent(Int32 iEventID, System.Object args)
    {
        // his is replaced before the empty check, so after an empty reply UpdataFiveItem finds
        // zero entries and shows nothing, even though dataReverse still holds the earlier entries.
        his = (SC_WIN_NUMBER_LOTTERY)args;
        if (his.lists.Length == 0)
        {
            return;
        }
        dataReverse.Clear();
        for (int i = his.lists.Length - 1; i >= 0; i--)
        {
            dataReverse.Add(his.lists[i]);
        }

        // The page count rounds up: 12 entries give Ceiling(12 / 5f) = 3 pages, and the last page
        // holds 2.
        allTable = (int)Math.Ceiling(his.lists.Length / 5f);
        curTable = 1;

        tableTxt.text = "1/" + allTable;
        tableTxtS.text = "1/" + allTable;
        UpdataFiveItem();
    }

    void OnClickLast()
    {
        // The page stops at 1, yet the label and items are refreshed even when the page does not
        // change.
        if (curTable > 1)
        {
            curTable = curTable - 1;
        }
        tableTxt.text = curTable + "/" + allTable;
        tableTxtS.text = curTable + "/" + allTable;
        UpdataFiveItem();
    }

    void OnClickNext()
    {
        if (curTable < allTable)
        {
            curTable = curTable + 1;
        }
        tableTxt.text = curTable + "/" + allTable;
        tableTxtS.text = curTable + "/" + allTable;
        UpdataFiveItem();
    }
    /// <summary>
    /// 更新显示 上限数据
    /// </summary>
    void UpdataFiveItem()
    {
        int itemCount = 0;
        // A full page shows 5 items and the last short page shows length % 5. With 12 entries,
        // page 2 has 10 <= 12, so it shows 5 items (indices 5 to 9); page 3 has 15 > 12, so it
        // shows 12 % 5 = 2 items, dataReverse[10] and [11]. With 10 entries every page passes the
        // check and shows 5.
        if (curTable * 5 <= his.lists.Length)
        {
            itemCount = 5;
        }
        else
        {
            itemCount = his.lists.Length % 5;
        }
        // obj and objS each need at least five entries, and both sets receive the same entry.
        for (int i = 0; i < 5; i++)
        {
            if (i >= itemCount)
            {
                obj[i].SetActive(false);
                objS[i].SetActive(false);
            }
            else
            {
                obj[i].SetActive(true);
                obj[i].GetComponent<NumberItem>().WriteData(dataReverse[(curTable - 1) * 5 + i]);
                objS[i].SetActive(true);
                objS[i].GetComponent<NumberItem>().WriteData(dataReverse[(curTable - 1) * 5 + i]);
            }
        }
    }
    void OnclickClosePage()
    {
        UGUITools.Pop(UGUITools.S_GAME40_NUMBER);
    }
    void ShowItem(bool isShow)
    {
        // The loop runs to obj.Length and indexes objS with the same counter, so objS must be at
        // least as long as obj.
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].gameObject.SetActive(isShow);
            objS[i].gameObject.SetActive(isShow);
        }
    }
    /// <summary>
    /// 获取接收到的国家信息 然后显示在界面上 设计在此界面UI上选择国家 查询中奖号码
    /// </summary>
    /// <param name="countryName"></param>
    public void InitCountryName(Dictionary<int, string> countryName = null)
    {
        // A Dictionary lists Values and Keys in matching order, so option i in each dropdown pairs
        // with cnType[i]. A null argument leaves everything unchanged.
        if (countryName != null)
        {
            List<string> nameKey = new List<string>();
            foreach (var item in countryName.Values)
            {
                nameKey.Add(item);
            }
            foreach (var item in countryName.Keys)
            {
                cnType.Add(item);
            }
            dropdown.ClearOptions();
            dropdown.AddOptions(nameKey);
            dropdownS.ClearOptions();
            dropdownS.AddOptions(nameKey);
            // curCountr starts at the first key, so while the first option is selected Update
            // sends no request.
            curCountr = cnType[0];
        }
    }
}
