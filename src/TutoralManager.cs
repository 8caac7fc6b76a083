using System.Collections.Generic;

/// <summary>
/// The tutorials' progress: each type runs through the steps the Tutoral table gives it; once past
/// its last step it is done and current_type goes back to Null.
/// </summary>
public class TutoralManager
{
	private static TutoralManager instance;

	public Define.Tutoral_Type current_type = Define.Tutoral_Type.Null;
	private Dictionary<Define.Tutoral_Type, int> steps = new Dictionary<Define.Tutoral_Type, int>();

	public static TutoralManager getInstance()
	{
		if (instance == null) {
			instance = new TutoralManager();
		}
		return instance;
	}

	// 引导完成
	public bool get_tutoral_state(Define.Tutoral_Type type)
	{
		return get_step(type) > get_step_count(type);
	}

	public void show_tutoral_bytype(Define.Tutoral_Type type)
	{
		if (get_tutoral_state(type)) {
			return;
		}
		current_type = type;
		if (get_step(type) == 0) {
			steps[type] = 1;
		}
	}

	// 下一步
	public void Next(Define.Tutoral_Type type)
	{
		if (get_tutoral_state(type)) {
			return;
		}
		current_type = type;
		steps[type] = get_step(type) + 1;
		if (get_tutoral_state(type)) {
			current_type = Define.Tutoral_Type.Null;
		}
	}

	private int get_step(Define.Tutoral_Type type)
	{
		int step;
		steps.TryGetValue(type, out step);
		return step;
	}

	private int get_step_count(Define.Tutoral_Type type)
	{
		int count = 0;
		foreach (Tutoral_Data data in Base_Data.tutoral.Values) {
			if (data.type == type.ToString() && data.step > count) {
				count = data.step;
			}
		}
		return count;
	}
}
