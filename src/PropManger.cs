using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static registry of in-game props, keyed by type and also kept as a list (this file's PropManger,
/// joined into PropManager as one class).
/// </summary>
public partial class PropManager
{
	static Dictionary<PropType, PropItem> propItems = new Dictionary<PropType, PropItem>();

	public static List<PropItem> items = new List<PropItem>();

	public static void Clear()
	{
		propItems.Clear();
		items.Clear();
	}

	public static void AddPropItem(PropItem item)
	{
		// Dictionary.Add throws on a duplicate type, so Clear must run before the props are
		// registered again.
		propItems.Add(item.type, item);
		items.Add(item);
	}

	public static void UseProp(PropType type)
	{
		if (propItems.ContainsKey(type))
			propItems[type].Use();
	}

	public static void DestroyShield()
	{
		for (int i = 0; i < items.Count; i++)
		{
			// Zeroing timeRemain lets the next Update end the shield's cooldown.
			if (items[i].itemId == ItemID.Shield)
				items[i].timeRemain = 0;
		}
	}

	public static void Reset()
	{
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			items[i].Reset();
		}
	}
}
