/*
 * Lays out a row of dot images, optionally over a row of background dots, and shows the first N of
 * them. Awake saves the parent's starting local position and clones m_MaxCount foreground images.
 * When Is_BG is set, it also clones background images and lays them out once, centered, at full
 * count. RefreshNode then positions and activates the first count foreground images and hides the
 * rest. In centered mode it also moves the shared parent. Create and Clear repeat these steps from
 * the context menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UINodeHelper : MonoBehaviour {

    public bool Is_BG;
    public Sprite m_NodeImageName;
    public Sprite m_NodeBGImageName;
    public Vector2 m_ImageSize;
    public Vector2 m_ImageBGSize;
    /// <summary>
    /// 点的间距
    /// </summary>
    public float m_ImageDistance;
    public float m_ImageBGDistance;
    public Transform m_ImageFather;
    public GameObject objIamgePrefab;
    public int m_MaxCount;
    public NodeType m_NodeType;

    List<Image> m_ImageList = new List<Image>();
    List<Image> m_ImageBGList = new List<Image>();
    /// <summary>
    /// Parent position before any even-count shift; RefreshNode and Clear restore from it.
    /// </summary>
    Vector3 m_FatherPosBackUp;
    #region 初始化
    void Awake () {
        m_FatherPosBackUp = m_ImageFather.localPosition;
        if (Is_BG)
        {
            CreateImageList(m_MaxCount, m_NodeBGImageName.name, ref m_ImageBGList, m_ImageBGSize);
            ShowImageList(m_MaxCount, m_ImageBGList,m_ImageBGDistance,NodeType.居中两边增加);
        }
        CreateImageList(m_MaxCount, m_NodeImageName.name, ref m_ImageList, m_ImageSize);
    }

    public void RefreshNode (int _count) {
        if (m_NodeType == NodeType.居中两边增加) {
            // With an even count the centered layout sits half a step left of center. Moving the
            // parent right by half of the distance plus the image width re-centers it. Background
            // dots share this parent, so they move too.
            if (_count % 2 == 0) {
                m_ImageFather.localPosition = new Vector3(m_FatherPosBackUp.x + (m_ImageDistance + m_ImageSize.x)/2, m_FatherPosBackUp.y, m_FatherPosBackUp.z);
            } else {
                m_ImageFather.localPosition = m_FatherPosBackUp;
            }
        }
        ShowImageList(_count, m_ImageList, m_ImageDistance, m_NodeType);
    }

    void CreateImageList (int _count, string _imageName, ref List<Image> _list, Vector2 _size) {
        // Clearing drops only the references; clones from an earlier call are not destroyed here.
        _list.Clear();
        // The prefab object itself receives the size and sprite before cloning, so every clone
        // inherits them. The sprite is looked up by the Sprite field's name.
        objIamgePrefab.GetComponent<RectTransform>().sizeDelta = _size;
        ImageUtil.SetSprite(objIamgePrefab.GetComponent<Image>(), _imageName);

        GameObject tempObj;
        Image temp;
        for (int i = 0; i < _count;i++) {
            tempObj = GameObject.Instantiate(objIamgePrefab);
            tempObj.transform.parent = m_ImageFather;
            temp = tempObj.GetComponent<Image>();
            _list.Add(temp);
        }
    }

    void ShowImageList (int _count, List<Image> _listImage, float _distance ,NodeType _type) {
        if (_listImage != null && _listImage.Count > 0) {
            GameObject tempObj;
            // The step between dots is the distance plus the first image's width; all images in a
            // list are assumed to share that width.
            Vector2 tempSize = _listImage[0].GetComponent<RectTransform>().sizeDelta;
            int tempListCount = _listImage.Count;
            float tempY = 0;
            for (int i = 0; i < tempListCount; i++) {
                tempObj = _listImage[i].gameObject;
                if (i < _count) {
                    switch (_type) {
                        case NodeType.居中两边增加:
                            // Centered: x = (i - count/2) * step. With count 3 and step 50 the
                            // dots land at -50, 0 and 50. With count 4 they land at -100, -50, 0
                            // and 50, which is why RefreshNode shifts even counts by +25.
                            tempY = (i - Mathf.FloorToInt(_count / 2))*(_distance + tempSize.x);
                            tempObj.transform.localPosition = new Vector3(tempY,0,0);
                            break;
                        case NodeType.左对齐向右增加:
                            // Uses the full list size rather than count, so slots stay fixed and
                            // dots fill from the left. With 5 slots, a step of 50 and count 2, the
                            // dots at -100 and -50 are shown.
                            tempY = (i - Mathf.FloorToInt(tempListCount / 2))*(_distance + tempSize.x);
                            tempObj.transform.localPosition = new Vector3(tempY,0,0);
                            break;
                    }
                    // Scale and rotation are reset because reparenting in CreateImageList keeps
                    // world values.
                    tempObj.transform.localScale = Vector3.one;
                    tempObj.transform.localEulerAngles = Vector3.zero;
                    tempObj.SetActive(true);
                } else {
                    tempObj.SetActive(false);
                }
            }
        }
    }
#endregion

#region 测试方法
    [ContextMenu("测试生成")]
    public void Create () {
        m_FatherPosBackUp = m_ImageFather.localPosition;
        if (Is_BG) {
            CreateImageList(m_MaxCount, m_NodeBGImageName.name, ref m_ImageBGList, m_ImageBGSize);
            ShowImageList(m_MaxCount, m_ImageBGList, m_ImageBGDistance, NodeType.居中两边增加);
        }
        CreateImageList(m_MaxCount, m_NodeImageName.name, ref m_ImageList, m_ImageSize);
        RefreshNode(m_MaxCount);
    }

    [ContextMenu("测试清楚")]
    public void Clear () {
        // DestroyImmediate is used so the clones are also removed when this runs from the editor
        // context menu outside play mode.
        m_ImageFather.localPosition = m_FatherPosBackUp;
        foreach (var item in m_ImageBGList) {
            DestroyImmediate(item.gameObject);
        }
        foreach (var item in m_ImageList) {
            DestroyImmediate(item.gameObject);
        }
        m_ImageList.Clear();
        m_ImageBGList.Clear();
    }
    #endregion
}
