/*
 * Controls a package that the player vehicle can load, carry and lose, and reports each change to
 * ScManager's load count as +1, -1 or 0. FncObjectCollected places the package on the vehicle's
 * slot while capacity remains; hitting the ground later drops it. Update runs two timers: a 2 s
 * cooldown after any pick-up attempt or drop that blocks collection, and a settle timer after
 * which a loose package is braked and frozen. Water returns the package to the pose recorded in
 * Awake.
 */
using System;
using UnityEngine;

public class ObjectCollect : MonoBehaviour 
{
    #region Variables (private)

    GameObject playerVehicle;
    Transform mTransform;
    Rigidbody mRigidbody;

    /// <summary>
    /// Both timers start above zero, so a package cannot be collected during its first 0.5 s and is
    /// not braked during its first second.
    /// </summary>
    float timerTillObjStops = 1f;
    float timerCoolDownAfterFalling = 0.5f;

    Vector3 initialPos;
    Quaternion initialRot;

    #endregion


    #region Variables (public)

    public bool IsCollected = false;
    public bool IsDelivered = false;
    public float VelocityDecelartionSpeed = 100f;
    public float MinVelocityRequiredToStop = 0.2f;

    #endregion


    #region Functions (built-in)

    void Awake()
    {
        playerVehicle = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer);

        mTransform = transform;
        initialPos = mTransform.position;
        initialRot = mTransform.rotation;

        mRigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        CustomTimer();

        if(ScManager.Instance.IsPlayerVehicleParked == false && 
           IsCollected     == false && 
           IsDelivered     == false && 
           timerTillObjStops == 0f)
        {
            // With the default speed of 100, any frame longer than 0.01 s gives a Lerp factor
            // above 1, which Lerp clamps, so velocity reaches zero in one frame (0.016 s gives
            // 1.6). On the next frame the speed is below MinVelocityRequiredToStop, so the body
            // turns kinematic and stays in place.
            if(mRigidbody.velocity.magnitude > MinVelocityRequiredToStop)
                mRigidbody.velocity = Vector3.Lerp(mRigidbody.velocity, new Vector3(0f, 0f, 0f), VelocityDecelartionSpeed * Time.deltaTime);
            else
                mRigidbody.isKinematic = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(Tags.Ground))
            ObjectDropped();

        if (other.CompareTag(Tags.Water))
            FncReset();
    }

    void ResetObject()
    {
        mTransform.position    = Vector3.zero;
        mTransform.rotation    = Quaternion.identity;
        gameObject.SetActive(false);
    }

    #endregion


    #region Functions (public)

    public void FncObjectCollected(Transform playerVeh, Transform vehiclePackagePos, Rigidbody vehicleRigidbody)
    {
        if(IsCollected == false && IsDelivered == false && timerCoolDownAfterFalling == 0f)
        {
            // When the vehicle is full, the package stays loose but still gets the cooldown, and
            // ScManager is told 0.
            if(ScManager.Instance.CurrentWoodLogs < ScManager.Instance.TotalWoodLogs)
            {
                mRigidbody.isKinematic    = false;
                mRigidbody.velocity       = vehicleRigidbody.velocity;
                mRigidbody.angularVelocity = new Vector3(0f, 0f, 0f);
                mTransform.position       = vehiclePackagePos.position;
                mTransform.rotation       = vehiclePackagePos.rotation;
                IsCollected               = true;

                timerCoolDownAfterFalling = 2f;

                // Child index 1 is hidden while the package is carried and shown again on a drop,
                // so the package's child order matters.
                transform.GetChild(1).gameObject.SetActive(false);
                InformScManager(1);
            }

            else
            {
                timerCoolDownAfterFalling = 2f;
                InformScManager(0);
            }
        }
    }

    void ObjectDropped()
    {
        // Only a carried package counts as dropped, and the count check keeps ScManager's total
        // from going below zero.
        if(IsCollected && ScManager.Instance.CurrentWoodLogs > 0)
        {
            IsCollected = false;
            InformScManager(-1);
            timerTillObjStops = 1f;
            timerCoolDownAfterFalling = 2f;
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    void InformScManager(int numberOfObjects)
    {
        ScManager.Instance.FncPackageCollected(numberOfObjects, gameObject);
    }

    public void FncReset()
    {
        mRigidbody.velocity        = new Vector3(0f, 0f, 0f);
        mRigidbody.angularVelocity = new Vector3(0f, 0f, 0f);
        mTransform.position        = initialPos;
        mTransform.rotation        = initialRot;
    }

    #endregion


    #region                                        HELPER FUNCTIONS ********************

    void CustomTimer()
    {
        if(timerTillObjStops > 0)
        {
            timerTillObjStops -= Time.deltaTime;

            if(timerTillObjStops <= 0)
                timerTillObjStops = 0;
        }

        if(timerCoolDownAfterFalling > 0)
        {
            timerCoolDownAfterFalling -= Time.deltaTime;

            if(timerCoolDownAfterFalling <= 0)
                timerCoolDownAfterFalling = 0;
        }
    }

    #endregion
}
