using EVP;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the object tagged GameController. AxisTouchButtons press and release one direction of an axis
/// here; each frame every axis moves toward its pressed direction, or 0 when none is pressed, and
/// the values are handed to the player's vehicle.
/// </summary>
public class TouchInputManager : MonoBehaviour
{
    #region Variables (private)

    VehicleController vehicleController;

    /// <summary>
    /// Per axis name: the directions held (+1 and -1), the sensitivity in units per second and the
    /// current value.
    /// </summary>
    class Axis
    {
        public HashSet<int> PressedDirections = new HashSet<int>();
        public float Sensitivity = 3f;
        public float Value;
    }

    Dictionary<string, Axis> axes = new Dictionary<string, Axis>();

    #endregion


    #region Functions (built-in)

    void Start()
    {
        vehicleController = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer).GetComponent<VehicleController>();
    }

    void Update()
    {
        foreach (Axis axis in axes.Values)
        {
            // Both directions held cancel out.
            float target = 0;
            foreach (int direction in axis.PressedDirections)
                target += direction;

            axis.Value = Mathf.MoveTowards(axis.Value, target, axis.Sensitivity * Time.deltaTime);
        }

        if (vehicleController)
        {
            vehicleController.steerInput     = AxisValue(AxisTouchButton.AxisTypes.Horizontal.ToString());
            vehicleController.throttleInput  = AxisValue(AxisTouchButton.AxisTypes.Vertical.ToString());
            vehicleController.handbrakeInput = AxisValue(AxisTouchButton.AxisTypes.Handbrake.ToString());
        }
    }

    #endregion


    #region Functions (public)

    public void FncSteerRight(bool isPressed, int axisValue, float sensitivity, string axisName)
    {
        PressAxis(isPressed, axisValue, sensitivity, axisName);
    }

    public void FncSteerLeft(bool isPressed, int axisValue, float sensitivity, string axisName)
    {
        PressAxis(isPressed, axisValue, sensitivity, axisName);
    }

    public void FncRace(bool isPressed, int axisValue, float sensitivity, string axisName)
    {
        PressAxis(isPressed, axisValue, sensitivity, axisName);
    }

    public void FncReverse(bool isPressed, int axisValue, float sensitivity, string axisName)
    {
        PressAxis(isPressed, axisValue, sensitivity, axisName);
    }

    public void FncHandbrake(bool isPressed, int axisValue, float sensitivity, string axisName)
    {
        PressAxis(isPressed, axisValue, sensitivity, axisName);
    }

    /// <summary>
    /// The driving buttons were hidden, so no finger can release them: every axis is let go at once.
    /// </summary>
    public void FncVehicleUiDisabled()
    {
        foreach (Axis axis in axes.Values)
        {
            axis.PressedDirections.Clear();
            axis.Value = 0;
        }
    }

    #endregion


    #region Functions (private)

    void PressAxis(bool isPressed, int axisValue, float sensitivity, string axisName)
    {
        if (!axes.ContainsKey(axisName))
            axes[axisName] = new Axis();

        axes[axisName].Sensitivity = sensitivity;

        if (isPressed)
            axes[axisName].PressedDirections.Add(axisValue);
        else
            axes[axisName].PressedDirections.Remove(axisValue);
    }

    float AxisValue(string axisName)
    {
        return axes.ContainsKey(axisName) ? axes[axisName].Value : 0;
    }

    #endregion
}
