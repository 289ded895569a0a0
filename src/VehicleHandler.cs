/*
 * Handles the player vehicle's interaction with the level. Each frame it reports speed to the UI
 * for fuel, runs two countdowns and, while parked and slow, unloads carried logs one at a time
 * onto the drop point. Trigger contacts set the parked flag when carrying logs, hand packages to
 * ObjectCollect, and start a half-second drowning countdown in water that freezes the car. The
 * carried-log list and parked flag live on the ScManager singleton and are shared with other code.
 */
using EVP;
using System.Collections.Generic;
using UnityEngine;

public class VehicleHandler : MonoBehaviour
{
    #region Variables

    private Transform mTransform;
    private Transform vehiclePackagePos;
    private Transform parkingSpot;
    private Transform woodLogDropPoint;

    private Rigidbody mRigidBody;

    private Vector3 mStartPos;
    private Quaternion mStartRot;

    private bool isInWater;

    private float rbVelocityMagnitude;

    /// <summary>
    /// Forwards to ScManager's list, so every reader works on one shared list.
    /// </summary>
    private List<GameObject> listCollectedLogs { get { return ScManager.Instance.ListCollectedLogs; } set { ScManager.Instance.ListCollectedLogs = value; } }

    public float CurVehSpeed;
    public float FuelUsageSpeed = 2f;

    private float timerWoodLogDropDelay;
    private float timerStopVehicleDrown;


    #endregion Variables

    #region MonoBehaviour Methods

    private void Awake()
    {
        mTransform = transform;

        // Start pose recorded for FncRespawnVehicle.
        mStartPos = mTransform.position;
        mStartRot = mTransform.rotation;

        vehiclePackagePos = transform.Find("PackagePosition");

        mRigidBody = GetComponent<Rigidbody>();
    }

    private void Start()
    {
        parkingSpot = GameObject.FindGameObjectWithTag(Tags.Parking).transform;

        // Requires a scene object tagged Parking; the drop point is the first child of its parent.
        woodLogDropPoint = parkingSpot.parent.GetChild(0);
    }

    private void Update()
    {
        rbVelocityMagnitude = mRigidBody.velocity.magnitude;

        UiManager.Instance.FncUpdateFuel(rbVelocityMagnitude, FuelUsageSpeed);

        CustomTimer();

        DropWoodLogs();
    }

    private void OnTriggerEnter(Collider col)
    {
        // Parking only counts while ScManager reports logs carried.
        if (col.CompareTag(Tags.Parking) && ScManager.Instance.CurrentWoodLogs > 0)
        {
            ScManager.Instance.IsPlayerVehicleParked = true;

            if (!parkingSpot)
            {
                parkingSpot = col.transform;

                woodLogDropPoint = parkingSpot.parent.GetChild(0);
            }
        }

        if (col.CompareTag(Tags.Package))
        {
            ObjectCollect oc = col.GetComponent<ObjectCollect>();

            if (!oc.IsCollected && !oc.IsDelivered)
            {
                oc.FncObjectCollected(mTransform, vehiclePackagePos, mRigidBody);
            }
        }

        if (col.CompareTag(Tags.Water))
        {
            isInWater = true;

            // If the car leaves the water within 0.5 seconds, isInWater is false when the timer
            // fires and StopVehicle does nothing.
            timerStopVehicleDrown = 0.5f;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag(Tags.Parking))
        {
            ScManager.Instance.IsPlayerVehicleParked = false;
        }

        if (col.CompareTag(Tags.Water))
        {
            isInWater = false;
        }
    }

    #endregion MonoBehaviour Methods

    #region Methods

    /// <summary>
    /// Drops the last carried log while speed is below 2, one per delay: with 3 logs the drops come
    /// 0.5, 0.5 and then 1 second apart. After the final delay the empty list clears the parked
    /// flag.
    /// </summary>
    private void DropWoodLogs()
    {
        if (ScManager.Instance.IsPlayerVehicleParked)
        {
            if (mRigidBody.velocity.magnitude < 2 && timerWoodLogDropDelay <= 0)
            {
                if (listCollectedLogs.Count > 0)
                {
                    if (listCollectedLogs.Count > 1)
                    {
                        timerWoodLogDropDelay = 0.5f;
                    }
                    else
                    {
                        timerWoodLogDropDelay = 1f;
                    }

                    listCollectedLogs[listCollectedLogs.Count - 1].transform.position = woodLogDropPoint.position;

                    listCollectedLogs[listCollectedLogs.Count - 1].transform.rotation = woodLogDropPoint.rotation;

                    ObjectCollect oc = listCollectedLogs[listCollectedLogs.Count - 1].GetComponent<ObjectCollect>();

                    oc.IsCollected = false;
                    oc.IsDelivered = true;

                    listCollectedLogs.Remove(listCollectedLogs[listCollectedLogs.Count - 1]);

                    // Passes -1 to ScManager for each log dropped.
                    ScManager.Instance.FncPackageCollected(-1, gameObject);
                }
                else
                {
                    ScManager.Instance.IsPlayerVehicleParked = false;
                }
            }
        }
    }

    /// <summary>
    /// Restores the start pose, places the main camera 5 up and 10 along +Z from it, unpauses, and
    /// calls FncReset on each carried log without emptying the list.
    /// </summary>
    public void FncRespawnVehicle()
    {
        mRigidBody.velocity = new Vector3(0, 0, 0);
        mRigidBody.angularVelocity = new Vector3(0, 0, 0);
        mTransform.position = mStartPos;
        mTransform.rotation = mStartRot;
        GameObject.FindGameObjectWithTag(Tags.MainCamera).transform.position = mTransform.position + new Vector3(0, 5, 10);
        gameObject.GetComponent<RigidbodyPause>().pause = false;

        for (int i = 0; i < listCollectedLogs.Count; i++)
        {
            listCollectedLogs[i].GetComponent<ObjectCollect>().FncReset();
        }

        UiManager.Instance.FncStopAllAudios(false);
    }

    /// <summary>
    /// Lifts the car one unit and keeps only its yaw, righting a tipped vehicle in place.
    /// </summary>
    public void FncResetVehicle()
    {
        mRigidBody.velocity = new Vector3(0, 0, 0);
        mRigidBody.angularVelocity = new Vector3(0, 0, 0);
        mTransform.position = mTransform.position + new Vector3(0, 1f, 0);
        mTransform.rotation = Quaternion.Euler(0, mTransform.rotation.eulerAngles.y, 0);
        gameObject.GetComponent<RigidbodyPause>().pause = false;

        UiManager.Instance.FncStopAllAudios(false);
    }

    private void StopVehicle()
    {
        if (isInWater)
        {
            mRigidBody.velocity = new Vector3(0, 0, 0);
            mRigidBody.angularVelocity = new Vector3(0, 0, 0);
            gameObject.GetComponent<RigidbodyPause>().pause = true;
            UiManager.Instance.FncPlayerFellInWater(true);
        }
    }

    /// <summary>
    /// Counts both timers down and clamps them at zero; the drowning timer calls StopVehicle once,
    /// on the step it reaches zero.
    /// </summary>
    private void CustomTimer()
    {
        if (timerWoodLogDropDelay > 0)
        {
            timerWoodLogDropDelay -= Time.deltaTime;
            if (timerWoodLogDropDelay <= 0)
            {
                timerWoodLogDropDelay = 0;
            }
        }

        if (timerStopVehicleDrown > 0)
        {
            timerStopVehicleDrown -= Time.deltaTime;
            if (timerStopVehicleDrown <= 0)
            {
                timerStopVehicleDrown = 0;

                StopVehicle();
            }
        }
    }

    #endregion Methods
}
