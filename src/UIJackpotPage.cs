/*
 * Shows a jackpot winners list for one of two games. Awake captions and wires the buttons;
 * OpenJackpotPage or a game button sends a win-list query ("4" or "5"), and the reply comes back
 * through the global event handler. The handler stores the reply in mShowData, relabels the four
 * tabs for the chosen game and shows tab 0. SelectBar highlights one tab and fills the content
 * rows from the matching jackpot group. While mShowData is null no reply has arrived, and tab
 * clicks are ignored.
 */
using UnityEngine;
using ClientProto;
using UnityEngine.UI;

public class UIJackpotPage : MonoBehaviour
{
    private Color mBarTextChooseColor = new Color(1f, 1f, 1f, 1f);
    private Color mBarTextNotChooseColor = new Color(95f / 255f, 142f / 255f, 222f / 255f, 255f / 255f);
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private GameObject mWaitCircle;
    [SerializeField]
    private Transform[] mTapBar;        // Bar表tabbar  : 0 皇家同花顺    1 同花顺   2 四条     3 满堂红
    [SerializeField]
    private Transform[] mContent;   // 显示内容
    [SerializeField]
    private Button mTexasItemButton;         // 德克萨斯按钮
    [SerializeField]
    private Button mDuominoButton;           // 多米诺按钮


    /// <summary>
    /// Starts as DEFAULT, which RecetWinTextStrs labels the same way as TEXAS. The game buttons set
    /// it before sending their query, so the reply handler picks that game's texts.
    /// </summary>
    private enCurGame mENCurGame;            // 当前请求的 Jackpot 游戏
    /// <summary>
    /// Four entries indexed by tab; both SetTopBarText and SelectBar read it, so it must be rebuilt
    /// before either runs.
    /// </summary>
    private string[] mWinTypeStrs;           // 当前游戏 赢类型的显示文本
    /// <summary>
    /// Latest win-list reply; null until a reply arrives, and initUI clears it again.
    /// </summary>
    private SC_CMD_QUERY_JACKPOT_WINLIST mShowData;


    private enum enCurGame
    {
        DEFAULT = 0,
        TEXAS = 1,
        DOMINO = 2,
    }
    private void Awake()
    {
        mTexasItemButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_TITLE);
        mDuominoButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_TITLE);
		// Paired with the unsubscribe in OnDestroy so the handler is not called on a destroyed
		// page.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent( GlobalEventDef.EVENT_CMD_QUERY_JACKPOT_WINLIST, HandleQueryJackpotWinList );
        mTapBar[0].GetComponent<Button>().onClick.AddListener(OnClickTabbar_0);
        mTapBar[1].GetComponent<Button>().onClick.AddListener(OnClickTabbar_1);
        mTapBar[2].GetComponent<Button>().onClick .AddListener (OnClickTabbar_2);
        mTapBar[3].GetComponent<Button>().onClick.AddListener(OnClickTabbar_3);
        // The lambdas pass the pressed button's own GameObject so ChangeButtonMark can tell which
        // one was pressed.
        mTexasItemButton.onClick.AddListener(() => { HandleTexasEvent(mTexasItemButton.gameObject); });
        mDuominoButton.onClick.AddListener(() => { HanldDuominoEvent(mDuominoButton.gameObject); });
        // At this point mENCurGame is still DEFAULT, so the tabs get the Texas texts, matching the
        // Texas mark set next.
        RecetWinTextStrs();
        SetTopBarText();
        ChangeButtonMark(mTexasItemButton.gameObject);
    }
    void Start()
    {
    }
    private void OnDestroy()
    {
        mBackButton = null;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent( GlobalEventDef.EVENT_CMD_QUERY_JACKPOT_WINLIST, HandleQueryJackpotWinList );
    }
    void OnEnable()
    {
        // Added here and removed in OnDisable, so repeated enable cycles do not stack extra close
        // handlers.
        mBackButton.onClick.AddListener(this.HandleCloseEvent);
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(this.HandleCloseEvent);
    }

    private void OnClickTabbar_0() { SelectBar(0); }
    private void OnClickTabbar_1() { SelectBar(1); }
    private void OnClickTabbar_2() { SelectBar(2); }
    private void OnClickTabbar_3() { SelectBar(3); }
    // 打开界面
    public void OpenJackpotPage()
    {
        // Runs before the query so the page shows the wait circle and no stale rows while the
        // reply is pending.
        initUI();
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryJackpotWinlist("4");
    }

    private void initUI()
    {
        Debug.LogError("initUI");
        mShowData = null;
        // isInit bypasses the no-data guard, so tab 0 is highlighted even though mShowData was
        // just cleared. With no data the rows are left alone, and the loop below hides them.
        this.SelectBar(0,true);
        for (int i = 0; i < mContent.Length; i++)
        {
            mContent[i].gameObject.SetActive(false);
        }
        mWaitCircle.gameObject.SetActive(true);
    }
    // 发送数据后返回的数据
	public void HandleQueryJackpotWinList(int iEventId,object msg)
    {
        Debug.LogError("HandleQueryJackpotWinList");
        // Assumes the event payload is an EventArgs_jackpotWinList; any other type throws on this
        // cast.
        mShowData = ((EventArgs_jackpotWinList)msg).info;
        mWaitCircle.gameObject.SetActive(false);
        // Must come before SelectBar, which reads mWinTypeStrs[iIndex] for the prize column.
        RecetWinTextStrs();
        SetTopBarText();
        SelectBar(0);
    }
    // 设置topBar的选中
    private void SelectBar(int iIndex , bool isInit = false)
    {
        Debug.LogError("SelectBar：" + iIndex +":"+mShowData);
        // Without a reply, a tab click changes nothing, not even the highlight.
        if (!isInit && mShowData == null)
        {
            return;
        }
        Transform barGo;
        for (int i = 0; i < mTapBar.Length; i++)
        {
            barGo = mTapBar[i];
            if (i == iIndex)
            {
                barGo.Find("Image").gameObject.SetActive(true);
                barGo.Find("Text").GetComponent<Text>().color = mBarTextChooseColor;
            }
            else
            {
                barGo.Find("Image").gameObject.SetActive(false);
                barGo.Find("Text").GetComponent<Text>().color = mBarTextNotChooseColor;
            }
        }
        if (mShowData != null)
        {
            int iItemCount = 0;
            JackPotGroup jackpotGroup = null;
            if (mShowData.body != null && mShowData.body.jackpotGroupList != null)
            {
                for (int i = 0; i < mShowData.body.jackpotGroupList.Length; i++)
                {
                    // Tab index maps to jackPotType index + 1, so tab 0 reads type 1. If several
                    // groups share a type, the last one in the list wins.
                    if (mShowData.body.jackpotGroupList[i].jackPotType == iIndex + 1)
                    {
                        jackpotGroup = mShowData.body.jackpotGroupList[i];
                        iItemCount = mShowData.body.jackpotGroupList[i].itemList == null ? 0 : mShowData.body.jackpotGroupList[i].itemList.Length;
                    }
                }
            }

            int i_useIndex = 0;
            string winTypeStr = mWinTypeStrs[iIndex];
            if (jackpotGroup != null)
            {
                // itemList is read as a ring: nextSaveIndex is the next write slot, so the newest
                // entry sits one before it. For example, with 5 items and nextSaveIndex 2, the
                // rows show items 1, 0, 4, 3, 2; with nextSaveIndex 0 the start wraps to 4.
                i_useIndex = jackpotGroup.nextSaveIndex - 1;
                if (i_useIndex < 0)
                { 
                    i_useIndex = iItemCount - 1;
                }
            }
            for (int i = 0; i < mContent.Length; i++)
            {
                // The number of rows shown is the smaller of the row count and the item count; the
                // remaining rows are hidden.
                if (iItemCount > i)
                {
                    JackPotItem item = jackpotGroup.itemList[i_useIndex];
                    mContent[i].Find("date").GetComponent<Text>().text = item.date;
                    mContent[i].Find("name").GetComponent<Text>().text = item.name;
                    // The prize column always shows the tab's win-type text, not a per-item value.
                    mContent[i].Find("prize").GetComponent<Text>().text = winTypeStr;
                    mContent[i].Find("win").GetComponent<Text>().text = item.win.ToString();
                    mContent[i].Find("roomId").GetComponent<Text>().text = item.roomId.ToString();
                    mContent[i].gameObject.SetActive(true);
                    // Steps back to the next older entry, wrapping from 0 to the last slot.
                    i_useIndex--;
                    if (i_useIndex < 0)
                    { 
                        i_useIndex = iItemCount - 1;
                    }
                }
                else
                {
                    mContent[i].gameObject.SetActive(false);
                }
            }
        }
    }
    // 重设当前游戏对应的赢类型的文本
    private void RecetWinTextStrs()
    {
        // A new array each call; four slots, one per tab.
        mWinTypeStrs = new string[4];
        switch (mENCurGame)
        {
            case enCurGame.TEXAS:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_CARDTYPE_4KIND);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                break;
            case enCurGame.DOMINO:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                break;
            // DEFAULT lands here and gets the same texts as TEXAS.
            default:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_CARDTYPE_4KIND);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                break;
        }
    }
    // 设置Tbbar的文本
    private void SetTopBarText()
    {
        for (int i = 0; i < mTapBar.Length; i++)
        {
            // Indexes mWinTypeStrs by tab, so more than four tabs would run past its four entries.
            mTapBar[i].Find("Text").GetComponent<Text>().text = mWinTypeStrs[i];
        }
    }
    private void HandleCloseEvent()
    {
        Debug.Log("关闭 Jackpot");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_JACKPOTPAGE);
    }

    private void HandleTexasEvent(GameObject go)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        ChangeButtonMark(go);
        // mShowData is not cleared here, so the previous list stays shown and clickable until the
        // reply handler hides the circle and replaces it.
        mWaitCircle.gameObject.SetActive(true);
        // Set before the request so the texts chosen when the reply is handled belong to this
        // game.
        mENCurGame = enCurGame.TEXAS;
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryJackpotWinlist("4");
    }

    private void HanldDuominoEvent(GameObject go)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        ChangeButtonMark(go);
        mWaitCircle.gameObject.SetActive(true);
        mENCurGame = enCurGame.DOMINO;
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryJackpotWinlist("5");
    }

    private void ChangeButtonMark(GameObject go)
    {
        // Any object other than the Texas button marks the Domino button.
        if (go == mTexasItemButton.gameObject)
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(true);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(false);
        }
        else
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(false);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(true);
        }
    }
}
