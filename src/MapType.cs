/// <summary>Row kind of the map table: a road, or a control row (Special) read by MapManager.</summary>
public enum MapType
{
    Normal,
    Special
}
