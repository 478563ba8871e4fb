/*
 * Shows one room row in a room list. SetData fills the number, nickname and minor and mini amounts
 * from a RoomInfo. It also names the GameObject after the row index, stripes the background and
 * switches the button between PLAY and VIEW. The room id it stores is what the click handler sends
 * with the room-enter request. The click listener is added in Start and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    internal sealed class UIRoomDragonNewPageItem : MonoBehaviour
    {
        //내부에서 보관용데이터(_xx)

        [UnityEngine.SerializeField]
        UnityEngine.UI.Text m_NumText = null;
        [UnityEngine.SerializeField]
        UnityEngine.UI.Text m_NickNameText = null;
        [UnityEngine.SerializeField]
        UnityEngine.UI.Text m_PlayBtnText = null;
        [UnityEngine.SerializeField]
        UnityEngine.UI.Text m_MinorText = null;
        [UnityEngine.SerializeField]
        UnityEngine.UI.Text m_MiniText = null;
        [UnityEngine.SerializeField]
        UnityEngine.UI.Image m_BkgImage = null;
        [UnityEngine.SerializeField]
        UnityEngine.UI.Image m_PlayBtnOnImage = null;
        [UnityEngine.SerializeField]
        UnityEngine.UI.Button m_PlayButton = null;
        [UnityEngine.SerializeField]
        UnityEngine.GameObject m_MinorRoot = null;
        [UnityEngine.SerializeField]
        UnityEngine.GameObject m_MiniRoot = null;
        [UnityEngine.SerializeField]
        Color m_ButtonPlayColor = Color.black;
        [UnityEngine.SerializeField]
        Color m_ButtonViewColor = Color.white;

        /// <summary>
        /// This stays 0 until SetData runs, and HandlePlayButtonClick sends whatever it holds at
        /// click time.
        /// </summary>
        private int _roomId = 0;

        /// <summary>
        /// This is -1 until SetData assigns the row index.
        /// </summary>
        private int _index = -1;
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



        // Use this for initialization
        private void Start()
        {
            if (m_PlayButton != null)
            {
                // The listener is attached only here, so the button does nothing until Start has
                // run.
                m_PlayButton.onClick.AddListener(HandlePlayButtonClick);
            }
        }

        private void OnDestroy()
        {
            if (m_PlayButton != null)
            {
                // This removes the same handler that Start added, so a destroyed row no longer
                // reacts to the button.
                m_PlayButton.onClick.RemoveListener(HandlePlayButtonClick);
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

        internal bool SetData(int index, UIRoomDragonNewPage.RoomInfo roomInfo)
        {
            // The row is activated first, so a row that was hidden is shown again when it is
            // reused.
            gameObject.SetActive(true);

            // Returns false when this row's object already carries the index as its name, but the
            // texts and room id are still refreshed so changed room data is shown.
            bool sameIndex = gameObject.name.CompareTo(index.ToString()) == 0;
            name = index.ToString();

            // Even indices show the background and odd ones hide it: rows 0 and 2 are striped and
            // row 1 is not.
            m_BkgImage.enabled = index % 2 == 0;

            m_NumText.text = roomInfo.roomId.ToString();
            m_NickNameText.text = roomInfo.nickname;
            // Amounts are formatted through MoneyConvert.GetThousandsSeparator rather than shown
            // raw.
            m_MinorText.text = MoneyConvert.GetThousandsSeparator(roomInfo.minor);
            m_MiniText.text = MoneyConvert.GetThousandsSeparator(roomInfo.mini);
            // A null or empty nickname gives PLAY. For example, nickname "" makes isOn true, which
            // enables the on-image and uses m_ButtonPlayColor. Any other nickname gives VIEW in
            // m_ButtonViewColor.
            SetPlayButtonStatus(string.IsNullOrEmpty(roomInfo.nickname));
            this._roomId = roomInfo.roomId;

            _index = index;
            // Returns true only when the index changed. For example, an object already named "3"
            // given index 3 returns false.
            return !sameIndex;
        }

        private void SetPlayButtonStatus(bool isOn)
        {
            m_PlayBtnOnImage.enabled = isOn;
            // The labels are fixed English strings and are not localized.
            m_PlayBtnText.text = isOn ? "PLAY" : "VIEW";
            m_PlayBtnText.color = isOn ? m_ButtonPlayColor : m_ButtonViewColor;

        }

        private void SetImageSprite(GameObject imgRoot, Sprite[] sprites)
        {
            Image[] images = imgRoot.GetComponentsInChildren<Image>(true);

            if (sprites == null)
            {
                for (int i = 0; i < images.Length; i++)
                {
                    images[i].gameObject.SetActive(false);
                }
                return;
            }

            if (images.Length < sprites.Length)
            {
                Image[] clones = CreateNewChild(images[0].gameObject, sprites.Length - images.Length);
                Image[] newImages = new Image[sprites.Length];
                images.CopyTo(newImages, 0);
                clones.CopyTo(newImages, images.Length);
                images = newImages;
            }

            for (int i = 0; i < images.Length; i++)
            {
                if (i < sprites.Length)
                {
                    images[i].sprite = sprites[i];
                    images[i].gameObject.SetActive(true);
                }
                else
                {
                    images[i].gameObject.SetActive(false);
                }
            }
        }

        private Image[] CreateNewChild(GameObject prefab, int newCount)
        {
            Image[] GrandpaModels = new Image[newCount];
            for (int i = 0; i < newCount; i++)
            {
                GameObject grandpaModel = Instantiate(prefab, prefab.transform.parent);
                grandpaModel.transform.localScale = Vector3.one;
                grandpaModel.transform.localPosition = Vector3.zero;
                grandpaModel.SetActive(true);
                GrandpaModels[i] = grandpaModel.GetComponent<Image>();
            }
            return GrandpaModels;
        }

        private void HandlePlayButtonClick()
        {
            // The logged name is the row index that SetData wrote, not the room id.
            print("enter room : " + name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
            // The room id goes as a string, together with a fixed -1L argument.
            LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(UIRoomSlotMachine.GameDragonId, _roomId.ToString(), -1L);
        }


    }

}
