/// <summary>
/// The evolve screen for the farmer (Define.FARMAER_ID), opened by heroUpgrade_item; it keeps what
/// its caller hands it as the other evolve screen does.
/// </summary>
public class FarmerEvolve_menu_manager : Hero_evolve_manager
{
}
