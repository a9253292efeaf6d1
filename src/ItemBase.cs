/*
 * Shared base for pickups and blocks: Awake caches the transform, sprite, animator, collider,
 * rigidbody and renderer that subclasses use, and the collision hooks are virtual so each subclass
 * handles only the events it needs.
 */
using UnityEngine;

public class ItemBase : MonoBehaviour
{
    protected Transform itemTrans;
    protected tk2dSprite spriteMain;
    protected tk2dSpriteAnimator anim;
    protected BoxCollider2D boxCollider2D;
    protected Rigidbody2D rigid2D;
    protected Renderer render;

	[Header("Điểm từng item")]
	public int score;

    public virtual void Awake()
    {
        itemTrans = transform;
        spriteMain = GetComponent<tk2dSprite>();
        anim = GetComponent<tk2dSpriteAnimator>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        rigid2D = GetComponent<Rigidbody2D>();
        render = GetComponent<Renderer>();
    }

    /// <summary>
    /// Mirrors horizontally by negating the local x scale.
    /// </summary>
    public void FlipFace()
    {
        Vector3 temp = itemTrans.localScale;
        temp.x *= -1;
        itemTrans.localScale = temp;
    }

    /// <summary>
    /// Pickups are trigger-only while rising out of a block and become solid when they land in
    /// play, so this returns false during that rise.
    /// </summary>
    public bool IsEat()
    {
        return !boxCollider2D.isTrigger;
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("AreaDie"))
        {
            Destroy(gameObject);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D col)
    {
        
    }

    public virtual void OnCollisionEnter2D(Collision2D col)
    { }
    public virtual void OnCollisionExit2D(Collision2D col)
    { }
}
