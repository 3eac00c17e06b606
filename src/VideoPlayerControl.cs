/*
 * Plays the StreamingAssets file named videoName plus ".mp4" through this object's VideoPlayer, if
 * there is one, starting in Awake.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoPlayerControl : MonoBehaviour
{
    public string videoName;

    VideoPlayer player;

	void Awake () 
    {
        player = GetComponent<VideoPlayer>();
        if(player != null)
        {
            player.url = Application.streamingAssetsPath + "/" + videoName + ".mp4";
            player.Prepare();
            player.Play();
        }
	}
}
