using UnityEngine;

public class DirectionalArrow : MonoBehaviour
{

    public  Transform   TargetsHolder;

    GameObject player;
    Transform mTransform;
    [SerializeField]
    Transform target;
    Transform[] woodlogs;
    Transform parkingSpot;
    public float StraightDirArrowHeight = 3f;

    // Use this for initialization
    void Awake()
    {
        mTransform  = transform;
        player      = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer);
        parkingSpot = GameObject.FindGameObjectWithTag(Tags.Parking).transform;
    }

    // Use this for initialization
    void Start()
    {
        // The holder from ScManager replaces any value set in the Inspector; the log list is
        // filled only once here, so logs added to the holder later are never tracked.
        TargetsHolder = ScManager.Instance.WoodLogsHolder.transform;
        woodlogs = new Transform[TargetsHolder.childCount];
        for (int i = 0; i < woodlogs.Length; i++)
        {
            woodlogs[i] = TargetsHolder.GetChild(i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!ScManager.Instance.IsPlayerVehicleParked)
        {
            if (TargetsHolder)    // --------  Check if there are some Targets ---------
            {
                // Child 0 must be the arrow mesh; hiding only the child keeps this object active,
                // so Update still runs and can show the arrow again.
                mTransform.GetChild(0).gameObject.SetActive(true);  // enable the arrow mesh if there are enabled targets
                if (ScManager.Instance.CurrentWoodLogs < ScManager.Instance.TotalWoodLogs)  // This to check if the collected logs are completed or not
            {
                    LookAtTarget(FindClosestTarget() ?? parkingSpot);  // Find the closest enabled target, or the parking spot when none is left
                }
                else
                {
                    LookAtTarget(parkingSpot);  // pointing to parking spot if the target collected logs are full
                }
            }
            else
            {
                mTransform.GetChild(0).gameObject.SetActive(false);  // hide the arrow mesh if there are no enabled targets
            }
        }
        else
        {
            mTransform.GetChild(0).gameObject.SetActive(false);     // hide the arrow mesh if the player vehicle is parked on the the parking spot
        }
    }


    /// <summary>
    /// Runs after Update so the arrow follows the vehicle's position for this frame after the
    /// vehicle has moved.
    /// </summary>
    private void LateUpdate()
    {
        if (TargetsHolder)    // -----------  Check if there are some Targets -------------------------
        {
            MoveWithPlayer();
        }
    }


    void LookAtTarget(Transform curTarget)
    {
        target = curTarget;

        // The target's height is replaced with the arrow's own height so LookAt turns the arrow
        // only around the vertical axis and it never tilts up or down.
        mTransform.LookAt(new Vector3(target.transform.position.x, mTransform.position.y, target.transform.position.z));
    }
    void MoveWithPlayer()
    {
        if (player)
            mTransform.position = (player.transform.position + new Vector3(0, StraightDirArrowHeight, 0));
    }

    /// <summary>
    /// find closest target among the woodlogs
    /// </summary>
    /// <returns></returns>
    Transform FindClosestTarget()
    {
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        // Distance is measured from the arrow, which LateUpdate keeps at the vehicle's position
        // raised by StraightDirArrowHeight; squared distance keeps the same order as real distance
        // without a square root.
        Vector3 currentPos = mTransform.position;

        for (int i = 0; i < woodlogs.Length; i++)
        {
            if (!woodlogs[i].GetComponent<ObjectCollect>().IsCollected && !woodlogs[i].GetComponent<ObjectCollect>().IsDelivered)
            {
                Vector3 diff = woodlogs[i].position - currentPos;
                float curDist = diff.sqrMagnitude;
                if (curDist < minDist)
                {
                    tMin = woodlogs[i];
                    minDist = curDist;
                }
            }
        }
        // Returns null when every log is collected or delivered, or when there are no logs;
        // Update then points at the parking spot.
        return tMin;
    }

    void DoSmoothFollow()
    {
    }



    /// <summary>
    /// Replaces only the holder; the woodlogs array filled in Start stays the same.
    /// </summary>
    public void FncFindTarget(GameObject target)
    {
        TargetsHolder = target.transform;
    }



}
