/*
 * Spins this object 0.3 degrees about its local up axis each frame.
 */
using UnityEngine;

public class GRCamRotate : MonoBehaviour
{
    private void Update()
    {
        transform.Rotate(Vector3.up * 0.3f);
    }
}
