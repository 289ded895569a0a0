/*
 * Tracks collected wood logs up to a TotalWoodLogs cap, along with vehicle fuel and parking flags
 * that other objects can read through Instance. Both pickups and drops go through
 * FncPackageCollected, which updates the log list and then passes the signed count on to
 * UiManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScManager : MonoBehaviour
{
	/// <summary>
	/// Used to track wood log pickups to be used by other objects
	/// </summary>

	//----------------//
	#region [Singleton One Line]
	static ScManager _instance = null;
	/// <summary>
	/// This is null until Awake runs and null again after OnDestroy, so code in other objects'
	/// Awake may read null.
	/// </summary>
	public static ScManager Instance { get { return _instance; } }

	void OnDestroy()
	{
		_instance = null;
	}
	#endregion

	private Transform mTransform;

	//----------------//

	[Header("Wood Log Prefab")]
	public List<GameObject> ListCollectedLogs;
	public GameObject WoodLogsHolder;//Prefab
	public int TotalWoodLogs = 5;

	public bool IsControllerAccelorometer = false;

	[Space(10)]
	public bool IsPlayerVehicleParked = false;

	//----------#Settings#----------
	[Header("Player Settings")]
	public float TotalVehicleFuel = 60.0f;
	public float CurrentVehicleFuel = 60.0f;

	private float timerWoodLogDropDelay = 0;

	//----------------//
	#region [Properties]
	public int CurrentWoodLogs
	{
		// The count is read from the list itself, so the cap check always matches what Add and
		// Remove have done.
		get { return ListCollectedLogs.Count; }
	}

	#endregion

	//----------------//

	void Awake()
	{
		_instance = this;
		mTransform = this.transform;
	}

	//----------------//

	#region [WoodLogPickups]
	public void FncPackageCollected(int numberOfObjects, GameObject package)
	{
		if (numberOfObjects > 0)
		{
			// With TotalWoodLogs at 5 and five logs already held, a sixth pickup is not added, but
			// the UI is still notified below.
			if (CurrentWoodLogs < TotalWoodLogs)
			{
				ListCollectedLogs.Add(package);
			}
		}
		else if (numberOfObjects < 0)
		{
			if (CurrentWoodLogs > 0)
			{
				// Remove matches this exact object, so a package that was never added leaves the
				// list unchanged.
				ListCollectedLogs.Remove(package);
			}
		}
		else
		{

		}

		// This runs for every call, including a zero count and a rejected pickup.
		UiManager.Instance.FncPackageCollected(numberOfObjects);
	}
	#endregion

	//----------------//
	// A Custom Timer that can be used to Setup delays like wood log dropping, etc.
	private void CustomTimer()
	{
		if (timerWoodLogDropDelay > 0)
		{
			// The timer counts down by frame time and is clamped at zero, so the check above stops
			// any further decrements.
			timerWoodLogDropDelay -= Time.deltaTime;
			if (timerWoodLogDropDelay <= 0)
			{
				timerWoodLogDropDelay = 0;
			}
		}
	}
}
