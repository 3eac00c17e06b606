/*
 * Gives press feedback to UI elements. On pointer down, DOTween scales every transform in
 * m_ScaleObjs to m_PressScale of unit size, and on pointer up it scales them back to unit size,
 * both over m_PressScaleTime.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonAnim : MonoBehaviour,IPointerDownHandler,IPointerUpHandler{

    [DortanorInspectorLabel("缩放比例")]
    public float m_PressScale = 0.8f;
    [DortanorInspectorLabel("缩放时间")]
    public float m_PressScaleTime = 0.2f;
    public Transform[] m_ScaleObjs;
    public void OnPointerDown(PointerEventData eventData)
    {
        ButtonScaleAnim();
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ButtonScaleAnim(true);
    }

    /// <summary>
    /// Targets are absolute, so with the defaults a press goes to 0.8 in 0.2 s whatever the scale
    /// was before.
    /// </summary>
    private void ButtonScaleAnim(bool _isReverse = false) {
        int _length = m_ScaleObjs.Length;
        for (int i = 0; i < _length; i++) {
            if (_isReverse) {
                m_ScaleObjs[i].DOScale(Vector3.one, m_PressScaleTime);
            }else{
                m_ScaleObjs[i].DOScale(Vector3.one * m_PressScale, m_PressScaleTime);
            }
        }
    }
}
