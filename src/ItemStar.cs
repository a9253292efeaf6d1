/*
 * Star pickup that rises out of a block like the other pickups, then moves sideways in hops. It
 * starts with velocity (speed, 2), reverses at platform-layer walls, and bounces whenever it
 * collides with an object tagged Untagged.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

public class ItemStar : ItemBase
{
    public LayerMask PlatformLayerMask;
    bool isCollider;
    public float speed = 1.5f;
    float lengthRay = 0.4f;
    Vector3 start;
    Vector3 end;
    Vector3 direction = Vector3.right;
    bool isMove;
    /// <summary>
    /// +1 moving right, -1 moving left; flipped with direction so each bounce keeps the current
    /// heading.
    /// </summary>
    int colMulti = 1;

	// Update is called once per frame
	void Update () {
		if (isMove)
        {
            start = itemTrans.position;
            end.x = itemTrans.position.x + lengthRay;
            end.y = itemTrans.position.y;
            isCollider = Physics2D.Linecast(start, end, PlatformLayerMask);

            Debug.DrawLine(start, end, Color.blue);
            if (isCollider)
            {
                lengthRay *= -1;
                direction *= -1;
                colMulti *= -1;
            }
            itemTrans.Translate(direction * speed * Time.deltaTime);
        }
	}

    public void Action()
    {
        boxCollider2D.isTrigger = true;
        rigid2D.gravityScale = 0;
        itemTrans.DOMoveY(itemTrans.position.y + boxCollider2D.size.y, 0.7f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
            {
                rigid2D.gravityScale = 1;
                boxCollider2D.isTrigger = false;
                rigid2D.velocity = new Vector2(speed, 2);
                isMove = true;
            });
        });
    }

    public override void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.CompareTag("Untagged"))
        {
            // Each bounce resets velocity: with speed 1.5 after one wall turn colMulti is -1,
            // giving (-1.5, 3).
            rigid2D.velocity = new Vector2(speed * colMulti, 3);
        }
    }
}
