/// <summary>
/// The signed-in role, as GameSetting.Instance.roleData.
/// </summary>
public class Role_Data
{
	public int RoleId;
	public string RoleName;
	public int Level;
	public int Exp;
	public int Gold;
}
