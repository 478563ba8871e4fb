/*
 * Shows a chat bubble for a few seconds, as either text or an animated emotion. SetShow fills the
 * content, sets the expiry time and activates the object. Update then hides the object once the
 * real-time clock passes that time. Hiding also stops Update until the next SetShow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5Talk : MonoBehaviour
    {
        /// <summary>
        /// Real-time deadline in seconds, compared against Time.realtimeSinceStartup.
        /// </summary>
        private float showUntilTime;

        [SerializeField]
        private Image mContentBack;
        [SerializeField]
        private Text mContentWord;
        [SerializeField]
        private Image mContentEmotion;

        private void Update()
        {
            if (Time.realtimeSinceStartup > showUntilTime) {
                this.gameObject.SetActive(false);
            }
        }

        public void SetShow(bool isEmotion, string showContent, Sprite[] allSpriteLists)
        {
            // Text stays for 3 seconds and emotions are extended to 4.
            showUntilTime = Time.realtimeSinceStartup + 3;

            if (isEmotion)
            {
                showUntilTime = Time.realtimeSinceStartup + 4;
                mContentBack.gameObject.SetActive(false);
                mContentWord.gameObject.SetActive(false);
                mContentEmotion.gameObject.SetActive(true);
                mContentBack.rectTransform.sizeDelta = new Vector2(100, mContentBack.rectTransform.sizeDelta.y);

                Sprite tempSprite = null;

                UISpriteAnimation uiSpriteAnim = mContentEmotion.GetComponent<UISpriteAnimation>();
                List<Sprite> spriteList = new List<Sprite>();

                // Collects the frames named showContent plus "_01", "_02" and so on up to "_99",
                // stopping at the first missing number. For example, "smile" looks for "smile_01"
                // and then "smile_02".
                for (int i = 1; i < 100; ++i)
                {
                    tempSprite = null;
                    for (int k = 0; k < allSpriteLists.Length; ++k)
                    {//比较名字是否一致
                        if (allSpriteLists[k].name == showContent + "_" + i.ToString().PadLeft(2, '0'))
                        {
                            tempSprite = allSpriteLists[k];
                            break;
                        }
                    }

                    if (tempSprite != null)
                    {
                        spriteList.Add(tempSprite);
                    }
                    else
                    {
                        // A gap ends the sequence, so later-numbered sprites after a missing one
                        // are never used.
                        break;
                    }
                }

				// With no frames found, the image keeps its previous sprite and the animation gets
				// an empty list.
				if (spriteList.Count > 0) {
					mContentEmotion.sprite = spriteList [0];
				}
                uiSpriteAnim.SpriteFrames = spriteList;
                uiSpriteAnim.Loop = true;
                uiSpriteAnim.FPS = 6f;
                uiSpriteAnim.PlayFromStart(false);
            }
            else
            {
                mContentBack.gameObject.SetActive(true);
                mContentWord.gameObject.SetActive(true);
                mContentEmotion.gameObject.SetActive(false);
                mContentWord.text = showContent;

                // Short text uses a fixed width of 100. Past the threshold, for a preferred width
                // of 200, the bubble back becomes 30 + 150 = 180 wide and the text area 201.
                float addXSize = mContentWord.preferredWidth * 0.75f;
                if (addXSize > 70)
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth + 1, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30 + addXSize, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
                else
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
            }

            this.gameObject.SetActive(true);
        }
    }
}
