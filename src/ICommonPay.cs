/// <summary>
/// Contract for property text by level and index, evolution level caps, pay config IDs and a
/// description.
/// </summary>
public interface ICommonPay
{
	string getPropertyInfor(int level, int idx);

	string getGradeSpriteName();

	int getEvolutionMaxLevel();

	int getSuperEvolutionMaxLevel();

	int getPayConfigIDEvolution();

	int getPayConfigIDSuperEvolution();

	int getShowIndex();

	string Desc();
}
