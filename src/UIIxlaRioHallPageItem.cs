/*
 * Shows one room row in a hall list and sends a room-enter request when its button is clicked.
 * SetDisplay must run first. It stores the room info and the game and room ids that SetPlayerCount
 * and the click handler later read. The click listener is added in OnEnable and removed in
 * OnDisable, so it is active only while the row is enabled.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

public class UIIxlaRioHallPageItem : MonoBehaviour
{
    [SerializeField] private Button mRoomPageItemButton;        //按钮
    [SerializeField] private Text mIndexText;                   //编号
    [SerializeField] private Text mTableMemberCountText;        //牌桌人数
    [SerializeField] private Text mBlindText;                   //盲注
    [SerializeField] private Text mMinMaxText;                  //筹码限制
    [SerializeField] private GameObject mFastImg;               //快速场

    /// <summary>
    /// Public and overwritten by SetDisplay; SetPlayerCount reads curMember and maxmember from it.
    /// </summary>
    public UIIxlaRioHallPage.RoomInfo mFixRoomInfo;

    /// <summary>
    /// These stay empty until SetDisplay runs, so a click before then sends empty ids.
    /// </summary>
    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    /// <summary>
    /// Holds enRoomType_Smallest until SetDisplay casts the room info's roomtype into it.
    /// </summary>
    private enRoomType mRoomtype = enRoomType.enRoomType_Smallest;

    // Use this for initialization
    void Start()
    {

    }

    public void SetDisplay(string strGameID, UIIxlaRioHallPage.RoomInfo fixRoomInfo)
    {
        mFixRoomInfo = fixRoomInfo;

        mGameID = strGameID;
        mRoomID = fixRoomInfo.roomId;
        mRoomtype = (enRoomType)fixRoomInfo.roomtype;

        //编号显示
        int index = int.Parse(mRoomID);
        // Pads the number to three digits: 7 becomes 007, 42 becomes 042 and 123 stays 123. The
        // int.Parse above throws if roomId is not a whole number.
        string indexStr = string.Empty;
        if (index < 10)
        {
            indexStr = "00" + index.ToString();
        }
        else if (index >= 10 && index < 100)
        {
            indexStr = "0" + index.ToString();
        }
        else
        {
            indexStr = index.ToString();
        }
        mIndexText.text = indexStr;

        //桌子人数显示
        mTableMemberCountText.text = fixRoomInfo.curMember + "/" + fixRoomInfo.maxmember;

        //小盲显示
        mBlindText.text = MoneyConvert.GetKg(fixRoomInfo.smallBlind, 1);

        //金额限制
        long minMoney = fixRoomInfo.minCoin;
        long maxMoney = fixRoomInfo.maxCoin;
        // Formats both limits the same way as the blind and joins them with a slash.
        mMinMaxText.text = MoneyConvert.GetKg(minMoney, 1) + "/" + MoneyConvert.GetKg(maxMoney, 1);

        //快速场
        if (fixRoomInfo.isFast)
        {
            // The fast-room marker is shown when isFast is true and hidden otherwise, so a reused
            // row never keeps a stale marker.
            mFastImg.gameObject.SetActive(true);
        }
        else
        {
            mFastImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws only the member count from mFixRoomInfo; for example, curMember 3 and maxmember 9
    /// give 3/9.
    /// </summary>
    public void SetPlayerCount()
    {
        mTableMemberCountText.text = mFixRoomInfo.curMember + "/" + mFixRoomInfo.maxmember;
    }

    void OnDestroy()
    {
        // Drops the serialized references when the object is destroyed; mFastImg is not cleared
        // here.
        mRoomPageItemButton = null;
        mIndexText = null;
        mTableMemberCountText = null;
        mBlindText = null;
        mMinMaxText = null;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so enabling the row again does not add a second
        // handler.
        mRoomPageItemButton.onClick.AddListener(HandleTableItemEvent);
    }

    void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(HandleTableItemEvent);
    }

    // ********************************************事件处理
    #region 事件处理

    private void HandleTableItemEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        // Sends the ids stored by SetDisplay; the click sound is played before the request.
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mRoomID, -1);
    }

    #endregion
}
