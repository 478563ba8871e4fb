/*
 * Shows one room entry in a room list and enters that room when clicked. SetDisplay caches the
 * game id, room id and room info, then writes the number, member count, blind, carry limits and
 * fast badge. SetPlayerCount later rewrites only the member count from the cached info. The click
 * listener is attached while enabled and sends a room-enter request through LobbyManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ClientProto;

public class UIRoomDuominoPageItem : MonoBehaviour
{
	[SerializeField]
	private Button mRoomPageItemButton = null;
	[SerializeField]
	private Text mIndexText = null;
	[SerializeField]
	private Text mTableMemberCountText = null;
	[SerializeField]
	private Text mBlindText = null;
	[SerializeField]
	private Text mMinMaxText = null;
	[SerializeField]
	private GameObject mFastImg = null;

	/// <summary>
	/// 房间信息
	/// </summary>
	public UIRoomDuominoPage.RoomInfo mFixRoomInfo = null;

	/// <summary>
	/// 游戏id
	/// </summary>
	private string mGameID = string.Empty;

	/// <summary>
	/// 房间id
	/// </summary>
	private string mRoomID = string.Empty;

	private enRoomType mRoomtype = enRoomType.enRoomType_Smallest;


	// Use this for initialization
	void Start()
	{
		
	}

	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="strGameID"></param>
	/// <param name="fixRoomInfo"></param>
	public void SetDisplay(string strGameID, UIRoomDuominoPage.RoomInfo fixRoomInfo)
	{
		mFixRoomInfo = fixRoomInfo;

		this.mGameID = strGameID;
		this.mRoomID = fixRoomInfo.roomId;
		this.mRoomtype = (enRoomType)fixRoomInfo.roomtype;

		// roomId must parse as an integer, or int.Parse throws FormatException. It is shown
		// zero-padded to three digits: 7 gives "007", 42 gives "042" and 123 stays "123".
		int fixRoomIDInt = int.Parse(this.mRoomID);
		string strTemp = string.Empty;
		if(fixRoomIDInt < 10)
		{
			strTemp = "00" + fixRoomIDInt.ToString();
		}
		else if(fixRoomIDInt >= 10 && fixRoomIDInt < 100)
		{
			strTemp = "0" + fixRoomIDInt.ToString();
		}
		else
		{
			strTemp = fixRoomIDInt.ToString();
		}
		this.mIndexText.text = strTemp;
		this.mTableMemberCountText.text = fixRoomInfo.curMember + "/" + fixRoomInfo.maxmember;
		// Blind and carry limits are formatted by MoneyConvert.GetKg with a second argument of 1.
		this.mBlindText.text ="Blind:" + MoneyConvert.GetKg(fixRoomInfo.smallBlind, 1);

		//最小携带
		Int64 minCoin = fixRoomInfo.minCoin;
		//最大携带
		Int64 maxCoin = fixRoomInfo.maxCoin;

		this.mMinMaxText.text = "Min/Max:" + MoneyConvert.GetKg(minCoin, 1) + "/" + MoneyConvert.GetKg(maxCoin, 1);


		if(fixRoomInfo.isFast == true)
		{
			mFastImg.gameObject.SetActive(true);
		}
		else
		{
			mFastImg.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 玩家数量
	/// </summary>
	public void SetPlayerCount()
	{
		// Reads the cached info, so SetDisplay must have run and curMember must be updated on that
		// same object first.
		this.mTableMemberCountText.text = mFixRoomInfo.curMember + "/" + mFixRoomInfo.maxmember;
	}


	void OnDestroy()
	{
		// Unity calls OnDisable before OnDestroy, so the listener is removed while the button
		// reference is still set.
		mRoomPageItemButton = null;
		mIndexText = null;
		mTableMemberCountText = null;
		mBlindText = null;
		mMinMaxText = null;
	}

	void OnEnable()
	{
		mRoomPageItemButton.onClick.AddListener(this.HandleTableItemEvent);
	}

	void OnDisable()
	{
		mRoomPageItemButton.onClick.RemoveListener(this.HandleTableItemEvent);
	}
	/// <summary>
	/// 按钮被点击
	/// </summary>
	private void HandleTableItemEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		
		LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mRoomID, -1L);
	}
}
