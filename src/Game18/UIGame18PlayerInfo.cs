/*
 * Displays a player's avatar, name and chip count in two layouts, horizontal and vertical, with
 * every change written to both. The chip total lives in _curChipsCount and is divided by the
 * room's RoomType before it is shown; a value from the server is staged separately and only
 * applied by RefreshPlayerChipsByServer. AddChips and ReduceChips play a sound and animate the
 * text from its current number to the new one, while RefreshPlayerChips writes it directly and
 * kills any running animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game18
{
    internal sealed class UIGame18PlayerInfo : MonoBehaviour
    {
        /// <summary>
        /// The horizontal references are used without null checks by several methods and must be
        /// assigned; each vertical reference is optional.
        /// </summary>
        [Header("Horizontal")]
        [SerializeField]
        private GameObject m_PlayerRoot;
        [SerializeField]
        private Image m_PlayerHeadImg;
        [SerializeField]
        private Image m_PlayerChipsImg;
        [SerializeField]
        private Text m_PlayerChipsText;
        [SerializeField]
        private Text m_PlayerNameText;

        [Header("Vertical")]
        [SerializeField]
        private GameObject m_PlayerRootV;
        [SerializeField]
        private Image m_PlayerHeadImgV;
        [SerializeField]
        private Image m_PlayerChipsImgV;
        [SerializeField]
        private Text m_PlayerChipsTextV;
        [SerializeField]
        private Text m_PlayerNameTextV;

        private string _curIcon = string.Empty;
        /// <summary>
        /// Latest total received from the server; it doesn't affect the display until
        /// RefreshPlayerChipsByServer copies it into _curChipsCount.
        /// </summary>
        private long _curChipsCountFromServer = 0;

        private long _curChipsCount = 0;
        /// <summary>
        /// The chip total after dividing by RoomType, which is the number the texts end on.
        /// </summary>
        private long _chipsCountForShow = 0;

        private Tweener _textJumpTweener;
        private Tweener _textJumpTweenerV;

        /// <summary>
        /// For the local player the chip icon and amount are shown and the names hidden; otherwise
        /// the chip elements are hidden and the vertical name is shown.
        /// </summary>
        internal void SetCurPlayerIsMe(bool isPlayer)
        {
            if (isPlayer)
            {
                m_PlayerChipsImg.gameObject.SetActive(true);
                if (m_PlayerChipsImgV != null) { m_PlayerChipsImgV.gameObject.SetActive(true); }
                m_PlayerChipsText.gameObject.SetActive(true);
                if (m_PlayerChipsTextV != null) { m_PlayerChipsTextV.gameObject.SetActive(true); }
                m_PlayerNameText.gameObject.SetActive(false);
                if (m_PlayerNameTextV != null) { m_PlayerNameTextV.gameObject.SetActive(false); }
            }
            else
            {
                m_PlayerChipsImg.gameObject.SetActive(false);
                if (m_PlayerChipsImgV != null) { m_PlayerChipsImgV.gameObject.SetActive(false); }
                m_PlayerChipsText.gameObject.SetActive(false);
                if (m_PlayerChipsTextV != null) { m_PlayerChipsTextV.gameObject.SetActive(false); }
                if (m_PlayerNameTextV != null) { m_PlayerNameTextV.gameObject.SetActive(true); }
            }
        }

        internal void ClearInfo()
        {
            if (m_PlayerRoot != null) { m_PlayerRoot.SetActive(false); }
            if (m_PlayerRootV != null) { m_PlayerRootV.SetActive(false); }
        }

        internal void ShowInfo()
        {
            if (m_PlayerRoot != null) { m_PlayerRoot.SetActive(true); }
            if (m_PlayerRootV != null) { m_PlayerRootV.SetActive(true); }
        }

        /// <summary>
        /// Shows both roots and applies the avatar, name and chips, writing the chip text directly
        /// without animation.
        /// </summary>
        internal void SetPlayerInfo(string icon, long chips, string playerName)
        {
            ShowInfo();
            _curIcon = icon;
            _curChipsCount = chips;
            SetPlayerHeadImg(_curIcon);
            m_PlayerNameText.text = playerName;
            if (m_PlayerNameTextV != null) { m_PlayerNameTextV.text = playerName; }
            RefreshInfo(false);
        }

        /// <summary>
        /// Only stores the value; call RefreshPlayerChipsByServer to make it the displayed total.
        /// </summary>
        internal void SetPlayerRealChipsFromServer(long realChipsFromServer)
        {
            _curChipsCountFromServer = realChipsFromServer;
        }

        /// <summary>
        /// Overwrites the local total with the staged server value, discarding any local additions
        /// or reductions made since.
        /// </summary>
        internal void RefreshPlayerChipsByServer(bool needAni)
        {
            _curChipsCount = _curChipsCountFromServer;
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

        internal void SetPlayerHeadImg(string faceId)
        {
            int headFaceId = 0;

            // A null or empty id falls back to avatar 0; any other string goes through int.Parse,
            // which throws on non-numeric text.
            switch (faceId)
            {
                case null:
                    headFaceId = 0;
                    break;
                case "":
                    headFaceId = 0;
                    break;
                default:
                    headFaceId = int.Parse(faceId);
                    break;
            }
            Sprite tmpHeadSpt = UGUITools.GetHeadSprite(headFaceId);

            // The vertical avatar is updated only when a sprite was found and the horizontal Image
            // exists.
            if(tmpHeadSpt != null && m_PlayerHeadImg != null)
            {
                m_PlayerHeadImg.sprite = tmpHeadSpt;
                if (m_PlayerHeadImgV != null)
                {
                    m_PlayerHeadImgV.sprite = tmpHeadSpt;
                }
            }
        }

        /// <summary>
        /// Adds to the total and plays the win sound, but leaves the text unchanged until a later
        /// RefreshInfo; zero or negative counts only produce the log lines.
        /// </summary>
        internal void AddChipsWithoutRefreshUI(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1,"before add chips count is " + count.ToString() + " total is " + _curChipsCount.ToString()));

            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_BET_WIN));
                _curChipsCount += count;
            }

            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count.ToString() + " total is " + _curChipsCount.ToString()));
        }

        internal void AddChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count.ToString() + " total is " + _curChipsCount.ToString()));

            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_BET_WIN));
                _curChipsCount += count;
                RefreshPlayerChipsWithAni();
            }

            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count.ToString() + " total is " + _curChipsCount.ToString()));
        }

        /// <summary>
        /// Subtracts and clamps at zero, so with 100 chips a reduction of 150 leaves 0; zero or
        /// negative counts change nothing.
        /// </summary>
        internal void ReduceChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before reduce chips count is " + count.ToString() + " total is " + _curChipsCount.ToString()));

            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_BET_CHANGE));
                _curChipsCount -= count;
                if (_curChipsCount < 0) { _curChipsCount = 0; }
                RefreshPlayerChipsWithAni();
            }

            Debug.Log(GameConfig.GetColorContent(2, "after reduce chips count is " + count.ToString() + " total is " + _curChipsCount.ToString()));
        }

        /// <summary>
        /// True when count is between zero and the current total inclusive; with 100 chips, 100
        /// passes and 101 or -1 fail.
        /// </summary>
        internal bool CheckReduiceChips(long count)
        {
            if (0 <= count && count <= _curChipsCount) { return true; }
            return false;
        }

        /// <summary>
        /// 刷新筹码显示
        /// </summary>
        private void RefreshPlayerChips()
        {
            // The division by RoomType and the FloatToLong conversion are repeated in
            // RefreshPlayerChipsWithAni, so both paths end on the same shown value.
            _chipsCountForShow = UIGame18Config.FloatToLong(_curChipsCount / UIGame18Root.Instance.RoomType);

            // Running jump tweens are killed first so their completion handlers can't later
            // overwrite the text written here.
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill();
            }

            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill();
            }
    
            if (m_PlayerChipsText != null)
            {
                m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
            }
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
            }
        }

        /// <summary>
        /// 刷新筹码显示并进行跳字动作
        /// </summary>
        private void RefreshPlayerChipsWithAni()
        {
            // Earlier jump tweens are killed before new ones start, so only the latest target is
            // animated.
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill();
            }
            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill();
            }
            _chipsCountForShow = UIGame18Config.FloatToLong(_curChipsCount / UIGame18Root.Instance.RoomType);

            long startCount = 0;
            // The start value is read back from the horizontal text with commas removed, so
            // "1,200" starts the jump at 1200; unparsable text starts it at 0.
            long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out startCount);

            if (m_PlayerChipsText)
            {
                // Both texts animate from the same start value; on completion each writes the
                // exact formatted total so the display ends on _chipsCountForShow and clears its
                // own tweener field.
                _textJumpTweener = UIGame18Config.DoTextJump(m_PlayerChipsText, startCount, _chipsCountForShow).OnComplete(() =>
                {
                    _textJumpTweener = null;
                    m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
                });
            }
            if (m_PlayerChipsTextV)
            {
                _textJumpTweenerV = UIGame18Config.DoTextJump(m_PlayerChipsTextV, startCount, _chipsCountForShow).OnComplete(() =>
                {
                    _textJumpTweenerV = null;
                    m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
                });
            }
        }
    }
}
