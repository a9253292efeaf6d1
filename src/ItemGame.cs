/*
 * Handles question blocks, bricks and coins that react when the player's head hits them from
 * below. Action bumps the block and spends one unit of numberData to emit a coin or a pooled life,
 * star or bullet pickup. Bricks instead bump or shatter depending on player size, and a block
 * switches to spriteFinish once it is empty. CoinShow items are collected by touching the player,
 * or when a brick below them is struck. An enemy standing on the block is remembered through
 * collisions and knocked off when the block is hit.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class ItemGame : ItemBase
{
    public ItemTypeEnum itemType;
    public string spriteFinish;
    /// <summary>
    /// Resting position saved in Start; coin pops are measured from it, so they stay correct even
    /// while the block is mid-bump.
    /// </summary>
    Vector3 beginPosition;
    public bool IsHide;
    public bool IsBrickHidden;
    /// <summary>
    /// Remaining uses; each payout decrements it, and at zero the block stops giving and shows
    /// spriteFinish.
    /// </summary>
    public int numberData = 1;

    GameObject enemy;

    bool isBump;

	// Use this for initialization
	void Start () {
		beginPosition = itemTrans.position;
        if (IsHide)
        {
            render.enabled = false;
        }

        // Hidden bricks get a level-type sprite; Type1 and Type3 share the same one, and other
        // types keep the prefab sprite.
        if (LevelManager.Instance.levelType == LevelType.Type1)
        {
            if (IsBrickHidden)
            {
                spriteMain.SetSprite("atlas/11");
            }
        }
        else if (LevelManager.Instance.levelType == LevelType.Type2)
        {
            if (IsBrickHidden)
            {
                spriteMain.SetSprite("atlas/22");
            }
        }else if (LevelManager.Instance.levelType == LevelType.Type3)
        {
            if (IsBrickHidden)
            {
                spriteMain.SetSprite("atlas/11");
            }
        }
	}
	
	public void Action()
    {
        // No interaction once the level is won.
        if (GameManager.Instance.IsWin)
        {
            return;
        }

        if (IsHide)
        {
            render.enabled = true;
        }
		 
	    // Bump up 0.15 then back: the second tween reads the raised y on completion, so y 2.0 goes
	    // to 2.15 and returns to 2.0. Exhausted blocks don't bump.
	    if (itemType != ItemTypeEnum.Brick && numberData > 0)
        {     
            transform.DOMoveY(itemTrans.position.y + 0.15f, 0.1f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                transform.DOMoveY(itemTrans.position.y - 0.15f, 0.1f).SetEase(Ease.OutBack);
            });
        }

        // Coins are paid on the spot; life, star and bullet pickups spawn after a 0.1 s delay,
        // once the bump is under way.
        if (itemType == ItemTypeEnum.Coin)
        {
            if (numberData > 0)
            {
                SoundManager.Instance.PlaySound("get_coin");
                numberData--;
                AddCoin();

                GameManager.Instance.UpdateScore(score, itemTrans);
                GameManager.Instance.UpdateCoin(1);
            }
           
        }

        else if (itemType == ItemTypeEnum.Life)
        {
            if (numberData > 0)
            {
                SoundManager.Instance.PlaySound("get_coin");
                numberData--;
                DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
                {
                    // The pooled pickup starts its own rise from the block position.
                    ItemLife life = PoolUtils.Spawn<ItemLife>("Lifes", itemTrans.position, Quaternion.identity);
                    life.Action();
                    GameManager.Instance.UpdateScore(score, itemTrans);
                });

                
            }
           
        }

        else if (itemType == ItemTypeEnum.Star)
        {
            if (numberData > 0)
            {
                SoundManager.Instance.PlaySound("get_coin");
                numberData--;
                DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
                {
                    ItemStar star = PoolUtils.Spawn<ItemStar>("Stars", itemTrans.position, Quaternion.identity);
                    star.Action();
                    GameManager.Instance.UpdateScore(score, itemTrans);
                });

               
            }
        }

        else if (itemType == ItemTypeEnum.Bullet)
        {
            if (numberData > 0)
            {
                SoundManager.Instance.PlaySound("get_coin");
                numberData--;
                DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
                {
                    // Big or bullet players get the stationary status 2 variant, small players the
                    // moving status 1 one.
                    if (ControllerManager.Instance.player.IsBig() || ControllerManager.Instance.player.IsBullet())
                    {
                        ItemBullet bullet = PoolUtils.Spawn<ItemBullet>("Bullets", itemTrans.position, Quaternion.identity);
                        bullet.Action(2);

                        GameManager.Instance.UpdateScore(score, itemTrans);
                    }
                    else
                    {
                        ItemBullet bullet = PoolUtils.Spawn<ItemBullet>("Bullets", itemTrans.position, Quaternion.identity);
                        bullet.Action(1);

                        GameManager.Instance.UpdateScore(score, itemTrans);
                    }
                });

                
            }
          
        }

        else if (itemType == ItemTypeEnum.Brick)
        {
            // Bricks don't use numberData; a small player only bumps them, and isBump blocks a new
            // bump until the previous one has returned.
            if (ControllerManager.Instance.player.IsSmall())
            {
                if (!isBump)
                {
                    SoundManager.Instance.PlaySound("bump");
                    isBump = true;
                    transform.DOMoveY(itemTrans.position.y + 0.15f, 0.1f).SetEase(Ease.OutBack).OnComplete(delegate
                    {
                        transform.DOMoveY(itemTrans.position.y - 0.15f, 0.1f).SetEase(Ease.OutBack).OnComplete(delegate
                        {
                            isBump = false;
                        });

                    });
                }
            }
            else
            {
              
                transform.DOMoveY(itemTrans.position.y + 0.15f, 0.06f).SetEase(Ease.OutBack).OnComplete(delegate
                {
                    SoundManager.Instance.PlaySound("break_brick");
                    
                    // Six fragments spawn rotated 0, 20 … 100 degrees, each pushed by a random
                    // force (integer Range gives x in -50..49, y in 100..199), and each goes back
                    // to the pool after two seconds.
                    for (int i = 0; i < 6; i++)
                    {
                        Transform gach = PoolUtils.Spawn("[Brick]GachVo", itemTrans.position, Quaternion.Euler(new Vector3(0, 0, i * 20)));
                        if (LevelManager.Instance.levelType == LevelType.Type2)
                        {
                           gach.GetComponent<tk2dSprite>().SetSprite("cc_2");
                        }
                        Rigidbody2D rig = gach.GetComponent<Rigidbody2D>();
                        rig.AddForce(new Vector2(Random.Range(-50, 50), Random.Range(100, 200)));
                        rig.AddTorque(20);

                        // Removes the brick object 0.05 s after its fragments appear.
                        DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate{
                             Destroy(gameObject);
                        });

                        PoolUtils.Despawn(gach, 2);
                    }

                    GameManager.Instance.UpdateScore(score, itemTrans);
                });
           
                
            }
           
		}

        else if (itemType == ItemTypeEnum.CoinShow)
        {
            if (numberData > 0)
            {
                SoundManager.Instance.PlaySound("get_coin");
                numberData--;
                // Unity's Destroy takes effect at frame end, so itemTrans is still usable in the
                // score call below.
                Destroy(gameObject);
                GameManager.Instance.UpdateScore(score, itemTrans);
                GameManager.Instance.UpdateCoin(1);
            }
        }

        // CoinShow objects are destroyed, so they never get the finish sprite.
        if (numberData <= 0 && itemType != ItemTypeEnum.CoinShow)
        {
            SetSpriteFinish();
        }
    }

    void AddCoin()
    {
        // Pooled coin pops 0.9 above the resting position and back down in 0.44 s in all, then
        // returns to the pool.
        Transform coin = PoolUtils.Spawn("Coins", itemTrans.position,Quaternion.identity);
        coin.DOMoveY(beginPosition.y+0.9f, 0.22f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            coin.DOMoveY(beginPosition.y, 0.22f).SetEase(Ease.OutBack).OnComplete(delegate
            {
                PoolUtils.Despawn(coin);
            });
        });
        
    }

    void SetSpriteFinish()
    {
        // Sprite swap is delayed by 0.021 s instead of done at once.
        DOTween.Sequence().AppendInterval(0.021f).AppendCallback(delegate
        {
            spriteMain.SetSprite(spriteFinish);
        });
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        // The player's head is deactivated before the block reacts; CoinShow items ignore head
        // hits.
        if (col.CompareTag("PlayerHead"))
        {
            ControllerManager.Instance.player.DeActiveHead();
            if (itemType != ItemTypeEnum.CoinShow)
            {
                Action();
            }

            // An enemy recorded earlier is knocked off even if this hit finds the block empty.
            if (enemy != null)
            {
                enemy.GetComponent<EnemyMove>().EnemyDrop();
            }
        }
        else if (col.CompareTag("Player"))
        {
            if (itemType == ItemTypeEnum.CoinShow)
            {
                Action();
            }
        }
        else if (col.CompareTag("ItemGame"))
        {
            if (itemType == ItemTypeEnum.CoinShow)
            {
                // Assumes any object tagged ItemGame carries an ItemGame component; a CoinShow
                // touched by a brick is collected.
                if (col.GetComponent<ItemGame>().itemType == ItemTypeEnum.Brick)
                {
                    Action();
                }
            }  
        }
    }

    public override void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.CompareTag("Enemy"))
        {
            // Enemies are recorded only while the block still has uses left.
            if (numberData > 0)
            {
                enemy = col.gameObject;
            }
        }
    }

    public override void OnCollisionExit2D(Collision2D col)
    {
        // Leaving clears the reference, whichever enemy left.
        if (col.collider.CompareTag("Enemy"))
        {
            if (enemy != null)
            {
                enemy = null;
            }
        }
    }
}
