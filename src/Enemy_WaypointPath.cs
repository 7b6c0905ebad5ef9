/*
 * The route an enemy walks from its spawner: waypoints in order, the last one being the target.
 */
using UnityEngine;

public class Enemy_WaypointPath : MonoBehaviour
{
	public Transform[] waypoints;
	
	private int _current;
	
	public Transform CurrentWaypoint
	{
		get { return waypoints[_current]; }
	}
	
	public void ResetPath()
	{
		_current = 0;
	}
	
	// False once the last waypoint is reached: the route is done.
	public bool SetNextWaypoint()
	{
		if(_current >= waypoints.Length - 1)
		{
			return false;
		}
		
		_current++;
		return true;
	}
}
