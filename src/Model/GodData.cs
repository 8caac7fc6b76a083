/*
 * Holds a god's id, type, level and current faith as plain integer fields.
 */
namespace Model.DataModel
{
	public class GodData
	{
		public int GodId;
		public int GodType;
		public int Level;
		public int CurrentFaith;
	}
}
