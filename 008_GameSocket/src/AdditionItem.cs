/// <summary>An AdditionConfig row as the unlock and upgrade paths read it: the item it gives free
/// (-1: none) and its text.</summary>
public class AdditionItem : AdditionAttr
{
    public int freeItemID = -1;
    public string desc = "";
}
