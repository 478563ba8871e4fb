/*
 * Drives a bank panel that has a horizontal set of widgets from the base page and a vertical set
 * in the V-suffixed fields, and keeps the two in step so each action updates both layouts. Start
 * wires the refresh, amount-entry and submit buttons and sends a first bank query. OpenBankPage
 * stores the lobby flag and code and subscribes to the query and doing-bank events. Replies reach
 * HandleQueryBankEvent, which routes them to the withdraw, history or generic handlers. A
 * withdrawal runs from the keypad through HandWithdrawInputOk to HandleWithdrawSubmitEvent, and
 * the balance check there relies on mQueryWithdrawCache, which a prior withdraw query fills.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
using ClientProto;
using UnityEngine.SceneManagement;

public class UIBankGartaroPageForVertical : UIBankGartaroPage
{
    #region Vertical_component
    [Header("Vertical")]
    [SerializeField]
    private Button mBackButtonV;
    [SerializeField]
    private Button[] mBankTapArrayV;
    [SerializeField]
    private GameObject mWithdrawPageV;
    [SerializeField]
    private GameObject mHistoryPageV;
    [SerializeField]
    private Button mWithdrawSubmitV;
    [SerializeField]
    private Text mWithdrawBalanceV;
    [SerializeField]
    private InputField mWithdrawPasswordV;
    [SerializeField]
    private Text mWithdrawAmountV;
    [SerializeField]
    private GameObject mHistoryItemTemplateV;
    [SerializeField]
    private GameObject mHistoryItemContentV;
    [SerializeField]
    private Button mHistoryRefreshBtnV;
    #endregion


    #region Unity_CallBacks

    /// <summary>
    /// These listeners are added once per component lifetime. The back and tab listeners are added
    /// again on every enable. The first query sends type 2, the same value HandleBankTapEvent sends
    /// for a tab named "1", and uses whatever isLobby and tbcode hold when Start runs.
    /// </summary>
    protected override void Start()
    {
        mHistoryRefreshBtn.onClick.AddListener(OnHistoryRefreshClick);
        mHistoryRefreshBtnV.onClick.AddListener(OnHistoryRefreshClick);

        // The Button sits on the amount label's parent, so tapping the label area opens the
        // numeric keypad instead of a text field.
        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(HandWithdrawInputTouch);
        mWithdrawAmountV.transform.parent.GetComponent<Button>().onClick.AddListener(HandWithdrawInputTouch);

        mWithdrawSubmit.onClick.AddListener(HandleWithdrawSubmitEvent);
        mWithdrawSubmitV.onClick.AddListener(HandleWithdrawSubmitEvent);

        LobbyManager.GetInstance().SendQueryBank(2, isLobby, tbcode);

        mInputNumPage.Init();
    }

    void Update()
    {
    }
    /// <summary>
    /// Removes the two event subscriptions made in OpenBankPage. The back and tab click handlers
    /// are removed in OnDisable instead.
    /// </summary>
    protected override void OnDestroy()
    {
        mBackButton = null;
        mBackButtonV = null;
        mBankTapArray = null;
        mBankTapArrayV = null;
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);
    }

    /// <summary>
    /// Logs the name of every ancestor, then attaches the close and tab handlers. OnDisable removes
    /// exactly these, so each enable and disable pair leaves one handler per button.
    /// </summary>
    protected override void OnEnable()
    {
        Transform temp = transform.parent;
        while (temp != null)
        {
            Debug.LogError("parent:" + temp.name);
            temp = temp.parent;
        }
        mBackButton.onClick.AddListener(HandleCloseEvent);
        mBackButtonV.onClick.AddListener(HandleCloseEvent);

        Debug.LogError("addClick");

        // Both arrays are indexed by the same i, so mBankTapArrayV must be at least as long as
        // mBankTapArray.
        for (int i = 0; i < mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += HandleBankTapEvent;

            EventTriggerListener.Get(mBankTapArrayV[i].gameObject).onClick += HandleBankTapEvent;
        }


    }
    protected override void OnDisable()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(HandleCloseEvent);
        mBackButtonV.onClick.RemoveListener(HandleCloseEvent);

        for (int i = 0; i < mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick -= HandleBankTapEvent;
            EventTriggerListener.Get(mBankTapArrayV[i].gameObject).onClick -= HandleBankTapEvent;
        }
    }
    /// <summary>
    /// When opened from inside a game, both tabs and the submit button are hidden in each layout,
    /// and the tab bar's background Image is switched off, leaving the page view-only.
    /// </summary>
    public override void OpenBankPage(bool isFromGameIn, bool isLobby = true, string tbcode = "")
    {
        this.isLobby = isLobby;
        this.tbcode = tbcode;
        if (isFromGameIn)
        {
            mBankTapArray[0].gameObject.SetActive(false);
            mBankTapArray[1].gameObject.SetActive(false);
            mBankTapArray[0].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmit.gameObject.SetActive(false);
        }
        // Subscribed here rather than in OnEnable, and released in OnDestroy; any earlier
        // subscription is removed first so repeated opens keep a single one.
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);

        if (isFromGameIn)
        {
            mBankTapArrayV[0].gameObject.SetActive(false);
            mBankTapArrayV[1].gameObject.SetActive(false);
            mBankTapArrayV[0].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmitV.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows an OK-only dialog under the localized notice title; its callback only pops the dialog
    /// again.
    /// </summary>
    void OpenMessageBox(string strContent)
    {
        string strNotice = LocManager.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE);
        GameObject dialog = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (dialog != null)
        {
            UIMessageBoxPage messageBox = dialog.GetComponent<UIMessageBoxPage>();
            if (messageBox != null)
            {
                messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, strNotice, strContent, HandleMessageBoxEvent);
            }
        }
    }
    void HandleMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    /// <summary>
    /// Returns false for null, empty or whitespace-only text.
    /// </summary>
    bool checkStringNotNull(string str)
    {
        if (str == null)
        {
            return false;
        }
        if (str.Trim().Length < 1)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// A date is accepted only if DateTime.TryParse accepts the text under the current culture and
    /// the text also contains a run like digits/digits/four digits. It is then returned as
    /// yyyy-MM-dd. Text in a dashed year-month-day form may parse but fails the pattern, so it
    /// returns null.
    /// </summary>
    public string checkDateIsRight(string str)
    {
        DateTime dt;
        if (DateTime.TryParse(str, out dt))
        {
            string pattern = @"(\d{1,2})/(\d{1,2})/(\d{4})";
            Regex a = new Regex(pattern);
            if (a.IsMatch(str))
            {
                return dt.ToString("yyyy-MM-dd");
            }
            else
            {
                return null;
            }

        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Trims the text and removes thousands commas before parsing, so "1,250" yields 1250.
    /// Unparseable text yields -1. A typed negative such as "-5" also comes back negative, and
    /// callers reject it the same way.
    /// </summary>
    long checkIsLong(string str)
    {
        string newstr = str.Trim().Replace(",", string.Empty);
        long amount = -1;
        if (!long.TryParse(newstr, out amount))
        {
            return -1;
        }
        return amount;
    }
    bool checkStringLength(string str, int length)
    {
        if (str.Length == length)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Matches one or more ASCII digits with nothing else, so an empty string fails.
    /// </summary>
    bool checkStringMustNumber(string str)
    {
        string pattern = @"^[0-9]+$";
        Regex a = new Regex(pattern);
        if (a.IsMatch(str))
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    /// <summary>
    /// Pops the bank page, then asks the lobby to check the balance again.
    /// </summary>
    void HandleCloseEvent()
    {
        Debug.Log("关闭银行");
        SoundManager.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_BANKPAGE_GARTARO);
        LobbyManager.GetInstance().SendCheckBalance();
    }
    /// <summary>
    /// The query type is the tapped object's name parsed as an int plus one, so a tab named "1"
    /// sends 2. Every tab object must have an integer name. The index is searched in the horizontal
    /// array first and then the vertical one, and is used to highlight the same position in both
    /// layouts. obj must belong to one of the two arrays.
    /// </summary>
    void HandleBankTapEvent(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Debug.Log("银行切页");
        int i = int.Parse(obj.name);
        int select = -1;

        if (select == -1)
        {
            for (int j = 0; j < mBankTapArray.Length; j++)
            {
                if ((mBankTapArray[j].gameObject) == obj)
                {
                    select = j;
                    break;
                }
            }
        }

        if (select == -1)
        {
            for (int j = 0; j < mBankTapArrayV.Length; j++)
            {
                if ((mBankTapArrayV[j].gameObject) == obj)
                {
                    select = j;
                    break;
                }
            }
        }


        SetButtonStatus(mBankTapArray[select].gameObject);
        SetButtonStatus(mBankTapArrayV[select].gameObject);
        LobbyManager.GetInstance().SendQueryBank(i + 1,isLobby,tbcode);
    }
    /// <summary>
    /// Resets every child under the tab's parent by hiding its "Image" child and turning its "Text"
    /// black. It then shows the given tab's Image and turns its Text white. Every child of that
    /// parent must have children named "Image" and "Text".
    /// </summary>
    void SetButtonStatus(GameObject obj)
    {
        Transform parent = obj.transform.parent;

        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject boradImage = parent.GetChild(i).Find("Image").gameObject;
            if (boradImage != null)
            {
                boradImage.SetActive(false);
            }
            GameObject txtObj = parent.GetChild(i).Find("Text").gameObject;
            if (txtObj != null)
            {
                Text tex = txtObj.GetComponent<Text>();
                if (tex != null)
                {
                    tex.color = Color.black;
                }
            }
        }
        GameObject bImage = obj.transform.Find("Image").gameObject;
        if (bImage != null)
        {
            bImage.SetActive(true);
        }
        GameObject tappedTxtObj = obj.transform.Find("Text").gameObject;
        if (tappedTxtObj != null)
        {
            Text tex = tappedTxtObj.GetComponent<Text>();
            if (tex != null)
            {
                tex.color = Color.white;
            }
        }

    }
    /// <summary>
    /// Closes the waiting page, then handles only the first non-null reply, in the order withdraw,
    /// history, generic. A reply that carries only bonus or deposit data changes nothing here.
    /// </summary>
    protected void HandleQueryBankEvent(int iEventID, System.Object args)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        EventArgs_QueryBank e = (EventArgs_QueryBank)args;
        Debug.LogError("handQueryBankEvent" + (e.mBankBonus != null) + ":" + (e.mBankDesposit != null) + ":" + (e.mBankWithDraw != null) + ":" + (e.mBankHistory != null) + ":" + (e.mQueryBank != null));
        if (e.mBankWithDraw != null)
        {
            ProcessQueryWithdraw(e.mBankWithDraw);
        }
        else
        if (e.mBankHistory != null)
        {
            ProcessQueryHistory(e.mBankHistory);
        }
        else if (e.mQueryBank != null)
        {
            ProcessQueryBank(e.mQueryBank);
        }
    }
    /// <summary>
    /// After the base handling, a successful withdrawal acts as a tap on the second vertical tab.
    /// This re-highlights both tab rows and sends a query typed by that tab's name.
    /// </summary>
    protected override void HandleDoingBankEvent(int iEventID, System.Object args)
    {
        base.HandleDoingBankEvent(iEventID, args);
        EventArgs_DoingBank e = (EventArgs_DoingBank)args;
        if (e.mBankWithDraw != null && e.mBankWithDraw.body.result)
        {
            HandleBankTapEvent(mBankTapArrayV[1].gameObject, null);
        }
    }
    /// <summary>
    /// Only a failed reply has an effect: the waiting page is popped and the server's errmsg is
    /// shown in a box. A successful reply is ignored.
    /// </summary>
    void ProcessQueryBank(ClientProto.SC_CMD_QUERY_BANK queryBank)
    {
        if (!queryBank.body.result)
        {
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            GameManager.ShowReasonType(queryBank.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
        }
    }
    /// <summary>
    /// onInputOk is reassigned on every touch, so the keypad reports only to the withdraw handler.
    /// </summary>
    void HandWithdrawInputTouch()
    {
        mInputNumPage.onInputOk = HandWithdrawInputOk;
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }
    /// <summary>
    /// Writes the same formatted amount into both labels. checkIsLong later strips commas only, so
    /// the submit check depends on this formatting producing text that parses once commas are
    /// removed.
    /// </summary>
    void HandWithdrawInputOk(long amount)
    {
        mWithdrawAmount.text = MoneyConvert.GetThousandsSeparator(amount);
        mWithdrawAmountV.text = MoneyConvert.GetThousandsSeparator(amount);
    }

    /// <summary>
    /// The click is first rate-limited by ClickOutTime. Validation then reads only the horizontal
    /// amount label, which HandWithdrawInputOk keeps equal to the vertical one. The checks run in
    /// order: empty, then not a number, then more than the cached balance. The withdrawal is sent
    /// only when all pass, and any failure shows as a tip lasting 1 second. An amount of 0 passes
    /// every check and is sent. The password fields are not read.
    /// </summary>
    void HandleWithdrawSubmitEvent()
    {
        // The time of the last accepted click is stored in PlayerPrefs under this key, so the
        // limit also holds across restarts.
        if(!ClickOutTime("TIME_CLICL_WITHDRAW_GARTARO"))
            return;
        string str = null;
        if (!checkStringNotNull(mWithdrawAmount.text))
        {
            str = LocManager.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LocManager.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (checkIsLong(mWithdrawAmount.text) < 0)
        {
            str = LocManager.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LocManager.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_NUMBER);
        }

        if (str == null)
        {
            long amount = checkIsLong(mWithdrawAmount.text);
            if (amount > mQueryWithdrawCache.body.balance)
            {
                str = LocManager.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LocManager.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_BALANCE);
            }
            else
            {
                LobbyManager.GetInstance().SendDoingWithdraw(amount);
            }

        }
        if (str != null)
        {
            GameObject tips = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (tips != null)
            {
                UITipsPage page = tips.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.OpenTipsPage(str, 1f);
                }
            }

        }
    }
    /// <summary>
    /// Caches the reply for the submit balance check, shows the balance in both layouts, empties
    /// the inputs, and switches both layouts from the history page to the withdraw page.
    /// </summary>
    void ProcessQueryWithdraw(ClientProto.SC_CMD_QUERY_BANK_WITHDRAW queryBank)
    {
        ClearAllWithdraw();
        mQueryWithdrawCache = queryBank;
        mWithdrawBalance.text = MoneyConvert.GetThousandsSeparator(queryBank.body.balance);
        mWithdrawBalanceV.text = MoneyConvert.GetThousandsSeparator(queryBank.body.balance);
        mWithdrawPassword.text = string.Empty;
        mWithdrawPasswordV.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
        mWithdrawAmountV.text = string.Empty;

        mWithdrawPage.gameObject.SetActive(true);
        mWithdrawPageV.gameObject.SetActive(true);
        mHistoryPage.gameObject.SetActive(false);
        mHistoryPageV.gameObject.SetActive(false);
    }
    void ClearAllWithdraw()
    {
        mWithdrawBalance.text = string.Empty;
        mWithdrawBalanceV.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawPasswordV.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
        mWithdrawAmountV.text = string.Empty;
    }

    /// <summary>
    /// Acts as a tap on the second tab of each layout, so one refresh sends two queries, each typed
    /// by that tab's own name.
    /// </summary>
    void OnHistoryRefreshClick()
    {
        HandleBankTapEvent(mBankTapArray[1].gameObject, null);
        HandleBankTapEvent(mBankTapArrayV[1].gameObject, null);
    }
    /// <summary>
    /// Rebuilds both history lists from trans. Each row is a clone of a template whose "time",
    /// "depositWithdraw", "amount" and "status" children get the record's fields. Scale and local
    /// position are reset because SetParent keeps the clone's world transform by default. An empty
    /// trans leaves both lists empty but still shows the history pages.
    /// </summary>
    void ProcessQueryHistory(ClientProto.SC_CMD_QUERY_BANK_STATUS queryBank)
    {
        ClearAllHistory();

        GameObject itemObj = null;
        for (int i = 0; i < queryBank.body.trans.Length; i++)
        {
            itemObj = Instantiate(mHistoryItemTemplate);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(mHistoryItemContent.transform);
            itemObj.transform.localScale = new Vector3(1, 1, 1);
            itemObj.transform.localPosition = Vector3.zero;


            itemObj.transform.Find("time").GetComponent<Text>().text = queryBank.body.trans[i].time;
            itemObj.transform.Find("depositWithdraw").GetComponent<Text>().text = queryBank.body.trans[i].ket;
            itemObj.transform.Find("amount").GetComponent<Text>().text = queryBank.body.trans[i].nominal;
            itemObj.transform.Find("status").GetComponent<Text>().text = queryBank.body.trans[i].status;
        }

        for (int i = 0; i < queryBank.body.trans.Length; i++)
        {
            itemObj = Instantiate(mHistoryItemTemplateV);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(mHistoryItemContentV.transform);
            itemObj.transform.localScale = new Vector3(1, 1, 1);
            itemObj.transform.localPosition = Vector3.zero;


            itemObj.transform.Find("time").GetComponent<Text>().text = queryBank.body.trans[i].time;
            itemObj.transform.Find("depositWithdraw").GetComponent<Text>().text = queryBank.body.trans[i].ket;
            itemObj.transform.Find("amount").GetComponent<Text>().text = queryBank.body.trans[i].nominal;
            itemObj.transform.Find("status").GetComponent<Text>().text = queryBank.body.trans[i].status;
        }

        mWithdrawPage.gameObject.SetActive(false);
        mWithdrawPageV.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(true);
        mHistoryPageV.gameObject.SetActive(true);
    }
    /// <summary>
    /// Counts only the horizontal content's children and destroys the same index in both lists, so
    /// both must hold equal counts, as ProcessQueryHistory builds them. The loop runs backward from
    /// the last index.
    /// </summary>
    void ClearAllHistory()
    {
        for (int i = mHistoryItemContent.transform.childCount - 1; i >= 0; --i)
        {
            Destroy(mHistoryItemContent.transform.GetChild(i).gameObject);
            Destroy(mHistoryItemContentV.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Reads the last accepted click as seconds since 1970-01-01, defaulting to "0", and measures
    /// the gap to DateTime.Now on the local clock. If the gap exceeds m_LIntervalsTime, it stores
    /// the current seconds and returns true. Otherwise it shows a wait dialog and returns false
    /// without updating the stored time. For example, stored 1000 and now 1030 give an interval of
    /// 30, which is blocked whenever m_LIntervalsTime is 30 or more.
    /// </summary>
    bool ClickOutTime(string prefabName)
    {
        long timeDelta = long.Parse(PlayerPrefs.GetString(prefabName, "0"));;
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(timeDelta);
        long interval = Convert.ToInt64((DateTime.Now - dt).TotalSeconds);
        if(interval > m_LIntervalsTime)
        {
            DateTime dtBegin = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            long curBeginTime = Convert.ToInt64((DateTime.Now - dtBegin).TotalSeconds);
            PlayerPrefs.SetString(prefabName, curBeginTime.ToString());
            return true;
        }
        else
        {
            string strNotice = "The interval between two clicks of the button is one minute.";
            GameObject dialog = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (dialog)
            {
                UIMessageBoxPage mb = dialog.GetComponent<UIMessageBoxPage>();

                mb.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, "Please wait", strNotice, (type) =>
                {
                    UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                });
            }
            return false;
        }

    }

    #endregion

}
