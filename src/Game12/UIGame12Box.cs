/*
 * Shows a reusable popup with a title, a content text and a choice of button layouts. OpenBox
 * activates the object, writes both texts, removes the old listeners from the five buttons and
 * attaches new ones. Every handler plays the click sound and hides the box. Only the OK and
 * single-confirm handlers then call the caller's callback. CloseBox hides the box and drops the
 * listeners it clears.
 */
namespace Game12
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    class UIGame12Box : MonoBehaviour
    {
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mContenText;

        [SerializeField]
        private Button mButtonOk;
        [SerializeField]
        private Button mBuutonCancle;

        [SerializeField]
        private Button mBkgClick;

        /// <summary>
        /// 右上叉叉按钮
        /// </summary>
        [SerializeField]
        private Button mButtonClose;

        /// <summary>
        /// 单一确定按钮
        /// </summary>
        [SerializeField]
        private Button m_ButtonSingle;

        /// <summary>
        /// True from OpenBox until a handler or CloseBox deactivates the object.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return this.gameObject.activeSelf;
            }
        }


        #region Unity接口或事件



        private void Start()
        {

        }

        /// <summary>
        /// 调用此脚本不在需要，可以删除数据指针
        /// </summary>
        private void OnDestroy()
        {
            this.mTitleText = null;
            this.mContenText = null;
            this.mButtonOk = null;
            this.mBuutonCancle = null;
            this.mBkgClick = null;
            this.mButtonClose = null;
        }
        #endregion

        public delegate void OnClick();
        
        /// <summary>
        /// 打开提示框
        /// 并输入相关文本
        /// </summary>
        /// <param name="title">标题文本</param>
        /// <param name="content">内容文本</param>
        /// <param name="okEvent">点击确认执行事件</param>
        public void OpenBox(string title,string content, OnClick okEvent,enBoxType enBoxType)
        {
            base.gameObject.SetActive(true);
            this.mTitleText.text = title;
            this.mContenText.text = content;

            // The same buttons are reused on every open, so listeners are cleared first. Without
            // this, a second OpenBox would leave the earlier okEvent attached, and it would run
            // again on the next click.
            this.mButtonOk.onClick.RemoveAllListeners();
            this.mBuutonCancle.onClick.RemoveAllListeners();
            this.mBkgClick.onClick.RemoveAllListeners();
            this.mButtonClose.onClick.RemoveAllListeners();
            this.m_ButtonSingle.onClick.RemoveAllListeners();
            // A tap on the background only plays the sound and hides the box. It never runs
            // okEvent.
            this.mBkgClick.onClick.AddListener(()=> {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
                this.gameObject.SetActive(false);
            });

            // Button_Ok_Close hides the single button and shows the OK and close buttons. The
            // cancel button is wired here but is not shown or hidden by this method.
            if (enBoxType== enBoxType.Button_Ok_Close)
            {
                this.m_ButtonSingle.gameObject.SetActive(false);
                this.mButtonOk.gameObject.SetActive(true);
                this.mButtonClose.gameObject.SetActive(true);

                // The box is hidden before okEvent runs. A callback that calls OpenBox again
                // therefore leaves the new box visible.
                this.mButtonOk.onClick.AddListener(() => {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
                    this.gameObject.SetActive(false);
                    // okEvent may be null, and then the button only closes the box.
                    if (okEvent != null)
                    {
                        okEvent();
                    }
                });

                this.mBuutonCancle.onClick.AddListener(() => {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
                    this.gameObject.SetActive(false);
                }
                );
                this.mButtonClose.onClick.AddListener(() => {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
                    this.gameObject.SetActive(false);
                }
                );
            }
            else
            {
                // Any other value, Button_Ok_Single in practice, shows only the single confirm
                // button. That button is the only one besides the background that gets a handler.
                this.m_ButtonSingle.gameObject.SetActive(true);
                this.mButtonOk.gameObject.SetActive(false);
                this.mButtonClose.gameObject.SetActive(false);
                this.m_ButtonSingle.onClick.AddListener(() => {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
                    this.gameObject.SetActive(false);
                    if (okEvent != null)
                    {
                        okEvent();
                    }
                });
            }
        }

        /// <summary>
        /// Chooses the button layout that OpenBox sets up.
        /// </summary>
        internal enum enBoxType
        {
            Button_Ok_Close,
            Button_Ok_Single,
        }


        /// <summary>
        /// 关闭提示框
        /// </summary>
        public void CloseBox()
        {
            // Hiding first and then clearing these listeners keeps stale callbacks from firing if
            // the box is later shown without going through OpenBox.
            base.gameObject.SetActive(false);
            this.mButtonOk.onClick.RemoveAllListeners();
            this.mBuutonCancle.onClick.RemoveAllListeners();
            this.mBkgClick.onClick.RemoveAllListeners();
            this.mButtonClose.onClick.RemoveAllListeners();
        }
    }
}
