/*
 * Drives a quick-seat dialog that has a horizontal and a vertical layout, each with its own
 * table-limit tabs, player-limit tabs, search button and close button. OpenQuickSeatPage wires
 * every button in both layouts to the same handlers. A choice in either layout updates the shared
 * static indices and the highlights in both layouts. Update shows the layout that matches the y
 * scale of the scene object named TableButton, and unlocks the search buttons one second after
 * HandleSearchEvent locks them. A search sends the chosen table index, offset from the smallest
 * room type, and the player count to LobbyManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBdSKSeatPage : MonoBehaviour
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
    /// <summary>
    /// Found by name in Start, so Update depends on an object called TableButton being in the
    /// scene.
    /// </summary>
    private GameObject RenRoom;
    private String mGameId;
   
    private Color mTextChooseBlack = new Color(0, 0, 0, 1);
    private Color mTextUnChooseWhite = new Color(1, 1, 1, 1);
    private int people;
    /// <summary>
    /// Static, so the chosen tabs carry over to the next time any instance of this page opens.
    /// </summary>
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex = 0;
    void Start()
    {
        RenRoom = GameObject.Find("TableButton");
        people = 6;
    }
    void Update()
    {
        // Re-enables the search buttons of both layouts one second after a search.
        if (mNextShowSearchButtonTime > 0 && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1f;
            mSearchBtn.enabled = true;
            mSearchBtn_v.enabled = true;
        }

        // Only the exact scales 1 and 0 switch layouts; any other y scale keeps whichever root is
        // currently active.
        if (RenRoom.transform.localScale.y == 1)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }

        if (RenRoom.transform.localScale.y == 0)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }

    }
    /// <summary>
    /// Holds a realtimeSinceStartup timestamp, so the unlock delay ignores Time.timeScale; -1 means
    /// no unlock is pending.
    /// </summary>
    private float mNextShowSearchButtonTime = -1f;

    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;


        // The index passed to the handler comes from the button GameObject's name, not its array
        // position. A button named "2" selects index 2, and a name that is not an integer makes
        // int.Parse throw when it is clicked.
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            // Copied into a loop-local variable so each lambda captures its own button instead of
            // the shared loop counter.
            var sender = mTableLimitTapBar[i];
            mTableLimitTapBar[i].onClick.AddListener(
                      () => { OnTableLimitClick(int.Parse(sender.gameObject.name)); });
        }

        for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
        {
            var sender = mPlayerLimitTapBar[i];
            mPlayerLimitTapBar[i].onClick.AddListener(
                      () => { OnPlayerLimitClick(int.Parse(sender.gameObject.name)); });
        }

        for (int i = 0; i < mTableLimitTapBar_v.Length; i++)
        {
            var sender = mTableLimitTapBar_v[i];
            mTableLimitTapBar_v[i].onClick.AddListener(
                      () => { OnTableLimitClick(int.Parse(sender.gameObject.name)); });
        }

        for (int i = 0; i < mPlayerLimitTapBar_v.Length; i++)
        {
            var sender = mPlayerLimitTapBar_v[i];
            mPlayerLimitTapBar_v[i].onClick.AddListener(
                      () => { OnPlayerLimitClick(int.Parse(sender.gameObject.name)); });
        }
            mSearchBtn.onClick.AddListener(HandleSearchEvent);
        mCloseButton.onClick.AddListener(HandleCloseEvent);

        mSearchBtn_v.onClick.AddListener(HandleSearchEvent);
        mCloseButton_v.onClick.AddListener(HandleCloseEvent);

        // Refreshes both tab sets from the static indices so the page opens showing the previous
        // selection.
        UpdateTableLimitShow();
        UpdatePlayerLimitShow();
        // Queries the server only when there is no cached quick-seat info or the cached info
        // belongs to another game, then records this game id as the cached one.
        if (LobbyManager.GetInstance().mQuickSeatInfo == null || (LobbyManager.GetInstance().mQuickSeatGameId.CompareTo(gameId) != 0))
        {
            LobbyManager.GetInstance().SendQueryQuickSeatInfo(gameId);
            LobbyManager.GetInstance().mQuickSeatGameId = mGameId;
        }
    }
    /// <summary>
    /// 桌子限制
    /// </summary>
    private void UpdateTableLimitShow()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            SetTapBarChoose(mTableLimitTapBar[i], i == sTableLimitIndex);
        }

        for (int i = 0; i < mTableLimitTapBar_v.Length; i++)
        {
            SetTapBarChoose(mTableLimitTapBar_v[i], i == sTableLimitIndex);
        }
    }
    /// <summary>
    /// 人數限制
    /// </summary>
    private void UpdatePlayerLimitShow()
    {
        // Both listed indices give 6, and any other index leaves people at its previous value.
        switch (sPlayerLimitIndex)
        {
            case 0:
                people = 6;         
                break;
            case 1:
                people = 6;
                break;
        }
    

        for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
        {
            SetTapBarChoose(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
        }

        for (int i = 0; i < mPlayerLimitTapBar_v.Length; i++)
        {
            SetTapBarChoose(mPlayerLimitTapBar_v[i], i == sPlayerLimitIndex);
        }

    }

    private void OnTableLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_WelmeTor.
                   WELMETOR_UICLICK));
        sTableLimitIndex = iBtnIndex;
        UpdateTableLimitShow();
    }
    private void OnPlayerLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_WelmeTor.
                  WELMETOR_UICLICK));
        sPlayerLimitIndex = iBtnIndex;
        UpdatePlayerLimitShow();
    }
    /// <summary>
    /// Highlights a tab through its children: the "Image" child is visible only when the tab is
    /// chosen, and the "Text" child turns black when chosen and white otherwise. A missing child is
    /// skipped.
    /// </summary>
    private void SetTapBarChoose(Button btn, bool isChoose)
    {
        Transform bg = btn.transform.Find("Image");
        if (bg != null)
        {

            if (isChoose)
            {
                bg.gameObject.SetActive(true);

            }
            else
            {
                bg.gameObject.SetActive(false);
            }
        }
        Transform textTrans = btn.transform.Find("Text");



        if (textTrans != null)
        {
            if (isChoose)
            {
                textTrans.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                textTrans.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }

    }


    private void HandleSearchEvent()
    {
        mSearchBtn.enabled = false;
        mSearchBtn_v.enabled = false;
        // Paired with the check in Update: the search buttons stay disabled until one real second
        // has passed, which blocks repeated auto-seat requests.
        mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_WelmeTor.
                 WELMETOR_UICLICK));

      
        // The room type is the table tab index added to enRoomType_Smallest, so tab 0 asks for the
        // smallest type and tab 2 for the type two values above it.
        LobbyManager.GetInstance().SendAutoSeat(mGameId, sTableLimitIndex+(int)ClientProto.enRoomType.enRoomType_Smallest, people, -1);
    }
    private void HandleCloseEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_WelmeTor.
                   WELMETOR_UICLOSE));
        UGUITools.Pop(UGUITools.S_GAME11_UIBDSKSEATPAGE);

    }
}
