/*
 * Component holding an Inspector-assigned EnemyMove reference, with no behaviour of its own.
 */
using UnityEngine;

public class AreaStop : MonoBehaviour {
	public EnemyMove enemyMove;
}
