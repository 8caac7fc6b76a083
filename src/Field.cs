using System;

public class Field
{
	public Define.Field_state state;
	// a Base_Data.plant key, 0 when nothing grows
	public int seed_id;
	// 0..3
	public int phase;
	public DateTime harvest_time;
	public TimeSpan need_growing_time;
}
