/// <summary>An AdditionConfig row as the unlock and upgrade paths read it: the item it gives free
/// (-1: none) and its text.</summary>
public class AdditionItem : AdditionAttr
{
    public int freeItemID = -1;
    public string desc = "";

    /// <summary>The text's parts: a name and its value ("金币加成,10%"), or the text alone.</summary>
    public string[] descList { get { return desc.Split(','); } }
}
