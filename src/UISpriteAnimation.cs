using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Frame animation on the Image of its GameObject: once played, Update shows SpriteFrames one after
/// another, FPS frames a second. curDelegete receives the index of each frame shown. At the end a
/// Loop animation starts over; any other stops on its last frame.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    public delegate void CurDelegete(int idx);

    public CurDelegete curDelegete;

    public List<Sprite> SpriteFrames = new List<Sprite>();
    public float FPS = 5;
    public bool Loop = false;

    /// <summary>
    /// When set, the frames run back to the first one after the last instead of starting over.
    /// </summary>
    protected bool mBackToStart = false;

    private bool mIsPlaying = false;
    private bool mForward = true;
    private bool mSetNativeSize = false;
    private int mCurFrame = 0;
    private float mDelta = 0;

    public bool IsPlaying
    {
        get { return mIsPlaying; }
    }

    public int FrameCount
    {
        get { return SpriteFrames == null ? 0 : SpriteFrames.Count; }
    }

    /// <summary>
    /// Shows the first frame and plays on from it. With bSetNativeSize the Image takes each frame's
    /// own size.
    /// </summary>
    public void PlayFromStart(bool bSetNativeSize = false)
    {
        Play(bSetNativeSize, false);
    }

    /// <summary>
    /// Plays to the last frame and back to the first; with Loop it keeps going back and forth.
    /// </summary>
    public void PlayFromStartBackToStart()
    {
        Play(false, true);
    }

    public void Stop()
    {
        mIsPlaying = false;
        mCurFrame = 0;
        mDelta = 0;
    }

    /// <summary>
    /// Shows the last frame at once, without playing.
    /// </summary>
    public void ShowInEnd()
    {
        mIsPlaying = false;
        if (FrameCount > 0)
        {
            ShowFrame(FrameCount - 1);
        }
    }

    public void SetColor(Color color)
    {
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.color = color;
        }
    }

    private void Play(bool bSetNativeSize, bool bBackToStart)
    {
        mSetNativeSize = bSetNativeSize;
        mBackToStart = bBackToStart;
        mForward = true;
        mDelta = 0;
        mIsPlaying = FrameCount > 0;
        if (mIsPlaying)
        {
            ShowFrame(0);
        }
    }

    private void Update()
    {
        if (!mIsPlaying || FPS <= 0)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float interval = 1f / FPS;
        while (mIsPlaying && mDelta >= interval)
        {
            mDelta -= interval;
            NextFrame();
        }
    }

    private void NextFrame()
    {
        int count = FrameCount;
        if (count == 0)
        {
            mIsPlaying = false;
            return;
        }
        int next = mCurFrame + (mForward ? 1 : -1);
        if (next >= count)
        {
            if (mBackToStart && count > 1)
            {
                mForward = false;
                next = count - 2;
            }
            else if (Loop)
            {
                next = 0;
            }
            else
            {
                mIsPlaying = false;
                return;
            }
        }
        else if (next < 0)
        {
            if (!Loop)
            {
                mIsPlaying = false;
                return;
            }
            mForward = true;
            next = count > 1 ? 1 : 0;
        }
        ShowFrame(next);
    }

    private void ShowFrame(int idx)
    {
        mCurFrame = idx;
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.sprite = SpriteFrames[idx];
            if (mSetNativeSize)
            {
                image.SetNativeSize();
            }
        }
        if (curDelegete != null)
        {
            curDelegete(idx);
        }
    }
}
