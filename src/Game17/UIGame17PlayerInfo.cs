/*
 * Shows a player's head, name and chips in both the horizontal and the vertical layout, and writes
 * every change to both. The balance is kept in _curChipsCount. AddChips and ReduceChips change it
 * and redraw at once. AddChipsWithoutRefreshUI changes it without redrawing. A value stored by
 * SetPlayerRealChipsFromServer replaces the balance only when RefreshPlayerChipsByServer runs.
 * RefreshInfo divides by the room type and writes the figure with thousands separators, counting
 * up from the figure already shown when animation is asked for.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// Player panel in the horizontal and the vertical layout: head, name and the chip balance,
    /// shown divided by the room type. The balance from the server is held back until
    /// RefreshPlayerChipsByServer shows it.
    /// </summary>
    internal sealed class UIGame17PlayerInfo : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField] private GameObject m_PlayerRoot;
        [SerializeField] private Image m_PlayerHeadImg;
        [SerializeField] private Image m_PlayerChipsImg;
        [SerializeField] private Text m_PlayerChipsText;
        [SerializeField] private Text m_PlayerNameText;

        [Header("Vertical")]
        [SerializeField] private GameObject m_PlayerRootV;
        [SerializeField] private Image m_PlayerHeadImgV;
        [SerializeField] private Image m_PlayerChipsImgV;
        [SerializeField] private Text m_PlayerChipsTextV;
        [SerializeField] private Text m_PlayerNameTextV;

        /// <summary>
        /// Read only by RefreshPlayerChipsByServer; it starts at 0, so calling that method before
        /// any server value shows zero.
        /// </summary>
        private long _curChipsCountFromServer;
        private long _curChipsCount;
        private Tweener _textJumpTweener;
        private Tweener _textJumpTweenerV;

        internal void SetCurPlayerIsMe(bool isPlayer)
        {
            // For the player's own panel the chips are shown and the name is hidden; for anyone
            // else it is the other way round.
            SetActive(m_PlayerChipsImg, isPlayer);
            SetActive(m_PlayerChipsImgV, isPlayer);
            SetActive(m_PlayerChipsText, isPlayer);
            SetActive(m_PlayerChipsTextV, isPlayer);
            SetActive(m_PlayerNameText, !isPlayer);
            SetActive(m_PlayerNameTextV, !isPlayer);
        }

        internal void ClearInfo()
        {
            if (m_PlayerRoot != null) m_PlayerRoot.SetActive(false);
            if (m_PlayerRootV != null) m_PlayerRootV.SetActive(false);
        }

        internal void SetPlayerInfo(string icon, long chips, string playerName)
        {
            if (m_PlayerRoot != null) m_PlayerRoot.SetActive(true);
            if (m_PlayerRootV != null) m_PlayerRootV.SetActive(true);
            _curChipsCount = chips;
            int faceId = 0;
            // An icon that is not a number fails TryParse, which sets faceId to 0.
            int.TryParse(icon, out faceId);
            Sprite headImg = UGUITools.GetHeadSprite(faceId);
            // When no head sprite is found, the head shown before stays.
            if (headImg != null && m_PlayerHeadImg != null) m_PlayerHeadImg.sprite = headImg;
            if (headImg != null && m_PlayerHeadImgV != null) m_PlayerHeadImgV.sprite = headImg;
            if (m_PlayerNameText != null) m_PlayerNameText.text = playerName;
            if (m_PlayerNameTextV != null) m_PlayerNameTextV.text = playerName;
            RefreshInfo();
        }

        internal void SetPlayerRealChipsFromServer(long realChipsFromServer)
        {
            _curChipsCountFromServer = realChipsFromServer;
        }

        internal void RefreshPlayerChipsByServer(bool needAni)
        {
            _curChipsCount = _curChipsCountFromServer;
            RefreshInfo(needAni);
        }

        internal void RefreshInfo(bool needAni = false)
        {
            // Kill(false) stops a running count-up without completing it, so its OnComplete text
            // is never written over the new value.
            if (_textJumpTweener != null) _textJumpTweener.Kill(false);
            if (_textJumpTweenerV != null) _textJumpTweenerV.Kill(false);
            // Example: 5000 chips with a RoomType of 10 give 500 before FloatToLong converts it.
            long showValue = UIGame17Config.FloatToLong(_curChipsCount / UIGame17Root.Instance.RoomType);
            _textJumpTweener = ShowChips(m_PlayerChipsText, showValue, needAni);
            _textJumpTweenerV = ShowChips(m_PlayerChipsTextV, showValue, needAni);
        }

        /// <summary>
        /// Only changes the balance; the next refresh shows it. Zero or negative counts are ignored.
        /// </summary>
        internal void AddChipsWithoutRefreshUI(long count)
        {
            if (count > 0)
            {
                _curChipsCount += count;
            }
        }

        internal void AddChips(long count)
        {
            if (count > 0)
            {
                // The credit-win sound plays only when chips are actually added.
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CREDIT_WIN));
                _curChipsCount += count;
                RefreshInfo(true);
            }
        }

        /// <summary>
        /// The balance never drops below zero.
        /// </summary>
        internal void ReduceChips(long count)
        {
            if (count > 0)
            {
                _curChipsCount = Math.Max(0, _curChipsCount - count);
                RefreshInfo(true);
            }
        }

        internal bool CheckReduiceChips(long count)
        {
            // Checks against the raw balance, not the divided figure on screen. Zero passes and a
            // negative count fails; with 1000 chips, 1000 passes and 1001 fails.
            return count >= 0 && count <= _curChipsCount;
        }

        private Tweener ShowChips(Text target, long showValue, bool needAni)
        {
            if (target == null)
            {
                return null;
            }
            long fromValue = 0;
            // Animates only when asked and when the current text, with its commas removed, parses
            // as a number. Otherwise it writes the final text at once and returns null, so there
            // is no tween to kill later.
            if (!needAni || !long.TryParse(target.text.Replace(",", string.Empty), out fromValue))
            {
                target.text = MoneyConvert.GetThousandsSeparator(showValue);
                return null;
            }
            // OnComplete writes the exact formatted figure once the jump has ended.
            return target.DoTextJump(fromValue, showValue).OnComplete(() => target.text = MoneyConvert.GetThousandsSeparator(showValue));
        }

        private static void SetActive(Component target, bool active)
        {
            if (target != null) target.gameObject.SetActive(active);
        }
    }
}
