/*
 * Drives the lottery room-selection screen and its toolbar of game-level buttons. Start plays the
 * lottery background music, loads the saved "Special4D" value, marks the game manager as lottery
 * game "40" and reveals the first room button. OnEnable binds room buttons to EnterRoom and each
 * toolbar button to its handler, and OnDisable unbinds them so re-enabling does not stack
 * duplicate listeners. The public ShowRoomList activates, names and skins room buttons; a button's
 * name later becomes the room id that EnterRoom hands to UIGame40Root before hiding this page.
 * Each toolbar handler plays a click sound and pushes another page through UGUITools.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ClientProto;

/// <summary>
/// 彩票游戏房间选择界面
/// </summary>
public class UILotteryGamePage : MonoBehaviour
{
  #region 房间面板显示
  /// <summary>
  /// Indexed by game type in ShowRoomList, so it needs an entry for every type the room list can
  /// report; slot 1 is the sprite for types 2 and below.
  /// </summary>
  [SerializeField]
  private Sprite[] gameSprite;

  /// <summary>
  /// Slot 0 always enters room 14; every other slot enters the room id parsed from its GameObject
  /// name, so that name must be numeric before the button is clicked.
  /// </summary>
  [SerializeField]
  private Button[] gameBtn = null;
  #endregion

  #region 游戏面板显示
  [SerializeField]
  private Button betList = null;

  [SerializeField]
  private Button cashier = null;

  [SerializeField]
  private Button transaction = null;

  [SerializeField]
  private Button prizeNum = null;

  [SerializeField]
  private Button rules = null;

  [SerializeField]
  private Button mail = null;

  [SerializeField]
  private Button setting = null;

  [SerializeField]
  private Button returnGame = null;
  #endregion

  #region 上方资产栏显示
  [SerializeField]
  private Image myHead = null;

  [SerializeField]
  private Text myName = null;

  [SerializeField]
  private Text myCoin = null;
  #endregion

  private string mGameID = null;

  private int mCountyrID = 0;

  private Dictionary<int, int[]> gameList = new Dictionary<int, int[]>();

  /// <summary>
  /// 4D的特殊状态
  /// </summary>
  private int speace4D = -1;

  private void Start()
  {
    LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_LOST_BG), true);

    // PlayerPrefs.GetInt returns 0 for a missing key, so the -1 initial value is replaced even on
    // a first run.
    speace4D = PlayerPrefs.GetInt("Special4D");

    /// 初始化游戏Func
    LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_Lottery;
    // Same game id string that OnClickCashier passes to the bank pages.
    LMMonoSingleton<GameManager>.GetInstance().gameID = "40";
    gameBtn[0].gameObject.SetActive(true);
    gameBtn[0].transform.name = 0.ToString();
  }

  private void Update()
  {
  }

  private  void OnEnable()
  {
    // Starts at 1 because slot 0 gets its own fixed listener below.
    for (int i = 1; i < gameBtn.Length; i++)
    {
      // A fresh copy per iteration; capturing i directly would leave every lambda reading the
      // final i (gameBtn.Length) and indexing out of range.
      int index = i;
      gameBtn[i].onClick.AddListener(() =>
      {
        // The name is read at click time, so renaming by ShowRoomList takes effect without
        // rebinding.
        EnterRoom(int.Parse(gameBtn[index].name));
      });
    }

    gameBtn[0].onClick.AddListener(() =>
    {
      EnterRoom(14);
    });

    returnGame.onClick.AddListener(OnClickReturnGameLs);
    cashier.onClick.AddListener(OnClickCashier);
    setting.onClick.AddListener(OnClickSetting);
    mail.onClick.AddListener(OnClickMaile);
    rules.onClick.AddListener(OnClickRule);
    betList.onClick.AddListener(OnClickBetList);
    transaction.onClick.AddListener(OnClickTransaction);
    prizeNum.onClick.AddListener(OnClickPrizeNumber);
  }

  private void OnDisable()
  {
    // The lambdas have no reference to remove them by, so all listeners on the room buttons are
    // cleared instead.
    for (int i = 1; i < gameBtn.Length; i++)
    {
      gameBtn[i].onClick.RemoveAllListeners();
    }

    gameBtn[0].onClick.RemoveAllListeners();

    // Method-group delegates compare equal to the ones added in OnEnable, so each RemoveListener
    // detaches exactly that handler.
    returnGame.onClick.RemoveListener(OnClickReturnGameLs);
    cashier.onClick.RemoveListener(OnClickCashier);
    setting.onClick.RemoveListener(OnClickSetting);
    mail.onClick.RemoveListener(OnClickMaile);
    rules.onClick.RemoveListener(OnClickRule);
    betList.onClick.RemoveListener(OnClickBetList);
    transaction.onClick.RemoveListener(OnClickTransaction);
    prizeNum.onClick.RemoveListener(OnClickPrizeNumber);
  }

  private void OnDestroy()
  {
  }

  /// <summary>
  /// 返回到游戏目录
  /// </summary>
  private void OnClickReturnGameLs()
  {
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

    SC_CMD_ROOM_ENTER_body roomMsg = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;

    /// 初始化游戏Func
    LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_Lottery;
    // Re-asserts the lottery func and game id before asking the server to return to the lobby.
    LMMonoSingleton<GameManager>.GetInstance().gameID = "40";

    // The request carries only the command, serialized to JSON.
    string temp = JsonUtility.ToJson(new CS_CMD_ROOM_BACKLOBBY
    {
      cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY
    });

    NetworkManager.Send(temp, false);
  }

  /// <summary>
  /// 显示房间列表
  /// </summary>
  /// <param name="gameId">Game Identifier.</param>
  public void ShowRoomList(int gameId, int gameType, bool isContine)
  {
    // Types 2 and below always go to slot 1, ignoring gameId, named after UIGame40Root's own
    // speace4D rather than this class's field.
    if (gameType <= 2)
    {
      gameBtn[1].gameObject.SetActive(true);
      gameBtn[1].transform.name = UIGame40Root.GetInstance().speace4D.ToString();
      gameBtn[1].GetComponent<Image>().sprite = gameSprite[1];
    } else if (isContine)
    {
      /// 下位机是按顺序来
      gameBtn[gameId].gameObject.SetActive(true);
      // Example, isContine true: gameId 3, gameType 5 fills gameBtn[3], named "5", with
      // gameSprite[5]; a click then enters room 5.
      gameBtn[gameId].transform.name = gameType.ToString();
      gameBtn[gameId].GetComponent<Image>().sprite = gameSprite[gameType];
    } else
    {
      // Example, isContine false: gameId 2, gameType 5 fills gameBtn[3]; gameId + 1 must stay
      // below gameBtn.Length.
      gameBtn[gameId + 1].gameObject.SetActive(true);
      gameBtn[gameId + 1].transform.name = gameType.ToString();
      gameBtn[gameId + 1].GetComponent<Image>().sprite = gameSprite[gameType];
    }
  }

  /// <summary>
  /// 进入房间
  /// </summary>
  /// <param name="mRoomID">M room I.</param>
  private void EnterRoom(int mRoomID)
  {
    Debug.Log("发送数据: 当前国家为 " + mCountyrID + " 当前进入的小房间为" + mRoomID);

    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    // Hands the room id to the game root, then hides this page; hiding runs OnDisable, and the
    // listeners come back through OnEnable when it is shown again.
    UIGame40Root.GetInstance().SetGameId(mRoomID);

    gameObject.SetActive(false);
  }

  /// <summary>
  /// 打开投注记录
  /// </summary>
  private void OnClickBetList()
  {
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    // Push can return null, in which case nothing opens; the history component itself is not
    // null-checked.
    GameObject QuestionPage = UGUITools.Push(UGUITools.S_GAME40_BETLIST, GameConfig.GAME_NAME_LOTTERY);

    if (QuestionPage != null)
    {
      UIGame40HisBetList hisBetList = QuestionPage.GetComponent<UIGame40HisBetList>();

      // History is filtered by the country currently held in UIGame40Root.
      hisBetList.OpenHistory(UIGame40Root.GetInstance().curCountryId, true);
    }
  }

  /// <summary>
  /// 跳转到银行
  /// </summary>
  private void OnClickTransaction()
  {
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    Debug.Log("银行存取记录");

    /// 弹出存取页面   转帐 存/取记录 统一为一个界面
    GameObject transferPage = UGUITools.Push(UGUITools.S_BANKRECORDPAGE, false);

    if (transferPage != null)
    {
      UIBankRecordPage transfer = transferPage.GetComponent<UIBankRecordPage>();

      // The rotation script is swapped: UIWhirlScp is removed and UIWhirlSet added. Destroy takes
      // effect at frame end, so both components exist briefly on the page.
      UIWhirlScp whirlScp = transferPage.GetComponent<UIWhirlScp>();

      if (whirlScp != null)
      {
        Destroy(transferPage.GetComponent<UIWhirlScp>());
      }

      transferPage.AddComponent<UIWhirlSet>();

      if (transfer != null)
      {
        // Opened in its Lobby page mode.
        transfer.OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType.Lobby);
      }
    }
  }

  /// <summary>
  /// 开奖号码界面
  /// </summary>
  private void OnClickPrizeNumber()
  {

    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    GameObject luckDrawPage = UGUITools.Push(UGUITools.S_GAME40_NUMBER, GameConfig.GAME_NAME_LOTTERY);

    if (luckDrawPage != null)
    {
      UIGame40LotteryNumber luckDraw = luckDrawPage.GetComponent<UIGame40LotteryNumber>();

      // Winning numbers are shown for UIGame40Root's current country.
      luckDraw.OpenWinnerNumber(UIGame40Root.GetInstance().curCountryId, true);
    }
  }

  /// <summary>
  /// 规则
  /// </summary>
  private void OnClickRule()
  {
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    UGUITools.Push(UGUITools.S_GAME40_GAMEGUIDE, GameConfig.GAME_NAME_LOTTERY);
  }

  /// <summary>
  /// 收银台
  /// </summary>
  private void OnClickCashier()
  {
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    // The Gartaro cashier is used only for the live app id on non-Windows players; every other
    // build or platform gets the standard bank page.
    if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
    {
      GameObject bankPage = UGUITools.Push(UGUITools.S_BANKPAGE, false);

      if (bankPage != null)
      {
        UIBankPage bank = bankPage.GetComponent<UIBankPage>();

        if (bank != null)
        {
          // Both cashier branches open their bank page with the same arguments, including game id
          // "40".
          bank.OpenBankPage(true, false, "40");
        }
      }
    } else
    {
      GameObject bankPage = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);

      if (bankPage != null)
      {
        UIBankGartaroPage bank = bankPage.GetComponent<UIBankGartaroPage>();

        if (bank != null)
        {
          bank.OpenBankPage(true, false, "40");
        }
      }
    }
  }

  /// <summary>
  /// 游戏设置
  /// </summary>
  private void OnClickSetting()
  {
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    // Toggles the saved "Screen" value between 1 and 2; any other value, including a missing key
    // read as 0, becomes 1 and calls SetWhirl(true).
    if (PlayerPrefs.GetInt("Screen") == 1)
    {
      PlayerPrefs.SetInt("Screen", 2);

      FindObjectOfType<UIWhirlSet>().GetComponent<UIWhirlSet>().SetWhirl(false);
    } else
    {
      PlayerPrefs.SetInt("Screen", 1);

      FindObjectOfType<UIWhirlSet>().GetComponent<UIWhirlSet>().SetWhirl(true);
    }

    // Called after every toggle, whichever way the setting went.
    UIGame40Root.GetInstance().ResertData();
  }

  /// <summary>
  /// 跳转到邮件系统
  /// </summary>
  private void OnClickMaile()
  {
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));

    GameObject mailPage = UGUITools.Push(UGUITools.S_MAILPAGE, false);

    if (mailPage != null)
    {
      UIMailPage mail = mailPage.GetComponent<UIMailPage>();

      UIWhirlScp whirlScp = mailPage.GetComponent<UIWhirlScp>();

      if (whirlScp != null)
      {
        // Same component swap as in OnClickTransaction, applied to the mail page before it opens.
        Destroy(mailPage.GetComponent<UIWhirlScp>());
      }

      mailPage.AddComponent<UIWhirlSet>();

      if (mail != null)
      {
        mail.OpenMailPage();
      }
    }
  }

  /// <summary>
  /// Moves the transaction, prize-number and rules buttons to one of two fixed layouts, keeping y
  /// at -45 in anchored coordinates.
  /// </summary>
  public void SetDownButtonPos(bool NoVideo)
  {
    Vector2 transPos = new Vector2(543, -45);
    Vector2 prizeNumPos = new Vector2(680, -45);
    Vector2 rulePos = new Vector2(808, -45);

    if (NoVideo)
    {
      // With NoVideo the row shifts left and spreads out: gaps of 170 and 163 instead of 137 and
      // 128.
      transPos = new Vector2(432, -45);
      prizeNumPos = new Vector2(602, -45);
      rulePos = new Vector2(765, -45);
    }

    transaction.GetComponent<RectTransform>().anchoredPosition = transPos;
    prizeNum.GetComponent<RectTransform>().anchoredPosition = prizeNumPos;
    rules.GetComponent<RectTransform>().anchoredPosition = rulePos;
  }
}
