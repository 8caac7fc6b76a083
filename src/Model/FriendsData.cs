/*
 * Holds one friend's role name as its only field.
 */
namespace Model.DataModel
{
	public class FriendsData
	{
		public string RoleName;
	}
}
