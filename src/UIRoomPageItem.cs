/*
 * Shows one room row in a room list and turns a click on it into a room-enter request. SetDisplay
 * copies a room record into the labels and keeps the game id, room id and the record itself.
 * SetPlayerCount later refreshes only the occupancy label from that kept record. The click
 * listener is added in OnEnable and removed in OnDisable, so it is attached only while the object
 * is active. SetDisplay should run before any click, otherwise the enter request goes out with the
 * empty default ids.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Room item.
/// </summary>
public class UIRoomPageItem : MonoBehaviour
{
    [SerializeField]
    private Button mRoomPageItemButton;
    [SerializeField]
    private Text mIndexText;
    [SerializeField]
    private Text mTableMemberCountText; //桌子内人数
    [SerializeField]
    private Text mBlindText;
    [SerializeField]
    private Text mMinMaxText;
    [SerializeField] GameObject mFastImg;
    public UIRoomPage.RoomInfo mFixRoomInfo;

    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private ClientProto.enRoomType mRoomtype = ClientProto.enRoomType.enRoomType_Smallest;

    // Use this for initialization
    void Start()
    {
    }


    /// <summary>
    /// 设置显示
    /// </summary>
    /// <param name="strGameID"></param>
    /// <param name="fixRoomInfo"></param>
    public void SetDisplay(string strGameID, UIRoomPage.RoomInfo fixRoomInfo)
    {
        mFixRoomInfo = fixRoomInfo;
        mGameID = strGameID;
        mRoomID = fixRoomInfo.roomId;
        mRoomtype = (ClientProto.enRoomType)fixRoomInfo.roomtype;

        // The room id must parse as an integer, since int.Parse throws on non-numeric text. Values
        // under 1000 are zero padded to three digits: 7 gives "007", 42 gives "042", and 123 stays
        // "123".
        int iTableIndex = int.Parse(mRoomID);
        string strConvertTableIndex = string.Empty;
        if (iTableIndex < 10)
        {
            strConvertTableIndex = "00" + iTableIndex.ToString();
        }
        else if (iTableIndex >= 10 && iTableIndex < 100)
        {
            strConvertTableIndex = "0" + iTableIndex.ToString();
        }
        else
        {
            strConvertTableIndex = iTableIndex.ToString();
        }

        mIndexText.text = strConvertTableIndex;
        // Shows current over maximum members, e.g. a record with 3 of 9 seats taken reads "3/9".
        mTableMemberCountText.text = fixRoomInfo.curMember + "/" + fixRoomInfo.maxmember;

        mBlindText.text = "Blind:" + MoneyConvert.GetKg(fixRoomInfo.smallBlind, 1) + "/" + MoneyConvert.GetKg(fixRoomInfo.bigBlind, 1);
        long iMinCoin = fixRoomInfo.minCoin;
        long iMaxCoin = fixRoomInfo.maxCoin;
        // Both limits pass through the same MoneyConvert.GetKg call as the blinds, so all four
        // amounts share one display format.
        mMinMaxText.text = "Min/Max:" + MoneyConvert.GetKg(iMinCoin, 1) + "/" + MoneyConvert.GetKg(iMaxCoin, 1);
        if (fixRoomInfo.isFast)
            mFastImg.gameObject.SetActive(true);
        else
            mFastImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads the stored mFixRoomInfo again, so it shows a new count only if the caller changed
    /// curMember on that same record; before SetDisplay has stored a record it does nothing.
    /// </summary>
    public void SetPlayerCount()
    {
        if (mFixRoomInfo != null)
            mTableMemberCountText.text = mFixRoomInfo.curMember + "/" + mFixRoomInfo.maxmember;
    }

    private void OnDestroy()
    {
        mRoomPageItemButton = null;
        mIndexText = null;
        mTableMemberCountText = null;
        mBlindText = null;
        mMinMaxText = null;
    }

    void OnEnable()
    {
        mRoomPageItemButton.onClick.AddListener(HandleTableItemEvent);
    }

    void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(HandleTableItemEvent);
    }

    private void HandleTableItemEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Only the stored game id and room id go to the lobby manager; the rest of the room record
        // is not passed.
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mRoomID, -1);
    }
}
