/*
 * Shows broadcast messages from the lobby's shared queue as scrolling text in both a horizontal
 * and a vertical banner. Update polls every tenth frame, and CheckPlay dequeues one message when
 * nothing is playing. A message is kept only if it starts with '0' or with the current game id.
 * The id's length in characters is then stripped, and extra filters apply for games "7" and "17".
 * Play shows the part before '^'. When the tween finishes, bPlaying is cleared and the next
 * message is tried, and the banner is hidden if none is accepted.
 */
using System.Collections.Generic;
using Game7;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UIBroadcastForVertical : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ShowRootH;
    [SerializeField]
    private GameObject m_ShowRootV;
    [SerializeField]
    private Text m_ValueTextH;
    [SerializeField]
    private Text m_ValueTextV;

    private bool bPlaying;
    private Tweener _showHTw;
    private Tweener _showVTw;

    /// <summary>
    /// "-1" means unset. Start replaces it with the active scene name, which becomes the prefix
    /// that messages are matched against.
    /// </summary>
    public string mCurGameId = "-1";

    private void Start()
    {
        if (mCurGameId == "-1")
        {
            mCurGameId = SceneManager.GetActiveScene().name;
        }
    }

    private void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            CheckPlay();
        }
    }
    /// <summary>
    /// A message that is dequeued and then rejected is consumed; the next attempt comes ten frames
    /// later or when a tween finishes.
    /// </summary>
    private bool CheckPlay()
    {
        if (LobbyManager.GetInstance().msgQueue.Count > 0 && !bPlaying)
        {

            string playContent = LobbyManager.GetInstance().msgQueue.Dequeue();

            if (string.IsNullOrEmpty(playContent))
                return false;

            // The message must be at least as long as the id. With id "7", a message "724…"
            // matches and becomes "24…". A message starting with '0' skips the id test, but the
            // same number of leading characters is still removed.
            string strFormat = playContent.Substring(0, mCurGameId.Length);

            if (playContent[0] != '0' && strFormat != mCurGameId)
            {
                playContent = null;
                return false;
            }
            playContent = playContent.Remove(0, mCurGameId.Length);

            if (!CheckForNumbergame(ref playContent))
                return false;
            if (!CheckForFiveDragon(ref playContent))
                return false;
            bPlaying = true;
            Play(playContent);
            return true;
        }
        return false;
    }
    /// <summary>
    /// For game "6", the text after '^' is passed to the win sound. Any running tweens are killed
    /// before both banners restart.
    /// </summary>
    public void Play(string content)
    {
        var mixContent = content.Split('^');
        if (mCurGameId.CompareTo("6") == 0 && mixContent.Length >= 2)
        {
            if (UIGame6Root.GetInstance() != null)
                UIGame6Root.GetInstance().PlayOtherWinPlaySound(mixContent[1]);
        }

        if (_showHTw != null) TweenExtensions.Kill(_showHTw);
        if (_showVTw != null) TweenExtensions.Kill(_showVTw);

        _showHTw = LetTextMove(m_ValueTextH, m_ShowRootH, mixContent[0]);
        _showVTw = LetTextMove(m_ValueTextV, m_ShowRootV, mixContent[0]);
    }
    public void Push(string msgInfo)
    {
    }

    private void OnDestroy()
    {
        m_ValueTextH = null;
        m_ValueTextV = null;
    }

    /// <summary>
    /// Both banners use the width of the horizontal text's parent. The distance is the text width +
    /// root width + 100 px, and the duration is distance / 60, about 60 px per second. For example,
    /// root 800 and text 400 give 1300 px and about 21.7 s per loop. The tween runs three loops
    /// from root width + 50 to minus (text width + 50).
    /// </summary>
    private Tweener LetTextMove(Text showText, GameObject showRoot, string showContent)
    {
        if (showText == null || showRoot == null)
            return null;
        showRoot.SetActive(true);

        showText.text = showContent;
        float sRootWidth = m_ValueTextH.transform.parent.GetComponent<RectTransform>().rect.width;

        float epsWidth = 100;
        float distWidth = m_ValueTextH.preferredWidth + sRootWidth + epsWidth;//px
        float simTime = distWidth / 60;
        float beginPosX = sRootWidth + epsWidth / 2;
        float endPosX = -(showText.preferredWidth + epsWidth / 2);
        Vector3 vv = showText.rectTransform.anchoredPosition;
        vv.x = beginPosX;
        showText.rectTransform.anchoredPosition = vv;

        return showText.rectTransform
            .DOAnchorPosX(endPosX, simTime)
            .SetEase(Ease.Linear)
            .SetLoops(3)
            .OnComplete(() =>
            {
                bPlaying = false;
                if (!CheckPlay())
                {
                    showRoot.SetActive(false);
                }
            });
    }
    /// <summary>
    /// For game "7", the two characters after the id choose a table type: "24", "36" or "50" must
    /// match the current table, "00" matches any table, and anything else is dropped. Those two
    /// characters are then removed.
    /// </summary>
    private bool CheckForNumbergame(ref string playContent)
    {
        bool bRet = true;
        if (mCurGameId.Equals("7"))
        {
            if (playContent.StartsWith("24"))
            {
                if (UIGame7Root.Instance.CurTableType != enTableType.T24)
                {
                    playContent = null;
                    bRet = false;
                }
            }
            else if (playContent.StartsWith("36"))
            {
                if (UIGame7Root.Instance.CurTableType != enTableType.T36)
                {
                    playContent = null;
                    bRet = false;
                }
            }
            else if (playContent.StartsWith("50"))
            {
                if (UIGame7Root.Instance.CurTableType != enTableType.T50)
                {
                    playContent = null;
                    bRet = false;
                }
            }
            else if (playContent.StartsWith("00"))
            {
                bRet = true;
            }
            else
            {
                playContent = null;
                bRet = false;
            }
            if (playContent != null)
                playContent = playContent.Remove(0, 2);
        }
        return bRet;
    }
    /// <summary>
    /// For game "17", the text before the first backtick goes to the win sound, and only the second
    /// segment is shown. Without a backtick, the whole text is shown. This check never rejects a
    /// message.
    /// </summary>
    private bool CheckForFiveDragon(ref string playContent)
    {
        bool bRet = true;
        if (mCurGameId.Equals("17"))
        {
            string[] arr = playContent.Split('`');
            if (arr.Length > 1)
            {
                if (Game17.UIGame17Root.Instance != null)
                {
                    Game17.UIGame17Root.Instance.PlayOtherWinPlaySound(arr[0]);
                }
                playContent = arr[1];
            }
            else
            {
                playContent = arr[0];
            }
        }
        return bRet;
    }
}
