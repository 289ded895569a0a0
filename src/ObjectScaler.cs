/*
 * Grows its object from InitialScale toward FinalScale each time it is enabled, and can hold one
 * axis at zero.
 */
using UnityEngine;

public class ObjectScaler : MonoBehaviour 
{
    #region Variables (public)

    public bool    ScaleXAxis   = true;
    public bool    ScaleYAxis   = true;
    public bool    ScaleZAxis   = true;
    public float   ScaleSpeed   = 2f;
    public float   FadeSpeed    = 2f;

    public Vector3 InitialScale = new Vector3(1f, 1f, 1f);
    public Vector3 FinalScale   = new Vector3(2f, 2f, 2f);

    #endregion


    #region Variables (private)

    private float scaleXAxis;
    private float scaleYAxis;
    private float scaleZAxis;

    #endregion


    #region Functions (private)

    /// <summary>
    /// Resetting here restarts the growth from InitialScale whenever the object is re-enabled.
    /// </summary>
    private void OnEnable()
    {
        scaleXAxis = InitialScale.x;
        scaleYAxis = InitialScale.y;
        scaleZAxis = InitialScale.z;

        transform.localScale = new Vector3(scaleXAxis, scaleYAxis, scaleZAxis); 
    }

    #endregion


    #region Functions (built-in)

    public void Update()
    {
        // Each frame closes a fixed fraction of the remaining gap, so growth slows and only
        // approaches FinalScale. With speed 2 and 0.02 s frames, x goes 1, then 1.04, then about
        // 1.078.
        scaleXAxis = Mathf.Lerp(scaleXAxis, FinalScale.x, ScaleSpeed * Time.deltaTime);
        scaleYAxis = Mathf.Lerp(scaleYAxis, FinalScale.y, ScaleSpeed * Time.deltaTime);
        scaleZAxis = Mathf.Lerp(scaleZAxis, FinalScale.z, ScaleSpeed * Time.deltaTime);

        // The flags are tested in X, Y, Z order, and only the first false one is zeroed.
        if (ScaleXAxis == false)
            transform.localScale = new Vector3(0, scaleYAxis, scaleZAxis);

        else if (ScaleYAxis == false)
            transform.localScale = new Vector3(scaleXAxis, 0, scaleZAxis);
        
        else if (ScaleZAxis == false)
            transform.localScale = new Vector3(scaleXAxis, scaleYAxis, 0);

        else
            transform.localScale = new Vector3(scaleXAxis, scaleYAxis, scaleZAxis);
    }

    #endregion
}
