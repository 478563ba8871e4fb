using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>
    /// 房間頁面上的房間物件項目
    /// </summary>
    class UIRoomSDDeluxePageItem : MonoBehaviour
    {
        /// <summary>
        /// 房間號碼
        /// </summary>
        [SerializeField]
        Text m_NumText;
        /// <summary>
        /// 暱稱
        /// </summary>
        [SerializeField]
        Text m_NickNameText;
        /// <summary>
        /// 遊戲按鈕上的文字
        /// </summary>
        [SerializeField]
        Text m_PlayBtnText;
        /// <summary>
        /// 房間背景
        /// </summary>
        [SerializeField]
        protected Image m_BkgImage;
        /// <summary>
        /// 玩家或旁觀者 on image
        /// </summary>
        [SerializeField]
        private Image m_PlayBtnOnImage;

        /// <summary>
        /// 遊戲或旁觀者 text color
        /// </summary>
        [SerializeField]
        Color m_ButtonPlayColor = Color.black;
        /// <summary>
        /// 遊戲或旁觀者 text color
        /// </summary>
        [SerializeField]
        Color m_ButtonViewColor = Color.white;
        /// <summary>
        /// 玩家或旁觀者 btn
        /// </summary>
        [SerializeField]
        private Button m_PlayButton;
        /// <summary>
        /// 房間號
        /// </summary>
        int _roomId;

        /// <summary>
        /// 物件順序
        /// </summary>
        private int _index = -1;
        /// <summary>
        /// Slot order in the page. -1 until the first SetData call, and SetData overwrites it on
        /// each change.
        /// </summary>
        public int Index { get => _index; set => _index = value; }
        /// <summary>
        /// 進入房間呼叫的函式
        /// </summary>
        internal Action<int> onRoomEnterClick;

        /// <summary>
        /// The listener is added once, in Start. SetData calls made before Start still fill the
        /// texts, but clicks do nothing until Start has run.
        /// </summary>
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
                // Remove the same method that Start added, so that a Button still alive elsewhere
                // no longer calls into this destroyed item.
                m_PlayButton.onClick.RemoveListener(HandlePlayButtonClick);
                m_PlayButton = null;
            }
            m_NumText = null;
            m_PlayBtnText = null;
            m_BkgImage = null;
            m_PlayBtnOnImage = null;
            m_PlayButton = null;
        }
        /// <summary>
        /// 設定房間資料。
        /// </summary>
        /// <param name="roomId"></param>
        internal virtual bool SetData(int index, int roomId, string nickName)
        {
            // Activate before the early return, so a pooled item shows again even when its data is
            // unchanged.
            gameObject.SetActive(true);
            //檢查這個是否已經被設定過了，如果已經設定過了就略過此動作。
            if (gameObject.name.CompareTo(index.ToString()) == 0 && _roomId == roomId
                && m_NickNameText.text == (nickName ?? string.Empty))
            {
                // The game object's name doubles as a cache key of the index. If the same index
                // comes again with the same roomId and nickName, the texts, button state and
                // _roomId all stay as they were. Returns false to say nothing was applied.
                return false;
            }
            gameObject.name = index.ToString();
            m_NumText.text = roomId.ToString();
            m_NickNameText.text = nickName;

            // An empty or null nickname means the seat is free, so the button shows PLAY. Any name
            // gives VIEW.
            SetPlayButtonStatus(string.IsNullOrEmpty(nickName));
            // _roomId is stored after the texts, and it is the value passed to onRoomEnterClick on
            // a click.
            _roomId = roomId;
            _index = index;

            return true;
        }
        /// <summary>
        /// 設定遊戲或旁觀的文字
        /// </summary>
        void SetPlayButtonStatus(bool isOn)
        {
            m_PlayBtnOnImage.enabled = isOn;
            m_PlayBtnText.text = isOn ? "PLAY" : "VIEW";
            m_PlayBtnText.color = isOn ? m_ButtonPlayColor : m_ButtonViewColor;

        }
        /// <summary>
        /// 設定一個image 複合組件的圖片資源。
        /// </summary>
        /// <param name="imgRoot">根物件,代表這個父物件上有多個一樣的 Image 物件.; 而 mImgRoot_0 mImgRoot_1 mImgRoot_2 mImgRoot_3 mImgRoot_4 是這個 4 個一樣的物件</param>
        /// <param name="sprites">圖片資源</param>
        void SetImageSprite(GameObject imgRoot, Sprite[] sprites)
        {
            //先找出所有Image root的 的子物件
            Image[] mObjectList = imgRoot.GetComponentsInChildren<Image>(true);
            //如果沒有資源要顯示,就隱藏所有Image子物件
            if (sprites == null)
            {
                for (int i = 0; i < mObjectList.Length; i++)
                {
                    mObjectList[i].gameObject.SetActive(false);
                }
                return;
            }
            //圖片數量大於原本全部的Image子物件數量,就會動態產生更多新的Image物件
            if (mObjectList.Length < sprites.Length)
            {
                // mObjectList[0] is the template for the clones, so imgRoot must already hold at
                // least one Image. For example, 2 Images and 5 sprites create 3 clones, and the
                // merged array has length 5.
                Image[] newChilds = CreateNewChild(mObjectList[0].gameObject, sprites.Length - mObjectList.Length);
                Image[] mTmpList = new Image[sprites.Length];
                mObjectList.CopyTo(mTmpList, 0);
                newChilds.CopyTo(mTmpList, mObjectList.Length);
                mObjectList = mTmpList;

            }
            //依序將資源設定給物件
            for (int i = 0; i < mObjectList.Length; i++)
            {
                if (i < sprites.Length)
                {
                    mObjectList[i].sprite = sprites[i];
                    mObjectList[i].gameObject.SetActive(true);
                }
                else
                {
                    // Extra Images beyond the sprite count are hidden, not destroyed, so they can
                    // be reused by a later call.
                    mObjectList[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 產生更多的image物件.
        /// </summary>
        /// <param name="prefab">prefab</param>
        /// <param name="newCount">要新增的數量</param>
        /// <returns></returns>
        private Image[] CreateNewChild(GameObject prefab, int newCount)
        {
            Image[] newImages = new Image[newCount];
            for (int i = 0; i < newCount; i++)
            {
                // Clones are placed under the template's parent, not under imgRoot. Scale and
                // position are reset after instantiation.
                GameObject cloneObj = Instantiate(prefab, prefab.transform.parent);
                cloneObj.transform.localScale = Vector3.one;
                cloneObj.transform.localPosition = Vector3.zero;

                cloneObj.SetActive(true);
                newImages[i] = cloneObj.GetComponent<Image>();
            }
            return newImages;
        }
        /// <summary>
        /// enter button click
        /// </summary>
        void HandlePlayButtonClick()
        {
            print("enter room : " + name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
            if (onRoomEnterClick != null)
            {
                // The callback receives the room id, not the index.
                onRoomEnterClick(_roomId);

            }

        }
    }
}
