// Stand-in for 2D Toolkit's sprites (tk2d), which cannot be had here: only the members that src/ calls.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool isPlaying;

	public void Play() { isPlaying = true; }
}
