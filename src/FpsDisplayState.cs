/*
 * Measures frames per second while ShowFPS is on and draws the rate as a colored label in the
 * top-right corner. Update counts frames and recomputes the rate once per interval, and OnGUI only
 * reads the last computed value.
 */
using UnityEngine;

public class FpsDisplayState : MonoBehaviour {
    public bool ShowFPS = false;

    public float updateInterval = 0.1f;
    private float lastInterval;
    private int frames = 0;
    private float fps;

    void Awake()
    {

    }

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnGUI()
    {
        if (ShowFPS)
        {
            // Green above 30 FPS, yellow above 15, red otherwise.
            if (fps > 30)
                GUI.color = Color.green;
            else if (fps > 15)
                GUI.color = Color.yellow;
            else
                GUI.color = Color.red;
            string guiStr = "FPS:" + fps.ToString("f0");
            GUI.Label(new Rect(Screen.width - 200, 0, 200, 150), guiStr);
        }
    }

    void Update()
    {
        if (ShowFPS)
        {
            ++frames;
            float timeNow = Time.realtimeSinceStartup;
            if (timeNow > lastInterval + updateInterval)
            {
                // Averages over the elapsed window, so 6 frames in 0.12 s gives 50 FPS. Counting
                // then restarts from timeNow.
                fps = frames / (timeNow - lastInterval);
                frames = 0;
                lastInterval = timeNow;
            }
        }
    }
}
