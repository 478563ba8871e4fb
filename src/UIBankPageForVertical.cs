/*
 * Runs a banking screen whose widgets come in H and V pairs; every update writes both copies, and
 * listeners mirror typed input between them. OpenBankPage records the caller's context, subscribes
 * to three global events and sends a rules query. The rules reply shows the root and then either
 * an announcement or the first bank query. Tab clicks send numbered queries through LobbyManager,
 * and HandleQueryBankEvent routes each reply to the one Process method that fills a panel.
 * Deposit, withdraw and insert-bank submits check input locally, send a request, and get their
 * results back through HandleDoingBankEvent.
 */
using System;
using System.Text.RegularExpressions;
using ClientProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SpringGUI;

public class UIBankPageForVertical : MonoBehaviour
{
    [SerializeField]
    private Button m_BackButtonH;

    [SerializeField]
    private Button m_BackButtonV;

    [SerializeField]
    private Button[] m_BankTapArrayH;

    [SerializeField]
    private Button[] m_BankTapArrayV;

    [SerializeField]
    private GameObject m_InsertBankPageH;

    [SerializeField]
    private GameObject m_InsertBankPageV;

    [SerializeField]
    private GameObject mDepositBonusPageH;

    [SerializeField]
    private GameObject mDepositBonusPageV;

    [SerializeField]
    private GameObject m_DepositPageH;

    [SerializeField]
    private GameObject m_DepositPageV;

    [SerializeField]
    private GameObject m_WithdrawPageH;

    [SerializeField]
    private GameObject m_WithdrawPageV;

    [SerializeField]
    private GameObject m_HistoryPageH;

    [SerializeField]
    private GameObject m_HistoryPageV;

    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;

    [SerializeField]
    private GameObject m_AnnouncePageH;

    [SerializeField]
    private GameObject m_AnnouncePageV;

    [SerializeField]
    private Text m_AnnounceValueTextH;

    [SerializeField]
    private Text m_AnnounceValueTextV;

    [SerializeField]
    private Button m_AnnounceYesButtonH;

    [SerializeField]
    private Button m_AnnounceYesButtonV;

    [SerializeField]
    private Button m_AnnounceCloseButtonH;

    [SerializeField]
    private Button m_AnnounceCloseButtonV;

    [SerializeField]
    private ScrollRect m_AccounceScrollRectH;

    [SerializeField]
    private ScrollRect m_AccounceScrollRectV;

    [SerializeField]
    private GameObject m_BankRootH;

    [SerializeField]
    private GameObject m_BankRootV;

    [SerializeField]
    private Button m_DepositBonusBtnH;

    [SerializeField]
    private Button m_DepositBonusBtnV;

    [SerializeField]
    private Button m_DepositSubmitH;

    [SerializeField]
    private Button m_DepositSubmitV;

    [SerializeField]
    private Text m_DepositYourBankNameH;

    [SerializeField]
    private Text m_DepositYourBankNameV;

    [SerializeField]
    private Text m_DepositYourAccountNumberH;

    [SerializeField]
    private Text m_DepositYourAccountNumberV;

    [SerializeField]
    private Text m_DepositYourAccountNameH;

    [SerializeField]
    private Text m_DepositYourAccountNameV;

    [SerializeField]
    private Text m_DepositTransToBankNameH;

    [SerializeField]
    private Text m_DepositTransToBankNameV;

    [SerializeField]
    private Text m_DepositTransToAccountNumberH;

    [SerializeField]
    private Text m_DepositTransToAccountNumberV;

    [SerializeField]
    private Text m_DepositTransToAccountNameH;

    [SerializeField]
    private Text m_DepositTransToAccountNameV;

    [SerializeField]
    private DatePicker mDepositDateH;

    [SerializeField]
    private DatePicker mDepositDateV;

    [SerializeField]
    private Text m_DepositAmountH;

    [SerializeField]
    private Text m_DepositAmountV;

    [SerializeField]
    private Button m_InsertBankSubmitH;

    [SerializeField]
    private Button m_InsertBankSubmitV;

    [SerializeField]
    private UIDropDown m_InsertBankNameH;

    [SerializeField]
    private UIDropDown m_InsertBankNameV;

    [SerializeField]
    private InputField m_InsertAccountNumberH;

    [SerializeField]
    private InputField m_InsertAccountNumberV;

    [SerializeField]
    private InputField m_InsertAccountNameH;

    [SerializeField]
    private InputField m_InsertAccountNameV;

    [SerializeField]
    private Button m_WithdrawSubmitH;

    [SerializeField]
    private Button m_WithdrawSubmitV;

    [SerializeField]
    private Text m_WithdrawBankNameH;

    [SerializeField]
    private Text m_WithdrawBankNameV;

    [SerializeField]
    private Text m_WithdrawAccountNumberH;

    [SerializeField]
    private Text m_WithdrawAccountNumberV;

    [SerializeField]
    private Text m_WithdrawAccountNameH;

    [SerializeField]
    private Text m_WithdrawAccountNameV;

    [SerializeField]
    private Text m_WithdrawBalanceH;

    [SerializeField]
    private Text m_WithdrawBalanceV;

    [SerializeField]
    private InputField m_WithdrawPasswordH;

    [SerializeField]
    private InputField m_WithdrawPasswordV;

    [SerializeField]
    private Text m_WithdrawAmountH;

    [SerializeField]
    private Text m_WithdrawAmountV;

    /// <summary>
    /// Holds the last withdraw query reply. ProcessQueryWithdraw sets it, and
    /// HandleWithdrawSubmitEvent reads its balance for the overdraw check. It stays null until a
    /// withdraw reply has arrived.
    /// </summary>
    private SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache;

    [SerializeField]
    private GameObject m_HistoryItemTemplateH;

    [SerializeField]
    private GameObject m_HistoryItemTemplateV;

    [SerializeField]
    private GameObject m_HistoryItemContentH;

    [SerializeField]
    private GameObject m_HistoryItemContentV;

    [SerializeField]
    private Button m_HistoryRefreshBtnH;

    [SerializeField]
    private Button m_HistoryRefreshBtnV;

    [SerializeField]
    private Button m_BonusCloseH;

    [SerializeField]
    private Button m_BonusCloseV;

    [SerializeField]
    private GameObject m_BonusItemTemplateH;

    [SerializeField]
    private GameObject m_BonusItemTemplateV;

    [SerializeField]
    private GameObject m_BonusItemContentH;

    [SerializeField]
    private GameObject m_BonusItemContentV;

    private bool _mustVertical = false; //必须竖屏模式，直接打开此页面而不加载其他GUI的时候
    private bool _havenChangeAutoRotate = false; //当跳转到bank界面时，因为加载layer1.5，导致Screen.autoRotate设置失效,当关闭此界面时
    /// <summary>
    /// Set by OpenBankPage. It hides tabs and the withdraw button, and it gates the autorotation
    /// changes in OnEnable and OnDisable. Those lifecycle methods only see a value written by an
    /// earlier OpenBankPage call on this instance.
    /// </summary>
    private bool m_bIsFromGameIn;

    /// <summary>
    /// isLobby and tbcode are not used here; they are passed through unchanged to every
    /// SendQueryBank call.
    /// </summary>
    private bool isLobby = true;
    private string tbcode = string.Empty;

    private string mDepositValueCache = string.Empty;
    private string mWithdrawValueCache = string.Empty;

    /// <summary>
    /// Minimum number of seconds between two accepted submits under the same ClickOutTime key. The
    /// test is strict, so an elapsed time of exactly 60 is still blocked.
    /// </summary>
    private long m_LIntervalsTime = 60;

    /// <summary>
    /// Wires handlers that live for the whole object lifetime. The back and tab listeners are
    /// instead added and removed on each enable/disable cycle.
    /// </summary>
    private void Start()
    {
        this.m_HistoryRefreshBtnH.onClick.AddListener(new UnityAction(this.OnHistoryRefreshClick));
        this.m_HistoryRefreshBtnV.onClick.AddListener(new UnityAction(this.OnHistoryRefreshClick));

        // The amount labels are Text, not input fields; a Button on each label's parent opens the
        // shared number pad. That parent must carry a Button, or GetComponent returns null and
        // AddListener throws.
        this.m_DepositAmountH.transform.parent.GetComponent<Button>().onClick.AddListener(new UnityAction(this.HandDepositInputTouch));
        this.m_DepositAmountV.transform.parent.GetComponent<Button>().onClick.AddListener(new UnityAction(this.HandDepositInputTouch));

        this.m_WithdrawAmountH.transform.parent.GetComponent<Button>().onClick.AddListener(new UnityAction(this.HandWithdrawInputTouch));
        this.m_WithdrawAmountV.transform.parent.GetComponent<Button>().onClick.AddListener(new UnityAction(this.HandWithdrawInputTouch));

        this.m_DepositSubmitH.onClick.AddListener(new UnityAction(this.HandleDepositSubmitEvent));
        this.m_DepositSubmitV.onClick.AddListener(new UnityAction(this.HandleDepositSubmitEvent));

        this.m_InsertBankSubmitH.onClick.AddListener(new UnityAction(this.HandleInsertBankSubmitEvent));
        this.m_InsertBankSubmitV.onClick.AddListener(new UnityAction(this.HandleInsertBankSubmitEvent));
        this.m_WithdrawSubmitH.onClick.AddListener(new UnityAction(this.HandleWithdrawSubmitEvent));
        this.m_WithdrawSubmitV.onClick.AddListener(new UnityAction(this.HandleWithdrawSubmitEvent));

        // One number pad serves both deposit and withdraw. Its result goes to whichever handler
        // the last touch method assigned to onInputOk.
        mInputNumPage.Init();


        // Assigning onValueChange replaces any earlier handler. The submit handlers read only the
        // H dropdown, so this mirroring lets a choice made in the V copy count.
        m_InsertBankNameH.onValueChange = (str) =>
        {
            m_InsertBankNameV.mCurText.text = str;
        };
        m_InsertBankNameV.onValueChange = (str) =>
        {
            m_InsertBankNameH.mCurText.text = str;
        };


        // The submit handlers read only the H copies, so mirroring each keystroke is what makes
        // text typed into a V field reach validation and the request.
        m_InsertAccountNumberH.onValueChanged.AddListener((str) =>
        {
            m_InsertAccountNumberV.text = str;
        });

        m_InsertAccountNumberV.onValueChanged.AddListener((str) =>
        {
            m_InsertAccountNumberH.text = str;
        });

        // The same character filter goes on both name fields. Only ASCII letters and spaces can be
        // typed; OnDestroy detaches it.
        m_InsertAccountNameH.onValidateInput += ControlStringInputMustCharacter;
        m_InsertAccountNameV.onValidateInput += ControlStringInputMustCharacter;

        // Unlike the number field, the name is mirrored only when editing ends. The H copy takes
        // text typed in V once that field loses focus or the edit is submitted.
        m_InsertAccountNameH.onEndEdit.AddListener((str) =>
        {
            m_InsertAccountNameV.text = str;
        });

        m_InsertAccountNameV.onEndEdit.AddListener((str) =>
        {
            m_InsertAccountNameH.text = str;
        });


        // The password is mirrored on every keystroke, the same way the account number is.
        m_WithdrawPasswordH.onValueChanged.AddListener((str) =>
        {
            m_WithdrawPasswordV.text = str;
        });
        m_WithdrawPasswordV.onValueChanged.AddListener((str) =>
        {
            m_WithdrawPasswordH.text = str;
        });
    }

    private void Update()
    {

    }

    /// <summary>
    /// Detaches the input validators and the three global subscriptions made by OpenBankPage. When
    /// the object is destroyed while active, OnDisable runs first, so it removes the back and tab
    /// listeners before these references are cleared.
    /// </summary>
    private void OnDestroy()
    {
        m_InsertAccountNameH.onValidateInput -= ControlStringInputMustCharacter;
        m_InsertAccountNameV.onValidateInput -= ControlStringInputMustCharacter;

        m_BackButtonH = null;
        m_BackButtonV = null;
        m_BankTapArrayH = null;
        m_BankTapArrayV = null;

        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_BANK_RULES, HandleQueryBankRule);
    }

    /// <summary>
    /// If the page was opened from a game and both portrait autorotations are off, it unlocks all
    /// four orientations. It records that change so OnDisable can restore landscape-only rotation.
    /// </summary>
    private void OnEnable()
    {
        if (m_bIsFromGameIn && Screen.autorotateToPortrait == false && Screen.autorotateToPortraitUpsideDown == false)
        {
            _havenChangeAutoRotate = true;
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = true;
        }
        for (Transform t = this.transform.parent; t != null; t = t.parent)
        {
            Debug.LogError("parent:" + t.name);
        }

        // These adds pair with the removals in OnDisable, so repeated enable/disable cycles keep
        // one listener per button.
        m_BackButtonH.onClick.AddListener(HandleCloseEvent);
        m_BackButtonV.onClick.AddListener(HandleCloseEvent);
        Debug.LogError("addClick");
        // Indexes the V array with the H array's length, so both tab arrays must be the same size.
        for (int i = 0; i < m_BankTapArrayH.Length; ++i)
        {
            EventTriggerListener.Get(m_BankTapArrayH[i].gameObject).onClick += HandleBankTapEvent;
            EventTriggerListener.Get(m_BankTapArrayV[i].gameObject).onClick += HandleBankTapEvent;
        }
    }

    /// <summary>
    /// Restores landscape-only autorotation only when OnEnable changed it for an in-game open, then
    /// removes the listeners OnEnable added.
    /// </summary>
    private void OnDisable()
    {
        if (m_bIsFromGameIn && _havenChangeAutoRotate)
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        Debug.LogError("removeClick");
        m_BackButtonH.onClick.RemoveListener(HandleCloseEvent);
        m_BackButtonV.onClick.RemoveListener(HandleCloseEvent);
        for (int i = 0; i < m_BankTapArrayH.Length; ++i)
        {
            EventTriggerListener.Get(m_BankTapArrayH[i].gameObject).onClick -= HandleBankTapEvent;
            EventTriggerListener.Get(m_BankTapArrayV[i].gameObject).onClick -= HandleBankTapEvent;
        }
    }

    /// <summary>
    /// Entry point for showing the page. isFromGameIn hides tabs 1 and 2 and the withdraw button,
    /// and mustVertical forces the V root and its rotation script on. It ends by sending a rules
    /// query, which HandleQueryBankRule answers.
    /// </summary>
    public void OpenBankPage(bool isFromGameIn, bool isLobby = true, string tbcode = "", bool mustVertical = false)
    {
        if (LoginManager.IsSkin11)
        {
            this.GetComponent<UIWhirlScp>().enabled = false;
        }

        this.m_bIsFromGameIn = isFromGameIn;

        this.isLobby = isLobby;
        this.tbcode = tbcode;

        // Tabs are addressed by array position. Hiding positions 1 and 2 also hides the background
        // Image on the tab row that holds them.
        if (isFromGameIn)
        {
            m_BankTapArrayH[1].gameObject.SetActive(false);
            m_BankTapArrayV[1].gameObject.SetActive(false);
            m_BankTapArrayH[2].gameObject.SetActive(false);
            m_BankTapArrayV[2].gameObject.SetActive(false);

            m_BankTapArrayH[1].transform.parent.GetComponent<Image>().enabled = false;
            m_BankTapArrayV[1].transform.parent.GetComponent<Image>().enabled = false;

            m_WithdrawSubmitH.gameObject.SetActive(false);
            m_WithdrawSubmitV.gameObject.SetActive(false);
        }



        // Subscribes on every call and unsubscribes in OnDestroy; any earlier subscription is
        // removed first, so calling OpenBankPage twice on one instance keeps a single handler.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_BANK_RULES, HandleQueryBankRule);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUEYR_BANK_MSG, HandleQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_DOING_BANK_MSG, HandleDoingBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_BANK_RULES, HandleQueryBankRule);



        // This assignment overrides the earlier skin check. The component is on in vertical mode,
        // and mustVertical turns it on regardless of mode.
        this.transform.GetComponent<UIWhirlScp>().enabled = LoginManager.IsVerticalMode;
        this._mustVertical = mustVertical;
        if (mustVertical)
        {
            this.transform.GetComponent<UIWhirlScp>().enabled = true;
        }

        // The request is built with ruleType 0, serialised with JsonUtility and sent as a JSON
        // string. The reply arrives as EVENT_CMD_QUERY_BANK_RULES.
        CS_CMD_BANK_RULE cs_cmd_bank_rule = new CS_CMD_BANK_RULE
        {
            cmd = (int)ClientProto.command.CMD_QUERY_BANK_RULES,
            body = new CS_CMD_BANK_RULE_body
            {
                ruleType = 0
            }
        };

        string json = JsonUtility.ToJson(cs_cmd_bank_rule);
        NetworkManager.Send(json);
    }

    /// <summary>
    /// Pushes an OK-only message box with the localised notice title; HandleMessageBoxEvent pops it
    /// again when it is dismissed.
    /// </summary>
    private void OpenMessageBox(string strContent)
    {
        string title = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE);

        GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        if (go != null)
        {
            UIMessageBoxPage messageBoxPage = go.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                messageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, title, strContent, HandleMessageBoxEvent);
            }
        }
    }

    private void HandleMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// Callback for the OK box after a successful insert. It hides both insert panels, pops the
    /// box, and re-sends query type 1 so the first tab reloads with the new account.
    /// </summary>
    private void HandleMessageBoxEventInsertBankOk(enBoxType eType)
    {
        Debug.LogError("inserBanskcallBack:");
        m_InsertBankPageH.gameObject.SetActive(false);
        m_InsertBankPageV.gameObject.SetActive(false);

        UGUITools.Pop(UGUITools.S_MESSAGEBOX);

        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(1, isLobby, tbcode);
    }

    /// <summary>
    /// Returns false for null, empty or whitespace-only text; for example, "  " trims to length 0
    /// and fails.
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
    /// Returns the date as yyyy-MM-dd only when DateTime.TryParse succeeds and the string contains
    /// digits/digits/four digits; otherwise it returns null. The regex is not anchored, so a match
    /// anywhere in the string is enough. The caller passes a culture short-date string, so a
    /// short-date format without slashes and a four-digit year yields null.
    /// </summary>
    public string checkDateIsRight(string str)
    {
        DateTime time;
        if (DateTime.TryParse(str, out time))
        {
            string pattern = @"(\d{1,2})/(\d{1,2})/(\d{4})";
            Regex regex = new Regex(pattern);
            if (regex.IsMatch(str))
            {
                return time.ToString("yyyy-MM-dd");
            }

            return null;
        }

        return null;
    }

    /// <summary>
    /// Trims the text and removes commas before parsing, so "1,250,000" becomes 1250000. Unparsable
    /// text returns -1. Text such as "-5" parses as negative, and callers reject every result below
    /// zero, while 0 is accepted.
    /// </summary>
    private long checkIsLong(string str)
    {
        string strCheck = str.Trim().Replace(",", string.Empty);
        long lValue = -1;
        if (long.TryParse(strCheck, out lValue))
        {
            return lValue;
        }

        return -1;
    }

    /// <summary>
    /// Compares the exact length without trimming. The digits-only check runs first, so the text
    /// reaching this point holds no whitespace.
    /// </summary>
    private bool checkStringLength(string str, int length)
    {
        if (str.Length == length)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Requires one or more ASCII digits and nothing else: "" and "12a" fail, "0042" passes.
    /// </summary>
    private bool checkStringMustNumber(string str)
    {
        string pattern = @"^[0-9]+$";
        Regex regex = new Regex(pattern);
        return regex.IsMatch(str);
    }

    /// <summary>
    /// Each group may be empty, so the pattern accepts any mix of ASCII letters and whitespace:
    /// "Ann  Lee", "Ann " and "" all match. Emptiness is caught by the null check that runs first.
    /// </summary>
    private bool checkStringMustCharacter(string str)
    {
        string pattern = @"^[a-zA-Z]*(\s[a-zA-Z]*)*$";
        Regex regex = new Regex(pattern);
        return regex.IsMatch(str);
    }


    /// <summary>
    /// Used as InputField.onValidateInput: returning '\0' makes the field drop the typed character,
    /// so only a-z, A-Z and space are inserted.
    /// </summary>
    private char ControlStringInputMustCharacter(string text, int charIndex, char addedChar)
    {
        if (('a' <= addedChar && addedChar <= 'z') || ('A' <= addedChar && addedChar <= 'Z') || addedChar == ' ')
        {

        }
        else
        {
            //...清除这个字符
            addedChar = '\0';
        }
        return addedChar;
    }

    /// <summary>
    /// Pops both bank page stack entries, whichever one was pushed, then asks the lobby for a
    /// balance refresh.
    /// </summary>
    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_BANKPAGE);
        UGUITools.Pop(UGUITools.S_BANKPAGEFORVERTICAL);
        LMMonoSingleton<LobbyManager>.GetInstance().SendCheckBalance();
    }

    /// <summary>
    /// The tapped GameObject's name must be an integer index such as "2", or int.Parse throws.
    /// Every sibling in both tab rows needs "Image" and "Text" children. All highlights are
    /// cleared, then the chosen index is highlighted in both rows, and query type index + 1 is
    /// sent. Tab "2" therefore sends type 3.
    /// </summary>
    private void HandleBankTapEvent(GameObject obj, PointerEventData eventData)
    {
        int iIndex = int.Parse(obj.name);

        Transform objParentH = m_BankTapArrayH[iIndex].transform.parent;
        for (int i = 0; i < objParentH.childCount; ++i)
        {
            GameObject imgObj = objParentH.GetChild(i).Find("Image").gameObject;
            if (imgObj != null)
            {
                imgObj.SetActive(false);
            }

            GameObject textObj = objParentH.GetChild(i).Find("Text").gameObject;
            if (textObj != null)
            {
                Text tabText = textObj.GetComponent<Text>();
                if (tabText != null)
                {
                    tabText.color = Color.black;
                }
            }
        }


        Transform objParentV = m_BankTapArrayV[iIndex].transform.parent;
        for (int i = 0; i < objParentV.childCount; ++i)
        {
            GameObject imgObj = objParentV.GetChild(i).Find("Image").gameObject;
            if (imgObj != null)
            {
                imgObj.SetActive(false);
            }

            GameObject textObj = objParentV.GetChild(i).Find("Text").gameObject;
            if (textObj != null)
            {
                Text tabText = textObj.GetComponent<Text>();
                if (tabText != null)
                {
                    tabText.color = Color.black;
                }
            }
        }


        GameObject imageObjH = m_BankTapArrayH[iIndex].transform.Find("Image").gameObject;
        if (imageObjH != null)
        {
            imageObjH.SetActive(true);
        }

        GameObject imageObjV = m_BankTapArrayV[iIndex].transform.Find("Image").gameObject;
        if (imageObjV != null)
        {
            imageObjV.SetActive(true);
        }

        // Only the tapped object's label turns white; the same tab's label in the other row keeps
        // the black set above.
        GameObject texObj = obj.transform.Find("Text").gameObject;
        if (texObj != null)
        {
            Text tappedText = texObj.GetComponent<Text>();
            if (tappedText != null)
            {
                tappedText.color = Color.white;
            }
        }

        // Each call sends its own query, so callers that tap the H and V copies in turn send two
        // identical queries.
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(iIndex + 1, isLobby, tbcode);
    }

    /// <summary>
    /// Pops the wait page, then checks the reply fields in a fixed order. The first non-null one
    /// decides which single panel is refreshed, and the rest are ignored. args must be an
    /// EventArgs_QueryBank, or the cast throws.
    /// </summary>
    private void HandleQueryBankEvent(int iEventID, object args)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        EventArgs_QueryBank eventArgs = (EventArgs_QueryBank)args;
        Debug.LogError("handQueryBankEvent" + (eventArgs.mBankBonus != null) + ":" + (eventArgs.mBankDesposit != null) + ":" + (eventArgs.mBankWithDraw != null) + ":" + (eventArgs.mBankHistory != null) + ":" + (eventArgs.mQueryBank != null));
        if (eventArgs.mBankBonus != null)
        {
            this.ProcessQueryBonus(eventArgs.mBankBonus);
        }
        else if (eventArgs.mBankDesposit != null)
        {
            this.ProcessQueryDesposit(eventArgs.mBankDesposit);
        }
        else if (eventArgs.mBankWithDraw != null)
        {
            this.ProcessQueryWithdraw(eventArgs.mBankWithDraw);
        }
        else if (eventArgs.mBankHistory != null)
        {
            this.ProcessQueryHistory(eventArgs.mBankHistory);
        }
        else if (eventArgs.mQueryBank != null)
        {
            this.ProcessQueryBank(eventArgs.mQueryBank);
        }
        else if (eventArgs.mBankNameLength != null)
        {
            this.ProcessQueryBankNameLength(eventArgs.mBankNameLength);
        }
    }

    /// <summary>
    /// Handles insert, deposit and withdraw results. A failure shows the server's errmsg and leaves
    /// strMessage empty, so the shared box below is skipped. A success shows a localised OK box.
    /// </summary>
    private void HandleDoingBankEvent(int iEventID, object args)
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);

        EventArgs_DoingBank eventArgs = (EventArgs_DoingBank)args;
        string strMessage = string.Empty;
        Debug.LogError("insertBack:" + eventArgs.mInsertBank + ":" + eventArgs.mBankDesposit + ":" + eventArgs.mBankWithDraw);
        bool bIsOkContent = false;
        if (eventArgs.mInsertBank != null)
        {
            Debug.LogError("inserBansk:" + eventArgs.mInsertBank.body.result);
            if (eventArgs.mInsertBank.body.result)
            {
                // Only a successful insert flags the box to use HandleMessageBoxEventInsertBankOk,
                // which hides the insert form and reloads tab 1 once the box is dismissed.
                bIsOkContent = true;
                strMessage = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_INSERT_BANK_OK);
            }
            else
            {
                strMessage = string.Empty;
                GameManager.ShowReasonType(eventArgs.mInsertBank.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
            }

        }
        else if (eventArgs.mBankDesposit != null)
        {
            if (eventArgs.mBankDesposit.body.result)
            {
                strMessage = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DOING_DEPOSIT_OK);

                // Re-taps tab 2 in both rows so the history query runs and the new entry appears.
                HandleBankTapEvent(m_BankTapArrayH[2].gameObject, null);
                HandleBankTapEvent(m_BankTapArrayV[2].gameObject, null);
            }
            else
            {
                strMessage = string.Empty;
                GameManager.ShowReasonType(eventArgs.mBankDesposit.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
            }
        }
        else if (eventArgs.mBankWithDraw != null)
        {
            if (eventArgs.mBankWithDraw.body.result)
            {
                strMessage = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DOING_WITHDRAW_OK);



                HandleBankTapEvent(m_BankTapArrayH[2].gameObject, null);
                HandleBankTapEvent(m_BankTapArrayV[2].gameObject, null);
            }
            else
            {
                strMessage = string.Empty;
                GameManager.ShowReasonType(eventArgs.mBankWithDraw.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
            }
        }

        if (string.IsNullOrEmpty(strMessage) == false)
        {
            GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX);
            if (go != null)
            {
                UIMessageBoxPage messageBoxPage = go.GetComponent<UIMessageBoxPage>();
                if (messageBoxPage != null)
                {
                    if (bIsOkContent == true)
                    {
                        messageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), strMessage, HandleMessageBoxEventInsertBankOk);
                    }
                    else
                    {
                        messageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), strMessage, HandleMessageBoxEvent);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the H root always. The V root appears only in vertical mode or when mustVertical is
    /// set. Either branch leads to query type 1: it is sent now when the rule text is empty, or
    /// after the announcement closes.
    /// </summary>
    private void HandleQueryBankRule(int iEventID, object args)
    {
        EventArgs_BankRule eventArgs = (EventArgs_BankRule)args;
        if (eventArgs.m_BankRule.body.result)
        {
            m_BankRootH.SetActive(true);
            if (_mustVertical)
            {
                m_BankRootV.SetActive(_mustVertical);
            }
            else
            {
                m_BankRootV.SetActive(LoginManager.IsVerticalMode);
            }

            if (string.IsNullOrEmpty(eventArgs.m_BankRule.body.content))
            {

                LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(1, isLobby, tbcode);
            }
            else
            {

                ShowAnnouncePage(eventArgs.m_BankRule.body.content);
            }
        }
        else
        {
            GameManager.ShowReasonType(eventArgs.m_BankRule.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
        }
    }

    /// <summary>
    /// A result of false pops the wait page and shows errmsg. isShowInsertBank opens the insert
    /// form and asks for the bank list that fills its dropdowns; otherwise nothing changes.
    /// </summary>
    private void ProcessQueryBank(SC_CMD_QUERY_BANK queryBank)
    {
        if (queryBank.body.result == false)
        {
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            GameManager.ShowReasonType(queryBank.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
        }
        else
        {
            if (queryBank.body.isShowInsertBank == true)
            {
                m_InsertBankPageH.gameObject.SetActive(true);
                m_InsertBankPageV.gameObject.SetActive(true);

                LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBankNameLength();
            }
            else
            {

            }
        }
    }
    /// <summary>
    /// Bank names with their required account-number lengths. It is filled by
    /// ProcessQueryBankNameLength and read by the insert submit, and it stays null until that reply
    /// arrives.
    /// </summary>
    private bankNameLengthInfo[] _bankNameAndLengthInfo;
    /// <summary>
    /// On failure or a missing list it pops the bank page instead of the wait page. On success it
    /// rebuilds both dropdowns from the list, skipping empty names, which stay in the array but
    /// never appear as options.
    /// </summary>
    private void ProcessQueryBankNameLength(SC_CMD_QUERY_BANK_NAME_LENGTH queryBankNameLength)
    {
        if (queryBankNameLength.body.result == false)
        {
            UGUITools.Pop(UGUITools.S_BANKPAGE);
            GameManager.ShowReasonType(queryBankNameLength.body.errmsg, GameManager.enMessageType.enType_Box, string.Empty);
        }
        else
        {
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            if (queryBankNameLength.body.bank == null)
            {
                UGUITools.Pop(UGUITools.S_BANKPAGE);
                GameManager.ShowReasonType("Something Error", GameManager.enMessageType.enType_Box, string.Empty);
            }
            else
            {
                _bankNameAndLengthInfo = queryBankNameLength.body.bank;

                m_InsertBankNameH.Clear();
                m_InsertBankNameV.Clear();
                for (int i = 0; i < _bankNameAndLengthInfo.Length; ++i)
                {
                    if (string.IsNullOrEmpty(_bankNameAndLengthInfo[i].bankName) == false)
                    {
                        m_InsertBankNameH.AddOneOption(_bankNameAndLengthInfo[i].bankName);
                        m_InsertBankNameV.AddOneOption(_bankNameAndLengthInfo[i].bankName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens both bonus panels and removes stale rows; ProcessQueryBonus fills them later.
    /// </summary>
    private void HandleDepositBonusEvent()
    {
        mDepositBonusPageH.gameObject.SetActive(true);
        mDepositBonusPageV.gameObject.SetActive(true);

        ClearAllBonus();
    }

    /// <summary>
    /// Points the shared number pad at the deposit callback before opening it, so the next
    /// confirmed amount lands in the deposit labels.
    /// </summary>
    private void HandDepositInputTouch()
    {
        mInputNumPage.onInputOk = HandDepositInputOk;
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// The amount is shown with thousands separators. checkIsLong strips only commas, so submission
    /// can read this text back only when the separator is a comma.
    /// </summary>
    private void HandDepositInputOk(long amount)
    {
        m_DepositAmountH.text = MoneyConvert.GetThousandsSeparator(amount);
        m_DepositAmountV.text = MoneyConvert.GetThousandsSeparator(amount);
    }

    /// <summary>
    /// The throttle runs before validation and records the time as soon as it passes, so a rejected
    /// amount still starts the wait. Only the H label and H date picker are read; the V copies hold
    /// the same values because every update writes both.
    /// </summary>
    private void HandleDepositSubmitEvent()
    {
        if (!ClickOutTime("TIME_CLICL_DEPOSIT")) return;

        string tip = null;
        if (checkStringNotNull(m_DepositAmountH.text) == false)
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (checkIsLong(m_DepositAmountH.text) < 0)
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_NUMBER);
        }
        if (null == tip)
        {
            // The date is the H picker's value as a culture short-date string, converted by
            // checkDateIsRight, which may yield null.
            LMMonoSingleton<LobbyManager>.GetInstance().SendDoingDeposit(checkIsLong(m_DepositAmountH.text), checkDateIsRight(mDepositDateH.DateTime.ToString("d")));
        }
        else
        {
            GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (go != null)
            {
                UITipsPage tipsPage = go.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(tip, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Fills both copies from the reply and shows only the deposit panel. DateTime.Parse throws on
    /// a date string it cannot read. The amount is written without separators, which checkIsLong
    /// reads either way.
    /// </summary>
    private void ProcessQueryDesposit(SC_CMD_QUERY_BANK_DEPOSIT queryBank)
    {
        ClearAllDeposit();

        m_DepositYourBankNameH.text = queryBank.body.yourBank.bankName;
        m_DepositYourBankNameV.text = queryBank.body.yourBank.bankName;

        m_DepositYourAccountNumberH.text = queryBank.body.yourBank.accNumber;
        m_DepositYourAccountNumberV.text = queryBank.body.yourBank.accNumber;

        m_DepositYourAccountNameH.text = queryBank.body.yourBank.accName;
        m_DepositYourAccountNameV.text = queryBank.body.yourBank.accName;

        m_DepositTransToBankNameH.text = queryBank.body.transToBan.bankName;
        m_DepositTransToBankNameV.text = queryBank.body.transToBan.bankName;

        m_DepositTransToAccountNumberH.text = queryBank.body.transToBan.accNumber;
        m_DepositTransToAccountNumberV.text = queryBank.body.transToBan.accNumber;

        m_DepositTransToAccountNameH.text = queryBank.body.transToBan.accName;
        m_DepositTransToAccountNameV.text = queryBank.body.transToBan.accName;

        mDepositDateH.DateTime = DateTime.Parse(queryBank.body.date);
        mDepositDateV.DateTime = DateTime.Parse(queryBank.body.date);

        m_DepositAmountH.text = queryBank.body.depositAmount.ToString();
        m_DepositAmountV.text = queryBank.body.depositAmount.ToString();

        m_WithdrawPageH.gameObject.SetActive(false);
        m_WithdrawPageV.gameObject.SetActive(false);

        m_DepositPageH.gameObject.SetActive(true);
        m_DepositPageV.gameObject.SetActive(true);

        m_HistoryPageH.gameObject.SetActive(false);
        m_HistoryPageV.gameObject.SetActive(false);
    }

    /// <summary>
    /// Empties every deposit field and resets both pickers to today so no value from an earlier
    /// reply survives.
    /// </summary>
    private void ClearAllDeposit()
    {
        m_DepositYourBankNameH.text = string.Empty;
        m_DepositYourBankNameV.text = string.Empty;

        m_DepositYourAccountNumberH.text = string.Empty;
        m_DepositYourAccountNumberV.text = string.Empty;

        m_DepositYourAccountNameH.text = string.Empty;
        m_DepositYourAccountNameV.text = string.Empty;

        m_DepositTransToBankNameH.text = string.Empty;
        m_DepositTransToBankNameV.text = string.Empty;

        m_DepositTransToAccountNumberH.text = string.Empty;
        m_DepositTransToAccountNumberV.text = string.Empty;

        m_DepositTransToAccountNameH.text = string.Empty;
        m_DepositTransToAccountNameV.text = string.Empty;

        mDepositDateH.DateTime = DateTime.Today;
        mDepositDateV.DateTime = DateTime.Today;

        m_DepositAmountH.text = string.Empty;
        m_DepositAmountV.text = string.Empty;
    }

    /// <summary>
    /// Checks run in order and the first failure becomes the tip. A missing bank choice, or a name
    /// not found in the list, returns with no message. The length check then compares against the
    /// chosen bank's required length: a bank needing 10 digits with 9 typed gets a tip with
    /// {BANKNAME} and {LENGTH} filled in.
    /// </summary>
    private void HandleInsertBankSubmitEvent()
    {
        string tip = null;
        if (checkStringNotNull(m_InsertAccountNameH.text) == false)
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (checkStringMustCharacter(m_InsertAccountNameH.text) == false) //因为改了输入类型，现在不可能出现错误
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_CHARACTER);
        }
        else if (checkStringNotNull(m_InsertAccountNumberH.text) == false)
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (checkStringMustNumber(m_InsertAccountNumberH.text) == false)
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_NUMBER);
        }
        else
        {
            string strBankName = m_InsertBankNameH.mCurText.text;

            if (string.IsNullOrEmpty(strBankName))
            {
                return;
            }

            int tempIndex = -1;
            for (int i = 0; i < _bankNameAndLengthInfo.Length; ++i)
            {
                if (_bankNameAndLengthInfo[i].bankName.CompareTo(strBankName) == 0)
                {
                    tempIndex = i;
                    break;
                }
            }
            if (tempIndex == -1)
            {
                return;
            }

            //检查账户长度是否正确
            int accNumberLength = _bankNameAndLengthInfo[tempIndex].accNumberLength;
            if (this.checkStringLength(this.m_InsertAccountNumberH.text, accNumberLength) == false)
            {
                tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_INSERT_BANK_ACCNUMBER_LENGTH);

                tip = tip.Replace("{BANKNAME}", strBankName);
                tip = tip.Replace("{LENGTH}", accNumberLength.ToString());
            }
        }

        if (null == tip)
        {
            // Sends the H values. The account number is trimmed, which changes nothing after the
            // digits-only check, and the name is sent as typed.
            bankInfo info = new bankInfo();
            info.bankName = m_InsertBankNameH.mCurText.text;
            info.accNumber = m_InsertAccountNumberH.text.Trim();
            info.accName = m_InsertAccountNameH.text;
            LMMonoSingleton<LobbyManager>.GetInstance().SendInsertBank(info);
        }
        else
        {
            GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (go != null)
            {
                UITipsPage tipsPage = go.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(tip, 1.0f);
                }
            }
        }

    }

    /// <summary>
    /// Points the shared number pad at the withdraw callback, replacing any deposit callback set
    /// earlier.
    /// </summary>
    private void HandWithdrawInputTouch()
    {
        mInputNumPage.onInputOk = HandWithdrawInputOk;
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }

    private void HandWithdrawInputOk(long amount)
    {
        m_WithdrawAmountH.text = MoneyConvert.GetThousandsSeparator(amount);
        m_WithdrawAmountV.text = MoneyConvert.GetThousandsSeparator(amount);
    }

    /// <summary>
    /// Throttled like deposit, but under its own key. A valid amount is compared with the cached
    /// balance: with a balance of 500000, "600,000" parses to 600000 and is refused, while an
    /// amount equal to the balance is sent.
    /// </summary>
    private void HandleWithdrawSubmitEvent()
    {
        if (!ClickOutTime("TIME_CLICL_WITHDRAW")) return;

        string tip = null;
        if (checkStringNotNull(m_WithdrawAmountH.text) == false)
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (checkIsLong(m_WithdrawAmountH.text) < 0)
        {
            tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_CHECK_STRING_MUST_NUMBER);
        }

        if (null == tip)
        {
            long withdrawAmount = checkIsLong(m_WithdrawAmountH.text);
            if (withdrawAmount > mQueryWithdrawCache.body.balance)
            {
                tip = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BANK_WITHDRAW_BALANCE);
            }
            else
            {
                LMMonoSingleton<LobbyManager>.GetInstance().SendDoingWithdraw(withdrawAmount);
            }
        }

        if (null != tip)
        {
            GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (go != null)
            {
                UITipsPage tipsPage = go.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(tip, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Caches the reply for the balance check, fills both copies, clears the password and amount,
    /// and shows only the withdraw panel.
    /// </summary>
    private void ProcessQueryWithdraw(SC_CMD_QUERY_BANK_WITHDRAW queryBank)
    {
        ClearAllWithdraw();
        mQueryWithdrawCache = queryBank;

        m_WithdrawBankNameH.text = queryBank.body.bank.bankName;
        m_WithdrawBankNameV.text = queryBank.body.bank.bankName;

        m_WithdrawAccountNumberH.text = queryBank.body.bank.accNumber;
        m_WithdrawAccountNumberV.text = queryBank.body.bank.accNumber;

        m_WithdrawAccountNameH.text = queryBank.body.bank.accName;
        m_WithdrawAccountNameV.text = queryBank.body.bank.accName;

        m_WithdrawBalanceH.text = MoneyConvert.GetThousandsSeparator(queryBank.body.balance);
        m_WithdrawBalanceV.text = MoneyConvert.GetThousandsSeparator(queryBank.body.balance);

        m_WithdrawPasswordH.text = string.Empty;
        m_WithdrawPasswordV.text = string.Empty;

        m_WithdrawAmountH.text = string.Empty;
        m_WithdrawAmountV.text = string.Empty;

        m_WithdrawPageH.gameObject.SetActive(true);
        m_WithdrawPageV.gameObject.SetActive(true);

        m_DepositPageH.gameObject.SetActive(false);
        m_DepositPageV.gameObject.SetActive(false);

        m_HistoryPageH.gameObject.SetActive(false);
        m_HistoryPageV.gameObject.SetActive(false);
    }

    private void ClearAllWithdraw()
    {
        m_WithdrawBankNameH.text = string.Empty;
        m_WithdrawBankNameV.text = string.Empty;

        m_WithdrawAccountNumberH.text = string.Empty;
        m_WithdrawAccountNumberV.text = string.Empty;

        m_WithdrawAccountNameH.text = string.Empty;
        m_WithdrawAccountNameV.text = string.Empty;

        m_WithdrawBalanceH.text = string.Empty;
        m_WithdrawBalanceV.text = string.Empty;

        m_WithdrawPasswordH.text = string.Empty;
        m_WithdrawPasswordV.text = string.Empty;

        m_WithdrawAmountH.text = string.Empty;
        m_WithdrawAmountV.text = string.Empty;
    }

    /// <summary>
    /// Refreshing history is the same as tapping tab 2 in both rows, which sends query type 3.
    /// </summary>
    private void OnHistoryRefreshClick()
    {
        this.HandleBankTapEvent(m_BankTapArrayH[2].gameObject, null);
        this.HandleBankTapEvent(m_BankTapArrayV[2].gameObject, null);
    }

    /// <summary>
    /// Rebuilds the history list with an H row and a V row for each transaction, so both containers
    /// gain the same number of children. Destroy takes effect at the end of the frame, so the new
    /// rows are appended after old ones that are still present.
    /// </summary>
    private void ProcessQueryHistory(SC_CMD_QUERY_BANK_STATUS queryBank)
    {
        ClearAllHistory();

        GameObject itemObj = null;

        int childCount = queryBank.body.trans.Length;

        for (int i = 0; i < childCount; ++i)
        {
            itemObj = UnityEngine.Object.Instantiate(m_HistoryItemTemplateH);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_HistoryItemContentH.transform);
            itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
            itemObj.transform.localPosition = Vector3.zero;

            itemObj.transform.Find("time").GetComponent<Text>().text = queryBank.body.trans[i].time;
            itemObj.transform.Find("depositWithdraw").GetComponent<Text>().text = queryBank.body.trans[i].ket;
            itemObj.transform.Find("amount").GetComponent<Text>().text = queryBank.body.trans[i].nominal;
            itemObj.transform.Find("status").GetComponent<Text>().text = queryBank.body.trans[i].status;

            itemObj = UnityEngine.Object.Instantiate(m_HistoryItemTemplateV);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_HistoryItemContentV.transform);
            // The V row is scaled to 0.65 and its rotation reset, while the H row keeps unit
            // scale.
            itemObj.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            itemObj.transform.Find("time").GetComponent<Text>().text = queryBank.body.trans[i].time;
            itemObj.transform.Find("depositWithdraw").GetComponent<Text>().text = queryBank.body.trans[i].ket;
            itemObj.transform.Find("amount").GetComponent<Text>().text = queryBank.body.trans[i].nominal;
            itemObj.transform.Find("status").GetComponent<Text>().text = queryBank.body.trans[i].status;
        }

        m_WithdrawPageH.gameObject.SetActive(false);
        m_WithdrawPageV.gameObject.SetActive(false);

        m_DepositPageH.gameObject.SetActive(false);
        m_DepositPageV.gameObject.SetActive(false);

        m_HistoryPageH.gameObject.SetActive(true);
        m_HistoryPageV.gameObject.SetActive(true);
    }

    /// <summary>
    /// Walks backwards over the H child count and destroys the same index in V, so both containers
    /// must hold equal counts, which the paired inserts keep.
    /// </summary>
    private void ClearAllHistory()
    {
        for (int i = m_HistoryItemContentH.transform.childCount - 1; i >= 0; --i)
        {
            UnityEngine.Object.Destroy(m_HistoryItemContentH.transform.GetChild(i).gameObject);
            UnityEngine.Object.Destroy(m_HistoryItemContentV.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Builds bonus rows in H/V pairs like the history list. It does not change which panel is
    /// visible.
    /// </summary>
    private void ProcessQueryBonus(SC_CMD_QUERY_BANK_BONUS queryBank)
    {
        ClearAllBonus();

        GameObject itemObj = null;

        int childCount = queryBank.body.bonus.Length;

        for (int i = 0; i < childCount; ++i)
        {
            itemObj = UnityEngine.Object.Instantiate(m_BonusItemTemplateH);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_BonusItemContentH.transform);
            itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.Find("date").GetComponent<Text>().text = queryBank.body.bonus[i].time;
            itemObj.transform.Find("amount").GetComponent<Text>().text = queryBank.body.bonus[i].amount.ToString();
            itemObj.transform.Find("bonus").GetComponent<Text>().text = queryBank.body.bonus[i].bonus.ToString();

            itemObj = UnityEngine.Object.Instantiate(m_BonusItemTemplateV);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_BonusItemContentV.transform);
            itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.Find("date").GetComponent<Text>().text = queryBank.body.bonus[i].time;
            itemObj.transform.Find("amount").GetComponent<Text>().text = queryBank.body.bonus[i].amount.ToString();
            itemObj.transform.Find("bonus").GetComponent<Text>().text = queryBank.body.bonus[i].bonus.ToString();
        }
    }

    private void ClearAllBonus()
    {
        for (int i = m_BonusItemContentH.transform.childCount - 1; i >= 0; --i)
        {
            UnityEngine.Object.Destroy(m_BonusItemContentH.transform.GetChild(i).gameObject);
            UnityEngine.Object.Destroy(m_BonusItemContentV.transform.GetChild(i).gameObject);
        }
    }

    private void HandleCloseBonusEvent()
    {
        mDepositBonusPageH.gameObject.SetActive(false);
        mDepositBonusPageV.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores one timestamp per key in PlayerPrefs as whole seconds since the 1970 epoch, so it
    /// survives restarts. A missing key reads as "0" and passes. For example, a stored 1000 with
    /// the current time at 1045 gives 45, which is not above 60, so the box is shown and false is
    /// returned. On a pass it stores the current time and returns true.
    /// </summary>
    private bool ClickOutTime(string prefabName)
    {
        long lLastTime = long.Parse(PlayerPrefs.GetString(prefabName, "0"));
        DateTime timeLast = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTime.Now.Kind).AddSeconds(lLastTime);

        long lPass = Convert.ToInt64((System.DateTime.Now - timeLast).TotalSeconds);
        if (lPass > m_LIntervalsTime)
        {
            DateTime timeNow = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTime.Now.Kind);
            long lTimeNow = Convert.ToInt64((System.DateTime.Now - timeNow).TotalSeconds);
            PlayerPrefs.SetString(prefabName, lTimeNow.ToString());
            return true;
        }

        string _tips = "The interval between two clicks of the button is one minute.";
        GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        if (go)
        {
            UIMessageBoxPage tipsPage = go.GetComponent<UIMessageBoxPage>();
            tipsPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, "Please wait", _tips, (type)=> {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
            });
        }
        return false;
    }




    /// <summary>
    /// Fills both text copies and adds listeners that close the page and link the two scroll
    /// positions. The adds are undone only by CloseAnnouncePage, so each show needs a matching
    /// close to avoid stacked listeners.
    /// </summary>
    private void ShowAnnouncePage(string content)
    {
        this.m_AnnouncePageH.SetActive(true);
        this.m_AnnouncePageV.SetActive(true);
        m_AnnounceValueTextH.text = content;
        m_AnnounceValueTextV.text = content;

        this.m_AnnounceYesButtonH.onClick.AddListener(() =>
        {
            this.CloseAnnouncePage(true);
        });
        this.m_AnnounceYesButtonV.onClick.AddListener(() =>
        {
            this.CloseAnnouncePage(true);
        });

        this.m_AnnounceCloseButtonH.onClick.AddListener(() =>
        {
            this.CloseAnnouncePage(true);
        });
        this.m_AnnounceCloseButtonV.onClick.AddListener(() =>
        {
            this.CloseAnnouncePage(true);
        });

        this.m_AccounceScrollRectH.onValueChanged.AddListener((Vector2 v2) =>
        {
            this.m_AccounceScrollRectV.normalizedPosition = v2;
        });
        this.m_AccounceScrollRectV.onValueChanged.AddListener((Vector2 v2) =>
        {
            this.m_AccounceScrollRectH.normalizedPosition = v2;
        });
    }

    /// <summary>
    /// Hides and empties both copies and strips every listener added by ShowAnnouncePage. When
    /// isSendMessage is true it sends query type 1, the same request HandleQueryBankRule sends when
    /// the rule text is empty.
    /// </summary>
    private void CloseAnnouncePage(bool isSendMessage)
    {
        this.m_AnnouncePageH.SetActive(false);
        this.m_AnnouncePageV.SetActive(false);
        m_AnnounceValueTextH.text = string.Empty;
        m_AnnounceValueTextV.text = string.Empty;

        m_AnnounceYesButtonH.onClick.RemoveAllListeners();
        m_AnnounceYesButtonV.onClick.RemoveAllListeners();

        m_AnnounceCloseButtonH.onClick.RemoveAllListeners();
        m_AnnounceCloseButtonV.onClick.RemoveAllListeners();

        m_AccounceScrollRectH.onValueChanged.RemoveAllListeners();
        m_AccounceScrollRectV.onValueChanged.RemoveAllListeners();

        if (isSendMessage == true)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryBank(1, isLobby, tbcode);
        }
    }


}
