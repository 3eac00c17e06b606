/*
 * Marks the attached GameObject in Awake so it survives scene loads.
 */
using UnityEngine;

public class DontDestroyObject : MonoBehaviour 
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

}
