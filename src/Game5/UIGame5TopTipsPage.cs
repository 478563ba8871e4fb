/*
 * Slides a tip banner in with a message and handles its two buttons. Either button plays the close
 * sound, slides the banner back out, and only when that slide finishes pops the page through
 * UGUITools. The new-table button also clears the chair id and asks LobbyManager to auto-seat in
 * the current room type before popping. Listeners are added in OnEnable and removed in OnDisable,
 * so enabling the page again does not register them twice.
 */
using DominoProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Game5
{
    public class UIGame5TopTipsPage : MonoBehaviour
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

        /// <summary>
        /// Releases the serialized references when the object is destroyed.
        /// </summary>
        void OnDestroy()
        {
            mNewTableButton = null;
            mCloseButton = null;
            mContentText = null;
            mRootImage = null;
        }

        void OnEnable()
        {
            mNewTableButton.onClick.AddListener(HandleNewTableEvent);
            mCloseButton.onClick.AddListener(HandleCloseEvent);
        }

        void OnDisable()
        {
            mNewTableButton.onClick.RemoveListener(HandleNewTableEvent);
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        }
        public void OpenTopTipsPage(string strContent)
        {
            mContentText.text = strContent;
            // Moves to local y 278 after a 0.1 s delay over 0.4 s; the buttons move it to 368.
            mRootImage.rectTransform.DOLocalMoveY(278, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuart).OnComplete(() =>
            {

            });
        }
        void HandleNewTableEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            mRootImage.rectTransform.DOLocalMoveY(368, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                // The chair id is reset to -1 before the auto-seat request is sent with game "5"
                // and the room type from roomEnterBody.
                LMMonoSingleton<LobbyManager>.GetInstance().mChairId = -1;
                LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat("5", LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.roomtype, -1, -1);
                UGUITools.Pop(UGUITools.S_GAME5_TOPTIPSPAGE);
            });
        }
        void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            mRootImage.rectTransform.DOLocalMoveY(368, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                UGUITools.Pop(UGUITools.S_GAME5_TOPTIPSPAGE);
            });
        }
    }
}
