/*
 * Bullet that moves horizontally at constant speed and goes back to the pool early when a short
 * linecast on either side hits the masked layers. Otherwise it returns to the pool after lifeSpan
 * seconds.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

public class Bullets : BulletBase {

	public float moveSpeed = 1f;
	public float bounceHeight = 0.25f;
	
	public float hitPosition = -1f;
	public bool bounceUp = false;
	public float lifeSpan = 3;
	public float heightDifferent = 3f;
	public LayerMask layerMask;

	float direction;

	/// <summary>
	/// Call this after spawning. direction scales moveSpeed, e.g. -1 with moveSpeed 1 gives
	/// velocity (-1, 0), and the call also schedules the timed despawn.
	/// </summary>
	public void Move(float direction)
	{
		this.direction = direction;
		rigid2D.velocity = new Vector2(moveSpeed * direction,0);
		KillFireBall ();
	}
	void Update()
	{
		Debug.DrawLine(transform.position,new Vector2(transform.position.x + 0.3f , transform.position.y),Color.red);
		// Checks 0.3 units to the right and to the left in world space, whichever way the bullet
		// moves.
		bool hit = Physics2D.Linecast(transform.position,new Vector2(transform.position.x + 0.3f , transform.position.y),layerMask);

		bool hit2 = Physics2D.Linecast(transform.position,new Vector2(transform.position.x - 0.3f , transform.position.y),layerMask);

		if(hit || hit2)
		{
			PoolUtils.Despawn(bulletTrans);
		}
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.collider.CompareTag ("Untagged")) {

			rigid2D.AddForceAtPosition(new Vector2 (10f,40),transform.position);
			bounceUp = true; 
			hitPosition = transform.position.y;
		}
	}
	void KillFireBall()
	{
		PoolUtils.Despawn(bulletTrans, lifeSpan);
	}
}
