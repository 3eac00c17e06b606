/*
 * FadeAndLoadLevel builds a throwaway host object whose coroutine drives the static alpha and
 * fadeColor. The component draws nothing itself, so those two statics are its only output. Alpha
 * rises from 0 to 1, the scene loads, there is an optional wait, then alpha falls back to 0 and
 * the host is destroyed.
 */
using System.Collections;
using UnityEngine;

/// <summary>Fades the screen to a colour, loads a level (none when the name is empty) and fades back.</summary>
public class LevelLoadFade : MonoBehaviour
{
    public static Color fadeColor;
    public static float alpha;

    public static void FadeAndLoadLevel(string level, Color color, float fadeLength, float delayTime)
    {
        GameObject go = new GameObject("LevelLoadFade");
        // The host must survive LoadScene, or the coroutine would stop with alpha left at 1.
        DontDestroyOnLoad(go);
        go.AddComponent<LevelLoadFade>().StartCoroutine(Fade(go, level, color, fadeLength, delayTime));
    }

    static IEnumerator Fade(GameObject go, string level, Color color, float fadeLength, float delayTime)
    {
        fadeColor = color;
        float t = 0;
        while (t < fadeLength)
        {
            t += Time.deltaTime;
            // A zero or negative fadeLength skips this loop entirely; the guard only keeps the
            // division from being by zero.
            alpha = fadeLength > 0 ? Mathf.Clamp01(t / fadeLength) : 1;
            yield return null;
        }
        alpha = 1;
        if (!string.IsNullOrEmpty(level)) UnityEngine.SceneManagement.SceneManager.LoadScene(level);
        if (delayTime > 0) yield return new WaitForSeconds(delayTime);
        // t starts at the value it overshot to, slightly above fadeLength, so the clamp holds
        // alpha at 1 for the first frame or so of the fade back.
        while (t > 0)
        {
            t -= Time.deltaTime;
            alpha = fadeLength > 0 ? Mathf.Clamp01(t / fadeLength) : 0;
            yield return null;
        }
        alpha = 0;
        Destroy(go);
    }
}
