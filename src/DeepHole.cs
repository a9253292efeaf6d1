/*
 * Data-only component holding an exit transform, a camera point and an exit type.
 */
using UnityEngine;

public class DeepHole : MonoBehaviour
{
    public Transform outObj;
    public CameraPoint pointCamera;
    public DeepOutType type;
}
