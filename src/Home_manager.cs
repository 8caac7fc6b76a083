/// <summary>
/// The home scene's view of the manor, reached as UI_Root_manager.home_mngr.
/// </summary>
public class Home_manager
{
	public Char_manager char_mngr = new Char_manager();
}
