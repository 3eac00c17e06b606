/*
 * Serializable pairing of a skin id with an item id, both starting at 0.
 */
using UnityEngine;
using System;

[Serializable]
public class RoleSkin
{
	public int id = 0;
	public int itemId = 0;
}
