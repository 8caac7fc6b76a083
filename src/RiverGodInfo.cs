/// <summary>
/// River god task state: reward and task table ids plus two reward flags.
/// </summary>
public class RiverGodInfo
{
	public int complete_reward_id;
	public bool IsRewardToday { get; set; }
	public bool isRewwarded { get; set; }
	public int task_table_id;
	public int table_task_id;
}
