/*
 * Fills one row of a room list from a UIRoomBanderQPage.RoomInfo and sends a room-enter request
 * when the row's button is pressed. SetDisplay must run first, since it stores the game id, room
 * id and info that EnterRoom and SetPlayerCount read later. It also sets the table id, member
 * count, stakes text, font sizes and an alternating background.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoomBanderQPageItem : MonoBehaviour
{
    [SerializeField] private Button mPlayItemButton;
    [SerializeField] private Text mTableText;
    [SerializeField] private Text mTableMemberCountText;
    [SerializeField] private Text mBounderText;
    [SerializeField] private Text mMinText;
    [SerializeField] private Text mMaxText;

    [SerializeField] private Sprite[] btnList;

    public UIRoomBanderQPage.RoomInfo mFixRoomInfo;

    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private ClientProto.enRoomType mRoomtype = ClientProto.enRoomType.enRoomType_Smallest;
    
    void Start ()
    {

    }

    /// <summary>
    /// The listener is added on enable and removed on disable, so it is attached once while the row
    /// is active.
    /// </summary>
    private void OnEnable()
    {
        this.mPlayItemButton.onClick.AddListener(this.EnterRoom);
    }

    private void OnDisable()
    {
        this.mPlayItemButton.onClick.RemoveListener(this.EnterRoom);
    }

    private void Update()
    {

    }

    private void OnDestroy()
    {
        this.mPlayItemButton = null;
        this.mBounderText = null;
        this.mMaxText = null;
        this.mMinText = null;
        this.mTableMemberCountText = null;
        this.mTableText = null;
    }
    /// <summary>
    /// num only selects the background: even uses btnList[0], odd uses btnList[1].
    /// </summary>
    public void SetDisplay(string strGameID, UIRoomBanderQPage.RoomInfo fixRoomInfo, int num)
    {
        this.mFixRoomInfo = fixRoomInfo;
        this.mGameID = strGameID;
        this.mRoomID = fixRoomInfo.roomId;
        this.mRoomtype = ((ClientProto.enRoomType)fixRoomInfo.roomtype);
        base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        // The room id must be at least two characters long and the rest must be an integer, or
        // Substring or int.Parse throws.
        int roomIndex = int.Parse(this.mRoomID.Substring(2));
        string roomIdText = string.Empty;
        roomIdText = this.mRoomID.ToString();
        this.mTableText.text = roomIdText;
        this.mTableMemberCountText.text = fixRoomInfo.curMember + "/" + fixRoomInfo.maxmember;

        if (num % 2 == 0)
        {
            base.transform.GetComponent<Image>().sprite = btnList[0];
        }
        else
        {
            base.transform.GetComponent<Image>().sprite = btnList[1];
        }

        this.mBounderText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.bdStakes);
        this.mMinText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.minStakes);
        this.mMaxText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.maxStakes);
        // Font size shrinks as stakes grow: bdStakes above 10,000,000 gives 14; otherwise any of
        // the three above 1,000,000 gives 16; else 20. For example, bdStakes of 5,000,000 gives
        // 16.
        if (fixRoomInfo.bdStakes > 10000000)
        {
            this.mMinText.fontSize = 14;
            this.mMaxText.fontSize = 14;
            this.mBounderText.fontSize = 14;
        }
        else if (fixRoomInfo.minStakes > 1000000 || fixRoomInfo.maxStakes > 1000000 || fixRoomInfo.bdStakes > 1000000)
        {
            this.mMinText.fontSize = 16;
            this.mMaxText.fontSize = 16;
            this.mBounderText.fontSize = 16;
        }
        else
        {
            this.mMinText.fontSize = 20;
            this.mMaxText.fontSize = 20;
            this.mBounderText.fontSize = 20;
        }
    }

    /// <summary>
    /// Refreshes the member count from the stored info; does nothing until SetDisplay has stored
    /// one.
    /// </summary>
    public void SetPlayerCount()
    {
        if (this.mFixRoomInfo != null)
        {
            this.mTableMemberCountText.text = this.mFixRoomInfo.curMember + "/" + this.mFixRoomInfo.maxmember;
        }
    }
    private void EnterRoom()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Sends the stored game and room ids, with -1 as the last argument.
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(this.mGameID, this.mRoomID, -1L);
    }
}
