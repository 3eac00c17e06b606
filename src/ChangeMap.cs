/*
 * A trigger that, when the player enters it, asks MapManager to change maps, passing the parent's
 * name and type. It fires once per enable and not when MapManager reports that map as already
 * generated. On disable it strips the last part from a four-part underscore-separated parent name.
 */
using UnityEngine;

public class ChangeMap : MonoBehaviour
{

    /// <summary>
    /// 转接点类型，1表示从战斗跳跃地图，2表示从轨迹跳跃地图，3表示从轨迹2跳跃地图
    /// 消息发给MapManager进行相关的处理
    /// </summary>
    public int type = 1;
    /// <summary>
    /// 转换只触发第一次
    /// </summary>
    private bool isTriggerOver = false;

    private void OnEnable()
    {
        isTriggerOver = false;
    }
    void OnDisable()
    {
        // For example, 'a_b_c_d' joins to 'a_b_c_', and the trailing underscore is then cut,
        // giving 'a_b_c'.
        string[] mesArray = transform.parent.name.Split(new char[] { '_' });
        if (mesArray.Length == 4)
        {
            mesArray[3] = "";
            string name = string.Join("_", mesArray);
            name = name.Substring(0, name.Length - 1);
            transform.parent.name = name;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (MapManager.Instance.isGeneredCurMap(transform.parent.name)) return;
            if (isTriggerOver) return;
            isTriggerOver = true;
            MapManager.Instance.ChangeMap(transform.parent.name, type, true);
        }
    }

}
