/*
 * Applies the Inspector-set scale and local position once in Awake, but only when screen height
 * divided by width is in [1.3, 1.7); for example, 1024 by 768 gives about 1.33.
 */
using UnityEngine;
using UnityEngine.UI;

//ipad放大
public class PictureRectTransformAdaptive : MonoBehaviour
{
    private bool is_Ipad = false;
    [HowinInspectorLabel("pad缩放大小")]
    public Vector3 m_IpadSize;

    [HowinInspectorLabel("pad位置")]
    public Vector3 m_IpadPos;

    void Awake()
    {
        float height_wight = (float)Screen.height / Screen.width;
        if (height_wight >= 1.3f && height_wight < 1.7f)
        {
            transform.localScale = m_IpadSize;
            transform.localPosition = m_IpadPos;
        }

    }

}
