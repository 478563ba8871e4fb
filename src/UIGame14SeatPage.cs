/*
 * Drives the quick-seat filter panel for one game: the player picks a table type and a speed from
 * button bars, then asks the lobby to auto-seat them. OpenQuickSeatPage wires the buttons and
 * either requests the game's quick-seat info from LobbyManager or reuses its cached copy. When
 * that info arrives, the query event reaches SetLimitSpeedAndPlayerActive, which narrows the
 * choices to what the server offers. The current selection lives in static indices on
 * UIQuickSeatPage, which every handler reads and writes, so it persists across page instances.
 * Search is disabled for one second after each press to stop repeated requests.
 */
using ClientProto;
using DG.Tweening;
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
public class UIGame14SeatPage : MonoBehaviour
{
    [SerializeField]
    private Button mSearchBtn;

    [SerializeField]
    private Button[] mTableLimitTapBar;
    [SerializeField]
    private Button[] mSpeedLimitTapBar;
    [SerializeField]
    private Button mCloseButton;

    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex = 0;
    public static int sSpeedLimitIndex = 0;

    private Color mTextChooseBlack = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1.0f);
    private Color mTextUnChooseWhite = new Color(1.0f, 1.0f, 1.0f, 1f);

    private string mGameId = string.Empty;

    /// <summary>
    /// Real-time deadline for re-enabling the search button; -1 means no deadline is pending.
    /// </summary>
    private float mNextShowSearchButtonTime = -1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Uses realtimeSinceStartup, so the one-second lockout still expires if Time.timeScale is
        // zero.
        if (mNextShowSearchButtonTime > 0 && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1;
            mSearchBtn.enabled = true;
        }
    }

    void OnDestroy()
    {
        // GetInstanceWithoutCreate avoids creating the notifier during teardown just to
        // unsubscribe from it.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_QUICKSEAT_INFO, HandleQueryQuickseatInfoEvent);
        }
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }
    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;
        // The matching unsubscribe is in OnDestroy, so the handler stays registered while the page
        // object exists.
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_QUICKSEAT_INFO, HandleQueryQuickseatInfoEvent);
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            Button button = mTableLimitTapBar[i];
            mTableLimitTapBar[i].onClick.AddListener(delegate ()
            {
                // Each button's GameObject name must parse as an integer; that number becomes the
                // selection index. A non-numeric name makes the click throw.
                OnTableLimitClick(int.Parse(button.gameObject.name));
            });
        }

        for (int i = 0; i < mSpeedLimitTapBar.Length; i++)
        {
            Button button = mSpeedLimitTapBar[i];
            mSpeedLimitTapBar[i].onClick.AddListener(delegate ()
            {
                OnSpeedLimitClick(int.Parse(button.gameObject.name));
            });
        }

        mSearchBtn.onClick.AddListener(HandleSearchEvent);
        mCloseButton.onClick.AddListener(HandleCloseEvent);

        Debug.LogError("OpenQuickSeatPage");
        UpdateTableLimitShow();
        UpdateSpeedLimitShow();
        // Refetches when nothing is cached or the cache belongs to another game; the reply raises
        // EVENT_CMD_QUERY_QUICKSEAT_INFO and is handled by HandleQueryQuickseatInfoEvent.
        if (LobbyManager.GetInstance().mQuickSeatInfo == null || LobbyManager.GetInstance().mQuickSeatGameId.CompareTo(gameId) != 0)
        {
            LobbyManager.GetInstance().SendQueryQuickSeatInfo(gameId);
            LobbyManager.GetInstance().mQuickSeatGameId = mGameId;
        }
        else
        {
            SetLimitSpeedAndPlayerActive();
        }
    }

    private void OnTableLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        UIQuickSeatPage.sTableLimitIndex = iBtnIndex;
        UpdateTableLimitShow();
        // Changing the table type re-checks the player-count and speed choices, because they
        // depend on the room type.
        SetLimitSpeedAndPlayerActive();
    }

    private void OnSpeedLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        UIQuickSeatPage.sSpeedLimitIndex = iBtnIndex;
        UpdateSpeedLimitShow();
    }

    private void UpdateTableLimitShow()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            SetTapBarChoose(mTableLimitTapBar[i], i == UIQuickSeatPage.sTableLimitIndex);
        }
    }

    private void UpdateSpeedLimitShow()
    {
        for (int i = 0; i < mSpeedLimitTapBar.Length; i++)
        {
            SetTapBarChoose(mSpeedLimitTapBar[i], i == UIQuickSeatPage.sSpeedLimitIndex);
        }
    }

    /// <summary>
    /// Hides every speed button, then shows only the speeds the server offers for the chosen room
    /// type and player count. It moves the stored player or speed index to the lowest valid option
    /// when the current one is not offered. Room type and player count are stored as index + 2.
    /// </summary>
    private void SetLimitSpeedAndPlayerActive()
    {
        SC_CMD_QUICKSEAT_INFO_body quickSeatInfo = LobbyManager.GetInstance().mQuickSeatInfo;
        if (quickSeatInfo != null)
        {
            bool bFindChoose = false;
            int iMinLimitSpeed = 10000;
            for (int i = 0; i < mSpeedLimitTapBar.Length; i++)
            {
                mSpeedLimitTapBar[i].gameObject.SetActive(false);
            }

            // Example: table index 1 means roomType 3. Entries of that type with maxPlayer 4 and 3
            // give candidate indices 2 and 1, so the minimum is 1. If the stored player index is
            // 5, it becomes 1.
            for (int i = 0; i < quickSeatInfo.openThings.Length; i++)
            {
                if (UIQuickSeatPage.sTableLimitIndex + 2 == quickSeatInfo.openThings[i].roomType
                    && quickSeatInfo.openThings[i].maxPlayer < 10
                    && quickSeatInfo.openThings[i].maxPlayer > 1)
                {
                    if (quickSeatInfo.openThings[i].maxPlayer - 2 == UIQuickSeatPage.sPlayerLimitIndex)
                    {
                        bFindChoose = true;
                    }

                    if (iMinLimitSpeed > quickSeatInfo.openThings[i].maxPlayer - 2)
                    {
                        iMinLimitSpeed = quickSeatInfo.openThings[i].maxPlayer - 2;
                    }
                }
            }
            Debug.LogError("player:" + UIQuickSeatPage.sPlayerLimitIndex + ":" + bFindChoose + ":" + iMinLimitSpeed);
            if (bFindChoose == false)
            {
                // 10000 is the untouched sentinel, meaning no entry matched; the index then falls
                // back to 0.
                if (iMinLimitSpeed > 100)
                {
                    UIQuickSeatPage.sPlayerLimitIndex = 0;
                }
                else
                {
                    UIQuickSeatPage.sPlayerLimitIndex = iMinLimitSpeed;
                }
            }

            bool bFindSpeedChoose = false;
            int iMinSpeed = 10000;
            for (int i = 0; i < quickSeatInfo.openThings.Length; i++)
            {
                if (UIQuickSeatPage.sTableLimitIndex + 2 == quickSeatInfo.openThings[i].roomType
                    && UIQuickSeatPage.sPlayerLimitIndex + 2 == quickSeatInfo.openThings[i].maxPlayer)
                {
                    // The speed index is 0 for normal and 1 for fast, and is used directly to
                    // index mSpeedLimitTapBar. A fast entry therefore needs at least two speed
                    // buttons.
                    int iIsFast = quickSeatInfo.openThings[i].isFast ? 1 : 0;
                    if (UIQuickSeatPage.sSpeedLimitIndex == iIsFast)
                    {
                        bFindSpeedChoose = true;
                    }

                    if (iMinSpeed > iIsFast)
                    {
                        iMinSpeed = iIsFast;
                    }
                    if (mSpeedLimitTapBar[iIsFast].gameObject.activeSelf == false)
                    {
                        mSpeedLimitTapBar[iIsFast].gameObject.SetActive(true);
                    }
                }
            }

            // If the stored speed is not offered, this picks 0 when a normal room exists, 1 when
            // only fast rooms exist, and 0 when none match.
            if (bFindSpeedChoose == false)
            {
                if (iMinSpeed > 100)
                {
                    UIQuickSeatPage.sSpeedLimitIndex = 0;
                }
                else
                {
                    UIQuickSeatPage.sSpeedLimitIndex = iMinSpeed;
                }
            }
            UpdateSpeedLimitShow();
        }
    }

    private void FindCanSelectThing()
    {

    }

    /// <summary>
    /// A selected button shows its "Image" child and gets black text; an unselected one hides the
    /// image and gets white text. Missing children are skipped.
    /// </summary>
    private void SetTapBarChoose(Button btn, bool isChoose)
    {
        Transform tranSelImage = btn.transform.Find("Image");
        if (tranSelImage != null)
        {
            if (isChoose)
            {
                tranSelImage.gameObject.SetActive(true);
            }
            else
            {
                tranSelImage.gameObject.SetActive(false);
            }
        }
        Transform tranText = btn.transform.Find("Text");
        if (tranText != null)
        {
            if (isChoose)
            {
                tranText.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                tranText.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }

    private void HandleQueryQuickseatInfoEvent(int iEventID, object args)
    {
        SC_CMD_QUICKSEAT_INFO_body quickSeatInfo = LobbyManager.GetInstance().mQuickSeatInfo;
        if (quickSeatInfo != null)
        {
            SetLimitSpeedAndPlayerActive();
        }
    }

    private void HandleSearchEvent()
    {
        mSearchBtn.enabled = false;
        mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1;
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        // Sends room type and player count as index + 2, and the speed index unchanged (0 normal,
        // 1 fast).
        LobbyManager.GetInstance().SendAutoSeat(mGameId, UIQuickSeatPage.sTableLimitIndex + 2, UIQuickSeatPage.sPlayerLimitIndex + 2, UIQuickSeatPage.sSpeedLimitIndex);
    }

    private void HandleCloseEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_GAME14_BIG2SEAT);
    }
}
