/*
 * Runs a slot-machine lobby page that shows game tiles in a horizontal and a vertical layout,
 * keeps them in step with a game list polled from the server, and opens room pages for single
 * games on top of it. Awake keeps either the legacy or the new-UI variant of some tiles. Start
 * wires the buttons. OnEnable clears the list and schedules a query at once, and Update sends it.
 * OpenRoomPage subscribes the reply handler, which merges entries into a dictionary keyed by game
 * id and refreshes the tiles. Opening a game stops polling and hides the lists, and BackToGameList
 * pops the child pages and starts polling again.
 */
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using Game17;
using UnityEngine;
using UnityEngine.UI;

internal sealed class UIRoomSlotMachine : MonoBehaviour
{
    [Header("Horizontal")]
    #region Variable

    [SerializeField]
    private Button m_CloseButton;
    /// <summary>
    /// Both bank buttons are wired to OpenBankPage in Start and unwired in OnDestroy.
    /// </summary>
    [SerializeField]
    private Button m_BankButton;
    [SerializeField]
    private GameObject m_GameListRoot;

    /// <summary>
    /// The horizontal scroller is started on page 1 in Start.
    /// </summary>
    [SerializeField]
    private ViewForDragons m_DragonScroll;

    /// <summary>
    /// These tiles are rebuilt in Awake by CheckForItemArray, so after Awake the array holds only
    /// the kept variants, and each kept tile is active.
    /// </summary>
    [SerializeField]
    private UIRoomSlotMachineItem[] m_SlotMachineItemArray;

    /// <summary>
    /// These mirror the horizontal fields and get the same treatment at every step, so both
    /// orientations show the same state.
    /// </summary>
    [Header("Vertical"), Space(10)]
    [SerializeField]
    private Button m_CloseButtonV;
    [SerializeField]
    private Button m_BankButtonV;
    [SerializeField]
    private GameObject m_GameListRootV;
    [SerializeField]
    private ViewForDragons m_DragonScrollV;
    [SerializeField]
    private UIRoomSlotMachineItem[] m_SlotMachineItemArrayV;

    //game list from server
    private Dictionary<string, ClientProto.SoltUnitInfo> _slotGameList = new Dictionary<string, ClientProto.SoltUnitInfo>();

    //request state
    private float _requreGameListClipTime = 40f;  //seconds
    /// <summary>
    /// This is the retry delay: Update schedules the next query this many seconds out whenever it
    /// sends one, so a missing reply causes a resend after 5 seconds.
    /// </summary>
    private float _messageWaiteTime = 5f;
    /// <summary>
    /// A value of -1 turns polling off. Any other value is the Time.time at which Update sends the
    /// next query, so setting it to Time.time triggers a query on the next frame.
    /// </summary>
    private float _nextRequreTime = -1;

    //game object
    private EnCurGameStatus _enCurGameStatus = EnCurGameStatus.None;
    /// <summary>
    /// Cached room pages, one per game. While one is set, its Open method shows the cached page
    /// again instead of pushing a new one, and CloseAllChildGamePage pops it and sets it back to
    /// null.
    /// </summary>
    private GameObject _dragonPageGo;
    private GameObject _cashcovePageGo;
    private GameObject _sdDeluxePageGo;
    private GameObject _superDragonPageGo;
    private GameObject _birdpartyPageGo;
    private GameObject _NostrumGemsPageGo;
    //Open from other Scene
    private string _pageOpenByGameIDStr;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null once the page is gone.
    /// </summary>
    private static UIRoomSlotMachine _instance = null;

    //show not open tips
    private string _showTipsLeft = "1";
    /// <summary>
    /// These two strings are the format arguments of the "cannot open room" tip shown by
    /// OpenRoomPage.
    /// </summary>
    private string _showTipsRight = "100";

    /// <summary>
    /// Filter of allowed game ids copied from the login data. When it is empty,
    /// HandleSlotGameListQuery accepts every game the server sends.
    /// </summary>
    private List<string> tempCurGameIdFromServer = new List<string>();

    //Game Id
    internal static readonly string GameDragonId = ((int)GameConfig.enGameName.SlotMachine).ToString();
    internal static readonly string GameCashCoveId = ((int)GameConfig.enGameName.CashCove).ToString();
    internal static readonly string GameSuperDragonId = ((int)GameConfig.enGameName.SuperDragon).ToString();
    internal static readonly string GameSuperDragonDeluxeId = ((int)GameConfig.enGameName.SuperDragonDeluxe).ToString();
    internal static readonly string GameNostrumGemsID = ((int)GameConfig.enGameName.NostrumGems).ToString();
    #endregion

    //Page state
    enum EnCurGameStatus
    {
        /// <summary>
        /// Update polls for the game list only while the status is None, and BackToGameList sets it
        /// back to None.
        /// </summary>
        None,
        FiveDragon,
    }
    internal static UIRoomSlotMachine GetInstance()
    {
        return _instance;
    }

    #region Swith 5Dragon - 3x5
    /// <summary>
    /// _instance is set before the tile swap, so GetInstance works as soon as Awake has run.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        DoForNewGameExchange();
        
    }

    private void DoForNewGameExchange()
    {
        
        // Each array must be non-null here, since CheckForItemArray copies it into a list.
        m_SlotMachineItemArray = CheckForItemArray(m_SlotMachineItemArray);
        m_SlotMachineItemArrayV = CheckForItemArray(m_SlotMachineItemArrayV);
    }

    /// <summary>
    /// Builds the kept tile list. Tiles whose CurGameId is the base Five Dragon or Cash Cove id go
    /// through CheckForDisplay, which may destroy them or return null, and those null entries are
    /// then removed. All other tiles are kept as they are, and every survivor is activated.
    /// </summary>
    private UIRoomSlotMachineItem[] CheckForItemArray(UIRoomSlotMachineItem[] items)
    {
        List<UIRoomSlotMachineItem> TempSlotMachineItemArray = new List<UIRoomSlotMachineItem>(items);

        // Index 0 is the legacy variant and index 1 is the new one. The flags are opposites, so
        // exactly one variant of each game passes CheckForDisplay.
        GameConfig.enGameName[] changeName = { GameConfig.enGameName.SlotMachine, GameConfig.enGameName.FiveDragonNew };
        bool[] checkFlag = { !GameConfig.IsNewDragon5UI, GameConfig.IsNewDragon5UI };


        GameConfig.enGameName[] changeName1 = { GameConfig.enGameName.CashCove, GameConfig.enGameName.CashCoveNew };
        bool[] checkFlag1 = { !GameConfig.IsNewCashCoveUI, GameConfig.IsNewCashCoveUI };


        for (int i = 0; i < TempSlotMachineItemArray.Count; i++)
        {
            // The choice is made on CurGameId, but CheckForDisplay matches on gameObject.name. A
            // tile in these groups whose name is neither variant id gets null back and is dropped
            // from the array without being destroyed.
            if (items[i].CurGameId == ((int)GameConfig.enGameName.SlotMachine).ToString())
            {
                TempSlotMachineItemArray[i] = CheckForDisplay(items[i], changeName, checkFlag);
            }
            else if (items[i].CurGameId == ((int)GameConfig.enGameName.CashCove).ToString())
            {
                TempSlotMachineItemArray[i] = CheckForDisplay(items[i], changeName1, checkFlag1);
            }
        }


        // Removing the nulls here closes the gaps left by destroyed variants, so the indexes used
        // by OnGameItemClick stay dense.
        TempSlotMachineItemArray.RemoveAll(x => x == null);
        TempSlotMachineItemArray.ForEach(x => { x.gameObject.SetActive(true); });

        return TempSlotMachineItemArray.ToArray();
    }
    /// <summary>
    /// Walks the variants from last to first and acts on the one whose id matches the object name.
    /// If that variant's flag is on, the tile is renamed to the base id changeName[0] and kept.
    /// Otherwise it is hidden and destroyed, and null is returned. Example: with IsNewDragon5UI
    /// true, the flags are {false, true}. A tile named with the FiveDragonNew id matches at i=1, is
    /// renamed to the SlotMachine id and kept, while a tile named with the SlotMachine id matches
    /// at i=0 and is destroyed.
    /// </summary>
    private UIRoomSlotMachineItem CheckForDisplay(UIRoomSlotMachineItem item, GameConfig.enGameName[] changeName, bool[] checkFlag)
    {
        for (int i = changeName.Length - 1; i >= 0; i--)
        {
            if (item.gameObject.name == ((int)changeName[i]).ToString())
            {
                if (checkFlag[i])
                {
                    // The rename lets the kept tile be found by the base id in _slotGameList,
                    // SetGameListShow and OpenGamePage, whichever variant it came from.
                    item.gameObject.name = ((int)changeName[0]).ToString();
                    return item;
                }
                item.gameObject.SetActive(false);
                Destroy(item.gameObject);
                return null;
            }
        }
        return null;
    }

    #endregion
    private void Start()
    {
        // The slot sounds are loaded from the asset bundle before the lobby music is started with
        // them.
        LMMonoSingleton<SoundManager>.GetInstance().LoadSlotMachineSoundFromAssetBundle();
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_BG_LOBBY), true);
        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.AddListener(ClosePage);
        }

        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.AddListener(ClosePage);
        }

        if (m_DragonScroll != null)
        {
            m_DragonScroll.MyStart();
            // Both scrollers are started and then set to page 1.
            m_DragonScroll.SetPageAtStart(1);
        }

        if (m_DragonScrollV != null)
        {
            m_DragonScrollV.MyStart();
            m_DragonScrollV.SetPageAtStart(1);
        }

        if (m_BankButton != null)
        {
            m_BankButton.onClick.AddListener(OpenBankPage);
        }
        if (m_BankButtonV!=null)
        {
            m_BankButtonV.onClick.AddListener(OpenBankPage);
        }
    }

    private void Update()
    {
        // A query goes out only when polling is on, the scheduled time has come and no game page
        // is active.
        if ((_nextRequreTime != -1) && (UnityEngine.Time.time >= _nextRequreTime) && (_enCurGameStatus == EnCurGameStatus.None))
        {
            //------------ Request Slot Game List
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryGameList_Slot();
            // Schedules a resend in case no reply arrives. A reply pushes the time further out
            // through HandleSlotGameListQuery.
            _nextRequreTime = UnityEngine.Time.time + _messageWaiteTime;
        }
    }

    /// <summary>
    /// Reply handler for the slot game list query. It is subscribed in OpenRoomPage and
    /// unsubscribed in OnDestroy. It filters the received units, updates existing entries or adds
    /// new ones in _slotGameList, refreshes the tiles and schedules the next poll. It never removes
    /// entries, so only OnEnable empties the list.
    /// </summary>
    private void HandleSlotGameListQuery(int iEventID, object args)
    {
        EventArgs_QueryGameList_Slot recvArgs = (EventArgs_QueryGameList_Slot)args;
        //------- Control Game Show
        if (LMMonoSingleton<LoginManager>.GetInstance().GameId != null && LMMonoSingleton<LoginManager>.GetInstance().GameId.Length > 0)
        {
            // The filter is filled only while it is empty, so later changes to the login game ids
            // are not picked up until the filter has been cleared.
            if (tempCurGameIdFromServer.Count == 0)
            {
                for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().GameId.Length; i++)
                {
                    tempCurGameIdFromServer.Add(LMMonoSingleton<LoginManager>.GetInstance().GameId[i].ToString());
                }
            }
        }
        else
        {
            if (tempCurGameIdFromServer.Count != 0)
            {
                tempCurGameIdFromServer.Clear();
            }
        }
        // With a null list, the tiles are left as they are, but the next poll is still pushed out
        // below.
        if (recvArgs.mSlotGameList != null)
        {
            foreach (var unitInfo in recvArgs.mSlotGameList)
            {
                // An empty filter means no restriction. Otherwise only ids in the filter are
                // taken.
                if (tempCurGameIdFromServer.Count == 0 || tempCurGameIdFromServer.Contains(unitInfo.gameId))
                {
                    if (_slotGameList.ContainsKey(unitInfo.gameId))
                    {
                        //--------- replace the value
                        _slotGameList[unitInfo.gameId] = unitInfo;
                    }
                    else
                    {
                        //--------- add new item
                        _slotGameList.Add(unitInfo.gameId, unitInfo);
                    }
                }
            }
            //------- set the show item
            SetGameListShow();
        }
        //------- reset next requre time
        _nextRequreTime = UnityEngine.Time.time + _requreGameListClipTime;
    }

    #region enter page

    /// <summary>
    /// Each time the page is enabled, the wait page is popped, every tile is shown as having no
    /// game, and a query is scheduled for the next Update.
    /// </summary>
    private void OnEnable()
    {
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        _slotGameList.Clear();
        SetGameListShow();
        _nextRequreTime = UnityEngine.Time.time;
    }

    /// <summary>
    /// Tears down the page: child game pages are popped, every button listener added in Start is
    /// removed, the reply handler is unsubscribed, and the general background music is restored.
    /// </summary>
    private void OnDestroy()
    {
        _instance = null;
        CloseAllChildGamePage();

        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.RemoveListener(ClosePage);
        }

        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.RemoveListener(ClosePage);
        }

        if (m_BankButton != null)
        {
            m_BankButton.onClick.RemoveListener(OpenBankPage);
        }

        if (m_BankButtonV!=null)
        {
            m_BankButtonV.onClick.RemoveListener(OpenBankPage);
        }

        //-------- remove handler
        if (null != GlobalEventNotify.GetInstanceWithoutCreate())
        {
            // The unsubscribe runs only when an event notifier instance exists.
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_GAMELIST_SLOT, HandleSlotGameListQuery);
        }
        
        if (null != SoundManager.GetInstanceWithoutCreate())
        {
            SoundManager.GetInstanceWithoutCreate().PlayBG(SoundConfig.BGM, true);
        }
    }

    /// <summary>
    /// Marks each tile, in both orientations, as having a game or having none, by looking up its
    /// GameObject name in _slotGameList.
    /// </summary>
    private void SetGameListShow()
    {
        if (m_SlotMachineItemArray != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArray)
            {
                if (_slotGameList.ContainsKey(item.name))
                {
                    item.SetItemHaveGame(_slotGameList[item.name]);
                }
                else
                {
                    item.SetItemNoGame();
                }
            }
        }
        if (m_SlotMachineItemArrayV != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArrayV)
            {
                if (_slotGameList.ContainsKey(item.name))
                {
                    item.SetItemHaveGame(_slotGameList[item.name]);
                }
                else
                {
                    item.SetItemNoGame();
                }
            }
        }
    }
    //5dragen
    private bool OpenDrogenPageRoom()
    {
        bool _bRes = true;
        if (CheckAndDoDownload(GameConfig.GAME_NAME_SLOTMACHINE
            , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_DOWNLOAD_PROMPT_CONTENT_5DRAGON)
            , GetRoomEnterGoByGameIndex(GameDragonId)))
        {
            // A download is in progress, so the room is not opened and OpenGamePage leaves the
            // list visible.
            return false;
        }

        if (_dragonPageGo != null)
        {
            _dragonPageGo.SetActive(true);
        }
        else
        {
            _dragonPageGo = UGUITools.Push(UGUITools.S_ROOMPAGE_SLOTMACHINE_FIVEDRAGON, GameConfig.GAME_NAME_SLOTMACHINE);
        }

        // _bRes is always true, so this is true only when the page was pushed or shown and is now
        // active.
        return (_dragonPageGo != null) && (_dragonPageGo.activeSelf == _bRes);
    }
    //cashcove
    private bool OpenCashCoveRoom()
    {
        bool _bRes = true;
        if (CheckAndDoDownload(GameConfig.enGameName.CashCove.ToString()
                            , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_DOWNLOAD_PROMPT_CONTENT)
                            , GetRoomEnterGoByGameIndex(GameCashCoveId)))
        {
            return false;
        }
        if (_cashcovePageGo != null)
        {
            _cashcovePageGo.SetActive(true);
        }
        else
        {
            _cashcovePageGo = UGUITools.Push(UGUITools.S_ROOMPAGE_SLOTMACHINE_CASHCOVE, GameConfig.enGameName.CashCove.ToString());
        }

        // The return value follows the same rule as the other room openers and drives whether
        // OpenGamePage hides the list.
        return (_cashcovePageGo != null) && (_cashcovePageGo.activeSelf == _bRes);
    }
    //superdragon
    private bool OpenSuperDragonRoom()
    {
        bool _bRes = true;
        if (CheckAndDoDownload(GameConfig.enGameName.SuperDragon.ToString()
                            , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SUPERDRAGON.KEY_GAME19_DOWNLOAD_PROMPT_CONTENT)
                            , GetRoomEnterGoByGameIndex(GameSuperDragonId)))
        {
            return false;
        }

        if (_superDragonPageGo != null)
        {
            _superDragonPageGo.SetActive(true);
        }
        else
        {
            _superDragonPageGo = UGUITools.Push(UGUITools.S_ROOMPAGE_SLOTMACHINE_SUPERDRAGON, GameConfig.enGameName.SuperDragon.ToString());
        }

        // A null result from Push leaves the field null, so the next call tries to push again.
        return (_superDragonPageGo != null) && (_superDragonPageGo.activeSelf == _bRes);
    }
    //sd deluxe
    private bool OpenSDDeluxeRoom()
    {
        bool _bRes = true;
        if (CheckAndDoDownload(GameConfig.enGameName.SuperDragonDeluxe.ToString()
                            , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SDDELUXE.KEY_GAME20_DOWNLOAD_PROMPT_CONTENT)
                            , GetRoomEnterGoByGameIndex(GameSuperDragonDeluxeId)))
        {
            return false;
        }

        if (_sdDeluxePageGo != null)
        {
            _sdDeluxePageGo.SetActive(true);
        }
        else
        {
            _sdDeluxePageGo = UGUITools.Push(UGUITools.S_ROOMPAGE_SLOTMACHINE_SDDELUXE, GameConfig.enGameName.SuperDragonDeluxe.ToString());
        }

        // True only when the page exists and is active.
        return (_sdDeluxePageGo != null) && (_sdDeluxePageGo.activeSelf == _bRes);
    }
    //birdparty

    private bool OpenBirdPartyRoom()
    {
        bool _bRes = true;
        if (CheckAndDoDownload(GameConfig.enGameName.BirdsParty.ToString()
                            , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_DOWNLOAD_PROMPT_CONTENT)
                            , GetRoomEnterGoByGameIndex(((int)GameConfig.enGameName.BirdsParty).ToString())))
        {
            return false;
        }

        if (_birdpartyPageGo != null)
        {
            _birdpartyPageGo.SetActive(true);
        }
        else
        {
            _birdpartyPageGo = UGUITools.Push(UGUITools.S_ROOMPAGE_SLOTMACHINE_BIRDSPARTY, GameConfig.enGameName.BirdsParty.ToString());
        }
        // The cached page is kept until CloseAllChildGamePage pops it.
        return (_birdpartyPageGo != null) && (_birdpartyPageGo.activeSelf == _bRes);
    }

    //NostrumGems
    private bool OpenNostrumGemsRoom()
    {
        bool _bRes = true;
        if (CheckAndDoDownload(GameConfig.GAME_NAME_NOSTRUMGEMS
                            , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_DOWNLOAD_PROMPT_CONTENT)
                            , GetRoomEnterGoByGameIndex(((int)GameConfig.enGameName.NostrumGems).ToString())))
        {
            return false;
        }

        if (_NostrumGemsPageGo != null)
        {
            _NostrumGemsPageGo.SetActive(true);
        }
        else
        {
            _NostrumGemsPageGo = UGUITools.Push(UGUITools.S_GAME25_NOSTRUMGEMSPAGE, GameConfig.enGameName.NostrumGems.ToString());
        }

        // True only when the page exists and is active.
        return (_NostrumGemsPageGo != null) && (_NostrumGemsPageGo.activeSelf == _bRes);
    }

    //Only for enter other scene
    private bool OpenRoomByGameId(string gameId)
    {
        int id = 0;
        if (int.TryParse(gameId, out id))
        {
            string pageStr = UGUITools.GetSlotMachineGamePageStr(id, UGUITools.EnSlotMachinePage.RoomPage, 0);
            if (_pageOpenByGameIDStr == pageStr)
            {
                return true;
            }
            else
            {
                if (!string.IsNullOrEmpty(_pageOpenByGameIDStr))
                {
                    // The old page is popped before the download check, so a download that starts
                    // here leaves no id-opened page open.
                    UGUITools.Pop(_pageOpenByGameIDStr);
                }
                // The enum name of the parsed id is used as the game name. An int with no matching
                // enum member gives its digits instead.
                if (CheckAndDoDownload(((GameConfig.enGameName)id).ToString()
                                    , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_DOWNLOAD_PROMPT_CONTENT)
                                    , GetRoomEnterGoByGameIndex(gameId)))
                {
                    return false;
                }
                GameObject roomPageObj = UGUITools.Push(pageStr, ((GameConfig.enGameName)id).ToString());
                // The page is recorded only when it is active, so a failed push does not block
                // later attempts with the same page string.
                if (roomPageObj != null && roomPageObj.activeSelf)
                {
                    _pageOpenByGameIDStr = pageStr;
                    return true;
                }
            }
        }
        return false;
    }

    #endregion

    #region exit page

    /// <summary>
    /// Pops every tracked child page and clears its reference, so the next open pushes a fresh
    /// page. Called from OnDestroy and BackToGameList.
    /// </summary>
    private void CloseAllChildGamePage()
    {
        if (_dragonPageGo != null)
        {
            UGUITools.Pop(UGUITools.S_ROOMPAGE_SLOTMACHINE_FIVEDRAGON);
            _dragonPageGo = null;
        }

        if (_cashcovePageGo != null)
        {
            UGUITools.Pop(UGUITools.S_ROOMPAGE_SLOTMACHINE_CASHCOVE);
            _cashcovePageGo = null;
        }

        if (_sdDeluxePageGo != null)
        {
            UGUITools.Pop(UGUITools.S_ROOMPAGE_SLOTMACHINE_SDDELUXE);
            _sdDeluxePageGo = null;
        }

        if (_superDragonPageGo != null)
        {
            UGUITools.Pop(UGUITools.S_ROOMPAGE_SLOTMACHINE_SUPERDRAGON);
            _superDragonPageGo = null;
        }

        if (_birdpartyPageGo != null)
        {
            UGUITools.Pop(UGUITools.S_ROOMPAGE_SLOTMACHINE_BIRDSPARTY);
            _birdpartyPageGo = null;
        }
        if (_NostrumGemsPageGo != null)
        {
            UGUITools.Pop(UGUITools.S_GAME25_NOSTRUMGEMSPAGE);
            _NostrumGemsPageGo = null;
        }
        if (_pageOpenByGameIDStr != null)
        {
            UGUITools.Pop(_pageOpenByGameIDStr);
            _pageOpenByGameIDStr = null;
        }
    }

    /// <summary>
    /// Collects the tile GameObjects of both orientations whose CurGameId equals gameId. This
    /// matches on CurGameId and not on the object name, so a renamed new-UI tile is only found
    /// through its own CurGameId.
    /// </summary>
    private GameObject[] GetRoomEnterGoByGameIndex(string gameId)
    {
        List<GameObject> _goList = new List<GameObject>();
        foreach (var temp in m_SlotMachineItemArray)
        {
            if (temp.CurGameId == gameId)
            {
                _goList.Add(temp.gameObject);
            }
        }
        foreach (var temp in m_SlotMachineItemArrayV)
        {
            if (temp.CurGameId==gameId)
            {
                _goList.Add(temp.gameObject);
            }
        }
        return _goList.ToArray();
    }

    /// <summary>
    /// Returns true only when a download was started. The first tile's UIDoItemDownScp decides: its
    /// CheckDownload result must be true and its TryDownload call must succeed. When no target has
    /// the component, it returns false, and the caller goes on to open the room.
    /// </summary>
    private bool CheckAndDoDownload(string gameName, string contentShowText, params GameObject[] targets)
    {
        if (targets != null)
        {
            List<UIDoItemDownScp> didScps = new List<UIDoItemDownScp>();
            for (int i = 0; i < targets.Length; i++)
            {
                UIDoItemDownScp scp = targets[i].GetComponent<UIDoItemDownScp>();
                if (scp != null)
                {
                    didScps.Add(scp);
                };
            }
            if (didScps.Count == 0)
            {
                // With no download component, nothing is downloaded and the caller treats the game
                // as ready.
                Debug.Log("------------ no data-------------");
                return false;
            }
            if (didScps[0].CheckDownload()
            && didScps[0].TryDownload(
                contentShowText
            , () => 
            {
                //------------ Open Download Page --------------
                UIDoItemDownPageScp.Open();
                //------------ add other target to Download Page ---------
                UIDoItemDownPageScp.SetItemDisplay(didScps[0].gameObject);
                // The first tile was already added above, so this loop starts at 1. It puts the
                // other tiles on the download page and syncs their progress with the download that
                // has started.
                for (int i = 1; i < didScps.Count; i++)
                {
                    UIDoItemDownPageScp.SetItemDisplay(didScps[i].gameObject);
                    didScps[i].TrySyncDownloadProgress();
                }
            }))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region tool function

    /// <summary>
    /// Called to show the room. It first initialises the download script of every tile in both
    /// orientations. It then opens the room chosen by GameManager.func, or else the one in
    /// GameManager.gameID. Last, it subscribes the list reply handler, so list replies are handled
    /// only after this call.
    /// </summary>
    internal void OpenRoomPage()
    {
        //------------  do load item or check
        UIDoItemDownScp itemDScp = null;
        if (m_SlotMachineItemArray != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArray)
            {
                itemDScp = item.GetComponent<UIDoItemDownScp>();
                if (itemDScp != null)
                {
                    itemDScp.Init();
                }
            }
        }
        if (m_SlotMachineItemArrayV != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArrayV)
            {
                itemDScp = item.GetComponent<UIDoItemDownScp>();
                if (itemDScp != null)
                {
                    itemDScp.Init();
                }
            }
        }
        //-------- For segment scene opening
        if (LMMonoSingleton<GameManager>.GetInstance().func == enFunc.enFunc_FiveDragon)
        {
            OpenDrogenPageRoom();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().func == enFunc.enFunc_CashCove)
        {
            OpenCashCoveRoom();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().func == enFunc.enFunc_SDDeluxe)
        {
            OpenSDDeluxeRoom();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().func == enFunc.enFunc_SuperDragon)
        {
            OpenSuperDragonRoom();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().func == enFunc.enFunc_BirdParty)
        {
            OpenBirdPartyRoom();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().func == enFunc.enFunc_NostrumGems)
        {
            OpenNostrumGemsRoom();
        }
        else
        {
            // The stored game id is cleared only when its room opened, so a failed attempt keeps
            // it and shows the tip below.
            if (OpenRoomByGameId(LMMonoSingleton<GameManager>.GetInstance().gameID))
            {
                LMMonoSingleton<GameManager>.GetInstance().gameID = string.Empty;
            }
            else
            {
                GameObject _obj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (_obj != null)
                {
                    UITipsPage _scp = _obj.GetComponent<UITipsPage>();
                    if (_scp != null)
                    {
                        // The localised tip is a format string filled with _showTipsLeft and
                        // _showTipsRight, and it is passed 2 as its second argument.
                        string _src = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_OPEN_ROOM_TIPS), _showTipsLeft, _showTipsRight);
                        _scp.OpenTipsPage(_src, 2);
                    }
                }
            }
        }

        // Subscribing here, and not in Awake, ties list handling to the room having been opened.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_GAMELIST_SLOT, HandleSlotGameListQuery);
    }

    /// <summary>
    /// Opens the room for a tile id, but only when the server list holds that id. Five Dragon and
    /// Cash Cove go to the new-UI page through OpenRoomByGameId when their flag is set, and to the
    /// legacy opener otherwise. On success, polling stops and both tile lists are hidden. An id
    /// that is missing or not known leaves everything as it is.
    /// </summary>
    internal void OpenGamePage(string gameId)
    {
        bool isOpened = false;
        if (_slotGameList.ContainsKey(gameId))
        {
            if (gameId == GameDragonId)
            {
                //------------- 5dragon
                isOpened = GameConfig.IsNewDragon5UI ? OpenRoomByGameId(((int)GameConfig.enGameName.FiveDragonNew).ToString()) : OpenDrogenPageRoom();
            }
            else if (gameId == GameCashCoveId)
            {
                isOpened = GameConfig.IsNewCashCoveUI ? OpenRoomByGameId(((int)GameConfig.enGameName.CashCoveNew).ToString()) : OpenCashCoveRoom();
            }
            else if (gameId == GameSuperDragonId)
            {
                isOpened = OpenSuperDragonRoom();
            }
            else if (gameId == GameSuperDragonDeluxeId)
            {
                isOpened = OpenSDDeluxeRoom();
            }
            else if (gameId.Equals(((int)GameConfig.enGameName.BirdsParty).ToString()))
            {
                isOpened = OpenBirdPartyRoom();
            }
            else if (gameId == GameNostrumGemsID)
            {
                isOpened = OpenNostrumGemsRoom();
            }
        }
        if (isOpened)
        {
            // -1 turns polling off in Update until BackToGameList restores it.
            _nextRequreTime = -1f;
            if (m_GameListRoot != null)
            {
                m_GameListRoot.SetActive(false);
            }
            if (m_GameListRootV != null)
            {
                m_GameListRootV.SetActive(false);
            }
        }
    }
    #endregion

    #region click event

    //click Game in room
    internal void OnGameItemClick(int index)
    {
        if (m_SlotMachineItemArray == null)
        {
            return;
        }
        if (index < 0 || index >= m_SlotMachineItemArray.Length)
        {
            return;
        }
        OpenGamePage(m_SlotMachineItemArray[index].name);
    }

    //Click close room page
    internal void ClosePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
        if (UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().CloseRoomPage();
        }
    }

    //exit game page
    internal void BackToGameList()
    {
        _nextRequreTime = UnityEngine.Time.time;
        if (m_GameListRoot != null)
        {
            m_GameListRoot.SetActive(true);
        }
        if (m_GameListRootV != null)
        {
            m_GameListRootV.SetActive(true);
        }

        CloseAllChildGamePage();
        SetGameListShow();

        // With func reset, a later OpenRoomPage does not reopen the game just left and goes to the
        // gameID branch instead.
        LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_SlotMachine;
        _enCurGameStatus = EnCurGameStatus.None;

        LMMonoSingleton<LobbyManager>.GetInstance().SendCheckBalance();

        _nextRequreTime = UnityEngine.Time.time;
    }

    #region button

    /// <summary>
    /// Plays the click sound and opens the bank page through UIGame17Config, passing false.
    /// </summary>
    internal void OpenBankPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
        UIGame17Config.OpenBankPage(false);
    }

    /// <summary>
    /// Pushes the bank record page and opens it in its lobby mode. If the push or the component
    /// lookup returns null, nothing else happens.
    /// </summary>
    internal void OpenTranscationPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
        GameObject _obj = UGUITools.Push(UGUITools.S_BANKRECORDPAGE, false);
        if (_obj != null)
        {
            UIBankRecordPage _scp = _obj.GetComponent<UIBankRecordPage>();
            if (_scp != null)
            {
                _scp.OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType.Lobby);
            }
        }
    }
    #endregion
    #endregion
}
