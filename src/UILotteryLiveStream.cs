/*
 * Runs a live-stream video panel whose UniversalMediaPlayer and RawImage sit on the same object.
 * MyStart has to run first: it caches both components, wires the three buttons and shows the
 * waiting texture, and until then Update only handles the slide-out timer. Play, refresh and path
 * changes restart playback, put up the waiting texture and flash the network tips through one
 * shared coroutine. Each frame Update also shows or hides the live-off info from the playing state
 * and the waiting-texture flag.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UMP;

[RequireComponent(typeof(UniversalMediaPlayer))]
public class UILotteryLiveStream : MonoBehaviour
{
    [SerializeField]
    private GameObject m_LiveOffInfoGo = null;
    [SerializeField]
    private GameObject m_NetTipsRootGo = null;
    [SerializeField]
    private Button m_VedioPlayButton = null;
    [SerializeField]
    private Button m_VedioRefreshButton = null;
    [SerializeField]
    private Button m_LiveStreamButtom = null;
    [SerializeField]
    private RectTransform m_MoveVideoRoot = null;
    [SerializeField]
    private Texture2D m_WaiteTexture = null;

    private UniversalMediaPlayer m_UMPPlayer = null;
    private RawImage m_RawImage = null;
    /// <summary>
    /// Set whenever playback is started and cleared once the player reports playing or playback is
    /// stopped; while set, Update keeps the live-off info hidden even though nothing plays yet.
    /// </summary>
    private bool IsShowWaiteTexture = false;
	private bool IsShowLiveOffText = true;
	private float CurButtonShowTime = 0;
	private readonly float VedioButtonShowTime = 10f;
    private readonly float VideoButtonHideX = 60;
    private bool IsVedioButtonShow = false;
    private float ShowTweenTime = 0.3f;
    private DG.Tweening.Tweener VideoButtonTweener = null;

    Coroutine ShowNetTipsCor = null;
    float WaitTipsShowTime = 3f;

    internal void MyStart()
    {
        m_UMPPlayer = GetComponent<UniversalMediaPlayer>();
        m_RawImage = GetComponent<RawImage>();      
        // The play button's parent starts at the hidden X offset of 60, the same offset the slide
        // tween uses to hide the controls.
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
                // Deadline in unscaled real time, so a tap at 100 s hides the controls at 110 s
                // whatever Time.timeScale is.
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
            // Example: a play tap sets the waiting flag, so the live-off info hides at once; once
            // playing the flag clears, and if the stream later stops the else branch shows the
            // info again. The IsShowLiveOffText checks make each change happen once rather than
            // every frame.
            if ((m_UMPPlayer.IsPlaying && IsShowLiveOffText) || (IsShowLiveOffText && IsShowWaiteTexture))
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

    void OnDestroy()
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

    private void OnApplicationFocus(bool hasFocus)
    {
        // A disabled RawImage means the user stopped playback with the play button, so only an
        // enabled one resumes on regaining focus.
        if (hasFocus && m_RawImage.enabled)
        {
            m_UMPPlayer.Play();
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    internal void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // With the player stopped and the waiting flag cleared, Update's conditions lead to
            // the live-off info being shown.
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
            IsShowWaiteTexture = false;
        }
    }

    internal void OnPathPrepared(string address,bool playImmediately)
    {
        // The same address does nothing; a new one is handed to the player and then restarted
        // through the refresh handler.
        if(m_UMPPlayer.Path.CompareTo(address) != 0)
        {
            m_UMPPlayer.OnPathPrepared(address, playImmediately);
            HandleVedioRefreshButtonClick();
        }
    }

    private void HandleVedioPlayButtonClick()
    {
        // Acts as a toggle; stopping also disables the RawImage, which OnApplicationFocus reads as
        // a user stop.
        if (m_UMPPlayer.IsPlaying)
        {
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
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
        // Stop before Play makes the stream restart even when it is already playing.
        m_UMPPlayer.Stop();
        m_RawImage.enabled = true;
        m_UMPPlayer.Play();
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    private void VideoButtonMove(float moveY)
    {
        // Killing the running tween first keeps rapid toggles from leaving two tweens driving the
        // same position.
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

    void ShowNetTips()
    {
        // Stopping the earlier coroutine restarts the three-second window, so an older one cannot
        // hide the tips early.
        if(ShowNetTipsCor != null)
        {
            StopCoroutine(ShowNetTipsCor);
        }
        ShowNetTipsCor = StartCoroutine(IEShowNetTips());
    }

    IEnumerator IEShowNetTips()
    {
        m_NetTipsRootGo.SetActive(true);
        yield return new WaitForSeconds(WaitTipsShowTime);
        m_NetTipsRootGo.SetActive(false);
        // Clearing the handle marks the coroutine finished, so ShowNetTips and OnDestroy skip
        // stopping it.
        ShowNetTipsCor = null;
    }
}
