/*
 * Mirrors the object vertically by negating its local y scale.
 */
using UnityEngine;
using Rooster;

public class TrapFire : MonoBehaviour
{
    public void FlipFaceY()
    {
        Vector3 temp = transform.localScale;
        temp.y *= -1;
        transform.localScale = temp;
    }
}
