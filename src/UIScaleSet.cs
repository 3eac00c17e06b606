using UnityEngine;

/// <summary>
/// Holds a scale vector; nothing in this class reads it.
/// </summary>
public class UIScaleSet : MonoBehaviour {

    public Vector3 m_UISize = new Vector3(0.9f, 1f, 1f);
	// Use this for initialization
	void Start () {
	    
	}
}
