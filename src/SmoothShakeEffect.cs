/*
 * Shakes a target by moving its localPosition through a list of points offset from a stored
 * centre, each at its own speed. The whole list repeats loopTimer times, and then the target snaps
 * back to the centre. ShowEffect selects a pattern by its 1-based id. LateUpdate advances the
 * shake only while Master.gameState is Gaming or Finish. The centre is captured in Awake and can
 * be re-captured with SetOriginalPos.
 */
using UnityEngine;

/// <summary>
/// 平滑震动效果(通常用于相机)
/// </summary>
public class SmoothShakeEffect : MonoBehaviour
{
    //目标对象通常为摄像机
    public Transform shakeTarget;
    //惯性shake效果
    public SmoothShakeInfo[] shakeList;

    /// <summary>
    /// Centre of every shake point; StopEffect snaps the target back here.
    /// </summary>
    private Vector3 m_originalPos;
    private bool isShowEffect;
    private SmoothShakeInfo curShakeInfo;
    /// <summary>
    /// Counts completed passes through the list, not time.
    /// </summary>
    private int timer;
    private int index;
    private Vector3 shakePoint;

    void Awake()
    {
        m_originalPos = shakeTarget.localPosition;
    }

    public void StopEffect()
    {
        // Does nothing when no shake is running, so the target isn't moved back to an old centre.
        if (isShowEffect)
        {
            isShowEffect = false;
            shakeTarget.localPosition = m_originalPos;
        }
    }

    /// <summary>
    /// 设置相机震动点为震动前位置(用于通过震动让相机回到初始状态,回到位置震动前摄像机被其他属性改变了)
    /// </summary>
    public void SetOriginalPos()
    {
        m_originalPos = shakeTarget.localPosition;
    }

    public void ShowEffect(int shakeId)
    {
        if (shakeTarget.parent == null)
        {
            Debug.LogError("未找到震动对象父结点");
            return;
        }
        // shakeId 1 selects shakeList[0]; 0 or anything above the list length is rejected.
        if (shakeId < 1 || shakeId > shakeList.Length)
        {
            Debug.LogError("震屏shakeId=" + shakeId + "不存在");
            return;
        }

        curShakeInfo = shakeList[shakeId - 1];

        if (curShakeInfo.loopTimer <= 0)
        {
            Debug.LogError("震屏循环次数必须大于0");
            return;
        }
		// Stopping first makes a shake that interrupts another start from the centre.
		StopEffect ();
        timer = 0;
        index = 0;
        isShowEffect = true;
        shakePoint = GetShakePoint(curShakeInfo.shakeAttributes[0]);
    }

    void LateUpdate()
    {
        if (Master.gameState == GameState.Gaming || Master.gameState == GameState.Finish)
        {
            if (isShowEffect)
            {
                if (timer < curShakeInfo.loopTimer)
                {
                    if (index < curShakeInfo.shakeAttributes.Length)
                    {
                        // Moves shakeSpeed × deltaTime units per frame. MoveTowards returns the
                        // point exactly once it is in reach, so the equality check below holds; at
                        // speed 10 and 0.02 s per frame, an offset of 0.5 takes 3 frames.
                        shakeTarget.localPosition = Vector3.MoveTowards(shakeTarget.localPosition, shakePoint, curShakeInfo.shakeAttributes[index].shakeSpeed * Time.deltaTime);
                        if (shakeTarget.localPosition == shakePoint)
                        {
                            index++;
                            if (index < curShakeInfo.shakeAttributes.Length)
                            {
                                shakePoint = GetShakePoint(curShakeInfo.shakeAttributes[index]);
                            }
                            else
                            {
                                // One pass is finished: loopTimer 2 with 3 attributes visits 6
                                // points in all before stopping.
                                timer++;
                                if (timer < curShakeInfo.loopTimer)
                                {
                                    index = 0;
                                    shakePoint = GetShakePoint(curShakeInfo.shakeAttributes[0]);
                                }
                                else
                                {
                                    // Ends with a jump back to the centre rather than an eased
                                    // return.
                                    StopEffect();
                                }

                            }
                        }
                    }
                }
            }
        }
    }

    private Vector3 GetCenterPoint()
    {
        return m_originalPos;
    }

    private Vector3 GetShakePoint(SmoothShakeAttribute attribute)
    {
        // Offsets the centre along one of shakeTarget's own axes; an unlisted direction returns
        // the centre itself.
        switch (attribute.shakeDirect)
        {
            case SmoothShakeDirect.Left:
                return GetCenterPoint() - shakeTarget.right * attribute.shakeOffset;
            case SmoothShakeDirect.Right:
                return GetCenterPoint() + shakeTarget.right * attribute.shakeOffset;
            case SmoothShakeDirect.Up:
                return GetCenterPoint() + shakeTarget.up * attribute.shakeOffset;
            case SmoothShakeDirect.Down:
                return GetCenterPoint() - shakeTarget.up * attribute.shakeOffset;
            case SmoothShakeDirect.Front:
                return GetCenterPoint() + shakeTarget.forward * attribute.shakeOffset;
            case SmoothShakeDirect.Back:
                return GetCenterPoint() - shakeTarget.forward * attribute.shakeOffset;
            default:
                return GetCenterPoint();
        }
    }
}

[System.Serializable]
public class SmoothShakeAttribute
{
    //震动方向(始于震动中心点)
    public SmoothShakeDirect shakeDirect;
    //震动速度
    public float shakeSpeed;
    //震动距离(中心点到上限、下限的距离)
    public float shakeOffset;//震动中心点是view的localPosition的位置应该1比较合适
}
[System.Serializable]
public class SmoothShakeInfo
{
    public SmoothShakeAttribute[] shakeAttributes;
    //循环次数
    public int loopTimer;
}
