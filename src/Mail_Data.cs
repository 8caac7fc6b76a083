using System;

public class Mail_Data
{
	public int id;
	public string title;
	public string content;
	public string sender;
	public DateTime time;
	// "type_id_count|...", empty when there is none
	public string attach = string.Empty;
	public bool isReward;
}
