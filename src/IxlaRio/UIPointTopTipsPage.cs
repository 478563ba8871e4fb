/*
 * Slides a top notice in with a message and offers two buttons: one asks for an automatic seat at
 * a new table, the other dismisses the notice. Listeners are added on enable and removed on
 * disable, so reopening the page never stacks them. Both handlers play the close sound, slide the
 * panel up, and pop the page only after that slide ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DominoProto;
using DG.Tweening;

namespace IxlaRio
{
    public class UIPointTopTipsPage : MonoBehaviour
    {
        [SerializeField]
        private Button mNewTableButton;

        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private Text mContentText;

        [SerializeField]
        private Image mRootImage;

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// Raises the destroy event.
        /// </summary>
        private void OnDestroy()
        {
            mNewTableButton = null;
            mCloseButton = null;
            mContentText = null;
            mRootImage = null;
        }
        /// <summary>
        /// Raises the enable event.
        /// </summary>
        private void OnEnable()
        {
            mNewTableButton.onClick.AddListener(HandleNewTableEvent);
            mCloseButton.onClick.AddListener(HandleCloseEvent);
        }
        /// <summary>
        /// Raises the disable event.
        /// </summary>
        private void OnDisable()
        {
            mNewTableButton.onClick.RemoveListener(HandleNewTableEvent);
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        }

        /// <summary>
        /// 打开
        /// </summary>
        public void OpenTopTipsPage(string strContent)
        {
            mContentText.text = strContent;
            #region DOTween
            // Slides the panel down to local Y 278 after 0.1s; Y 368, which both handlers use, is
            // the hidden spot.
            mRootImage.rectTransform.DOLocalMoveY(278.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutCubic).OnComplete(() => 
            {
               
            });
            #endregion
        }


        /// <summary>
        /// 换一桌
        /// </summary>
        private void HandleNewTableEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            #region DOTween
            mRootImage.rectTransform.DOLocalMoveY(368.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                // Clears the stored chair id to -1, then requests an automatic seat with the
                // current room's type before popping this page.
                LobbyManager.GetInstance().mChairId = -1;
                LobbyManager.GetInstance().SendAutoSeat("5",LobbyManager.GetInstance().roomEnterBody.roomInfo.roomtype,-1,-1);
                UGUIHelper.Pop(UGUIHelper.GetInstance().S_IXLARIO_TOPTIPSPAGE);
            });
            #endregion
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void HandleCloseEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            #region DOTween
            mRootImage.rectTransform.DOLocalMoveY(368.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                UGUIHelper.Pop(UGUIHelper.GetInstance().S_IXLARIO_TOPTIPSPAGE);
            });
            #endregion
        }

    }
}
