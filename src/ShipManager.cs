/*
 * Lazy singleton that loads the ship table once, sorted by each ship's index field. The selected
 * ship and the start coins are kept through PlayerUtils keys.
 */
using System.Collections.Generic;

/// <summary>
/// The ships (Resources/ShipConfig): the ship chosen for the fishing run and the coins the player
/// takes along, both saved.
/// </summary>
public class ShipManager : IManager
{
    public const string ConfigName = "ShipConfig";

    static ShipManager s_instance;
    public static ShipManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ShipManager();
                FileUtil.loadConfig(ConfigName, ref s_instance.m_Ships, null, false);
                s_instance.m_Ships.Sort((a, b) => a.index.CompareTo(b.index));
            }
            return s_instance;
        }
    }

    List<ShipConfig> m_Ships = new List<ShipConfig>();

    public int getShipCount() { return m_Ships.Count; }
    /// <summary>
    /// Matches the ship's index field, not its position in the list; returns null when absent.
    /// </summary>
    public ShipConfig getShipConfigByIndex(int index) { return m_Ships.Find(s => s.index == index); }
    public ShipConfig getShipConfigByItemID(int itemId) { return m_Ships.Find(s => s.itemID == itemId); }

    /// <summary>
    /// Without a saved choice, the first ship by index is current, or -1 for an empty table; saved
    /// ids are not checked against the table.
    /// </summary>
    public int getCurrentShip() { return PlayerUtils.GetInt("CurShipId", m_Ships.Count > 0 ? m_Ships[0].itemID : -1); }
    public void setCurrentShipByItemID(int itemId) { PlayerUtils.Save("CurShipId", itemId); }

    /// <summary>The coins taken into the fishing run.</summary>
    public int StartCoins { get { return PlayerUtils.GetInt("ShipStartCoins", 0); } }
    public void setStartCoins(int coins) { PlayerUtils.Save("ShipStartCoins", coins); }

    public List<IPayData> IData { get { return m_Ships.ConvertAll(s => (IPayData)s); } }
    public int ICurrentID { get { return getCurrentShip(); } set { setCurrentShipByItemID(value); } }
    /// <summary>
    /// Only the first id of a set list is saved; null or empty lists change nothing.
    /// </summary>
    public List<int> ICurrentIDs { get { return new List<int> { getCurrentShip() }; } set { if (value != null && value.Count > 0) setCurrentShipByItemID(value[0]); } }
}
