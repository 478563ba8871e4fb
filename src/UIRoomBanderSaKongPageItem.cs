/// <summary>
/// Fills one row of a room list from a RoomInfo and asks LobbyManager to enter that room when the
/// row's button is clicked. SetDisplay must run first: it stores the game and room ids that
/// EnterRoom sends, writes the table, member and stake texts, picks an alternating background and
/// shrinks the fonts for large stakes. SetPlayerCount later refreshes only the member count.
/// </summary>
public class UIRoomBanderSaKongPageItem : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    UnityEngine.UI.Button mPlayItemButton;
    [UnityEngine.SerializeField]
    UnityEngine.UI.Text mTableText;
    [UnityEngine.SerializeField]
    UnityEngine.UI.Text mTableMemberCountText;
    [UnityEngine.SerializeField]
    UnityEngine.UI.Text mBounderText;
    [UnityEngine.SerializeField]
    UnityEngine.UI.Text mMinText;
    [UnityEngine.SerializeField]
    UnityEngine.UI.Text mMaxText;
    [UnityEngine.SerializeField]
    UnityEngine.Sprite[] btnList;

    string mGameID = "";
    string mRoomID = "";
    ClientProto.enRoomType mRoomtype = ClientProto.enRoomType.enRoomType_Smallest;
    int mCurId = 0;
    public UIRoomBanderSaKongPage.RoomInfo mFixRoomInfo;       

    void Start()
    {
        
    }
    void OnEnable()
    {
        // Registered here and removed in OnDisable, so each enable cycle leaves exactly one
        // EnterRoom listener on the button.
        mPlayItemButton.onClick.AddListener(EnterRoom);         
    }
    void OnDisable()
    {
        mPlayItemButton.onClick.RemoveListener(EnterRoom);           
    }
    void Update()
    {

    }

    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
        mPlayItemButton = null;
        mBounderText = null;
        mMaxText = null;
        mMinText = null;
        mTableMemberCountText = null;
        mTableText = null;
    }
    /// <summary>
    /// 设置界面信息
    /// </summary>
    public void SetDisplay(
        string strGameID,
        UIRoomBanderSaKongPage.RoomInfo fixRoomInfo,
        int num)
    {
        mFixRoomInfo = fixRoomInfo;
        mGameID = strGameID;
        mRoomID = fixRoomInfo.roomId;
        mRoomtype = (ClientProto.enRoomType)fixRoomInfo.roomtype;
        gameObject.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
        // int.Parse throws if the room id has fewer than two characters or is not numeric after
        // its first two.
        int roomID = int.Parse(mRoomID.Substring(2));
        string roomID2 = "";                   
            roomID2 = mRoomID.ToString();
        mTableText.text = roomID2;
        mTableMemberCountText.text = fixRoomInfo.curMember.ToString() + "/" + fixRoomInfo.maxmember;
        // Alternates row backgrounds by the row number's parity: even rows use btnList[0] and odd
        // rows use btnList[1].
        if (num % 2 == 0)
        {
            transform.GetComponent<UnityEngine.UI.Image>().sprite = btnList[0];
        }
        else
        {
            transform.GetComponent<UnityEngine.UI.Image>().sprite = btnList[1];
        }
        mBounderText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.bdStakes);
        mMinText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.minStakes);
        mMaxText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.maxStakes);
        // Font size steps down as stakes grow. A bdStakes above 10,000,000 gives 14. Any of the
        // three stakes above 1,000,000 gives 16, so bdStakes 5,000,000 gives 16. Otherwise the
        // size is 20.
        if (fixRoomInfo.bdStakes >10000000)
        {
            mMinText.fontSize = 14;
            mMaxText.fontSize = 14;
            mBounderText.fontSize = 14;
        }
        else if (fixRoomInfo.minStakes > 1000000 || fixRoomInfo.maxStakes > 1000000 || fixRoomInfo.bdStakes > 1000000)
        {
            mMinText.fontSize = 16;
            mMaxText.fontSize = 16;
            mBounderText.fontSize = 16;
        }
        else
        {
            mMinText.fontSize = 20;
            mMaxText.fontSize = 20;
            mBounderText.fontSize = 20;
        }
    }
    //设置人数
    public void SetPlayerCount()
    {
        // Does nothing until SetDisplay has stored a room info.
        if (mFixRoomInfo != null)
        {
            mTableMemberCountText.text = mFixRoomInfo.curMember.ToString() + "/" + mFixRoomInfo.maxmember;
        }
    }
    //进入房间
    void EnterRoom()
    {          
       LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mRoomID, -1L);
    }
}
