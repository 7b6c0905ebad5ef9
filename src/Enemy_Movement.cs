/*
 * Walks the enemy straight at its target at the current speed, facing it; no navigation mesh,
 * the spawner's waypoints are the path. The speed is handed on to the sibling Enemy_Animator.
 */
using UnityEngine;

public class Enemy_Movement : MonoBehaviour
{
	public float moveSpeed = 2f;
	public float stoppingDistance = 0.2f;
	
	private Enemy_Animator _animator;
	private Transform _target;
	private float _speed;
	private bool _stopped;
	
	public bool ReachedDestination
	{
		get { return _target != null && Vector3.Distance(transform.position, _target.position) <= stoppingDistance; }
	}
	
	void Awake()
	{
		_animator = GetComponent<Enemy_Animator>();
		SetSpeed(moveSpeed);
	}
	
	void Update()
	{
		if(_target == null || _stopped)
		{
			return;
		}
		
		transform.LookAt(_target.position);
		transform.position = Vector3.MoveTowards(transform.position, _target.position, _speed * Time.deltaTime);
	}
	
	public void SetSpeed(float speed)
	{
		_speed = speed;
		_animator.MoveSpeed = speed;
	}
	
	// A new route also ends a stop left over from a hit the enemy died in.
	public void ResetPath()
	{
		_target = null;
		_stopped = false;
	}
	
	public void RotateToTarget(Transform target)
	{
		transform.LookAt(target.position);
	}
	
	public void SteerForTarget(Transform target)
	{
		_target = target;
	}
	
	public void StopAgent()
	{
		_stopped = true;
	}
	
	public void ResumeAgent()
	{
		_stopped = false;
	}
}
