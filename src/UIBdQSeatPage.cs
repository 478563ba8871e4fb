/*
 * Drives a quick-seat page built in two layouts, a horizontal root and a vertical root. Each
 * layout has its own table-limit tabs, player-limit tabs, search button and close button.
 * OpenQuickSeatPage wires both copies to the same handlers, so a choice in either layout updates
 * the shared static indexes and the highlight in both. Update picks the visible layout from the y
 * scale of the object named "TableButton", and re-enables search after a one-second lockout.
 * Search sends an auto-seat request built from the chosen table index and the player count derived
 * from the player index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIBdQSeatPage : MonoBehaviour
{
    [SerializeField] private Button mSearchBtn;
    [SerializeField] private Button[] mTableLimitTapBar;
    [SerializeField] private Button[] mPlayerLimitTapBar;
    [SerializeField] private Button mCloseButton;
    [SerializeField] private Button mSearchBtn_v;
    [SerializeField] private Button[] mTableLimitTapBar_v;
    [SerializeField] private Button[] mPlayerLimitTapBar_v;
    [SerializeField] private Button mCloseButton_v;
    /// <summary>
    /// Found by name in Start and read every frame by Update, so a scene object named "TableButton"
    /// must exist when Start runs.
    /// </summary>
    GameObject RenRoom;
    [SerializeField]
    GameObject Root_h, Root_v;

    private Color mTextChooseBlack = new Color(0, 0, 0, 1f);
    private Color mTextUnChooseWhite = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Real-time deadline for re-enabling search; -1 means no lockout is pending.
    /// </summary>
    private float mNextShowSearchButtonTime = -1f;

    /// <summary>
    /// Static, so the chosen tab survives closing and reopening the page and is shared by every
    /// instance.
    /// </summary>
    public static int sTableLimitIndex = 0;     // 桌子筹码索引

    private string mGameId;

    public static int sPlayerLimitIndex;        // 桌子人數限制索引

    /// <summary>
    /// Player count sent with the search: 5 for player index 0 and 8 for index 1; any other index
    /// keeps the previous value.
    /// </summary>
    int people;

    void Start()
    {
        RenRoom = GameObject.Find("TableButton");
        people=5;
    }

    void Update()
    {
        // Search is re-enabled one second after a press, using real time so timescale changes do
        // not affect it. Both layouts' buttons are re-enabled, as both were disabled.
        if (mNextShowSearchButtonTime > 0f && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1f;
            mSearchBtn.enabled = true;
            mSearchBtn_v.enabled = true;
        }
        // Only an exact y scale of 1 or 0 switches layout; any other scale leaves both roots as
        // they are.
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
    /// <summary>
    /// Stores the game id, hooks up both layouts and shows the saved selections. It asks the lobby
    /// for quick-seat data only when none is cached for this game.
    /// </summary>
    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            // The button is copied into a loop-local variable so the delegate captures that button
            // rather than the shared loop counter. Its GameObject name is parsed as the tab index,
            // so names must be integers such as "0" or "1", or int.Parse throws on click.
            Button btn = mTableLimitTapBar[i];
            mTableLimitTapBar[i].onClick.AddListener(delegate ()
            {
                this.OnTableLimitClick(int.Parse(btn.gameObject.name));
            });

        }
        for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
        {
            Button btn = mPlayerLimitTapBar[i];
            mPlayerLimitTapBar[i].onClick.AddListener(delegate ()
            {
                this.OnPlayerLimitClick(int.Parse(btn.gameObject.name));
            });
        }
        for (int i = 0; i < mTableLimitTapBar_v.Length; i++)
        {
            Button btn = mTableLimitTapBar_v[i];
            mTableLimitTapBar_v[i].onClick.AddListener(delegate ()
            {
                this.OnTableLimitClick(int.Parse(btn.gameObject.name));
            });

        }
        for (int i = 0; i < mPlayerLimitTapBar_v.Length; i++)
        {
            Button btn = mPlayerLimitTapBar_v[i];
            mPlayerLimitTapBar_v[i].onClick.AddListener(delegate ()
            {
                this.OnPlayerLimitClick(int.Parse(btn.gameObject.name));
            });
        }
        mSearchBtn.onClick.AddListener(this.HandleSearchEvent);
        mSearchBtn_v.onClick.AddListener(this.HandleSearchEvent);
        mCloseButton.onClick.AddListener(this.HandleCloseEvent);
        mCloseButton_v.onClick.AddListener(this.HandleCloseEvent);

        this.UpdateTableLimitShow();
        this.UpdatePlayerLimitShow();
        // If mQuickSeatInfo is null the second test is skipped; otherwise a query is sent only
        // when the cached game id differs from gameId. The id is recorded right after sending, so
        // reopening for the same game skips the query once info exists.
        if (LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo == null || LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatGameId.CompareTo(gameId) != 0)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryQuickSeatInfo(gameId);
            LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatGameId = mGameId;
        }
    }

    /// <summary>
    /// Highlights, in both layouts, the tab whose array position equals sTableLimitIndex; this
    /// relies on the parsed button names matching array order.
    /// </summary>
    private void UpdateTableLimitShow()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            SetTapBarChoose(mTableLimitTapBar[i], i == sTableLimitIndex);
        }
        for (int i = 0; i < mTableLimitTapBar_v.Length; ++i)
        {
            SetTapBarChoose(mTableLimitTapBar_v[i], i == sTableLimitIndex);
        }
    }

    /// <summary>
    /// Recomputes people before refreshing the highlights, so the count that search sends always
    /// follows the latest player index.
    /// </summary>
    private void UpdatePlayerLimitShow()
    {
        switch (sPlayerLimitIndex)
        {
            case 0:
                people = 5;
                break;
            case 1:
                people = 8;
                break;
        }
        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            SetTapBarChoose(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
        }
        for (int i = 0; i < mPlayerLimitTapBar_v.Length; ++i)
        {
            SetTapBarChoose(mPlayerLimitTapBar_v[i], i == sPlayerLimitIndex);
        }
    }

    /// <summary>
    /// Handles taps from either layout: the index from the button name is stored in the static and
    /// re-shown on both bars.
    /// </summary>
    private void OnTableLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:"+ iBtnIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        sTableLimitIndex = iBtnIndex;
        this.UpdateTableLimitShow();
    }
    private void OnPlayerLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        sPlayerLimitIndex = iBtnIndex;
        this.UpdatePlayerLimitShow();
    }
    /// <summary>
    /// The selected tab shows its "Image" child and black text; the others hide the image and use
    /// white text. A missing child is skipped, but a "Text" child without a Text component throws.
    /// </summary>
    private void SetTapBarChoose(Button btn, bool isChoose)
    {
        Transform imageTransform = btn.transform.Find("Image");
        if (imageTransform != null)
        {
            if (isChoose)
            {
                imageTransform.gameObject.SetActive(true);
            }
            else
            {
                imageTransform.gameObject.SetActive(false);
            }
        }

        Transform child = btn.transform.Find("Text");
        if (child != null)
        {
            if (isChoose)
            {
                child.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                child.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }

    /// <summary>
    /// Disables both search buttons and sets a one-second real-time deadline that Update clears.
    /// The table argument is the index plus 2, so index 0 sends 2 and index 1 sends 3; the last
    /// argument is always -1.
    /// </summary>
    private void HandleSearchEvent()
    {
        this.mSearchBtn.enabled = false;
        this.mSearchBtn_v.enabled = false;
        mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));

        LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat(mGameId, sTableLimitIndex + 2, people, -1);
    }

    /// <summary>
    /// Plays the close sound and pops this page through UGUITools using its page constant.
    /// </summary>
    private void HandleCloseEvent()
    {
         
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLOSE));
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQSEATPAGE);
    }
}
