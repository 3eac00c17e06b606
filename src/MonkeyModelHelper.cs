/*
 * Holds one scene object reference that is set in the inspector.
 */
using UnityEngine;

public class MonkeyModelHelper : MonoBehaviour 
{
	// 西瓜对象
	[HowinInspectorLabel("西瓜对象")]
	public GameObject xiguaObj;
}
