using UnityEngine;

public class WaterTrigger : MonoBehaviour 
{
    #region Functions (built-in)

    void OnTriggerEnter(Collider col)
    {
        // This literal must match Tags.VehiclePlayerParker. Logs handle water themselves.
        if (col.CompareTag("VehiclePlayerParker"))
            UiManager.Instance.FncPlayerFellInWater(true);
    }

    #endregion
}
