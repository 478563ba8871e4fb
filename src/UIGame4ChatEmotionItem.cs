/*
 * Chat emoji button. SetDisplay picks the sprite matching the item's emoji name and remembers that
 * name, and a click passes this object and the name to the owning UIGame4ChatPage. The click
 * listener is added on enable and removed on disable, so it is not registered twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 表情物件的脚本.
/// </summary>
public class UIGame4ChatEmotionItem : MonoBehaviour {

    [SerializeField]
    private Image mIconImage;
    [SerializeField]
    private Button mItemButton;

    public UIGame4ChatPage mFather;
    /*Receive Data*/
    private string mSpriteName;
    private List<Sprite> mEmotionLists = new List<Sprite>();

    void Start()
    {

    }

    void OnDestroy()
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

    public void SetDisplay(FenbeNex.ChatEmojItem chatEmojItem, Sprite[] spriteLists)
    {
        string targetStr = chatEmojItem.mEmojName;
        Sprite createSprite = null;
        // Linear scan in which the first sprite with an exactly equal name wins.
        for(int i = 0; i < spriteLists.Length; ++i)
        {
            if(spriteLists[i].name == targetStr)
            {
                createSprite = spriteLists[i];
                break;
            }
        }
        mSpriteName = targetStr;
        // With no match the previous sprite stays, yet the new name is still stored, so a click
        // reports the new name.
        if(createSprite != null)
            this.mIconImage.sprite = createSprite;
    }

    private void HandleItemEvent()
    {
        if (mFather != null)
        {
            //點擊物件.
            mFather.HandleEmotionEvent(this.gameObject, mSpriteName);
        }
    }
}
