/*
 * Spins the object around the world up axis at 360 degrees per second, but only while the time
 * since it was last enabled lies strictly between starttime and endtime.
 */
using UnityEngine;

public class lipinrotate : MonoBehaviour {
    float mTime;                            //启用时的时间
    public float starttime;                 //起始时间
    public float endtime;                   //终止时间
    public float[] endtimes = new float[10];//构建数组
    public int[] speed = new int[10];       //速度

    void OnEnable()
    {
        mTime = Time.time;  //记录启用时间
    }

    void Update()
    {
        if (Time.time - mTime > starttime && Time.time - mTime < endtime) //如果实际时间大于起始时间，小于终止时间，则运动
            transform.Rotate(Vector3.up * Time.deltaTime * 360, Space.World);

    }
}
