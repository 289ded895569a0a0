/*
 * Turns a UI touch area into a held vehicle control: a pointer entering the area sends a pressed
 * signal to the scene's TouchInputManager, and leaving it sends a release. The manager is found
 * once in Start through the object tagged GameController, so the pointer handlers depend on Start
 * having run. The manager method is chosen from the axis type and its sign. Each call also carries
 * the sign as an int, the sensitivity and the axis type's name.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class AxisTouchButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    #region Variables (public)

    /// <summary>
    /// Together with AxisValue this selects the manager call, but Handbrake ignores the sign when
    /// choosing.
    /// </summary>
    public AxisTypes AxisType;
    public AxisValues AxisValue = AxisValues.Positive;
    public float Sensitivity = 3f;

    #endregion


    #region Variables (private)

    TouchInputManager touchInputManagerScript;

    #endregion


    #region Enum (public)

    public enum AxisTypes
    {
        Horizontal,
        Vertical,
        Handbrake
    }

    /// <summary>
    /// The explicit values let the sign be cast straight to an int direction of 1 or -1 for the
    /// manager.
    /// </summary>
    public enum AxisValues
    {
        Positive    = 1,
        Negative    = -1
    }

    #endregion


    #region Functions (built-in)

    void Start()
    {
        touchInputManagerScript = GameObject.FindGameObjectWithTag(Tags.GameController).GetComponent<TouchInputManager>();
    }

    /// <summary>
    /// The conditions are checked separately, but for the declared enum values they exclude each
    /// other, so exactly one manager call is made per event.
    /// </summary>
    public void OnPointerEnter(PointerEventData data)
    {
        if (AxisType == AxisTypes.Horizontal && AxisValue == AxisValues.Positive)
            touchInputManagerScript.FncSteerRight  (true, (int)AxisValue, Sensitivity, AxisType.ToString());

        if (AxisType == AxisTypes.Horizontal && AxisValue == AxisValues.Negative)
            touchInputManagerScript.FncSteerLeft   (true, (int)AxisValue, Sensitivity, AxisType.ToString());
        
        if (AxisType == AxisTypes.Vertical && AxisValue == AxisValues.Positive)
            touchInputManagerScript.FncRace        (true, (int)AxisValue, Sensitivity, AxisType.ToString());
        
        if (AxisType == AxisTypes.Vertical && AxisValue == AxisValues.Negative)
            touchInputManagerScript.FncReverse     (true, (int)AxisValue, Sensitivity, AxisType.ToString());
        
        if (AxisType == AxisTypes.Handbrake)
            touchInputManagerScript.FncHandbrake   (true, (int)AxisValue, Sensitivity, AxisType.ToString());
    }

    /// <summary>
    /// Mirrors OnPointerEnter with false, so a finger sliding off the button releases the control
    /// without being lifted.
    /// </summary>
    public void OnPointerExit(PointerEventData data)
    {
        if (AxisType == AxisTypes.Horizontal && AxisValue == AxisValues.Positive)
            touchInputManagerScript.FncSteerRight  (false, (int)AxisValue, Sensitivity, AxisType.ToString());

        if (AxisType == AxisTypes.Horizontal && AxisValue == AxisValues.Negative)
            touchInputManagerScript.FncSteerLeft   (false, (int)AxisValue, Sensitivity, AxisType.ToString());
        
        if (AxisType == AxisTypes.Vertical && AxisValue == AxisValues.Positive)
            touchInputManagerScript.FncRace        (false, (int)AxisValue, Sensitivity, AxisType.ToString());
        
        if (AxisType == AxisTypes.Vertical && AxisValue == AxisValues.Negative)
            touchInputManagerScript.FncReverse     (false, (int)AxisValue, Sensitivity, AxisType.ToString());
        
        if (AxisType == AxisTypes.Handbrake)
            touchInputManagerScript.FncHandbrake   (false, (int)AxisValue, Sensitivity, AxisType.ToString());
    }

    /// <summary>
    /// The Unity object check skips the call if the manager was never found or has already been
    /// destroyed.
    /// </summary>
    void OnDisable()
    {
        if (touchInputManagerScript)
            touchInputManagerScript.FncVehicleUiDisabled();
    }

    #endregion


    #region Functions (void)

    void VehicleControlsDisabled()
    {
    }

    #endregion
}
