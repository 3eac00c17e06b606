/// <summary>
/// None is 0, the default, and the six named skills follow as 1 through 6.
/// </summary>
public enum TypeSkill
{
	None,
	防护盾,
	鼻涕虫,
	点石成金,
	小兔子,
	动感光波,
	拾取或咬怪
}
