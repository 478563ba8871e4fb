/*
 * Runs a bank screen with tab buttons, a withdraw page and a history page, all filled from server
 * replies that arrive through the global event notifier. Start sends an initial query of type 2,
 * and each tab tap sends a query of 1 plus the tab's numeric name. OpenBankPage must run first so
 * the two reply handlers are subscribed. Each query reply is routed by which of its payloads is
 * set: withdraw data caches the balance and shows the withdraw page, while history data rebuilds
 * the row list from a template. A withdraw submit is throttled through a PlayerPrefs timestamp,
 * checked against the cached balance and then sent; a successful reply queries again through tab
 * 1.
 */
using ClientProto;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBankGartaroPage : MonoBehaviour
{
    [SerializeField]
    protected Button mBackButton;

    [SerializeField]
    protected Button[] mBankTapArray;

    [SerializeField]
    protected GameObject mWithdrawPage;

    [SerializeField]
    protected GameObject mHistoryPage;

    [SerializeField]
    protected UITakeCoinInputNumPage mInputNumPage;

    [SerializeField]
    protected Button mWithdrawSubmit;

    [SerializeField]
    protected Text mWithdrawBalance;

    [SerializeField]
    protected InputField mWithdrawPassword;

    [SerializeField]
    protected Text mWithdrawAmount;

    /// <summary>
    /// Last withdraw query reply, stored by ProcessQueryWithdraw; HandleWithdrawSubmitEvent reads
    /// its balance, so a withdraw reply must have arrived before a submit is validated.
    /// </summary>
    protected SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache;

    [SerializeField]
    protected GameObject mHistoryItemTemplate;

    [SerializeField]
    protected GameObject mHistoryItemContent;

    [SerializeField]
    protected Button mHistoryRefreshBtn;

    /// <summary>
    /// isLobby and tbcode go out with every bank query; OpenBankPage overwrites both.
    /// </summary>
    protected bool isLobby = true;
    protected string tbcode = string.Empty;

    protected string mDepositValueCache = string.Empty;

    protected string mWithdrawValueCache = string.Empty;

    /// <summary>
    /// Minimum number of seconds that must pass between two accepted withdraw submits, checked by
    /// ClickOutTime.
    /// </summary>
    protected long m_LIntervalsTime = 60;

    /// <summary>
    /// These listeners are added once for the object's lifetime, unlike the back and tab listeners,
    /// which OnEnable adds and OnDisable removes.
    /// </summary>
    protected virtual void Start()
    {
        mHistoryRefreshBtn.onClick.AddListener(OnHistoryRefreshClick);
        // The amount Text sits inside a Button, so tapping it opens the numeric keypad page
        // instead of a text field.
        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(HandWithdrawInputTouch);
        mWithdrawSubmit.onClick.AddListener(HandleWithdrawSubmitEvent);

        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(2, isLobby, tbcode);

        mInputNumPage.Init();
    }

    void Update()
    {
    }

    /// <summary>
    /// Unsubscribes the two handlers that OpenBankPage subscribed, passing new delegates built from
    /// the same instance methods.
    /// </summary>
    protected virtual void OnDestroy()
    {
        mBackButton = null;
        mBankTapArray = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, new EventNotify(HandleQueryBankEvent));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, new EventNotify(HandleDoingBankEvent));
    }

    /// <summary>
    /// Listeners are added on every enable and removed in OnDisable, so showing and hiding the page
    /// repeatedly does not stack duplicate handlers.
    /// </summary>
    protected virtual void OnEnable()
    {
        for (Transform tempParent = transform.parent; tempParent != null; tempParent = tempParent.parent)
        {
            Debug.LogError("parent:" + tempParent.name);
        }
         mBackButton.onClick.AddListener(HandleCloseEvent);
        Debug.LogError("addClick");
        for (int i = 0; i < mBankTapArray.Length; ++i)
        {
            // OnDisable must remove this same handler with -=, or each later enable adds one more
            // call per tap.
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += HandleBankTapEvent;
        }
    }

    protected virtual void OnDisable()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(HandleCloseEvent);
        for (int i = 0; i < mBankTapArray.Length; ++i)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick -= HandleBankTapEvent;
        }
    }

    /// <summary>
    /// The parameters shadow the fields of the same names, so this. is needed to store them for
    /// later queries.
    /// </summary>
    public virtual void OpenBankPage(bool isFromGameIn, bool isLobby = true, string tbcode = "")
    {
        Debug.LogError("OpenBankPage");
        this.isLobby = isLobby;
        this.tbcode = tbcode;
        if (isFromGameIn)
        {
            // When opened from inside a game, both tabs, their container's background image and
            // the withdraw submit button are hidden, while replies still fill the pages.
            mBankTapArray[0].gameObject.SetActive(false);
            mBankTapArray[1].gameObject.SetActive(false);
            mBankTapArray[0].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmit.gameObject.SetActive(false);
        }
        // Any earlier subscription is removed first, so repeated opens keep a single one.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, new EventNotify(HandleQueryBankEvent));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, new EventNotify(HandleDoingBankEvent));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, new EventNotify(HandleQueryBankEvent));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, new EventNotify(HandleDoingBankEvent));
    }

    /// <summary>
    /// Shows an OK message box with the localized notice title; pressing OK pops it through
    /// HandleMessageBoxEvent.
    /// </summary>
    private void OpenMessageBox(string strContent)
    {
        string titleText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE);

        GameObject pageObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (pageObj != null)
        {
            UIMessageBoxPage page = pageObj.GetComponent<UIMessageBoxPage>();
            if (page != null)
            {
                page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, titleText, strContent, new HandleMessageBoxDelegate(HandleMessageBoxEvent));
            }
        }
    }

    private void HandleMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// Returns false for null or whitespace-only text; for example "  " trims to "" and fails.
    /// </summary>
    private bool checkStringNotNull(string str)
    {
        if (str == null)
        {
            return false;
        }
        else
        {
            if (str.Trim().Length < 1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the date as yyyy-MM-dd only when DateTime.TryParse accepts the text and the text
    /// also contains a d/m/yyyy-shaped run; otherwise it returns null. The regex is not anchored,
    /// so it can match anywhere in the string, and the day/month order follows the current culture.
    /// </summary>
    public string checkDateIsRight(string str)
    {
        DateTime result;

        if (DateTime.TryParse(str, out result))
        {
            string parttern = @"(\d{1,2})/(\d{1,2})/(\d{4})";
            var regex = new Regex(parttern);
            if (regex.IsMatch(str))
            {
                return result.ToString("yyyy-MM-dd");
            }
            else
            {
                return null;
            }
        }
        return null;
    }

    /// <summary>
    /// Commas are stripped so that thousands-separated text such as "1,250,000" parses to 1250000.
    /// Text that cannot be parsed gives -1, and callers treat any negative result as invalid.
    /// </summary>
    private long checkIsLong(string str)
    {
        string temStr = str.Trim().Replace(",", string.Empty);
        long value = -1;
        if (long.TryParse(temStr, out value))
        {
            return value;
        }
        else
        {
            return -1;
        }
    }

    private bool checkStringLength(string str, int length)
    {
        if (str.Length == length)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only for one or more ASCII digits; "" and "12a" both fail.
    /// </summary>
    private bool checkStringMustNumber(string str)
    {
        string pattern = "^[0-9]+$";
        var regex = new Regex(pattern);
        return regex.IsMatch(str);
    }

    /// <summary>
    /// Pops the bank page first, then asks the lobby for a fresh balance so that other screens show
    /// the amount left after any withdraw.
    /// </summary>
    private void HandleCloseEvent()
    {
        Debug.Log("关闭银行");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_BANKPAGE_GARTARO);

        LMMonoSingleton<LobbyManager>.GetInstance().SendCheckBalance();
    }

    /// <summary>
    /// Each tab's GameObject name must be an integer, or int.Parse throws, and every sibling needs
    /// children named "Image" and "Text". All siblings are reset to hidden image and black text
    /// before the tapped tab is highlighted. Code also calls this method directly with a null
    /// eventData to re-query.
    /// </summary>
    private void HandleBankTapEvent(GameObject obj, PointerEventData eventData)
    {
        Debug.Log("银行切页");
        int index = int.Parse(obj.name);
        Transform parent = obj.transform.parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject imageObj = parent.GetChild(i).Find("Image").gameObject;
            if (imageObj != null)
            {
                imageObj.SetActive(false);
            }
            GameObject textObj = parent.GetChild(i).Find("Text").gameObject;
            if (textObj != null)
            {
                Text tabText = textObj.GetComponent<Text>();
                if (tabText != null)
                {
                    tabText.color = Color.black;
                }
            }
        }
        GameObject tappedImageObj = obj.transform.Find("Image").gameObject;
        if (tappedImageObj != null)
        {
            tappedImageObj.SetActive(true);
        }
        GameObject tappedTextObj = obj.transform.Find("Text").gameObject;
        if (tappedTextObj != null)
        {
            Text tappedText = tappedTextObj.GetComponent<Text>();
            if (tappedText != null)
            {
                tappedText.color = Color.white;
            }
        }
        // For example, a tab named "1" sends query 2, the same query that Start sends.
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(1 + index, isLobby, tbcode);
    }

    /// <summary>
    /// Closes the wait page, then handles only the first non-null payload in the order withdraw,
    /// history, general query. The bonus and deposit payloads are only logged.
    /// </summary>
    protected void HandleQueryBankEvent(int iEventID, object args)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        EventArgs_QueryBank queryBankArgs = (EventArgs_QueryBank)args;
        Debug.LogError("handQueryBankEvent" + (queryBankArgs.mBankBonus != null) + ":" + (queryBankArgs.mBankDesposit != null) + ":" + (queryBankArgs.mBankWithDraw != null) + ":" + (queryBankArgs.mBankHistory != null) + ":" + (queryBankArgs.mQueryBank != null));
        if (queryBankArgs.mBankWithDraw != null)
        {
            ProcessQueryWithdraw(queryBankArgs.mBankWithDraw);
        }
        else
        {
            if (queryBankArgs.mBankHistory != null)
            {
                ProcessQueryHistory(queryBankArgs.mBankHistory);
            }
            else
            {
                if (queryBankArgs.mQueryBank != null)
                {
                    ProcessQueryBank(queryBankArgs.mQueryBank);
                }
            }
        }
    }

    /// <summary>
    /// Only withdraw results produce feedback. On success it shows a localized OK box and
    /// re-selects tab 1 to reload. On failure it passes errmsg to GameManager.ShowReasonType and
    /// sets message empty, so no box opens.
    /// </summary>
    protected virtual void HandleDoingBankEvent(int iEventID, object args)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        EventArgs_DoingBank doingBankArgs = (EventArgs_DoingBank)args;
        string message = string.Empty;
        Debug.LogError("insertBack:" + doingBankArgs.mInsertBank + ":" + doingBankArgs.mBankDesposit + ":" + doingBankArgs.mBankWithDraw);
        if (doingBankArgs.mBankWithDraw != null)
        {
            if (doingBankArgs.mBankWithDraw.body.result)
            {
                message = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DOING_WITHDRAW_OK);
                HandleBankTapEvent(mBankTapArray[1].gameObject, null);
            }
            else
            {
                message = string.Empty;
                GameManager.ShowReasonType(doingBankArgs.mBankWithDraw.body.errmsg);
            }
        }
        if (!string.IsNullOrEmpty(message))
        {
            GameObject pageObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (pageObj != null)
            {
                UIMessageBoxPage page = pageObj.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), message, new HandleMessageBoxDelegate(HandleMessageBoxEvent));
                }
            }
        }
    }

    /// <summary>
    /// A failed general query pops the wait page and shows the server's reason.
    /// </summary>
    private void ProcessQueryBank(SC_CMD_QUERY_BANK queryBank)
    {
        if (!queryBank.body.result)
        {
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            GameManager.ShowReasonType(queryBank.body.errmsg);
        }
        else
        {
            if (queryBank.body.isShowInsertBank)
            {
            }
        }
    }
    

    #region Withdraw

    private void HandWithdrawInputTouch()
    {
        // The callback is assigned before the page opens, so the number chosen on the keypad lands
        // in the amount text.
        mInputNumPage.onInputOk = new UITakeCoinInputNumPage.InputOk_Delegate(HandWithdrawInputOk);
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }

    private void HandWithdrawInputOk(long num)
    {
        // The amount is shown with thousands separators; checkIsLong removes the commas again on
        // submit.
        mWithdrawAmount.text = MoneyConvert.GetThousandsSeparator(num);
    }

    /// <summary>
    /// The throttle runs first and records its timestamp as soon as it passes, so a submit that
    /// later fails validation still starts the wait. Checks then run in order: empty, not a number,
    /// above balance. The first failure is shown as a tips page for 1 second, and no request is
    /// sent.
    /// </summary>
    private void HandleWithdrawSubmitEvent()
    {

        if (!ClickOutTime("TIME_CLICL_WITHDRAW_GARTARO"))
        {
            return;
        }

        string errorString = null;
        if (!checkStringNotNull(mWithdrawAmount.text))
        {
            errorString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) +
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
        }
        if (errorString == null)
        {
            if (checkIsLong(mWithdrawAmount.text) < 0)
            {
                errorString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT)
                    + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_NUMBER);
            }
        }
        if (errorString == null)
        {
            var amount = checkIsLong(mWithdrawAmount.text);
            {
                // For example, with a cached balance of 500 an amount of 600 fails here, while 500
                // is sent.
                if (amount > mQueryWithdrawCache.body.balance)
                {
                    errorString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT)
                        + " > "
                        + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_BALANCE);
                }
                else
                {
                    
                    LMMonoSingleton<LobbyManager>.GetInstance().SendDoingWithdraw(amount);
                }
            }
        }
        if (errorString != null)
        {
            GameObject pageObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (pageObj != null)
            {
                UITipsPage page = pageObj.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.OpenTipsPage(errorString, 1f);
                }
            }
        }
    }

    /// <summary>
    /// Clears the fields, caches the reply for later balance checks, shows the balance and switches
    /// to the withdraw page.
    /// </summary>
    private void ProcessQueryWithdraw(SC_CMD_QUERY_BANK_WITHDRAW queryBank)
    {
       
        ClearAllWithdraw();
        mQueryWithdrawCache = queryBank;

        mWithdrawBalance.text = MoneyConvert.GetThousandsSeparator(queryBank.body.balance);
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
        mWithdrawPage.gameObject.SetActive(true);
        mHistoryPage.gameObject.SetActive(false);
    }

    private void ClearAllWithdraw()
    {
        mWithdrawBalance.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
    }

    #endregion


    #region History


    /// <summary>
    /// Refreshing re-queries exactly as tapping tab 1 does.
    /// </summary>
    private void OnHistoryRefreshClick()
    {
        HandleBankTapEvent(mBankTapArray[1].gameObject, null);
    }

    /// <summary>
    /// Rebuilds the list by destroying the old rows and instantiating one template copy per entry
    /// in trans. The template needs children named time, depositWithdraw, amount and status.
    /// Because Unity defers Destroy until the end of the frame, the old rows still count as
    /// children while the new ones are added.
    /// </summary>
    private void ProcessQueryHistory(SC_CMD_QUERY_BANK_STATUS queryBank)
    {
        ClearAllHistory();
        GameObject itemObject = null;
        for (int i = 0; i < queryBank.body.trans.Length; i++)
        {
            itemObject = Instantiate(mHistoryItemTemplate);
            itemObject.SetActive(true);
            // SetParent keeps the world position by default, so scale and local position are reset
            // afterwards to place the row correctly inside the content.
            itemObject.transform.SetParent(mHistoryItemContent.transform);
            itemObject.transform.localScale = new Vector3(1, 1, 1);
            itemObject.transform.localPosition = Vector3.zero;
            itemObject.transform.Find("time").GetComponent<Text>().text = queryBank.body.trans[i].time;
            itemObject.transform.Find("depositWithdraw").GetComponent<Text>().text =queryBank.body.trans[i].ket;
            itemObject.transform.Find("amount").GetComponent<Text>().text = queryBank.body.trans[i].nominal;
            itemObject.transform.Find("status").GetComponent<Text>().text = queryBank.body.trans[i].status;
        }
        mWithdrawPage.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(true);
    }

    private void ClearAllHistory()
    {
        // Walks backwards from the last child down to index 0.
        for (int i = mHistoryItemContent.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mHistoryItemContent.transform.GetChild(i).gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Reads the last accepted time as Unix seconds from PlayerPrefs under the given key; the
    /// default "0" lets the first call pass, and a stored value that is not a number makes
    /// long.Parse throw. For example, if the stored stamp is 45 seconds old, 45 &gt; 60 is false,
    /// so a wait box opens and false is returned. At 61 seconds the method stores the current time
    /// and returns true. Both epochs use DateTime.Now.Kind, so the arithmetic is done in local
    /// time.
    /// </summary>
    private bool ClickOutTime(string prefabName)
    {
        long UnixLastTime = long.Parse(PlayerPrefs.GetString(prefabName, "0"));
        DateTime NowTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTime.Now.Kind).AddSeconds(UnixLastTime);
        if (Convert.ToInt64((System.DateTime.Now - NowTime).TotalSeconds) > m_LIntervalsTime)
        {
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTime.Now.Kind);
            long UnixNowTime = Convert.ToInt64((System.DateTime.Now - dtStart).TotalSeconds);
            PlayerPrefs.SetString(prefabName, UnixNowTime.ToString());
            return true;
        }
        else
        {
            string message = "The interval between two clicks of the button is one minute.";
            GameObject msgObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (msgObj)
            {
                UIMessageBoxPage msgPage = msgObj.GetComponent<UIMessageBoxPage>();
                msgPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, "Please wait", message, (enBoxType type) => { UGUITools.Pop(UGUITools.S_MESSAGEBOX); });
            }
            return false;
        }
    }
}
