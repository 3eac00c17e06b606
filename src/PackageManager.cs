/*
 * A lazily created singleton whose private constructor reads the PackageConfig table once into
 * PackageConfigUI objects. It keeps them as IPayData in a read-only list field exposed through
 * IData. ICurrentID and ICurrentIDs are plain settable slots that hold whatever callers store.
 */
using System.Collections.Generic;

/// <summary>The gift packages (table "PackageConfig"), found by their item id through GameHelper.getDataByItemID.</summary>
public class PackageManager : IManager
{
    private static PackageManager _instance;
    public static PackageManager instance
    {
        get
        {
            if (_instance == null) _instance = new PackageManager();
            return _instance;
        }
    }

    private readonly List<IPayData> m_Data = new List<IPayData>();

    PackageManager()
    {
        List<PackageConfigUI> configs = new List<PackageConfigUI>();
        FileUtil.loadConfig("PackageConfig", ref configs);
        // PackageConfigUI objects go into the IPayData list directly; this is the only place the
        // list is filled.
        m_Data.AddRange(configs);
    }

    public List<IPayData> IData { get { return m_Data; } }
    public int ICurrentID { get; set; }
    /// <summary>
    /// Starts as an empty list, so reads need no null check unless a caller sets it to null.
    /// </summary>
    public List<int> ICurrentIDs { get; set; } = new List<int>();
}
