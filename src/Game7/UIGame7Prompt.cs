/*
 * A timed prompt that shows either a text message or a sprite for a given number of seconds,
 * measured in real time since startup. Show sets the content and the deadline. Update polls the
 * deadline each frame and hides the prompt once it passes; for text it also resizes the background
 * behind the text at most every half second. Hide ends the prompt early.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7Prompt : MonoBehaviour
    {
        [SerializeField]
        private Text mInfoText;
        [SerializeField]
        private Image mInfoImg;
        /// <summary>
        /// Real-time deadline set by Show; once the clock reaches it, Update hides the prompt.
        /// </summary>
        private float ShowTime;
        /// <summary>
        /// Next real time at which the text background may be resized. Show sets it to 0 so the
        /// first frame after showing resizes at once.
        /// </summary>
        private float UpdateTime;
        private bool IsShow;
        private bool IsSprite;

        void OnDestroy()
        {
            mInfoText = null;
            mInfoImg = null;
        }

        // Update is called once per frame
        void Update()
        {
            if (IsShow)
            {
                // Time.realtimeSinceStartup ignores the time scale, so the prompt still expires
                // while the game is paused or slowed.
                if (this.ShowTime > Time.realtimeSinceStartup)
                {
                    if (this.UpdateTime <= Time.realtimeSinceStartup)
                    {
                        UpdateTextTransform();
                        this.UpdateTime = Time.realtimeSinceStartup + 0.5f;
                    }
                }
                else
                {
                    this.gameObject.SetActive(false);
                    IsShow = false;
                }
            }
        }

        /// <summary>
        /// Sizes the text's parent as a wrapped box. Width is the preferred width plus 100; when
        /// that exceeds the prompt width minus 10, the width is capped and height grows in 40-unit
        /// lines. With room for 400 and a target of 800, the count is 2 and the exact fit gives a
        /// height of 120; a target of 850 leaves a remainder and gives 160. Sprite prompts are
        /// sized in Show instead.
        /// </summary>
        void UpdateTextTransform()
        {
            if (!IsSprite)
            {
                float targetWidth = mInfoText.preferredWidth + 100f;
                float targetHeight = 40f;
                float ContentWidth = this.GetComponent<RectTransform>().sizeDelta.x - 10f;
                if (ContentWidth < targetWidth)
                {
                    int count = (int)(targetWidth / ContentWidth);
                    if ((targetWidth % ContentWidth) == 0)
                    {
                        targetWidth = ContentWidth;
                        targetHeight *= (count + 1f);
                    }
                    else
                    {
                        targetWidth = ContentWidth;
                        targetHeight *= (count + 2f);
                    }
                }
                // Index 1 is the first RectTransform above the text's own, which is the box being
                // resized.
                mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(targetWidth, targetHeight);
            }
            else
            {
            }

        }


        public void Show(string info, float time = 2f)
        {

            // Collapses the background to zero before activation so it doesn't show an old size
            // until Update resizes it. Passing true lets the lookup work while the object is still
            // inactive.
            mInfoText.GetComponentsInParent<RectTransform>(true)[1].sizeDelta = new Vector2(0, 0);
            this.gameObject.SetActive(true);
            this.mInfoText.text = info;
            mInfoImg.gameObject.SetActive(false);
            this.UpdateTime = 0f;
            this.ShowTime = Time.realtimeSinceStartup + time;
            IsShow = true;
            IsSprite = false;
        }

        /// <summary>
        /// Shows the sprite at native size and sizes the first child to match. If that is wider
        /// than the prompt, both are shrunk by 0.9, then 0.8, then 0.7 of their current size; the
        /// factors compound, so three rounds leave about 0.504 of the original.
        /// </summary>
        public void Show(Sprite spt, float time = 2f)
        {
            mInfoText.GetComponentsInParent<RectTransform>(true)[1].sizeDelta = new Vector2(0, 0);
            this.gameObject.SetActive(true);
            this.mInfoText.text = string.Empty;
            this.mInfoImg.sprite = spt;
            mInfoImg.SetNativeSize();
            this.mInfoImg.gameObject.SetActive(true);
            this.UpdateTime = 0f;
            this.ShowTime = Time.realtimeSinceStartup + time;
            IsShow = true;
            IsSprite = true;

            RectTransform rect = this.transform.GetChild(0).GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);
            float temp = 1f;
            while (rect.sizeDelta.x > this.transform.GetComponent<RectTransform>().sizeDelta.x)
            {
                temp -= 0.1f;
                rect.sizeDelta = new Vector2(rect.sizeDelta.x * temp, rect.sizeDelta.y * temp);
                mInfoImg.rectTransform.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x * temp, mInfoImg.rectTransform.sizeDelta.y * temp);
            }
        }


        /// <summary>
        /// Clearing IsShow stops Update from resizing or timing out a hidden prompt.
        /// </summary>
        public void Hide()
        {
            IsShow = false;
            this.gameObject.SetActive(false);
        }
    }
}
