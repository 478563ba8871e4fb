/*
 * Shows the history of one game-30 room. SendOpenHistory sends a room history query over the
 * network and subscribes HandleQueryHistoryEvent for the reply. The handler turns the reply into
 * HistoryItem entries, sorts them newest first, labels up to ten left-side buttons with hand names
 * and shows the first entry. Clicking a left button calls OnClickTypeBtn, which reads mHistoryList
 * and lastIndex to move the highlight and redraw the cards and text fields through InitPlayerData.
 * Button listeners exist only while the page is enabled, but the history subscription lasts until
 * the object is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class UIGame30HistoryPage : MonoBehaviour
{
    [SerializeField] Button mCloseButton;
    [SerializeField] Button[] mLeftButtonArray;
    [SerializeField] Image[] mCardImage;
    [SerializeField] Sprite[] mCardAll;
    [SerializeField] Text mPlayerNameText;
    [SerializeField] Text mTypeText;
    [SerializeField] Text mBetText;
    [SerializeField] Text mScoreText;
    [SerializeField] Text mDateText;
    [SerializeField] Text mHistoryIdText;
    [SerializeField] Text mPeriodeText;
    [SerializeField] GameObject playInfo;
    [SerializeField] GameObject playCard;
    /// <summary>
    /// Filled only by HandleQueryHistoryEvent; after sorting, left button i shows entry i, so
    /// OnClickTypeBtn indexes this list directly by button number.
    /// </summary>
    List<HistoryItem> mHistoryList;

    /// <summary>
    /// One row of the reply, copied field by field from a HistoryDetail; Date is preformatted text
    /// and curTimeUnix keeps the raw seconds used for sorting.
    /// </summary>
    public struct HistoryItem
    {
        public string PlayerName;
        public int Tipe;
        public long Bet;
        public long Score;
        public string Date;
        public int periode;
        public int[] Card;
        /// <summary>
        /// Values from Card that belong to the winning combination; InitPlayerData raises these
        /// cards and removes their shadow.
        /// </summary>
        public int[] KeyCard;
        public int curTimeUnix;
    }
    /// <summary>
    /// Indexed by hand type minus 6, so types 6 and 7 read FUL, 8 reads 4K and 12 reads H ROYAL; a
    /// type outside 6..12 falls outside the array.
    /// </summary>
    private string[] cardType = { "FUL", "FUL", "4K", "STR", "5K", "ROYAL", "H ROYAL" };
    /// <summary>
    /// Index of the currently highlighted left button, passed back to InitPlayerData as the one to
    /// unhighlight on the next click.
    /// </summary>
    private int lastIndex;
    /// <summary>
    /// Rescales the Root child every frame, to 1.2 when the screen is wider than tall and to 2
    /// otherwise, so rotating the device resizes the page at once.
    /// </summary>
    private void Update()
    {     
            if(Screen.width>Screen.height)
            {
                transform.Find("Root").GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1);
            }
            else
            {
                transform.Find("Root").GetComponent<RectTransform>().localScale = new Vector3(2f, 2f, 1);
            }
    }
    void OnEnable()
    {
        mCloseButton.onClick.AddListener(HandClosePage);
        for (int i = 0; i < mLeftButtonArray.Length; i++)
        {
            // Copy of the loop variable, so each lambda captures its own button index rather than
            // the final value of i.
            int index = i;
            mLeftButtonArray[i].onClick.AddListener(() => { OnClickTypeBtn(index); });
        }
    }
    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(HandClosePage);  
        for (int i = 0; i < mLeftButtonArray.Length; i++)
        {
            // RemoveAllListeners also clears the index lambdas, which cannot be removed one by one
            // because no reference to them is kept.
            mLeftButtonArray[i].onClick.RemoveAllListeners();
        }
    }
    void OnDestroy()
    {
        // Matches the subscription made in SendOpenHistory; it is not removed in OnDisable, so
        // replies still arrive while the page is hidden.
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }
    /// <summary>
    /// Wraps a room history query as JSON inside the global game message (game id 30, sub message
    /// 15), sends it, then subscribes for the reply.
    /// </summary>
    public void SendOpenHistory(int roomid)
    {
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG sendmsg = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG();
        sendmsg.cmd = (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG;
        sendmsg.body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body();
        sendmsg.body.gameId = "30";
        sendmsg.body.subMsgId = 15;
        JokerPokerProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL sendMsg = new JokerPokerProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL();
        sendMsg.roomId = roomid;
        sendmsg.body.subMsg = JsonUtility.ToJson(sendMsg);
        string strMsg = JsonUtility.ToJson(sendmsg);
        NetworkManager.Send(strMsg);
        //注册一下接受历史数据
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }
    void HandleQueryHistoryEvent(int iEventID, System.Object args)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL msg = ((JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL)args);
        // The list is replaced before the null check, so a null reply leaves it empty and earlier
        // entries can no longer be selected.
        mHistoryList = new List<HistoryItem>();
        if (msg == null)
        {
            Debug.LogError("empty history");
            return;
        }
        int roomID = 0;
        if (msg.histroyList.Length > 0)
        {
            // The info and card panels are only turned on here; an empty reply does not turn them
            // off.
            playInfo.SetActive(true);
            playCard.SetActive(true);
        }
        mHistoryIdText.text = "Room" + msg.roomId + " History";
        
        Debug.Log("当前我的历史记录为" + msg.histroyList.Length);
        // At most ten buttons are shown; for example, 14 records show buttons 0..9 and 4 records
        // show buttons 0..3.
        InitLeftBtn((msg.histroyList.Length > 10 ? 10 : msg.histroyList.Length));
        for (int i = 0; i < msg.histroyList.Length; i++)
        {
           JokerPokerProto.HistoryDetail historyData = msg.histroyList[i];
            roomID = historyData.roomId;
            // Date adds the timestamp seconds to the Unix epoch and then seven hours, so timestamp
            // 0 becomes 01-01-1970 07:00.
            mHistoryList.Add(new HistoryItem()
            {
                Tipe = historyData.cardType,
                PlayerName = historyData.nickName,
                Bet = historyData.Bet,
                Score = historyData.score,
                Card = historyData.cardList,
                KeyCard = historyData.WinCardList,
                periode = historyData.periode,
                curTimeUnix = historyData.timeStamp,
                Date = new System.DateTime(1970, 1, 1).AddSeconds(historyData.timeStamp).AddHours(7).ToString("dd-MM-yyyy    HH:mm")
            });
            Debug.Log("当前按钮的类型为" + cardType[historyData.cardType - 6]);
        }
        // Sorts newest first: the entry with the larger timestamp goes before the smaller one.
        mHistoryList.Sort((HistoryItem x, HistoryItem y) => { if (x.curTimeUnix > y.curTimeUnix) return -1; else return 1; });
        //初始化左侧按钮 
        if (mHistoryList.Count > 0)
        {
            // Labels follow the sorted order, so button 0 names the newest hand.
            for (int i = 0; i < (mHistoryList.Count > 10 ? 10 : mHistoryList.Count); i++)
            {
                mLeftButtonArray[i].transform.Find("Text").GetComponent<Text>().text = cardType[mHistoryList[i].Tipe - 6];
            }
            // Selects the newest entry with num and index both 0, so no earlier button is cleared.
            InitPlayerData(mHistoryList[0], 0, 0);
        }

    }
    void InitLeftBtn(int num)
    {
        for (int i = 0; i < mLeftButtonArray.Length; i++)
        {
            mLeftButtonArray[i].gameObject.SetActive(i < num);
        }
    }
    /// <summary>
    /// num is the button being selected and index is the one selected before; when they differ, the
    /// old button loses its highlight and its text returns to cyan.
    /// </summary>
    void InitPlayerData(HistoryItem his,int num,int index)
    {
        Debug.Log(mLeftButtonArray[num].name + " 000000000000000000");
        if (index != num)
        {
            mLeftButtonArray[index].transform.Find("button_on").gameObject.SetActive(false);
            mLeftButtonArray[index].transform.Find("Text").GetComponent<Text>().color = new Color(0, (float)204 / 255, 1);
        }
        //刷新点击的按钮的状态
        mLeftButtonArray[num].transform.Find("button_on").gameObject.SetActive(true);
        mLeftButtonArray[num].transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1);
        lastIndex = num;
        Debug.Log("his.Card.Length" + his.Card.Length);
        // Every card starts shadowed and lowered to y -10; the next loop lifts the winning ones.
        for (int i = 0; i < his.Card.Length; i++)
        {
            if (his.Card[i] == 66)
            {
                Debug.Log("是大王");
                mCardImage[i].sprite = mCardAll[52];
            }
            else
            {
                // The sprite index is value / 16 * 13 + value % 16 - 1; for example, value 33
                // gives 2 * 13 + 1 - 1 = 26. Value 66 uses sprite 52 instead.
                mCardImage[i].sprite = mCardAll[his.Card[i] / 16 * 13 + his.Card[i] % 16 - 1];
            }
           mCardImage[i].transform.Find("Shadow").gameObject.SetActive(true);
           mCardImage[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(mCardImage[i].GetComponent<RectTransform>().anchoredPosition.x, -10);
        }
        // Each key card is compared with the first five cards, and every match is raised to y 0
        // with its shadow hidden, so equal values in Card are all lifted.
        for (int i = 0; i < his.KeyCard.Length; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (his.KeyCard[i] == his.Card[j])
                {
                    mCardImage[j].transform.Find("Shadow").gameObject.SetActive(false);
                    mCardImage[j].GetComponent<RectTransform>().anchoredPosition = new Vector2(mCardImage[j].GetComponent<RectTransform>().anchoredPosition.x, 0);
                }
            }
        }
        mPlayerNameText.text =his.PlayerName;
        mTypeText.text ="Tipe: " + cardType[his.Tipe-6];
        mBetText.text = "Bet: " + MoneyConvert.GetThousandsSeparator(his.Bet);
        mScoreText.text = "Score: " + MoneyConvert.GetThousandsSeparator(his.Score);
        mDateText.text = "Date: " + his.Date;
        mPeriodeText.text = "P: " + his.periode;
        // The periode line is hidden when periode is 0.
        mPeriodeText.gameObject.SetActive(his.periode==0?false:true); 
    }
    void OnClickTypeBtn(int num)
    {
       HistoryItem his = mHistoryList[num];
       InitPlayerData(his,num, lastIndex);
    }
    void HandClosePage()
    {
        Debug.Log("退出页面");
        UGUITools.Pop(UGUITools.S_GAME30_5JOKERHISTORY);
    }
}
