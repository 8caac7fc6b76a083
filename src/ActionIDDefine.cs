/// <summary>
/// Holds ten action ids as integer constants; each constant's value equals the number that ends its
/// name, such as Cst_Action1162 = 1162.
/// </summary>
public static class ActionIDDefine
{
	public const int Cst_Action1013 = 1013;
	public const int Cst_Action1016 = 1016;
	public const int Cst_Action1117 = 1117;
	public const int Cst_Action1118 = 1118;
	public const int Cst_Action1119 = 1119;
	public const int Cst_Action1120 = 1120;
	public const int Cst_Action1145 = 1145;
	public const int Cst_Action1162 = 1162;
	public const int Cst_Action1163 = 1163;
	public const int Cst_Action1200 = 1200;
}
