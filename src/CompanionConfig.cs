/// <summary>A companion's config: the head icon that stands for it on the menu's bottom slots.</summary>
[System.Serializable]
public class CompanionConfig
{
    public string headIcon = "";
}
