/*
 * One emoji button in a chat page. SetDisplay picks the sprite whose name matches the item's emoji
 * name and stores that name. A click passes this object and the name to the owning page's
 * HandleEmotionEvent.
 */
using System.Collections.Generic;
using DG.Tweening;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UIGame14ChatEmotionItem : MonoBehaviour {

    [SerializeField]
    private Image       mIconImage;
    [SerializeField]
    private Button      mItemButton;

    public UIGame14ChatPage mFather;

    private string mSpriteName;

    private List<Sprite> mEmotionLists = new List<Sprite>();


    void Start() {

    }

    void OnDestroy() {
        this.mIconImage = null;
        this.mItemButton = null;
    }

    void OnEnable() {
        mItemButton.onClick.AddListener(HandleItemEvent);
    }

    void OnDisable()
    {
        mItemButton.onClick.RemoveListener(HandleItemEvent);
    }

    public void SetDisplay(ChatEmojItem chatEmojItem, Sprite[] spriteLists)
    {
        string spriteName = chatEmojItem.mEmojName;
        Sprite spriteObject = null;
        // A linear search that takes the first match; if no sprite matches, the icon keeps its
        // current sprite, but the name is still stored and reported on click.
        for (int i = 0; i < spriteLists.Length; i++)
        {
            if (spriteLists[i].name == spriteName)
            {
                spriteObject = spriteLists[i];
                break;
            }
        }

        mSpriteName = spriteName;
        if (spriteObject != null)
        {
            mIconImage.sprite = spriteObject;
        }
    }

    void HandleItemEvent() {
        // With no owner set, clicks are ignored.
        if (mFather != null) {
            mFather.HandleEmotionEvent(gameObject, mSpriteName);
        }
    }
}
