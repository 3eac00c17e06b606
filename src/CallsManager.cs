/// <summary>The package the upgrade screens offer beside the item (the weapon package) and whether it is owned.</summary>
public class CallsManager
{
    private static CallsManager s_instance;
    public static CallsManager instance { get { return s_instance ?? (s_instance = new CallsManager()); } }

    public int getZXJPackage() { return (int)ItemID.XRK_WeaponPackage; }

    public bool isZXJPackage() { return ItemManager.instance.GetItem(getZXJPackage()).Count > 0; }
}
