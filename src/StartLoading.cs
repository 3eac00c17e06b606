/*
 * Plays let_2.mp4 full screen, then asynchronously loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class StartLoading : MonoBehaviour {
    void Start()
    {
        Handheld.PlayFullScreenMovie("let_2.mp4", Color.black, FullScreenMovieControlMode.Full);
        SceneManager.LoadSceneAsync(1);
    }
}
