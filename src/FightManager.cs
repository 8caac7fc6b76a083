/// <summary>
/// The state of the running fight: each side's group and how many of its core units still stand.
/// </summary>
public class FightManager
{
	public class FightGroup
	{
		// 存活的核心单位数
		public int core_creature;
	}

	public FightGroup mineGroup = new FightGroup();

	public FightGroup enemyGroup = new FightGroup();
}
