/// <summary>The kind of combo the run reports to PKGameRunPanel.ShowCombo.</summary>
public enum ComboType
{
    None,
}
