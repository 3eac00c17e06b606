/*
 * Attribute for fields and properties storing a name string given at construction.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
public class UniName : PropertyAttribute
{
	public string cnName = "";
	public UniName(string name)
	{
		cnName = name;
	}
}
