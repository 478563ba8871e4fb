/*
 * Shows a timed prompt, either text on a background sized to it or a sprite shrunk to fit this
 * object's width. Both Show overloads activate the object and store an end time on the real-time
 * clock, which Update checks each frame to hide it again; Hide ends it at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameBD
{
    public class UIGameBDPrompt : MonoBehaviour
    {
        [SerializeField]
        private Text mInfoText;
        [SerializeField]
        private Image mInfoImg;

        /// <summary>
        /// End time on the realtimeSinceStartup clock, which time scale does not affect; Show at
        /// 10.0 with time 2 stores 12.0.
        /// </summary>
        private float ShowTime;
        private float UpdateTime;

        private bool IsShow;
        private bool IsSprite;

        private void OnDestroy()
        {
            mInfoText = null;
            mInfoImg = null;
        }
        void Update()
        {
            if (IsShow)
            {
                //现在的时间小于显示要隐藏的时间 当到达指定时间的时候 就直接隐藏掉
                if (ShowTime > Time.realtimeSinceStartup)
                {
                    if (UpdateTime <= Time.realtimeSinceStartup)
                    {
                        UpdateTime = Time.realtimeSinceStartup + 0.5f;
                    }
                }
                else
                {
                    gameObject.SetActive(false);
                    IsShow = false;
                }
            }
        }

        void UpdateTextTransform()
        {
            // Background width tracks the rendered text plus 100 units, and the height stays at
            // 40, so text 300 wide gives a 400 by 40 background.
            float Xoffset = mInfoText.preferredWidth + 100;
            float Yoffset = 40;

            mInfoImg.GetComponent<RectTransform>().sizeDelta = new Vector2(Xoffset, Yoffset);

        }


        public void Show(string info, float time = 2f)
        {
            gameObject.SetActive(true);

            mInfoText.text = info;

            UpdateTime = 0;
            ShowTime = Time.realtimeSinceStartup + time;
            IsShow = true;
            IsSprite = false;
            UpdateTextTransform();
        }


        public void Show(Sprite spt, float time = 2f)
        {
            // GetComponentsInParent lists the text's own RectTransform first, so index 1 is its
            // parent, which is collapsed to zero size in sprite mode.
            mInfoText.GetComponentsInParent<RectTransform>(true)[1].sizeDelta = new Vector2(0, 0);

            gameObject.SetActive(true);

            mInfoText.text = string.Empty;
            mInfoImg.sprite = spt;
            mInfoImg.SetNativeSize();

            mInfoImg.gameObject.SetActive(true);
            UpdateTime = 0;
            ShowTime = Time.realtimeSinceStartup + time;
            IsShow = true;
            IsSprite = true;


            //以下部分代码是调整图片的缩放

            RectTransform parent = transform.GetChild(0).GetComponent<RectTransform>();

            //子元素缩放比例
            parent.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);

            float rate = 1f;

            // Shrinks with a compounding factor: rate falls by 0.1 on each pass and multiplies the
            // current sizes, so a 1000-wide image in a 600-wide prompt goes to 900, then 720, then
            // 504 and stops.
            while (parent.sizeDelta.x > transform.GetComponent<RectTransform>().sizeDelta.x)
            {
                rate -= 0.1f;

                parent.sizeDelta = new Vector2(parent.sizeDelta.x * rate, parent.sizeDelta.y * rate);

                mInfoImg.rectTransform.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x * rate, mInfoImg.rectTransform.sizeDelta.y * rate);

            }
        }

        public void Hide()
        {
            IsShow = false;
            gameObject.SetActive(false);
        }
    }
} //namespace GameBD
