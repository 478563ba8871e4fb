/*
 * A modal message box. OpenBox shows it with a title and body and wires four buttons: OK hides the
 * box and then runs the caller's callback, while cancel, background and close only hide it. Every
 * button plays the same click sound. Each open replaces the previous handlers, and CloseBox hides
 * the box and removes all of them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7Box : MonoBehaviour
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
        [SerializeField]
        private Button mButtonClose;

        /// <summary>
        /// Reads the GameObject's own active flag, so it turns false as soon as any button hides
        /// the box.
        /// </summary>
        public bool IsOpen { get { return gameObject.activeSelf; } }

        void Start()
        {

        }

        /// <summary>
        /// Drops the serialized references when the object is destroyed.
        /// </summary>
        void OnDestroy()
        {
            mTitleText = null;
            mContenText = null;
            mButtonOk = null;
            mBuutonCancle = null;
            mBkgClick = null;
            mButtonClose = null;
        }

        public delegate void OnClick();

        /// <summary>
        /// All six serialized references must be assigned, because each one is used without a null
        /// check.
        /// </summary>
        public void OpenBox(string title, string content, OnClick okEvent)
        {
            this.gameObject.SetActive(true);

            mTitleText.text = title;
            mContenText.text = content;

            // Clearing first stops handlers from earlier opens piling up. Otherwise a single click
            // would replay the sound and fire older okEvent callbacks again.
            this.mButtonOk.onClick.RemoveAllListeners();
            this.mBuutonCancle.onClick.RemoveAllListeners();
            this.mBkgClick.onClick.RemoveAllListeners();
            this.mButtonClose.onClick.RemoveAllListeners();

            this.mButtonOk.onClick.AddListener(
                () =>
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));

                    // The box is hidden before okEvent runs, so a callback that calls OpenBox
                    // again leaves the new box visible. A null okEvent just closes the box.
                    this.gameObject.SetActive(false);
                    if (okEvent != null)
                    {
                        okEvent();
                    }
                }
            );

            this.mBuutonCancle.onClick.AddListener(
                () =>
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));

                    this.gameObject.SetActive(false);
                }
            );
            this.mBkgClick.onClick.AddListener(
                () =>
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));

                    this.gameObject.SetActive(false);
                }
            );
            this.mButtonClose.onClick.AddListener(
                () =>
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));

                    this.gameObject.SetActive(false);
                }
            );
        }

        /// <summary>
        /// Once the listeners are removed, the buttons do nothing until the next OpenBox.
        /// </summary>
        public void CloseBox()
        {
            this.gameObject.SetActive(false);

            this.mButtonOk.onClick.RemoveAllListeners();
            this.mBuutonCancle.onClick.RemoveAllListeners();
            this.mBkgClick.onClick.RemoveAllListeners();
            this.mButtonClose.onClick.RemoveAllListeners();
        }
    }
}
