/*
 * Shows a short-lived prompt of either text or a sprite and hides it after a given number of
 * seconds. Either Show overload activates the object, stores an absolute hide time from
 * Time.realtimeSinceStartup and sets IsShow. Update then watches that time, resizing the text
 * background every half second until the time passes, and then deactivates the object. The sprite
 * overload sizes its frame once, when it is shown, and Update leaves it alone. Hide ends the
 * prompt early.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game13
{
    public class UIGame13Prompt : MonoBehaviour
    {
        [SerializeField]
        private Text mInfoText = null;
        [SerializeField]
        private Image mInfoImg = null;

        private float ShowTime = 0;
        private float UpdateTime = 0;
        private bool IsShow = false;
        private bool IsSprite = false;

        void OnDestroy()
        {
            mInfoText = null;
            mInfoImg = null;
        }

        void Update()
        {
            if (IsShow)
            {
                // Real time keeps counting while Time.timeScale is 0, so a prompt still expires
                // when the game is paused.
                if (ShowTime > Time.realtimeSinceStartup)
                {
                    if (UpdateTime <= Time.realtimeSinceStartup)
                    {
                        UpdateTextTransform();
                        // Show sets UpdateTime to 0, so the first Update resizes at once; after
                        // that, resizing happens at most twice a second.
                        UpdateTime = Time.realtimeSinceStartup + 0.5f;

                    }
                }
                else
                {
                    this.gameObject.SetActive(false);
                    IsShow = false;
                }
            }
        }

        private void UpdateTextTransform()
        {
            if (IsSprite == false)
            {

                // The width is the text's preferred width plus 100, and each line is 40 high; when
                // that is wider than the object less 10, the width is capped and the height grows.
                // With a 500-wide object (cap 490) and a preferred width of 1000, viewWidth is
                // 1100 and iSlot is 2, with a nonzero remainder, so the box becomes 490 by 160; a
                // viewWidth of exactly 980 would give 490 by 120.
                float viewWidth = mInfoText.preferredWidth + 100;
                float viewHeight = 40f;
                float maxWidth = this.GetComponent<RectTransform>().sizeDelta.x - 10;
                if (maxWidth < viewWidth)
                {
                    int iSlot = (int)(viewWidth / maxWidth);
                    if (viewWidth % maxWidth == 0)
                    {
                        viewWidth = maxWidth;
                        viewHeight *= (iSlot + 1);
                    }
                    else
                    {
                        viewWidth = maxWidth;
                        viewHeight *= (iSlot + 2);
                    }
                }

                // GetComponentsInParent lists the Text's own RectTransform first, so index 1 is
                // its nearest parent, the background that gets resized.
                mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(viewWidth, viewHeight);
            }
        }

        public void Show(string info, float time = 2)
        {
            this.gameObject.SetActive(true);
            Debug.Log(mInfoText.transform.parent.gameObject);
            RectTransform[] rtfs = mInfoText.GetComponentsInParent<RectTransform>();
            Debug.Log("rtfs : " + rtfs.Length);
            for (int i = 0; i < rtfs.Length; i++)
            {
                Debug.Log(rtfs[i] + " '''''  ");
            }
            // The background starts at zero size and takes its real size on the first Update.
            mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0f, 0);
            mInfoText.text = info;
            mInfoImg.gameObject.SetActive(false);
            UpdateTime = 0;
            ShowTime = Time.realtimeSinceStartup + time;
            IsShow = true;
            IsSprite = false;
        }
        public void Show(Sprite spt, float time = 2)
        {
            this.gameObject.SetActive(true);
            mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0f, 0);
            mInfoText.text = string.Empty;
            mInfoImg.sprite = spt;
            mInfoImg.SetNativeSize();
            mInfoImg.gameObject.SetActive(true);
            UpdateTime = 0;
            ShowTime = Time.realtimeSinceStartup + time;
            IsShow = true;
            IsSprite = true;


            RectTransform tGifRect = transform.GetChild(0).GetComponent<RectTransform>();
            tGifRect.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);
            float tScale = 1;
            // Each pass lowers tScale by 0.1 and multiplies the current size by it, so the shrink
            // compounds: a 1000-wide image in a 500-wide object goes to 900, 720 and 504, then
            // stops at 302.4.
            while (tGifRect.sizeDelta.x > transform.GetComponent<RectTransform>().sizeDelta.x)
            {
                tScale -= 0.1f;
                tGifRect.sizeDelta = new Vector2(tGifRect.sizeDelta.x * tScale, tGifRect.sizeDelta.y * tScale);
                mInfoImg.rectTransform.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x * tScale, mInfoImg.rectTransform.sizeDelta.y * tScale);
            }
        }

        public void Hide()
        {
            // Clearing IsShow stops Update from resizing or hiding again.
            IsShow = false;
            this.gameObject.SetActive(false);
        }


    }
}
