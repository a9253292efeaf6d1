/*
 * Plays the tk2d animator on the parent object when Action is called; Start fetches the animator.
 */
using UnityEngine;
using Rooster;

public class JumpPop : MonoBehaviour
{
    tk2dSpriteAnimator anim;
    public float jumpHeight;

	void Start () {
		anim = transform.parent.GetComponent<tk2dSpriteAnimator>();
	}

    public void Action()
    {
        anim.Play();
    }
}
