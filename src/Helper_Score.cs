/*
 * Stars, high scores and medals of each level's spawn events, kept in PlayerPrefs. Only the best
 * value is kept; the totals of stars and high scores are kept under their own keys, raised when a
 * best improves.
 */
using UnityEngine;

public static class Helper_Score {
	/// <summary>
	/// How many events CountMedals checks per level, ids 0 to 11.
	/// </summary>
	public static int eventsPerLevel = 12;
	
	/// <summary>
	/// For example, level 2, event 5 and "stars" give the key "2_5_stars".
	/// </summary>
	static string Key ( int level, int eventID, string name ) {
		return level + "_" + eventID + "_" + name;
	}
	
	/// <summary>
	/// A missing key reads as 0. The total rises only by the gain, so a best of 2 stars raised to 3
	/// adds 1 to total_stars. An equal or lower value changes nothing.
	/// </summary>
	static void SetBest ( string key, string totalKey, int value ) {
		int old = PlayerPrefs.GetInt(key);
		if ( value > old ) {
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.SetInt(totalKey, PlayerPrefs.GetInt(totalKey) + value - old);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// A medal is a flag set to 1, and nothing here clears it.
	/// </summary>
	static void SetMedal ( int level, int eventID, string name ) {
		PlayerPrefs.SetInt(Key(level, eventID, name), 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sums the 0 or 1 flags, so the result counts the level's events that hold this medal.
	/// </summary>
	static int CountMedals ( int level, string name ) {
		int count = 0;
		for ( int i = 0; i < eventsPerLevel; i++ ) {
			count += PlayerPrefs.GetInt(Key(level, i, name));
		}
		return count;
	}
	
	public static int GetStars ( int level, int eventID ) {
		return PlayerPrefs.GetInt(Key(level, eventID, "stars"));
	}
	
	public static void SetStars ( int level, int eventID, int stars ) {
		SetBest(Key(level, eventID, "stars"), "total_stars", stars);
	}
	
	public static int GetTotalStars () {
		return PlayerPrefs.GetInt("total_stars");
	}
	
	public static int GetHighScore ( int level, int eventID ) {
		return PlayerPrefs.GetInt(Key(level, eventID, "highscore"));
	}
	
	public static void SetHighScore ( int level, int eventID, int score ) {
		SetBest(Key(level, eventID, "highscore"), "total_highscore", score);
	}
	
	/// <summary>
	/// Returns the stored int total widened to long.
	/// </summary>
	public static long GetAllHighScores () {
		return PlayerPrefs.GetInt("total_highscore");
	}
	
	/// <summary>
	/// Any stored value other than 1 reads as no medal.
	/// </summary>
	public static bool GetAccuracyMedal ( int level, int eventID ) {
		return PlayerPrefs.GetInt(Key(level, eventID, "accuracy")) == 1;
	}
	
	public static void SetAccuracyMedal ( int level, int eventID ) {
		SetMedal(level, eventID, "accuracy");
	}
	
	public static int GetTotalAccuracyMedals ( int level ) {
		return CountMedals(level, "accuracy");
	}
	
	public static bool GetEfficiencyMedal ( int level, int eventID ) {
		return PlayerPrefs.GetInt(Key(level, eventID, "efficiency")) == 1;
	}
	
	public static void SetEfficiencyMedal ( int level, int eventID ) {
		SetMedal(level, eventID, "efficiency");
	}
	
	public static int GetTotalEfficiencyMedals ( int level ) {
		return CountMedals(level, "efficiency");
	}
}
