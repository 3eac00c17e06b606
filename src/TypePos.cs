/// <summary>The screens where a package push may show (PackagePushManage.Show).</summary>
public enum TypePos
{
    PK赛主界面,
    PK赛结算界面,
}
