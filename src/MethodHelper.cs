/*
 * Maps an item ID to a sprite name: items tagged rider or equipment use the small logo of their
 * rider or equipment, and all others use the item's own sprite name. Only the last ID and its
 * result are cached, in static fields.
 */
using UnityEngine;

	
public static class MethodHelper
{
	/// <summary>
	/// Starts at -2, so a first call misses the cache unless it asks for ID -2.
	/// </summary>
	static int s_itemID = -2;
	static string s_spriteName;
	public const int c_itemIDZXJPackage = 123;

	public static string getItemSpriteName(int itemID)
	{
		if (s_itemID == itemID) {
			return s_spriteName;
		} else {
			s_itemID = itemID;
            var item = ItemManager.instance.GetItem(s_itemID);
			if (item.tag == null) {
				s_spriteName = item.spriteName;
				return s_spriteName;
			}
			switch (item.tag) {
			case "rider":
				var rider = RiderManager.instance.getRider (item.itemId);
				s_spriteName = rider.smallLogo;
				break;
			case "equipment":
				var equipment = EquipmentManage.instance.getEquipmentByItemID (item.itemId);
				s_spriteName = equipment.smallLogo;
				break;
			default:
				s_spriteName = item.spriteName;
				break;
			}
			return s_spriteName;
		}
			

	}
}
