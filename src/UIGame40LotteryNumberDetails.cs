/// <summary>
/// 功能 ： 中将号码窗口 Item 
/// </summary>
using System;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using Object = UnityEngine.Object;

/// <summary>
/// Winner list for one draw. SendDetailProto sends the request, and ReceiveDetailData fills up to
/// five rows in each of the winner set (the 横屏 UI) and the winnerS set (the 竖屏 UI), hiding the
/// rest. LateUpdate then keeps the winnerS row heights tied to their text.
/// </summary>
public class UIGame40LotteryNumberDetails : MonoBehaviour
{
    [SerializeField] GameObject[] winner;
    [SerializeField] Text txtTitle;
    [SerializeField] Button close;
    [SerializeField] GameObject[] winnerS;
    [SerializeField] Text txtTitleS;
    [SerializeField] Button closeS;

    void Start()
    {

    }
    void Update()
    {
    }
    private void OnEnable()
    {
        close.onClick.AddListener(OnClickClose);
        closeS.onClick.AddListener(OnClickClose);
    }
    private void LateUpdate()
    {
        // Runs after the frame's updates. When row 0's height differs from its TextName height,
        // all five winnerS rows are set to width 600 and their TextName height plus 60. Row 0 then
        // stays 60 taller than its text, so the check is true and the resize repeats every frame.
        if (winnerS[0].GetComponent<RectTransform>().sizeDelta.y != winnerS[0].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y)
        {
            for (int i = 0; i < 5; i++)
            {
                winnerS[i].GetComponent<RectTransform>().sizeDelta = new Vector2(600, winnerS[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y + 60f);
            }
        }
    }
    private void OnDisable()
    {
        close.onClick.RemoveListener(OnClickClose);
        closeS.onClick.RemoveListener(OnClickClose);
    }
    private void OnDestroy()
    {
        // The reply handler is subscribed in SendDetailProto and is removed only here.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LOTTERY_WINNERPEOP_GAME40, ReceiveDetailData);
    }
    /// <summary>
    /// The result is not returned here; it arrives later as the EVENT_CMD_LOTTERY_WINNERPEOP_GAME40
    /// event, which ReceiveDetailData handles.
    /// </summary>
    public void SendDetailProto(string pId, int country)
    {
        Debug.Log("查询中奖号码的人数");
        UGUITools.Push(UGUITools.S_NETWORKPAGE);

        CS_WIN_WINNER_Lottery curSendData = new CS_WIN_WINNER_Lottery();
        curSendData.cmd = (int)ClientProto.command.CMD_QUERY_WINNUMBER_WINNER_LOTTERY;
        curSendData.periode = pId;
        curSendData.countryType = country;
        string sendData = JsonUtility.ToJson(curSendData);
        NetworkManager.Send(sendData);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_LOTTERY_WINNERPEOP_GAME40, ReceiveDetailData);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_LOTTERY_WINNERPEOP_GAME40, ReceiveDetailData);
    }
    void ReceiveDetailData(Int32 iEventID, System.Object args)
    {
        SC_WIN_WINNER_LOTTERY curDetailData = (SC_WIN_WINNER_LOTTERY)args;
        string gameType = string.Empty;
        // A countryType outside these six cases leaves gameType empty, so the title begins with
        // the dash, as in "-<periode> Winner".
        switch (curDetailData.countryType)
        {
            case (int)enCountryType.INDO1130:
                {
                    gameType = "INDOLOTERE 11.30";
                    break;
                }
            case (int)enCountryType.CHINA4D:
                {
                    gameType = "CHINA4D";
                    break;
                }
            case (int)enCountryType.KOREA:
                {
                    gameType = "KOREA";
                    break;
                }
            case (int)enCountryType.SINGAPORE:
                {
                    gameType = "SINGAPORE";
                    break;
                }
            case (int)enCountryType.SINGAPORE49:
                {
                    gameType = "SINGAPORE49";
                    break;
                }
            case (int)enCountryType.INDO1730:
                {
                    gameType = "INDOLOTERE 17.30";
                    break;
                }
        }

        txtTitle.text = gameType + "-" + curDetailData.periode + " Winner";
        txtTitleS.text = gameType + "-" + curDetailData.periode + " Winner";
        // At most five winners are shown. Entries past index 4 in detail are ignored, and rows
        // past detail.Length are hidden, so both arrays need five rows.
        for (int i = 0; i < 5; i++)
        {
            if (i < curDetailData.detail.Length)
            {
                #region 横屏UI
                // A gameShow value other than the three listed leaves TextType with the text it
                // already had.
                switch (curDetailData.detail[i].gameShow)
                {
                    case "2D_FRONT":
                        {
                            winner[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DFRONT);
                            winnerS[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DFRONT);
                            break;
                        }
                    case "2D_MIDDLE":
                        {
                            winner[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DMIDDLE);
                            winnerS[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DMIDDLE);
                            break;
                        }
                    case "2D_REAR":
                        {
                            winner[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DREAR);
                            winnerS[i].transform.Find("TextType").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DREAR);
                            break;
                        }
                }
                winner[i].transform.Find("TextName").GetComponent<Text>().text = curDetailData.detail[i].winner;
                // The horizontal row is set to a fixed width of 943.4 and a height equal to
                // TextName's current height plus 120.
                winner[i].GetComponent<RectTransform>().sizeDelta = new Vector2(943.4f, winner[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y + 120);
                winner[i].SetActive(true);
                #endregion

                #region 竖屏UI
                winnerS[i].transform.Find("TextName").GetComponent<Text>().text = curDetailData.detail[i].winner;
                // This +20 height lasts only until LateUpdate, which sets TextName height plus 60
                // for all five winnerS rows.
                winnerS[i].GetComponent<RectTransform>().sizeDelta = new Vector2(600, winnerS[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y + 20f);
                Debug.Log("高度为：" + winnerS[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y);
                winnerS[i].SetActive(true);
                #endregion
            }
            else
            {
                winner[i].SetActive(false);
                winnerS[i].SetActive(false);
            }
        }
    }
    void OnClickClose()
    {
        UGUITools.Pop(UGUITools.S_GAME40_NUMBETDETAILS);
    }

}
