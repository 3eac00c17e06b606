/*
 * A lazily created singleton that loads the box list once in its private constructor. GetPKBoxList
 * hands out that same list, not a copy. GetPKBoxByID returns the first box whose BoxID matches, or
 * the default value when none does.
 */
using System.Collections.Generic;

/// <summary>The PK rank boxes, read from Resources "PKBoxConfig".</summary>
public class PKBoxManager
{
    private static PKBoxManager s_instance;
    public static PKBoxManager instance
    {
        get { if (s_instance == null) s_instance = new PKBoxManager(); return s_instance; }
    }

    private List<PKBox> m_BoxList = new List<PKBox>();

    private PKBoxManager()
    {
        FileUtil.loadConfig("PKBoxConfig", ref m_BoxList, null, false);
    }

    public List<PKBox> GetPKBoxList()
    {
        return m_BoxList;
    }

    public PKBox GetPKBoxByID(int id)
    {
        return m_BoxList.Find(b => b.BoxID == id);
    }
}
