// Stands in for Unity's engine: UnityEngine.Video's VideoPlayer, which keeps its play state and shows nothing.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour, IShownState
    {
        public string url { get; set; } = "";
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        /// <summary>
        /// Prepare and Play take effect at once here, unlike Unity, which prepares the video
        /// asynchronously.
        /// </summary>
        public void Prepare() => isPrepared = true;
        public void Play() { isPrepared = true; isPlaying = true; isPaused = false; Debug.Log("VideoPlayer plays " + url); }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void Stop() { isPlaying = isPaused = false; }
        public string ShownState => isPlaying ? "video " + System.IO.Path.GetFileName(url) : null;
    }
}
