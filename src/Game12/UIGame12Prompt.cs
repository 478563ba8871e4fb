/*
 * Shows a timed prompt holding either a text message or a sprite. Each Show call sets a deadline
 * from Time.realtimeSinceStartup, so the timer ignores the time scale. Update then resizes the
 * text background every half second until the deadline passes, and after that the object
 * deactivates itself. Hide ends the prompt early.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
namespace Game12
{
    public class UIGame12Prompt : MonoBehaviour
    {

        [SerializeField]
        private Text mInfoText;
        [SerializeField]
        private Image mInfoImg;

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
            if (IsShow==true) {
                if (ShowTime> Time.realtimeSinceStartup)
                {
                    if (UpdateTime<= Time.realtimeSinceStartup)
                    {
                        UpdateTextTransform();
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
        /// <summary>
        /// Applies to text prompts only. The width is the text's preferred width plus 100, and the
        /// height is 40 per line, capped at the prompt's width minus 10. With MaxWidth 490 and a
        /// preferred width of 900, resW is 1000 and multiple is 2. The remainder of 20 is not zero,
        /// so the box becomes 490 by 160. An exact multiple such as 980 gives 490 by 120.
        /// </summary>
        void UpdateTextTransform() {

            if (IsSprite==false)
            {
                float resW = mInfoText.preferredWidth+100f;
                float resH = 40f;
                float MaxWidth = GetComponent<RectTransform>().sizeDelta.x - 10f;
                if (MaxWidth < resW)
                {
                    int multiple = (int)(resW / MaxWidth);
                    if (resW % MaxWidth == 0)
                    {
                        resW = MaxWidth;
                        resH *= multiple + 1;
                    }
                    else {
                        resW = MaxWidth;
                        resH *= multiple + 2;
                    }
                }
                // GetComponentsInParent puts the text's own RectTransform at index 0, so index 1
                // is its parent, the background being sized.
                mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta=new Vector2(resW,resH);
            }
        }

        public void Show(string info,float time =2f)
        {
            gameObject.SetActive(true);
             
            Debug.Log(mInfoText.transform.parent.gameObject);
            RectTransform[] rtfs= mInfoText.GetComponentsInParent<RectTransform>();
            Debug.Log("rtfs : " + rtfs.Length);
            for (int i=0;i<rtfs.Length;i++)
            {
                Debug.Log(rtfs[i]+" '''''  ");
            }
            // Zeroes the background so it does not show at its old size. Setting UpdateTime to 0
            // makes the next Update recompute it at once.
            mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0, 0);
            mInfoText.text = info;
            mInfoImg.gameObject.SetActive(false);
            UpdateTime = 0;
            ShowTime = Time.realtimeSinceStartup + time;
            IsShow = true;
            IsSprite = false;
        }

        public void Show(Sprite spt, float time = 2f)
        {
            gameObject.SetActive(true);
            mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0, 0);
            mInfoText.text = string.Empty;
            mInfoImg.sprite = spt;
            mInfoImg.SetNativeSize();
            mInfoImg.gameObject.SetActive(true);
            UpdateTime = 0;
            ShowTime = Time.realtimeSinceStartup + time;
            IsShow = true;
            IsSprite = true;
            RectTransform rtImg = transform.GetChild(0).GetComponent<RectTransform>();
            rtImg.sizeDelta= new Vector2(mInfoImg.rectTransform.sizeDelta.x,mInfoImg.rectTransform.sizeDelta.y);
            float stc = 1f;
            // Shrinks until the image holder fits its parent's width. The factor drops by 0.1 on
            // each pass and compounds, so a 1000-wide image in a 600-wide parent goes to 900, then
            // 720, then 504.
            while (rtImg.sizeDelta.x > rtImg.parent.GetComponent<RectTransform>().sizeDelta.x) {
                stc -= 0.1f;
                rtImg.sizeDelta = new Vector2(rtImg.sizeDelta.x * stc, rtImg.sizeDelta.y * stc);
                mInfoImg.rectTransform.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x*stc, mInfoImg.rectTransform.sizeDelta.y*stc);
            }

        }
        public void Hide()
        {
            IsShow = false;
            gameObject.SetActive(false);
        }
    }
}
