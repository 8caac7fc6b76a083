/// <summary>
/// One chat or marquee message kept by ChatManager's observer.
/// </summary>
public class ChatData
{
	public string sender;
	public string data;
	public string extral;
	public bool state;
}
