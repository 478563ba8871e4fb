using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Drives the Unity stand-in's frames for the tests.
/// </summary>
static class Frames
{
    /// <summary>Steps frames, each with the same short real pause, so that the socket's replies keep up with the engine's time.</summary>
    public static void Run(int count, float deltaTime = 1f / 60f)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Step(deltaTime);
            Thread.Sleep(2);
        }
    }

    /// <summary>
    /// Steps frames, with a short real pause so that the socket's threads can deliver, until done
    /// holds or the seconds of real time run out.
    /// </summary>
    public static bool Until(Func<bool> done, float seconds = 10f)
    {
        DateTime deadline = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > deadline)
            {
                return false;
            }
            EngineLoop.Step(1f / 60f);
            Thread.Sleep(2);
        }
        return true;
    }
}
