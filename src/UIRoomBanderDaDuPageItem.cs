/*
 * Fills one row of a room list. SetDisplay copies a room's ids, type, member count and stakes into
 * the row's texts, picks one of two background sprites by table number and shrinks stake fonts for
 * large values. While the row is enabled, its button sends a room-enter request for the stored
 * ids. The listener is added in OnEnable and removed in OnDisable, so toggling the row does not
 * stack it. SetPlayerCount refreshes only the count text from the kept room info.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIRoomBanderDaDuPageItem : MonoBehaviour 
{

    [SerializeField]
    private UnityEngine.UI.Button mPlayItemButton; //듐朞큐겉

    [SerializeField]
    private Text mTableText; //쏵흙뵀
    [SerializeField]
    private Text mTableMemberCountText; //鑒좆係숭

    [SerializeField]
    private Text mBounderText; //裏관榴檄

    [SerializeField]
    private Text mMinText; //離됴掘齡

    [SerializeField]
    private Text mMaxText; //離댕掘齡

    /// <summary>
    /// Index 0 is used for odd table numbers and index 1 for even ones, so at least two sprites are
    /// needed.
    /// </summary>
    [SerializeField]
    private Sprite[] btnList;
    /// <summary>
    /// 렀鍋데똑
    /// </summary>
    private string mGameID = string.Empty;

    /// <summary>
    /// 렀鍋ID
    /// </summary>
    private string mRoomID = string.Empty;

    /// <summary>
    /// Kept so SetPlayerCount can re-read this object's current member counts.
    /// </summary>
    public UIRoomBanderDaDuPage.RoomInfo mFixRoomInfo;

    /// <summary>
    /// 렀鍋잚謹몸속攣（
    /// </summary>
    private ClientProto.enRoomType mRoomtype = ClientProto.enRoomType.enRoomType_Smallest;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        mPlayItemButton.onClick.AddListener(EnterRoom);
    }
    void OnDisable()
    {
        mPlayItemButton.onClick.RemoveListener(EnterRoom);
    }

	// Update is called once per frame
	void Update () {
	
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
    /// <summary>
    /// 駕팹宮렀鍋斤口
    /// </summary>
    /// <param name="roomInfo"></param>
    public void SetDisplay(string strGameID, UIRoomBanderDaDuPage.RoomInfo fixRoomInfo)
    {
        mFixRoomInfo = fixRoomInfo;

        //렀鍋데똑
        mGameID = strGameID;

        //렀鍋ID뵀
        mRoomID = fixRoomInfo.roomId;

        //렀鍋잚謹몸속攣（
        mRoomtype = (ClientProto.enRoomType)fixRoomInfo.roomtype;
        // The table number is the room id after its first two characters, e.g. "ab12" gives 12;
        // the parse throws if that remainder is empty or not an integer.
        int tableId = int.Parse(mRoomID.Substring(2));

        string tableName = string.Empty;

        //역鞫刻뵀앳봔景瞳“，矜呵눔쌈왯
        tableName = mRoomID.ToString();

        //뫄淃빈망쫴빈뎐兵속，꼇瞳낀냥句綾輕뿟迦
        if (tableId % 2 == 0)
        {
            GetComponent<Image>().sprite = btnList[1];
        }
        else
        {
            GetComponent<Image>().sprite = btnList[0];
        }
        
        //쏵흙뵀
        mTableText.text = tableName;

        //鑒좆係숭
        mTableMemberCountText.text = fixRoomInfo.curMember + "/" + fixRoomInfo.maxmember;

        //裏관榴檄
        mBounderText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.bdStakes);

        //離됴掘齡
        mMinText.text =MoneyConvert.GetThousandsSeparator(fixRoomInfo.minStakes);

        //離댕掘齡
        mMaxText.text = MoneyConvert.GetThousandsSeparator(fixRoomInfo.maxStakes);
    
        
        // Any one of the three stakes above 1,000,000 shrinks all three to size 18; exactly
        // 1,000,000 keeps size 20.
        if(fixRoomInfo.minStakes > 1000000 || fixRoomInfo.maxStakes > 1000000 || fixRoomInfo.bdStakes > 1000000)
        {
            mMinText.fontSize = 18;
            mMaxText.fontSize = 18;
            mBounderText.fontSize = 18;
        }
        else
        {
            mMinText.fontSize = 20;
            mMaxText.fontSize = 20;
            mBounderText.fontSize = 20;
        }
    }

    //목劤鑒좆係숭
    public void SetPlayerCount()
    {
        // Null until SetDisplay runs, so calling this earlier changes nothing.
        if (mFixRoomInfo != null)
        {
            mTableMemberCountText.text = mFixRoomInfo.curMember + "/" + mFixRoomInfo.maxmember;
        }

    }

    /// <summary>
    /// 데샙쾨柬냥렀鍋
    /// </summary>
    void EnterRoom()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Uses the ids from the last SetDisplay; before that both are empty strings.
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mRoomID,-1);
    }

   
}
