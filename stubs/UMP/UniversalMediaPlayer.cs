// A stand-in for Universal Media Player (UMP): the player component of the live-stream pages. It
// holds the stream's path and whether it plays; no stream is opened and no video is decoded.
using UnityEngine;

namespace UMP
{
    public class UniversalMediaPlayer : MonoBehaviour
    {
        public string Path { get; set; } = "";

        public bool IsPlaying { get; private set; }

        // Takes the path of a stream that is ready, and plays it at once if asked.
        public void OnPathPrepared(string path, bool playImmediately)
        {
            Path = path ?? "";
            if (playImmediately)
                Play();
        }

        // Plays the current path; with no path there is nothing to play.
        public void Play()
        {
            IsPlaying = Path.Length > 0;
        }

        // Stops playing; with no frames decoded there is no video texture to clear.
        public void Stop(bool clearVideoTexture = true)
        {
            IsPlaying = false;
        }
    }
}
