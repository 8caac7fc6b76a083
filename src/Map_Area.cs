public class Map_Area
{
	// 1-based
	public int difficulty;
	public int main_index;
	public int minor_index;

	public Map_Area(int difficulty, int main_index, int minor_index)
	{
		this.difficulty = difficulty;
		this.main_index = main_index;
		this.minor_index = minor_index;
	}
}
