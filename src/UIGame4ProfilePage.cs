/*
 * Shows a seated player's profile popup. OpenGame4ProfilePage fills the head icon, name and chip
 * texts from a RoomMember and slides the panel in. Close slides it out and pops the page off the
 * UI stack. The close button and the background mask share one handler that plays a sound and
 * calls Close. The GameObject's name decides whether the panel moves along X or Y.
 */
using ClientProto;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class UIGame4ProfilePage : MonoBehaviour
{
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

    void Start()
    {
    }

    private void OnDestroy()
    {
        mCloseMask = null;
        mRootImage = null;
        mCloseButton = null;

        mHeadIconImage = null;
        mNameText = null;
        mChips = null;
    }

    void OnEnable()
    {
        // Listeners are added on every enable and removed on every disable, so showing the page
        // again never stacks duplicate handlers on either button.
        mCloseMask.onClick.AddListener(this.HandleCloseEvent);
        mCloseButton.onClick.AddListener(this.HandleCloseEvent);
    }

    void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(this.HandleCloseEvent);
        mCloseButton.onClick.RemoveListener(this.HandleCloseEvent);
    }

    public void OpenGame4ProfilePage(RoomMember roomMember)
    {
        int iIconId = 0;
        // A null or empty icon string falls back to icon id 0. Any other value must parse as an
        // integer, or int.Parse throws before the popup is filled.
        if (roomMember.icon == null || (roomMember.icon != null && roomMember.icon.Length == 0))
        {
            iIconId = 0;
        }
        else
        {
            iIconId = int.Parse(roomMember.icon);
        }

        mHeadIconImage.sprite = UGUITools.GetHeadSprite(iIconId);

        // The total line shows only for the local account's own profile. Its amount is the account
        // coin minus the chips at the table: 10000 coins with 2500 chips gives 7500, formatted
        // with thousands separators after the localized prefix.
        if (roomMember.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
        {
            mChipsAll.gameObject.SetActive(true);

            mChipsAll.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_PROFILE_ALLMONEY_PRE)+MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin- roomMember.jetton);
        }
        else
        {
            mChipsAll.gameObject.SetActive(false);
        }
        
        mChips.text = MoneyConvert.GetThousandsSeparator(roomMember.jetton);
        mNameText.text = roomMember.name;

        // A name ending in "h" in any case picks the X slide, and every other name slides along Y.
        // Close uses the same test, so opening and closing stay on one axis.
        if (this.gameObject.name.ToLower().EndsWith("h"))
        {
            mRootImage.rectTransform.DOAnchorPosX(418.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(delegate
            {

            });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosY(-0.00f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(delegate
            {

            });
        }
    }

    public void Close()
    {
        if (this.gameObject.name.ToLower().EndsWith("h"))
        {
            // The page is popped only in the tween's completion callback, so the slide-out
            // finishes before the page is removed.
            mRootImage.rectTransform.DOAnchorPosX(418.0f, 0.4f).SetEase(Ease.OutBack).OnComplete(delegate
            {
                UGUITools.Pop(UGUITools.S_GAME4PROFILEPAGE);
            });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosY(-888.0f, 0.4f).SetEase(Ease.OutBack).OnComplete(delegate
            {
                UGUITools.Pop(UGUITools.S_GAME4PROFILEPAGE);
            });
        }
    }

    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        this.Close();
    }
}
