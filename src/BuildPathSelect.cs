/*
 * Holds a public integer pathId for other code to read.
 */
using UnityEngine;

public class BuildPathSelect : MonoBehaviour {
	public int pathId;
}
