using UnityEngine;
using UnityEngine.Events;

/// <summary>Runs the event wired to it in the panel (an animation, a tween) when the panel asks.</summary>
public class UIHelper : MonoBehaviour
{
    public UnityEvent m_event = new UnityEvent();

    public void ExecuteEvent()
    {
        m_event.Invoke();
    }
}
