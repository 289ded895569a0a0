/*
 * Drives an AI car along a graph of waypoints. Each physics step it casts front rays for obstacles
 * and the player, steers toward the current waypoint and sets the rigidbody velocity directly from
 * CurSpeed. Reaching a waypoint promotes the pre-chosen next one and picks a random link from it.
 * DrawSensors and BrakeReverseTimer write the IsBraking and IsReversing flags that Move reads, so
 * a blocked car brakes and then backs up. A path must be given through PathPoint before Start or
 * through FncEnable, or steering and movement never run.
 */
using EVP;
using System.Collections.Generic;
using UnityEngine;

public class SimpleCarAiPointFollow : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Only Moving runs any logic in FixedUpdate; Stationary leaves the car untouched.
    /// </summary>
    public VehicleTypes VehicleType;

    /// <summary>
    /// Starting waypoint; while null, FixedUpdate skips steering, waypoint advance and Move.
    /// </summary>
    public Transform PathPoint;

    public Transform[] Wheels;

    //for wheel collider rotation
    public WheelCollider[] WheelColliders;



    /// <summary>
    /// Signed speed along the car's facing, copied into the rigidbody velocity by Move; negative
    /// while reversing.
    /// </summary>
    public float CurSpeed;
    private float m_targetSteer;
    private float m_nextSteerTime;

    private float m_targetThrottle;
    private float m_targetBrake;
    private float m_nextThrottleTime;

    /// <summary>
    /// Speed change per second fed to Mathf.MoveTowards; braking uses five times this rate.
    /// </summary>
    public float Acceleration = 0.2f;
    public float MaxSpeed = 0.4f;
    public float TurnSpeed = 5f;
    /// <summary>
    /// Flattened XZ distance at which the current waypoint counts as reached.
    /// </summary>
    public float DistFromTargetPoint = 3f;
    /// <summary>
    /// XZ distance inside which the car slows before a sharp turn at the current waypoint.
    /// </summary>
    public float TargetDetectDist = 5f;
    public float VehicleHideDist = 150f;
    /// <summary>
    /// Yaw amount, before AvoidSteer's Lerp factor, applied away from the side whose sensor hit.
    /// </summary>
    public float ObstacleAvoidSpeed = 10f;
    /// <summary>
    /// Seconds of unbroken braking before reversing starts, and below, seconds of reversing before
    /// normal driving resumes.
    /// </summary>
    public float BrakeTimePeriod = 3f;
    public float ReverseTimePeriod = 3f;
    /// <summary>
    /// Minimum seconds between horn plays while braking.
    /// </summary>
    public float HornCoolTime = 3f;



    public VehicleSensors SensorsData;

    public AudioClip HornSound;

    public Renderer BrakeLightsMesh;

    public Material BrakeOffLight;
    public Material BrakeOnLight;

    /// <summary>
    /// Recomputed every step by DrawSensors and cleared by BrakeReverseTimer once BrakeTimePeriod
    /// elapses.
    /// </summary>
    public bool IsBraking;
    public bool IsReversing;
    /// <summary>
    /// True when any front ray hit an object tagged Player this step; it forces braking.
    /// </summary>
    public bool IsNearPlayer;
    /// <summary>
    /// When true, FixedUpdate zeroes both velocities and skips all driving logic; this class only
    /// clears it in FncResetVehicle.
    /// </summary>
    public bool IsPlayerNear;

    public EndPointDecision FinalPointDecision;

    private List<Transform> pathPoints = new List<Transform>();
    /// <summary>
    /// Index of the next target within the current waypoint's LinkedPathPoints.
    /// </summary>
    private int nextPathPoint = 1;


    private GameObject player;

    [SerializeField]
    private Transform curTargetPoint;
    [SerializeField]
    private Transform nextTargetPoint;

    private Transform mTransform;
    private Rigidbody rigidBody;
    private AudioSource audioSource;

    private WheelCollider wheelCollider;

    public float WheelRotateSpeed = 10f;

    public bool isGrounded;

    private float steerChangeRate = 1f;
    public float throttleChangeRate = 3f;

    /// <summary>
    /// brakeTimer and reverseTimer accumulate seconds in BrakeReverseTimer; FixedUpdate zeroes each
    /// while its flag is off.
    /// </summary>
    private bool reverseLooping;
    private float brakeTimer;
    private float reverseTimer;

    /// <summary>
    /// Half-height of the child Trigger collider, used by IsGrounded as the ray length.
    /// </summary>
    private float distToGround;
    /// <summary>
    /// Time.time before which the horn stays silent.
    /// </summary>
    private float tempHornTime;
    private int curPathPoint;
    /// <summary>
    /// Both masks are ANDed on every sensor ray, so the rays hit every layer except 13 and 2.
    /// </summary>
    private int layerMask1;
    private int layerMask2;

    private VehicleController m_vehicle;
    private RigidbodyPause rigidbodyPauseScript;

    //debug rotation
    public bool IsShowRotation;

    /// <summary>
    /// Scratch vectors shared by GetSteerAngle, PathPointsFollowing and Move; each method
    /// recomputes what it reads.
    /// </summary>
    private Vector3 transPosXZ;
    private Vector3 targetPointPosXZ;
    private Vector3 nextTargetPointPosXZ;
    private Vector3 dirToPathPoint;
    private Vector3 dirFromAtoB;
    private float dotVehicleDir;
    private float dotFromAtoB;

    /// <summary>
    /// Count of side sensors (0 to 2) hitting an obstacle this step; AvoidSteer runs only when it
    /// is nonzero.
    /// </summary>
    private int sensorFlag;
    /// <summary>
    /// These persist between steps: each becomes true only on an obstacle hit and false only when
    /// its rays miss entirely.
    /// </summary>
    private bool isMidSensor;
    private bool isRightSensor;
    private bool isLeftSensor;

    public float ExtraForce;

    /// <summary>
    /// Local axis about which RotateWheels spins the Wheels transforms.
    /// </summary>
    public WheelRotateAxis WheelAxis;


    #endregion Variables

    #region MonoBehaviour Methods

    private void Awake()
    {
        mTransform = transform;

        rigidBody = GetComponent<Rigidbody>();

        audioSource = GetComponent<AudioSource>();

        rigidbodyPauseScript = GetComponent<RigidbodyPause>();
    }

    private void OnEnable()
    {
        m_vehicle = GetComponent<VehicleController>();

        // Repeats the lookup only when Awake found no RigidbodyPause.
        if (!rigidbodyPauseScript)
        {
            rigidbodyPauseScript = GetComponent<RigidbodyPause>();
        }
    }

    private void Start()
    {
        if (!rigidBody)
        {
            rigidBody = GetComponent<Rigidbody>();
        }

        player = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer);

        // Requires a child named Trigger with a Collider; without one, Find returns null and this
        // line throws.
        distToGround = transform.Find("Trigger").GetComponent<Collider>().bounds.extents.y;

        if (PathPoint)
        {
            GetPathPoints();
        }

        wheelCollider = GetComponentInChildren<WheelCollider>();

        //store layermask values.
        // Raycast to everything EXCEPT layer 13.
        layerMask1 = 1 << 13;
        // Inverting turns the single-bit mask into one that includes every layer but that bit.
        layerMask1 = ~layerMask1;

        // Raycast to everything EXCEPT layer 2.
        layerMask2 = 1 << 2;
        layerMask2 = ~layerMask2;
    }

    private void FixedUpdate()
    {
        // Order matters: DrawSensors sets IsBraking before Move reads it, and BrakeReverseTimer
        // runs last so its state changes take effect next step.
        if (VehicleType == VehicleTypes.Moving && gameObject.activeInHierarchy)
        {
            if (!IsPlayerNear)
            {
                if (!IsBraking)
                {
                    // Keeps the timers counting only over unbroken runs of braking or reversing.
                    brakeTimer = 0;
                }

                if (!IsReversing)
                {
                    reverseTimer = 0;
                }

                DrawSensors();
                RotateWheels();
                BrakingEffect();

                if (PathPoint)
                {
                    // Clearing spin leaves yaw to GetSteerAngle's explicit rotation and
                    // AvoidSteer.
                    rigidBody.angularVelocity = new Vector3(0, 0, 0);

                    GetSteerAngle();

                    PathPointsFollowing();

                    Move();
                }

                BrakeReverseTimer();
            }
            else
            {
                // Freezes the car in place while the player is near.
                rigidBody.velocity = rigidBody.velocity * 0;
                rigidBody.angularVelocity = rigidBody.angularVelocity * 0;
            }
        }
    }

    #endregion MonoBehaviour Methods

    #region Methods

    /// <summary>
    /// Starts at PathPoint and picks a random link as the next target; Random.Range with ints
    /// excludes the maximum, so a list of 3 yields index 0, 1 or 2, and an empty list makes the
    /// indexing throw.
    /// </summary>
    private void GetPathPoints()
    {
        if (PathPoint)
        {
            pathPoints = PathPoint.GetComponent<AiPathPoints>().LinkedPathPoints;
        }

        curPathPoint = 0;

        curTargetPoint = PathPoint;

        nextPathPoint = Random.Range(0, pathPoints.Count);

        nextTargetPoint = pathPoints[nextPathPoint].transform;
    }

    /// <summary>
    /// Flattening both positions to y = 0 keeps height differences from pitching the car. In
    /// FixedUpdate, Time.deltaTime is the fixed step, so with 0.02 and TurnSpeed 5 each step covers
    /// 10% of the remaining angle. When the car is not moving, it eases toward the identity
    /// rotation, facing world +Z.
    /// </summary>
    private void GetSteerAngle()
    {
        if (rigidBody.velocity != Vector3.zero)
        {
            transPosXZ = new Vector3(mTransform.position.x, 0, mTransform.position.z);
            targetPointPosXZ = new Vector3(curTargetPoint.position.x, 0, curTargetPoint.position.z);

            Quaternion toRot = Quaternion.LookRotation(targetPointPosXZ - transPosXZ, Vector3.up);
            rigidBody.rotation = Quaternion.Slerp(mTransform.rotation, toRot, Time.deltaTime * TurnSpeed);
        }
        else
        {
            Quaternion toRot = Quaternion.Euler(Vector3.zero);
            rigidBody.rotation = Quaternion.Slerp(mTransform.rotation, toRot, Time.deltaTime * TurnSpeed);
        }

        if (IsShowRotation)
        {
            print("Transform Rotation: " + mTransform.rotation + " | Rigidbody Rotation: " + rigidBody.rotation);
        }
    }

    /// <summary>
    /// Once within DistFromTargetPoint on the XZ plane, the queued next waypoint becomes current
    /// and a fresh random link of it is queued, so the route is a random walk over the links.
    /// </summary>
    private void PathPointsFollowing()
    {
        transPosXZ = new Vector3(mTransform.position.x, 0, mTransform.position.z);
        targetPointPosXZ = new Vector3(curTargetPoint.position.x, 0, curTargetPoint.position.z);

        if (Vector3.Distance(transPosXZ, targetPointPosXZ) <= DistFromTargetPoint)
        {
            curPathPoint = nextPathPoint;

            curTargetPoint = nextTargetPoint;

            nextPathPoint = Random.Range(0, curTargetPoint.GetComponent<AiPathPoints>().LinkedPathPoints.Count);

            nextTargetPoint = curTargetPoint.GetComponent<AiPathPoints>().LinkedPathPoints[nextPathPoint];
        }
    }

    /// <summary>
    /// Speed rules while grounded and not braking or reversing: if the heading is within about 18
    /// degrees of the target (dot &gt; 0.95) and the path bends at the target by more than about 46
    /// degrees (dot &lt; 0.7), the car eases to 30% of MaxSpeed once inside TargetDetectDist. A
    /// poorly aligned heading also eases to 30%. Otherwise it eases to MaxSpeed. With MaxSpeed 0.4,
    /// Acceleration 0.2 and a 0.02 step, the slow target is 0.12 and speed changes by 0.004 per
    /// step.
    /// </summary>
    private void Move()
    {
        if (wheelCollider.isGrounded)
        {
            if (CurSpeed <= MaxSpeed)
            {
                if (!IsBraking && !IsReversing)
                {
                    brakeTimer = 0;
                    reverseTimer = 0;

                    transPosXZ = new Vector3(mTransform.position.x, 0, mTransform.position.z);
                    targetPointPosXZ = new Vector3(curTargetPoint.position.x, 0, curTargetPoint.position.z);
                    nextTargetPointPosXZ = new Vector3(nextTargetPoint.position.x, 0, nextTargetPoint.position.z);

                    dirToPathPoint = (targetPointPosXZ - transPosXZ).normalized;
                    dotVehicleDir = Vector3.Dot(dirToPathPoint, mTransform.forward);

                    dirFromAtoB = (nextTargetPointPosXZ - targetPointPosXZ).normalized;
                    dotFromAtoB = Vector3.Dot(dirFromAtoB, curTargetPoint.forward);

                    if (dotVehicleDir > 0.95f)
                    {
                        if (dotFromAtoB < 0.7f)
                        {
                            if (Vector3.Distance(transPosXZ, targetPointPosXZ) <= TargetDetectDist)
                            {
                                CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed * 0.3f, Acceleration * Time.deltaTime);
                            }
                            else
                            {
                                CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed, Acceleration * Time.deltaTime);
                            }
                        }
                        else
                        {
                            CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed, Acceleration * Time.deltaTime);
                        }
                    }
                    else
                    {
                        CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed * 0.3f, Acceleration * Time.deltaTime);
                    }

                    // Velocity is replaced outright, so its vertical part comes only from the tilt
                    // of the forward vector.
                    rigidBody.velocity = new Vector3(0, 0, 0);

                    rigidBody.velocity = mTransform.forward * CurSpeed;
                }
                else
                {
                    if (IsBraking && !IsReversing)
                    {
                        // Braking eases toward 0.001 at five times the normal rate, leaving
                        // CurSpeed just above zero.
                        CurSpeed = Mathf.MoveTowards(CurSpeed, 0.001f, Acceleration * 5f * Time.deltaTime);
                        rigidBody.velocity = mTransform.forward * CurSpeed;
                    }
                    else
                    {
                        // This branch also covers IsBraking and IsReversing both set; with
                        // MaxSpeed 0.4 it backs up at 0.08.
                        CurSpeed = Mathf.MoveTowards(CurSpeed, -MaxSpeed * 0.2f, Acceleration * Time.deltaTime);

                        rigidBody.velocity = mTransform.forward * CurSpeed;
                    }
                }
            }
            else
            {
                // When CurSpeed exceeds MaxSpeed, velocity is held at half MaxSpeed and CurSpeed
                // is left unchanged.
                rigidBody.velocity = mTransform.forward * MaxSpeed / 2f;
            }
        }
        else
        {
            GroundTheVehicle();
        }
    }

    /// <summary>
    /// Casts straight down along the car's up axis with no length limit and pushes the car down
    /// with force MaxSpeed when the hit is tagged Ground.
    /// </summary>
    void GroundTheVehicle()
    {
        RaycastHit raycastDown;
        if (!wheelCollider.isGrounded)
        {
            if (Physics.Raycast(mTransform.position, -mTransform.up, out raycastDown))
            {
                if (raycastDown.transform.CompareTag(Tags.Ground))
                {
                    rigidBody.AddForce(-mTransform.up * MaxSpeed, ForceMode.Force);
                }
            }
        }
    }

    private void BrakingEffect()
    {
        // Only an exact zero stops the rigidbody here; braking leaves CurSpeed at 0.001.
        if (CurSpeed == 0)
        {
            rigidBody.velocity = Vector3.zero;
        }

        if (BrakeLightsMesh)
        {
            if (IsBraking)
            {
                BrakeLightsMesh.material = BrakeOnLight;
            }
            else
            {
                BrakeLightsMesh.material = BrakeOffLight;
            }
        }
    }

    /// <summary>
    /// Casts a middle ray one unit longer than FrontSensorsLength, then a ray offset to each side.
    /// If a side's straight ray misses, a ray angled outward by FrontSensorsAngle is tried. Hits
    /// tagged Player set IsNearPlayer and never count as obstacles. A right-side obstacle yaws the
    /// car left (negative) and a left-side one yaws it right; when both hit, the left result is
    /// written last and wins.
    /// </summary>
    void DrawSensors()
    {
        sensorFlag = 0;

        IsNearPlayer = false;

        float avoidSensitivity = 0f;

        var sensorStartPos = mTransform.position;

        RaycastHit hit;

        var rightRay = Quaternion.AngleAxis(SensorsData.FrontSensorsAngle, mTransform.up) * mTransform.forward;
        var leftRay = Quaternion.AngleAxis(-SensorsData.FrontSensorsAngle, mTransform.up) * mTransform.forward;

        sensorStartPos += mTransform.forward * SensorsData.FrontSensorsStartPoint;
        sensorStartPos += mTransform.up * SensorsData.FrontSensorsHeight;

        if (Physics.Raycast(sensorStartPos, mTransform.forward, out hit, SensorsData.FrontSensorsLength + 1, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground)
            {
                isMidSensor = true;
                Debug.DrawLine(sensorStartPos, hit.point, Color.red);
            }

            if (hit.transform.tag == Tags.Player)
            {
                IsNearPlayer = true;
            }
        }
        else
        {
            isMidSensor = false;
        }

        // The offset accumulates onto the middle ray's start; the left side rebuilds its start
        // from scratch below.
        sensorStartPos += mTransform.right * SensorsData.FrontSensorsSideDist;
        if (Physics.Raycast(sensorStartPos, mTransform.forward, out hit, SensorsData.FrontSensorsLength, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground && hit.transform.tag != Tags.Player)
            {
                sensorFlag++;
                isRightSensor = true;

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
                if (!IsBraking)
                {
                    avoidSensitivity = -ObstacleAvoidSpeed;
                }
            }

            if (hit.transform.tag == Tags.Player)
            {
                IsNearPlayer = true;
            }
        }
        else if (Physics.Raycast(sensorStartPos, rightRay, out hit, SensorsData.FrontSensorsLength, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground && hit.transform.tag != Tags.Player)
            {
                sensorFlag++;

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
                if (!IsBraking)
                {
                    avoidSensitivity = -ObstacleAvoidSpeed;
                }
            }
        }
        else
        {
            isRightSensor = false;
        }

        sensorStartPos = mTransform.position;
        sensorStartPos += mTransform.forward * SensorsData.FrontSensorsStartPoint;
        sensorStartPos += mTransform.up * SensorsData.FrontSensorsHeight;
        sensorStartPos -= mTransform.right * SensorsData.FrontSensorsSideDist;
        if (Physics.Raycast(sensorStartPos, mTransform.forward, out hit, SensorsData.FrontSensorsLength, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground && hit.transform.tag != Tags.Player)
            {
                sensorFlag++;
                isLeftSensor = true;

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
                if (!IsBraking)
                {
                    avoidSensitivity = ObstacleAvoidSpeed;
                }
            }

            if (hit.transform.tag == Tags.Player)
            {
                IsNearPlayer = true;
            }
        }
        else if (Physics.Raycast(sensorStartPos, leftRay, out hit, SensorsData.FrontSensorsLength, layerMask1 & layerMask2))
        {
            if (hit.transform.tag != Tags.Ground && hit.transform.tag != Tags.Player)
            {
                sensorFlag++;

                Debug.DrawLine(sensorStartPos, hit.point, Color.white);
                if (!IsBraking)
                {
                    avoidSensitivity = ObstacleAvoidSpeed;
                }
            }
        }
        else
        {
            isLeftSensor = false;
        }

        // Without the player ahead, braking needs all three sensor flags set at once.
        if (!IsNearPlayer)
        {
            if (isMidSensor && isRightSensor && isLeftSensor)
            {
                IsBraking = true;
            }
            else
            {
                IsBraking = false;
            }
        }
        else
        {
            IsBraking = true;
        }

        if (sensorFlag != 0)
        {
            AvoidSteer(avoidSensitivity);
        }
    }

    /// <summary>
    /// Lerp from 0 equals sensitivity times the factor: ObstacleAvoidSpeed 10, TurnSpeed 5 and a
    /// 0.02 step give 1 degree of yaw this step.
    /// </summary>
    void AvoidSteer(float sensitivity)
    {
        var avoidSpeed = Mathf.Lerp(0, sensitivity, TurnSpeed * Time.deltaTime);
        mTransform.Rotate(Vector3.up, avoidSpeed);
    }

    void RotateRigidBody()
    {

    }

    /// <summary>
    /// The horn sounds at most once per HornCoolTime while braking and only if a RigidbodyPause
    /// exists and is not paused; the cooldown restarts either way. After BrakeTimePeriod seconds of
    /// braking (150 steps of 0.02 at 3 seconds), the car switches to reversing for
    /// ReverseTimePeriod seconds and then clears both flags.
    /// </summary>
    private void BrakeReverseTimer()
    {
        if (IsBraking)
        {
            if (tempHornTime < Time.time)
            {
                if (rigidbodyPauseScript && !rigidbodyPauseScript.pause)
                {
                    audioSource.PlayOneShot(HornSound);
                }

                tempHornTime = HornCoolTime + Time.time;
            }
        }

        if (IsBraking && !IsPlayerNear)
        {
            brakeTimer = brakeTimer + Time.deltaTime;

            if (brakeTimer >= BrakeTimePeriod)
            {
                brakeTimer = 0;
                IsBraking = false;
                IsReversing = true;
            }
        }

        if (IsReversing)
        {
            reverseTimer = reverseTimer + Time.deltaTime;
            if (reverseTimer >= ReverseTimePeriod)
            {
                reverseTimer = 0;
                IsBraking = false;
                IsReversing = false;
            }
        }
    }

    /// <summary>
    /// Each step every wheel turns a fixed WheelRotateSpeed degrees about the chosen local axis,
    /// with its sign following CurSpeed; the amount does not scale with speed.
    /// </summary>
    void RotateWheels()
    {
        switch (WheelAxis)
        {
            case WheelRotateAxis.AxisX:
                for (int i = 0; i < Wheels.Length; i++)
                {
                    if (CurSpeed > 0)
                    {
                        //weel rotation on visual
                        Wheels[i].transform.Rotate(Vector3.right * WheelRotateSpeed);
                    }
                    else if (CurSpeed < 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.right * -WheelRotateSpeed);
                    }
                    else
                    {
                        Wheels[i].transform.Rotate(Vector3.right * 0);
                    }
                }
                break;
            case WheelRotateAxis.AxisY:
                for (int i = 0; i < Wheels.Length; i++)
                {
                    if (CurSpeed > 0)
                    {
                        //weel rotation on visual
                        Wheels[i].transform.Rotate(Vector3.up * WheelRotateSpeed);
                    }
                    else if (CurSpeed < 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.up * -WheelRotateSpeed);
                    }
                    else
                    {
                        Wheels[i].transform.Rotate(Vector3.up * 0);
                    }
                }
                break;
            case WheelRotateAxis.AxisZ:
                for (int i = 0; i < Wheels.Length; i++)
                {
                    if (CurSpeed > 0)
                    {
                        //weel rotation on visual
                        Wheels[i].transform.Rotate(Vector3.forward * WheelRotateSpeed);
                    }
                    else if (CurSpeed < 0)
                    {
                        Wheels[i].transform.Rotate(Vector3.forward * -WheelRotateSpeed);
                    }
                    else
                    {
                        Wheels[i].transform.Rotate(Vector3.forward * 0);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sets each wheel collider's motor torque to plus or minus WheelRotateSpeed by the sign of
    /// CurSpeed, or to zero at rest.
    /// </summary>
    void RotateWheelColliders()
    {
        if (WheelColliders.Length > 0)
        {
            for (int i = 0; i < WheelColliders.Length; i++)
            {
                if (CurSpeed > 0)
                {
                    WheelColliders[i].motorTorque = WheelRotateSpeed;
                }
                else if (CurSpeed < 0)
                {
                    WheelColliders[i].motorTorque = -WheelRotateSpeed;
                }
                else
                {
                    WheelColliders[i].motorTorque = 0;
                }
            }
        }
    }

    private bool IsGrounded()
    {
        // Casts down from the pivot for the Trigger half-height plus a 0.1 margin.
        return Physics.Raycast(mTransform.position, -Vector3.up, distToGround + 0.1f);
    }

    /// <summary>
    /// Clears the path and all state flags, moves the car far away at (1000, 1000, 1000), resets
    /// the first child's local rotation and deactivates the object, which stops FixedUpdate.
    /// </summary>
    public void FncResetVehicle()
    {
        PathPoint = null;
        curTargetPoint = null;
        nextTargetPoint = null;

        IsBraking = false;
        IsNearPlayer = false;
        IsPlayerNear = false;
        IsReversing = false;

        mTransform.position = new Vector3(1000, 1000, 1000);
        mTransform.rotation = Quaternion.identity;

        mTransform.GetChild(0).localRotation = Quaternion.identity;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Assigns a new starting waypoint and rebuilds both targets; it does not activate the object.
    /// </summary>
    public void FncEnable(Transform pathPoint)
    {
        PathPoint = pathPoint;

        GetPathPoints();
    }

    public void FncCanVehicleMove(bool isVehicleTypeMoving)
    {
        if (isVehicleTypeMoving)
        {
            VehicleType = VehicleTypes.Moving;
        }
        else
        {
            VehicleType = VehicleTypes.Stationary;
        }
    }

    #endregion Methods

    #region Enums

    public enum VehicleTypes
    {
        Moving,
        Stationary
    };

    public enum WheelRotateAxis
    {
        AxisX,
        AxisY,
        AxisZ
    };

    public enum EndPointDecision
    {
        Loop,
        ReverseLoop,
        Respawn
    };

    /// <summary>
    /// Ray lengths, offsets from the pivot and the outward angle in degrees used by DrawSensors.
    /// </summary>
    [System.Serializable]
    public class VehicleSensors
    {
        /// <summary>
        /// The rays start at pivot height unless this is set.
        /// </summary>
        public float FrontSensorsHeight = 0f;
        /// <summary>
        /// Length of the side and angled rays; the middle ray adds one unit to it.
        /// </summary>
        public float FrontSensorsLength = 5.0f;
        public float SideSensorsLength = 2.0f;
        /// <summary>
        /// Distance ahead of the pivot where every ray starts; FrontSensorsSideDist is the sideways
        /// offset of the two side rays.
        /// </summary>
        public float FrontSensorsStartPoint = 1.0f;
        public float FrontSensorsSideDist = 1.0f;

        public float FrontSensorsAngle = 30;
    }

    #endregion Enums
}
