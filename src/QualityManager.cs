using UnityEngine;
public class QualityManager : MonoBehaviour {
	public bool isDebugLow;//是否debug为低画质
	public static bool isLow;
	
	void Start () {
		DontDestroyOnLoad(gameObject);
		Debug.Log("输出QualityManager");
		if (isDebugLow) {
			isLow = true;
		} else {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
	#if (UNITY_IOS || UNITY_IPHONE) && !UNITY_EDITOR
				if (UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPhone4X) {
					QualitySettings.SetQualityLevel(0);
					isLow = true;
				}else {
					QualitySettings.SetQualityLevel(1);//二流机型设置中画质
					isLow = false;
				}
	#endif
			} else {
				int memorySize=SystemInfo.systemMemorySize;
				Debug.Log("QualityManager:MemorySize:" + memorySize);
				if (memorySize<0) {
					float w = Screen.width;
					if (w < 500) {
						QualitySettings.SetQualityLevel(0);
						isLow = true;
					}else {
						QualitySettings.SetQualityLevel(3);
						isLow = false;
					}
				}else if (memorySize<1200) {
					QualitySettings.SetQualityLevel(0);
					isLow = true;
				}else {
					QualitySettings.SetQualityLevel(3);
					isLow = false;
				}
			}
			Application.targetFrameRate=60;
		}
	}
}
