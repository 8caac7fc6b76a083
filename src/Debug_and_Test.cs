/// <summary>
/// Fixed answers used when a fight is settled without being played out.
/// </summary>
public static class Debug_and_Test
{
	// The "won" code of 1058's win; (int)Define.gesture.scissor is the "lost" one.
	public static int pickle()
	{
		return (int)Define.gesture.scissor + 1;
	}
}
