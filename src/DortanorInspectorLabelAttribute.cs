/// <summary>
/// The other name of HowinInspectorLabel.
/// </summary>
public class DortanorInspectorLabelAttribute : HowinInspectorLabelAttribute
{
    public DortanorInspectorLabelAttribute(string label) : base(label)
    {
    }
}
