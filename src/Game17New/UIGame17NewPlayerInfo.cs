/*
 * Shows a player's avatar, name and chip balance in both a horizontal and a vertical panel. The
 * balance is kept as a raw count that the add, reduce and server-refresh methods change. The
 * figure shown is that count divided by the root's RoomType and formatted with a thousands
 * separator, either written at once or counted up by a DOTween text jump. The local player sees
 * chips and other players see a name. The horizontal text background is resized to fit whichever
 * is shown, every fifth frame while its jump runs and again when the jump ends.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

namespace Game17New
{
    internal sealed class UIGame17NewPlayerInfo : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField] private GameObject m_PlayerRoot;
        [SerializeField] private Image m_PlayerHeadImg;
        [SerializeField] private Image m_PlayerChipsImg;
        [SerializeField] private Text m_PlayerChipsText;
        [SerializeField] private Text m_PlayerNameText;

        [SerializeField] private RectTransform m_PlayerTextBg;
        
        [Header("Vertical")]
        [SerializeField] private GameObject m_PlayerRootV;
        [SerializeField] private Image m_PlayerHeadImgV;
        [SerializeField] private Image m_PlayerChipsImgV;
        [SerializeField] private Text m_PlayerChipsTextV;
        [SerializeField] private Text m_PlayerNameTextV;
        
        
        
        private string _curIcon = string.Empty;
        /// <summary>
        /// Balance last reported by the server, kept apart from the live count until
        /// RefreshPlayerChipsByServer copies it over.
        /// </summary>
        private long _curChipsCountFromServer;
        /// <summary>
        /// Raw balance that the chip methods change; it isn't divided by RoomType.
        /// </summary>
        private long _curChipsCount;
        /// <summary>
        /// Figure last written or targeted on screen, after division by RoomType.
        /// </summary>
        private long _chipsCountForShow;

        private Tweener _textJumpTweener;
        private Tweener _textJumpTweenerV;
        
        /// <summary>
        /// The local player's panel shows the chip image and count, while other players show only a
        /// name.
        /// </summary>
        internal void SetCurPlayerIsMe(bool isPlayer)
        {
            m_PlayerChipsImg.gameObject.SetActive(isPlayer);
            m_PlayerChipsImgV.gameObject.SetActive(isPlayer);
            m_PlayerChipsText.gameObject.SetActive(isPlayer);
            m_PlayerChipsTextV.gameObject.SetActive(isPlayer);
            m_PlayerNameText.gameObject.SetActive(!isPlayer);
            m_PlayerNameTextV.gameObject.SetActive(!isPlayer);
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
        /// Fills and shows the panel in one call without animation; the balance comes from the
        /// chips argument, not from the server value.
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
        
        internal void SetPlayerRealChipsFromServer(long realChipsFromServer)
        {
            _curChipsCountFromServer = realChipsFromServer;
        }

        /// <summary>
        /// Applies the stored server balance to the live count and redraws it, animated when
        /// needAni is true.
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
            // A null or empty id maps to head sprite 0; any other text goes through int.Parse,
            // which throws on a non-numeric id.
            int nFaceImgID = 0;
            switch (faceId)
            {
                case null:
                case "":
                    nFaceImgID = 0;
                    break;
                default:
                    nFaceImgID = int.Parse(faceId);
                    break;
            }
            
            Sprite headImg = UGUITools.GetHeadSprite(nFaceImgID);
            
            // The vertical head is only updated together with the horizontal one.
            if (headImg != null && m_PlayerHeadImg != null)
            {
                m_PlayerHeadImg.sprite = headImg;
                if (m_PlayerHeadImgV != null)
                {
                    m_PlayerHeadImgV.sprite = headImg;
                }
            }
        }
        
        /// <summary>
        /// Raises the balance and plays the win sound but leaves the text unchanged until a later
        /// RefreshInfo; a zero or negative count changes nothing.
        /// </summary>
        internal void AddChipsWithoutRefreshUI(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count + " total is " + _curChipsCount));

            if (count > 0)
            {
                SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CREDIT_WIN);
                _curChipsCount += count;
            }
            
            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count + " total is " + _curChipsCount));
        }
        
        internal void AddChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before add chips count is " + count + " total is " + _curChipsCount));

            if (count > 0)
            {
                SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CREDIT_WIN);
                _curChipsCount += count;
                RefreshPlayerChipsWithAni();
            }
            
            Debug.Log(GameConfig.GetColorContent(2, "after add chips count is " + count + " total is " + _curChipsCount));
        }
        
        internal void ReduceChips(long count)
        {
            Debug.Log(GameConfig.GetColorContent(1, "before reduce chips count is " + count + " total is " + _curChipsCount));

            if (count > 0)
            {
                SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CREDIT_CHANGE);
                _curChipsCount -= count;

                // The balance never goes below zero: 300 minus 500 leaves 0.
                if (_curChipsCount < 0)
                {
                    _curChipsCount = 0;
                }
                
                RefreshPlayerChipsWithAni();
            }
            
            Debug.Log(GameConfig.GetColorContent(2, "after reduce chips count is " + count + " total is " + _curChipsCount));
        }

        /// <summary>
        /// True when count lies between 0 and the raw balance inclusive; with 1000 chips, 1000
        /// passes and 1001 fails.
        /// </summary>
        internal bool CheckReduiceChips(long count)
        {
            if (count >= 0 && count <= _curChipsCount)
            {
                return true;
            }

            return false;
        }

        private void RefreshPlayerChips()
        {
            // For example, 50000 raw chips with a RoomType of 10 shows 5000.
            _chipsCountForShow = UIGame17NewConfig.FloatToLong(_curChipsCount / UIGame17NewRoot.Instance.RoomType);

            // Kill(false) stops a running jump without running its completion callback, so the
            // direct text set below is what stays on screen.
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill(false);
            }
            
            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill(false);
            }
            
            if(m_PlayerChipsText != null)
            {
                m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
            }
            
            if(m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
            }
            UpdateTextLength();
        }
        
        private void RefreshPlayerChipsWithAni()
        {
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill(false);
            }
            
            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill(false);
            }
            
            _chipsCountForShow = UIGame17NewConfig.FloatToLong(_curChipsCount / UIGame17NewRoot.Instance.RoomType);

            long fromValue = 0;
            // The jump starts from the number now in the horizontal text with commas removed, or
            // from 0 if that text doesn't parse; both panels use this same start value.
            long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out fromValue);
            
            if (m_PlayerChipsText)
            {
                _textJumpTweener = UIGame17NewConfig
                    .DoTextJump(m_PlayerChipsText, fromValue, _chipsCountForShow)
                    .OnComplete(() =>
                    {
                        // Clearing the reference stops the resizing in Update, and the exact final
                        // text is written before one last resize.
                        _textJumpTweener = null;
                        m_PlayerChipsText.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
                        UpdateTextLength();
                    });
            }
            
            if (m_PlayerChipsTextV)
            {
                _textJumpTweenerV = UIGame17NewConfig
                    .DoTextJump(m_PlayerChipsTextV, fromValue, _chipsCountForShow)
                    .OnComplete(() =>
                    {
                        _textJumpTweenerV = null;
                        m_PlayerChipsTextV.text = MoneyConvert.GetThousandsSeparator(_chipsCountForShow);
                    });
            }
            
        }

        private void Update()
        {
            if (_textJumpTweener != null)
            {
                // Resizing every fifth frame keeps the background in step with the changing number
                // during a jump.
                if (Time.frameCount % 5 == 0)
                {
                    UpdateTextLength();
                }
            }
        }

        /// <summary>
        /// Fits the horizontal text to its preferred width plus 5, and the background to that plus
        /// 80 for chips or plus 40 for a name; a chip text 120 wide gives 125 and 205. The vertical
        /// texts aren't resized.
        /// </summary>
        private void UpdateTextLength()
        {
            if (m_PlayerChipsText.gameObject.activeSelf)
            {
                Vector2 curSizeDelta = m_PlayerChipsText.rectTransform.sizeDelta;
                curSizeDelta.x = m_PlayerChipsText.preferredWidth + 5;
                m_PlayerChipsText.rectTransform.sizeDelta = curSizeDelta;
                
                m_PlayerTextBg.sizeDelta = new Vector2(curSizeDelta.x + 80, m_PlayerTextBg.sizeDelta.y);
            }
            else if (m_PlayerNameText.gameObject.activeSelf)
            {
                Vector2 curSizeDelta = m_PlayerNameText.rectTransform.sizeDelta;
                curSizeDelta.x = m_PlayerNameText.preferredWidth + 5;
                m_PlayerNameText.rectTransform.sizeDelta = curSizeDelta;
                
                m_PlayerTextBg.sizeDelta = new Vector2(curSizeDelta.x + 40, m_PlayerTextBg.sizeDelta.y);
            }
        }
    }
}
