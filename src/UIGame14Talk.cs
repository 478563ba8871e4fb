/*
 * Shows a chat bubble that displays either text or a looping emotion animation, then hides itself
 * on a timer. SetShow sets the content, sizes the bubble and activates the object. Update
 * deactivates it once the deadline passes: 3 seconds for text, 4 for an emotion.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame14Talk : MonoBehaviour
{
    [SerializeField]
    private Image mContentBack;
    [SerializeField]
    private Text mContentWord;
    [SerializeField]
    private Image mContentEmotion;

    private float showUntilTime;

    void Update()
    {
        if (Time.realtimeSinceStartup > showUntilTime)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// allSpriteLists supplies the candidate emotion frames, matched by name against showContent.
    /// </summary>
    public void SetShow(bool isEmotion, string showContent, Sprite[] allSpriteLists)
    {
        showUntilTime = Time.realtimeSinceStartup + 3;
        if (isEmotion)
        {
            showUntilTime = Time.realtimeSinceStartup + 4;

            mContentBack.gameObject.SetActive(false);
            mContentWord.gameObject.SetActive(false);
            mContentEmotion.gameObject.SetActive(true);

            mContentBack.rectTransform.sizeDelta = new Vector2(100.0f, mContentBack.rectTransform.sizeDelta.y);

            Sprite oTempSprite = null;
            UISpriteAnimation oSpriteAnimation = mContentEmotion.GetComponent<UISpriteAnimation>();
            List<Sprite> allAnimSprites = new List<Sprite>();
            // Collects frames named showContent_01, showContent_02 and so on, up to _99, stopping
            // at the first missing number. For "smile" it looks for "smile_01", then "smile_02",
            // and so on.
            for (int i = 1; i < 100; i++)
            {
                oTempSprite = null;
                for (int j = 0; j < allSpriteLists.Length; j++)
                {
                    if (allSpriteLists[j].name == showContent + "_" + i.ToString().PadLeft(2, '0'))
                    {
                        oTempSprite = allSpriteLists[j];
                        break;
                    }
                }
                if (oTempSprite != null)
                {
                    allAnimSprites.Add(oTempSprite);
                }
                else
                {
                    break;
                }
            }
            // When no frame matches, the current sprite is left as it is and the animation
            // receives an empty frame list.
            if (allAnimSprites.Count > 0)
            {
                mContentEmotion.sprite = allAnimSprites[0];
            }
            oSpriteAnimation.SpriteFrames = allAnimSprites;
            oSpriteAnimation.Loop = true;
            oSpriteAnimation.FPS = 6;
            oSpriteAnimation.PlayFromStart(false);
        }
        else
        {
            mContentBack.gameObject.SetActive(true);
            mContentWord.gameObject.SetActive(true);
            mContentEmotion.gameObject.SetActive(false);

            mContentWord.text = showContent;
            // The 0.75 factor scales the text's preferred width to the bubble. Example:
            // preferredWidth 200 gives ft 150, a text rect 201 wide and a bubble 180 wide. At
            // preferredWidth 93.3 or less, both widths stay at the 100 minimum.
            float ft = mContentWord.preferredWidth * 0.75f;
            if (ft > 70f)
            {
                mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth + 1.0f,
                    mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(
                    30.0f + ft,
                    mContentBack.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100.0f,
                    mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100.0f,
                    mContentBack.GetComponent<RectTransform>().sizeDelta.y);
            }
        }
        // Activating at the end restarts Update, which hides the bubble again after the new
        // deadline.
        gameObject.SetActive(true);
    }
}
