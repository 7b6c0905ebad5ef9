/*
 * What a hit reads from a projectile: its impact point and direction.
 */
using UnityEngine;

public interface IProjectile {
	Vector3 HitPoint { get; }
	Vector3 Direction { get; }
}
