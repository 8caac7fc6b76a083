/*
 * Pairs an index with a god id, as two plain integer fields.
 */
namespace Model.DataModel
{
	public class GodEquipment
	{
		public int Index;
		public int GodId;
	}
}
