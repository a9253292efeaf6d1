/*
 * Component that only carries a background type value for other code to read.
 */
using UnityEngine;

public class CameraPoint : MonoBehaviour
{
    public BgType bgType;
}
