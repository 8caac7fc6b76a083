using UnityEngine;

/// <summary>
/// The game's sounds: battle_as plays the battle music (the HUD reads its spectrum); sound effects
/// are played by name. The stand-in has no audio, so playing an effect does nothing.
/// </summary>
public class Audio_manager : MonoBehaviour
{
	static Audio_manager instance;

	public AudioSource battle_as;

	public static Audio_manager Ins()
	{
		if (instance == null)
		{
			instance = new GameObject("Audio_manager").AddComponent<Audio_manager>();
		}
		return instance;
	}

	public void play_se(string se_name, float volume)
	{
	}

	public void play_hero_lvup_sound()
	{
		play_se("hero_lvup", 1f);
	}
}
