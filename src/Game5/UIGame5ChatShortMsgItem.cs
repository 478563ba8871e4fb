/*
 * Shows one preset short chat message, localized through LocManager from the item's mLocID, and on
 * a button click hands the shown text to the owning UIGame5ChatPage.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using FenbeNex;
namespace Game5
{
    public class UIGame5ChatShortMsgItem : MonoBehaviour
    {
        [SerializeField]
        private Text mItemText;
        [SerializeField]
        private Button mItemButton;
        ChatCommonItem mChatCommonItem;

        public UIGame5ChatPage mFather;
        void Start()
        {

        }
        private void OnDestroy()
        {

        }
        private void OnEnable()
        {
            // Added on every enable and removed again on disable.
            mItemButton.onClick.AddListener(HandleItemEvent);
        }

        private void OnDisable()
        {
            mItemButton.onClick.RemoveListener(HandleItemEvent);
        }
        public void SetDisplay(FenbeNex.ChatCommonItem chatCommonItem)
        {
            // Stored so a click can tell whether SetDisplay has run.
            this.mChatCommonItem = chatCommonItem;
            //设置 语言
            string locText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)this.mChatCommonItem.mLocID);
            mItemText.text = locText;
        }

        void HandleItemEvent()
        {
            // Before SetDisplay, or with no mFather, a click does nothing; the text sent is the
            // localized label, not the ID.
            if (mChatCommonItem != null && mFather != null)
            {
                mFather.HandleShortMsgEvent(this.gameObject, mItemText.text);
            }
        }


    }
}
