using UnityEngine;

/// <summary>
/// Holds the platform SDK instance that the menus call (exit, sign-in, ads). Created on first use.
/// </summary>
public class SDKManager : MonoBehaviour
{
    private static SDKManager _instance;

    public static SDKManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("SDKManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<SDKManager>();
            }
            return _instance;
        }
    }

    public SDKInstance sdkInstance = new SDKInstance();
}
