/*
 * Declares a UnityEvent carrying one bool, the type of UISliderListener's slide event.
 */
using UnityEngine.Events;

public class UISliderHandler : UnityEvent <bool> {

}
