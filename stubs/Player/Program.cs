// A stand-in for the Unity player: it creates the first scene's object (Boot) and runs frames,
// sixty a second, until Ctrl-C, Application.Quit or the frame count given on the command line.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Player
{
    public static void Main(string[] args)
    {
        long frames = args.Length > 0 ? long.Parse(args[0]) : long.MaxValue;
        bool stop = false;
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop = true; };

        GameObject boot = new GameObject("Boot");
        boot.AddComponent<Boot>();

        const float frameTime = 1f / 60f;
        Stopwatch clock = Stopwatch.StartNew();
        for (long i = 0; i < frames && !stop && !EngineLoop.QuitRequested; i++)
        {
            EngineLoop.Step(frameTime);
            int wait = (int)((i + 1) * frameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
    }
}
