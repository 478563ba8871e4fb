/*
 * Toggles UI pieces at Start from a switch stored in PlayerPrefs. UISpecailChangeChipsDomino
 * stores the check result in _isChange. Change then turns on every object in m_ShowLst and turns
 * off every object in m_HideLst when the flag is true, and does the reverse when it is false.
 * After that, if a domino room page is assigned, it opens that page's room "5".
 * UISpecialChangeBGScp, built on UISpecialChangeScp, uses its inherited _isChange to choose
 * between a normal and a changed sprite and image type for one Image, and applies that choice
 * again a few frames after Start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpecialForUI
{
    public class UISpecailChangeChipsDomino : MonoBehaviour
    {
        public UIRoomDuominoPage dominoRoomPage;
        public enum enChangeType
        {
            Type_Chips
        }

        [SerializeField]
        private enChangeType m_ChangeType = enChangeType.Type_Chips;
        /// <summary>
        /// Result of CheckChange. It is set once in Start and read by Change, and it is protected
        /// so subclasses can read it too.
        /// </summary>
        protected bool _isChange = false;

        #region create prefab
        /// <summary>
        /// set true
        /// </summary>
        [SerializeField]
        private List<GameObject> m_ShowLst = new List<GameObject>();
        /// <summary>
        /// set false
        /// </summary>
        [SerializeField]
        private List<GameObject> m_HideLst = new List<GameObject>();
        #endregion

        protected virtual void Start()
        {
            this._isChange = this.CheckChange();
            this.Change();
        }

        protected virtual bool CheckChange()
        {
            bool bool_change = false;
            // Type_Chips is the only enum member, so this branch decides the result.
            if (m_ChangeType == enChangeType.Type_Chips)
            {
                bool_change = CheckChangeByChips();
            }
            return bool_change;
        }
        protected virtual bool CheckChangeByChips()
        {
            // A missing key falls back to VAL_TRUE, so the change stays on until some other value
            // is stored under LOGIN_ISCHIPS.
            int _iChip = PlayerPrefs.GetInt(GameConfig.LOGIN_ISCHIPS, GameConfig.VAL_TRUE);
            return _iChip == GameConfig.VAL_TRUE;
        }
        protected virtual void Change()
        {
            // The two lists always get opposite states: with _isChange true, show-list objects are
            // active and hide-list objects are inactive.
            m_ShowLst.ForEach(x => { x.SetActive(_isChange); });
            m_HideLst.ForEach(x => { x.SetActive(!_isChange); });

            // Room page "5" opens only when the change is on and dominoRoomPage is assigned in the
            // inspector.
            if (this._isChange && dominoRoomPage!=null)
            {
                this.dominoRoomPage.OpenRoomPage("5");
                return;
            }
        }
    }

    public class UISpecialChangeBGScp : UISpecialChangeScp
    {
        [SerializeField]
        private UnityEngine.UI.Image m_TargetImg;
        [SerializeField]
        private Sprite m_NormalBGImgSpt;
        [SerializeField]
        private UnityEngine.UI.Image.Type m_NormalBGImgSptType;
        [SerializeField]
        private Sprite m_ChangeBGImgSpt;
        [SerializeField]
        private UnityEngine.UI.Image.Type m_ChangeBGImgSptType;

        private int _invokeTime = 0;
        
        protected override void Start()
        {
            base.Start();
            // Schedules a second Change. Update runs it on the first frame whose count is greater
            // than this value: Start on frame 10 stores 13, and Change runs on frame 14.
            this._invokeTime = Time.frameCount + 3;
        }

        private void Update()
        {
            if (_invokeTime != 0 && _invokeTime < Time.frameCount)
            {
                // Reset to 0 before calling Change, so the delayed call runs only once.
                _invokeTime = 0;
                this.Change();
            }
        }

        protected override void Change()
        {
            base.Change();
            // The sprite and type stay as they are unless the target image and both sprites are
            // assigned.
            if (m_TargetImg!=null && m_NormalBGImgSpt!=null && m_ChangeBGImgSpt !=null)
            {
                m_TargetImg.sprite = (_isChange ? m_ChangeBGImgSpt : m_NormalBGImgSpt);
                m_TargetImg.type = (_isChange ? m_ChangeBGImgSptType : m_NormalBGImgSptType);
            }
        }
    }
}
