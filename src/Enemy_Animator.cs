/*
 * Plays enemy animations on the model's legacy Animation component, following the sibling
 * Enemy_Controller's state. Each frame it maps the controller state to an animation state, then
 * cross-fades the matching clip. The Hit state picks one random hit clip per hit episode.
 */
using UnityEngine;

public class Enemy_Animator : MonoBehaviour
{
	public EnemyAnimationState state;
	public Transform modelMesh;
	public AnimationClip moveAnimation;
	public AnimationClip[] hitAnimations;
	public bool runMovementAnimation;
	
	private Enemy_Controller _controller;
	private Enemy_Movement _movement;
	private float _moveSpeed;
	private bool _inHit;
	private AnimationClip _hitAnimation;
	
	public float MoveSpeed 
	{
		set 
		{
			_moveSpeed = value;
		}
	}
	
	void Awake()
	{
		_controller = GetComponent<Enemy_Controller>();
		_movement = GetComponent<Enemy_Movement>();
	}
	
	void Start()
	{
		_inHit = false;
		// The first hit clip is the default, so hitAnimations must hold at least one clip.
		_hitAnimation = hitAnimations[0];
		
		modelMesh.animation[moveAnimation.name].layer = 1;
		modelMesh.animation[_hitAnimation.name].layer = 1;
		
		modelMesh.animation[moveAnimation.name].speed = _moveSpeed;
	}
	
	void Update ()
	{
		DetermineAnimtionState();
		
		ProcessAnimationState();
	}
	
	/// <summary>
	/// States other than Move and Hit leave state unchanged, so the last chosen animation keeps
	/// playing.
	/// </summary>
	void DetermineAnimtionState()
	{
		if(_controller.State == EnemyState.Move)
		{
			_inHit = false;
			
			if(runMovementAnimation)
			{
				state = EnemyAnimationState.Run;
			}
			else
			{
				state = EnemyAnimationState.Walk;
			}
		}
		else if(_controller.State == EnemyState.Hit)
		{
			// A clip is drawn only on entering Hit and _inHit is cleared in Move, so one hit keeps
			// one clip; with 3 clips, Random.Range(0, 3) gives 0 to 2.
			if(!_inHit)
			{
				_hitAnimation = hitAnimations[Random.Range(0, hitAnimations.Length)];
				_inHit = true;
			}
			
			state = EnemyAnimationState.Hit;
		}
	}
	
	void ProcessAnimationState()
	{
		if(state == EnemyAnimationState.Walk)
		{
			// Speed is reapplied every frame so a new MoveSpeed takes effect; Walk and Run differ
			// only in the state value, not the clip.
			modelMesh.animation[moveAnimation.name].speed = _moveSpeed;
			modelMesh.animation.CrossFade(moveAnimation.name);
		}
		else if(state == EnemyAnimationState.Run)
		{
			modelMesh.animation[moveAnimation.name].speed = _moveSpeed;
			modelMesh.animation.CrossFade(moveAnimation.name);
		}
		else if(state == EnemyAnimationState.Hit)
		{
			modelMesh.animation.CrossFade(_hitAnimation.name);
		}
	}
}
