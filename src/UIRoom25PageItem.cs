/*
 * A room-list row: SetDisplay shows a room number and its play state, and both the join and view
 * buttons send a room-enter request with the stored game and room ids. Init must run to register
 * the buttons' listeners, and OnDestroy removes them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoom25PageItem : MonoBehaviour
{
	[SerializeField]
	private Text mNoText;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private Button mJoinButton;

	[SerializeField]
	private Button mViewButton;

	private int mGameId;

	private int mRoomId;

	private int mCurTextCount;

	private string[] cardType = new string[7]
	{
		"FUL",
		"FUL",
		"4K",
		"STR",
		"5K",
		"ROYAL",
		"HROYAL"
	};

	public UIRoom25Page.RoomInfo mCurRoomInfo
	{
		get;
		set;
	}

	public int[] HistoryValue
	{
		get;
		private set;
	}

	internal void Init()
	{
		AddButtonListener();
	}

	private void OnDestroy()
	{
		RemoveButtonListener();
		mNoText = null;
		mNameText = null;
		mJoinButton = null;
		HistoryValue = null;
	}

	private void AddButtonListener()
	{
		mJoinButton.onClick.AddListener(HandleEnterRoomEvent);
		mViewButton.onClick.AddListener(HandleEnterRoomEvent);
	}

	private void RemoveButtonListener()
	{
		mJoinButton.onClick.RemoveListener(HandleEnterRoomEvent);
		mViewButton.onClick.RemoveListener(HandleEnterRoomEvent);
	}

	/// <summary>
	/// When isPlay is false, the join button's overlay Image is shown, its Button component is
	/// disabled, the view button appears and the nickname is shown. When isPlay is true this is
	/// reversed and the name is cleared.
	/// </summary>
	public void SetDisplay(int gameId, UIRoom25Page.RoomInfo roomInfo)
	{
		mCurTextCount = 0;
		mGameId = gameId;
		mRoomId = roomInfo.roomNo;
		mNoText.text = roomInfo.roomNo.ToString();
		if (!roomInfo.isPlay)
		{
			mJoinButton.transform.Find("Image").gameObject.SetActive(true);
			mJoinButton.GetComponent<Button>().enabled = false;
			mViewButton.gameObject.SetActive(true);
			mNameText.text = roomInfo.nickName;
		}
		else
		{
			mJoinButton.transform.Find("Image").gameObject.SetActive(false);
			mJoinButton.GetComponent<Button>().enabled = true;
			mViewButton.gameObject.SetActive(false);
			mNameText.text = string.Empty;
		}
		mCurRoomInfo = roomInfo;
	}

	/// <summary>
	/// The row's own Image serves as the dark background, and GetBkgIsBlack reads the same enabled
	/// flag back.
	/// </summary>
	public void SetBkgImg(bool isBlack)
	{
		GetComponent<Image>().enabled = isBlack;
	}

	public bool GetBkgIsBlack()
	{
		return GetComponent<Image>().enabled;
	}

	private void SetHistoryTextSize()
	{
	}

	/// <summary>
	/// Join and view share this handler, so both send the same enter request, with the ids sent as
	/// strings.
	/// </summary>
	private void HandleEnterRoomEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
		LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameId.ToString(), mRoomId.ToString(), -1L);
	}
}
