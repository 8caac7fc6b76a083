public class Map_Area
{
	// 1-based
	public int difficulty;
	public int main_index;

	// the minor stage is not kept: nothing reads it
	public Map_Area(int difficulty, int main_index, int minor_index)
	{
		this.difficulty = difficulty;
		this.main_index = main_index;
	}
}
