/*
 * A spawn point with its waypoint route. An enemy spawned here walks to MoveTarget, the route's
 * current waypoint. Occupied keeps two enemies off one spawner.
 */
using UnityEngine;

public class Enemy_Spawner : MonoBehaviour
{
	public Enemy_WaypointPath waypointPath;
	
	public bool Occupied
	{
		get;
		set;
	}
	
	public Transform MoveTarget
	{
		get { return waypointPath.CurrentWaypoint; }
	}
}
