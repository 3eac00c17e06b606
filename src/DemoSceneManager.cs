/*
 * Controls the 3D showcase scene behind the role UI: the role model, a second bear model, camera
 * moves, floor lighting and a delayed start-game sequence. The lazily created singleton loads one
 * of two prefabs. Role ids arrive either offset by 100 or zero-based; model setup normalises them
 * upward and animation lookup normalises them down. ShowRoleModel must run first, since it caches
 * the Animation and control components that the play methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DemoSceneManager : MonoBehaviour
{
    #region 属性

    private static DemoSceneManager instance;
    /// <summary>
    /// The first access instantiates the IPTV or standard prefab from Resources, chosen by
    /// GameHelper.IsIptv, and keeps its component.
    /// </summary>
    public static DemoSceneManager Instance
    {
        get
        {
            if (instance == null)
            {
                if (GameHelper.IsIptv)
                {
                    instance = Instantiate(Resources.Load<GameObject>("UI/iptvUI/DemoSceneManager")).GetComponent<DemoSceneManager>();
                }
                else
                {
                    instance = Instantiate(Resources.Load<GameObject>("UI/currentUI/DemoSceneManager")).GetComponent<DemoSceneManager>();
                }
            }
            return instance;
        }
    }

    public Projector demoSceneProjector;
    public UIModelHelper m_UIModelHelper;
    public GameObject m_Bear2Model;
    public GameObject m_Camera;
    public Animation m_CameraAnimation;
    public Animation m_RoleAnimation;
    public RoleModelAnimationControl m_RoleModelControl;
    public MeshRenderer m_FloorMesh;
    #endregion
    #region 方法

    public void ShowRoleModel(int _roleId)
    {
        // Example: role 5 becomes 105 before the model is built.
        if (_roleId < 100)
        {
            _roleId += 100;
        }
        m_UIModelHelper.init(_roleId);
        m_RoleAnimation = m_UIModelHelper.m_model.transform.GetComponent<Animation>();
        m_RoleModelControl = m_UIModelHelper.m_model.transform.GetComponent<RoleModelAnimationControl>();
        // Roles 108, 105 and 114 are scaled by 24.
        if (_roleId == 108 || _roleId == 105 || _roleId == 114)
        {
            m_UIModelHelper.m_model.transform.localScale = Vector3.one* 24;
        }
    }

    public void IsShowBear2(bool _isShow)
    {
        m_Bear2Model.SetActive(_isShow);
    }

    /// <summary>
    /// The extra bear model is hidden only when the role's tag is exactly "bear2".
    /// </summary>
    public void IsShowBear2(RoleAttr _roleAttr)
    {
        if (_roleAttr.roleTag.CompareTo("bear2") == 0)
        {
            IsShowBear2(false);
        }
        else
        {
            IsShowBear2(true);
        }
    }

    public void CameraMoveNear()
    {
        m_CameraAnimation.Play("MoveNear");
    }

    public void CameraMoveFar()
    {
        m_CameraAnimation.Play("MoveFar");
    }

    /// <summary>
    /// Writes _LightAngle on the floor material: 44.6 turns the light on and 0 turns it off.
    /// </summary>
    public void IsShowLight(bool _isShow)
    {
        if (_isShow)
        {
            m_FloorMesh.material.SetFloat("_LightAngle", 44.6f);
        }
        else
        {
            m_FloorMesh.material.SetFloat("_LightAngle", 0);
        }
    }

    public void PlaySit(int _roleId)
    {
        if (_roleId >= 100)
        {
            _roleId -= 100;
        }
        // Clips are numbered from one; for example, role 105 becomes 5 and plays "Sit6".
        string _animName = "Sit" + (_roleId + 1).ToString();

        m_RoleModelControl.SetSitAnim();
        if (m_RoleAnimation != null)
        {
            if (m_RoleAnimation[_animName] != null)
            {
                m_RoleAnimation.CrossFade(_animName);
            }
            else
            {
                Debug.LogError("待机动画设置不正确;" + _animName);
            }
        }
    }

    public void PlayIdle(int _roleId)
    {
        if (_roleId >= 100)
        {
            _roleId -= 100;
        }

        m_RoleModelControl.SetIdleAnim();
        if (m_RoleAnimation != null)
        {
            if (m_RoleAnimation["Idle"+ (_roleId + 1)] != null)
            {
                m_RoleAnimation.CrossFade("Idle"+ (_roleId + 1));
            }
            // After the role-specific idle, or right away if that clip is missing, the generic
            // "Idle" clip is queued.
            m_RoleAnimation.PlayQueued("Idle");
        }
    }

    /// <summary>
    /// Only roles 8 and 5 switch the control mode; every role cross-fades to the generic "Idle".
    /// </summary>
    public void PlaySpecialIdle(int _roleId)
    {
        if (_roleId >= 100)
        {
            _roleId -= 100;
        }
        if (_roleId == 8)
        {
            m_RoleModelControl.SetIdleAnim();
        }
        else if (_roleId == 5)
        {
            m_RoleModelControl.SetSitAnim();
        }

        if (m_RoleAnimation != null)
        {
            m_RoleAnimation.CrossFade("Idle");
        }
    }

    public void IsShowUICamera(bool _isShow)
    {
        m_Camera.SetActive(_isShow);
    }

    public void StartGameAnim()
    {
        StopCoroutine(PlayRoleScareAnim());
        StartCoroutine(PlayRoleScareAnim());
    }

    /// <summary>
    /// After 0.4 s, hides props, looks left and pulls the camera back. After another 1.2 s, it
    /// hides the UI camera and starts the video.
    /// </summary>
    IEnumerator PlayRoleScareAnim()
    {
        yield return new WaitForSeconds(0.4f);
        m_RoleModelControl.HideObjects();
        m_RoleAnimation.CrossFade("LookLeft");
        CameraMoveFar();
        yield return new WaitForSeconds(1.2f);
        //播放完毕
        //隐藏当前界面，并播放视频自动跳转到关卡选择界面，并进入关卡;
        if (RoleUI.instance.CurrentModel == GAME_TYPE.EndLess)
        {
            // Endless mode swaps the background music before the video starts.
            MusicManager.self.PauseBackMusic();
            MusicManager.self.PlayShulinBGM();
        }
        DemoSceneManager.Instance.IsShowUICamera(false);
        BearUIManager.getInstance().mInf.StartVideo();
    }
    #endregion
}
