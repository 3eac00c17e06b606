/// <summary>What a free trial lends for one run.</summary>
public enum OnTrialType
{
    人物,
}
