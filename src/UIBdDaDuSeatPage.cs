/*
 * Shows a quick-seat panel in two layouts, each with its own search, close, table-limit and
 * player-limit buttons, and lets them share state. OpenQuickSeatPage connects every button to the
 * same handlers, redraws both layouts from two static indexes, and asks the lobby manager for
 * quick-seat info unless info for this game id is already held. A tab click stores the number
 * parsed from that button's GameObject name, so later openings and both layouts show the same
 * choice; the player-limit choice also sets the people count. A search click sends an auto-seat
 * request and disables both search buttons for one second, and Update turns them back on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBdDaDuSeatPage : MonoBehaviour 
{
    [SerializeField]
    private Button mSearchBtn;
    [SerializeField]
    private Button[] mTableLimitTapBar;
    [SerializeField]
    private Button[] mPlayerLimitTapBar;
    [SerializeField]
    private Button mCloseButton;


    [SerializeField]
    private Button mSearchBtn_v;
    [SerializeField]
    private Button[] mTableLimitTapBar_v;
    [SerializeField]
    private Button[] mPlayerLimitTapBar_v;
    [SerializeField]
    private Button mCloseButton_v;

    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;

    private string mGameId;
    private Color mTextChooseBlack = new Color(0, 0, 0, 1);
    private Color mTextUnChooseWhite = new Color(1, 1, 1, 1);

    /// <summary>
    /// A value of -1 means no re-enable is pending; Update acts only while the value is positive.
    /// </summary>
    private float mNextShowSearchButtonTime = -1;

    /// <summary>
    /// Static, so the choice outlives this page instance and is shared by both layouts.
    /// </summary>
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex = 0;
    /// <summary>
    /// The player count sent with the auto-seat request; UpdatePlayerLimitShow sets it from
    /// sPlayerLimitIndex.
    /// </summary>
    int people;
    // Use this for initialization
    void Start ()
    {
        people = 5;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (mNextShowSearchButtonTime > 0 && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1;
            mSearchBtn.enabled = true;
            mSearchBtn_v.enabled = true;
        }
    }

    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;

        //掘齡친썹
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            // Copy into a loop-local variable so each delegate reads its own button; the name is
            // parsed on every click, and int.Parse throws if the name is not an integer.
            Button curButton = mTableLimitTapBar[i];

            mTableLimitTapBar[i].onClick.AddListener(
                    delegate() { OnTableLimitClick(int.Parse(curButton.gameObject.name)); }
                );
        }

        //鑒좆係숭친썹
        for (int i = 0; i < this.mPlayerLimitTapBar.Length; i++)
        {
            Button curButton = mPlayerLimitTapBar[i];

            mPlayerLimitTapBar[i].onClick.AddListener(
                    delegate() { OnPlayerLimitClick(int.Parse(curButton.gameObject.name)); }
                );
        }

        for (int i = 0; i < this.mTableLimitTapBar_v.Length; i++)
        {
            Button curButton = mTableLimitTapBar_v[i];

            mTableLimitTapBar_v[i].onClick.AddListener(
                    delegate () { OnTableLimitClick(int.Parse(curButton.gameObject.name)); }
                );
        }
        for (int i = 0; i < this.mPlayerLimitTapBar_v.Length; i++)
        {
            Button curButton = mPlayerLimitTapBar_v[i];

            mPlayerLimitTapBar_v[i].onClick.AddListener(
                    delegate () { OnPlayerLimitClick(int.Parse(curButton.gameObject.name)); }
                );
        }
        //래苟객큐친썹
        this.mSearchBtn.onClick.AddListener(HandleSearchEvent);

        this.mCloseButton.onClick.AddListener(HandleCloseEvent);

        this.mSearchBtn_v.onClick.AddListener(HandleSearchEvent);

        this.mCloseButton_v.onClick.AddListener(HandleCloseEvent);
        UpdateTableLimitShow();
        UpdatePlayerLimitShow();

        //俚륜눔瞳눈꼬矜狼헌뇜櫓독syncclient，則뒈逞헌뇜
        if (LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo == null || LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatGameId.CompareTo(gameId) != 0)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryQuickSeatInfo(gameId);
            LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatGameId = mGameId;
        }
        
    }
    //츱燎掘齡袒숭A
    void UpdateTableLimitShow()
    {
        for (int i = 0; i < this.mTableLimitTapBar.Length; i++)
        {
            // The highlighted tab is the one whose array position equals the stored index, which
            // came from a button name.
            this.SetTapBarChoose(mTableLimitTapBar[i], i == sTableLimitIndex);
        }

        for (int i = 0; i < this.mTableLimitTapBar_v.Length; i++)
        {
            this.SetTapBarChoose(mTableLimitTapBar_v[i], i == sTableLimitIndex);
        }
    }

    //츱燎鑒좆係숭
    void UpdatePlayerLimitShow()
    {
        // Index 0 gives 5 players and 1 gives 8; any other index leaves people unchanged.
        switch(sPlayerLimitIndex)
        {
            case 0:
                people = 5;
                break;
            case 1:
                people = 8;
                break;
        }
        for (int i = 0; i < this.mPlayerLimitTapBar.Length; i++)
        {
            this.SetTapBarChoose(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
        }
        for (int i = 0; i < this.mPlayerLimitTapBar_v.Length; i++)
        {
            this.SetTapBarChoose(mPlayerLimitTapBar_v[i], i == sPlayerLimitIndex);
        }
    }
    //왠齡친諒쀼딧苟珂，뎠품曾샀녑鍋珂
    void OnTableLimitClick(int iBtnIndex)
    {
        // Logged through the error channel on every click.
        Debug.LogError("onClick:" + iBtnIndex);

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));

        sTableLimitIndex = iBtnIndex;
        UpdateTableLimitShow();
    }
    //왠齡친諒쀼딧苟鑒좆，뎠품曾샀녑鍋珂
    void OnPlayerLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));

        sPlayerLimitIndex = iBtnIndex;
        UpdatePlayerLimitShow();
    }

    /// <summary>
    /// Shows the child named "Image" only when chosen and paints the child "Text" black when
    /// chosen, white otherwise; a missing child is skipped.
    /// </summary>
    private void SetTapBarChoose(Button btn, bool isChoose)
    {
        Transform image = btn.transform.Find("Image");
        if(image != null)
        {
            if(isChoose)
            {
                image.gameObject.SetActive(true);
            }
            else
            {
                image.gameObject.SetActive(false);
            }
        }

        Transform textTrans = btn.transform.Find("Text");
        if(textTrans != null)
        {
            if(isChoose)
            {
                textTrans.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                textTrans.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }

    void HandleSearchEvent()
    {
        mSearchBtn.enabled = false;
        mSearchBtn_v.enabled = false;
        // Real time ignores Time.timeScale: a click at 12.0 s sets 13.0, and the first Update
        // after 13.0 re-enables both buttons.
        mNextShowSearchButtonTime = 1 + Time.realtimeSinceStartup;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // The room type is the table index offset from the smallest enum value, e.g. index 2 gives
        // enRoomType_Smallest + 2.
        LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat(mGameId, sTableLimitIndex + (int)ClientProto.enRoomType.enRoomType_Smallest, people, -1);
    }
    void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLOSE));
        // Closes this page by popping its UI key from the UGUITools stack.
        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUSEATPAGE);
    }
}
