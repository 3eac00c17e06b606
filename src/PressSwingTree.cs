/*
 * Handles presses on the tree. A press sets PlantingTreePanel.reduceSliderVec to 20 and a release
 * sets it to 10. After Init, only the next press plays the swing animation, because release clears
 * isPress until Init runs again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PressSwingTree : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    bool isPress = false;
    bool isClick = false;
    public void Init()
    {
        isPress = true; 
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(isPress)
        {
            PlantingTreePanel.instance.SwingTreeAnimation();
        }
        PlantingTreePanel.instance.reduceSliderVec = 20f;
        // isClick makes OnClickSwingTree fire once per press; OnPointerUp clears it.
        if(!isClick)
        {
            isClick = true;
            PlantingTreePanel.instance.OnClickSwingTree();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPress = false;
        isClick = false;
        PlantingTreePanel.instance.reduceSliderVec = 10f;
    }
}
