using DG.Tweening;
using UnityEngine;

/// <summary>
/// The gallery popup (Tujian_popmenu), opened from the army hub.
/// </summary>
public class Gallery_menu_manager : MonoBehaviour
{
	// 弹出动画: grows from nothing to full size
	public void pop_out()
	{
		transform.localScale = new Vector3(0f, 0f, 0f);
		transform.DOScale(1f, 0.2f);
	}
}
