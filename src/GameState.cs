/// <summary>
/// States a level can be in: playing, paused, lost or won.
/// </summary>
public enum GameState { Play, Pause, GameOver, Win }
