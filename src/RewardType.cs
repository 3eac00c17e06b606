/// <summary>The reward a combo gives, as reported to PKGameRunPanel.ShowCombo.</summary>
public enum RewardType
{
    None,
}
