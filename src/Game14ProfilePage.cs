/*
 * Fills a two-player profile panel from a room member's data and slides it into view, keeping a
 * landscape and a portrait copy of every widget in step. OpenGame14ProfilePage writes the same
 * icon, name and chip values into both the plain fields and their S-suffixed twins, while Update
 * shows whichever root matches the current screen shape. The total-coin row appears only when the
 * member is the logged-in account. Closing either slides the panel out before popping it through
 * UGUITools, or pops it at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 两人局 玩家个人界面
/// </summary>
public class Game14ProfilePage : MonoBehaviour
{

    /// <summary>
    /// Panel whose rect transform is tweened along x to slide the page in and out.
    /// </summary>
    [SerializeField]
    private Image mRootImage;


    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private Button mCloseMask;




    [SerializeField]
    private Image mHeadIconImage;

    [SerializeField]
    private Text mNameText;

    [SerializeField]
    private Text mChips;


    [SerializeField]
    private Text mChipsAll;





    /// <summary>
    /// Close button of the second layout; unlike the mask and mCloseButton it is wired to Close,
    /// which pops without the slide-out tween.
    /// </summary>
    [SerializeField]
    private Button mCloseButtonS;



    [SerializeField]
    private Image mHeadIconImageS;

    [SerializeField]
    private Text mNameTextS;

    [SerializeField]
    private Text mChipsS;


    [SerializeField]
    private Text mChipsAllS;



    [SerializeField]
    private GameObject horizontalRoot;

    [SerializeField]
    private GameObject verticalRoot;



    void Start()
    {

    }

    void Update()
    {
        // Only a strictly wider screen selects the horizontal root, so a square screen counts as
        // portrait. The hidden root is squashed to zero y scale rather than deactivated, so both
        // roots stay active.
        if (Screen.width > Screen.height)
        {
            horizontalRoot.transform.localScale = new Vector3(1, 1, 1);
            verticalRoot.transform.localScale = new Vector3(1, 0, 1);
        }
        else
        {
            horizontalRoot.transform.localScale = new Vector3(1, 0, 1);
            verticalRoot.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void OnDestroy()
    {

        mCloseMask = null;

        mRootImage = null;

        mCloseButton = null;



        mHeadIconImage = null;

        mNameText = null;

        mChips = null;


        mChipsAll = null;





        mCloseButtonS = null;



        mHeadIconImageS = null;

        mNameTextS = null;

        mChipsS = null;


        mChipsAllS = null;
    }

    /// <summary>
    /// Each listener added here is removed in OnDisable with the same delegate, so re-enabling the
    /// page does not stack duplicate handlers.
    /// </summary>
    void OnEnable()
    {
        mCloseMask.onClick.AddListener(HandleCloseEvent);
        mCloseButton.onClick.AddListener(HandleCloseEvent);
        mCloseButtonS.onClick.AddListener(Close);
    }

    void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(HandleCloseEvent);
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        mCloseButtonS.onClick.RemoveListener(Close);
    }

    public void OpenGame14ProfilePage(ClientProto.RoomMember roomMember,int allCoin)
    {
        int iconID = 0;
        // A null or empty icon string falls back to head sprite 0; any other text goes through
        // int.Parse, which throws on non-numeric input.
        if (roomMember.icon == null || (roomMember.icon != null && roomMember.icon.Length == 0))
        {
            iconID = 0;
        }
        else
        {
            iconID = int.Parse(roomMember.icon);
        }
        mHeadIconImage.sprite = UGUITools.GetHeadSprite(iconID);

        mHeadIconImageS.sprite = UGUITools.GetHeadSprite(iconID);

        // Compares against the logged-in account's id, so the total-coin row and its localized
        // label are filled only on the player's own profile; for other members the row's parent is
        // hidden.
        if (roomMember.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
        {
            //如果是自己
            mChipsAll.transform.parent.gameObject.SetActive(true);
            mChipsAll.transform.parent.GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_PROFILE_ALLMONEY_PRE);
            mChipsAll.text = MoneyConvert.GetThousandsSeparator(allCoin);

            mChipsAllS.transform.parent.gameObject.SetActive(true);
            mChipsAllS.transform.parent.GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_PROFILE_ALLMONEY_PRE);
            mChipsAllS.text = MoneyConvert.GetThousandsSeparator(allCoin);

        }
        else
        {
            mChipsAll.transform.parent.gameObject.SetActive(false);
            mChipsAllS.transform.parent.gameObject.SetActive(false);
        }
        mChips.text = MoneyConvert.GetThousandsSeparator(roomMember.jetton);
        mChipsS.text = MoneyConvert.GetThousandsSeparator(roomMember.jetton);
        // Logs the chips on the table and the account coin left after subtracting them.
        Debug.Log("当前我拿上桌子的钱为" + roomMember.jetton + "   当前我还剩下" + (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - roomMember.jetton));
        mNameText.text = roomMember.name;



        mNameTextS.text = roomMember.name;

        // Slides the panel to local x 418 over 0.4 s after a 0.1 s delay with an OutQuad ease;
        // HandleCloseEvent moves it back out to 718.
        mRootImage.rectTransform.DOLocalMoveX(418, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate ()
        {

        });
    }

    /// <summary>
    /// Plays the close sound and pops the page immediately, with no slide-out.
    /// </summary>
    public void Close()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Close));

        UGUITools.Pop(UGUITools.S_GAME14_BIG2Profile);

    }

    /// <summary>
    /// 处理关闭事件
    /// </summary>
    void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Close));


        // The pop waits for the 0.3 s slide to x 718 to finish, so the page is removed only after
        // it has moved off.
        mRootImage.rectTransform.DOLocalMoveX(718, 0.3f, false).SetEase(Ease.OutQuad).OnComplete(delegate ()
        {
            UGUITools.Pop(UGUITools.S_GAME14_BIG2Profile);
        });
    }


}
