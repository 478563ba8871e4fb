/*
 * Shows one seat's avatar, name and chip count, keeping a horizontal and a vertical set of widgets
 * in step. Every update writes both layouts, skipping some widgets when they are null. Chips are
 * held as a raw local tally that Add/Reduce change directly. A server-reported value is stored
 * separately and reaches the tally only when RefreshPlayerChipsByServer copies it. The label shows
 * the tally divided by the room's RoomType, either written at once or counted up by a DOTween
 * tween that starts from the number currently on screen.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// 游戏玩家信息
    /// </summary>
    internal sealed class UIGame21PlayerInfo : MonoBehaviour
    {
        #region Component
        /// <summary>
        /// Horizontal-layout widgets; each has a Vertical twin below, and updates write to both
        /// layouts.
        /// </summary>
        [Header("Horizontal")]
        [SerializeField]
        private GameObject m_PlayerRoot;
        [SerializeField]
        private GameObject m_PlayModeRoot;
        [SerializeField]
        private GameObject m_ViewModeRoot;
        [SerializeField]
        private UnityEngine.UI.Image m_PlayerHeadImg;
        [SerializeField]
        private UnityEngine.UI.Text m_PlayerChipsText;
        [SerializeField]
        private UnityEngine.UI.Text m_PlayerNameText;
        [SerializeField]
        private UnityEngine.UI.Text m_PlayerNameInViewModeText;



        [Header("Vertical")]
        [SerializeField]
        private GameObject m_PlayerRootV;
        [SerializeField]
        private GameObject m_PlayModeRootV;
        [SerializeField]
        private GameObject m_ViewModeRootV;
        [SerializeField]
        private UnityEngine.UI.Image m_PlayerHeadImgV;
        [SerializeField]
        private UnityEngine.UI.Text m_PlayerChipsTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_PlayerNameTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_PlayerNameInViewModeTextV;
        #endregion

        #region only update
        /// <summary>
        /// Last avatar id passed to SetPlayerInfo; it is stored here and not read again in this
        /// class.
        /// </summary>
        private string _curIcon = String.Empty;
        /// <summary>
        /// Server-reported total, kept aside until RefreshPlayerChipsByServer copies it into
        /// _curChipsCount; setting it alone changes nothing on screen.
        /// </summary>
        private long _curChipsCountFromServer = 0;
        /// <summary>
        /// Local running total in raw units, changed by SetPlayerInfo, AddChips, ReduceChips and
        /// the server refresh; the shown figure is this divided by RoomType.
        /// </summary>
        private long _curChipsCount = 0;

        /// <summary>
        /// Value last chosen for display after division; the tween completion callbacks read this
        /// field, so they print the newest value, not one captured when the tween began.
        /// </summary>
        private long _chipsCountForShow = 0;
        #endregion

        #region tween
        /// <summary>
        /// Running count-up tweens, one per layout, killed before any new chip display so an older
        /// tween cannot keep writing the same text.
        /// </summary>
        private Tweener _textJumpTweener = null;
        private Tweener _textJumpTweenerV = null;
        #endregion

        #region public



        /// <summary>
        /// True shows the play-mode roots and hides the view-mode roots in both layouts; false does
        /// the reverse.
        /// </summary>
        internal void SetCurPlayerIsMe(bool isPlayer)
        {
            m_PlayModeRoot.gameObject.SetActive(isPlayer);
            m_PlayModeRootV.gameObject.SetActive(isPlayer);
            m_ViewModeRoot.gameObject.SetActive(!isPlayer);
            m_ViewModeRootV.gameObject.SetActive(!isPlayer);
        }

        /// <summary>
        /// Hides the whole seat; each root is checked separately, so a layout whose root is absent
        /// is skipped.
        /// </summary>
        internal void ClearInfo()
        {
            if(m_PlayerRoot != null)
            {
                m_PlayerRoot.SetActive(false);
            }
            if (m_PlayerRootV != null)
            {
                m_PlayerRootV.SetActive(false);
            }
        }

        internal void ShowInfo()
        {
            if (m_PlayerRoot != null)
            {
                m_PlayerRoot.SetActive(true);
            }
            if (m_PlayerRootV != null)
            {
                m_PlayerRootV.SetActive(true);
            }
        }

        /// <summary>
        /// Shows the seat, stores avatar and chips, and writes the name to the play-mode and
        /// view-mode labels of both layouts; the chip label is then set at once, without animation.
        /// </summary>
        internal void SetPlayerInfo(string icon, long chips, string playerName)
        {
            ShowInfo();
            this._curIcon = icon;
            this._curChipsCount = chips;

            SetPlayerHeadImg(this._curIcon);

            m_PlayerNameText.text = playerName;
            if(m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = playerName;
            }

            m_PlayerNameInViewModeText.text = playerName;
            m_PlayerNameInViewModeTextV.text = playerName;

            RefreshInfo(false);
        }

        /// <summary>
        /// Only records the value; nothing is displayed until RefreshPlayerChipsByServer runs.
        /// </summary>
        internal void SetPlayerRealChipsFromServer(long realChipsFromServer)
        {
            this._curChipsCountFromServer = realChipsFromServer;
        }

        /// <summary>
        /// Overwrites any local Add/Reduce changes with the stored server value, then redraws,
        /// animated when needAni is true.
        /// </summary>
        internal void RefreshPlayerChipsByServer(bool needAni)
        {
            this._curChipsCount = this._curChipsCountFromServer;
            RefreshInfo(needAni);
        }

        internal void RefreshInfo(bool needAni = false)
        {
            if (needAni)
            {
                RefreshPlayerChipsWithAni();
            }
            else
            {
                RefreshPlayerChips();
            }
        }
        /// <summary>
        /// 设置头像
        /// </summary>
        /// <param name="faceId">头像ID</param>
        internal void SetPlayerHeadImg(string faceId)
        {
            // Null and empty ids map to head index 0; any other id must be an integer string,
            // since int.Parse throws otherwise (e.g. "7" gives index 7).
            int index = 0;
            switch (faceId)
            {
                case null:
                case "":
                    index = 0;
                    break;
                default:
                    {
                        index = int.Parse(faceId);
                        break;
                    }
            }
            // Sprites are assigned only when the lookup returns one and the horizontal image
            // exists; the vertical image is updated only inside that check.
            Sprite sp = UGUITools.GetHeadSprite(index);
            if (null != sp && m_PlayerHeadImg != null)
            {
                this.m_PlayerHeadImg.sprite = sp;
                if(m_PlayerHeadImgV != null)
                {
                    this.m_PlayerHeadImgV.sprite = sp;
                }
            }
        }

        /// <summary>
        /// Adds to the tally without touching the label; zero or negative counts are ignored, and
        /// RefreshInfo must run later to show the new value.
        /// </summary>
        internal void AddChipsWithoutRefreshUI(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count + " total is " + this._curChipsCount));
            if (count > 0)
            {
                this._curChipsCount += count;
            }
            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count + " total is " + this._curChipsCount));
        }

        /// <summary>
        /// Same rule as above for positive counts, but starts the count-up animation right away;
        /// non-positive counts leave the label alone.
        /// </summary>
        internal void AddChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count + " total is " + this._curChipsCount));
            if (count > 0)
            {
                this._curChipsCount += count;
                RefreshPlayerChipsWithAni();
            }
            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count + " total is " + this._curChipsCount));
        }

        /// <summary>
        /// Clamped at zero: a tally of 100 reduced by 150 becomes 0. Non-positive counts change
        /// nothing and start no animation.
        /// </summary>
        internal void ReduceChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before reduce chips count is " + count + " total is " + this._curChipsCount));
            if (count > 0)
            {
                this._curChipsCount -= count;
                if (this._curChipsCount < 0)
                {
                    this._curChipsCount = 0;
                }
                RefreshPlayerChipsWithAni();
            }

            Debug.Log(GameConfig.GetColorContent(2, "after reduce chips count is " + count + " total is " + this._curChipsCount));
        }

        /// <summary>
        /// True when 0 &lt;= count &lt;= the raw tally, so 0 and the whole tally both pass and
        /// negatives fail; it compares raw units, not the divided display value.
        /// </summary>
        internal bool CheckReduiceChips(long count)
        {
            if (0 <= count && count <= this._curChipsCount)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region private
        private void RefreshPlayerChips()
        {
            // Integer division by RoomType: 5050 with a RoomType of 100 shows 50.
            this._chipsCountForShow = this._curChipsCount / UIGame21Root.Instance.RoomType;
            // DOTween's Kill(false) stops a tween without completing it or calling OnComplete, so
            // an older tween cannot later overwrite the text set below.
            if (null != this._textJumpTweener)
            {
                this._textJumpTweener.Kill(false);
            }
            if (null != this._textJumpTweenerV)
            {
                this._textJumpTweenerV.Kill(false);
            }
            if (this.m_PlayerChipsText != null)
            {
                this.m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
            }
            if (this.m_PlayerChipsTextV != null)
            {
                this.m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
            }
        }

        private void RefreshPlayerChipsWithAni()
        {
            if (null != this._textJumpTweener)
            {
                this._textJumpTweener.Kill(false);
            }
            if (null != this._textJumpTweenerV)
            {
                this._textJumpTweenerV.Kill(false);
            }
            // Target value uses the same integer division as the non-animated path.
            this._chipsCountForShow = this._curChipsCount / UIGame21Root.Instance.RoomType;
            long chipsReal = 0;
            // The start value is the horizontal label's current text with thousands separators
            // removed; if that label is missing or the text does not parse, TryParse leaves 0.
            // Both layouts' tweens start from this one value.
            if (this.m_PlayerChipsText)
            {
                long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out chipsReal);
            }
            if(this.m_PlayerChipsText)
            {
                // On completion the handle is cleared and the label is set to the
                // separator-formatted latest display value.
                _textJumpTweener = UIGame21Config.DoTextJump(this.m_PlayerChipsText, chipsReal, this._chipsCountForShow, false).OnComplete(() =>
                {
                    this._textJumpTweener = null;
                    this.m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(this._chipsCountForShow);
                });
            }
            if(this.m_PlayerChipsTextV)
            {
                _textJumpTweenerV = UIGame21Config.DoTextJump(this.m_PlayerChipsTextV, chipsReal, this._chipsCountForShow, false).OnComplete(() =>
                {
                    this._textJumpTweenerV = null;
                    this.m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(this._chipsCountForShow);
                });
            }
        }
        #endregion
    }
}
