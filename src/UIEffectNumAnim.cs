using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rising number of an upgrade (prefab "Prefabs/UI/Effect/UIEffectNum"): shows its text for a
/// second, then goes.
/// </summary>
public class UIEffectNumAnim : MonoBehaviour
{
	public Text num_text;

	public void init(string text)
	{
		num_text.text = text;
		Invoke("anim_end", 1f);
	}

	private void anim_end()
	{
		Destroy(gameObject);
	}
}
