/*
 * Drives UISpriteAnimation directly with EngineLoop steps. A helper builds an Image and the
 * animation with one-pixel sprite frames at 10 FPS, and records each frame index that the
 * animation reports through curDelegete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UISpriteAnimationTests
{
    private static UISpriteAnimation MakeAnimation(int frameCount, out Image image, List<int> shown)
    {
        GameObject go = new GameObject("ani");
        image = go.AddComponent<Image>();
        UISpriteAnimation ani = go.AddComponent<UISpriteAnimation>();
        for (int i = 0; i < frameCount; i++)
        {
            ani.SpriteFrames.Add(Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
        }
        // At 10 FPS a frame lasts 0.1 s, which is why the tests step by 0.1 s.
        ani.FPS = 10;
        ani.curDelegete += idx => shown.Add(idx);
        return ani;
    }

    [Fact]
    public void PlayFromStartStepsEachFrameByFpsAndStopsOnTheLast()
    {
        EngineLoop.Reset();
        List<int> shown = new List<int>();
        Image image;
        UISpriteAnimation ani = MakeAnimation(3, out image, shown);

        ani.PlayFromStart();
        // A first step of half a frame shows only frame 0.
        EngineLoop.Step(0.05f);
        Assert.Equal(new[] { 0 }, shown);
        // Five more 0.1 s steps would go past frame 2, yet the list stops at 2 and playing ends,
        // since Loop is off.
        for (int i = 0; i < 5; i++)
        {
            EngineLoop.Step(0.1f);
        }

        Assert.Equal(new[] { 0, 1, 2 }, shown);
        Assert.False(ani.IsPlaying);
        Assert.Same(ani.SpriteFrames[2], image.sprite);
    }

    [Fact]
    public void BackToStartTurnsAtTheLastFrameAndLoopKeepsGoing()
    {
        EngineLoop.Reset();
        List<int> shown = new List<int>();
        Image image;
        UISpriteAnimation ani = MakeAnimation(3, out image, shown);
        ani.Loop = true;

        ani.PlayFromStartBackToStart();
        for (int i = 0; i < 6; i++)
        {
            EngineLoop.Step(0.1f);
        }

        // Order runs 0 up to 2, back down to 0, then with Loop set upward again to 2, and the
        // animation is still playing.
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1, 2 }, shown);
        Assert.True(ani.IsPlaying);
    }
}
