/*
 * A quick-message button for the chat page: it shows a localized phrase and, when clicked, hands
 * that phrase to its owning UIGame14ChatPage.
 */
using UnityEngine;
using UnityEngine.UI;
using FenbeNex;

public class UIGame14ChatShortMsgItem : MonoBehaviour
{
    [SerializeField]
    private Text mItemText;

    [SerializeField]
    private Button mItemButton;

    private ChatCommonItem mChatCommonItem;

    public UIGame14ChatPage mFather;

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Adds the click listener on every enable; it is removed again on disable.
    /// </summary>
    void OnEnable()
    {
        mItemButton.onClick.AddListener(HandleItemEvent);
    }

    void OnDisable()
    {
        mItemButton.onClick.RemoveListener(HandleItemEvent);
    }

    /// <summary>
    /// Looks up the text by casting mLocID to enLanguage, so the id must be a valid member of that
    /// enum.
    /// </summary>
    public void SetDisplay(ChatCommonItem chatCommonItem)
    {
        mChatCommonItem = chatCommonItem;
        string temp = LocManager.GetInstance().GetText((enLanguage)(mChatCommonItem.mLocID));
        mItemText.text = temp;
    }

    /// <summary>
    /// Does nothing until both SetDisplay and mFather have been set. It sends the displayed
    /// localized text, not the id.
    /// </summary>
    private void HandleItemEvent()
    {
        if (mChatCommonItem != null && null != mFather)
        {
            mFather.HandleShortMsgEvent(gameObject, mItemText.text);
        }
    }
}
