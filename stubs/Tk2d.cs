// Stand-in for the 2D Toolkit sprite animator (tk2d).
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	// No frames are drawn: playing a clip does nothing visible.
	public void Play(string name) { }
}
