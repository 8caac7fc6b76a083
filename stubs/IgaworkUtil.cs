// Stand-in for the analytics SDK wrapper: the calls do nothing.
public static class IgaworkUtil
{
	public static void AddInAppActivities(string activity)
	{
	}

	public static void AddNewUserSession(string session)
	{
	}
}
