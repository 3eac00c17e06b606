/// <summary>
/// The match protocol's constants. ZMATCH_TYPE is the game style a PK match runs under (the value
/// G_DataType.GameStyle holds during a match); it follows the run styles of GameModel so the two never meet.
/// </summary>
public class CSProtocol
{
    public enum ZMATCH_TYPE
    {
        ZMT_Match = 7,
    }
}
