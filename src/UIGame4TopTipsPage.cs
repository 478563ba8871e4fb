/*
 * Slides a top banner down with a message and offers two choices: close, or move to a new table.
 * Both handlers play the close sound and slide the banner back up. The page is popped only when
 * that tween completes. The new-table path also clears the stored chair id and requests an
 * automatic seat in the current room type before popping.
 */
using ClientProto;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class UIGame4TopTipsPage : MonoBehaviour
{
    [SerializeField]
    private Button mNewTableButton;

    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private Text mContentText;

    [SerializeField]
    private Image mRootImage;

    void Start()
    {
    }

    private void OnDestroy()
    {
        mNewTableButton = null;

        mCloseButton = null;

        mContentText = null;

        mRootImage = null;
    }

    void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so reopening the banner does not
        // double a button's handling.
        mNewTableButton.onClick.AddListener(this.HandleNewTableEvent);
        mCloseButton.onClick.AddListener(this.HandleCloseEvent);
    }

    void OnDisable()
    {
        mNewTableButton.onClick.RemoveListener(this.HandleNewTableEvent);
        mCloseButton.onClick.RemoveListener(this.HandleCloseEvent);
    }

    public void OpenTopTipsPage(string strContent)
    {
        mContentText.text = strContent;

        // 278 is the shown Y and 368, used by both handlers, is the hidden Y.
        mRootImage.rectTransform.DOLocalMoveY(278.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(delegate
        {

        });
    }

    private void HandleNewTableEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        mRootImage.rectTransform.DOLocalMoveY(368.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            // These steps run only after the slide-out finishes. The room type comes from the
            // room-enter data held by LobbyManager.
            LMMonoSingleton<LobbyManager>.GetInstance().mChairId = -1;
            LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat("4", LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.roomtype, -1, -1);
            UGUITools.Pop(UGUITools.S_GAME4TOPTIPSPAGE);
        });
    }

    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        mRootImage.rectTransform.DOLocalMoveY(368.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            UGUITools.Pop(UGUITools.S_GAME4TOPTIPSPAGE);
        });
    }

}
