/// <summary>One row of the story table ("StoryConfig"): the role that speaks it.</summary>
public class StoryConfig
{
    public string RoleName = "";
}
