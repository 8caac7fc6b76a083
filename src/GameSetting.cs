using System;

/// <summary>
/// This build's settings: the channel, the game server address and the signed-in player.
/// </summary>
public class GameSetting
{
	// a store channel: purchases go through GameStatsManager.pay and the server check
	public static Define.Channel_Type CHANNEL_TYPE = Define.Channel_Type.kMIStory;

	// the game server; set GAME_HTTP_URL to point elsewhere
	public static string GameHttpUrl = Environment.GetEnvironmentVariable("GAME_HTTP_URL") ?? "http://127.0.0.1:18093/";

	// the passport (account) server; set GAME_PASSPORT_URL to point elsewhere
	public static string PassportUrl = Environment.GetEnvironmentVariable("GAME_PASSPORT_URL") ?? GameHttpUrl;

	public static GameSetting Instance = new GameSetting();

	public string Pid;
	public string UserId;
	public Role_Data roleData = new Role_Data();
	public string ServerName;
	public int ServerID;
	public string RetailID;
	public string FB_UID;
	public string FB_Session;
}
