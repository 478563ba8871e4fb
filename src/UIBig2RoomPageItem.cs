/*
 * Shows one Big Two room entry in a lobby list. SetDisplay fills in the zero-padded room number,
 * the four seat avatars with name tags, the full or open table badge, the blind amount and the
 * fast marker from a RoomInfo, and it keeps the game and room ids for later. SetPlayerCount
 * redraws only the seats and the badge from newer RoomInfo data. Clicking the item's button plays
 * a click sound and asks LobbyManager to enter the stored room; the listener is attached only
 * while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class UIBig2RoomPageItem : MonoBehaviour {

    [SerializeField]
    private Button          mRoomPageItemButton;
    [SerializeField]
    private Text            mIndexText;

    // 获取座位上现有玩家的头像昵称
    [SerializeField]
    private Transform[]     mTableMemberCount;
    [SerializeField]
    private Sprite[]        mTableMemberImg;
    [SerializeField]
    private Sprite[]        mTableFullImg;
    [SerializeField]
    private Text            mBlindText;
    [SerializeField]
    private GameObject      mFastImg;
    [SerializeField]
    private GameObject      mTableMemberFull;
    
    /// <summary>
    /// Set by SetDisplay and sent on click, so both stay empty if the item is clicked before
    /// SetDisplay runs.
    /// </summary>
    private string mGameID   = string.Empty;
    private string mRoomID   = string.Empty;

    private ClientProto.enRoomType                              mRoomtype = ClientProto.enRoomType.enRoomType_Smallest;
    public UIBig2RoomPage.RoomInfo                              mFixRoomInfo;
    
    void Start() {

    }

    
    public void SetDisplay(string strGameID, UIBig2RoomPage.RoomInfo fixRoomInfo) {
        mFixRoomInfo = fixRoomInfo;
        mGameID = strGameID;
        mRoomID = fixRoomInfo.roomId.ToString();
        mRoomtype = (ClientProto.enRoomType)(fixRoomInfo.roomType);
        // Pads the room number to three digits: 7 becomes "007", 42 becomes "042", and 123 or more
        // is shown unchanged.
        int iIndex = int.Parse(mRoomID);
        string strIndex = string.Empty;
        if (iIndex < 10)
        {
            strIndex = "00" + iIndex.ToString();
        }
        else if (iIndex >= 10 && iIndex < 100)
        {
            strIndex = "0" + iIndex.ToString();
        }
        else
        {
            strIndex = iIndex.ToString();
        }
        mIndexText.text = strIndex;
        
        // Exactly four seats are read, so playerIcon, playerName and mTableMemberCount each need
        // at least four entries; a negative icon marks an empty seat, which stays hidden.
        for (int i = 0; i < 4; i++)
        {
            // 获取座位上现有玩家的头像昵称
            mTableMemberCount[i].gameObject.SetActive(false);
            if (fixRoomInfo.playerIcon[i] >= 0)
            {
                mTableMemberCount[i].gameObject.SetActive(true);
                mTableMemberCount[i].transform.Find("People").GetComponent<Image>().sprite = UGUITools.GetHeadSprite(fixRoomInfo.playerIcon[i]);
                mTableMemberCount[i].transform.Find("People/Text").GetComponent<Text>().text = fixRoomInfo.playerName[i];
                
				var strBgWid = mTableMemberCount [i].transform.Find ("People/Text").GetComponent<Text> ().preferredWidth;
				var strBgHei = mTableMemberCount [i].transform.Find ("People/Text").GetComponent<Text> ().preferredHeight;

				// The name tag background takes the text's preferred width plus 10 units of
				// padding and keeps its current height, so a longer name gets a wider tag.
				mTableMemberCount[i].transform.Find("People/Image").GetComponent<RectTransform>().sizeDelta =
                    new Vector2(strBgWid + 10.0f, mTableMemberCount[i].transform.Find("People/Image").GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        // Sprite 0 of mTableFullImg is used when four players are seated; any other count uses
        // sprite 1.
        if (fixRoomInfo.playerCount == 4)//已经全满了
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[0];
        }
        else
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[1];
        }

        mBlindText.text = MoneyConvert.GetKg((long)fixRoomInfo.blind, 1);
        mFastImg.gameObject.SetActive(fixRoomInfo.fast);
    }

    // 获取座位上现有玩家的头像昵称
    public void SetPlayerCount(UIBig2RoomPage.RoomInfo fixRoomInfo)
    {

        // Same seat refresh as in SetDisplay, but the room number, blind and fast marker are left
        // as they were.
        for (int i = 0; i < 4; i++)
        {
            mTableMemberCount[i].gameObject.SetActive(false);
            if (fixRoomInfo.playerIcon[i] >= 0)
            {
                mTableMemberCount[i].gameObject.SetActive(true);
                mTableMemberCount[i].transform.Find("People").GetComponent<Image>().sprite = UGUITools.GetHeadSprite(fixRoomInfo.playerIcon[i]);
                mTableMemberCount[i].transform.Find("People/Text").GetComponent<Text>().text = fixRoomInfo.playerName[i];
                var strBgWid = mTableMemberCount[i].transform.Find("People/Text").GetComponent<Text>().preferredWidth;
                mTableMemberCount[i].transform.Find("People/Image").GetComponent<RectTransform>().sizeDelta =
                    new Vector2(strBgWid + 10.0f, mTableMemberCount[i].transform.Find("People/Image").GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        if (fixRoomInfo.playerCount == 4)//已经全满了
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[0];
        }
        else
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[1];
        }
    }

    void OnDestroy() {
        mRoomPageItemButton = null;
        mIndexText = null;
        mBlindText = null;
    }

    void OnEnable() {
        // Adding the listener here and removing it in OnDisable keeps exactly one click listener
        // across repeated enable and disable.
        mRoomPageItemButton.onClick.AddListener(HandleTableItemEvent);
    }

    void OnDisable() {
        mRoomPageItemButton.onClick.RemoveListener(HandleTableItemEvent);
    }

    void HandleTableItemEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mRoomID, -1);
    }
}
