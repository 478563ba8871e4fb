/*
 * Shows a chat bubble above a player, either text for 3 seconds or an animated emotion for 4
 * seconds, after which Update hides the object. SetShow fills in and sizes the bubble before
 * activating it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4Talk : MonoBehaviour
{
    [SerializeField]
    private Image mContentBack;
    [SerializeField]
    private Text mContentWord;
    [SerializeField]
    private Image mContentEmotion;

    /// <summary>
    /// This starts at 0, so an active bubble hides on its first frame unless SetShow has run.
    /// </summary>
    private float showUntilTime;

    void Update()
    {
        if(Time.realtimeSinceStartup>showUntilTime)
        {
            gameObject.SetActive(false);
        }
    }


    public void SetShow(bool isEmotion, string showContent, Sprite[] allSpriteLists)
    {
        showUntilTime = Time.realtimeSinceStartup + 3;
        if (isEmotion)
        {
            showUntilTime = Time.realtimeSinceStartup + 4;

            mContentBack.gameObject.SetActive(false);
            mContentWord.gameObject.SetActive(false);
            mContentEmotion.gameObject.SetActive(true);
            mContentBack.rectTransform.sizeDelta = new Vector2(100, mContentBack.rectTransform.sizeDelta.y);

            Sprite getSprite = null;
            UISpriteAnimation aniScript = mContentEmotion.GetComponent<UISpriteAnimation>();
            List<Sprite> frames = new List<Sprite>();
            // Frames are named showContent_01, showContent_02 and so on, and the search stops at
            // the first missing number. With _01 to _03 and _05 present, only three frames are
            // used, and at most 99 frames are ever found.
            for (int i = 1; i < 100; i++)
            {
                getSprite = null;
                for (int j = 0; j < allSpriteLists.Length; j++)
                {
                    if (allSpriteLists[j].name == (showContent + '_' + i.ToString().PadLeft(2, '0')))
                    {
                        getSprite = allSpriteLists[j];
                        break;
                    }
                }

                if (getSprite != null)
                {                    
                    frames.Add(getSprite);
                }
                else
                {
                    break;
                }
            }
            // With no frames found, the previous sprite stays and the animation receives an empty
            // list.
            if (frames.Count > 0)
            {
                mContentEmotion.sprite = frames[0];
            }
            aniScript.SpriteFrames = frames;
            aniScript.Loop = true;
            aniScript.FPS = 6.0f;
            aniScript.PlayFromStart();
        }
        else
        {
            {
                mContentBack.gameObject.SetActive(true);
                mContentWord.gameObject.SetActive(true);
                mContentEmotion.gameObject.SetActive(false);
                mContentWord.text = showContent;
                // A preferredWidth of 200 gives 150, which is above 70, so the text box becomes
                // 201 wide and the background 180. Shorter text gets a width of 100 for both.
                float textLenth = mContentWord.preferredWidth * 0.75f;
                if (textLenth > 70)
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth + 1, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30 + textLenth, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
                else
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
            }
        }

        // The object is activated last, after the content and sizes are set, so Update's hide
        // check starts against the new showUntilTime.
        gameObject.SetActive(true);
    }
}
