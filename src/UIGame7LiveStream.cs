/*
 * Controls a live video view played by the UMP.UniversalMediaPlayer on the same object and shown
 * through its RawImage. MyStart caches the player and image, wires the buttons and shows the
 * waiting texture; until it runs, Update skips the player checks. The play, refresh, focus and
 * pause handlers start or stop the player and set IsShowWaiteTexture. Update reads that flag with
 * IsPlaying each frame to show or hide the live-off notice. A toggle button slides the video
 * controls in and out with a tween, and Update slides them out again once their real-time deadline
 * passes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

[RequireComponent(typeof(UMP.UniversalMediaPlayer))]
public class UIGame7LiveStream : MonoBehaviour
{

    [SerializeField]
    private GameObject m_LiveOffInfoGo;
    [SerializeField]
    private GameObject m_NetTipsRootGo;
    [SerializeField]
    private Button m_VedioPlayButton;
    [SerializeField]
    private Button m_VedioRefreshButton;
    [SerializeField]
    private Button m_LiveStreamButtom;
    [SerializeField]
    private RectTransform m_MoveVideoRoot;
    [SerializeField]
    private Texture2D m_WaiteTexture;

    private UMP.UniversalMediaPlayer m_UMPPlayer;
    private RawImage m_RawImage;

    /// <summary>
    /// IsShowLiveOffText mirrors whether m_LiveOffInfoGo was last set active, so Update changes it
    /// only on a transition. IsShowWaiteTexture is true while the waiting texture stands in for
    /// video that has not started.
    /// </summary>
    private bool IsShowLiveOffText = true;
    private bool IsShowWaiteTexture = false;
    /// <summary>
    /// Real-time deadline after which Update hides the shown controls.
    /// </summary>
    private float CurButtonShowTime = 0;
    private bool IsVedioButtonShow = false;
    private readonly float VedioButtonShowTime = 10.0f;
    /// <summary>
    /// Local Y of the controls when hidden; 0 is the shown position.
    /// </summary>
    private readonly float VideoButtonHideY = -50;
    private float ShowTweenTime = 0.3f;
    private float WaitTipsShowTime = 3f;

    private Tweener VideoButtonTweener = null;

    private Coroutine ShowNetTipsCor = null;

    internal void MyStart()
    {
        m_UMPPlayer = GetComponent<UMP.UniversalMediaPlayer>();
        m_RawImage = GetComponent<RawImage>();
        // Controls start in the hidden position.
        m_VedioPlayButton.transform.parent.localPosition = new Vector2(0, VideoButtonHideY);
        m_VedioPlayButton.onClick.AddListener(HandleVedioPlayButtonClick);
        m_VedioRefreshButton.onClick.AddListener(HandleVedioRefreshButtonClick);
        // Toggles the controls; showing them also restarts the 10 second hide deadline.
        m_LiveStreamButtom.onClick.AddListener(() =>
        {
            if (IsVedioButtonShow)
            {
                VideoButtonMove(VideoButtonHideY);
                IsVedioButtonShow = false;
            }
            else
            {
                VideoButtonMove(0);
                IsVedioButtonShow = true;
                CurButtonShowTime = Time.realtimeSinceStartup + VedioButtonShowTime;
            }
        });
        m_NetTipsRootGo.SetActive(false);
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    private void Update()
    {
        // Uses realtimeSinceStartup, so the deadline ignores Time.timeScale.
        if (IsVedioButtonShow && CurButtonShowTime < Time.realtimeSinceStartup)
        {
            IsVedioButtonShow = false;
            VideoButtonMove(VideoButtonHideY);
        }
        if (m_UMPPlayer != null && m_LiveOffInfoGo != null)
        {
            // Once video plays, the waiting texture no longer counts.
            if (m_UMPPlayer.IsPlaying)
            {
                IsShowWaiteTexture = false;
            }
            // The notice is hidden while video plays or the waiting texture shows. It is shown
            // again only when neither holds, such as after the play button stops the video or the
            // app is paused.
            if (m_UMPPlayer.IsPlaying && IsShowLiveOffText || IsShowLiveOffText && IsShowWaiteTexture)
            {
                m_LiveOffInfoGo.SetActive(false);
                IsShowLiveOffText = false;
            }
            else if (!m_UMPPlayer.IsPlaying && !IsShowLiveOffText && !IsShowWaiteTexture)
            {
                m_LiveOffInfoGo.SetActive(true);
                IsShowLiveOffText = true;
            }
        }
    }

    /// <summary>
    /// Stops playback and any running tips coroutine.
    /// </summary>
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
    /// Regaining focus restarts playback behind the waiting texture.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            m_UMPPlayer.Play();
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    /// <summary>
    /// Pausing stops playback and clears the image; with the waiting flag off, Update then shows
    /// the live-off notice.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
            IsShowWaiteTexture = false;
        }
    }

    /// <summary>
    /// Passes a stream address to the player only when it differs from the current Path, so
    /// repeated calls with the same address do not reload it.
    /// </summary>
    internal void OnPathPrepared(string address,  bool playImmediately)
    {
        if (m_UMPPlayer.Path.CompareTo(address) != 0)
        {
            m_UMPPlayer.Path = address;
            m_UMPPlayer.OnPathPrepared(address, playImmediately);
        }
    }

    /// <summary>
    /// Play toggles: stopping clears the image, which lets Update show the notice; starting shows
    /// the network tips for 3 seconds along with the waiting texture.
    /// </summary>
    private void HandleVedioPlayButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        if (m_UMPPlayer.IsPlaying)
        {
            m_UMPPlayer.Stop(false);
            m_RawImage.texture = null;
            IsShowWaiteTexture = false;
        }
        else
        {
            ShowNetTips();
            m_UMPPlayer.Play();
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    /// <summary>
    /// Restarts the stream with a stop and play, with the same tips and waiting texture as starting
    /// playback.
    /// </summary>
    private void HandleVedioRefreshButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        ShowNetTips();
        m_UMPPlayer.Stop();
        m_UMPPlayer.Play();
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    /// <summary>
    /// Kills any running slide without completing it, so the new slide starts from the current
    /// position. On completion the root snaps to x 0 and the target y, with z set to 0 by the
    /// Vector2 conversion.
    /// </summary>
    private void VideoButtonMove(float moveY)
    {
        if (VideoButtonTweener != null)
        {
            VideoButtonTweener.Kill(false);
            VideoButtonTweener = null;
        }
        VideoButtonTweener = m_MoveVideoRoot.DOLocalMoveY(moveY, ShowTweenTime).OnComplete(() =>
        {
            m_MoveVideoRoot.localPosition = new Vector2(0, moveY);
        });
    }

    /// <summary>
    /// Restarting the coroutine makes every call show the tips for a full 3 seconds from now.
    /// </summary>
    private void ShowNetTips()
    {
        if (ShowNetTipsCor != null)
        {
            StopCoroutine(ShowNetTipsCor);
        }
        ShowNetTipsCor = StartCoroutine(IEShowNetTips());
    }

    IEnumerator IEShowNetTips()
    {
        m_NetTipsRootGo.SetActive(true);
        // WaitForSeconds uses scaled time, unlike the controls deadline.
        yield return new WaitForSeconds(WaitTipsShowTime);
        m_NetTipsRootGo.SetActive(false);
        // Clears the handle so ShowNetTips and OnDestroy do not stop a finished coroutine.
        ShowNetTipsCor = null;
    }

}
