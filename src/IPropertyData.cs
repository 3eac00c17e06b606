/// <summary>
/// Contract that returns an int property value for a given level and index.
/// </summary>
public interface IPropertyData
{
	int getPropertyDataByLevel(int level, int index);
}
