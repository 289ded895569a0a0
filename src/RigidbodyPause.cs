/*
 * Setting pause true stores the body's motion and kinematic flag, then zeroes the motion and makes
 * it kinematic; setting it false puts all three back as they were.
 */
using UnityEngine;

/// <summary>
/// Holds a Rigidbody still while pause is true. Its velocities are put aside when the pause starts
/// and given back when it ends.
/// </summary>
public class RigidbodyPause : MonoBehaviour
{
    #region Variables (private)

    Rigidbody mRigidbody;

    bool isPaused;
    bool wasKinematic;
    Vector3 savedVelocity;
    Vector3 savedAngularVelocity;

    #endregion


    #region Properties

    public bool pause
    {
        get { return isPaused; }
        set
        {
            // Setting the same value twice does nothing, so a second pause cannot overwrite the
            // stored velocities with the zeroed ones.
            if (value == isPaused)
                return;

            isPaused = value;

            // The Rigidbody is looked up on the first change, so the same object must carry one.
            if (!mRigidbody)
                mRigidbody = GetComponent<Rigidbody>();

            if (isPaused)
            {
                savedVelocity               = mRigidbody.velocity;
                savedAngularVelocity        = mRigidbody.angularVelocity;
                // This is kept so that a body that was already kinematic stays kinematic after the
                // pause ends.
                wasKinematic                = mRigidbody.isKinematic;

                mRigidbody.velocity         = Vector3.zero;
                mRigidbody.angularVelocity  = Vector3.zero;
                mRigidbody.isKinematic      = true;
            }
            else
            {
                mRigidbody.isKinematic      = wasKinematic;
                mRigidbody.velocity         = savedVelocity;
                mRigidbody.angularVelocity  = savedAngularVelocity;
            }
        }
    }

    #endregion
}
