/*
 * Runs a dialog with a row of select buttons that act as a single choice, then sends the chosen
 * button's number. OpenEidtFULPage must run first so that mSelectBtn holds the current choice. A
 * select click swaps the highlight sprite from the old button to the new one. Confirm closes the
 * page and passes the integer parsed from the chosen button's GameObject name to
 * UIGame6Root.SendFulText, then clears the choice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6EditFULPage : UIGame6DialogBase
    {
        [SerializeField]
        private GameObject mUIRootObj;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mBkgButton;
        [SerializeField]
        private Button[] mSelectButton;
        [SerializeField]
        private Button mConfirmButton;
        [SerializeField]
        private Sprite mSelectSp;
        [SerializeField]
        private Sprite mUnSelectSp;

        /// <summary>
        /// Button currently showing mSelectSp. It is set by OpenEidtFULPage and by each select
        /// click, and is cleared after confirm.
        /// </summary>
        private Button mSelectBtn;

        private void Start()
        {
            base.Start();
            AddButtonListener();
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            RemoveButtonListener();
        }

        void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);

            mBkgButton.onClick.AddListener(HandleCloseEvent);

            for(int i = 0; i < mSelectButton.Length; i++)
            {
                // Each lambda captures its own copy of the index, so it reports its own button and
                // not the final value of the loop counter.
                int index = i;
                mSelectButton[i].onClick.AddListener(() => HandleSelectEvent(mSelectButton[index]));
            }

            mConfirmButton.onClick.AddListener(HandleConfirmEvent);
        }

        void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);

            mCloseButton = null;

            mBkgButton.onClick.RemoveListener(HandleCloseEvent);

            mBkgButton = null;

            for(int i = 0; i < mSelectButton.Length; i++)
            {
                int index = i;
                mSelectButton[i].onClick.RemoveListener(() => HandleSelectEvent(mSelectButton[index]));

                mSelectButton[i] = null;
            }

            mSelectButton = null;

            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);

            mConfirmButton = null;
        }

        /// <summary>
        /// Flips the sprite rather than setting it, so calling it twice restores the original look.
        /// A null button is ignored, which covers the first click when nothing is selected.
        /// </summary>
        void ChangeButtonSelect(Button btn)
        {
            if (btn != null)
            {
                Image img = btn.gameObject.GetComponent<Image>();
                img.sprite = (img.sprite == mSelectSp) ? mUnSelectSp : mSelectSp;
            }
        }

        /// <summary>
        /// curFul is 1-based: curFul 1 selects mSelectButton[0]. Values below 1 or above the array
        /// length throw.
        /// </summary>
        public void OpenEidtFULPage(int curFul)
        {
            mSelectBtn = mSelectButton[curFul - 1];
            ChangeButtonSelect(mSelectButton[curFul - 1]);
        }

        void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLOSE));
            UGUITools.Pop(UIGame6Config.S_GAME6_EDITFULPAGE);
        }

        void HandleSelectEvent(Button btn)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));

            // Un-highlights the old button, then highlights the new one. Clicking the already
            // selected button flips it twice, so it stays selected.
            ChangeButtonSelect(mSelectBtn);
            ChangeButtonSelect(btn);

            mSelectBtn = btn;
        }

        void HandleConfirmEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));

            // The close sound and the pop happen before the selection is sent.
            HandleCloseEvent();

            // The chosen button's GameObject name must be a plain integer, or int.Parse throws.
            UIGame6Root.GetInstance().SendFulText(int.Parse(mSelectBtn.name));

            mSelectBtn = null;
        }
    }
}
