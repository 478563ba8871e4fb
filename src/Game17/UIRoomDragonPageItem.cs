/*
 * Fills and drives one row of a room list. SetData receives an index and a RoomInfo and fills the
 * row: the room id, the nickname, two amounts with thousands separators, background shading by
 * even index, and a PLAY or VIEW button state. Start registers the button click handler and
 * OnDestroy removes it. A click plays the click sound and sends a room-enter request built from
 * the room id that SetData stored. SetImageSprite and CreateNewChild make a group of child images
 * match a sprite array, cloning extra images when there are too few.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


namespace Game17
{
    /// <summary>
    /// 遊戲入口房間Item，按鈕事件
    /// </summary>
    internal sealed class UIRoomDragonPageItem : MonoBehaviour
    {
        /// <summary>
        /// The play colour is used for the button label when the room has no nickname, and the view
        /// colour when it has one (see SetPlayButtonStatus).
        /// </summary>
        [SerializeField]
        private Color m_ButtonPlayColor = Color.black;
        [SerializeField]
        private Color m_ButtonViewColor = Color.white;

        [SerializeField]
        private Text m_NumText;
        [SerializeField]
        private Text m_NickNameText;
        [SerializeField]
        private Text m_PlayBtnText;

        [SerializeField]
        private Text m_MinorText;
        [SerializeField]
        private Text m_MiniText;

        [SerializeField]
        private Image m_BkgImage;
        [SerializeField]
        private Image m_PlayBtnOnImage;

        [SerializeField]
        private Button m_PlayButton;

        [SerializeField]
        private GameObject m_MinorRoot;
        [SerializeField]
        private GameObject m_MiniRoot;

        /// <summary>
        /// Stays -1 until SetData first runs; the Index property reads and writes it without any
        /// check.
        /// </summary>
        private int _index = -1;

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Room id from the last SetData call; HandlePlayButtonClick sends it as a string.
        /// </summary>
        int _roomId;


        void Start()
        {
            if (m_PlayButton != null)
            {
                // The listener is added in Start and removed in OnDestroy, so each instance has
                // one registration for its lifetime.
                m_PlayButton.onClick.AddListener(this.HandlePlayButtonClick);
            }
        }

        void OnDestroy()
        {
            if (m_PlayButton != null)
            {
                // Removing the same method group unsubscribes the delegate that was added in
                // Start.
                m_PlayButton.onClick.RemoveListener(this.HandlePlayButtonClick);
                m_PlayButton = null;
            }

            m_NumText = null;
            m_PlayBtnText = null;
            m_BkgImage = null;
            m_PlayBtnOnImage = null;

            m_MinorRoot = null;
            m_MiniRoot = null;

            m_PlayButton = null;
        }

        internal bool SetData(int index, UIRoomDragonPage.RoomInfo roomInfo)
        {
            this.gameObject.SetActive(true);
            // Rows are named after their index, so a repeat call with the same index returns false,
            // but the text, colours and stored room id are still refreshed from roomInfo.
            bool sameIndex = false;
            if (this.gameObject.name.CompareTo(index.ToString()) == 0)
            {
                sameIndex = true;
            }
            this.name = index.ToString();

            // The background shows only on even indexes, which gives alternating row shading:
            // index 4 is enabled and index 5 is disabled.
            m_BkgImage.enabled = index % 2 == 0;

            m_NumText.text = roomInfo.roomId.ToString();
            m_NickNameText.text = roomInfo.nickname;
            m_MinorText.text = MoneyConvert.GetThousandsSeparator(roomInfo.minor);
            m_MiniText.text = MoneyConvert.GetThousandsSeparator(roomInfo.mini);
            // A null or empty nickname puts the button in the PLAY state; a non-empty nickname
            // puts it in VIEW.
            this.SetPlayButtonStatus(string.IsNullOrEmpty(roomInfo.nickname));
            _roomId = roomInfo.roomId;
            _index = index;
            return !sameIndex;
        }

        /// <summary>
        /// When isOn is true the on image shows and the label reads "PLAY" in the play colour; when
        /// false the image is hidden and the label reads "VIEW" in the view colour.
        /// </summary>
        private void SetPlayButtonStatus(bool isOn)
        {
            m_PlayBtnOnImage.enabled = isOn;
            m_PlayBtnText.text = isOn ? "PLAY" : "VIEW";
            m_PlayBtnText.color = isOn ? m_ButtonPlayColor : m_ButtonViewColor;
        }

        /// <summary>
        /// Makes the child images under imgRoot match sprites one to one. A null sprites array
        /// hides every image, extra images past the sprite count are hidden, and too few images are
        /// made up by clones; for example, 2 images and 3 sprites give one clone and all three are
        /// shown.
        /// </summary>
        private void SetImageSprite(GameObject imgRoot, Sprite[] sprites)
        {
            // includeInactive is true, so images hidden by an earlier call are found and reused.
            Image[] pics = imgRoot.GetComponentsInChildren<Image>(true);

            if (sprites == null)
            {
                for (int i = 0; i < pics.Length; i++)
                {
                    pics[i].gameObject.SetActive(false);
                }
                return;
            }
            if (pics.Length < sprites.Length)
            {
                // The first image found serves as the template, and its clones go under the same
                // parent.
                Image[] newPics = this.CreateNewChild(pics[0].gameObject, sprites.Length - pics.Length);
                // Existing images come first and clones after, so image i stays paired with sprite
                // i.
                Image[] total = new Image[sprites.Length];
                pics.CopyTo(total, 0);

                newPics.CopyTo(total, pics.Length);
                pics = total;
            }
            for (int i = 0; i < pics.Length; i++)
            {
                if (i < sprites.Length)
                {
                    pics[i].sprite = sprites[i];
                    pics[i].gameObject.SetActive(true);
                }
                else
                {
                    pics[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Clones prefab newCount times under prefab's parent, resets each clone's local scale and
        /// position, activates it and returns the Image components in creation order.
        /// </summary>
        private Image[] CreateNewChild(GameObject prefab, int newCount)
        {
            Image[] pic = new Image[newCount];
            for (int i = 0; i < newCount; i++)
            {
                GameObject pbSymbolObj;
                pbSymbolObj = GameObject.Instantiate(prefab, prefab.transform.parent) as GameObject;
                pbSymbolObj.transform.localScale = Vector3.one;
                pbSymbolObj.transform.localPosition = Vector3.zero;
                pbSymbolObj.SetActive(true);
                pic[i] = pbSymbolObj.GetComponent<Image>();
            }
            return pic;
        }



        private void HandlePlayButtonClick()
        {
            print("enter room : " + name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
            // Uses the dragon game id and the room id stored by SetData.
            LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(UIRoomSlotMachine.GameDragonId, _roomId.ToString(), -1L);
        }
    }
}
