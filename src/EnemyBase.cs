/*
 * Base for enemies that caches the transform, animator, collider and rigidbody in an overridable
 * Awake. Subclasses that override Awake must call base.Awake for these fields to be set. The
 * physics callbacks are empty virtual hooks.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour  {
	
	protected Transform enmTrans;
	protected tk2dSpriteAnimator anim;

	[HideInInspector]
	public BoxCollider2D boxCollider2D;
	[HideInInspector]
	public Rigidbody2D rigid2D;
	[Header("Điểm từng item")]
	public int score;
	public virtual void Awake () {
		enmTrans = transform;
		anim = GetComponent<tk2dSpriteAnimator>();
		boxCollider2D = GetComponent<BoxCollider2D>();
		rigid2D = GetComponent<Rigidbody2D>();

	}
	/// <summary>
	/// Mirrors the sprite horizontally by negating x scale, so a second call restores the original
	/// facing.
	/// </summary>
	public void FlipFace()
	{
		Vector3 v = enmTrans.localScale;
		v.x *= -1;
		enmTrans.localScale = v;
	}

	public virtual void OnTriggerEnter2D (Collider2D col)
	{
		
	}
	public virtual void OnTriggerExit2D(Collider2D col)
	{
		
	}
	public virtual void OnCollisionEnter2D(Collision2D col)
	{
		
	}
}
