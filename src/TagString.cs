/// <summary>
/// Shared string constants for tags, each a lowercase word except the camel-cased "wingModel".
/// Because C# inlines const values into the code that uses them, changing a value means recompiling
/// every assembly that references it. Comparisons with == are case-sensitive, so these exact
/// spellings must match.
/// </summary>
public static class TagString
{
	public const string Role = "role";

	public const string Package = "package";

	public const string Equipment = "equipment";

	public const string Hat = "hat";

	public const string Backpack = "backpack";

	public const string Skin = "skin";

	public const string Pet = "pet";

	public const string Collocation = "collocation";

	public const string Fish = "fish";

	public const string Ship = "ship";

	public const string Rider = "rider";

	public const string Companion = "companion";

	public const string Fragment = "fragment";

	public const string Prop = "prop";

	public const string Wing = "wing";

	public const string Weapon = "weapon";

	public const string WingModel = "wingModel";

	public const string Skill = "skill";

	public const string Combination = "combination";
}
