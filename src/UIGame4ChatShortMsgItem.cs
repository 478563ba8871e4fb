/*
 * Chat quick-message button: SetDisplay fills the label with the text LocManager returns for
 * mLocID, and a click sends that displayed text to the owning UIGame4ChatPage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 短訊物件.
/// </summary>
public class UIGame4ChatShortMsgItem : MonoBehaviour {

    [SerializeField]
    private Text mItemText;
    [SerializeField]
    private Button mItemButton;

    private FenbeNex.ChatCommonItem mChatCommonItem;

    public UIGame4ChatPage mFather;

	void Start () {
		
	}
	
    void OnDestroy()
    {
    }

    private void OnEnable()
    {
        mItemButton.onClick.AddListener(HandleItemEvent);
    }

    private void OnDisable()
    {
        mItemButton.onClick.RemoveListener(HandleItemEvent);
    }

    public void SetDisplay(FenbeNex.ChatCommonItem chatCommonItem)
    {
        mChatCommonItem = chatCommonItem;
        string targetStr = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)mChatCommonItem.mLocID);
        mItemText.text = targetStr;
    }

    private void HandleItemEvent()
    {
        // Clicks are ignored until SetDisplay has stored an item and a page has been assigned.
        if(mChatCommonItem != null && mFather != null)
        {
            //點擊物件.

            //傳送
            mFather.HandleShortMsgEvent(this.gameObject, mItemText.text);
        }
    }
}
