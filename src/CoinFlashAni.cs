/*
 * Plays a coin burst as a coroutine. Each of totalWave waves clones coinPrefab singleCount times
 * under this transform, at a random local point inside createRect, then waits timeSnap seconds.
 * With totalWave 3 and singleCount 5, that gives 15 coins in three bursts.
 */
using UnityEngine;
using System.Collections;

public class CoinFlashAni : MonoBehaviour
{

    /// <summary>
    /// 每一阶段飞几个
    /// </summary>
    public int singleCount;
    //阶段数
    public int totalWave;
    /// <summary>
    /// 时间间隔
    /// </summary>
    public float timeSnap;
    /// <summary>
    /// 区域内部分成多个球飞出
    /// </summary>
    public Rect createRect;
    /// <summary>
    /// 硬币的预设
    /// </summary>
    public GameObject coinPrefab;

    public void ShowCoinAni()
    {
        // The coroutine is started by its name string, so it can also be stopped by that name.
        StartCoroutine("ShowAni");
    }
    IEnumerator ShowAni()
    {
        for (int i = 0; i < totalWave; i++)
        {
            for (int j = 0; j < singleCount; j++)
            {
                GameObject go = Instantiate(coinPrefab) as GameObject;
                go.SetActive(true);
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(UnityEngine.Random.Range(createRect.xMin, createRect.xMax), UnityEngine.Random.Range(createRect.yMin, createRect.yMax), 0);
                // Records the random spawn point as the tween's start, so each coin flies from
                // where it appeared.
                go.GetComponent<TweenPosition>().SetStartToCurrentValue();
            }
            yield return new WaitForSeconds(timeSnap);
        }
        yield return null;
    }
}
