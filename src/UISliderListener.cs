/*
 * Turns a press and release into a horizontal swipe, invoking OnSlideEvent with true for rightward
 * and false for leftward.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UISliderListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public UISliderHandler OnSlideEvent = new UISliderHandler();

	Vector2 pos;

	public void OnPointerUp(PointerEventData eventData) {
		Vector2 delta  = eventData.position - pos;
		// Only horizontal moves over 5 pixels count; shorter or purely vertical motion raises
		// nothing.
		if (delta.x>5.0f) {
			OnSlideEvent.Invoke(true);
		}else if (delta.x<-5.0f){
			OnSlideEvent.Invoke(false);
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		pos = eventData.position;
	}


}
