using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI frame animation: Play shows SpriteFrames one after another on the Image of this object,
/// FPS frames a second; after the last frame it stops and calls OnEnd.
/// </summary>
public class UGUISpriteAnimation : MonoBehaviour
{
	public List<Sprite> SpriteFrames = new List<Sprite>();
	public float FPS = 10f;
	public System.Action OnEnd;

	bool is_playing = false;
	int frame_index;
	float frame_time;

	public void Play()
	{
		is_playing = true;
		frame_index = 0;
		frame_time = 0f;
		show_frame();
	}

	void Update()
	{
		if (!is_playing)
			return;
		frame_time += Time.deltaTime;
		if (frame_time < 1f / FPS)
			return;
		frame_time -= 1f / FPS;
		frame_index++;
		if (frame_index >= SpriteFrames.Count)
		{
			is_playing = false;
			if (OnEnd != null)
				OnEnd();
			return;
		}
		show_frame();
	}

	void show_frame()
	{
		Image img = GetComponent<Image>();
		// A blank animation object (no Image or no frames) plays for its length but shows nothing.
		if (img != null && frame_index < SpriteFrames.Count)
			img.sprite = SpriteFrames[frame_index];
	}
}
