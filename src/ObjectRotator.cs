/*
 * Spins its object continuously about one chosen local axis at RotSpeed degrees per second.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour 
{
    #region Variables (public)

    public float RotSpeed = 50;
    public RotationAxis Axis = RotationAxis.Y;

    #endregion


    #region Enum (public)

    public enum RotationAxis
    { 
        X,
        Y,
        Z
    }

    #endregion


    #region Functions (built-in)

    /// <summary>
    /// Multiplying by frame time makes the speed independent of frame rate: at 50 degrees per
    /// second and 60 fps, the object turns about 0.83 degrees per frame.
    /// </summary>
    void Update()
    {
        switch(Axis)
        {
            case RotationAxis.X:
                transform.Rotate(Vector3.right * RotSpeed * Time.deltaTime);
                break;

            case RotationAxis.Y:
                transform.Rotate(Vector3.up * RotSpeed * Time.deltaTime);
                break;

            case RotationAxis.Z:
                transform.Rotate(Vector3.forward * RotSpeed * Time.deltaTime);
                break;
        }
    }

    #endregion
}
