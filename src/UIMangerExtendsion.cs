/*
 * Adds a UIManager extension that forwards picture tips to AlertPicManager.
 */
using UnityEngine;

public static class UIMangerExtendsion
{
	public static void ShowAlertPicTip(this UIManager uimanager, string _data, float _delayTime = 0) {
	
		AlertPicManager.instance.ShowAlertPicTip(_data, _delayTime);
	}

}
