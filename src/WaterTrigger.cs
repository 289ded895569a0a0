/*
 * Tells the UI manager that the player's parker vehicle fell into water when its collider enters
 * this trigger.
 */
using UnityEngine;

public class WaterTrigger : MonoBehaviour 
{
    #region Functions (built-in)

    void OnTriggerEnter(Collider col)
    {
        // Logs handle water themselves.
        if (col.CompareTag(Tags.VehiclePlayerParker))
            UiManager.Instance.FncPlayerFellInWater(true);
    }

    #endregion
}
