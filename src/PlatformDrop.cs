/*
 * Makes the platform fall under gravity 0.2 s after Action, then destroys it two seconds later.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

public class PlatformDrop : ItemBase
{
    bool isDrop;
	public void Action()
    {
        if (isDrop)
        {
            return;
        }

        DOTween.Sequence().AppendInterval(0.2f).AppendCallback(delegate
        {
            rigid2D.gravityScale = 1;
            Destroy(gameObject, 2);
        });
    }
}
