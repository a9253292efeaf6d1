/*
 * Reads the player's size from the status saved in GameSharePref: 1 is small, 2 big, 3 what
 * IsBullet tests. DeActiveHead switches off the head collider.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Collider tagged PlayerHead
    public BoxCollider2D head;

    public bool IsSmall()
    {
        return GameSharePref.GetPlayerStatus() == 1;
    }

    public bool IsBig()
    {
        return GameSharePref.GetPlayerStatus() == 2;
    }

    public bool IsBullet()
    {
        return GameSharePref.GetPlayerStatus() == 3;
    }

    public void DeActiveHead()
    {
        head.enabled = false;
    }
}
