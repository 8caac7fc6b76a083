using UnityEngine;

/// <summary>
/// The burst of an upgrade (prefab "Prefabs/UI/Effect/UpgeradAnim"): plays its frames once, then
/// goes.
/// </summary>
public class UpgeradEffectAnim : MonoBehaviour
{
	public UGUISpriteAnimation anim;

	public void Play()
	{
		anim.OnEnd = anim_end;
		anim.Play();
	}

	private void anim_end()
	{
		Destroy(gameObject);
	}
}
