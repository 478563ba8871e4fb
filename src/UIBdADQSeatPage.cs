/*
 * Runs a quick-seat picker with two layouts, horizontal and vertical, and chooses between them
 * each frame from the vertical scale of the scene object named TableButton. OpenQuickSeatPage
 * wires every tab and button, paints the current selections and asks LobbyManager for quick-seat
 * info when none is cached for this game. Clicking a tab stores its index in a static field and
 * repaints both layouts, so the choice survives reopening the page. Searching sends the table
 * index and the derived player count to LobbyManager, then locks both search buttons for one
 * real-time second.
 */
using UnityEngine;
using UnityEngine.UI;


// 快速匹配UI界面;
public class UIBdADQSeatPage : MonoBehaviour
{
    [SerializeField]
    private Button mSearchBtn;          // 开始搜索按钮
    [SerializeField]
    private Button[] mTableLimitTapBar; // 桌子限制(底,手数)
    [SerializeField]
    private Button[] mPlayerLimitTapBar;// 玩家限制(带入限制)
    [SerializeField]
    private Button mCloseButton;        // 关闭页面按钮;
    [SerializeField]
    private Button mSearchBtn_v;          // 开始搜索按钮竖版
    [SerializeField]
    private Button[] mTableLimitTapBar_v; // 桌子限制(底,手数)_v竖版
    [SerializeField]
    private Button[] mPlayerLimitTapBar_v;// 玩家限制(带入限制)_v竖版
    [SerializeField]
    private Button mCloseButton_v;        // 关闭页面按钮_竖版;
    GameObject RenRoom;

    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;

    /// <summary>
    /// Each channel is divided by 256, so 256f/256 is 1.0. Chosen text is opaque black (0,0,0,1)
    /// and unchosen text is opaque white (1,1,1,1).
    /// </summary>
    private Color mTextChooseBlack = new Color(0f/256, 0f/256, 0f/256, 256f/256);
    private Color mTextUnChooseWhite = new Color(256f/256, 256f/256, 256f/256, 256f/256);

    private string mGameId;
    /// <summary>
    /// Static, so the last chosen table and player tabs are shared by every instance and kept after
    /// the page closes; each index also picks which tab is highlighted in both layouts.
    /// </summary>
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex = 0;
    // Use this for initialization
    void Start ()
    {
        // Looked up by name once here; Update reads its vertical scale every frame to pick the
        // layout.
        RenRoom = GameObject.Find("TableButton");
        // Default player count, the same value player tab 0 maps to in UpdatePlayerLimitShow.
        people = 5;
    }

    // Update is called once per frame
    void Update ()
    {
        // Re-enables the search buttons of both layouts one second after a search; -1 means no
        // timer pending.
        if (mNextShowSearchButtonTime > 0 && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1;
            mSearchBtn.enabled = true;
            mSearchBtn_v.enabled = true;
        }
        // Exact comparison: a scale of 1 shows the horizontal root and 0 shows the vertical one.
        // Any value in between leaves whichever root is active unchanged.
        if (RenRoom.transform.localScale.y == 1)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
        else if (RenRoom.transform.localScale.y == 0)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }
    }


    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;
        // Each tab's GameObject name must be an integer string, parsed on every click as the index
        // to select; a button named 2 selects index 2 whatever its array position. Copying the
        // button into btn gives each lambda its own button, because the loop variable i is shared
        // by all iterations.
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            Button btn = mTableLimitTapBar[i];
            mTableLimitTapBar[i].onClick.AddListener(() => { OnTableLimitClick(int.Parse(btn.gameObject.name)); });
        }
        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            Button btn = mPlayerLimitTapBar[i];
            mPlayerLimitTapBar[i].onClick.AddListener(() => { OnPlayerLimitClick(int.Parse(btn.gameObject.name)); });
        }
        // The vertical-layout tabs call the same handlers, so both layouts drive one shared
        // selection.
        for (int i = 0; i < mTableLimitTapBar_v.Length; ++i)
        {
            Button btn = mTableLimitTapBar_v[i];
            mTableLimitTapBar_v[i].onClick.AddListener(() => { OnTableLimitClick(int.Parse(btn.gameObject.name)); });
        }
        for (int i = 0; i < mPlayerLimitTapBar_v.Length; ++i)
        {
            Button btn = mPlayerLimitTapBar_v[i];
            mPlayerLimitTapBar_v[i].onClick.AddListener(() => { OnPlayerLimitClick(int.Parse(btn.gameObject.name)); });
        }
        mSearchBtn.onClick.AddListener(HandleSearchEvent);
        mCloseButton.onClick.AddListener(HandleCloseEvent);
        mSearchBtn_v.onClick.AddListener(HandleSearchEvent);
        mCloseButton_v.onClick.AddListener(HandleCloseEvent);
        //初始化限制选择
        UpdateTableLimitShow();
        UpdatePlayerLimitShow();
        // send Request
        if (null == LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo || 0 != LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatGameId.CompareTo(gameId))
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryQuickSeatInfo(gameId); 
            LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatGameId = mGameId;
        }
    }

    private void UpdateTableLimitShow()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            // A tab is highlighted only when its array position equals the stored index. The
            // highlight therefore follows array order, while the click handler takes the index
            // from the button name.
            SetTapBarChoose(mTableLimitTapBar[i], (i == sTableLimitIndex ?  true : false));
        }
        for (int i = 0; i < mTableLimitTapBar_v.Length; ++i)
        {
            SetTapBarChoose(mTableLimitTapBar_v[i], (i == sTableLimitIndex ? true : false));
        }
    }

    private void UpdatePlayerLimitShow()
    {
        // Index 0 maps to 5 players and index 1 to 9. Any other index keeps the previous count but
        // still moves the highlight.
        switch (sPlayerLimitIndex)
        {
            case 0:
                people = 5;
                break;
            case 1:
                people = 9;
                break;
        }
        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            SetTapBarChoose(mPlayerLimitTapBar[i], (i == sPlayerLimitIndex ? true : false));
        }
        for (int i = 0; i < mPlayerLimitTapBar_v.Length; ++i)
        {
            SetTapBarChoose(mPlayerLimitTapBar_v[i], (i == sPlayerLimitIndex ? true : false));
        }
    }

    private void OnTableLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        sTableLimitIndex = iBtnIndex;
        UpdateTableLimitShow();
    }

    private void OnPlayerLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        sPlayerLimitIndex = iBtnIndex;
        UpdatePlayerLimitShow();
    }

    private void SetTapBarChoose(Button btn, bool isChoose)
    {
        // Looks up children named Image and Text; a missing child is skipped, so a tab may carry
        // only one of them.
        Transform bkGround = btn.transform.Find("Image");
        if (null != bkGround)
        {
            if (isChoose)
                bkGround.gameObject.SetActive(true);

            else
                bkGround.gameObject.SetActive(false);
        }

        Transform txtTransform = btn.transform.Find("Text");
        if (null != txtTransform)
        {
            if (isChoose)
                txtTransform.GetComponent<Text>().color = mTextChooseBlack;
            else
                txtTransform.GetComponent<Text>().color = mTextUnChooseWhite;
        }
    }

    // 执行搜索 开始快速坐下事件
    float mNextShowSearchButtonTime = -1;
    private void HandleSearchEvent()
    {
        // Disabling the Button components blocks further clicks until Update sees the deadline set
        // below pass. realtimeSinceStartup keeps the one-second lock independent of the time
        // scale.
        mSearchBtn.enabled = false;
        mSearchBtn_v.enabled = false;
        mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // Sends the table tab index plus 2, so tab 0 sends 2 and tab 1 sends 3. It also sends the
        // player count set by UpdatePlayerLimitShow and a fixed -1.
        LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat(mGameId, sTableLimitIndex + 2 , people, -1);
    }
    private int people;
    // 退出当前页面
    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLOSE));
        // Pops this page by its UGUITools key after the close sound plays.
        UGUITools.Pop(UGUITools.S_GAME10_UIBDASEATPAGE);
    }
}
