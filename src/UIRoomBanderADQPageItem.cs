/*
 * Fills one room row with a table's id, player count and three formatted stake values, and sends a
 * room-enter request for that room when its button is clicked. SetDisplay must run first; it keeps
 * the RoomInfo object so SetPlayerCount can later refresh the count from it. The click listener is
 * attached on enable and removed on disable, so a disabled row sends nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DG.Tweening;

public class UIRoomBanderADQPageItem : MonoBehaviour
{
    [SerializeField]
    private Button mPlayItemButton;
    [SerializeField]
    private Text mTableText;              //桌子编号
    [SerializeField]
    private Text mTableMemberCountText;    //桌子人数
    [SerializeField]
    private Text mBounderText;            //封顶
    [SerializeField]
    private Text mMinText;                    //最小携带
    [SerializeField]
    private Text mMaxText;                   //最大携带
    [SerializeField]
    private Sprite[] btnList;                 //背景切换

    public UIRoomBanderADQPage.RoomInfo mFixRoomInfo;

    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private enRoomType mRoomtype = enRoomType.enRoomType_Smallest;

    void Start()
    {

    }


    void OnEnable()
    {
        mPlayItemButton.onClick.AddListener(EnterRoom);
    }


    void OnDisable()
    {
        mPlayItemButton.onClick.RemoveListener(EnterRoom);
    }


    void Update()
    {

    }

    void OnDestroy()
    {
        mPlayItemButton = null;
        mBounderText = null;
        mMaxText = null;
        mMinText = null;
        mTableMemberCountText = null;
        mTableText = null;
    }

    public void SetDisplay(string strGameID, UIRoomBanderADQPage.RoomInfo fixRoomInfo, int num)
    {

        mFixRoomInfo = fixRoomInfo;
        mGameID = strGameID;
        mRoomID = fixRoomInfo.roomId;
        mRoomtype = (enRoomType)fixRoomInfo.roomtype;

        // The text after the first two characters of roomId must parse as an int, or this throws
        // before anything is displayed. The label itself shows the full roomId.
        int iRoomIndex = int.Parse(mRoomID.Substring(2));
        string strRoomIndex = string.Empty;
        strRoomIndex = mRoomID.ToString();

        mTableText.text = strRoomIndex;
        mTableMemberCountText.text = fixRoomInfo.curMember + "/" + fixRoomInfo.maxmember;
        // Alternates row backgrounds by the caller's row number: even rows use btnList[0] and odd
        // rows use btnList[1], so row 3 gets btnList[1].
        if (num % 2 == 0)
        {
            transform.GetComponent<Image>().sprite = btnList[0];
        }
        else
        {
            transform.GetComponent<Image>().sprite = btnList[1];
        }
        mBounderText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.bdStakes);
        mMinText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.minStakes);
        mMaxText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.maxStakes);
        // The font shrinks for large stakes. minStakes above 10,000,000 gives 14; otherwise any of
        // the three above 1,000,000 gives 16 (min 500,000 with max 2,000,000 gives 16); all others
        // get 20. Only minStakes is checked for the smallest size.
        if (fixRoomInfo.minStakes > 10000000)
        {
            mMinText.fontSize = 14;
            mMaxText.fontSize = 14;
            mBounderText.fontSize = 14;
        }
        else if(fixRoomInfo.minStakes > 1000000 || fixRoomInfo.maxStakes > 1000000  || fixRoomInfo.bdStakes > 1000000)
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

    public void SetPlayerCount()
    {
        // Skipped until SetDisplay has stored a RoomInfo. It rereads that same object, so counts
        // changed on it show without another SetDisplay.
        if (null != mFixRoomInfo)
        {
            mTableMemberCountText.text = mFixRoomInfo.curMember + "/" + mFixRoomInfo.maxmember;
        }
    }

    private void EnterRoom()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Uses the ids stored by SetDisplay, with -1L passed as the third argument.
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mRoomID, -1L);
    }
}
