/*
 * Runs a quick-seat dialog where the player picks a table type, a player count and a speed, then
 * asks the lobby to seat them. OpenQuickSeatPage wires the tab buttons and highlights the choices
 * held in static fields. It then either asks the lobby for the quick-seat options or, if options
 * for the same game are cached, applies them at once. SetLimitSpeedAndPlayerActive shows only the
 * player and speed tabs that match combinations the server reports as open, and moves a selection
 * that is not available to the smallest available one. The query-result event and every table or
 * player click rerun that filter, and the search button sends the chosen values converted back to
 * server numbering.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIQuickSeatPage : MonoBehaviour
{
    [SerializeField]
    Button mSearchBtn;
    [SerializeField]
    Button[] mTableLimitTapBar;
    [SerializeField]
    Button[] mPlayerLimitTapBar;
    [SerializeField]
    Button[] mSpeedLimitTapBar;
    [SerializeField]
	Button mCloseButton;

    Color mTextChooseBlack = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
    Color mTextUnChooseWhite = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);

    /// <summary>
    /// Static, so the last selection survives between openings of the page; each is a zero-based
    /// tab index, and table and player indices become server values by adding 2, while speed is
    /// sent as is.
    /// </summary>
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex = 0;
    public static int sSpeedLimitIndex = 0;

    string mGameId = string.Empty;

    /// <summary>
    /// Realtime second after which Update re-enables the search button; -1 means no re-enable is
    /// pending.
    /// </summary>
    float mNextShowSearchButtonTime = -1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // realtimeSinceStartup is not scaled by Time.timeScale, so the one-second cooldown runs
        // even when game time is paused.
        if (mNextShowSearchButtonTime > 0 && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1;
            mSearchBtn.enabled = true;
        }
    }

	void OnDestroy()
	{
		// Checked first so the unsubscribe only runs when a notifier already exists.
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent (GlobalEventDef.EVENT_CMD_QUERY_QUICKSEAT_INFO, HandleQueryQuickseatInfoEvent);
		}
	}
	void OnEnable(){
	}
	void OnDisable(){
	}
    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;
		// Paired with the unsubscribe in OnDestroy, so results can reach this page only while it
		// exists.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_QUICKSEAT_INFO, HandleQueryQuickseatInfoEvent);
		for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            // The value passed comes from the button's GameObject name, not its array position, so
            // each button must be named with a number equal to its tab index; int.Parse throws on
            // any other name.
            var tmpBtn = mTableLimitTapBar[i];
            mTableLimitTapBar[i].onClick.AddListener(() =>
            {
                OnTableLimitClick(int.Parse(tmpBtn.gameObject.name));
            });
        }
        for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
        {
            var tmpBtn = mPlayerLimitTapBar[i];
            mPlayerLimitTapBar[i].onClick.AddListener(() =>
            {
                OnPlayerLimitClick(int.Parse(tmpBtn.gameObject.name));
            });
        }
        for (int i = 0; i < mSpeedLimitTapBar.Length; i++)
        {
            var tmpBtn = mSpeedLimitTapBar[i];
            mSpeedLimitTapBar[i].onClick.AddListener(() =>
            {
                OnSpeedLimitClick(int.Parse(tmpBtn.gameObject.name));
            });
        }

        mSearchBtn.onClick.AddListener(HandleSearchEvent);
		mCloseButton.onClick.AddListener(HandleCloseEvent);
        Debug.LogError("OpenQuickSeatPage");
        UpdateTableLimitShow();
        UpdatePlayerLimitShow();
        UpdateSpeedLimitShow();

        // Re-queries only when nothing is cached or the cache is for another game; for example, a
        // cache for game "A" with "B" being opened sends a query and records "B", and the reply
        // arrives through HandleQueryQuickseatInfoEvent.
        if (LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo == null || LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatGameId.CompareTo(gameId) != 0)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryQuickSeatInfo(gameId);
            LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatGameId = mGameId;
        }
        else
        {
            SetLimitSpeedAndPlayerActive();
        }
    }
    void OnTableLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        sTableLimitIndex = iBtnIndex;
        UpdateTableLimitShow();
        // The table choice changes which player counts and speeds are open, so the filter reruns;
        // a speed click does not rerun it because speed constrains nothing else.
        SetLimitSpeedAndPlayerActive();
    }
    void OnPlayerLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        sPlayerLimitIndex = iBtnIndex;
        UpdatePlayerLimitShow();
        SetLimitSpeedAndPlayerActive();
    }
    void OnSpeedLimitClick(int iBtnIndex)
    {
        Debug.LogError("onClick:" + iBtnIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        sSpeedLimitIndex = iBtnIndex;
        UpdateSpeedLimitShow();
    }
    void UpdateTableLimitShow()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            SetTapBarChoose(mTableLimitTapBar[i], (i == sTableLimitIndex));
        }
    }
    void UpdatePlayerLimitShow()
    {
        Debug.LogError("UIQuickSeatPage.sPlayerLimitIndex" + UIQuickSeatPage.sPlayerLimitIndex);
        for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
        {
            SetTapBarChoose(mPlayerLimitTapBar[i], (i == sPlayerLimitIndex));
        }
    }
    void UpdateSpeedLimitShow()
    {
        for (int i = 0; i < mSpeedLimitTapBar.Length; i++)
        {
            SetTapBarChoose(mSpeedLimitTapBar[i], (i == sSpeedLimitIndex));
        }
    }
    /// <summary>
    /// Hides all player and speed tabs, then shows only those that match open entries, and corrects
    /// the static indices if the current pick has no match. It does nothing until quick-seat info
    /// is cached.
    /// </summary>
    void SetLimitSpeedAndPlayerActive()
    {
        ClientProto.SC_CMD_QUICKSEAT_INFO_body quickSeatInfo = LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo;
        if (quickSeatInfo != null)
        {
            bool isFindPlayerChoose = false;
            // 10000 is a sentinel; it stays above 100 only when no entry matched the table type.
            int minPlayer = 10000;
            for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
            {
                mPlayerLimitTapBar[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mSpeedLimitTapBar.Length; i++)
            {
                mSpeedLimitTapBar[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < quickSeatInfo.openThings.Length; i++)
            {
                // Table tab n matches roomType n+2, and only maxPlayer 2 to 9 is used, so the
                // player tab index is 0 to 7. For example, table tab 1 matches roomType 3; entries
                // with maxPlayer 4 and 6 show player tabs 2 and 4, and a current index of 0 falls
                // back to 2.
                if ((sTableLimitIndex + 2) == quickSeatInfo.openThings[i].roomType && quickSeatInfo.openThings[i].maxPlayer < 10 && quickSeatInfo.openThings[i].maxPlayer > 1)
                {
                    if (quickSeatInfo.openThings[i].maxPlayer - 2 == sPlayerLimitIndex)
                    {
                        isFindPlayerChoose = true;
                    }
                    if (minPlayer > (quickSeatInfo.openThings[i].maxPlayer - 2))
                    {
                        minPlayer = quickSeatInfo.openThings[i].maxPlayer - 2;
                    }
                    if (!mPlayerLimitTapBar[quickSeatInfo.openThings[i].maxPlayer - 2].gameObject.activeSelf)
                    {
                        mPlayerLimitTapBar[quickSeatInfo.openThings[i].maxPlayer - 2].gameObject.SetActive(true);
                    }
                }
            }
            Debug.LogError("player:" + sPlayerLimitIndex + ":" + isFindPlayerChoose + ":" + minPlayer);
            if (!isFindPlayerChoose)
            {
                if (minPlayer > 100)
                {
                    sPlayerLimitIndex = 0;
                }
                else
                {
                    sPlayerLimitIndex = minPlayer;
                }
            }
            bool isFindSpeedChoose = false;
            int minSpeed = 10000;
            for (int i = 0; i < quickSeatInfo.openThings.Length; i++)
            {
                // Uses the player index as corrected above, so the player pass must run before
                // this one.
                if ((sTableLimitIndex + 2) == quickSeatInfo.openThings[i].roomType && (sPlayerLimitIndex + 2) == quickSeatInfo.openThings[i].maxPlayer)
                {
                    // A fast entry maps to speed tab 1 and any other entry to tab 0, so only two
                    // speed tabs are ever addressed.
                    int speedoption = quickSeatInfo.openThings[i].isFast ? 1 : 0;
                    if (sSpeedLimitIndex == speedoption)
                    {
                        isFindSpeedChoose = true;
                    }
                    if (minSpeed > speedoption)
                    {
                        minSpeed = speedoption;
                    }
                    if (!mSpeedLimitTapBar[speedoption].gameObject.activeSelf)
                    {
                        mSpeedLimitTapBar[speedoption].gameObject.SetActive(true);
                    }
                }
            }
            if (!isFindSpeedChoose)
            {
                if (minSpeed > 100)
                {
                    sSpeedLimitIndex = 0;
                }
                else
                {
                    sSpeedLimitIndex = minSpeed;
                }
            }
            // Refreshes the highlights, because the passes above may have changed the indices.
            UpdatePlayerLimitShow();
            UpdateSpeedLimitShow();
        }
    }
    void FindCanSelectThing()
    {

    }
    /// <summary>
    /// A tab looks selected when its "Image" child is visible and its "Text" child is black; an
    /// unselected tab hides the image and uses white text. A child that is not found is skipped.
    /// </summary>
    void SetTapBarChoose(Button btn, bool isChoose)
    {
        Transform tmpT = btn.transform.Find("Image");
        if (tmpT != null)
        {
            if (isChoose)
            {
                tmpT.gameObject.SetActive(true);
            }
            else
            {
                tmpT.gameObject.SetActive(false);
            }
        }
        tmpT = btn.transform.Find("Text");
        if (tmpT != null)
        {
            if (isChoose)
            {
                tmpT.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                tmpT.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }

    void HandleQueryQuickseatInfoEvent(int iEventID, object args)
	{
        // The event arguments are ignored; the result is read from the LobbyManager cache instead.
        ClientProto.SC_CMD_QUICKSEAT_INFO_body quickSeatInfo = LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo;
        if (quickSeatInfo != null)
        {
            SetLimitSpeedAndPlayerActive();
        }
    }

    void HandleSearchEvent()
    {
        // Disabling the button stops repeat taps from sending more seat requests until Update
        // re-enables it one second later.
        mSearchBtn.enabled = false;
        mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1;
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Converts tab indices back to server values; for example, table tab 1, player tab 4 and
        // speed tab 1 send 3, 6 and 1.
        LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat(mGameId, (sTableLimitIndex + 2), (sPlayerLimitIndex + 2), (sSpeedLimitIndex));
    }
    void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_QUICKSEATPAGE);
    }
}
