/*
 * Shows a short tip message on a background image sized to the text, animates it open, and pops
 * itself from the UI once mCloseCD seconds have passed since Start. OpenTipsPage fills in the
 * content, and Update polls the elapsed time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Game6
{

    public class UIGame6TipsPage : UIGame6DialogBase
    {
        [SerializeField]
        Text mContentText;

        [SerializeField]
        Image mContentImage;        
        private float mStartPlayTime;
        private float mCloseCD = 2;
        //因为没有富文本，只有图片，所以需要给一个初始文本时的最小宽度
        private int mInitialLength = 140;

        void Start()
        {
            base.Start();

            mStartPlayTime = Time.time;
        }

        void OnDestroy()
        {
            base.OnDestroy();
            mContentText = null;
            mContentImage = null;            
        }


        void Update()
        {
            // Start stamps mStartPlayTime, so with mCloseCD = 2 the tip is popped on the first
            // frame more than two seconds later.
            if ((Time.time - mStartPlayTime) > mCloseCD)
            {
                UGUITools.Pop(UIGame6Config.S_GAME6_TIPSPAGE);                
            }
        }


        public void OpenTipsPage(string strContent)
        {
            mContentText.text = strContent;
            // Width example: text with a preferred width of 200 gives a background 340 wide, with
            // its height unchanged.
            mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);
            mContentImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutQuad);
        }
    }
}
