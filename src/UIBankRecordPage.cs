/*
 * Shows a bank record screen with two views: a transaction list with deposit, withdraw and
 * win-lose totals, and a paged win-lose detail window. OpenBankRecordPage sends a query through
 * LobbyManager. The reply comes back as a global event under either of two ids, and
 * HandleQueryTransEvent picks the ProcessQueryBank overload by which payload field is set. Each
 * overload rebuilds its list by cloning a template row under a content parent. The win-lose reply
 * stores the page number and query date, and the next and previous buttons reuse them to request
 * neighbouring pages. Event subscriptions and button listeners live only between OnEnable and
 * OnDisable.
 */
using System.Collections.Generic;
using System.Globalization;
using ClientProto;
using Game6;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 银行记录
/// </summary>
public class UIBankRecordPage : MonoBehaviour
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    [SerializeField]
    private Button mBackButton;

    /// <summary>
    /// 输赢按钮
    /// </summary>
    [SerializeField]
    private Button mWlButton;

    /// <summary>
    /// 交易列表内容父类
    /// </summary>
    [SerializeField]
    private GameObject mTransItemContent;

    /// <summary>
    /// 交易列表内容模板
    /// </summary>
    [SerializeField]
    private GameObject mTransItemTemplate;

    /// <summary>
    /// 底部总计
    /// </summary>
    [SerializeField]
    private GameObject mBottleTotal;

    //bbj现在所有的按钮换成新的了（2018.3.21），所以不用单独处理了
    [SerializeField]
    private GameObject[] glxApkThings;

    //2018.3.21bbj下线之前的按钮，下线之前保留
    [SerializeField]
    private GameObject[] oldApkThings;

    /// <summary>
    /// 底部总计
    /// </summary>
    [SerializeField]
    private GameObject mBottleTotalWl;

    /// <summary>
    /// 输赢列表内容父类
    /// </summary>
    [SerializeField]
    private GameObject mWlItemContent;

    /// <summary>
    /// 输赢列表内容模板
    /// </summary>
    [SerializeField]
    private GameObject mWlItemTemplate;

    /// <summary>
    /// Shown whenever a win-lose reply is processed; CloseWinloseWindow hides it together with the
    /// optional sync window below.
    /// </summary>
    [SerializeField] private GameObject mWinLoseWindow;
    [SerializeField] private GameObject m_WinLoseWindowSync;

    [SerializeField] private Button nextBtn;
    [SerializeField] private Button preBtn;
    [SerializeField] private Text pageShowText;
    [SerializeField] private Button mWinloseCloseBtn;
    /// <summary>
    /// Page number taken from the last win-lose reply (body.hal); the paging buttons request this
    /// value plus or minus one.
    /// </summary>
    private int nowPage;

    /// <summary>
    /// Set by OpenBankRecordPage and read by the paging handlers to choose between the Lobby and
    /// NumberGame queries; each transaction row's click components also receive it.
    /// </summary>
    private UIBankRecordPageWlClick.enCurPageType CurPageType = UIBankRecordPageWlClick.enCurPageType.Lobby;

    /// <summary>
    /// Date from the last win-lose reply, sent back unchanged on paging so every page belongs to
    /// the same query.
    /// </summary>
    private string queryDate = string.Empty;

    [SerializeField]
    private Text mTransforTitleText;

    void Start()
    {
    }

    /// <summary>
    /// Drops the serialized references when the object is destroyed; the arrays and paging widgets
    /// are left as they are.
    /// </summary>
    private void OnDestroy()
    {
        mBackButton = null;
        mWlButton = null;
        mTransItemContent = null;
        mTransItemTemplate = null;
        mBottleTotal = null;
        mBottleTotalWl = null;
        mWlItemContent = null;
        mWlItemTemplate = null;
        mWinLoseWindow = null;
        m_WinLoseWindowSync = null;
        mWinloseCloseBtn = null;
    }

    void OnEnable()
    {
        //transfor for
        string tranforTo = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_TRANSACTION_TRANSACTION_FOR);
        // The localized title carries a "{NAME}" placeholder, which is replaced with the logged-in
        // account's name.
        tranforTo = tranforTo.Replace("{NAME}", LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name);
        mTransforTitleText.text = tranforTo;

        // 订阅事件
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_TRANS_MSG,
            HandleQueryTransEvent);
        // Both event ids go to the same handler, which tells the reply types apart by which
        // payload field is non-null rather than by event id.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_TRANS_MSG_Game7,
            HandleQueryTransEvent);

        //邦邦机环境
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID &&
            Application.platform != RuntimePlatform.WindowsPlayer)
        {
            // The old and glx sets are always shown opposite to each other. The old set is visible
            // only when the app identifier matches NORMAL_APP_LIVE_ID and the player is not
            // Windows; otherwise the glx set is visible. Null array entries are skipped.
            bool useBBJButtonStyle = true;

            for (int i = 0; i < oldApkThings.Length; i++)
            {
                if (oldApkThings[i] != null)
                {
                    oldApkThings[i].gameObject.SetActive(useBBJButtonStyle);
                }
            }
            
            for (int i = 0; i < glxApkThings.Length; i++)
            {
                if (glxApkThings[i] != null)
                {
                    glxApkThings[i].gameObject.SetActive(!useBBJButtonStyle);
                }
            }
        }
        else
        {
            bool useBBJButtonStyle = false;

            for (int i = 0; i < oldApkThings.Length; i++)
            {
                if (oldApkThings[i] != null)
                {
                    oldApkThings[i].gameObject.SetActive(useBBJButtonStyle);
                }
            }

            for (int i = 0; i < glxApkThings.Length; i++)
            {
                if (glxApkThings[i] != null)
                {
                    glxApkThings[i].gameObject.SetActive(!useBBJButtonStyle);
                }
            }
        }

        //评审版本 换成icon
        if (LMMonoSingleton<LoginManager>.GetInstance().IsSkin11Copy)
        {
            // Runs after the identifier check above and overrides it, so IsSkin11Copy always ends
            // with the glx set visible and the old set hidden, whatever the platform.
            bool useBBJButtonStyle = false;
            
            for (int i = 0; i < oldApkThings.Length; i++)
            {
                if (oldApkThings[i] != null)
                {
                    oldApkThings[i].gameObject.SetActive(useBBJButtonStyle);
                }
            }

            for (int i = 0; i < glxApkThings.Length; i++)
            {
                if (glxApkThings[i] != null)
                {
                    glxApkThings[i].gameObject.SetActive(!useBBJButtonStyle);
                }
            }
        }

        // Listeners are added on every enable and removed in OnDisable, so toggling the page on
        // and off does not stack duplicate handlers.
        mBackButton.onClick.AddListener(HandleCloseEvent);
        mWinloseCloseBtn.onClick.AddListener(CloseWinloseWindow);
        nextBtn.onClick.AddListener(NextPageClick);
        preBtn.onClick.AddListener(PrePageClick);
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(HandleCloseEvent);
        mWinloseCloseBtn.onClick.RemoveListener(CloseWinloseWindow);
        nextBtn.onClick.RemoveListener(NextPageClick);
        preBtn.onClick.RemoveListener(PrePageClick);
        // GetInstanceWithoutCreate is checked first so that disabling during teardown does not
        // create the notifier just to unsubscribe from it.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            // 取消订阅事件
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_TRANS_MSG,
                HandleQueryTransEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_TRANS_MSG_Game7,
                HandleQueryTransEvent);
        }
    }

    /// <summary>
    /// Stores the page type, then sends the matching query with the constant 67 or 88. Any other
    /// type sends nothing. The totals are zeroed right away and refilled only when a reply arrives
    /// through HandleQueryTransEvent.
    /// </summary>
    internal void OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType pageType = UIBankRecordPageWlClick.enCurPageType.Lobby)
    {
        CurPageType = pageType;
        switch (pageType)
        {
            case UIBankRecordPageWlClick.enCurPageType.Lobby:
                LMMonoSingleton<LobbyManager>.GetInstance().SendQueryTrans(67);
                break;
            case UIBankRecordPageWlClick.enCurPageType.NumberGame:
                LMMonoSingleton<LobbyManager>.GetInstance().SendQueryTransNumberGame(88);
                break;
            default:
                break;
        }

        SetBottleTotal(0, 0, 0);
    }

    // 关闭界面
    void HandleCloseEvent()
    {
        Debug.Log("关闭银行记录");
        //关闭界面
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
 
        // Both the horizontal and vertical variants of the record page are popped, so whichever
        // one is open gets closed.
        UGUITools.Pop(UGUITools.S_BANKRECORDPAGE);

        // 界面
        UGUITools.Pop(UGUITools.S_BANKRECORDPAGEFORVERTICAL);        
    }

    /// <summary>
    /// 查询银行记录返回
    /// </summary>
    private void HandleQueryTransEvent(int iEventID, object args)
    {
        // The wait page is popped before the payload is inspected, so it closes even when neither
        // payload field is set.
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        // A direct cast: any args that are not EventArgs_QueryTrans throw InvalidCastException
        // here.
        var tArgs = (EventArgs_QueryTrans) args;

        print("handQueryTransEvent" + (tArgs.mQueryTrans != null) + ":" + (tArgs.mTransWinlos != null));
        // If both fields are set, only the transaction list is rebuilt and the win-lose payload is
        // ignored.
        if (tArgs.mQueryTrans != null)
        {
            ProcessQueryBank(tArgs.mQueryTrans);
        }
        else if (tArgs.mTransWinlos != null)
        {
            ProcessQueryBank(tArgs.mTransWinlos);
        }
    }

    /// <summary>
    /// Replaces the transaction list. Old rows and totals are cleared, then one row is cloned per
    /// info entry, its text columns are filled, and the deposit, withdraw and win-lose sums are
    /// shown at the bottom.
    /// </summary>
    private void ProcessQueryBank(SC_CMD_QUERY_TRANS_ALL queryTrans)
    {
        ClearAllTrans();

        GameObject cell = null;
        long totalWl = 0;
        long totalWd = 0;
        long totalDp = 0;

        for (int i = 0; i < queryTrans.body.info.Length; i++)
        {
            cell = Instantiate(mTransItemTemplate) as GameObject;
            cell.SetActive(true);
            // SetParent with one argument keeps the world position, so the following lines reset
            // the local scale, position and rotation so that the row lays out inside the content.
            cell.transform.SetParent(mTransItemContent.transform);
            cell.transform.localScale = new Vector3(1, 1, 1);
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localRotation = Quaternion.Euler(Vector3.zero);

            // 存款
            cell.transform.Find("deposit").GetComponent<Text>().text = queryTrans.body.info[i].dep;
            // 取款
            cell.transform.Find("withdraw").GetComponent<Text>().text = queryTrans.body.info[i].wd;
            // 时间
            var time = cell.transform.Find("time");

            time.GetComponent<Text>().text = queryTrans.body.info[i].transdate;
            time.GetComponent<UIBankRecordPageWlClick>().SetCurIsNumberGame(CurPageType);
            // Resizes the time column's underline to the width its new text needs.
            UpdateUnderline(time.GetComponent<Text>(), time.GetChild(0).GetComponent<Image>());
            // 输赢
            var win = cell.transform.Find("winlose");
            win.GetComponent<Text>().text = queryTrans.body.info[i].wl;
            win.GetComponent<UIBankRecordPageWlClick>().SetCurIsNumberGame(CurPageType);
            // Each value is parsed with the invariant culture, so "." is the decimal point, and
            // then truncated toward zero before it is summed. Values "0.6" and "0.6" give 0, not
            // 1, and "-12.5" adds -12. Text that is not numeric throws and ends the loop, leaving
            // the rows built so far and the previous totals.
            totalDp += (long) double.Parse(queryTrans.body.info[i].dep, CultureInfo.InvariantCulture);
            totalWd += (long) double.Parse(queryTrans.body.info[i].wd, CultureInfo.InvariantCulture);
            totalWl += (long) double.Parse(queryTrans.body.info[i].wl, CultureInfo.InvariantCulture);
        }

        SetBottleTotal(totalDp, totalWd, totalWl);
    }

    /// <summary>
    /// Only the underline's width changes, set to the text's preferredWidth; its height is kept
    /// from the existing sizeDelta.
    /// </summary>
    private void UpdateUnderline(Text targetText, Image underLine)
    {
        Vector2 vv = (underLine.transform as RectTransform).sizeDelta;
        vv.x = targetText.preferredWidth;
        (underLine.transform as RectTransform).sizeDelta = vv;
    }

    /// <summary>
    /// 清除银行记录里面的所有交易列表
    /// </summary>
    private void ClearAllTrans()
    {
        // Walks the children backwards and destroys each one. Destroy is deferred to the end of
        // the frame, so the children stay in the hierarchy while the loop runs.
        for (int i = mTransItemContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mTransItemContent.transform.GetChild(i).gameObject);
        }

        // Zeroing here means an empty reply still shows 0 totals instead of the previous query's
        // sums.
        SetBottleTotal(0, 0, 0);
    }

    /// <summary>
    ///  设置银行记录底部的总计
    /// </summary>
    private void SetBottleTotal(long totalDp, long totalWd, long totalWl)
    {
        // The total objects are found by child name; if a child named "deposit", "withdraw" or
        // "winlose" is missing, Find returns null and the GetComponent call throws.
        mBottleTotal.transform.Find("deposit").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalDp);
        mBottleTotal.transform.Find("withdraw").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalWd);
        mBottleTotal.transform.Find("winlose").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalWl);
    }

    /// <summary>
    /// Opens the win-lose window and rebuilds its rows. It stores the page and date for paging,
    /// fills each row's columns, builds the card column according to the row's refStr prefix, and
    /// then sets the paging buttons and page label.
    /// </summary>
    private void ProcessQueryBank(SC_CMD_QUERY_TRANS_WINLOSE queryTrans)
    {
        Debug.LogError("ProcessQueryBank:"+queryTrans.body.info);
        mWinLoseWindow.SetActive(true);
        ClearAllWinlose();

        GameObject cell = null;
        nowPage = queryTrans.body.hal;
        queryDate = queryTrans.body.queryDate;
        string cardInfo = string.Empty;
        string cardInfo1 = string.Empty;
        string[] cardStr = null;
        string[] cardInfoPlayer = null;
        string[] pkCards = null;
        for (int i = 0; i < queryTrans.body.info.Length; i++)
        {
            cell = Instantiate(mWlItemTemplate) as GameObject;
            cell.SetActive(true);
            cell.transform.SetParent(mWlItemContent.transform);
            cell.transform.localScale = new Vector3(1, 1, 1);
            cell.transform.localPosition = Vector3.zero;

            // 时间
            cell.transform.Find("time").GetComponent<Text>().text = queryTrans.body.info[i].time;
            // periode
            cell.transform.Find("periode").GetComponent<Text>().text = queryTrans.body.info[i].periode;
            // 桌子
            cell.transform.Find("table").GetComponent<Text>().text = queryTrans.body.info[i].table;

            // 座位
            cell.transform.Find("sit").GetComponent<Text>().text = queryTrans.body.info[i].chair;

            // 分类
            cell.transform.Find("category").GetComponent<Text>().text = queryTrans.body.info[i].category;

            // 交易前
            cell.transform.Find("before").GetComponent<Text>().text = queryTrans.body.info[i].before;

            // 变动
            cell.transform.Find("change").GetComponent<Text>().text = queryTrans.body.info[i].change;

            // 交易后
            cell.transform.Find("after").GetComponent<Text>().text = queryTrans.body.info[i].after;

            // 附言
            cell.transform.Find("ref").GetComponent<Text>().text = queryTrans.body.info[i].refStr;
            // Clears the card column and both accumulators for each row. cardInfo holds only the
            // community cards of the PK format, cardInfo1 holds everything else, and they are
            // joined when the row's card column is written.
            cell.transform.Find("card").GetComponent<Text>().text = string.Empty;
            cardInfo = string.Empty;
            cardInfo1 = string.Empty;
            
            // The refStr prefix picks the card formatter only when a card string is present. The
            // click-for-details branches below run only when the card string is null or empty.
            if (queryTrans.body.info[i].card != null && queryTrans.body.info[i].card != string.Empty)
            {
                if (queryTrans.body.info[i].refStr.StartsWith("QQ"))
                {
                    cardInfo1 = WriteInfoForQQ(queryTrans.body.info[i].card);
                }
                else if (queryTrans.body.info[i].refStr.StartsWith("MM"))
                {
                    cardInfo1 = WriteInfoForSevenPoker(queryTrans.body.info[i].card);
                }
                else if( queryTrans.body.info[i].refStr.StartsWith("PK"))
                {
                    // PK format: after the brackets are stripped, entries are separated by commas
                    // as "seat:cards", and the cards are separated by dashes. For each card, the
                    // last letter picks a CARD_TYPE_SHOW entry (D→0, H→1, C→2, S→3) and Remove(1)
                    // keeps only the first character as the rank. Cards whose last letter is none
                    // of these four are dropped.
                    string a= queryTrans.body.info[i].card.Replace("[", string.Empty);
                    a = a.Replace("]", string.Empty);
                    cardStr = a.Split(new char[] { ',' });
                    for (int cardIndex = 0; cardIndex < cardStr.Length; cardIndex++)
                    {
                        cardInfoPlayer= cardStr[cardIndex].Split(new char[] { ':' });
                        // Entries without a ':' are skipped. Seat "0" gives the community cards,
                        // the seat equal to this row's chair gives the hold cards, and every other
                        // seat is ignored.
                        if (cardInfoPlayer.Length > 1)
                        {
                            if (cardInfoPlayer[0] == "0")
                            {
                                //公共牌
                                pkCards = cardInfoPlayer[1].Split(new char[] { '-' });
                                cardInfo = "Community Cards: [";
                                for (int pkIndex = 0; pkIndex < pkCards.Length; pkIndex++)
                                {
                                    if (pkCards[pkIndex].EndsWith("H"))
                                    {
                                        cardInfo += UIGame4ChatPage.CARD_TYPE_SHOW[1]+ pkCards[pkIndex].Remove(1)             
                                        + ",";
                                    }
                                    else if (pkCards[pkIndex].EndsWith("C"))
                                    {
                                        cardInfo += UIGame4ChatPage.CARD_TYPE_SHOW[2]+ pkCards[pkIndex].Remove(1)
                                        + ",";
                                    }
                                    else if (pkCards[pkIndex].EndsWith("D"))
                                    {
                                        cardInfo += UIGame4ChatPage.CARD_TYPE_SHOW[0] + pkCards[pkIndex].Remove(1)
                                        + ",";
                                    }
                                    else if (pkCards[pkIndex].EndsWith("S"))
                                    {
                                        cardInfo += UIGame4ChatPage.CARD_TYPE_SHOW[3]+ pkCards[pkIndex].Remove(1)
                                        + ",";
                                    }
                                }
                                // Every "0" in the built string becomes "10", including any "0"
                                // inside the suit symbols. A card "0S" is reduced to rank "0" and
                                // then shown as "10".
                                cardInfo = cardInfo.Replace("0", "10");
                                // A trailing comma exists only if at least one card matched;
                                // otherwise the string still ends with "[" and is only closed.
                                if (cardInfo.EndsWith(","))
                                {
                                    cardInfo = cardInfo.Remove(cardInfo.Length-1);
                                }
                                cardInfo += "]   ";
                            }
                            else if (cardInfoPlayer[0] == queryTrans.body.info[i].chair)
                            {
                                //手牌
                                pkCards = cardInfoPlayer[1].Split(new char[] { '-' });
                                cardInfo1 = "Hold Cards: [";
                                for (int pkIndex = 0; pkIndex < pkCards.Length; pkIndex++)
                                {
                                    if (pkCards[pkIndex].EndsWith("H"))
                                    {
                                        cardInfo1 += UIGame4ChatPage.CARD_TYPE_SHOW[1] + pkCards[pkIndex].Remove(1)             
                                        + ",";
                                    }
                                    else if (pkCards[pkIndex].EndsWith("C"))
                                    {
                                        cardInfo1 += UIGame4ChatPage.CARD_TYPE_SHOW[2] + pkCards[pkIndex].Remove(1)
                                        + ",";
                                    }
                                    else if (pkCards[pkIndex].EndsWith("D"))
                                    {
                                        cardInfo1 += UIGame4ChatPage.CARD_TYPE_SHOW[0] + pkCards[pkIndex].Remove(1)
                                        + ",";
                                    }
                                    else if (pkCards[pkIndex].EndsWith("S"))
                                    {
                                        cardInfo1 += UIGame4ChatPage.CARD_TYPE_SHOW[3]+ pkCards[pkIndex].Remove(1)
                                        + ",";
                                    }
                                }
                                // Same "0"→"10" rewrite and trailing-comma trim as for the
                                // community cards, applied to the row's own seat.
                                cardInfo1 = cardInfo1.Replace("0", "10");
                                if (cardInfo1.EndsWith(","))
                                {
                                    cardInfo1 = cardInfo1.Remove(cardInfo1.Length - 1);
                                }
                                cardInfo1 += "] ";
                            }
                        }
                    }
                }
                else
                {
                    // Any other prefix shows the card string exactly as received.
                    cardInfo1 = queryTrans.body.info[i].card;
                }
            }

            else if (queryTrans.body.info[i].refStr.StartsWith("SA"))
            {
                // Shows the localized click-for-details text and wires the row to open a record
                // page. The table and periode are copied into locals first because the loop
                // variable i is shared by all iterations, so a lambda reading info[i] would see
                // the final value.
                cardInfo1 = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_CLICK_FOR_DETAILS);
                
                var roomId = queryTrans.body.info[i].table;
                var periodeStr = queryTrans.body.info[i].periode;
                // Prefix "SA" maps to game id "17"; the following branches map SB→"18", SC→"19",
                // SD→"20", HR→"30", SE→"21" and SH→"25".
                cell.GetComponent<Button>().onClick.AddListener(() => HandleWinloseItemClick("17", roomId, periodeStr));
            }
            else if (queryTrans.body.info[i].refStr.StartsWith("SB"))
            {
                cardInfo1 = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_CLICK_FOR_DETAILS);
                
                var roomId = queryTrans.body.info[i].table;
                var periodeStr = queryTrans.body.info[i].periode;
                cell.GetComponent<Button>().onClick.AddListener(() => HandleWinloseItemClick("18", roomId, periodeStr));
            }
            else if (queryTrans.body.info[i].refStr.StartsWith("SC"))
            {
                cardInfo1 = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_CLICK_FOR_DETAILS);
                
                var roomId = queryTrans.body.info[i].table;
                var periodeStr = queryTrans.body.info[i].periode;
                cell.GetComponent<Button>().onClick.AddListener(() => HandleWinloseItemClick("19", roomId, periodeStr));
            }
            
            else if (queryTrans.body.info[i].refStr.StartsWith("SD"))
            {
                cardInfo1 = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_CLICK_FOR_DETAILS);
                
                var roomId = queryTrans.body.info[i].table;
                var periodeStr = queryTrans.body.info[i].periode;
                cell.GetComponent<Button>().onClick.AddListener(() => HandleWinloseItemClick("20", roomId, periodeStr));
            }
            else if (queryTrans.body.info[i].refStr.StartsWith("HR"))
            {
                cardInfo1 = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_CLICK_FOR_DETAILS);
                
                var roomId = queryTrans.body.info[i].table;
                var periodeStr = queryTrans.body.info[i].periode;
                cell.GetComponent<Button>().onClick.AddListener(() => HandleWinloseItemClick("30", roomId, periodeStr));
            }
            else if (queryTrans.body.info[i].refStr.StartsWith("GL"))
            {
                cardInfo1 = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_CLICK_FOR_DETAILS);
                
                var roomId = queryTrans.body.info[i].table;
                var periodeStr = queryTrans.body.info[i].periode;
                var ref1 = queryTrans.body.info[i].refStr;
                // Unlike the other branches, GL passes the row's refStr instead of the periode as
                // the third argument; HandleWinloseItemClick uses it as the query's refStr for
                // game id "40".
                cell.GetComponent<Button>().onClick.AddListener(() => HandleWinloseItemClick("40", roomId, ref1));
            }
            else if (queryTrans.body.info[i].refStr.StartsWith("SE"))
            {
                cardInfo1 = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_CLICK_FOR_DETAILS);
                
                var roomId = queryTrans.body.info[i].table;
                var periodeStr = queryTrans.body.info[i].periode;
                cell.GetComponent<Button>().onClick.AddListener(() => HandleWinloseItemClick("21", roomId, periodeStr));
            }
            else if (queryTrans.body.info[i].refStr.StartsWith("SH"))
            {
                cardInfo1 = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_CLICK_FOR_DETAILS);
                
                var roomId = queryTrans.body.info[i].table;
                var periodeStr = queryTrans.body.info[i].periode;
                var ref1 = queryTrans.body.info[i].refStr;
                cell.GetComponent<Button>().onClick.AddListener(() => HandleWinloseItemClick("25", roomId, periodeStr));
            }
            // The community part comes first, followed by the hold cards or the other formatter's
            // text.
            cell.transform.Find("card").GetComponent<Text>().text = cardInfo+cardInfo1;
        }

        // The previous button is hidden on page 1 and shown for any other page value.
        if (queryTrans.body.hal == 1)
        {
            preBtn.gameObject.SetActive(false);
        }
        else
        {
            preBtn.gameObject.SetActive(true);
        }

        // Pages hold 10 records: totalrec 25 gives ceil(2.5) = 3 pages, 30 gives 3, and 0 gives 0.
        int totalPage = (int) Mathf.Ceil(queryTrans.body.totalrec / 10f);
        // On or past the last page, next is hidden. With totalrec 0, totalPage is 0, so hal 1 also
        // hides it.
        if (queryTrans.body.hal >= totalPage)
        {
            nextBtn.gameObject.SetActive(false);
        }
        else
        {
            nextBtn.gameObject.SetActive(true);
        }
        // An empty page hides both buttons, overriding the choices made above.
        if(queryTrans.body.info.Length == 0)
        {
            nextBtn.gameObject.SetActive(false);
            preBtn.gameObject.SetActive(false);
        }
        // The label is the localized prefix followed by "page/total", for example "2/3" with hal 2
        // and totalrec 25.
        pageShowText.text =
            LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_TRANSACTION_INPAGE_PAGE_TEXT_PRE) + nowPage + "/" +
            totalPage;
    }

    /// <summary>
    /// Requests the following page with the stored date, using the same constant and query as the
    /// current page type. The range is kept only by the button being hidden on the last page.
    /// </summary>
    private void NextPageClick()
    {
        if (CurPageType == UIBankRecordPageWlClick.enCurPageType.Lobby)
        {
            LMMonoSingleton<LobbyManager>.GetInstance()
                .SendQueryTransWl(67, queryDate, nowPage+1);
        }
        else if (CurPageType == UIBankRecordPageWlClick.enCurPageType.NumberGame)
        {
            LMMonoSingleton<LobbyManager>.GetInstance()
                .SendQueryTransWlNumbergame(88, queryDate, nowPage+1);
        }
    }

    /// <summary>
    /// Mirror of NextPageClick; the button is hidden on page 1, so page 0 is not requested through
    /// the UI.
    /// </summary>
    private void PrePageClick()
    {
        if (CurPageType == UIBankRecordPageWlClick.enCurPageType.Lobby)
        {
            LMMonoSingleton<LobbyManager>.GetInstance()
                .SendQueryTransWl(67, queryDate, nowPage - 1);
        }
        else if (CurPageType == UIBankRecordPageWlClick.enCurPageType.NumberGame)
        {
            LMMonoSingleton<LobbyManager>.GetInstance()
                .SendQueryTransWlNumbergame(88, queryDate, nowPage - 1);
        }
    }

    /// <summary>
    ///  设置银行记录底部的总计
    /// </summary>
    private void SetBottleTotalWl(int total)
    {
        mBottleTotal.transform.Find("all").GetComponent<Text>().text = total.ToString();
    }

    /// <summary>
    /// 清除银行记录里面的所有交易列表
    /// </summary>
    private void ClearAllWinlose()
    {
        // Clears only the win-lose rows; unlike ClearAllTrans, it leaves the bottom totals alone.
        for (int i = mWlItemContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mWlItemContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    ///  按下了关闭按钮
    /// </summary>
    private void CloseWinloseWindow()
    {
        //关闭界面
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        // The sync window is optional and is hidden only if it is assigned.
        mWinLoseWindow.SetActive(false);
        if (m_WinLoseWindowSync != null)
        {
            m_WinLoseWindowSync.SetActive(false);
        }
    }
    /// <summary>
    /// Reshapes the card string through an ordered series of replacements. For example,
    /// "1:[a-b;c],2:[d]" goes through "1:[ab,c]]\t2:[d]", then "1:ab,c; ; \t2:d; ", then "1:[ab,c]
    /// \t2:[d; ", and ends as "1:[ab,c] \t2:[d]". The ";"→"," step must run before "]"→"; " so that
    /// input separators are not confused with generated ones. The two Remove calls strip the "; "
    /// produced by the final "]".
    /// </summary>
    private string WriteInfoForQQ(string cardStr)
    {
        cardStr = cardStr.Replace(",", "]\t");
        cardStr = cardStr.Replace("-", string.Empty);
        cardStr = cardStr.Replace(";", ",");
        cardStr = cardStr.Replace("[", string.Empty);
        cardStr = cardStr.Replace("]", "; ");
        cardStr = cardStr.Replace(":", ":[");
        cardStr = cardStr.Replace("; ;", "]");
        cardStr = cardStr.Remove(cardStr.Length - 1);
        cardStr = cardStr.Remove(cardStr.Length - 1);
        cardStr += "]";
        return cardStr;
    }

    /// <summary>
    /// If the second character is ':', a one-character prefix such as "3:" is dropped. Dashes are
    /// removed and the string is split on both brackets. Split keeps empty entries, so "[A][B]"
    /// becomes "", "A", "", "B", "" before it reaches GetPokerString. A one-character string throws
    /// on the index.
    /// </summary>
    private string WriteInfoForSevenPoker(string cardStr)
    {
        if (cardStr[1].CompareTo(':') == 0)
        {
            cardStr = cardStr.Remove(0, 2);
        }
        cardStr = cardStr.Replace("-", string.Empty);

        string[] typeNumArray = cardStr.Split(new char[] { '[', ']' });
        return UIGame6Config.GetPokerString(typeNumArray);
    }

    /// <summary>
    /// 每一个条目点击 进入游戏记录页面
    /// </summary>
    /// <param name="gameId"></param>
    /// <param name="roomIdStr"></param>
    /// <param name="periodeStr"></param>
    void HandleWinloseItemClick(string gameId, string roomIdStr, string periodeStr)
    {
        // 检查游戏的有效性
        if (!LMMonoSingleton<GameManager>.GetInstance().CheckForGameHave(gameId))
        {
            // Ids that GameManager does not report as available end the click with no page opened.
            return;
        }

        if (gameId == "17")
        {
            // With the new UI flag set, the new record page opens and the early return skips the
            // old page below.
            if (GameConfig.IsNewDragon5UI)
            {
                var gameObjueNew = UGUITools.Push(GameConfig.enGameName.FiveDragonNew,
                    UGUITools.EnSlotMachinePage.RecordPage);
                
                if (gameObjueNew != null)
                {
                    var page = gameObjueNew.GetComponent<Game17New.UIGame17NewRecordPage>();
                    
                    if (page != null)
                    {
                        page.OpenPage(roomIdStr, periodeStr);
                    }
                }

                return;
            }

             // Old page for id "17"; if the push or the component lookup returns null, the click
             // does nothing.
             var newGameObj = UGUITools.Push(UGUITools.S_GAME17_GAMERECORDPAGE,
                    GameConfig.GAME_NAME_SLOTMACHINE);
                
                if (newGameObj != null)
                {
                    var page = newGameObj.GetComponent<Game17.UIGame17RecordPage>();
                    
                    if (page != null)
                    {
                        page.OpenPage(roomIdStr, periodeStr);
                    }
                }
        }
        else if (gameId == "18")
        {
            // The remaining ids follow one pattern: push the game's record page, fetch its record
            // component and call OpenPage with the table and periode. A null at either step is
            // skipped silently.
            var gameObj = UGUITools.Push(UGUITools.S_GAME18_GAMERECORDPAGE,
                GameConfig.enGameName.CashCove.ToString());
            if (gameObj != null)
            {
                var page = gameObj.GetComponent<Game18.UIGame18RecordPage>();
                if (page != null)
                {
                    page.OpenPage(roomIdStr, periodeStr);
                }
            }
        }
        else if (gameId == "19")
        {
            var gameObj = UGUITools.Push(UGUITools.S_GAME19_GAMERECORDPAGE,
                GameConfig.enGameName.SuperDragon.ToString());
            if (gameObj != null)
            {
                var page = gameObj.GetComponent<Game19.UIGame19RecordPage>();
                if (page != null)
                {
                    page.OpenPage(roomIdStr, periodeStr);
                }
            }
        }
        else if (gameId == "20")
        {
            var gameObj = UGUITools.Push(UGUITools.S_GAME20_GAMERECORDPAGE,
                GameConfig.enGameName.SuperDragonDeluxe.ToString());
            if (gameObj != null)
            {
                var page = gameObj.GetComponent<Game20.UIGame20RecordPage>();
                if (page != null)
                {
                    page.OpenPage(roomIdStr, periodeStr);
                }
            }
        }
        else if (gameId == "21")
        {
            var gameObj = UGUITools.Push(UGUITools.S_GAME21_GAMERECORDPAGE,
                GameConfig.enGameName.BirdsParty.ToString());
            if (gameObj != null)
            {
                var page = gameObj.GetComponent<Game21.UIGame21RecordPage>();
                if (page != null)
                {
                    page.OpenPage(roomIdStr, periodeStr);
                }
            }
        }
        else if (gameId == "25")
        {
            var gameObj = UGUITools.Push(UGUITools.S_GAME25_GAMERECORDPAGE,
                GameConfig.GAME_NAME_NOSTRUMGEMS);
            if (gameObj != null)
            {
                var page = gameObj.GetComponent<UIGame25RecordPage>();
                if (page != null)
                {
                    page.OpenPage(roomIdStr, periodeStr);
                }
            }
        }
        else if (gameId == "30")
        {
            var gameObj = UGUITools.Push(UGUITools.S_GAME30_GAMERECORDPAGE, GameConfig.GAME_NAME_FiveJoker);
            if (gameObj != null)
            {
                var page = gameObj.GetComponent<UIGame30RecordPage>();
                if (page != null)
                {
                    page.OpenPage(roomIdStr, periodeStr);
                }
            }
        }
        else if (gameId == "40")
        {
            // Id "40" opens no record page. It pushes the network page and sends a detail query
            // whose refStr is the third argument, which the GL rows fill with their own refStr.
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            CS_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL query = new CS_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL
            {
                cmd = (int) ClientProto.command.CMD_QUERY_TRANSATION_DETAIL_LOTTERY,
                refStr = periodeStr
            };
            // JsonUtility serializes the query's fields into the JSON string that NetworkManager
            // sends.
            string mJson = JsonUtility.ToJson(query);

            NetworkManager.Send(mJson, false);
        }
    }
}
