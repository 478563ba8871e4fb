/*
 * Shows one emoji in the chat emoji list and reports clicks on it to the owning UIGame5ChatPage.
 * SetDisplay picks the sprite whose name matches the item's emoji name, and the button listener,
 * registered only while the object is enabled, passes that name on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
namespace Game5
{
    /// <summary>
    /// 聊天牛万表情Item
    /// </summary>
    public class UIGame5ChatEmotionItem : MonoBehaviour
    {
        [SerializeField]
        private Image mIconImage;
        [SerializeField]
        private Button mItemButton;
        public UIGame5ChatPage mFather;

        private string mSpriteName;
        private List<Sprite> mEmotionLists = new List<Sprite>();
        void Start()
        {

        }

        private void OnDestroy()
        {
            mIconImage = null;
            mItemButton = null;
        }

        private void OnEnable()
        {
            mItemButton.onClick.AddListener(HandleItemEvent);
        }

        private void OnDisable()
        {
            mItemButton.onClick.RemoveListener(HandleItemEvent);
        }

        /// <summary>
        /// 更新 表情 数据
        /// </summary>
        /// <param name="chatEmojItem"></param>
        public void SetDisplay(FenbeNex.ChatEmojItem chatEmojItem, Sprite[] spriteLists)
        {
            string spName = chatEmojItem.mEmojName;
            Sprite sprite = null;
            // Linear search by sprite name; the first match wins.
            for (int i = 0; i < spriteLists.Length; i++)
            {
                if (spriteLists[i].name == spName)
                {
                    sprite = spriteLists[i];
                    break;
                }
            }
            // The name is kept even when no sprite matches; the icon then keeps its previous
            // sprite, and a click still reports this name.
            mSpriteName = spName;
            if (sprite != null)
            {
                mIconImage.sprite = sprite;
            }
        }

        /// <summary>
        /// 每个表情的处理情况
        /// </summary>
        void HandleItemEvent()
        {
            // Clicks are dropped until mFather is assigned.
            if (mFather != null)
            {
                mFather.HandleEmotionEvent(this.gameObject, mSpriteName);
            }
        }
    }
}
