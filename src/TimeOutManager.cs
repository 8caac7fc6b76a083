using UnityEngine;

/// <summary>
/// Network timeout watchdog. start_timer/stop_timer bracket a request; show_mask guards a purchase
/// with its own, longer timeout that stop_timer leaves running. UI_Root_manager.Update ticks it.
/// On timeout the UI lock, the purchase flag and the blocker are released.
/// </summary>
public class TimeOutManager
{
	static TimeOutManager instance;
	public static float request_seconds = 10f;
	public static float mask_seconds = 30f;

	float request_left = -1f;
	float mask_left = -1f;

	public static TimeOutManager getInstance()
	{
		if (instance == null) {
			instance = new TimeOutManager();
		}
		return instance;
	}

	public void start_timer()
	{
		request_left = request_seconds;
	}

	public void stop_timer()
	{
		request_left = -1f;
	}

	public void show_mask()
	{
		Define.UI_Root_mngr.blocker_on();
		mask_left = mask_seconds;
	}

	public void tick(float seconds)
	{
		if (request_left >= 0f) {
			request_left -= seconds;
			if (request_left < 0f) {
				time_out();
			}
		}
		if (mask_left >= 0f) {
			mask_left -= seconds;
			// The purchase callbacks clear is_purchasing; only a purchase still open times out.
			if (mask_left < 0f && Define.is_purchasing) {
				time_out();
			}
		}
	}

	void time_out()
	{
		Define.has_call_back = true;
		Define.is_purchasing = false;
		Define.UI_Root_mngr.blocker_off();
		Debug.Log("time out");
		Common.tip(Language_manager.get_value(Define.string_type.Tip, "time_out"));
	}
}
