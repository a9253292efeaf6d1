/*
 * Drives a 2D enemy. Path enemies loop along a HOTween path from Start. Other enemies patrol
 * sideways once a trigger tagged ActiveEnemies activates them, turning at platform-layer walls
 * and, for WalkRevert, also at ledges. Player bullets end the enemy through EnemyDrop or
 * EnemyTreeDeath, and the isDie flag lets each death routine score only once. Outside code can
 * halt walking with StopMove, or pause and resume the path tween.
 */
using UnityEngine;
using Rooster;
using Holoville.HOTween.Path;
using Holoville.HOTween;

public class EnemyMove : EnemyBase
{
    public string enemyName;
    public float speed = 1;

    public LayerMask PlatformLayerMask;

    /// <summary>
    /// Signed length of the forward wall probe; its sign flips with direction, so the probe always
    /// points the way the enemy walks.
    /// </summary>
    float lengthRay = 0.4f;
    /// <summary>
    /// +1 while walking left, -1 while walking right; selects which side the ledge probe is placed
    /// on.
    /// </summary>
    int revert = 1;
    bool isCollider;
    Vector3 start;
    Vector3 end;
    Vector3 direction = Vector3.left;
    bool isMove;

    public EnemyType enemyType;

    public HOPath hoPath;
    Tweener tween;

    [HideInInspector]
    public bool isDie;

    
	// Use this for initialization
	void Start () {
		// For path enemies speed is used as the tween duration in seconds, not a velocity;
		// Loops(-1, Yoyo) runs back and forth along the path forever.
		if (enemyType == EnemyType.ByPath)
        {
            tween = HOTween.To(enmTrans, speed, new TweenParms().Prop("position", hoPath.MakePlugVector3Path().Is2D(false)).Loops(-1,LoopType.Yoyo).Ease(EaseType.Linear));
        }
	}
	
	// Update is called once per frame
	void Update () {
		if (isMove && enemyType != EnemyType.ByPath)
        {
            // The probe runs lengthRay units ahead: at x 3 walking left (lengthRay 0.4) it spans x
            // 3 to 2.6; after a turn lengthRay is -0.4 and it spans 3 to 3.4.
            start = enmTrans.position;
            end.x = enmTrans.position.x - lengthRay;
            end.y = enmTrans.position.y;
            isCollider = Physics2D.Linecast(start, end, PlatformLayerMask);

            if (enemyType == EnemyType.WalkRevert)
            {
                bool dieHole = Physics2D.Linecast(new Vector2(enmTrans.position.x - (0.5f * revert), enmTrans.position.y), new Vector2(enmTrans.position.x - (0.5f * revert), enmTrans.position.y - 0.6f), PlatformLayerMask);

                if (isCollider || !dieHole)
                {
                    // All four turn values must flip together so the sprite, both probes and the
                    // movement stay aligned.
                    FlipFace();
                    lengthRay *= -1;
                    direction *= -1;
                    revert *= -1;
                }
            }
            else
            {
                if (isCollider)
                {
                    FlipFace();
                    lengthRay *= -1;
                    direction *= -1;
                    revert *= -1;
                }
            }

            Debug.DrawLine(start, end, Color.blue);
            // Moves speed units per second, independent of frame rate.
            enmTrans.Translate(direction * speed * Time.deltaTime);
        }
	}

    public override void OnTriggerEnter2D(Collider2D col)
    {
        
        if (col.CompareTag("ActiveEnemies"))
        {
            // Activation is one-way here; only StopMove clears isMove.
            if (!isMove) {
                isMove = true;
            }
        }else if (col.CompareTag("BulletPlayer"))
        {
           
            if (!isDie)
            {
                // Path enemies are removed together with their parent object; walking ones are
                // knocked off and fall.
                if (enemyType == EnemyType.ByPath)
                {
                    EnemyTreeDeath();
                }
                else
                {
                    EnemyDrop();
                }
                // The bullet goes back to its pool only when it hits a live enemy.
                PoolUtils.Despawn(col.transform);
            }
            
        }else if (col.CompareTag("AreaDie"))
        {
            Destroy(gameObject);
        }
    }

    public override void OnCollisionEnter2D(Collision2D col)
    {
        // Solid (non-trigger) bullet hits always knock the enemy off, whatever its type.
        if (col.collider.CompareTag("BulletPlayer"))
        {
            if (!isDie)
            {
                EnemyDrop();
                PoolUtils.Despawn(col.transform);
            }
            
        }
    }

    public void StopMove()
    {
        isMove = false;
    }

    /// <summary>
    /// Knock-off death: scores, turns the collider into a trigger so the body falls through
    /// platforms while spinning, and destroys the object after two seconds.
    /// </summary>
    public void EnemyDrop()
    {
        if (isDie)
        {
            return;
        }
        GameManager.Instance.UpdateScore(score, enmTrans);
        SoundManager.Instance.PlaySound("kick");
        isDie = true;
        rigid2D.freezeRotation = false;
        boxCollider2D.isTrigger = true;
        // Force, torque and a fixed upward velocity give the tumbling pop; freezeRotation has to
        // be off first or the torque could not spin the body.
        rigid2D.AddForce(new Vector2(5, 10));
        rigid2D.AddTorque(100);
        rigid2D.velocity = new Vector2(0, 4);
        StopMove();
        Destroy(gameObject, 2);
    }

    /// <summary>
    /// Immediate death: scores, disables the collider so nothing else hits it, and destroys the
    /// object at once.
    /// </summary>
    public void EnemyDeath()
    {
        if (isDie)
        {
            return;
        }
        GameManager.Instance.UpdateScore(score, enmTrans);
        isDie = true;
        boxCollider2D.enabled = false;
        SoundManager.Instance.PlaySound("enm_die");
        Destroy(gameObject);
    }

    /// <summary>
    /// Destroys the parent object, which also destroys this enemy as its child.
    /// </summary>
    public void EnemyTreeDeath()
    {
        if (isDie)
        {
            return;
        }
        GameManager.Instance.UpdateScore(score, enmTrans);
        boxCollider2D.enabled = false;
        SoundManager.Instance.PlaySound("enm_die");
        Destroy(gameObject.transform.parent.gameObject);
    }

    /// <summary>
    /// tween exists only for ByPath enemies, where Start creates it.
    /// </summary>
    public void StopEnmPath()
    {
        tween.Pause();
    }

    public void PlayEnmPath()
    {
        tween.Play();
    }
}
