/*
 * Shows one player's avatar, name and chip count in a horizontal layout and an optional vertical
 * one, writing every update to both. The chip total lives in _curChipsCount: SetPlayerInfo,
 * AddChips and ReduceChips change it, or RefreshPlayerChipsByServer replaces it with a value
 * staged earlier by SetPlayerRealChipsFromServer. Each display divides that total by the room's
 * RoomType and formats the result. The text is then either set at once or tweened from the number
 * currently shown, and any running tween is killed first so two animations never write the same
 * text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    internal sealed class UIGame20PlayerInfo : MonoBehaviour
    {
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
        /// <summary>
        /// Staged server total; it reaches the display only when RefreshPlayerChipsByServer copies
        /// it into _curChipsCount, and it stays 0 until first set.
        /// </summary>
        private long _curChipsCountFromServer = 0;
        private string _curIcon = string.Empty;
        /// <summary>
        /// Raw chip total in server units, before dividing by RoomType.
        /// </summary>
        private long _curChipsCount = 0;
        /// <summary>
        /// Value last shown after scaling, read by the tween completion callbacks to write the
        /// exact final text.
        /// </summary>
        private long _chipsCountForShow = 0;

        private Tweener _textJumpTweener;

        private Tweener _textJumpTweenerV;

        /// <summary>
        /// The own player sees chips and no name; others see their name and no chips. The
        /// horizontal name text is left as it was in the non-player branch.
        /// </summary>
        internal void SetCurPlayerIsMe(bool isPlayer)
        {
            if (isPlayer)
            {
                m_PlayerChipsImg.gameObject.SetActive(true);
                if (m_PlayerChipsImgV != null)
                {
                    m_PlayerChipsImgV.gameObject.SetActive(true);
                }

                m_PlayerChipsText.gameObject.SetActive(true);
                if (m_PlayerChipsTextV != null)
                {
                    m_PlayerChipsTextV.gameObject.SetActive(true);
                }

                m_PlayerNameText.gameObject.SetActive(false);
                if (m_PlayerNameTextV != null)
                {
                    m_PlayerNameTextV.gameObject.SetActive(false);
                }
            }
            else
            {
                m_PlayerChipsImg.gameObject.SetActive(false);
                if (m_PlayerChipsImgV != null)
                {
                    m_PlayerChipsImgV.gameObject.SetActive(false);
                }
                m_PlayerChipsText.gameObject.SetActive(false);
                if (m_PlayerChipsTextV != null)
                {
                    m_PlayerChipsTextV.gameObject.SetActive(false);
                }
                if (m_PlayerNameTextV != null)
                {
                    m_PlayerNameTextV.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 清除玩家信息
        /// </summary>
        internal void ClearInfo()
        {
            if (m_PlayerRoot != null)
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
        /// 刷新玩家信息
        /// </summary>
        internal void SetPlayerInfo(string icon, long chips, string playerName)
        {
            ShowInfo();
            _curIcon = icon;
            _curChipsCount = chips;
            SetPlayerHeadImg(_curIcon);
            m_PlayerNameText.text = playerName;
            if (m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = playerName;
            }
            RefreshInfo(false);
        }

        internal void SetPlayerRealChipsFromServer(long realChipsFromServer)
        {
            _curChipsCountFromServer = realChipsFromServer;
        }
        /// <summary>
        /// Call SetPlayerRealChipsFromServer first, or this applies the previous staged value (0 if
        /// never set).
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

        /// <summary>
        /// 刷新玩家头像
        /// </summary>
        internal void SetPlayerHeadImg(string faceId)
        {
            // Null or empty ids fall back to icon 0. Any other non-numeric id makes int.Parse
            // throw.
            int iconId = 0;
            switch(faceId)
            {
                case null:
                case "":
                    iconId = 0;
                    break;
                default:
                    iconId = int.Parse(faceId);
                    break;
            }
            Sprite headSprite = UGUITools.GetHeadSprite(iconId);
            // The vertical image is updated only inside this check, so a null horizontal image or
            // missing sprite leaves both heads unchanged.
            if (headSprite != null && m_PlayerHeadImg != null)
            {
                m_PlayerHeadImg.sprite = headSprite;
                if (m_PlayerHeadImgV != null)
                {
                    m_PlayerHeadImgV.sprite = headSprite;
                }
            }
        }

        /// <summary>
        /// Adds to the tally and plays the win sound, but the text keeps its old value until
        /// RefreshInfo or another refresh runs. Zero or negative counts change nothing but still
        /// log.
        /// </summary>
        internal void AddChipsWithoutRefreshUI(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count + " total is " + _curChipsCount));
            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CREDIT_WIN));
                _curChipsCount += count;
             }

            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count + " total is " + _curChipsCount));
        }
        /// <summary>
        /// 增加玩家筹码显示
        /// </summary>
        internal void AddChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count + " total is " + _curChipsCount));
            // Only positive amounts are applied, so calling with 0 only writes the two log lines.
            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CREDIT_WIN));
                _curChipsCount += count;
                RefreshPlayerChipsWithAni();
            }

            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count + " total is " + _curChipsCount));
        }

        /// <summary>
        /// 减少玩家筹码显示
        /// </summary>
        internal void ReduceChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before reduce chips count is " + count + " total is " + _curChipsCount));
            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CREDIT_CHANGE));
                // The total is clamped at zero. For example, a total of 300 reduced by 500 becomes
                // 0, not -200.
                _curChipsCount -= count;
                if (_curChipsCount < 0)
                {
                    _curChipsCount = 0;
                }
                RefreshPlayerChipsWithAni();
            }
            Debug.Log(GameConfig.GetColorContent(2, "after reduce chips count is " + count + " total is " + _curChipsCount));
        }

        /// <summary>
        /// Returns true when 0 &lt;= count &lt;= the raw total. For a total of 1000, 1000 passes
        /// and 1001 fails. It compares against the unscaled total, not the shown value.
        /// </summary>
        internal bool CheckReduiceChips(long count)
        {
            if(count >= 0 && count <= _curChipsCount)
            {
                return true;
            }

            return false;
        }

        private void RefreshPlayerChips()
        {
            // Shown value is the total divided by RoomType. For example, 5000 with RoomType 10
            // shows 500.
            _chipsCountForShow = UIGame20Config.FloatToLong(_curChipsCount / UIGame20Root.Instance.RoomType);
            // Running tweens are killed so their OnComplete can't later overwrite this static text
            // with an older value.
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

        private void RefreshPlayerChipsWithAni()
        {
            // Killing first means the text read next is wherever an interrupted tween stopped, so
            // a new animation continues from the visible number.
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill();
            }
            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill();
            }
            _chipsCountForShow = UIGame20Config.FloatToLong(_curChipsCount / UIGame20Root.Instance.RoomType);
            long beforeChips = 0;
            // The start value is the horizontal text with commas stripped, and both layouts
            // animate from it. If parsing fails, beforeChips stays 0 and the count jumps up from
            // zero.
            long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out beforeChips);
            if (m_PlayerChipsText)
            {
                // On completion the tweener field is cleared and the text is set to the formatted
                // final value, so the label ends exactly on _chipsCountForShow whatever the tween
                // last wrote.
                _textJumpTweener = UIGame20Config.DoTextJump(m_PlayerChipsText, beforeChips, _chipsCountForShow, false).OnComplete(delegate
                {
                    _textJumpTweener = null;
                    m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
                });
            }
            if (m_PlayerChipsTextV)
            {
                // The vertical tween gets its own field and callback so killing or finishing one
                // layout's tween doesn't affect the other.
                _textJumpTweenerV = UIGame20Config.DoTextJump(m_PlayerChipsTextV, beforeChips, _chipsCountForShow, false).OnComplete(delegate
                {
                    _textJumpTweenerV = null;
                    m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
                });
            }
        }
    }
}
