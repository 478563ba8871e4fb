/*
 * Shows one player's head image, name and chip count in a horizontal and a vertical layout, each
 * of which may be absent. The raw chip total is changed locally by the add and reduce calls, or
 * replaced by the value last stored from the server. Each refresh divides that total by the room's
 * RoomType to get the displayed number. The displayed number is written to both chip texts, either
 * at once or through a DOTween counting animation.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

namespace Game19
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    internal sealed class UIGame19PlayerInfo : MonoBehaviour
    {
        /// <summary>
        /// Every horizontal reference has a vertical twin below, and most writes go through null
        /// checks so either layout can be left unassigned.
        /// </summary>
        [Header("Horizontal")]
        [SerializeField]
        private GameObject m_PlayerRoot = null;

        [SerializeField]
        private GameObject m_ChipsRoot = null;

        [SerializeField]
        private Image m_PlayerHeadImg = null;

        [SerializeField]
        private Image m_PlayerChipsImg = null;

        [SerializeField]
        private Text m_PlayerChipsText = null;

        [SerializeField]
        private Text m_PlayerNameText = null;

        [Header("Vertical")]
        [SerializeField]
        private GameObject m_PlayerRootV = null;

        [SerializeField]
        private GameObject m_ChipsRootV = null;

        [SerializeField]
        private Image m_PlayerHeadImgV = null;

        [SerializeField]
        private Image m_PlayerChipsImgV = null;

        [SerializeField]
        private Text m_PlayerChipsTextV = null;

        [SerializeField]
        private Text m_PlayerNameTextV = null;


        //分数
        private long _curChipsCountFromServer = 0;

        /// <summary>
        /// Raw chip total before division by RoomType; ReduceChips keeps it at zero or above.
        /// </summary>
        private long _curChipsCount = 0;

        /// <summary>
        /// Scaled value last written to the chip texts, also read by the tween completion
        /// callbacks.
        /// </summary>
        private long _chipsCountForShow = 0;

        //玩家头像
        private string _curIcon = string.Empty;

        //分数动画
        private Tweener _textJumpTweener = null;
        /// <summary>
        /// Running count tweens, kept so a newer refresh can stop an older animation before it
        /// finishes.
        /// </summary>
        private Tweener _textJumpTweenerV = null;

        /// <summary>
        /// Only the horizontal chips root is toggled here; the vertical chips root keeps whatever
        /// state it already had.
        /// </summary>
        internal void SetCurPlayerIsMe(bool isPlayer)
        {
            if (isPlayer)
            {
                if (m_ChipsRoot != null)
                {
                    m_ChipsRoot.SetActive(true);
                }
            }
            else
            {
                if (m_ChipsRoot != null)
                {
                    m_ChipsRoot.SetActive(false);
                }
            }
        }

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
        /// Stores the icon and chip total, then refreshes the chip texts immediately without
        /// animation.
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

            RefreshInfo();
        }

        /// <summary>
        /// Only stores the value; nothing changes on screen until RefreshPlayerChipsByServer copies
        /// it into the displayed total.
        /// </summary>
        internal void SetPlayerRealChipsFromServer(long realChipsFromServer)
        {
            _curChipsCountFromServer = realChipsFromServer;
        }

        //游戏结束刷新一下ui，防止客户端计算有误
        internal void RefreshPlayerChipsByServer(bool needAni)
        {
            // If no server value was stored first, this uses the last stored value, or 0
            // initially, and overwrites the local total.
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
            // An empty or null faceId falls back to icon 0; any other text must be an integer,
            // because int.Parse throws on anything else.
            int iconId = 0;
            if (string.IsNullOrEmpty(faceId))
            {
                iconId = 0;
            }
            else
            {
                iconId = int.Parse(faceId);
            }

            Sprite spr = UGUITools.GetHeadSprite(iconId);

            // When no sprite is found, both images keep their previous sprites.
            if (spr != null)
            {
                if (m_PlayerHeadImg != null)
                {
                    m_PlayerHeadImg.sprite = spr;

                    if (m_PlayerHeadImgV != null)
                    {
                        m_PlayerHeadImgV.sprite = spr;
                    }
                }
            }
        }

        //游戏中一个玩家头上分数变化
        internal void AddChipsWithoutRefreshUI(long count)
        {
            // Only positive amounts change the total; zero or negative counts are ignored apart
            // from logging.
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count + " total is " + _curChipsCount));
            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CREDIT_WIN));
                // Unlike AddChips, the chip text is not redrawn here, so the change shows only on
                // the next RefreshInfo.
                _curChipsCount += count;
            }
            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count + " total is " + _curChipsCount));
        }


        //玩家加筹码
        internal void AddChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count + " total is " + _curChipsCount));
            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CREDIT_WIN));
              
                _curChipsCount += count;

                RefreshPlayerChipsWithAni();
            }
            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count + " total is " + _curChipsCount));
        }

        //玩家扣筹码
        internal void ReduceChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before reduce chips count is " + count + " total is " + _curChipsCount));
            if (count > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CREDIT_CHANGE));
                // Example: a total of 300 reduced by 500 gives -200, which the clamp below turns
                // into 0.
                _curChipsCount -= count;

                if (_curChipsCount < 0)
                {
                    _curChipsCount = 0;
                }

                RefreshPlayerChipsWithAni();
            }
            Debug.Log(GameConfig.GetColorContent(2, "after reduce chips count is " + count + " total is " + _curChipsCount));
        }

        //检测是否可以扣分
        internal bool CheckReduiceChips(long count)
        {
            // Accepts amounts from zero up to the whole total, e.g. with 500 chips: 500 is true,
            // 501 and -1 are false.
            if (count >= 0 && count <= _curChipsCount)
            {
                return true;
            }

            return false;
        }

        //直接刷新筹码 适用刷新玩家自己
        private void RefreshPlayerChips()
        {
            // 游戏里按房间倍数处理UI显示
            _chipsCountForShow = UIGame19Config.FloatToLong(_curChipsCount / UIGame19Root.Instance.RoomType);

            // DOTween's Kill(false) skips OnComplete, so the texts written below are the final
            // values left after the stopped animation.
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill(false);
            }

            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill(false);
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


        //刷新玩家筹码 带动画
        private void RefreshPlayerChipsWithAni()
        {
            //先kill
            if (_textJumpTweener != null)
            {
                // Running tweens are stopped before the start value is read, so a new animation
                // begins from whatever number the old one had reached.
                _textJumpTweener.Kill(false);
            }

            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill(false);
            }

            // 游戏里按房间倍数处理UI显示
            _chipsCountForShow = UIGame19Config.FloatToLong(_curChipsCount / UIGame19Root.Instance.RoomType);

            long oldChipsCount = 0;
            if (m_PlayerChipsText)
            {
                // Example: "12,345" becomes 12345 as the start value; if parsing fails, TryParse
                // leaves 0 and the count animates up from zero.
                long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out oldChipsCount);
            }

            if (m_PlayerChipsText)
            {
                // Both texts animate from the horizontal text's old number, which stays 0 when the
                // horizontal text is missing.
                _textJumpTweener = UIGame19Config.DoTextJump(m_PlayerChipsText, oldChipsCount, _chipsCountForShow).OnComplete(() => {
                    // Clearing the field on completion lets the next refresh skip killing a
                    // finished tween; the text is then set to the formatted final value.
                    _textJumpTweener = null;
                    m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow); 
                });
            }

            if (m_PlayerChipsTextV)
            {
                // The vertical tween mirrors the horizontal one and clears its own field when
                // done.
                _textJumpTweenerV = UIGame19Config.DoTextJump(m_PlayerChipsTextV, oldChipsCount, _chipsCountForShow).OnComplete(() => {
                    _textJumpTweenerV = null;
                    m_PlayerChipsTextV.text =  MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
                });
            }
        }
    }
}
