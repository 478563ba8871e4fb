/*
 * Resolves prefab names and paths for UI pages, some chosen at read time from LoginManager layout
 * and store flags. It also keeps a static list of open page instances, used as a stack whose last
 * element is the top. Push loads a prefab from Resources or an asset bundle, instantiates it under
 * a DyUIRoot object, raises its Canvas sorting orders above the current top and appends it; Pop
 * destroys and removes a matching entry by name. Slot machine pages are looked up in a per-game
 * table by page kind plus an offset. Head sprites come from one lazily loaded atlas, and a helper
 * wraps a game message as JSON and sends it.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;

public class UGUITools
{
    // 通用
    public static string S_MESSAGEBOX
    {
        // Each property getter like this one reads LoginManager flags on every access, so the path
        // follows the current vertical mode rather than the mode at startup.
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/MessageBoxPageVertical"; }
            else { return "Prefabs/UI/MessageBoxPage"; }
        }
    }

    /// <summary>
    /// Fixed fields like this one return the same path in every layout mode.
    /// </summary>
    public static string S_REGISTERPAGE = "Prefabs/UI/RegisterPage";

    public static string S_GAMEBACKPAGE
    {
        get
        {           
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Game4/Vertical/Game4BackPageForVertical"; }
            else { return "Prefabs/UI/Game4BackPage"; }
        }
    }

    public static string S_GAMECHATPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Game4/Vertical/Game4ChatPageForVertical"; }
            else { return "Prefabs/UI/Game4ChatPage"; }
        }
    }

    public static string S_PRPFILEPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/ProfilePageVertical"; }
            else { return "Prefabs/UI/ProfilePage"; }
        }
    }

    public static string S_TIPSPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/TipsPageVertical"; }
            else { return "Prefabs/UI/TipsPage"; }
        }
    }

    public static string S_SETTINGPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/SettingPageVertical"; }
            else { return "Prefabs/UI/SettingPage"; }
        }
    }

    public static string S_MAILPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/MailPageVertical"; }
            else { return "Prefabs/UI/MailPage"; }
        }
    }

    public static string S_SENDMAILPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/SendMailPageVertical"; }
            else { return "Prefabs/UI/SendMailPage"; }
        }
    }

    public static string S_GAME4PROFILEPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Game4/Vertical/Game4ProfilePageForVertical"; }
            else { return "Prefabs/UI/Game4ProfilePage"; }
        }
    }

    public static string S_TAKECOINPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/TakeCoinPageForVertical"; }
            else { return "Prefabs/UI/TakeCoinPage"; }
        }
    }

    public static string S_CHECKCARD
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Game4/Vertical/CheckCardPageForVertical"; }
            else { return "Prefabs/UI/CheckCardPage"; }
        }
    }
    public static string S_BANKPAGE_GARTARO
    {
        get
        {
            // Unlike the properties around it, this choice depends on IsBankRequireRule, not
            // IsVerticalMode.
            if (LoginManager.IsBankRequireRule)
            {
                return "Prefabs/Special/BankPage_gartaroVertical";
            }
            else
            {
                return "Prefabs/UI/BankPage_gartaro";
            }
        }
    }

    public static string S_BANKPAGE
    {
        get
        {
            // The checks run in order. The store flag wins over the bank rule. Inside the store
            // branch, IsUseStore3 is preferred over IsUseStore2, with StorePage as the fallback.
            if (LoginManager.GetInstance().IsShowStore)
            {
                if(LoginManager.GetInstance().IsUseStore3)
                {
                    return "Prefabs/Special/StorePage3";
                }
                else if(LoginManager.GetInstance().IsUseStore2)
                {
                    return "Prefabs/Special/StorePage2";
                }
                else
                {
                    return "Prefabs/Special/StorePage";
                }
            }
            else if (LoginManager.IsBankRequireRule)
            {
                return "Prefabs/Special/BankPageVertical";
            }
            else
            {
                return "Prefabs/UI/BankPage";
            }
        }
    }

    public static string S_BANKRECORDPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/BankRecordPageVertical"; }
            else { return "Prefabs/UI/BankRecordPage"; }
        }
    }

    public static string S_GAME5_BACKPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Game5/Vertical/Game5BackPageForVertical"; }
            else { return "Prefabs/Game5/Game5BackPage"; }
        }
    }

    public static string S_GAME5_CHATPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Game5/Vertical/Game5ChatPageForVertical"; }
            else { return "Prefabs/Game5/Game5ChatPage"; }
        }
    }

    public static string S_GAME5_RULESPAGE
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Game5/Vertical/Game5RulesPageForVertical"; }
            else { return "Prefabs/Game5/Game5RulesPage"; }
        }
    }

    public static string S_GAMECONFIRMPAGE = "Prefabs/UI/Game4ConfirmPage";

    public static string S_GAME5_CONFIRMPAGE = "Prefabs/Game5/Game5ConfirmPage";

    // 奖池
    public static string S_GAME5_JACKPOTPAGE = "Prefabs/Game5/Game5JackpotPage";
    public static string S_GAME4JACKPOTPAGE = "Prefabs/UI/Game4JackpotPage";

    public static string S_GAME4RESULTPAGE = "Prefabs/UI/Game4ResultPage";

    public static string S_GAME5_PROFILEPAGE = "Prefabs/Game5/Game5ProfilePage";  

    public static string S_GAME5_TOPTIPSPAGE = "Prefabs/Game5/Game5TopTipsPage";
    public static string S_GAME4TOPTIPSPAGE = "Prefabs/UI/Game4TopTipsPage";

    public static string S_GAME5_RULESPAGE2 = "Prefabs/Game5/Game5RulesPage2";

    public static string S_GAME5_HISTORYPAGE = "Prefabs/Game5/Game5HistoryPage";

    public static string S_GAME5_WINJACKPOTPAGE = "Prefabs/Game5/Game5WinJackpotPage";
    public static string S_GAME4WINJACKPOTPAGE = "Prefabs/UI/WinJackpotPage";

    // 大厅
    public static string S_ROOMPAGE = "Prefabs/UI/RoomPage";
    public static string S_ROOMPAGE_DOMINO
    {
        get
        {
            // IsSkin11 is tested before vertical mode, so the room page path from
            // IxlaRio.UGUIHelper is used in either orientation.
            if (LoginManager.IsSkin11)
            {
                return IxlaRio.UGUIHelper.S_ROOMPAGE_IXLARIO;
            }
            else if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/DuominoRoomPageVertical"; }
            else { return "Prefabs/RoomPage/DuominoRoomPage"; }
        }
    }

    public static string S_ROOMPAGE_NUMBERGAME = "NumberGameRoomPage";

    public static string S_ROOMPAGE_SEVENPOKER
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "SevenPokerRootVertical"; }
            else { return "SevenPokerRoomPage"; }
        }
    }

    public static string S_ROOMPAGE_TEXAS
    {
        get
        {
            if (LoginManager.IsVerticalMode)
            { return "Prefabs/Special/RoomPageVertical"; }
            else { return "Prefabs/RoomPage/RoomPage"; }
        }
    }

    public static string S_INPUTNAMEPAGE = "Prefabs/UI/InputNamePage";
    public static string S_NETWORKPAGE = "Prefabs/UI/NetTipsPage";
    public static string S_WAITPAGE = "Prefabs/UI/waitTipsPage";
    public static string S_TUTORIALPAGE = "Prefabs/UI/TutorialPage";
    public static string S_BOUNSPAGE = "Prefabs/UI/BonusPage";
    public static string S_ANNOUNCEMENTPAGE = "Prefabs/UI/AnnouncementPage";
    public static string S_HISTORYPAGE = "Prefabs/UI/HistoryPage";

    public static string S_JACKPOTPAGE = "Prefabs/UI/JackpotPage";

    public static string S_QUICKSEATPAGE = "Prefabs/UI/QuickSeatPage";
    public static string S_URLADS = "Prefabs/UI/urlAdsPage";

    public static string S_NOTIFITIONTOPTIPS = "Prefabs/UI/NotificationTopTipsPage";

    // UIHistory 页面
    public static string S_BANKPAGEFORVERTICAL = "Prefabs/Special/BankPageVertical";
    public static string S_BANKRECORDPAGEFORVERTICAL = "Prefabs/Special/BankRecordPageVertical";

    // 游戏8
    public static string S_GAME8_BANDERDADUPAGE = "BandarDaDuRoomPage";
    public static string S_GAME8_UIBDDADUSEATPAGE = "BandarSeat";
    public static string S_GAME8_UIBDDADUBUY = "BandarBuy";
    public static string S_GAME8_UIBDDADURULE = "BandarRules";
    public static string S_GAME8_UIBDDADUHISTORY = "BandarHistor";
    public static string S_GAME8_UIBDDADUSTAKES = "BandarStakes";
    public static string S_GAME8_UIBDDADUTip = "BandarTip";
    public static string S_GAMEBANDAR_UIBDTipPAGE = "BandarTipsPage";

    // 游戏9
    public static string S_GAME9_BANDERQPAGE = "BandarQRoomPage";
    public static string S_GAME9_UIBDQSEATPAGE = "BandarQSeat";
    public static string S_GAME9_UIBDQBUY = "BandarQBuy";
    public static string S_GAME9_UIBDQRULE = "BandarQRules";
    public static string S_GAME9_UIBDQHISTORY = "BandarQHistor";
    public static string S_GAME9_UIBDQSTAKES = "BandarQStakes";
    public static string S_GAME9_UIBDQTip = "BandarQTip";

    // 游戏10
    public static string S_GAME10_BANDERPAGE = "BandarADuQRoomPage";
    public static string S_GAME10_UIBDASEATPAGE = "BandarADuQSeat";
    public static string S_GAME10_UIBDBUY = "BandarADuQBuy";
    public static string S_GAME10_UIBDRULE = "BandarADuQRules";
    public static string S_GAME10_UIBDHISTORY = "BandarADuQHistor";
    public static string S_GAME10_UIBDSTAKES = "BandarADuQStakes";
    public static string S_GAME10_UIBDTip = "BandarADuQTip";

    // 游戏11
    public static string S_GAME11_WELMETORPAGE = "BandarSaKongRoomPage";
    public static string S_GAME11_UIBDSKSEATPAGE = "SaKongSeat";
    public static string S_GAME11_UIBDSKBUY = "SaKongBuy";
    public static string S_GAME11_UIBDSKRULE = "SaKongRules";
    public static string S_GAME11_UIBDSKHISTORY = "SaKongHistor";
    public static string S_GAME11_UIBDSKSTAKES = "SaKongStakes";
    public static string S_GAME11_UIBDSKTip = "SaKongTip";

    public static string S_GAME14_BIG2PAGE = "Big2RoomPage";
    public static string S_GAME14_BIG2SEAT = "Big2Seat";
    public static string S_GAME14_BIG2Options = "Game14Options";
    public static string S_GAME14_BIG2Profile = "Game14ProfilePage";
    public static string S_GAME14_BIG2Rule = "Game14Rule";
    public static string S_GAME14_BIG2ChatPage = "Game14ChatPage";
    public static string S_GAME14_BIG2HistoryPage = "Game14HistoryPage";
    public static string S_GAME14_BIG2BuyIn = "Game14Buy";
    public static string S_GAME14_BIG2Result = "Game14Result";

    // Slotmachine
    internal static readonly string S_ROOMPAGE_SLOTMACHINE = "Prefabs/Special/UIRoomSlotMachineInLobby";

    // fivedragon
    internal static readonly string S_ROOMPAGE_SLOTMACHINE_FIVEDRAGON = "UIRoomFiveDragonForVertical";
    internal static readonly string S_GAME17_RULEPAGE = "UIGame17RulePage";
    internal static readonly string S_GAME17_SELECTDRAGONPAGE = "UIGame17ChoiceDragonPage";
    internal static readonly string S_GAME17_GAMBLEPAGE = "UIGame17GamblePage";
    internal static readonly string S_GAME17_GAMERECORDPAGE = "UIGame17RecordPage";

    // cashcove
    internal static readonly string S_ROOMPAGE_SLOTMACHINE_CASHCOVE = "UIRoomCashCoveForVertical";
    internal static readonly string S_GAME18_RULEPAGE = "UIGame18RulePage";
    internal static readonly string S_GAME18_GAMERECORDPAGE = "UIGame18RecordPage";

    // superdragon
    internal static readonly string S_ROOMPAGE_SLOTMACHINE_SUPERDRAGON = "UIRoomSuperDragonForVertical";
    internal static readonly string S_GAME19_RULEPAGE = "UIGame19RulePage";
    internal static readonly string S_GAME19_GAMERECORDPAGE = "UIGame19RecordPage";

    // sdd
    internal static readonly string S_ROOMPAGE_SLOTMACHINE_SDDELUXE = "UIRoomSuperDragonDeluxeForVertical";
    internal static readonly string S_GAME20_RULEPAGE = "UIGame20RulePage";
    internal static readonly string S_GAME20_GAMERECORDPAGE = "UIGame20RecordPage";

    // birdsparty
    internal static readonly string S_ROOMPAGE_SLOTMACHINE_BIRDSPARTY = "UIRoomBirdsPartyForVertical";
    internal static readonly string S_GAME21_RULEPAGE = "UIGame21RulePage";
    internal static readonly string S_GAME21_GAMERECORDPAGE = "UIGame21RecordPage";

    internal static readonly string S_GAME25_NOSTRUMGEMSPAGE = "Game25Page";
    internal static readonly string S_GAME25_RulePage = "UIGame25Rule";
    internal static readonly string S_GAME25_GAMERECORDPAGE = "UIGame25RecordPage";

    public static string S_GAME30_5JOKERPAGE = "FiveJokerRoomPage";
    public static string S_GAME30_5JOKERGAMBLE = "FiveJokerGamble";
    public static string S_GAME30_5JOKERHISTORY = "FivejokerRoomHistroyPage";
    public static string S_GAME30_GAMERECORDPAGE = "UIGame30RecordPage";
    public static string S_GAME30_RULE = "UIGame30Rule";

    public static string S_GAME40_LOTTERYPAGE = "LotteryPage";
    public static string S_GAME40_BETLIST = "LotteryBetList";
    public static string S_GAME40_SENDBET = "LotterySendBet";
    public static string S_GAME40_GAMEGUIDE = "LotteryGameGuide";
    public static string S_GAME40_NUMBER = "LotteryNumbar";
    public static string S_GAME40_NUMBERDATA = "LotteryNumbarData";
    public static string S_GAME40_NUMBETDETAILS = "LotteryNumbarDetails";
    public static string S_GAME40_TRANSCTION = "LotteryTransction";
    public static string S_GAME40_SETPAGE = "SettingGame40Page";

    /// <summary>
    /// Holds open page instances in push order. GetTopStackName, GetTopStackGameObject and the
    /// sort-order logic in Push treat the last element as the top, while Pop may remove an entry
    /// from any position. Entries whose objects were destroyed elsewhere stay in the list and are
    /// skipped by the null checks.
    /// </summary>
    private static List<GameObject> mUIStack = new System.Collections.Generic.List<GameObject>();

    private static Dictionary<int, Sprite> mHeadMap = new Dictionary<int, Sprite>();

    /// <summary>
    /// Each table row holds a game id and its page names, laid out so that an EnSlotMachinePage
    /// value plus an extra offset indexes s_pages.
    /// </summary>
    private class SlotMachinePage
    {
        internal int i_gameid;
        internal string[] s_pages;
    }
    /// <summary>
    /// The numeric values 0 to 4 are used directly as indices into s_pages. ExtraPage is the base
    /// for the remaining entries, which are reached by adding extraIndex.
    /// </summary>
    internal enum EnSlotMachinePage
    {
        RootPage,
        RoomPage,           // 大厅
        RulePage,           // 规则
        RecordPage,         // 历史
        ExtraPage,          // 额外
    }
    /// <summary>
    /// Only game id 1017 has a row here; any other id resolves to an empty page name.
    /// </summary>
    private static SlotMachinePage[] _slotPage = new SlotMachinePage[]
    {
        new SlotMachinePage(){ i_gameid = 1017, s_pages =
        new string[]
        {
            "Game17Root",
            "UIRoomFiveDragonNewForVertical",
            "UIGame17NewRulePage",
            "UIGame17NewRecordPage" ,
            "UIGame17NewChoiceDragonPage",
            "UIGame17NewGamblePage",
            "UIGame17NewBigWinPage",        
        }
        }
    };

    internal static string GetSlotMachineGamePageStr(GameConfig.enGameName gameName, EnSlotMachinePage page,int extraIndex = 0)
    {
        return GetSlotMachineGamePageStr((int)gameName, page, extraIndex);
    }

    /// <summary>
    /// Scans every row and keeps the page name from the last row whose id matches. The index is
    /// (int)page + extraIndex and must fall inside s_pages. For example, ExtraPage (4) with
    /// extraIndex 1 gives index 5, "UIGame17NewGamblePage"; ExtraPage with extraIndex 3 gives 7,
    /// past the seven names, so the result stays empty.
    /// </summary>
    internal static string GetSlotMachineGamePageStr(int gameId, EnSlotMachinePage page, int extraIndex = 0)
    {
        string tPageStr = string.Empty;

        for (int i = 0; i < _slotPage.Length; ++i)
        {
            if (_slotPage[i].i_gameid == gameId)
            {
                int page_index = ((int)page) + extraIndex;
                if (0 <= page_index && page_index < _slotPage[i].s_pages.Length)
                {
                    tPageStr = _slotPage[i].s_pages[page_index];
                }
            }
        }

        return tPageStr;
    }

    internal static GameObject Push(int gameId,EnSlotMachinePage page, int extraIndex =0)
    {
        // Casts the id to the enum so that the enum overload can use the member's name, through
        // ToString, as the asset bundle game name. An id with no named member turns into its
        // digits.
        return (Push((GameConfig.enGameName)gameId, page, extraIndex));
    }

    internal static GameObject Push(GameConfig.enGameName gameName, EnSlotMachinePage page, int extraIndex = 0)
    {
        string tPageName = GetSlotMachineGamePageStr((int)gameName, page, extraIndex);
        // An unknown game or an out-of-range index stops here and returns null instead of trying
        // to load an empty name.
        if (string.IsNullOrEmpty(tPageName))
        {
            return null;
        }

        return Push(tPageName, gameName.ToString());
    }

    internal static void Pop(GameConfig.enGameName gameName, EnSlotMachinePage page, int extraIndex = 0)
    {
        string tPageName = GetSlotMachineGamePageStr((int)gameName, page, extraIndex);

        Pop(tPageName);
    }

    // 弹出一个界面
    public static void Pop(string strPath)
    {
        Debug.LogError("Pop:" + strPath);
        int Index = - 1;
        // Searches from the bottom of the stack, so the oldest match is removed, not necessarily
        // the top. An entry matches when its name equals strPath or is a trailing part of it. This
        // lets a full path remove an instance that Push(GameObject) named only after its prefab;
        // for example, "Prefabs/UI/BankPage" matches an entry named "BankPage". Null entries are
        // skipped but never removed here.
        for (int i = 0; i < mUIStack.Count; i++)
        {
            if (mUIStack[i] != null)
            {
                if (mUIStack[i].name.Equals(strPath))
                {
                    Index = i;
                    break;
                }
                else if (strPath.EndsWith(mUIStack[i].name))
                {
                    Index = i;
                    break;
                }
            }
        }
        if (Index >= 0)
        {
            // Unity carries out Destroy at the end of the frame, but the list entry is removed at
            // once, so stack queries stop seeing the page immediately.
            GameObject.Destroy(mUIStack[Index]);
            mUIStack.RemoveAt(Index);
        }
    }

    // 返回界面是否存在
    public static bool IsExist(string strPath)
    {
        // Only exact name equality counts here, unlike Pop's suffix match, so a page named after
        // its prefab is not found by its full path.
        for (int i = 0; i < mUIStack.Count; i++)
        {
            if (mUIStack[i] != null && mUIStack[i].name.Equals(strPath))
            {
                return true;
            }
        }
        return false;
    }

    public static string GetTopStackName()
    {
        // Returns an empty string when the stack is empty or the top entry has been destroyed.
        // Push compares this value with the requested name to avoid stacking a duplicate of the
        // top page.
        string strName = string.Empty;
        if (mUIStack.Count > 0)
        {
            if (mUIStack[mUIStack.Count - 1] != null)
            {
                strName = mUIStack[mUIStack.Count - 1].name;
            }            
        }

        return strName;
    }
	
    public static GameObject GetTopStackGameObject()
    {
        GameObject go = null;
        if (mUIStack.Count > 0)
        {
            // There is no null check here, so the returned reference can be a destroyed object
            // when the top entry was destroyed outside Pop.
            go = mUIStack[mUIStack.Count-1];
        }
		return go;
    }

    /// <summary>
    /// 压入一个界面
    /// </summary>
    /// <param name="prefabName"></param>
    /// <param name="gameName"></param>
    /// <returns></returns>
    public static GameObject Push(string prefabName,string gameName)
    {
        if (string.IsNullOrEmpty(prefabName))
        {
            return null;
        }

        // If the top page already has this name, the existing instance is returned and nothing is
        // loaded. This check runs before the gameName check, so the shortcut works even with an
        // empty gameName.
        if (GetTopStackName() == prefabName)
        {
            return GetTopStackGameObject();
        }

        if(string.IsNullOrEmpty(gameName))
        {
            return null;
        }
        GameObject retObj = null;
        // The prefab is looked up by name in the asset bundle data for gameName. Push(GameObject)
        // then names the instance after the prefab, which is the name the top-of-stack check above
        // compares.
        GameObject prefab = AssetBundleManager.GetAssetObject(enResType.enResType_Prefab,prefabName,gameName) as GameObject;
        if (prefab != null)
        {
            retObj = Push(prefab);
        }

        return retObj;
    }

    public static GameObject Push(string strPath, bool mustVertical = false)
    {
        // Comparing with the top name works for Resources pages because this overload names each
        // instance with its full path further down.
        if (GetTopStackName() == strPath)
        {
            return GetTopStackGameObject();
        }
        GameObject ret = null;
        bool bFromAssetBundle = false;
        // Paths listed in Game6.UIGame6Config.S_GAME6_PREFABS are loaded from the asset bundle for
        // GameConfig.GAME_NAME_SEVENPOKER instead of from Resources.
        for (int i = 0; i < Game6.UIGame6Config.S_GAME6_PREFABS.Length; i++)
        {
            if (strPath == Game6.UIGame6Config.S_GAME6_PREFABS[i])
            {
                bFromAssetBundle = true;
                break;
            }
        }
        // AssetBundle.
        if (bFromAssetBundle)
        {
            string name = strPath;
            // Only the text after the last slash is used as the asset name; for example,
            // "Prefabs/A/B" becomes "B". The instance is then named after the prefab, not strPath,
            // so the top-of-stack check and IsExist with the full path do not match it, while
            // Pop's suffix match does.
            if (name.IndexOf("/") >= 0)
            {
                name = name.Substring(name.LastIndexOf("/") + 1);
            }
            GameObject prefab = AssetBundleManager.GetAssetObject(enResType.enResType_Prefab, name, GameConfig.GAME_NAME_SEVENPOKER) as GameObject;
            if (prefab != null)
            {
                ret = Push(prefab);
            }
            Debug.LogError("AssetBundleManager"+bFromAssetBundle+":"+ prefab +":"+ret);
            return ret;
        }

        // 将界面实例化,并添加到界面管理栈里
        Debug.LogError("loadStart:" + strPath+Time.realtimeSinceStartup);
        // Resources.Load returns null for a missing path, which leads to the not-found branch and
        // makes Push return null.
        GameObject go = Resources.Load(strPath) as GameObject;
        if (go != null)
        {
            ret = GameObject.Instantiate(go);

            if (ret != null)
            {
                // 获取摄像机
                GameObject camera = GameObject.Find("Camera");

                // The root is looked up by name on each push and created empty if missing, so in
                // this overload the parent check below always passes.
                GameObject parent = GameObject.Find("DyUIRoot");
                if (parent == null)
                {
                    parent = new GameObject("DyUIRoot");
                }
                if (parent != null)
                {
                    // The full path given as the instance name is what IsExist, GetTopStackName
                    // and Pop's exact match compare against.
                    ret.name = strPath;

                    ret.transform.SetParent(parent.transform);
                    ret.transform.localPosition = Vector3.zero;
                    ret.transform.localScale = new Vector3(1f, 1f, 1f);

                    // The sort order starts at 100 for an empty stack. Otherwise it takes the
                    // order of the first Canvas found on the top entry, its own or a child's, and
                    // the new page goes 2 above it; for example, a top order of 102 gives 104.
                    int sortOrder = 100;
                    if (mUIStack.Count > 0)
                    {
                        if (mUIStack[mUIStack.Count - 1] != null)
                        {
                            Canvas canvas = mUIStack[mUIStack.Count - 1].GetComponentInChildren<Canvas>();
                            if (canvas != null)
                            {
                                sortOrder = canvas.sortingOrder;
                            }
                        }
                    }

                    // Activating the page before the canvas search below matters because
                    // GetComponentsInChildren skips inactive objects by default.
                    ret.SetActive(true);

                    // In landscape, without the bank rule or mustVertical, only the root Canvas of
                    // the new page is reordered and given the camera; nested canvases keep their
                    // prefab orders.
                    if (!LoginManager.IsVerticalMode && !LoginManager.IsBankRequireRule && !mustVertical)
                    {
                        Canvas rootCanvas = ret.GetComponent<Canvas>();
                        if (rootCanvas != null)
                        {
                            rootCanvas.sortingOrder = sortOrder + 2;
                            rootCanvas.worldCamera = (camera.GetComponent("Camera") as Camera);
                        }                        
                    }
                    else
                    {
                        // Otherwise every canvas in the hierarchy is set. The first two in search
                        // order get sortOrder + 2 and the rest get sortOrder + 3, so with a top
                        // order of 100 the root and the first nested canvas get 102 and deeper
                        // ones get 103. All of them receive the camera from the object named
                        // "Camera".
                        Canvas[] canvases = ret.GetComponentsInChildren<Canvas>();
                        if (canvases != null)
                        {
                            for (int i = 0; i < canvases.Length; i++)
                            {
                                if (canvases[i] != null)
                                {
                                    if (i < 2)
                                    {
                                        canvases[i].sortingOrder = sortOrder + 2;
                                    }
                                    else
                                    {
                                        canvases[i].sortingOrder = sortOrder + 2 + 1;
                                    }
                                    canvases[i].worldCamera = (camera.GetComponent("Camera") as Camera);
                                }

                            }
                        }
                    }

                    mUIStack.Add(ret);
                }
                else
                {
                    Debug.LogError("UIRoot not found !!!!");
                }
            }
        }
        else
        {
            Debug.LogError(strPath + " not found !!!!");
        }
        return ret;
    }

    public static GameObject Push(GameObject go)
    {
        GameObject ret = null;
        GameObject prefab = go;
        if (prefab != null)
        {
            // 将界面实例化,并添加到界面管理栈里
            ret = GameObject.Instantiate(prefab);

            if (ret != null)
            {
                // 获取摄像机
                GameObject camera = GameObject.Find("Camera");

                // Unlike the path overload, this one does not create DyUIRoot. Without that root,
                // the instance is left unparented and is not added to the stack, yet it is still
                // returned.
                GameObject parent = GameObject.Find("DyUIRoot");
                if (parent != null)
                {
                    // The instance takes the prefab's name without the "(Clone)" suffix that
                    // Instantiate adds, so name checks see the prefab name.
                    ret.name =go.name;

                    ret.transform.SetParent(parent.transform);
                    ret.transform.localPosition = Vector3.zero;
                    ret.transform.localScale = new Vector3(1f, 1f, 1f);

                    int sortOrder = 100;
                    if (mUIStack.Count > 0)
                    {
                        if (mUIStack[mUIStack.Count - 1] != null)
                        {
                            Canvas canvas = mUIStack[mUIStack.Count - 1].GetComponentInChildren<Canvas>();
                            if (canvas != null)
                            {
                                // Mathf.Abs turns a negative top order into a positive base; for
                                // example, -5 becomes 5 and the new canvases get 7 and 8. The path
                                // overload uses the raw value.
                                sortOrder = Mathf.Abs(canvas.sortingOrder);
                            }
                        }
                    }

                    // Here all canvases are reordered in every layout mode, with the same rule as
                    // the vertical branch of the path overload: the first two get +2 and the rest
                    // get +3.
                    Canvas[] canvases = ret.GetComponentsInChildren<Canvas>();
                    if (canvases != null)
                    {
                        for (int i = 0; i < canvases.Length; i++)
                        {
                            if (canvases[i] != null)
                            {
                                if (i < 2)
                                {
                                    canvases[i].sortingOrder = sortOrder + 2;
                                }
                                else
                                {
                                    canvases[i].sortingOrder = sortOrder + 2+ 1;
                                }
                                canvases[i].worldCamera = (camera.GetComponent("Camera") as Camera);
                            }

                        }
                    }

                    mUIStack.Add(ret);
                    ret.SetActive(true);
                }
                else
                {
                    Debug.LogError("UIRoot not found !!!!");
                }
            }
        }
        else
        {
            Debug.LogError(go.name + " not found !!!!");
        }
        return ret;
    }

    public static Sprite GetHeadSprite(int iHeadID)
    {
        // The atlas is loaded from Resources once and cached in the public static headSpriteAtlas,
        // which GetAllHead shares. Assigning that field elsewhere replaces the source for both
        // methods.
        if (headSpriteAtlas ==null)
        {
            Object atlasObj = Resources.Load("SpriteAtlas/headAtlas");
            headSpriteAtlas = atlasObj as SpriteAtlas;
        }

        // Sprites are looked up by "actor_head_" plus the id; for example, id 3 requests
        // "actor_head_3".
        return headSpriteAtlas.GetSprite("actor_head_" + iHeadID);
    }

    public static Sprite[] GetAllHead()
    {
        if (headSpriteAtlas == null)
        {
            Object atlasObj = Resources.Load("SpriteAtlas/headAtlas");
            headSpriteAtlas = atlasObj as SpriteAtlas;
        }

        List<Sprite> tSprites = new List<Sprite>();
        Sprite tSprite = null;
        // Names are tried from 0 up to spriteCount - 1, so the result holds only heads numbered in
        // that range, in id order. For example, with three sprites numbered 0, 1 and 5, only 0 and
        // 1 are returned.
        for(int i =0;i<headSpriteAtlas.spriteCount; i ++)
        {
            tSprite = headSpriteAtlas.GetSprite("actor_head_" + i);
            if(tSprite != null)
            {
                tSprites.Add(tSprite);
            }
        }

        Sprite[] tRetSprites = new Sprite[tSprites.Count];
        for(int i =0;i< tSprites.Count; i ++)
        {
            tRetSprites[i] = tSprites[i];
        }

        return tRetSprites;
    }
    public static SpriteAtlas headSpriteAtlas = null;

    /// <summary>
    /// 发送游戏消息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="gameId"></param>
    /// <param name="subId"></param>
    /// <param name="strMsg"></param>
    public static void SendGameMessageReq(ClientProto.command id, string gameId, int subId, string strMsg)
    {
        // The command enum is stored as its int value, and strMsg goes into body.privatedata. The
        // object is serialized with JsonUtility, so only the fields it can serialize reach the
        // JSON string passed to NetworkManager.Send.
        ClientProto.CS_CMD_GAME_MESSAGE data = new ClientProto.CS_CMD_GAME_MESSAGE();
        data.cmd = (int)id;
        data.gameid = gameId;
        data.subcmd = subId;
        data.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        data.body.privatedata = strMsg;

        string sendData = JsonUtility.ToJson(data);

        NetworkManager.Send(sendData, false);
    }
}
