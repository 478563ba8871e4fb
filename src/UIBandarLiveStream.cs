/*
 * Drives a live video panel backed by a UniversalMediaPlayer on the same object. MyStart wires
 * three buttons and shows a waiting texture, and the play, refresh, focus and pause paths stop or
 * restart playback. Update slides the button strip out after a timeout and shows or hides an
 * offline notice from the player's playing state and a waiting flag, asking UIGame8Root for its
 * countdown each frame the notice is up. Starting playback also shows a network tip for a few
 * seconds through one restartable coroutine.
 */
using DG.Tweening;
using UMP;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UniversalMediaPlayer))]
public class UIBandarLiveStream : MonoBehaviour
{
    /// <summary>
    /// Tracks whether m_LiveOffInfoGo is shown; it starts true so the first Update can hide it.
    /// </summary>
    private bool IsShowLiveOffText = true;
    [SerializeField] private GameObject m_LiveOffInfoGo = null;
    [SerializeField] private GameObject m_NetTipsRootGo = null;
    [SerializeField] private Button m_VedioPlayButton = null;
    [SerializeField] private Button m_VedioRefreshButton = null;
    [SerializeField] private Button m_LiveStreamButtom = null;
    [SerializeField] private RectTransform m_MoveVideoRoot = null;
    [SerializeField] private Texture2D m_WaiteTexture = null;
    private UniversalMediaPlayer m_UMPPlayer = null;
    private RawImage m_RawImage = null;
    /// <summary>
    /// True from a play request until the player reports IsPlaying; while true the offline notice
    /// stays hidden.
    /// </summary>
    private bool IsShowWaiteTexture;

    private readonly float VedioButtonShowTime = 10f;
    private readonly float VideoButtonHideX = 60f;
    private float CurButtonShowTime = 0f;
    private bool IsVedioButtonShow = false;
    private float ShowTweenTime = 0.3f;
    private Tweener VideoButtonTweener = null;
    private float WaitTipsShowTime = 3f;
    private Coroutine ShowNetTipsCor = null;

    /// <summary>
    /// Until this assigns m_UMPPlayer, Update only runs the button timer. Each call adds another
    /// set of click listeners.
    /// </summary>
    internal void MyStart()
    {
        m_UMPPlayer = GetComponent<UniversalMediaPlayer>();
        m_RawImage = GetComponent<RawImage>();
        m_VedioPlayButton.transform.parent.localPosition = new Vector2(VideoButtonHideX, 0);
        m_VedioPlayButton.onClick.AddListener(HandleVedioPlayButtonClick);
        m_VedioRefreshButton.onClick.AddListener(HandleVedioRefreshButtonClick);
        m_LiveStreamButtom.onClick.AddListener(() =>
         {
             if (IsVedioButtonShow)
             {
                 VideoButtonMove(VideoButtonHideX);
                 IsVedioButtonShow = false;
             }
             else
             {
                 VideoButtonMove(0);
                 IsVedioButtonShow = true;
                 // Showing arms the auto-hide deadline in real time, e.g. a tap at 100 s hides the
                 // strip after 110 s.
                 CurButtonShowTime = Time.realtimeSinceStartup + VedioButtonShowTime;
             }
         });
        m_NetTipsRootGo.SetActive(false);
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    private void Update()
    {
        if (IsVedioButtonShow && CurButtonShowTime < Time.realtimeSinceStartup)
        {
            IsVedioButtonShow = false;
            VideoButtonMove(VideoButtonHideX);
        }
        if (m_UMPPlayer != null && m_LiveOffInfoGo != null)
        {
            if (m_UMPPlayer.IsPlaying)
            {
                IsShowWaiteTexture = false;
            }
            // Hides the notice while the stream plays or a play request still waits for frames,
            // and shows it again only when neither holds, such as after a stop with no pending
            // request.
            if (m_UMPPlayer.IsPlaying && IsShowLiveOffText ||
                (IsShowLiveOffText && IsShowWaiteTexture))
            {
                m_LiveOffInfoGo.SetActive(false);
                IsShowLiveOffText = false;
            }
            else if (!m_UMPPlayer.IsPlaying && !IsShowLiveOffText && !IsShowWaiteTexture)
            {
                m_LiveOffInfoGo.SetActive(true);
                IsShowLiveOffText = true;
            }
            if (IsShowLiveOffText)
            {
                BandarDaDuCountD();
            }
        }
    }
    private void OnDestroy()
    {
        m_VedioPlayButton.onClick.RemoveAllListeners();
        m_VedioRefreshButton.onClick.RemoveAllListeners();
        m_LiveStreamButtom.onClick.RemoveAllListeners();
        if (m_UMPPlayer != null)
        {
            m_UMPPlayer.Stop();

        }
        m_UMPPlayer = null;
        m_VedioPlayButton = null;
        m_VedioRefreshButton = null;
        m_LiveStreamButtom = null;
        if (ShowNetTipsCor != null)
        {
            StopCoroutine(ShowNetTipsCor);
        }
        ShowNetTipsCor = null;
    }
    /// <summary>
    /// Regaining focus restarts playback, unless the player turned it off, and shows the waiting
    /// texture until frames arrive; pausing stops it and clears the image.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus && m_RawImage.enabled)
        {
            m_UMPPlayer.Play();
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
            IsShowWaiteTexture = false;
        }
    }

    internal void OnPathPrepared(string address, bool playImmediately)
    {
        // Forwards only a different address, so passing the current path again does not reload the
        // stream.
        if (m_UMPPlayer.Path.CompareTo(address) != 0)
        {
            m_UMPPlayer.OnPathPrepared(address, playImmediately);
        }
    }

    private void HandleVedioPlayButtonClick()
    {
        if (m_UMPPlayer.IsPlaying)
        {
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
            // A disabled RawImage marks the stream as stopped from this button, which
            // OnApplicationFocus checks before restarting.
            m_RawImage.enabled = false;
            IsShowWaiteTexture = false;
        }
        else
        {
            ShowNetTips();
            m_UMPPlayer.Play();
            m_RawImage.enabled = true;
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    private void BandarDaDuCountD()
    {
        if (UIGame8Root.GetInstance() != null)
        {
            UIGame8Root.GetInstance().ShowTimeDown();
        }
    }

    private void HandleVedioRefreshButtonClick()
    {
        ShowNetTips();
        // Stopping first makes Play reconnect even when the stream is already running.
        m_UMPPlayer.Stop();
        m_RawImage.enabled = true;
        m_UMPPlayer.Play();
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    /// <summary>
    /// Kills any running slide so a toggle or the timeout starts from the current x, then snaps to
    /// the exact x with y of 0 on completion; the parameter is an x target.
    /// </summary>
    private void VideoButtonMove(float moveY)
    {
        if (VideoButtonTweener != null)
        {
            VideoButtonTweener.Kill();
            VideoButtonTweener = null;
        }
        VideoButtonTweener = m_MoveVideoRoot.DOLocalMoveX(moveY, ShowTweenTime).OnComplete(() =>
        {
            m_MoveVideoRoot.localPosition = new Vector2(moveY, 0);
        });
    }

    private void ShowNetTips()
    {
        // Restarting resets the 3-second timer so an earlier run cannot hide the tip early.
        if (ShowNetTipsCor != null)
        {
            StopCoroutine(ShowNetTipsCor);
        }
        ShowNetTipsCor = StartCoroutine(IEShowNetTips());
    }

    private System.Collections.IEnumerator IEShowNetTips()
    {
        m_NetTipsRootGo.SetActive(true);
        yield return new WaitForSeconds(WaitTipsShowTime);
        m_NetTipsRootGo.SetActive(false);
        // Clearing the handle lets ShowNetTips and OnDestroy skip stopping a finished coroutine.
        ShowNetTipsCor = null;
    }
}
