/*
 * Spawns kick items from MapManager under this object, one every 0.3 seconds, each in a random
 * lane and farther behind than the last.
 */
using UnityEngine;
using System.Collections;

public class RandomObstacle : MonoBehaviour
{
    public int MaxNum = 10;
    private void OnEnable()
    {
        StartCoroutine("CreateObstacles");
    }

    IEnumerator CreateObstacles()
    {
        // Starts at 1 and stops before MaxNum, so MaxNum 10 yields 9 items.
        for (int i = 1; i < MaxNum; i++)
        {
			GameObject obj = MapManager.Instance.GetKickItem();
            obj.AddComponent<OnDisableDestroy>();
            obj.transform.parent = transform;
            if (obj.name.Equals("上跳"))
            {
                // x is -15, 0 or 15 because the integer Random.Range excludes 3; z = -i*(150-i),
                // e.g. -149 for i 1 and -1269 for i 9. The height depends on the item's name.
                obj.transform.localPosition = new Vector3(15 * (Random.Range(0, 3) - 1), 6.7f, -i * (150 - i));
            }
            else if (obj.name.Equals("下滑"))
            {
                obj.transform.localPosition = new Vector3(15 * (Random.Range(0, 3) - 1), 14.8f, -i * (150 - i));
            }
            else if (obj.name.Equals("堵死"))
            {
                obj.transform.localPosition = new Vector3(15 * (Random.Range(0, 3) - 1), 8.5f, -i * (150 - i));
            }
            else
                obj.transform.localPosition = new Vector3(15 * (Random.Range(0, 3) - 1), 0.0f, -i * (150 - i));
            obj.transform.localRotation = Quaternion.Euler(0, 180, 0);
            yield return new WaitForSeconds(0.3f);
        }
    }
}
