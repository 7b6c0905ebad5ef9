/// <summary>
/// Stages an enemy can be in: spawning, moving, hit or dead.
/// </summary>
public enum EnemyState { Spawn, Move, Hit, Dead }
