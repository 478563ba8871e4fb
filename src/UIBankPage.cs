/*
 * Drives a bank screen with sub-pages for registering an account, depositing, withdrawing, viewing
 * transaction history and listing bonuses, all talking to the server through the LobbyManager
 * singleton. Requests go out through Send* calls on LobbyManager, and replies come back as global
 * events. Query replies land in HandleQueryBankEvent, which hands each one to a single Process*
 * method by kind, and action replies land in HandleDoingBankEvent. Start sends the first query,
 * and its reply may reveal the registration sub-page, which triggers a second query for bank names
 * and required account-number lengths. Tabs re-query by index, and deposit and withdraw submits
 * are rate-limited by timestamps kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text.RegularExpressions;
using System;
using SpringGUI;



/// <summary>
/// Server replies reach this page only after OpenBankPage has subscribed the two global-event
/// handlers. Before that call, queries sent from Start or from the tabs get no visible response
/// here.
/// </summary>
public class UIBankPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;
    /// <summary>
    /// Tab buttons whose GameObject names must parse as integers, because HandleBankTapEvent turns
    /// the name into a query type. The entry at index 2 is reused as the refresh target after a
    /// successful deposit, after a successful withdrawal and on history refresh.
    /// </summary>
    [SerializeField]
    private Button[] mBankTapArray;

    [SerializeField]
    private GameObject mInsertBankPage;
    [SerializeField]
    private GameObject mDepositBonusPage;
    [SerializeField]
    private GameObject mDepositPage;
    [SerializeField]
    private GameObject mWithdrawPage;
    [SerializeField]
    private GameObject mHistoryPage;

    /// <summary>
    /// Number-entry page shared by the deposit and withdraw amount fields. Its onInputOk callback
    /// is reassigned each time it opens, so the result goes to whichever field opened it last.
    /// </summary>
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;


    [SerializeField]
    private Button mDepositBonusBtn;

    [SerializeField]
    private Button mDepositSubmit;
    [SerializeField]
    private UnityEngine.UI.Text mDepositYourBankName;
    [SerializeField]
    private UnityEngine.UI.Text mDepositYourAccountNumber;
    [SerializeField]
    private UnityEngine.UI.Text mDepositYourAccountName;
    [SerializeField]
    private UnityEngine.UI.Text mDepositTransToBankName;
    [SerializeField]
    private UnityEngine.UI.Text mDepositTransToAccountNumber;
    [SerializeField]
    private UnityEngine.UI.Text mDepositTransToAccountName;
    [SerializeField]
    private DatePicker mDepositDate;
    [SerializeField]
    private UnityEngine.UI.Text mDepositAmount;

    [SerializeField]
    private UnityEngine.UI.Button mInsertBankSubmit;
    [SerializeField]
    private UIDropDown mInsertBankName;
    [SerializeField]
    private UnityEngine.UI.InputField mInsertAccountNumber;
    [SerializeField]
    private UnityEngine.UI.InputField mInsertAccountName;

    [SerializeField]
    private Button mWithdrawSubmit;
    [SerializeField]
    private UnityEngine.UI.Text mWithdrawBankName;
    [SerializeField]
    private UnityEngine.UI.Text mWithdrawAccountNumber;
    [SerializeField]
    private UnityEngine.UI.Text mWithdrawAccountName;
    [SerializeField]
    private UnityEngine.UI.Text mWithdrawBalance;
    [SerializeField]
    private InputField mWithdrawPassword;
    [SerializeField]
    private UnityEngine.UI.Text mWithdrawAmount;
    /// <summary>
    /// Last withdraw query reply. Its balance is the upper bound checked on withdraw submit, so a
    /// withdraw query reply must arrive before a withdrawal can be submitted.
    /// </summary>
    ClientProto.SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache;

    [SerializeField]
    private GameObject mHistoryItemTemplate;
    [SerializeField]
    private GameObject mHistoryItemContent;
    [SerializeField]
    private Button mHistoryRefreshBtn;

    [SerializeField]
    private Button mBonusClose;
    [SerializeField]
    private GameObject mBonusItemTemplate;
    [SerializeField]
    private GameObject mBonusItemContent;

    /// <summary>
    /// Lobby flag and table code sent with every SendQueryBank. Start uses whatever values these
    /// hold when it runs, and the defaults if OpenBankPage has not set them yet.
    /// </summary>
    private bool isLobby = true;
    private string tbcode = string.Empty;

    /// <summary>
    /// Set by OpenBankPage and only logged in this file.
    /// </summary>
    bool m_bIsFromGameIn = false;

    string mDepositValueCache = string.Empty;
    string mWithdrawValueCache = string.Empty;

    /// <summary>
    /// Banks with their required account-number lengths. Filled by ProcessQueryBankNameLength and
    /// read by the registration submit to validate the number length.
    /// </summary>
    private ClientProto.bankNameLengthInfo[] _bankNameAndLengthInfo;

    /// <summary>
    /// Minimum number of seconds between two deposit submits, or between two withdraw submits.
    /// ClickOutTime compares against it with a strict greater-than.
    /// </summary>
    const long m_LIntervalsTime = 60;
    /// <summary>
    /// Button listeners registered here are added once for the component's lifetime, unlike the
    /// back and tab listeners, which follow OnEnable and OnDisable. The first query uses type 1.
    /// </summary>
    void Start()
    {

        mHistoryRefreshBtn.onClick.AddListener(OnHistoryRefreshClick);

        // The amount labels sit inside buttons. Tapping a label's parent opens the shared number
        // pad rather than a text field.
        mDepositAmount.transform.parent.GetComponent<Button>().onClick.AddListener(HandDepositInputTouch);
        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(HandWithdrawInputTouch);


        mDepositSubmit.onClick.AddListener(HandleDepositSubmitEvent);
        mInsertBankSubmit.onClick.AddListener(HandleInsertBankSubmitEvent);
        mWithdrawSubmit.onClick.AddListener(HandleWithdrawSubmitEvent);
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(1, isLobby, tbcode);

        mInputNumPage.Init();
        // Characters other than ASCII letters and space are dropped as they are typed. The submit
        // still re-checks the whole name with checkStringMustCharacter.
        mInsertAccountName.onValidateInput += ControlStringInputMustCharacter;
    }

    private void Update()
    {

    }

    /// <summary>
    /// Undoes the input validator and the two global-event subscriptions made in OpenBankPage, so a
    /// destroyed page receives no further replies.
    /// </summary>
    void OnDestroy()
    {
        mInsertAccountName.onValidateInput -= ControlStringInputMustCharacter;

        mBackButton = null;
        mBankTapArray = null;

        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);
    }

    /// <summary>
    /// The back button and tab listeners are attached here and detached in OnDisable, so each
    /// enable/disable cycle leaves exactly one subscription of each.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("<color=#00ff00> bank enable </color> " + m_bIsFromGameIn);

        // Logs every ancestor's name as a diagnostic trace of where the page is mounted.
        for (Transform tran = transform.parent; tran != null; tran = tran.parent)
        {
            Debug.LogError("parent:" + tran.name);
        }

        mBackButton.onClick.AddListener(HandleCloseEvent);
        Debug.LogError("addClick");

        for (int i = 0; i < mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += HandleBankTapEvent;
        }
    }

    void OnDisable()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(HandleCloseEvent);
        for (int i = 0; i < mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick -= HandleBankTapEvent;
        }
    }

    /// <summary>
    /// Records the entry context for later queries and subscribes the reply handlers. It must run
    /// before replies to this page's queries are expected.
    /// </summary>
    public void OpenBankPage(bool isFromGameIn, bool isLobby = true, string tbcode = "")
    {
        m_bIsFromGameIn = isFromGameIn;
        Debug.Log("<color=#00ff00> bank Open </color>" + m_bIsFromGameIn);
        this.isLobby = isLobby;
        this.tbcode = tbcode;
        // When entered from a game, the tabs at indices 1 and 2, the Image on tab 1's parent and
        // the withdraw submit button are hidden. Nothing in this file shows them again.
        if (isFromGameIn)
        {
            mBankTapArray[1].gameObject.SetActive(false);
            mBankTapArray[2].gameObject.SetActive(false);
            mBankTapArray[1].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmit.gameObject.SetActive(false);
        }

        // Handlers are subscribed on every open and removed in OnDestroy; any earlier
        // subscription is removed first so opening the same instance again keeps a single one.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);
    }

    /// <summary>
    /// Pushes a message box with the localized notice title and the given text. Its OK button
    /// simply pops the box.
    /// </summary>
    private void OpenMessageBox(string strContent)
    {
        string Tiltle = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE);
        GameObject pageObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (null != pageObj)
        {
            UIMessageBoxPage page = pageObj.GetComponent<UIMessageBoxPage>();
            if (null != page)
            {
                page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, Tiltle, strContent, new HandleMessageBoxDelegate(HandleMessageBoxEvent));
            }
        }
    }

    /// <summary>
    /// Generic OK handler that only closes the message box.
    /// </summary>
    private void HandleMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// OK handler for a successful registration. It hides the registration sub-page, closes the box
    /// and re-sends the type 1 query so the screen reflects the new account.
    /// </summary>
    private void HandleMessageBoxEventInsertBankOk(enBoxType eType)
    {
        Debug.LogError("inserBanskcallBack:");

        mInsertBankPage.gameObject.SetActive(false);
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);

        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(1, isLobby, tbcode);
    }

    /// <summary>
    /// Returns false for null and for whitespace-only text. For example, "  " trims to length 0 and
    /// fails.
    /// </summary>
    private bool checkStringNotNull(string str)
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
    /// Parses with the current culture, then also requires a slash-separated day/month/year with a
    /// four-digit year somewhere in the text, since the regex is not anchored. On success it
    /// returns the date re-formatted as yyyy-MM-dd, and on either failure it returns null.
    /// </summary>
    public string checkDateIsRight(string str)
    {
        DateTime detetime;
        if (DateTime.TryParse(str, out detetime))
        {
            string p1 = @"(\d{1,2})/(\d{1,2})/(\d{4})";
			Regex r1 = new Regex(p1);
            if (r1.IsMatch(str))
            {
                return detetime.ToString("yyyy-MM-dd");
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
    /// Trims and strips thousands separators before parsing, so "1,250,000" becomes 1250000.
    /// Unparseable text returns -1, and callers treat any negative value as invalid, so "-5" and
    /// "abc" are both rejected while "0" passes.
    /// </summary>
    private long checkIsLong(string str)
    {
        string temp = str.Trim().Replace(",", string.Empty);
        long value = -1;
        if (long.TryParse(temp, out value))
        {
            return value;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Exact length comparison on the untrimmed text, so "12345 " does not match a required length
    /// of 5.
    /// </summary>
    private bool checkStringLength(string str, int length)
    {
        if (str.Length == length)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Accepts one or more ASCII digits only. Empty text, spaces, signs and separators all fail.
    /// </summary>
    private bool checkStringMustNumber(string str)
    {
        string p1 = @"^[0-9]+$";
        Regex r1 = new Regex(p1);
        return r1.IsMatch(str);
    }

    /// <summary>
    /// Accepts any mix of ASCII letters and whitespace, including the empty string. "Ann Lee"
    /// passes and "Ann2" fails.
    /// </summary>
    private bool checkStringMustCharacter(string str)
    {
        string p1 = @"^[a-zA-Z]*(\s[a-zA-Z]*)*$";
        Regex r1 = new Regex(p1);
       return  r1.IsMatch(str);
    }

    /// <summary>
    /// InputField validator: returning '\0' makes the field discard the typed character. Letters
    /// and space are returned unchanged.
    /// </summary>
    private char ControlStringInputMustCharacter(string text, int charIndex, char addedChar)
    {
        if((addedChar >= 'a' && addedChar <= 'z') || (addedChar >= 'A' && addedChar <= 'Z') || (addedChar == ' '))
        {  }
        else
        {
            addedChar = '\0';
        }
        return addedChar;
    }

    /// <summary>
    /// Pops the bank page and then asks LobbyManager for a balance check.
    /// </summary>
    void HandleCloseEvent()
    {
        Debug.Log("关闭银行");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_BANKPAGE);
        LMMonoSingleton<LobbyManager>.GetInstance().SendCheckBalance();
    }

    /// <summary>
    /// Highlights the tapped tab and requests that tab's data. The pointer data is never read,
    /// which is why code elsewhere calls this with null to force a refresh.
    /// </summary>
    void HandleBankTapEvent(GameObject obj, PointerEventData eventData)
    {
        Debug.Log("银行切页");
        // The tab's GameObject name is the index, and int.Parse throws if a tab is named
        // otherwise.
        int index = int.Parse(obj.name);

        // Every sibling under the tabs' shared parent is reset to unselected, with its Image
        // hidden and its Text black, before the tapped one is set to a visible Image and white
        // Text. Each sibling therefore needs children named Image and Text.
        Transform canvas = obj.transform.parent;
        for (int i = 0; i < canvas.childCount; i++)
        {
            GameObject imageObj = canvas.GetChild(i).Find("Image").gameObject;
            if (imageObj != null)
            {
                imageObj.SetActive(false);
            }
            GameObject textObj = canvas.GetChild(i).Find("Text").gameObject;
            if (textObj != null)
            {
                Text tabText = textObj.GetComponent<Text>();
                if (tabText != null)
                {
                    tabText.color = Color.black;
                }
            }
        }

        GameObject go = obj.transform.Find("Image").gameObject;
        if (go != null)
        {
            go.SetActive(true);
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

        // The query type is the tab index plus one, so a tab named 0 sends the same type 1 query
        // as Start and a tab named 2 sends type 3.
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(1 + index, isLobby, tbcode);
    }
    /// <summary>
    /// Handles every query reply. The wait page is popped first, then the reply is routed to one
    /// Process* method.
    /// </summary>
    private void HandleQueryBankEvent(int iEventID, System.Object args)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        EventArgs_QueryBank arg = (EventArgs_QueryBank)args;

        Debug.LogError("handQueryBankEvent" + (arg.mBankBonus != null) + ":" + (arg.mBankDesposit != null) + ":" + (arg.mBankWithDraw != null) + ":" + (arg.mBankHistory != null) + ":" + (arg.mQueryBank != null));
        // Only the first non-null field in this fixed order is handled. A reply carrying several
        // fields processes just one of them.
        if (arg.mBankBonus != null)
        {
            ProcessQueryBonus(arg.mBankBonus);
        }
        else if (arg.mBankDesposit != null)
        {
            ProcessQueryDesposit(arg.mBankDesposit);
        }
        else if (arg.mBankWithDraw != null)
        {
            ProcessQueryWithdraw(arg.mBankWithDraw);
        }
        else if (arg.mBankHistory != null)
        {
            ProcessQueryHistory(arg.mBankHistory);
        }
        else if (arg.mQueryBank != null)
        {
            ProcessQueryBank(arg.mQueryBank);
        }
        else if (arg.mBankNameLength != null)
        {
            ProcessQueryBankNameLength(arg.mBankNameLength);
        }
    }

    /// <summary>
    /// Handles the results of register, deposit and withdraw actions. On failure the server's error
    /// is shown through GameManager and showMsg stays empty, so no extra message box opens.
    /// </summary>
    private void HandleDoingBankEvent(int iEventID, System.Object args)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        EventArgs_DoingBank arg = (EventArgs_DoingBank)args;
        string showMsg = string.Empty;
        Debug.LogError("insertBack:" + arg.mInsertBank + ":" + arg.mBankDesposit+ ":"+ arg.mBankWithDraw);
        bool isInsertOk = false;
        if (arg.mInsertBank != null)
        {
            Debug.LogError("inserBansk:" + arg.mInsertBank.body.result);
            if (arg.mInsertBank.body.result)
            {
                isInsertOk = true;
                showMsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_INSERT_BANK_OK);
            }
            else
            {
                showMsg = string.Empty;
                GameManager.ShowReasonType(arg.mInsertBank.body.errmsg, GameManager.enMessageType.enType_Box); 
            }
        }
        else if (arg.mBankDesposit != null)
        {
            if (arg.mBankDesposit.body.result)
            {
                showMsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DOING_DEPOSIT_OK);

                // A successful deposit re-runs the tab handler for tab 2, which highlights that
                // tab and sends its query so the page refreshes.
                HandleBankTapEvent(mBankTapArray[2].gameObject,null);
            }
            else
            {
                showMsg = string.Empty;
                GameManager.ShowReasonType(arg.mBankDesposit.body.errmsg, GameManager.enMessageType.enType_Box);
            }
        }
        else if (arg.mBankWithDraw != null)
        {
            if (arg.mBankWithDraw.body.result)
            {
                showMsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DOING_WITHDRAW_OK);
                HandleBankTapEvent(mBankTapArray[2].gameObject, null);
            }
            else
            {
                showMsg = string.Empty;
                GameManager.ShowReasonType(arg.mBankWithDraw.body.errmsg, GameManager.enMessageType.enType_Box);
            }
        }

        // A success message gets an OK box. Only a successful registration uses the handler that
        // hides the registration page and re-queries.
        if (!string.IsNullOrEmpty(showMsg))
        {
            GameObject pageObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (null != pageObj)
            {
                UIMessageBoxPage page = pageObj.GetComponent<UIMessageBoxPage>();
                if (null != page)
                {
                    if(isInsertOk)
                    {
                        page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), showMsg, new HandleMessageBoxDelegate(HandleMessageBoxEventInsertBankOk));
                    }
                    else
                    {
                        page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), showMsg, new HandleMessageBoxDelegate(HandleMessageBoxEvent));
                    }

                }
            }
        }
    }

    /// <summary>
    /// Reply to the main bank query. When the server asks for registration, the sub-page is shown
    /// and the list of banks with account-number lengths is requested, and that reply returns
    /// through HandleQueryBankEvent.
    /// </summary>
    private void ProcessQueryBank(ClientProto.SC_CMD_QUERY_BANK queryBank)
    {
        if (!queryBank.body.result)
        {
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            GameManager.ShowReasonType(queryBank.body.errmsg, GameManager.enMessageType.enType_Box);
            return;
        }
        if (queryBank.body.isShowInsertBank)
        {
            mInsertBankPage.gameObject.SetActive(true);
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBankNameLength();
        }    
    }

    /// <summary>
    /// On failure, or on a successful reply with no bank list, the whole bank page is popped and an
    /// error is shown.
    /// </summary>
    private void ProcessQueryBankNameLength(ClientProto.SC_CMD_QUERY_BANK_NAME_LENGTH queryBankNameLength)
    {
        if (!queryBankNameLength.body.result)
        {
            UGUITools.Pop(UGUITools.S_BANKPAGE);
            GameManager.ShowReasonType(queryBankNameLength.body.errmsg, GameManager.enMessageType.enType_Box);
            
        }
        else
        {
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            if (queryBankNameLength.body.bank == null)
            {
                UGUITools.Pop(UGUITools.S_BANKPAGE);
                GameManager.ShowReasonType("Something Error", GameManager.enMessageType.enType_Box);
            }
            else
            {
                _bankNameAndLengthInfo = queryBankNameLength.body.bank;

                // Entries with empty names are skipped, so dropdown positions can differ from
                // array indices. The submit therefore looks banks up by name.
                mInsertBankName.Clear();
                for (int i = 0; i < _bankNameAndLengthInfo.Length; i++)
                {
                    if(!string.IsNullOrEmpty(_bankNameAndLengthInfo[i].bankName))
                    {
                        mInsertBankName.AddOneOption(_bankNameAndLengthInfo[i].bankName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the bonus sub-page and empties its list. The rows are filled when a bonus query reply
    /// reaches ProcessQueryBonus.
    /// </summary>
    void HandleDepositBonusEvent()
    { 
        mDepositBonusPage.gameObject.SetActive(true);
        ClearAllBonus();

    }
    /// <summary>
    /// Points the shared number pad at the deposit field before opening it.
    /// </summary>
    void HandDepositInputTouch()
    {
        mInputNumPage.onInputOk = HandDepositInputOk;
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// The amount is shown with thousands separators, which checkIsLong strips again on submit.
    /// </summary>
    void HandDepositInputOk(long amount)
    {
        mDepositAmount.text = MoneyConvert.GetThousandsSeparator(amount);
    }

    /// <summary>
    /// Validates the deposit amount and sends it together with the selected date, or shows a
    /// one-second tip with the first error found.
    /// </summary>
    void HandleDepositSubmitEvent()
    {
        // The rate limit is checked and its timestamp stored before validation runs, so a rejected
        // form still starts the one-minute wait.
        if (!ClickOutTime("TIME_CLICL_DEPOSIT"))
        {
            return;
        }

        string errormsg = null;
        if (!checkStringNotNull(mDepositAmount.text))
        {
            errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (checkIsLong(mDepositAmount.text) < 0L)
        {
            errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_NUMBER);
        }

        if (errormsg == null)
        {
            // The picker's date is formatted with the current culture's short pattern and then
            // normalized by checkDateIsRight. The date argument is null when that pattern does not
            // match the slash form checkDateIsRight expects.
            LMMonoSingleton<LobbyManager>.GetInstance().SendDoingDeposit(checkIsLong(mDepositAmount.text), checkDateIsRight(mDepositDate.DateTime.ToString("d")));
        }
        else
        {
            GameObject pageObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (null != pageObj)
            {
                UITipsPage page = pageObj.GetComponent<UITipsPage>();
                if (null != page)
                {
                    page.OpenTipsPage(errormsg, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Fills the deposit form from the server reply and switches the visible sub-page to deposit.
    /// </summary>
    void ProcessQueryDesposit(ClientProto.SC_CMD_QUERY_BANK_DEPOSIT queryBank)
    {
        ClearAllDeposit();

        mDepositYourBankName.text = queryBank.body.yourBank.bankName;
        mDepositYourAccountNumber.text = queryBank.body.yourBank.accNumber;
        mDepositYourAccountName.text = queryBank.body.yourBank.accName;
        mDepositTransToBankName.text = queryBank.body.transToBan.bankName;
        mDepositTransToAccountNumber.text = queryBank.body.transToBan.accNumber;
        mDepositTransToAccountName.text = queryBank.body.transToBan.accName;
        // DateTime.Parse throws if the server's date text cannot be parsed in the current culture.
        mDepositDate.DateTime = DateTime.Parse(queryBank.body.date);
        // Written without separators here. Either form passes checkIsLong on submit.
        mDepositAmount.text = queryBank.body.depositAmount.ToString();


        mWithdrawPage.gameObject.SetActive(false);
        mDepositPage.gameObject.SetActive(true);
        mHistoryPage.gameObject.SetActive(false);
    }
    /// <summary>
    /// Resets the deposit form, setting the picker to today.
    /// </summary>
    void ClearAllDeposit()
    {
        mDepositYourBankName.text = string.Empty;
        mDepositYourAccountNumber.text = string.Empty;
        mDepositYourAccountName.text = string.Empty;
        mDepositTransToBankName.text = string.Empty;
        mDepositTransToAccountNumber.text = string.Empty;
        mDepositTransToAccountName.text = string.Empty;
        mDepositDate.DateTime = DateTime.Today;
        mDepositAmount.text = string.Empty;
    }

    /// <summary>
    /// Checks the account name first, then the account number, then the number's length for the
    /// chosen bank. The first failure becomes a one-second tip.
    /// </summary>
    void HandleInsertBankSubmitEvent()
    {
        Debug.Log("aaab1");
        string errormsg = null;
        if (!checkStringNotNull(mInsertAccountName.text))
        {
            errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
            Debug.Log("aaab");
        }
        else if (!checkStringMustCharacter(mInsertAccountName.text))
        {
            errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_CHARACTER);
            Debug.Log("aaab2");
        }
        else if (!checkStringNotNull(mInsertAccountNumber.text))
        {
            errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
            Debug.Log("aaab2");
        }
        else if (!checkStringMustNumber(mInsertAccountNumber.text))
        {
            errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_NUMBER);
            Debug.Log("aaa3b");
        }
        else
        {
            // Having no bank selected, or a selected name missing from the server list, ends the
            // submit silently with no tip. This step also relies on ProcessQueryBankNameLength
            // having filled the list.
            string bankText = mInsertBankName.mCurText.text;
            if(string.IsNullOrEmpty(bankText))
            {
                return;
            }

            int bankIndex = -1;
            for (int i = 0; i < _bankNameAndLengthInfo.Length; i++)
            {
                if (_bankNameAndLengthInfo[i].bankName.CompareTo(bankText) == 0)
                {
                    bankIndex = i;
                    break;
                }
            }
            if(bankIndex == -1)
            {
                return;
            }
            // The length must match exactly. With a required length of 10, a 9-digit number
            // produces the length message with {BANKNAME} and {LENGTH} replaced by the bank and
            // 10.
            int accNumberLenght = _bankNameAndLengthInfo[bankIndex].accNumberLength;
            Debug.Log("BankLength:" + accNumberLenght + ":" + _bankNameAndLengthInfo[bankIndex].bankName+ ":" + mInsertAccountNumber.text+":"+ checkStringLength(mInsertAccountNumber.text, accNumberLenght));
            if (!checkStringLength(mInsertAccountNumber.text, accNumberLenght))
            {
                errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_INSERT_BANK_ACCNUMBER_LENGTH);
                errormsg = errormsg.Replace("{BANKNAME}", bankText);
                errormsg = errormsg.Replace("{LENGTH}", accNumberLenght.ToString());
            }
        }
        if (errormsg == null)
        {
            // The account number is trimmed on send while the name is sent as typed.
            ClientProto.bankInfo bankInfoTemp = new ClientProto.bankInfo();
            bankInfoTemp.bankName = mInsertBankName.mCurText.text;
            bankInfoTemp.accNumber = mInsertAccountNumber.text.Trim();
            bankInfoTemp.accName = mInsertAccountName.text;
            LMMonoSingleton<LobbyManager>.GetInstance().SendInsertBank(bankInfoTemp);
        }
        else
        {
            GameObject pageObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (null != pageObj)
            {
                UITipsPage page = pageObj.GetComponent<UITipsPage>();
                if (null != page)
                {
                    page.OpenTipsPage(errormsg, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Points the shared number pad at the withdraw field before opening it.
    /// </summary>
    void HandWithdrawInputTouch()
    {
        mInputNumPage.onInputOk = HandWithdrawInputOk;
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }

    void HandWithdrawInputOk(long amount)
    {
        mWithdrawAmount.text = MoneyConvert.GetThousandsSeparator(amount);
    }

    /// <summary>
    /// Same order as the deposit submit: rate limit, then the amount checks, then a balance check
    /// against the cached withdraw query.
    /// </summary>
    void HandleWithdrawSubmitEvent()
    {
        if (!ClickOutTime("TIME_CLICL_WITHDRAW"))
        {
            return;
        }

        string errormsg = null;
        if (!checkStringNotNull(mWithdrawAmount.text))
        {
            errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (checkIsLong(mWithdrawAmount.text) < 0L)
        {
            errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_NUMBER);
        }
        
        if (errormsg == null)
        {
            // For example, "1,500" parses to 1500. With a cached balance of 1000 it fails with a
            // "withdraw amount > balance" tip, and nothing is sent.
            long amount = checkIsLong(mWithdrawAmount.text);
            if (amount > mQueryWithdrawCache.body.balance)
            {
                errormsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_BALANCE);
            }
            else
            {
                LMMonoSingleton<LobbyManager>.GetInstance().SendDoingWithdraw(amount);
            }
        }
        
        if (errormsg != null)
        {
            GameObject pageObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (null != pageObj)
            {
                UITipsPage page = pageObj.GetComponent<UITipsPage>();
                if (null != page)
                {
                    page.OpenTipsPage(errormsg, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Caches the reply for the balance check, fills the withdraw form with blank password and
    /// amount, and switches the visible sub-page to withdraw.
    /// </summary>
    void ProcessQueryWithdraw(ClientProto.SC_CMD_QUERY_BANK_WITHDRAW queryBank)
    {
        ClearAllWithdraw();
        mQueryWithdrawCache = queryBank;
        mWithdrawBankName.text = queryBank.body.bank.bankName;
        mWithdrawAccountNumber.text = queryBank.body.bank.accNumber;
        mWithdrawAccountName.text = queryBank.body.bank.accName;
        mWithdrawBalance.text = MoneyConvert.GetThousandsSeparator(queryBank.body.balance);
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;




        mWithdrawPage.gameObject.SetActive(true);
        mDepositPage.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(false);

    }
    /// <summary>
    /// Blanks every withdraw field. The cached reply is left as it is.
    /// </summary>
    void ClearAllWithdraw()
    {
        mWithdrawBankName.text = string.Empty;
        mWithdrawAccountNumber.text = string.Empty;
        mWithdrawAccountName.text = string.Empty;
        mWithdrawBalance.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
    }

    /// <summary>
    /// Refresh is the same as tapping tab 2, which re-sends that tab's query.
    /// </summary>
    void OnHistoryRefreshClick()
    {
        HandleBankTapEvent(mBankTapArray[2].gameObject, null);
    }

    /// <summary>
    /// Rebuilds the history list with one row per transaction, then switches the visible sub-page
    /// to history.
    /// </summary>
    void ProcessQueryHistory(ClientProto.SC_CMD_QUERY_BANK_STATUS queryBank)
    {
        ClearAllHistory();

        GameObject item = null;
        for (int i = 0; i < queryBank.body.trans.Length; i++)
        {
            item = GameObject.Instantiate(mHistoryItemTemplate);
            item.SetActive(true);
            // SetParent keeps the world transform by default, so scale and local position are
            // reset to sit correctly under the content object.
            item.transform.SetParent(mHistoryItemContent.transform);
            item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            item.transform.localPosition = Vector3.zero;
            // The template needs children named time, depositWithdraw, amount and status, because
            // Find returns null otherwise.
            item.transform.Find("time").GetComponent<Text>().text = queryBank.body.trans[i].time;
            item.transform.Find("depositWithdraw").GetComponent<Text>().text = queryBank.body.trans[i].ket;
            item.transform.Find("amount").GetComponent<Text>().text = queryBank.body.trans[i].nominal;
            item.transform.Find("status").GetComponent<Text>().text = queryBank.body.trans[i].status;
        }


        mWithdrawPage.gameObject.SetActive(false);
        mDepositPage.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Destroys every row under the history content. Iterating from the last child down keeps the
    /// indices valid.
    /// </summary>
    void ClearAllHistory()
    {
        for (int i = mHistoryItemContent.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mHistoryItemContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the bonus rows. Each template needs date, amount and bonus children.
    /// </summary>
    void ProcessQueryBonus(ClientProto.SC_CMD_QUERY_BANK_BONUS queryBank)
    {
        ClearAllBonus();

        GameObject item = null;
        for (int i = 0; i < queryBank.body.bonus.Length; i++)
        {
            item = GameObject.Instantiate(mBonusItemTemplate);
            item.SetActive(true);
            item.transform.SetParent(mBonusItemContent.transform);
            item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            item.transform.localPosition = Vector3.zero;
            item.transform.Find("date").GetComponent<Text>().text = queryBank.body.bonus[i].time;
            item.transform.Find("amount").GetComponent<Text>().text = queryBank.body.bonus[i].amount.ToString();
            item.transform.Find("bonus").GetComponent<Text>().text = queryBank.body.bonus[i].bonus.ToString();
        }
    }

    /// <summary>
    /// Destroys every row under the bonus content, from the last child down.
    /// </summary>
    void ClearAllBonus()
    {
        for (int i = mBonusItemContent.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mBonusItemContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Hides the bonus sub-page. Its rows are kept until the next clear.
    /// </summary>
    void HandleCloseBonusEvent()
    {
        mDepositBonusPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Per-key rate limit persisted in PlayerPrefs as whole seconds since the Unix epoch in local
    /// time. It returns true, and records now, only when more than m_LIntervalsTime seconds have
    /// passed. Otherwise it shows a wait box and returns false.
    /// </summary>
    bool ClickOutTime(string prefabName)
    {
        // A missing key defaults to 0, which makes the elapsed time huge, so the first submit for
        // each key always passes.
        long interval = long.Parse(PlayerPrefs.GetString(prefabName, "0"));        
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(interval);
        // Convert.ToInt64 rounds to the nearest whole second. With a stored value of 1000, a
        // submit at 1050 is blocked because 50 is not above 60, while one at 1061 passes and
        // stores 1061.
        if (Convert.ToInt64((DateTime.Now - time).TotalSeconds) > m_LIntervalsTime)
        {
            DateTime tempTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            long now = Convert.ToInt64((DateTime.Now - tempTime).TotalSeconds);
            PlayerPrefs.SetString(prefabName, now.ToString());
            return true;
        }
        else
        {
            // A fixed English message, separate from the localized texts used elsewhere. The wait
            // it describes comes from m_LIntervalsTime.
            string message = "The interval between two clicks of the button is one minute.";
            GameObject pageObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (pageObj)
            {
                UIMessageBoxPage msg = pageObj.GetComponent<UIMessageBoxPage>();
                msg.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, "Please wait", message, (enBoxType type) => {
                    UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                });
            }
            return false;
        }      
    }
}
