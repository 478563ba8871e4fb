/*
 * Binds one row of a room list and sends a room-enter request when its Play button is clicked.
 * SetData fills in the room number, nickname, striped background and the PLAY/VIEW button, and the
 * click handler asks the lobby to enter this row's room. The row's GameObject name and _roomId
 * remember the last binding, so a repeat call with unchanged data is skipped. The listener is
 * added in Start and removed in OnDestroy, which also drops the serialized references.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game18
{
    /// <summary>
    /// room list page item.
    /// </summary>
    internal sealed class UIRoomCashCovePageItem : MonoBehaviour
    {
        [SerializeField]
        private Text m_NumText;
        [SerializeField]
        private Text m_NickNameText;
        [SerializeField]
        private Text m_PlayBtnText;
        [SerializeField]
        private Image m_BkgImage;
        [SerializeField]
        private Image m_PlayBtnOnImage;
        [SerializeField]
        private Button m_PlayButton;
        [SerializeField]
        private Color m_ButtonPlayColor = Color.black;
        [SerializeField]
        private Color m_ButtonViewColor = Color.white;

        /// <summary>
        /// Starts at -1 to mean no row is bound yet. SetData overwrites it, and so can the Index
        /// setter.
        /// </summary>
        private int _index = -1;
        /// <summary>
        /// Room number sent to the lobby when Play is clicked. It stays zero until SetData runs.
        /// </summary>
        private int _roomId;

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        private void Start()
        {
            if (m_PlayButton != null)
            {
                m_PlayButton.onClick.AddListener(HandlePlayButtonClick);
            }
        }

        private void OnDestroy()
        {
            if (m_PlayButton != null)
            {
                m_PlayButton.onClick.RemoveListener(HandlePlayButtonClick);
                m_PlayButton = null;
            }
            m_NumText = null;
            m_PlayBtnText = null;
            m_BkgImage = null;
            m_PlayBtnOnImage = null;
            m_PlayButton = null;
        }

        #region out functions

        /// <summary>
        /// Returns true when the row was redrawn and false when the same index, room and nickname
        /// were already shown. The row is activated in both cases.
        /// </summary>
        internal bool SetData(int index, UIRoomCashCovePage.RoomInfo roomInfo)
        {
            gameObject.SetActive(true);
            // The GameObject name doubles as the index of the last bound row. A matching name
            // with the same room and nickname returns false and leaves texts, colours and _roomId
            // unchanged.
            if (this.gameObject.name.CompareTo(index.ToString()) == 0 && _roomId == roomInfo.roomId
                && m_NickNameText.text == (roomInfo.nickname ?? string.Empty))
            {
                return false;
            }
            name = index.ToString();
            // Only even rows show the background image, so rows 0, 2 and 4 are shaded and rows 1,
            // 3 and 5 are not.
            m_BkgImage.enabled = (index % 2 == 0);
            m_NumText.text = roomInfo.roomId.ToString();
            m_NickNameText.text = roomInfo.nickname;
            // A room with no nickname shows the lit PLAY button. One with a nickname shows VIEW in
            // the view colour.
            SetPlayButtonStatus(string.IsNullOrEmpty(roomInfo.nickname));
            _roomId = roomInfo.roomId;
            _index = index;
            return true;
        }

        #endregion

        #region private functions

        private void SetPlayButtonStatus(bool isOn)
        {
            m_PlayBtnOnImage.enabled = isOn;
            m_PlayBtnText.text = isOn ? "PLAY" : "VIEW";
            m_PlayBtnText.color = isOn ? m_ButtonPlayColor : m_ButtonViewColor;
        }

        /// <summary>
        /// 设置图片显示 大于父元素个数的自动生成并复制。
        /// </summary>
        /// <param name="imgRoot"></param>
        /// <param name="sprites"></param>
        private void SetImageSprite(GameObject imgRoot, Sprite[] sprites)
        {
            // Passing true includes inactive children, so slots hidden by an earlier call are
            // found and reused.
            Image[] imgs = imgRoot.GetComponentsInChildren<Image>(true);
            if (sprites == null)
            {
                for (int i = 0; i < imgs.Length; i++)
                {
                    imgs[i].gameObject.SetActive(false);
                }
                return;
            }
            // When there are more sprites than Images, clones of the first Image fill the gap. For
            // example, 2 Images and 5 sprites create 3 clones and a merged array of 5. This
            // requires at least one Image under imgRoot.
            if (imgs.Length < sprites.Length)
            {
                Image[] childImgs = CreateNewChild(imgs[0].gameObject, sprites.Length - imgs.Length);
                //copy array value
                Image[] tempArry = new Image[sprites.Length];
                imgs.CopyTo(tempArry, 0);
                childImgs.CopyTo(tempArry, imgs.Length);
                imgs = tempArry;
            }
            // Images beyond the sprite count are hidden rather than destroyed, so a later call
            // with more sprites can reuse them.
            for (int i = 0; i < imgs.Length; i++)
            {
                if (i < sprites.Length)
                {
                    imgs[i].sprite = sprites[i];
                    imgs[i].gameObject.SetActive(true);
                }
                else
                {
                    imgs[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 根据图片的预制直接复制新的。
        /// </summary>
        /// <param name="prefab"></param>
        /// <param name="newCount"></param>
        private Image[] CreateNewChild(GameObject prefab, int newCount)
        {
            Image[] result = new Image[newCount];
            for (int i = 0; i < newCount; i++)
            {
                // Clones go under the prefab's own parent so they sit beside it, and their scale
                // and local position are reset after instantiation.
                GameObject child = Instantiate(prefab, prefab.transform.parent);
                child.transform.localScale = Vector3.one;
                child.transform.localPosition = Vector3.zero;
                child.SetActive(true);
                result[i] = child.GetComponent<Image>();
            }
            return result;
        }

        #endregion

        #region handle click

        private void HandlePlayButtonClick()
        {
            // The printed name is the row index that SetData assigned to the GameObject.
            print("enter room : " + name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
            LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(UIRoomSlotMachine.GameCashCoveId, _roomId.ToString(), -1);
        }

        #endregion

    }
}
